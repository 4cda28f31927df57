/*
 * Code-behind for the KPI input grid that mirrors a check editor's new state onto each selected
 * RowModel. Checked and Unchecked share one method, and a failure is reported in a message box
 * instead of escaping the handler.
 */
using DevExpress.Xpf.Grid;
using SYDENOR.SmartSPC.Models;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SYDENOR.SmartSPC.Views
{
    /// <summary>
    /// KPIDataInputView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class KPIDataInputView : UserControl
    {
        public KPIDataInputView()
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
                bool isChecked = (bool)((DevExpress.Xpf.Editors.CheckEdit)sender).IsChecked;
                // Unlike the item master view, no DataContext check runs here; the grid selection
                // alone decides which rows change.
                foreach (var selectedItem in gridControl.SelectedItems)
                {
                    var row = selectedItem as RowModel;
                    row.IsSelected = isChecked;

                }

            }
            catch (Exception ex)
            {
                Common.MessageBox.Show(string.Format("선택을 변경하는중 오류가 발생하였습니다.\n : {0}", ex.Message));
            }
        }
    }
}
