/*
 * A ListBox subclass with no behaviour beyond ListBox's own.
 */
using System.Windows.Controls;

namespace SYDENOR.SmartSPC.Controls
{
    public class MenuListBox : ListBox
    {
        public MenuListBox() : base()
        { }
    }
}
