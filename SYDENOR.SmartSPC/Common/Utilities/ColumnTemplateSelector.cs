/*
 * Picks a DataTemplate for a grid column by looking up a resource whose key is built from the
 * ColumnModel's Type.
 */
using SYDENOR.SmartSPC.Models;
using System.Windows;
using System.Windows.Controls;

namespace SYDENOR.SmartSPC.Common.Utilities
{
    public class ColumnTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            ColumnModel column = item as ColumnModel;
            string type = column == null ? "Default" : column.Type.ToString();
            // Items that are not a ColumnModel use "DefaultColumnTemplate"; a Type that prints as
            // "Combo" uses "ComboColumnTemplate"; FindResource throws if the key is missing.
            return (DataTemplate)((Control)container).FindResource(type + "ColumnTemplate");
        }
    }
}
