/*
 * A TextBox subclass with no behaviour beyond TextBox's own.
 */
using System.Windows.Controls;

namespace SYDENOR.SmartSPC.Controls
{
    public class PopupTextBox : TextBox
    {
        public PopupTextBox() : base()
        { }
    }
}
