using System.Collections.ObjectModel;
using SYDENOR.SmartSPC.Common.BaseNotify;

namespace SYDENOR.SmartSPC.Models
{
    /// <summary>
    /// Bars of one bar chart (histogram or KPI result by period).
    /// </summary>
    public class DevBarChartModel : BindableAndDisposable
    {
        #region Properties
        private ObservableCollection<BarModel> _Items = new ObservableCollection<BarModel>();
        /// <summary>
        /// Gets or sets the bars
        /// </summary>
        public ObservableCollection<BarModel> Items
        {
            get => _Items;
            set => SetValue(ref _Items, value);
        }
        #endregion

        /// <summary>
        /// Removes all bars.
        /// </summary>
        public void DataClear()
        {
            Items.Clear();
        }
    }

    /// <summary>
    /// One bar: its label on the X axis and its value.
    /// </summary>
    public class BarModel : BindableAndDisposable
    {
        #region Properties
        private string _Argument = "";
        /// <summary>
        /// Gets or sets the label
        /// </summary>
        public string Argument
        {
            get => _Argument;
            set => SetValue(ref _Argument, value);
        }

        private decimal _Value;
        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public decimal Value
        {
            get => _Value;
            set => SetValue(ref _Value, value);
        }
        #endregion
    }
}
