using System.Windows.Controls;

namespace SYDENOR.SmartSPC.Views
{
    /// <summary>
    /// AddContentItemDetailView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class AddContentItemDetailView : UserControl
    {
        public AddContentItemDetailView()
        {
            InitializeComponent();
        }
    }
}
