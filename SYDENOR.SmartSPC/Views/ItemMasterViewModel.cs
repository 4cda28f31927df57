/*
 * Drives an item master screen where three cascading pickers (factory, line, process) narrow an
 * item list that is reloaded through SPC.GetItemList, and commands add, delete or open details for
 * the selected row. Each picker list starts with a placeholder of Order 0. Choosing an entry
 * rebuilds the next list and resets its selection to that placeholder, so one factory change runs
 * down through the line and process setters. An Order of 0 means "not chosen" when the three Order
 * values are passed to GetItemList. The constructor must fill the factory list before selecting
 * its first entry, because that selection builds the other two lists.
 */
using SYDENOR.SmartSPC.Common;
using SYDENOR.SmartSPC.Common.Command;
using SYDENOR.SmartSPC.Models;
using SYDENOR.SmarrtSPC.Utilities;

using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace SYDENOR.SmartSPC.Views
{
    public class ItemMasterViewModel 
        : BaseViewModel
    {
        private ObservableCollection<CodeModel> _FactoriesCodes  = new ObservableCollection<CodeModel>();
        private ObservableCollection<CodeModel> _LineCodes       = new ObservableCollection<CodeModel>();
        private ObservableCollection<CodeModel> _ProcessCodes    = new ObservableCollection<CodeModel>();
        private CodeModel _SelectedFactories;
        private CodeModel _SelectedLine;
        private CodeModel _SelectedProcess;
        private bool _IsEnabledLine;
        private bool _IsEnabledProcess;
        /// <summary>
        /// Starts as an empty ItemModel rather than null, so OnDelete and OnRowDoubleClick can read
        /// ProductName and Management before any row is picked.
        /// </summary>
        private ItemModel _SelectedItem                   = new ItemModel();
        private ObservableCollection<ItemModel> _Itemlist = new ObservableCollection<ItemModel>();
        /// <summary>
        /// One shared instance: OnRowDoubleClick passes it to SPC.PostItemDetail and then assigns
        /// it to the detail popup's ItemDetail.
        /// </summary>
        private ItemDetailModel _ItemDetail               = new ItemDetailModel();
        private AddContent _AddContent                    = new AddContent();
        private AddContentItemDetail _AddContentItemDetail = new AddContentItemDetail();

        public ObservableCollection<CodeModel> FactoriesCodes
        {
            get
            {
                return _FactoriesCodes;
            }
            set
            {
                this.SetValue(ref _FactoriesCodes, value);
            }
        }
        
        public ObservableCollection<CodeModel> LineCodes
        {
            get
            {
                return _LineCodes;
            }
            set
            {
                this.SetValue(ref _LineCodes, value);
            }
        }

        public ObservableCollection<CodeModel> ProcessCodes
        {
            get
            {
                return _ProcessCodes;
            }
            set
            {
                this.SetValue(ref _ProcessCodes, value);
            }
        }

        public CodeModel SelectedFactories
        {
            get
            {
                return _SelectedFactories;
            }
            set
            {
                this.SetValue(ref _SelectedFactories, value);
                // Rebuilds the line list each time, with a "라인" placeholder of order 0 first. The
                // "공장" placeholder (Order 0), or a factory whose Order is -1, disables the line
                // picker and skips the item refresh.
                LineCodes.Clear();
                LineCodes.Add(new CodeModel("", "라인", 0));
                // value is read without a null check, so it must not be null. A factory with Order
                // 5, for example, gets the lines listed under 5 and one refresh here.
                if (value.Order <= 0)
                {
                    IsEnabledLine = false;
                }
                else
                {
                    IsEnabledLine = true;
                    SPC.GetCodeDataList(_SelectedFactories.Order, LineCodes);
                    RefreshItemList();
                }

                IsEnabledProcess = false;
                // Selecting the line placeholder runs the SelectedLine setter, which rebuilds the
                // process list and selects its placeholder. That setter reloads the items again,
                // so even the factory placeholder ends with a GetItemList call of (0, 0, 0).
                SelectedLine = LineCodes[0];
            }
        }

        public CodeModel SelectedLine
        {
            get
            {
                return _SelectedLine;
            }
            set
            {
                // Null is ignored and leaves the current line and process lists as they are.
                if (value == null)
                {
                    return;
                }

                this.SetValue(ref _SelectedLine, value);
                ProcessCodes.Clear();
                // Same pattern as the line list: a "공정" placeholder of order 0 first, then the
                // children of the selected line's Order; the "라인" placeholder disables it.
                ProcessCodes.Add(new CodeModel("", "공정", 0));
                if (value.Order <= 0)
                {
                    IsEnabledProcess = false;
                }
                else
                {
                    IsEnabledProcess = true;
                    SPC.GetCodeDataList(_SelectedLine.Order, ProcessCodes);
                    RefreshItemList();
                }
                

                // Always resets the process to its placeholder, which runs the SelectedProcess
                // setter and another RefreshItemList with process Order 0.
                SelectedProcess = ProcessCodes[0];
            }
        }

        public CodeModel SelectedProcess
        {
            get
            {
                return _SelectedProcess;
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                this.SetValue(ref _SelectedProcess, value);
                RefreshItemList();
            }
        }

        /// <summary>
        /// Set only by the SelectedFactories setter, and true only while a factory with Order above
        /// 0 is chosen.
        /// </summary>
        public bool IsEnabledLine
        {
            get
            {
                return _IsEnabledLine;
            }
            private set
            {
                this.SetValue(ref _IsEnabledLine, value);
            }
        }

        public bool IsEnabledProcess
        {
            get
            {
                return _IsEnabledProcess;
            }
            private set
            {
                this.SetValue(ref _IsEnabledProcess, value);
            }
        }

        public ItemModel SelectedItem
        {
            get
            {
                return _SelectedItem;
            }
            set
            {
                this.SetValue(ref _SelectedItem, value);
            }
        }

        public ObservableCollection<ItemModel> Itemlist
        {
            get
            {
                return _Itemlist;
            }
            private set
            {
                this.SetValue(ref _Itemlist, value);
            }
        }

        public ItemDetailModel ItemDetail
        {
            get
            {
                return _ItemDetail;
            }
            private set
            {
                this.SetValue(ref _ItemDetail, value);
            }
        }

        public AddContent AddContent
        {
            get
            {
                return _AddContent;
            }
            private set
            {
                this.SetValue(ref _AddContent, value);
            }
        }

        public AddContentItemDetail AddContentItemDetail
        {
            get
            {
                return _AddContentItemDetail;
            }
            private set
            {
                this.SetValue(ref _AddContentItemDetail, value);
            }
        }

        
        public ICommand CommandShowAddContent { get; private set; }
        public ICommand CommandDelete { get; private set; }
        public ICommand CommandRowDoubleClick { get; private set; }

        public ItemMasterViewModel()
        {
            
            CommandShowAddContent = new RelayCommand(ShowAddContent);
            CommandDelete = new RelayCommand(OnDelete);
            CommandRowDoubleClick = new RelayCommand(OnRowDoubleClick);

            // The placeholder is added before the collection is filled with the codes under the
            // seq that SPC.GetCodeData returns for parent 0 and "FAC".
            FactoriesCodes.Add(new CodeModel("", "공장", 0));
            SPC.GetCodeDataList(SPC.GetCodeData(0, "FAC").seq, FactoriesCodes);

            // Selecting the placeholder cascades through the line and process setters. All three
            // pickers end on placeholders, both dependent pickers are disabled, and the list loads
            // once for (0, 0, 0).
            SelectedFactories = FactoriesCodes[0];

            ItemDetail.Clear();
        }

        private void ShowAddContent(object obj)
        {
            // Clears the popup's detail so the form opens empty. The list reload runs after
            // ShowPopup returns.
            AddContent.ItemDetail.Clear();
            Info.ShowPopup(AddContent);
            RefreshItemList();
        }

        private void OnDelete(object obj)
        {
            // Deletes only on Yes. SPC.ItemDataDelete identifies the item by the same ProductName
            // and Management pair that is shown in the prompt.
            if (Common.MessageBox.Show(string.Format("선택하신 품목({0},{1})을 삭제하시겠습니까?", SelectedItem.ProductName, SelectedItem.Management), Defineds.APP_NAME, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
            {
                SPC.ItemDataDelete(SelectedItem.ProductName, SelectedItem.Management);
                RefreshItemList();
            }
        }

        private void OnRowDoubleClick(object obj)
        {
            // The popup opens only when SPC.PostItemDetail returns true for the selected item's
            // ProductName and Management and the shared ItemDetail.
            if (SPC.PostItemDetail(SelectedItem.ProductName, SelectedItem.Management, ItemDetail) == true)
            {
                AddContentItemDetail.ItemDetail = ItemDetail;
                Info.ShowPopup(AddContentItemDetail);
            }
        }

        /// <summary>
        /// Sends as many levels as are selected: only the factory Order when there is no line,
        /// factory and line when there is no process, otherwise all three. A placeholder still
        /// counts as selected but sends its Order of 0.
        /// </summary>
        private void RefreshItemList()
        {
            IsWaiting = true;
            Itemlist.Clear();
            if (SelectedLine == null)
            {
                SPC.GetItemList(SelectedFactories.Order, 0, 0, Itemlist);
            }
            else if(SelectedProcess == null)
            {
                SPC.GetItemList(SelectedFactories.Order, SelectedLine.Order, 0, Itemlist);
            }
            else
            {
                SPC.GetItemList(SelectedFactories.Order, SelectedLine.Order, SelectedProcess.Order, Itemlist);
            }
            IsWaiting = false;
        }
    }
}
