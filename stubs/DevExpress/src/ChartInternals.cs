// Stand-in for DevExpress (not to be had from any registry): the internal chart helpers that
// the DevExpress.Xpf.Charts chart classes (AutomaticScaleBreak, LegendTitle) call.
using System;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Charts.Native
{
    /// <summary>
    /// A range of an axis scale that can be shown or hidden.
    /// </summary>
    internal interface IScaleDiapason
    {
        bool Visible { get; }
    }

    internal static class GeometricUtils
    {
        /// <summary>
        /// True for a finite number; NaN and both infinities are refused.
        /// </summary>
        public static bool IsValidDouble(double value)
        {
            return !double.IsNaN(value) && !double.IsInfinity(value);
        }
    }
}

namespace DevExpress.Xpf.Charts.Localization
{
    internal enum ChartStringId
    {
        MsgIncorrectDoubleValue,
        LegendTitleDefaultContent
    }

    internal static class ChartLocalizer
    {
        public static string GetString(ChartStringId id)
        {
            switch (id)
            {
                case ChartStringId.MsgIncorrectDoubleValue:
                    return "The value must be a finite number (not NaN or infinity).";
                case ChartStringId.LegendTitleDefaultContent:
                    return "Legend";
                default:
                    return id.ToString();
            }
        }
    }
}

namespace DevExpress.Xpf.Charts
{
    /// <summary>
    /// Base of the chart titles: a content control that is hidden while it has no content.
    /// </summary>
    public abstract class TitleBase : ContentControl
    {
        protected static void ContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool isEmpty = e.NewValue == null || (e.NewValue is string text && text.Length == 0);
            ((TitleBase)d).Visibility = isEmpty ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}

namespace DevExpress.Utils
{
    /// <summary>
    /// Marks whether a member is shown in designers; nothing here reads the flag.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class DXBrowsableAttribute : Attribute
    {
        public DXBrowsableAttribute(bool browsable)
        {
        }
    }
}
