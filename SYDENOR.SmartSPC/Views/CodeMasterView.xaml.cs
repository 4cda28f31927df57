/*
 * Code-behind for a WPF user control with no behavior of its own; the constructor only loads its
 * XAML.
 */
using SYDENOR.SmartSPC.Models;
using System.Windows.Controls;

namespace SYDENOR.SmartSPC.Views
{
    /// <summary>
    /// Interaction logic for CodeMasterView.xaml
    /// </summary>
    public partial class CodeMasterView : UserControl
    {
        public CodeMasterView()
        {
            InitializeComponent();
        }
    }
}
