/*
 * Edits raw measurement data for one product and management item in a grid built from Columns and
 * Rows. The grid starts as an empty default layout (DefaultList) and can then be filled from the
 * server (OnSearch) or from an Excel file (OnLoad). IsEnabledSave records whether the grid holds
 * loaded data: a search, or an import that yields rows, turns it on, and OnSave and OnDelete act
 * only when it is true. Save and delete both pass through VerifySaveData, which checks the filter
 * selections and column count and then asks for confirmation. Export, save and delete read the
 * current Columns and Rows, so edits made in the grid are what gets written.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Forms;
using SYDENOR.SmartSPC.Common;
using SYDENOR.SmartSPC.Common.Command;
using SYDENOR.SmartSPC.Models;
using SYDENOR.SmarrtSPC.Utilities;
using MessageBox = SYDENOR.SmartSPC.Common.MessageBox;


namespace SYDENOR.SmartSPC.Views
{
    public class DataInputViewModel : BaseViewModel
    {
        #region Fields
        
        /// <summary>
        /// The grid is built from these collections. They are cleared and refilled rather than
        /// replaced, so bindings keep the same instances.
        /// </summary>
        private ObservableCollection<ColumnModel> _Columns = new ObservableCollection<ColumnModel>();
        private ObservableCollection<RowModel> _Rows = new ObservableCollection<RowModel>();
        /// <summary>
        /// Holds the table from the last Excel import. A search replaces it with an empty table, so
        /// it matches the grid only after OnLoad.
        /// </summary>
        private DataTable _DataTable = new DataTable();
        /// <summary>
        /// Starts false, so the default empty grid cannot be saved or deleted from until a search
        /// or an import succeeds.
        /// </summary>
        private bool _IsEnabledSave = false;
        private SolidColorBrush _ColumnColor;
        #endregion

        #region Property binding

        public bool IsEnabledSave
        {
            get { return _IsEnabledSave; }
            private set { SetValue(ref _IsEnabledSave, value); }
        }

        #region + ObservableCollection<ColumnModel> Columns
        public ObservableCollection<ColumnModel> Columns
        {
            get { return _Columns; }
            set { SetValue(ref _Columns, value); }
        }
        #endregion

        #region + ObservableCollection<RowModel> Rows

        public ObservableCollection<RowModel> Rows
        {
            get { return _Rows; }
            set { SetValue(ref _Rows, value); }
        }

        #endregion

        #region + public DataTable RawDataTable
        public DataTable RawDataTable
        {
            get { return _DataTable; }
            set { SetValue(ref _DataTable,value); }
        }

        #endregion

        public SolidColorBrush ColumnColor
        {
            get { return _ColumnColor; }
            set { SetValue(ref _ColumnColor, value); }
        }

        #endregion

        #region+ public Commands
        public ICommand CommandSearch { get; private set; }
        public ICommand CommandLoad { get; private set; }
        public ICommand CommandExport { get; private set; }
        public ICommand CommandDelete { get; private set; }
        public ICommand CommandSave { get; private set; }
        public ICommand CommandLeftClick { get; private set; }
        #endregion

        #region + ICommand CommandSearchInitial

        public ICommand CommandSearchInitial { get; private set; }

        #endregion
        

        #region + Constructors

        /// <summary>
        /// No search runs on construction, so the view opens on the empty default grid. The filter
        /// passed in is changed in place and keeps the title and hidden controls set here.
        /// </summary>
        public DataInputViewModel(FilterModel filter)
        {
            this.Filter = filter;
            Filter.SearchTitle = "원시데이터 입력";
            Filter.LimitVisible = System.Windows.Visibility.Collapsed;

            Filter.IsShowCommandSearch = System.Windows.Visibility.Collapsed;
            Filter.IsShowCommandSearchInitial = System.Windows.Visibility.Collapsed;
            CommandSearch = new RelayCommand(OnSearch);
            CommandLoad   = new RelayCommand(OnLoad);
            CommandExport = new RelayCommand(OnExport);
            CommandDelete = new RelayCommand(OnDelete);
            CommandSave   = new RelayCommand(OnSave);
            CommandSearchInitial = new RelayCommand(Filter.Initial);

            DefaultList();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Matches on the full type name; any other type, such as System.Double or System.String,
        /// falls to Default.
        /// </summary>
        ColumnType GetColumnType(DataColumn item)
        {
            ColumnType result = ColumnType.Default;
            
            switch (item.DataType.ToString())
            {
                case "System.Boolean":  result = ColumnType.Check; break;
                case "System.Int32":    result = ColumnType.Int32; break;
                case "System.Decimal":  result = ColumnType.Decimal; break;
                default:                result = ColumnType.Default; break;
            }

            return result;
        }

        #region + public void DefaultList()
        /// <summary>
        /// Appends without clearing, so it must be called while Columns and Rows are empty, as the
        /// constructor does. The X columns take orders 6 to 14 after the five fixed ones, giving 14
        /// columns and nine empty rows numbered 1 to 9.
        /// </summary>
        public void DefaultList()
        {
            Columns.Add(new ColumnModel("IsSelected", "선택", ColumnType.Check, 1));
            Columns.Add(new ColumnModel("No", "번호", ColumnType.Int32, 2));
            Columns.Add(new ColumnModel("Result", "결과", ColumnType.Default, 3));
            Columns.Add(new ColumnModel("LotNo", "LotNo", ColumnType.Default, 4));
            Columns.Add(new ColumnModel("DateOfInspection", "검사일자", ColumnType.Default, 5));

            for (int i = 1; i < 10; i++)
            {
                string name = string.Format("X{0}", i);
                Columns.Add(new ColumnModel(name, name, ColumnType.Default, 5 + i));
            }
            for (int i = 1; i < 10; i++) Rows.Add(new RowModel(Defineds.SPC, i));
        }
        #endregion
        #endregion

        #region + Command Interface's Methods

        void OnSearch(object obj)
        {
            // The waiting flag is cleared on each early return below, since no later line would
            // reset it on that path.
            IsWaiting = true;

            // Order 0 counts as no selection; both selections are required because the load is
            // keyed by both codes.
            if (Filter.SelectedProduct.Order == 0)
            {
                MessageBox.Show("검색을 하려면 제품을 선택하셔야 합니다.");
                IsWaiting = false;
                return;
            }

            if (Filter.SelectedManagement.Order == 0)
            {
                MessageBox.Show("검색을 하려면 관리항목을 선택하셔야 합니다.");
                IsWaiting = false;
                return;
            }

            // Disabled during the reload and enabled afterwards whatever the server returned, so
            // even an empty result can be saved.
            IsEnabledSave = false;
            // Drops the imported table; after a search the grid exists only in Columns and Rows.
            RawDataTable  = new DataTable();
            Rows.Clear();
            Columns.Clear();
            // The service fills the two cleared collections in place.
            SPC.PostRawDataLoad(Filter.SelectedProduct.CodeName, Filter.SelectedManagement.CodeName, Columns, Rows);
            IsEnabledSave = true;

            IsWaiting = false;
        }

        /// <summary>
        /// Imports an Excel sheet into a new RawDataTable and rebuilds the columns and rows from
        /// it. The third Import argument is SampleCount + 1 when a sample count is set, otherwise
        /// SPC_MAXDATA; for example, SampleCount 5 passes 6.
        /// </summary>
        void OnLoad(object obj)
        {
            IsWaiting = true;

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.FileName = ""; 
            dlg.Filter = "Excel File (*.xlsx)|*.xlsx|Excel File 97~2003 (*.xls)|*.xls|All Files (*.*)|*.*"; // Filter files by extension
            dlg.Title = "엑셀에서 데이터 가져오기";

            // Cancelling the dialog leaves the grid, the table and IsEnabledSave as they were.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                IsEnabledSave = false;
                RawDataTable = new DataTable();
                // Rows are cleared before the import but Columns only after it succeeds, so a
                // failed import leaves the old headers over an empty grid with saving disabled.
                Rows.Clear();
                if (OfficeExcel.Import(dlg.FileName, RawDataTable, Filter.SampleCount > 0 ? Filter.SampleCount + 1 : Defineds.SPC_MAXDATA))
                {
                    Columns.Clear();
                    int order = 1;
                    foreach (DataColumn item in RawDataTable.Columns)
                    {
                        ColumnType ctype = GetColumnType(item);
                        string name = "";
                        // Known headers become the row properties the grid binds to. LOTNO matches
                        // only in upper case, and any other header, such as X1, is used as its own
                        // binding name.
                        switch (item.ColumnName)
                        {
                            case "선택" : name = "IsSelected"; break;
                            case "번호" : name = "No"; break;
                            case "결과" : name = "Result"; break;
                            case "LOTNO" : name = "LotNo"; break;
                            case "검사일자" : name = "DateOfInspection"; break;
                            default: name = item.ColumnName; break;
                        }
                        Columns.Add(new ColumnModel(name, item.ColumnName, ctype, order));
                        // The order advances only after a Decimal column. Example: if the first
                        // five columns are not Decimal and X1 and X2 are, every column up to X1
                        // gets order 1 and X2 gets 2.
                        order += (ctype == ColumnType.Decimal ? 1 : 0);

                    }
                    // Saving is enabled only if the file yielded at least one row; a header-only
                    // file leaves it off.
                    if (RawDataTable.Rows.Count > 0) IsEnabledSave = true;
                    foreach (DataRow item in RawDataTable.Rows)
                    {
                        Rows.Add(new RowModel(Defineds.SPC, item.ItemArray, false));
                    }
                }
            }
            IsWaiting = false;
        }

        /// <summary>
        /// Both codes must be selected because the export is keyed by product and management item.
        /// The table exported is built from the grid's Columns and Rows, so it holds the rows on
        /// screen, with their edits, after a search or an import.
        /// </summary>
        void OnExport(object obj)
        {
            if (Filter.SelectedProduct.Order == 0)
            {
                MessageBox.Show("내보내기를 하려면 제품명을 선택하셔야 합니다.");
                return;
            }

            if (Filter.SelectedManagement.Order == 0)
            {
                MessageBox.Show("내보내기를 하려면 관리항목을 선택하셔야 합니다.");
                return;
            }

            // Set only after both checks, so a rejected export needs no reset.
            IsWaiting = true;
            OfficeExcel.Export(Filter.SelectedProduct.CodeName, Filter.SelectedManagement.CodeName, RowModel.ToDataTable(Defineds.SPC, Columns, Rows));
            IsWaiting = false;
        }

        /// <summary>
        /// Only if data is saveable and the save check passes, asks the server to delete the checked
        /// rows by lot and time and then removes them from the grid. If the user declines the
        /// confirmation inside VerifySaveData, the rows stay in the grid and on the server.
        /// </summary>
        void OnDelete(object obj)
        {
            // Everything below runs only on Yes; on No nothing is touched, not even the change
            // notification at the end.
            if (MessageBox.Show("선택하신 데이터를 삭제하시겠습니까?", Defineds.APP_NAME, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning) == MessageBoxResult.Yes)
            {
                try
                {
                    // ToList takes a snapshot, so the rows can be removed from Rows after the
                    // server delete.
                    var delDatas = Rows.Where(w => w.IsSelected).ToList();

                    // Counts the rows built. After the loop it equals delDatas.Count, and when
                    // nothing is checked it stays 0, which skips the server call below.
                    int index = 0;
                    RawDataRow[] rows = new RawDataRow[delDatas.Count];
                    foreach (var item in delDatas)
                    {
                        rows[index] = new RawDataRow();
                        // DateTime.Parse throws on an empty or unparsable inspection date. The
                        // catch then reports the error, and no row is removed.
                        rows[index].time = DateTime.Parse(item.DateOfInspection).ToString(Defineds.DATETIME_FORMAT);
                        // index advances only after the lot is set, so time and lot land in the
                        // same element.
                        rows[index++].lot = item.LotNo.ToString();
                    }

                    // A false IsEnabledSave or no checked rows ends here without a message;
                    // otherwise VerifySaveData may add its own messages and a second confirmation.
                    if (IsEnabledSave && index > 0 && VerifySaveData())
                    {
                        IsWaiting = true;
                        RawData raw = new RawData();
                        RawDataInfo info = new RawDataInfo();
                        info.itm_cd = Filter.SelectedProduct.CodeName;
                        info.cont_cd = Filter.SelectedManagement.CodeName;
                        info.col_size = 5;
                        raw.info = info;
                        raw.rows = rows;
                        // False when the server did not answer or did not hold every row (rows
                        // imported but never saved); the rows leave the grid either way.
                        if (!SPC.PostRawDataDelete(raw))
                            MessageBox.Show("서버에서 삭제하지 못한 데이터가 있습니다.");
                        foreach (var item in delDatas) Rows.Remove(item);
                        IsWaiting = false;
                    }
                }
                catch (Exception ex)
                { 
                    // Resets the waiting flag in case the failure came after it was set, from the
                    // server call or from the removal from the grid.
                    IsWaiting = false;
                    MessageBox.Show(string.Format("데이터를 삭제하는중 오류가 발생하였습니다.\n : {0}", ex.Message));
                }
                // Raised after both success and failure, as long as the user confirmed.
                NotifyPropertyChanged("RawDataTable");
            }
        }

        void OnSave(object obj)
        {
            // Without loaded data the user is told there is nothing to save, instead of being
            // taken through the checks.
            if (IsEnabledSave)
            {
                if (VerifySaveData())
                {
                    IsWaiting = true;
                    // Passes the whole Columns and Rows collections, not only the checked rows.
                    SPC.PostRawDataSave(Filter.SelectedProduct.CodeName, Filter.SelectedManagement.CodeName, Columns, Rows);
                    IsWaiting = false;
                }
            }
            else MessageBox.Show("저장할 데이터가 없습니다.");
        }

        /// <summary>
        /// Checks run in order and stop at the first failure with its own message; the result is
        /// true only if the user then answers Yes.
        /// </summary>
        private bool VerifySaveData()
        {
            if (Filter.SelectedProduct.Order == 0)
            {
                MessageBox.Show("데이터를 저장하려면 제품명을 선택하셔야 합니다.");
                return false;
            }

            if (Filter.SelectedManagement.Order == 0)
            {
                MessageBox.Show("데이터를 저장하려면 관리항목을 선택하셔야 합니다.");
                return false;
            }

            int columnCount = Columns.Count;
            // From 2 to 30 columns pass. The default grid has 14; 30 leaves room for X1 to X25
            // beside the five fixed columns, and 31 fails.
            if (columnCount < 2 || columnCount > 30)
            {
                MessageBox.Show("측정 항목은 LotNo, 검사일자, X1에서 최대 X25까지만 유효합니다.");
                return false;
            }

            if (MessageBox.Show(string.Format("선택하신 품목({0},{1})으로 데이터를 저장하시겠습니까?", Filter.SelectedProduct.CodeName, Filter.SelectedManagement.CodeName), 
                                Defineds.APP_NAME, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning) == MessageBoxResult.Yes)
            { return true;} else { return false; }
        }
        #endregion
    }
}
