/*
 * Abstract view-model bases. The first holds IsWaiting and Filter, both set through the inherited
 * SetValue, and the IsNew and IsDirty flags. The generic one wraps a model, counts a null model as
 * new, and swaps models through Reload, which also clears IsDirty.
 */
using SYDENOR.SmartSPC.Common.BaseNotify;
using SYDENOR.SmartSPC.Models;
using System.Windows.Markup;

namespace SYDENOR.SmartSPC.Common
{
    public abstract class BaseViewModel : BindableAndDisposable
    {
        private bool _IsWaiting;
        private FilterModel _Filter;

        public virtual bool IsNew { get; protected set; }
        public virtual bool IsDirty { get; set; }

        public bool IsWaiting
        {
            get { return this._IsWaiting; }
            protected set { SetValue(ref _IsWaiting, value); }
        }
        public FilterModel Filter
        {
            get { return this._Filter; }
            protected set { SetValue(ref _Filter, value); }
        }
    }

    public abstract class BaseViewModel<T> : BaseViewModel
    {
        public BaseViewModel(T model)
        {
            this.Model = model;
        }
        /// <summary>
        /// Only the getter is overridden, so a value stored through the inherited protected setter
        /// never changes what this returns.
        /// </summary>
        public override bool IsNew
        {
            get
            {
                return Model == null;
            }
        }

        public T Model { get; protected set; }

        public virtual void Reload(T model)
        {
            this.Model = model;
            this.IsDirty = false;
        }
    }
}
