/*
 * Backs the summary statistics screen. The constructor configures the shared FilterModel to show
 * its limit inputs and its search and reset buttons, then wires those two commands. A search
 * validates the filter, empties the statistics list and the bar chart in place, and hands them
 * with the filter to SPC.PostSummaryData. IsWaiting is raised for the duration of that call.
 */
using DevExpress.Xpf.Charts;
using SYDENOR.SmartSPC.Common;
using SYDENOR.SmartSPC.Common.Command;
using SYDENOR.SmartSPC.Models;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace SYDENOR.SmartSPC.Views
{
    public class StatisticalSummaryViewModel : BaseViewModel
    {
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

        public ICommand CommandSearch { get; private set; }
        public ICommand CommandSearchInitial { get; private set; }

        /// <summary>
        /// The filter is passed in and changed directly, so any other holder of the same instance
        /// sees the new title and visibility settings.
        /// </summary>
        public StatisticalSummaryViewModel(FilterModel filter)
        {
            this.Filter = filter;
            this.Filter.SearchTitle = "Summary";

            this.Filter.LimitVisible = Visibility.Visible;
            this.Filter.IsShowCommandSearch = Visibility.Visible;
            this.Filter.IsShowCommandSearchInitial = Visibility.Visible;

            CommandSearch = new RelayCommand(OnSearch);
            // The method group binds to the filter instance held at this moment; if Filter is
            // later given another instance, this command still calls Initial on the original one.
            CommandSearchInitial = new RelayCommand(this.Filter.Initial);
        }

        private void OnSearch(object obj)
        {
            System.Console.WriteLine($"------------>>>>> {obj}/ {Filter.LSL} / {Filter.USL}/ {Filter.LCL == null}/ {Filter.LCL} / {Filter.UCL}/ {Filter.CL}");


            // When validation fails nothing is cleared, so the previous results stay on screen.
            if (Filter.VerifyConditionData())
            {
                IsWaiting = true;

                // Unlike the X-bar screens, which assign new collections, this clears the existing
                // list and chart in place, so the instances already bound to the view are the ones
                // passed on.
                StatisticalList.Clear();

                BarChartData.DataClear();

                SPC.PostSummaryData(Filter, StatisticalList, BarChartData);

                IsWaiting = false;
            }
        }
    }
}
