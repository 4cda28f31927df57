/*
 * Gives the view models and models one shared way to tell bindings about property changes and one
 * disposal entry point. Property setters call SetValue, which stores a new value and raises
 * PropertyChanged only when the value differs, and Dispose passes into the overridable
 * Dispose(bool).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SYDENOR.SmartSPC.Common.BaseNotify
{
    /// <summary>
    /// Base of the view models and models: property change notification and disposal.
    /// </summary>
    public abstract class BindableAndDisposable : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns whether the field changed, so a setter can run follow-up work only on a real
        /// change; an equal value leaves the field alone and raises no event.
        /// </summary>
        protected bool SetValue<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;

            field = value;
            NotifyPropertyChanged(propertyName);
            return true;
        }

        public void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
