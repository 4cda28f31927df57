using System.Windows.Controls;

namespace SYDENOR.SmartSPC.Views
{
    /// <summary>
    /// AddContentView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class AddContentView : UserControl
    {
        public AddContentView()
        {
            InitializeComponent();
        }
    }
}
