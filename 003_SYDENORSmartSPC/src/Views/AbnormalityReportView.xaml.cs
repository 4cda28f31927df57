using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using SYDENOR.SmartSPC.Helpers;
using SYDENOR.SmartSPC.Models;
using SYDENOR.SmartSPC.Properties;
using SYDENOR.SmartSPC.ViewModels;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Controls;

namespace SYDENOR.SmartSPC.Views
{
    /// <summary>
    /// Interaction logic for AbnormalityReportView.xaml
    /// </summary>
    public partial class AbnormalityReportView : UserControl
    {
        /// <summary>
        /// The grid is declared in XAML with no columns or handlers, so this constructor only loads
        /// that markup.
        /// </summary>
        public AbnormalityReportView()
        {
            InitializeComponent();
        }
    }
}
