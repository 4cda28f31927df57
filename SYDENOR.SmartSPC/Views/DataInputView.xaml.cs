/*
 * Mirrors a check box's state onto grid rows: both the checked and unchecked events call one
 * helper, which copies the new value to IsSelected on each selected RowModel and shows any failure
 * in a message box.
 */
using DevExpress.Xpf.Charts;
using SYDENOR.SmartSPC.Models;
using SYDENOR.SmartSPC.Properties;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SYDENOR.SmartSPC.Views
{
    /// <summary>
    /// Interaction logic for DataInputView.xaml
    /// </summary>
    public partial class DataInputView : UserControl
    {
        public DataInputView()
        {
            InitializeComponent();
        }

        private void CheckEdit_Checked(object sender, RoutedEventArgs e)
        {
            SetCellChecked(sender);
        }

        private void CheckEdit_Unchecked(object sender, RoutedEventArgs e)
        {
            SetCellChecked(sender);
        }

        private void SetCellChecked(object sender)
        {
            try
            {
                // IsChecked is nullable, so an indeterminate box makes Value throw, and the catch
                // below reports it.
                var val = ((DevExpress.Xpf.Editors.CheckEdit)sender).IsChecked.Value;

                // A selected item that is not a RowModel throws partway through, leaving earlier
                // rows already updated.
                foreach (var item in gridControl.SelectedItems)
                {
                    ((Models.RowModel)item).IsSelected = val;
                }
            }
            catch (Exception ex)
            {
                Common.MessageBox.Show(string.Format("선택을 변경하는중 오류가 발생하였습니다.\n : {0}", ex.Message));
            }
        }
    }
}
