/*
 * A TextBox that passes typed input only when it ends in a digit or is the first decimal point.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace SYDENOR.SmartSPC.Controls
{
    public class DecimalTextBox : TextBox
    {
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            bool validate = false;

            // A second point is refused: with "3.5" in the box, "." leaves validate false and is
            // not a digit.
            if (e.Text == "." && !Text.Contains("."))
                validate = true;

            if (!(char.IsDigit(e.Text, e.Text.Length - 1) | validate))
                e.Handled = true;

            base.OnPreviewTextInput(e);
        }
    }
}
