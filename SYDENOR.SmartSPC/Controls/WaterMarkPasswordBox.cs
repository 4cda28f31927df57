/*
 * A TextBox with a WaterMark string dependency property whose default is null. Nothing in this
 * class displays the watermark or hides the typed text. Being a TextBox, it keeps its input in
 * Text. The class only stores the watermark value for bindings, styles and templates to read.
 */
using System.Windows;
using System.Windows.Controls;

namespace SYDENOR.SmartSPC.Controls
{
    public class WaterMarkPasswordBox : TextBox
    {
        public static DependencyProperty WaterMarkProperty =
            DependencyProperty.Register("WaterMark"
                                        , typeof(string)
                                        , typeof(WaterMarkPasswordBox)
                                        , new PropertyMetadata(null));

        public string WaterMark
        {
            get { return (string)GetValue(WaterMarkProperty); }
            set { SetValue(WaterMarkProperty, value); }
        }

        private static void OnWaterMarkChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is WaterMarkPasswordBox watermarkedPasswordBox)
            {
                watermarkedPasswordBox.OnWaterMarkChanged(e.OldValue, e.NewValue);
            }
        }

        private void OnWaterMarkChanged(object OldValue, object NewValue)
        {
        }
    }
}
