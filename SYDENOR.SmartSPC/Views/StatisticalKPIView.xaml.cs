using System.Windows.Controls;

namespace SYDENOR.SmartSPC.Views
{
    /// <summary>
    /// StatisticalKPIView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class StatisticalKPIView : UserControl
    {
        public StatisticalKPIView()
        {
            InitializeComponent();
        }
    }
}
