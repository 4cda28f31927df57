using System;
using System.Globalization;
using System.Windows.Data;

namespace SYDENOR.SmartSPC.Common.Utilities
{
    /// <summary>
    /// Binds a radio button to an enum property: checked while the value equals the
    /// ConverterParameter, and checking it writes the parameter back. Unchecking writes nothing,
    /// so the button that became checked sets the value.
    /// </summary>
    public class EnumToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && value.Equals(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value is bool && (bool)value) ? parameter : Binding.DoNothing;
        }
    }
}
