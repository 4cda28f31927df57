/*
 * Backs a grid for entering raw KPI inspection data: Columns and Rows describe the grid, and
 * KPITypeCodes offers four types whose Order equals their list index. The grid starts with the
 * default layout from DefaultList. A server load (OnSearch) or an Excel import (OnLoad) then
 * replaces it, and both clear the grid first. Search, export and save need a product and a
 * management item in the shared FilterModel whose Order is not 0. IsEnabledSave gates OnSave: it
 * is turned off while data is replaced and turned on again when a search finishes or an import
 * brings at least one row.
 */
using SYDENOR.SmartSPC.Common.Command;
using SYDENOR.SmartSPC.Common;
using SYDENOR.SmartSPC.Models;
using System.Collections.ObjectModel;
using SYDENOR.SmarrtSPC.Utilities;
using System.Windows.Input;
using System.Windows;
using System.Data;
using System.IO;
using System;
using System.Linq;
using MessageBox = SYDENOR.SmartSPC.Common.MessageBox;

namespace SYDENOR.SmartSPC.Views
{
    public class KPIDataInputViewModel : BaseViewModel
    {
        private bool _IsEnabledSave;
        public bool IsEnabledSave
        {
            get { return _IsEnabledSave; }
            private set { SetValue(ref _IsEnabledSave, value); }
        }

        /// <summary>
        /// 컬럼 리스트
        /// </summary>
        ObservableCollection<ColumnModel> _Columns = new ObservableCollection<ColumnModel>();
        public ObservableCollection<ColumnModel> Columns
        {
            get { return _Columns; }
            set { SetValue(ref _Columns, value); }
        }

        /// <summary>
        /// 행 리스트
        /// </summary>
        ObservableCollection<RowModel> _Rows = new ObservableCollection<RowModel>();
        public ObservableCollection<RowModel> Rows
        {
            get { return _Rows; }
            set { SetValue(ref _Rows, value); }
        }

        DataTable _DataTable = new DataTable();
        public DataTable RawDataTable
        {
            get { return _DataTable; }
            set { SetValue(ref _DataTable, value); }
        }

        ObservableCollection<CodeModel> _KPITypeCodes = new ObservableCollection<CodeModel>();
        public ObservableCollection<CodeModel> KPITypeCodes
        {
            get { return _KPITypeCodes; }
            set { SetValue(ref _KPITypeCodes, value); }
        }

        CodeModel _SelectedKPIType;
        public CodeModel SelectedKPIType
        {
            get { return _SelectedKPIType; }
            set { SetValue(ref _SelectedKPIType, value); }
        }
        #region
        /// <summary>
        /// 검색
        /// </summary>
        public ICommand CommandSearch { get; private set; }
        /// <summary>
        /// 불러오기
        /// </summary>
        public ICommand CommandLoad { get; private set; }
        /// <summary>
        /// 내보내기
        /// </summary>
        public ICommand CommandExport { get; private set; }
        /// <summary>
        /// 행 삭제
        /// </summary>
        public ICommand CommandDelete { get; private set; }
        /// <summary>
        /// DB 저장
        /// </summary>
        public ICommand CommandSave { get; private set; }
        /// <summary>
        /// 왼쪽 클릭 사건
        /// </summary>
        public ICommand CommandLeftClick { get; private set; }
        /// <summary>
        /// 검색조건 초기화
        /// </summary>
        public ICommand CommandSearchInitial { get; private set; }
        #endregion

        /// <summary>
        /// Adjusts the shared filter for this screen: sets its title, hides the limit and the
        /// filter's own search buttons, and binds CommandSearchInitial to the filter's Initial.
        /// CommandLeftClick is not assigned here and stays null.
        /// </summary>
        public KPIDataInputViewModel(FilterModel filter)
        {
            Filter = filter;
            Filter.SearchTitle = "원시데이터 입력";
            Filter.LimitVisible = Visibility.Collapsed;
            Filter.IsShowCommandSearch = Visibility.Collapsed;
            Filter.IsShowCommandSearchInitial = Visibility.Collapsed;

            CommandSearch = new RelayCommand(OnSearch);
            CommandLoad = new RelayCommand(OnLoad);
            CommandExport = new RelayCommand(OnExport);
            CommandDelete = new RelayCommand(OnDelete);
            CommandSave = new RelayCommand(OnSave);
            CommandSearchInitial = new RelayCommand(Filter.Initial);

            // Each type gets an Order equal to its position, which OnSearch relies on when it
            // indexes KPITypeCodes by Order.
            KPITypeCodes.Add(new CodeModel("0", "수입",0));
            KPITypeCodes.Add(new CodeModel("1", "공정",1));
            KPITypeCodes.Add(new CodeModel("2", "출하",2));
            KPITypeCodes.Add(new CodeModel("3", "KPI",3));
            SelectedKPIType = KPITypeCodes[0];
            
            DefaultList();
        }

        /// <summary>
        /// 기본 리스트 출력
        /// </summary>
        public void DefaultList()
        {
            // Header texts for the value columns, in order; the thirteen entries become columns
            // keyed X1 to X13.
            string[] arrayDefect = { "목표", "대상수량", "체결 오류","장착 오류","작동 오류","SPEC OUT","부품 불량","케이블 단선"
                ,"INJECTION ERROR","외관손상/파손","포장불량","기타","망대/망소"};

            Columns.Add(new ColumnModel("IsSelected", "선택", ColumnType.Check, 1));
            Columns.Add(new ColumnModel("No", "번호", ColumnType.Int32, 2));
            Columns.Add(new ColumnModel("LotNo", "LotNo", ColumnType.Default, 4));
            Columns.Add(new ColumnModel("DateOfInspection", "검사일자", ColumnType.Default, 5));

            // The sort index is 4 + i, so X1 gets 4 like LotNo and X13 gets 16. DefaultList
            // appends and does not clear, so the constructor's single call gives 4 fixed columns
            // plus 13 value columns.
            for (int i = 0; i < arrayDefect.Count(); i++)
            {
                Columns.Add(new ColumnModel(string.Format("X{0}", i + 1), arrayDefect[i], ColumnType.Default, 4 + i));
            }

            // Nine starting rows, numbered 1 to 9.
            for (int i = 1; i < 10; i++)
            {
                Rows.Add(new RowModel(Defineds.KPI, i));
            }
        }

        private void OnSearch(object obj)
        {
            // IsWaiting is set before validation, so each early return below has to reset it.
            IsWaiting = true;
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
            IsEnabledSave = false;
            RawDataTable = new DataTable();
            Rows.Clear();
            Columns.Clear();

            // The server call fills the cleared Columns and Rows and returns the KPI type of the
            // loaded data.
            var kpiType = SPC.KPI_PostRawDataLoad(SelectedKPIType.Order, Filter.SelectedProduct.CodeName, Filter.SelectedManagement.CodeName, Columns, Rows);
            // Selects the type that matches the returned value, e.g. 2 selects KPITypeCodes[2],
            // "출하". A value that matches no Order leaves the selection unchanged.
            foreach (var item in KPITypeCodes)
            {
                if (item.Order == kpiType)
                {
                    SelectedKPIType = KPITypeCodes[item.Order];
                }
            }

            IsEnabledSave = true;
            IsWaiting = false;
        }

        private void OnLoad(object obj)
        {
            IsWaiting = true;
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.FileName = "";
            dlg.Filter = "Excel File (*.xlsx)|*.xlsx|Excel File 97~2003 (*.xls)|*.xls|All Files (*.*)|*.*";
            dlg.Title = "엑셀에서 데이터 가져오기";
            
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Only a confirmed file choice touches the data; cancelling just clears IsWaiting.
                // The table and rows are replaced before the import, but Columns is cleared only
                // when KPI_Import succeeds, so a failed import leaves the old columns with no
                // rows.
                IsEnabledSave = false;
                RawDataTable = new DataTable();
                Rows.Clear();
                if (OfficeExcel.KPI_Import(dlg.FileName, RawDataTable, Defineds.KPI_MAXDATA))
                {
                    Columns.Clear();
                    // The index advances only after a Decimal column, so every other column shares
                    // the index of the next Decimal column. For example, types Boolean, Int32,
                    // String, Decimal, Decimal give 1, 1, 1, 1, 2.
                    int fixedStartIndex = 1;
                    foreach (DataColumn item in RawDataTable.Columns)
                    {
                        var columnType = GetColumnType(item);
                        var columnKey = string.Empty;
                        //한글이름은 DB 입력이 안됨, 기본 컬럼은 영문으로만 처리
                        switch (item.ColumnName)
                        {
                            // Matching is exact and case-sensitive: only the header "LOTNO" maps
                            // to LotNo, and any other spelling keeps its own name as the key.
                            case "선택": columnKey = "IsSelected"; break;
                            case "번호": columnKey = "No"; break;
                            case "LOTNO": columnKey = "LotNo"; break;
                            case "검사일자": columnKey = "DateOfInspection"; break;
                            default: columnKey = item.ColumnName; break;
                        }
                        Columns.Add(new ColumnModel(columnKey, item.ColumnName, columnType, fixedStartIndex));
                        fixedStartIndex += (columnType == ColumnType.Decimal) ? 1 : 0;
                    }
                    // A file with headers but no data rows keeps Save disabled.
                    if (RawDataTable.Rows.Count > 0)
                    {
                        IsEnabledSave = true;
                    }
                    foreach (DataRow item in RawDataTable.Rows)
                    {
                        // Each row's values are passed in column order, matching the Columns just
                        // built.
                        Rows.Add(new RowModel(Defineds.KPI, item.ItemArray, false));
                    }
                }
            }
            IsWaiting = false;
        }

        private void OnExport(object obj)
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
            IsWaiting = true;
            // The export is built from the grid's Columns and Rows rather than RawDataTable, so
            // rows deleted in the grid are not exported.
            OfficeExcel.Export(Filter.SelectedProduct.CodeName, Filter.SelectedManagement.CodeName, RowModel.ToDataTable(Defineds.KPI, Columns, Rows));
            IsWaiting = false;
        }

        private void OnDelete(object obj)
        {
            if (MessageBox.Show("선택하신 데이터를 삭제하시겠습니까?", Defineds.APP_NAME, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
            {
                try
                {
                    // The ticks land on the grid's Rows; only the grid loses them, as no server call
                    // deletes KPI rows. ToList takes a snapshot so rows can be removed while looping.
                    foreach (var item in Rows.Where(w => w.IsSelected).ToList())
                    {
                        Rows.Remove(item);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("데이터를 삭제하는중 오류가 발생하였습니다.\n : {0}", ex.Message));
                }
                // This runs after the try/catch, so the view is notified even when removal stops
                // part way.
                NotifyPropertyChanged("RawDataTable");
            }
        }

        private void OnSave(object obj)
        {
            // Save is refused with a message unless a search or an import has enabled it;
            // VerifySaveData then validates the data and asks for confirmation.
            if (IsEnabledSave)
            {
                if (VerifySaveData())
                {
                    IsWaiting = true;

                    // Sends the current type, product, management item and the whole grid; the
                    // grid is neither reloaded nor cleared after saving.
                    SPC.KPI_PostRawDataSave(SelectedKPIType.Order, Filter.SelectedProduct.CodeName, Filter.SelectedManagement.CodeName, Columns, Rows);

                    IsWaiting = false;
                }
            }
            else
            {
                MessageBox.Show("저장할 데이터가 없습니다.");
            }
        }

        private ColumnType GetColumnType(DataColumn item)
        {
            ColumnType retValue = ColumnType.Default;
            // DataType.ToString gives the full type name, e.g. "System.Decimal" maps to Decimal.
            // String, DateTime and every other type fall to Default.
            switch (item.DataType.ToString())
            {
                case "System.Boolean":
                    retValue = ColumnType.Check;
                    break;
                case "System.Int32":
                    retValue = ColumnType.Int32;
                    break;
                case "System.Decimal":
                    retValue = ColumnType.Decimal;
                    break;
                default:
                    retValue = ColumnType.Default;
                    break;
            }
            return retValue;
        }

        /// <summary>
        /// Returns true only when both filter selections are set, the count of value columns is in
        /// range and the user answers Yes. Each failed check shows its own message.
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
            // Four leading grid columns are left out of the count; the rest must be 2 to 15, e.g.
            // 17 columns give 13 and pass.
            var defectCount = Columns.Count - 4;
            if (defectCount < Defineds.MIN_DATA || defectCount > Defineds.KPI_MAXDATA)
            {
                MessageBox.Show("측정 항목은 LotNo, 검사일자, 목표, 대상수량, A~K, 망대/망소만 유효합니다.");
                return false;
            }
            // The question names the product and management item, e.g. "(P1, M1)", so the user
            // sees which item the rows will be saved under.
            MessageBoxResult result = MessageBox.Show(string.Format("선택하신 품목({0}, {1})으로 데이터를 서버에 반영하시겠습니까?", Filter.SelectedProduct.CodeName, Filter.SelectedManagement.CodeName), Defineds.APP_NAME, MessageBoxButton.YesNo, MessageBoxImage.Warning);
            if (result == MessageBoxResult.Yes)
            {
                return true;
            }
            return false;
        }

    }
}
