/*
 * Backs the X-bar/R control-chart screen. The constructor configures the shared FilterModel to
 * show its limit inputs and its search and reset buttons, and wires the search, reset and Excel
 * export commands. A search validates the filter, builds fresh constant-line and statistics
 * collections, and clears the two line charts and the bar chart in place. It passes all of these
 * to PostGraphData and afterwards calls Filter.AddCheckedChangedEvent. Export turns whatever
 * StatisticalList currently holds into a two-column table of names and values and writes it
 * through an Excel template.
 */
using DevExpress.Xpf.Charts;
using SYDENOR.SmartSPC.Common;
using SYDENOR.SmartSPC.Common.Command;
using SYDENOR.SmartSPC.Models;
using SYDENOR.SmarrtSPC.Utilities;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Input;

namespace SYDENOR.SmartSPC.Views
{
    public class StatisticalXBarRViewModel : BaseViewModel
    {
        private string _Title;
        public string Title { get => _Title; set => SetValue(ref _Title, value); }

        private DevLineChartModel _LineChartData = new DevLineChartModel();
        public DevLineChartModel LineChartData { get => _LineChartData; private set => SetValue(ref _LineChartData, value); }

        private DevLineChartModel _LineChartData2 = new DevLineChartModel();
        public DevLineChartModel LineChartData2 { get => _LineChartData2; private set => SetValue(ref _LineChartData2, value); }

        private ObservableCollection<ChartConstantLineModel> _ConstantLines = new ObservableCollection<ChartConstantLineModel>();
        public ObservableCollection<ChartConstantLineModel> ConstantLines { get => _ConstantLines; private set => SetValue(ref _ConstantLines, value); }
        private ObservableCollection<ChartConstantLineModel> _ConstantLinesResult = new ObservableCollection<ChartConstantLineModel>();
        public ObservableCollection<ChartConstantLineModel> ConstantLinesResult { get => _ConstantLinesResult; private set => SetValue(ref _ConstantLinesResult, value); }

        private DevBarChartModel _BarChartData = new DevBarChartModel();
        public DevBarChartModel BarChartData { get => _BarChartData; private set => SetValue(ref _BarChartData, value); }

        private ObservableCollection<StatisticalModel> _StatisticalList = new ObservableCollection<StatisticalModel>();
        public ObservableCollection<StatisticalModel> StatisticalList { get => _StatisticalList; private set => SetValue(ref _StatisticalList, value); }

        private ItemDetailModel _ItemDetail = new ItemDetailModel();
        public ItemDetailModel ItemDetail { get => _ItemDetail; private set => SetValue(ref _ItemDetail, value); }

        private AddContentItemDetail _AddContentItemDetail = new AddContentItemDetail();
        public AddContentItemDetail AddContentItemDetail { get => _AddContentItemDetail; private set => SetValue(ref _AddContentItemDetail, value); }

        /// <summary>
        /// Three stop values, 0, 10 and 20, are exposed to the view; nothing in this class changes
        /// them after construction.
        /// </summary>
        private System.Windows.Media.DoubleCollection _rangeStops = new System.Windows.Media.DoubleCollection(new double[] { 0, 10, 20 });
        public System.Windows.Media.DoubleCollection RangeStops
        {
            get => _rangeStops; private set => SetValue(ref _rangeStops, value);
        }
        Random random = new Random();

        public ICommand CommandSearchInitial { get; private set; }
        public ICommand CommandSearch { get; private set; }
        public ICommand CommandItemDetail { get; private set; }

        public ICommand CommandExcelExport { get; private set; }

        public StatisticalXBarRViewModel(FilterModel filter)
        {
            this.Filter = filter;
            this.Filter.SearchTitle = "X-Bar R";
            
            this.Filter.LimitVisible = Visibility.Visible;
            this.Filter.IsShowCommandSearch = Visibility.Visible;
            this.Filter.IsShowCommandSearchInitial = Visibility.Visible;

            CommandSearch = new RelayCommand(OnSearch);
            // The method group binds to the filter instance held now, so reassigning Filter later
            // does not retarget this command.
            CommandSearchInitial = new RelayCommand(this.Filter.Initial);
            CommandExcelExport = new RelayCommand(OnExcelSave);
        }

        private void OnSearch(object obj)
        {
            // This writes the filter's limits to the console on every invocation, before
            // validation, so it runs even when the search is rejected.
            Console.WriteLine($"------------>>>>> {obj}/ {Filter.LSL} / {Filter.USL}/ {Filter.LCL == null}/ {Filter.LCL} / {Filter.UCL}/ {Filter.CL}");


            // A failed check leaves all previous charts, lines and statistics untouched.
            if (Filter.VerifyConditionData())
            {
                IsWaiting = true;

                // The three collections are replaced with new instances through their setters,
                // while the chart models are kept and only cleared. PostGraphData therefore
                // receives the new collections, and OnExcelSave later reads the list assigned
                // here.
                ConstantLines = new ObservableCollection<ChartConstantLineModel>();
                ConstantLinesResult = new ObservableCollection<ChartConstantLineModel>();
                StatisticalList = new ObservableCollection<StatisticalModel>();

                LineChartData.DataClear();
                LineChartData2.DataClear();
                BarChartData.DataClear();

                // The final argument Defineds.XBarR selects the X-bar/R calculation; the X-bar/S
                // screen passes Defineds.XBars.
                SPC.PostGraphData(Filter, ConstantLines, ConstantLinesResult, LineChartData, LineChartData2, BarChartData, StatisticalList, Defineds.XBarR);
                // This runs after PostGraphData and once per successful search, so it sees the
                // filter as it stands after the graph data has been posted.
                Filter.AddCheckedChangedEvent();
                
                // IsWaiting is reset only after the synchronous calls above have returned.
                IsWaiting = false;
            }
        }

        private void OnExcelSave(object obj)
        {
            // With an empty list no table is built and no export happens.
            if (StatisticalList.Count > 0)
            {
                DataTable excelDataTable = new DataTable();

                // Both columns are string-typed, so values are stored as their ToString text. The
                // rows below fill them by index, so the order of these two Add calls decides which
                // column gets the name and which the value.
                excelDataTable.Columns.Add(new DataColumn("통계항목", System.Type.GetType("System.String")));
                excelDataTable.Columns.Add(new DataColumn("값", System.Type.GetType("System.String")));

                foreach (StatisticalModel item in StatisticalList)
                {
                    DataRow excelDataRow = excelDataTable.NewRow();

                    excelDataRow[0] = item.Name;
                    excelDataRow[1] = item.Value.ToString();

                    excelDataTable.Rows.Add(excelDataRow);
                }

                // The two string arguments pass a template key and a result name; the X-bar/S
                // screen uses the same template with its own result name.
                OfficeExcel.ExcelExportUsingTemplate("templateSpcResult", "SPC-XbarR_result", excelDataTable);
            }
        }
    }
}
