/*
 * ScrollViewer and ScrollBar subclasses adding no behaviour; only styles aimed at these exact
 * types apply to them.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SYDENOR.SmartSPC.Controls
{
    public class MenuScrollViewer : ScrollViewer
    {
        public MenuScrollViewer() : base()
        { }
    }

    public class MenuScrollBar : ScrollBar
    {
        public MenuScrollBar() : base()
        { }
    }
}
