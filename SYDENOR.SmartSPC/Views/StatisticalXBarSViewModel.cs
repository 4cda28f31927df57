/*
 * Backs the X-bar/S control-chart screen and mirrors the X-bar/R view model step for step,
 * differing only in the filter title, the calculation selector passed to SPC.PostGraphData and the
 * Excel result name. The constructor configures the shared FilterModel and wires the search, reset
 * and export commands. A search validates the filter, renews the constant-line and statistics
 * collections, clears the chart models, posts the graph data and then calls
 * Filter.AddCheckedChangedEvent. Export writes the current statistics list as name and value rows.
 */
using DevExpress.Xpf.Charts;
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
    public class StatisticalXBarSViewModel : BaseViewModel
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

        private SearchModel _SearchCondition;
        public SearchModel SearchCondition { get => _SearchCondition; private set => SetValue(ref _SearchCondition, value); }

        private ObservableCollection<StatisticalModel> _StatisticalList = new ObservableCollection<StatisticalModel>();
        public ObservableCollection<StatisticalModel> StatisticalList { get => _StatisticalList; private set => SetValue(ref _StatisticalList, value); }

        public ICommand CommandSearch { get; private set; }

        public ICommand CommandSearchInitial { get; private set; }

        public ICommand CommandExcelExport { get; private set; }

        public StatisticalXBarSViewModel(FilterModel filter)
        {
            this.Filter = filter;
            this.Filter.SearchTitle = "X-Bar s";
            
            this.Filter.LimitVisible = System.Windows.Visibility.Visible;
            this.Filter.IsShowCommandSearch = System.Windows.Visibility.Visible;
            this.Filter.IsShowCommandSearchInitial = System.Windows.Visibility.Visible;

            CommandSearch = new RelayCommand(OnSearch);
            // The method group captures the filter instance current at construction; it keeps
            // calling Initial on that object even if Filter is reassigned.
            CommandSearchInitial = new RelayCommand(this.Filter.Initial);
            CommandExcelExport = new RelayCommand(OnExcelSave);
        }

        private void OnSearch(object obj)
        {
            Console.WriteLine($"------------>>>>> {obj}/ {Filter.LSL} / {Filter.USL}/ {Filter.LCL == null}/ {Filter.LCL} / {Filter.UCL}/ {Filter.CL}");

            // Validation gates everything below. On failure the earlier results remain displayed,
            // though the console line above has already been written.
            if (Filter.VerifyConditionData())
            {
                IsWaiting = true;

                // New collection instances are assigned rather than cleared, so the objects handed
                // to PostGraphData are these new ones, while the chart models are reused after
                // DataClear.
                ConstantLines = new ObservableCollection<ChartConstantLineModel>();
                ConstantLinesResult = new ObservableCollection<ChartConstantLineModel>();
                StatisticalList = new ObservableCollection<StatisticalModel>();

                LineChartData.DataClear();
                LineChartData2.DataClear();
                BarChartData.DataClear();

                // The final argument Defineds.XBars selects the X-bar/S calculation; the X-bar/R
                // screen passes Defineds.XBarR to the same call.
                SPC.PostGraphData(Filter, ConstantLines, ConstantLinesResult, LineChartData, LineChartData2, BarChartData, StatisticalList, Defineds.XBars);
                // This is called only after the graph data is posted, and again on every
                // successful search.
                Filter.AddCheckedChangedEvent();

                IsWaiting = false;
            }
        }

        private void OnExcelSave(object obj)
        {
            // Export is skipped when the list is empty, for example before any successful search.
            if (StatisticalList.Count > 0)
            {
                DataTable excelDataTable = new DataTable();

                // The loop fills these columns by index, so the first holds each item's Name and
                // the second its Value as text.
                excelDataTable.Columns.Add(new DataColumn("통계항목", System.Type.GetType("System.String")));
                excelDataTable.Columns.Add(new DataColumn("값", System.Type.GetType("System.String")));

                foreach (StatisticalModel item in StatisticalList)
                {
                    DataRow excelDataRow = excelDataTable.NewRow();

                    excelDataRow[0] = item.Name;
                    // Value is converted with ToString because the column was declared as a string
                    // column.
                    excelDataRow[1] = item.Value.ToString();

                    excelDataTable.Rows.Add(excelDataRow);
                }

                // This uses the same template key as the X-bar/R export, with an X-bar/S result
                // name.
                OfficeExcel.ExcelExportUsingTemplate("templateSpcResult", "SPC-Xbars_result", excelDataTable);
            }
        }


    }
}
