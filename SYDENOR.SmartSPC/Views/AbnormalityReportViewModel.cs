/*
 * Backs the abnormality report screen: it queries abnormality records for the product and
 * management item chosen in the shared filter, lists them, opens a detail panel for a
 * double-clicked record and exports the list to Excel. The constructor wires the commands, hides
 * the filter's limit and search controls, and runs one search at once, so the list is filled
 * before the user acts. OnSearch and RefreshDataList clear AbnormalityDataList and let the SPC
 * service fill that same instance. OnExcelSave reads whatever the list holds at that moment. The
 * detail panel is opened by OnRowDoubleClick and closed by OnCancel only through its IsShow
 * visibility.
 */
using System;
using System.Data;
using System.Collections.ObjectModel;
using System.Windows.Input;
using SYDENOR.SmartSPC.Common;
using SYDENOR.SmartSPC.Common.Command;
using SYDENOR.SmartSPC.Models;
using SYDENOR.SmarrtSPC.Utilities;
using SYDENOR.SmartSPC.Common.View;


namespace SYDENOR.SmartSPC.Views
{
    public partial class AbnormalityReportViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Never replaced here: the searches clear and refill this instance, so a binding to
        /// AbnormalityDataList keeps seeing the same collection.
        /// </summary>
        private ObservableCollection<AbnormalityModel> _AbnormalityDataList = new ObservableCollection<AbnormalityModel>();
        /// <summary>
        /// Bound from the grid. OnRowDoubleClick does not read it and takes its row from the
        /// command parameter instead.
        /// </summary>
        private AbnormalityModel _SelectedItem;
        private AbnormalityDataNewContent _AbnormalityNew = new AbnormalityDataNewContent();
        /// <summary>
        /// Must exist before the constructor body runs, because the constructor sets the panel's
        /// Cancel and Print commands on it.
        /// </summary>
        private AbnormalDataContent _AbnormalityDetail = new AbnormalDataContent() ;


        #endregion

        #region Property binding

        #region + AbnormalityDataList
        public ObservableCollection<AbnormalityModel> AbnormalityDataList
        {
            get { return _AbnormalityDataList; }
            private set { SetValue(ref _AbnormalityDataList, value); }
        }
        #endregion

        #region + SelectedItem
        public AbnormalityModel SelectedItem
        {
            get { return _SelectedItem; }
            set { SetValue(ref _SelectedItem, value); }
        }
        #endregion

        #region + AbnormalityNew

        public AbnormalityDataNewContent AbnormalityNew
        {
            get { return _AbnormalityNew; }
            private set { SetValue(ref _AbnormalityNew, value); }
        }

        #endregion


        #region + AbnormalityDetail

        public AbnormalDataContent AbnormalityDetail
        {
            get { return _AbnormalityDetail; }
            private set { SetValue(ref _AbnormalityDetail, value); }
        }

        #endregion

        #endregion
        

        #region+ public Commands + ICommand CommandRowDoubleClick
        public ICommand CommandRowDoubleClick { get; private set; }
        #endregion

        #region+ public Commands + ICommand CommandSearch
        public ICommand CommandSearch { get; private set; }
        #endregion

        #region + ICommand CommandSearchInitial

        public ICommand CommandSearchInitial { get; private set; }

        #endregion


        public ICommand CommandExcelExport { get; private set; }


        #region + Constructors

        /// <summary>
        /// The filter object passed in is kept and changed in place, so the caller's FilterModel
        /// carries the title and hidden controls set below.
        /// </summary>
        public AbnormalityReportViewModel(FilterModel filter)
        {
            CommandRowDoubleClick = new RelayCommand(OnRowDoubleClick);
            CommandSearch = new RelayCommand(OnSearch);
            CommandExcelExport = new RelayCommand(OnExcelSave);

            // The panel's buttons are wired from here, so Cancel runs OnCancel on this view model
            // and hides the panel.
            AbnormalityDetail.CommandCancel = new RelayCommand(OnCancel);
            AbnormalityDetail.CommandPrint = new RelayCommand(OnPrint);

            Filter = filter;
            Filter.SearchTitle  = "이상현황 레포팅";
            Filter.LimitVisible = System.Windows.Visibility.Collapsed;

            Filter.IsShowCommandSearch = System.Windows.Visibility.Collapsed;
            Filter.IsShowCommandSearchInitial = System.Windows.Visibility.Collapsed;
            // Reset goes straight to the filter's Initial method rather than through a method of
            // this view model.
            CommandSearchInitial = new RelayCommand(Filter.Initial);

            // Initial load with a null parameter; when both selections have Order 0, the query
            // goes out with two empty codes.
            OnSearch(null);
        }

        #endregion

        private void OnCancel(object obj)
        {
            // Only hides the panel and leaves its contents as they are.
            AbnormalityDetail.IsShow = System.Windows.Visibility.Collapsed;
        }
        
        private void OnRowDoubleClick(object obj)
        {
            // The row arrives as the command parameter; null or anything that is not an
            // AbnormalityModel returns early and leaves the panel closed.
            AbnormalityModel item = obj as AbnormalityModel;
            if (item == null) return;
            
            // Hands over the CodeName of twelve filter selections plus the row, whatever their
            // Order, so a selection with Order 0 still passes its CodeName here, unlike in
            // OnSearch.
            AbnormalityDetail.SetData(
                Filter.SelectedProduct.CodeName,
                Filter.SelectedManagement.CodeName,
                Filter.SelectedFacility.CodeName,
                Filter.SelectedCustomer.CodeName,
                Filter.SelectedFactories.CodeName,
                Filter.SelectedLine.CodeName,
                Filter.SelectedProcess.CodeName,
                Filter.SelectedModel.CodeName,
                Filter.SelectedItem.CodeName,
                Filter.SelectedShapes.CodeName,
                Filter.SelectedDefaultValue.CodeName,
                Filter.SelectedLotUnit.CodeName,
                item);
           
            // Made visible only after SetData returns, so the panel opens already holding this
            // row.
            AbnormalityDetail.IsShow = System.Windows.Visibility.Visible;
        }

        private void OnSearch(object obj)
        {
            IsWaiting = true;

            string pdCode = String.Empty;
            string ctCode = String.Empty;

            // Only an Order above 0 sends a CodeName; otherwise the empty string stays. Example:
            // product Order 3 sends its CodeName, while management Order 0 sends an empty string.
            if (Filter.SelectedProduct.Order > 0)
            {
                pdCode = Filter.SelectedProduct.CodeName;
            }

            if (Filter.SelectedManagement.Order > 0)
            {
                ctCode = Filter.SelectedManagement.CodeName;
            }

            // Cleared first so the list holds only this query's rows; the service then fills the
            // same instance that the view is bound to.
            AbnormalityDataList.Clear();
            SPC.PostAbnormalityData(pdCode, ctCode, AbnormalityDataList);
            IsWaiting = false;
        }

        private void OnExcelSave(object obj)
        {
            // Every column is typed as string, and dr[n] below writes to the n-th column added
            // here, so a new column needs both a header at its place in this list and an
            // assignment at the matching index.
            DataTable tbl = new DataTable();
            tbl.Columns.Add(new DataColumn("번호", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("제품명", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("관리항목", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("검사일자", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("발생일자", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("발생구분", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("Risk level", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("심각도", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("발생도", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("부적합내용", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("Car번호", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("개선팀", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("누가", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("모델", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("시간", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("장소", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("불량현상", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("수량", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("빈도", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("봉쇄조치", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("1 Why", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("2 Why", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("3 Why", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("4 Why", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("5 Why", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("조치내용", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("부서", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("담당", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("완료일", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("적용일", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("문서 재발여부", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("완료여부", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("검증자", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("검증일자", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("표준명", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("적용여부", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("문서번호", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("완료여부 2", System.Type.GetType("System.String")));

            // One table row per listed record, 38 values each; an empty list still reaches the
            // export as a table with headers only.
            int count = AbnormalityDataList.Count;
            for (int i = 0; i < count; i++)
            {
                DataRow dr = tbl.NewRow();

                // A 1-based running number, not a stored field: the third record gets 3.
                dr[0] = (i + 1);
                dr[1] = AbnormalityDataList[i].itm_nm;
                dr[2] = AbnormalityDataList[i].cont_seq;
                dr[3] = AbnormalityDataList[i].chk_date;
                dr[4] = AbnormalityDataList[i].res_date;
                dr[5] = AbnormalityDataList[i].res_type;
                dr[6] = AbnormalityDataList[i].r_lvl;
                dr[7] = AbnormalityDataList[i].s_lvl;
                dr[8] = AbnormalityDataList[i].rpn;
                dr[9] = AbnormalityDataList[i].memo1;
                dr[10] = AbnormalityDataList[i].car_no;
                dr[11] = AbnormalityDataList[i].team1;
                dr[12] = AbnormalityDataList[i].who;
                dr[13] = AbnormalityDataList[i].wht;
                dr[14] = AbnormalityDataList[i].whn;
                dr[15] = AbnormalityDataList[i].whr;
                dr[16] = AbnormalityDataList[i].d_why;
                dr[17] = AbnormalityDataList[i].how1;
                dr[18] = AbnormalityDataList[i].how2;
                dr[19] = AbnormalityDataList[i].memo2;
                dr[20] = AbnormalityDataList[i].why1;
                dr[21] = AbnormalityDataList[i].why2;
                dr[22] = AbnormalityDataList[i].why3;
                dr[23] = AbnormalityDataList[i].why4;
                dr[24] = AbnormalityDataList[i].why5;
                dr[25] = AbnormalityDataList[i].memo3;
                dr[26] = AbnormalityDataList[i].team2;
                dr[27] = AbnormalityDataList[i].person1;
                dr[28] = AbnormalityDataList[i].end_date;
                dr[29] = AbnormalityDataList[i].cmd_date;
                dr[30] = AbnormalityDataList[i].memo4;
                dr[31] = AbnormalityDataList[i].is_end1;
                dr[32] = AbnormalityDataList[i].person2;
                dr[33] = AbnormalityDataList[i].prb_date;
                dr[34] = AbnormalityDataList[i].std_nm;
                dr[35] = AbnormalityDataList[i].is_cmd;
                dr[36] = AbnormalityDataList[i].doc_no;
                dr[37] = AbnormalityDataList[i].is_end2;

                tbl.Rows.Add(dr);
            }
            
            // The export reflects the list as it stood after the last search; no new query runs
            // here.
            OfficeExcel.AbnormalityDataExport(tbl);
        }

        /// <summary>
        /// Runs the same query as OnSearch and always returns true. It tests Order == 0 where
        /// OnSearch tests Order &gt; 0, so a negative Order sends its CodeName here but an empty
        /// code from OnSearch.
        /// </summary>
        bool RefreshDataList()
        {
            IsWaiting = true;
            
            string pdCode = Filter.SelectedProduct.Order == 0 ? "" : Filter.SelectedProduct.CodeName;
            string ctCode = Filter.SelectedManagement.Order == 0 ? "" : Filter.SelectedManagement.CodeName;
            
            AbnormalityDataList.Clear();
            SPC.PostAbnormalityData(pdCode, ctCode, AbnormalityDataList);
            IsWaiting = false;

            return true;
        }

    }
}
