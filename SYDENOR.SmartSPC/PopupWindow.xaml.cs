using System.Windows;

namespace SYDENOR.SmartSPC
{
    /// <summary>
    /// Modal window that Info.ShowPopup opens for a ContentModel; Info.ClosePopup ends it.
    /// </summary>
    public partial class PopupWindow : Window
    {
        public PopupWindow()
        {
            InitializeComponent();
        }
    }
}
