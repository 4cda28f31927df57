/*
 * Code-behind that copies a check editor's state onto every row selected in DxGrid. Both Checked
 * and Unchecked go through one shared method, so ticking one row's box sets IsSelected on the
 * whole selection. It acts only when the DataContext is an ItemMasterViewModel, and shows any
 * error in a message box instead of throwing.
 */
using DevExpress.Xpf.Grid;
using SYDENOR.SmartSPC.Models;
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;

namespace SYDENOR.SmartSPC.Views
{
    /// <summary>
    /// ItemMasterView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ItemMasterView : UserControl
    {
        public ItemMasterView()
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
                // IsChecked is a nullable bool, so this cast needs it to hold a value; otherwise
                // it throws into the catch below.
                bool isChecked = (bool)((DevExpress.Xpf.Editors.CheckEdit)sender).IsChecked;
                var vm = DataContext as ItemMasterViewModel;
                if(vm == null)
                {
                    return;
                }
                // Example: with three rows selected, checking any box sets IsSelected to true on
                // all three.
                foreach (var selectedItem in DxGrid.SelectedItems)
                {
                    var row = selectedItem as ItemModel;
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
