/*
 * Gives a chart colorizer one key per month. An item is formatted as its full month name in the
 * current culture, and in XAML the extension yields itself.
 */
using DevExpress.Xpf.Charts;
using System;
using System.Windows.Markup;

namespace SYDENOR.SmartSPC.Common
{
    public class MonthKeyProvider : MarkupExtension, IColorizerKeyProvider
    {
        object IColorizerKeyProvider.GetKey(object item)
        {
            return string.Format("{0:MMMM}", item);
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
