/*
 * Backs a KPI statistics screen. Its menu type fixes both its title and the numeric KPI type sent
 * with each query. The constructor hides parts of the shared filter and lays out a month-by-row
 * table template. A search replaces that table with a new one and hands it, with the reused
 * bar-chart model, to SPC.KPI_PostGetGraphData, along with the filter's product and management
 * code names, the date range as eight-digit strings and a numeric period type. The EndDate setter
 * keeps the start date from passing the end, and export writes the current table to an .xlsx file.
 */
using DevExpress.Xpf.Printing;
using SYDENOR.SmartSPC.Common;
using SYDENOR.SmartSPC.Common.Command;
using SYDENOR.SmartSPC.Models;
using SYDENOR.SmarrtSPC.Utilities;

using System;
using System.Collections.ObjectModel;
using System.Data;

using System.Windows.Input;

namespace SYDENOR.SmartSPC.Views
{
    public class StatisticalKPIViewModel 
        : BaseViewModel
    {
        /// <summary>
        /// 선택된 메뉴
        /// </summary>
        public MenuType ThisMenu;

        /// <summary>
        /// Created once and passed into every search, so the chart keeps the same instance while
        /// KPIDataList is replaced on each search.
        /// </summary>
        private DevBarChartModel _BarChartData            = new DevBarChartModel();
        private KPIListModel _SelectedItem                = new KPIListModel();
        private ObservableCollection<KPIListModel> _Itemlist = new ObservableCollection<KPIListModel>();
        private DataTable _KPIDataList                    = new DataTable();
        private PeriodType _IsCheckedPeriod;
        private DateTime _StartDate = System.DateTime.Now;
        private DateTime _MaxStartDate = System.DateTime.Now;
        private DateTime _EndDate = System.DateTime.Now;
        private DateTime _MaxEndDate = System.DateTime.Now;
        private string _Title;

        Random random = new Random();

        public DevBarChartModel BarChartData
        {
            get
            {
                return _BarChartData;
            }
            private set
            {
                this.SetValue(ref _BarChartData, value);
            }
        }

        public KPIListModel SelectedItem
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


        public ObservableCollection<KPIListModel> Itemlist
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


        public DataTable KPIDataList
        {
            get
            {
                return _KPIDataList;
            }
            set
            {
                this.SetValue(ref _KPIDataList, value);
            }
        }

        public PeriodType IsCheckedPeriod
        {
            get
            {
                return _IsCheckedPeriod;
            }
            set
            {
                this.SetValue(ref _IsCheckedPeriod, value);
            }
        }

        public DateTime StartDate
        {
            get
            {
                return _StartDate;
            }
            set
            {
                this.SetValue(ref _StartDate, value);
            }
        }
        public DateTime MaxStartDate
        {
            get
            {
                return _MaxStartDate;
            }
            set
            {
                this.SetValue(ref _MaxStartDate, value);
            }
        }
        public DateTime EndDate
        {
            get
            {
                return _EndDate;
            }
            set
            {
                // Pulls StartDate back when it falls after the new end; for example, a start one
                // day later than the new end becomes equal to it. MaxStartDate then follows the
                // end so the start picker cannot pass it. Both steps run before _EndDate changes,
                // and only this setter enforces the order, since StartDate's own setter does not
                // check it.
                if (DateTime.Compare(StartDate, value) > 0)
                {
                    StartDate = value;
                }

                MaxStartDate = value;
                this.SetValue(ref _EndDate, value);
            }
        }

        public DateTime MaxEndDate
        {
            get
            {
                return _MaxEndDate;
            }
            set
            {
                this.SetValue(ref _MaxEndDate, value);
            }
        }
        public string Title
        {
            get
            {
                return _Title;
            }
            private set
            {
                this.SetValue(ref _Title, value);
            }
        }

        public ICommand CommandSearch { get; private set; }
        public ICommand CommandSearchInitial { get; private set; }
        public ICommand CommandExport { get; private set; }
        
        public StatisticalKPIViewModel(MenuType menu, FilterModel filter)
        {
            //메뉴 전역 변수
            ThisMenu = menu;

            // Menus without a case leave Title null.
            switch (ThisMenu)
            {
                case MenuType.KPI_Income:
                    Title = "KPI 수입검사";
                    break;
                case MenuType.KPI_Process:
                    Title = "KPI 공정검사";
                    break;
                case MenuType.KPI_Outcome:
                    Title = "KPI 출하검사";
                    break;
                case MenuType.KPI_CapabilityIndex:
                    Title = "KPI 공정능력지수";
                    break;
                case MenuType.KPI_KPI:
                    Title = "KPI";
                    break;
            }

            //Filter는 base에 전역변수로 되어 있음. 초기 설정
            Filter = filter;
            // Hides the filter's title, limit area and both of its search buttons, while this view
            // model exposes CommandSearch and CommandSearchInitial itself.
            Filter.SearchTitle = "";
            Filter.IsShowTitle = System.Windows.Visibility.Collapsed;
            Filter.LimitVisible = System.Windows.Visibility.Collapsed;
            Filter.IsShowCommandSearch = System.Windows.Visibility.Collapsed;
            Filter.IsShowCommandSearchInitial = System.Windows.Visibility.Collapsed;

            CommandSearch = new RelayCommand(OnSearch);
            // The method group binds to the filter instance assigned just above, so a later change
            // to Filter does not retarget this command.
            CommandSearchInitial = new RelayCommand(Filter.Initial);
            CommandExport = new RelayCommand(OnExport);

            // Builds the template shown before the first search: a "구분" label column plus "1월" to
            // "12월" (i runs 1 to 12), giving 13 columns, and five labelled rows. OnSearch swaps in
            // a fresh table, so these labels last only until then.
            SPC.AddColumn(KPIDataList, "구분");
            for (int i = 1; i < 13; i++)
            {
                string columnStr = string.Format("{0}월", i);
                SPC.AddColumn(KPIDataList, columnStr);
            }
            SPC.AddRow(KPIDataList, "목표");
            SPC.AddRow(KPIDataList, "실적");
            SPC.AddRow(KPIDataList, "부적합 건수");
            SPC.AddRow(KPIDataList, "부적합 검사 건수");
            SPC.AddRow(KPIDataList, "달성률");
        }

        private void OnSearch(object obj)
        {
            IsWaiting = true;

            // Both ends are formatted as eight digits, year, month and day, with no separators.
            string startDateString = this.StartDate.ToString("yyyyMMdd");
            string endDateString = this.EndDate.ToString("yyyyMMdd");
            // A new table is assigned through the property before the call, so each search yields
            // a different DataTable object. SelectedProduct and SelectedManagement must be set,
            // because their CodeName is read directly.
            KPIDataList = new DataTable();
            SPC.KPI_PostGetGraphData(GetKPIType(), this.Filter.SelectedProduct.CodeName, this.Filter.SelectedManagement.CodeName, startDateString, endDateString, GetCalcType(), KPIDataList, BarChartData);

            IsWaiting = false;
        }

        private int GetKPIType()
        {

            // The numeric KPI codes are 0 for incoming, 1 for in-process, 2 for outgoing, 3 for
            // overall KPI and 4 for capability index. Any other menu falls through to 0, the same
            // as incoming.
            var kpiType = 0;

            switch (ThisMenu)
            {
                case MenuType.KPI_Income:
                    kpiType = 0;
                    break;
                case MenuType.KPI_Process:
                    kpiType = 1;
                    break;
                case MenuType.KPI_Outcome:
                    kpiType = 2;
                    break;
                case MenuType.KPI_CapabilityIndex:
                    kpiType = 4;
                    break;
                case MenuType.KPI_KPI:
                    kpiType = 3;
                    break;

            }

            return kpiType;
        }
        /// <summary>
        /// Capability index has no case here, so it and any unlisted menu yield an empty string.
        /// </summary>
        private string GetKPIName()
        {
            string kpiName = string.Empty;
            switch (ThisMenu)
            {
                case MenuType.KPI_Income:
                    kpiName = "수입";
                    break;
                case MenuType.KPI_Process:
                    kpiName = "공정";
                    break;
                case MenuType.KPI_Outcome:
                    kpiName = "출하";
                    break;
                case MenuType.KPI_KPI:
                    kpiName = "KPI";
                    break;
            }

            return kpiName;
        }

        /// <summary>
        /// Daily, Weeks and Monthly map to 0, 1 and 2. Any other period value falls back to 0, the
        /// daily code.
        /// </summary>
        private int GetCalcType()
        {

            var calType = 0;

            switch (IsCheckedPeriod)
            {
                case PeriodType.Daily:
                    calType = 0;
                    break;
                case PeriodType.Weeks:
                    calType = 1;
                    break;
                case PeriodType.Monthly:
                    calType = 2;
                    break;
            }

            return calType;
        }
        private void OnExport(object obj)
        {
            IsWaiting = true;

            // The file name uses the numeric KPI type and a 24-hour "HH" timestamp, e.g.
            // "SPC_1_A_B_20240301_151502".
            string fileName = string.Format("SPC_{0}_{1}_{2}_{3}", GetKPIType(), Filter.SelectedProduct.CodeName, Filter.SelectedManagement.CodeName, DateTime.Now.ToString("yyyyMMdd_HHmmss"));
            // A null or empty path is treated as no file chosen, and IsWaiting is cleared before
            // returning so the busy state does not stay on.
            var fileSave = OfficeExcel.GetSaveFileName("Excel File (*.xlsx)|*.xlsx", fileName);
            
            if (string.IsNullOrEmpty(fileSave))
            {
                IsWaiting = false;
                return;
            }

            // Exports whatever KPIDataList holds now: the last search result, or the labelled
            // template if no search has run.
            OfficeExcel.DataExport(fileSave, KPIDataList);

            IsWaiting = false;
        }

        private void onChangedPeriod(PeriodType oldValue, PeriodType newValue)
        {

            var result = EndDate - StartDate;
        }
    }
}
