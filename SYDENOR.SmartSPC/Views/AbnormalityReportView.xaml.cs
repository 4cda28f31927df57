/*
 * Code-behind for a WPF user control whose layout and bindings come entirely from its XAML; the
 * class has no logic of its own.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using SYDENOR.SmartSPC.Models;
using SYDENOR.SmartSPC.Properties;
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
        public AbnormalityReportView()
        {
            // Builds the elements declared in the XAML, so they exist only after this call.
            InitializeComponent();
        }
    }
}
