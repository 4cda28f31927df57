using System.Windows;
using System.Windows.Input;

namespace SYDENOR.SmartSPC
{
    /// <summary>
    /// Modal window that Info.ShowPopup opens for a ContentModel; Info.ClosePopup or the close
    /// button ends it.
    /// </summary>
    public partial class PopupWindow : Window
    {
        public PopupWindow()
        {
            InitializeComponent();
        }

        private void OnHeaderMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
