/*
 * Code-behind for an X-bar chart view used with both the XBarR and XBarS view models. It redraws
 * constant lines on two Y axes whenever the filter's check state changes, and it toggles
 * scrollbars on zoom. The filter event is subscribed when the control loads and removed when it
 * unloads, each time through the DataContext read at that moment. Each redraw clears XBarAxisY and
 * RSAxisY and rebuilds them from the view model's ConstantLines and ConstantLinesResult, with the
 * line style picked from the check state.
 */
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Printing;
using SYDENOR.SmartSPC.Common;
using SYDENOR.SmartSPC.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;


namespace SYDENOR.SmartSPC.Views
{
    /// <summary>
    /// XBarRView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class StatisticalXBarRView : UserControl
    {
        public StatisticalXBarRView()
        {
            InitializeComponent();
            // The DataContext is read when Loaded fires, not here. Pairing Loaded with Unloaded
            // keeps one subscription per load.
            this.Loaded += StatisticalXBarRView_Loaded;
            this.Unloaded += StatisticalXBarRView_Unloaded;
        }

        /// <summary>
        /// Mirrors the Loaded subscription with the same guard: nothing happens when the
        /// DataContext is not a BaseViewModel or has no Filter.
        /// </summary>
        private void Dispose()
        {
            var viewModel = this.DataContext as BaseViewModel;
            if (viewModel == null || viewModel.Filter == null)
            {
                return;
            }
            viewModel.Filter.CheckedChangedEvent -= Filter_CheckedChangedEvent;
        }

        private void StatisticalXBarRView_Unloaded(object sender, RoutedEventArgs e)
        {
            Dispose();
        }

        private void StatisticalXBarRView_Loaded(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as BaseViewModel;
            if (viewModel == null || viewModel.Filter == null)
            {
                return;
            }
            viewModel.Filter.CheckedChangedEvent += Filter_CheckedChangedEvent;
        }

        private void Filter_CheckedChangedEvent(bool isChecked)
        {
            try
            {
                // Both axes are cleared first, so repeated toggles replace the lines rather than
                // stacking them. A DataContext that is neither view model leaves the axes empty,
                // and any exception is caught and dropped.
                XBarAxisY.ConstantLinesBehind.Clear();
                RSAxisY.ConstantLinesBehind.Clear();

                var viewModelXBarR = this.DataContext as StatisticalXBarRViewModel;

                if (viewModelXBarR != null)
                {
                    AddConstantLines(isChecked, viewModelXBarR.ConstantLines.ToList(), viewModelXBarR.ConstantLinesResult.ToList());
                }
                else
                {
                    var viewModelXBarS = this.DataContext as StatisticalXBarSViewModel;
                    if (viewModelXBarS != null)
                    {
                        AddConstantLines(isChecked, viewModelXBarS.ConstantLines.ToList(), viewModelXBarS.ConstantLinesResult.ToList());
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Lines on XBarAxisY keep the default style unless IsChangedLineStyle is set. Those
        /// flagged lines, and every result line on RSAxisY, use the default style when checked and
        /// the dash style when not. For example, with isChecked false a flagged line gets
        /// "ConstantLineDashStyle" and an unflagged one "ConstantLineDefaultStyle". All lines share
        /// the Brush.ConstantLine brush.
        /// </summary>
        private void AddConstantLines(bool isChecked, List<ChartConstantLineModel> ConstantLines, List<ChartConstantLineModel> ConstantLinesResult)
        {
            string lineName           = "ConstantLineDefaultStyle";
            LineStyle lineStyle       = this.FindResource(lineName) as LineStyle;
            SolidColorBrush lineColor = this.FindResource("Brush.ConstantLine") as SolidColorBrush;

            foreach (var constantLine in ConstantLines)
            {
                if (constantLine.IsChangedLineStyle == false)
                {
                    lineName = "ConstantLineDefaultStyle";
                }
                else
                {
                    if (isChecked == true)
                    {
                        lineName = "ConstantLineDefaultStyle";
                    }
                    else
                    {
                        lineName = "ConstantLineDashStyle";
                    }
                }

                lineStyle = this.FindResource(lineName) as LineStyle;
                XBarAxisY.ConstantLinesBehind.Add(new ConstantLine(constantLine.ConstantValue, constantLine.ConstantTitle) { LineStyle = lineStyle, Brush = lineColor });
            }

            foreach (var constantLine in ConstantLinesResult)
            {
                if (isChecked == true)
                {
                    lineName = "ConstantLineDefaultStyle";
                }
                else
                {
                    lineName = "ConstantLineDashStyle";
                }

                lineStyle = this.FindResource(lineName) as LineStyle;
                RSAxisY.ConstantLinesBehind.Add(new ConstantLine(constantLine.ConstantValue, constantLine.ConstantTitle) { LineStyle = lineStyle, Brush = lineColor });
            }
        }

        private void XYDiagram2D_Zoom(object sender, XYDiagram2DZoomEventArgs e)
        {
            try
            {
                XYDiagram2D diagram = sender as XYDiagram2D;
                if (diagram == null)
                {
                    return;
                }

                // Scrollbars are hidden only when all four new bounds equal the axes' whole
                // ranges, that is, when fully zoomed out. For example, an X whole range of 0 to
                // 100 zoomed to 20 to 60 shows both bars. Exceptions here are ignored.
                if (e.AxisX.ActualWholeRange.ActualMaxValueInternal == e.NewXRange.Max
                    && e.AxisX.ActualWholeRange.ActualMinValueInternal == e.NewXRange.Min
                    && e.AxisY.ActualWholeRange.ActualMaxValueInternal == e.NewYRange.Max
                    && e.AxisY.ActualWholeRange.ActualMinValueInternal == e.NewYRange.Min
                    )
                {
                    diagram.DefaultPane.AxisXScrollBarOptions.Visible = false;
                    diagram.DefaultPane.AxisYScrollBarOptions.Visible = false;
                }
                else
                {
                    diagram.DefaultPane.AxisXScrollBarOptions.Visible = true;
                    diagram.DefaultPane.AxisYScrollBarOptions.Visible = true;
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
