/*
 * Code-behind for the statistics chart that shows scroll bars on the default pane only while the
 * diagram is zoomed in. On each zoom it compares the requested X and Y ranges with each axis's
 * whole range and sets both scroll bars' visibility together. Any exception raised while doing
 * this is silently ignored.
 */
using DevExpress.Xpf.Charts;
using System;
using System.Windows.Controls;

namespace SYDENOR.SmartSPC.Views
{
    /// <summary>
    /// StatisticalSummaryView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class StatisticalSummaryView : UserControl
    {
        public StatisticalSummaryView()
        {
            InitializeComponent();
        }




        private void XYDiagram2D_Zoom(object sender, XYDiagram2DZoomEventArgs e)
        {
            try
            {
                XYDiagram2D diagram = (XYDiagram2D)sender;

                if (diagram == null)
                    return;

                // All four bounds must match exactly for the view to count as fully zoomed out.
                // Example: whole X range 0 to 100 and new X range 0 to 100, with Y likewise, hides
                // the bars; a new X range of 10 to 60 shows them.
                if ((e.AxisX.ActualWholeRange.ActualMaxValueInternal == e.NewXRange.Max) &&
                    (e.AxisX.ActualWholeRange.ActualMinValueInternal == e.NewXRange.Min) &&
                    (e.AxisY.ActualWholeRange.ActualMaxValueInternal == e.NewYRange.Max) &&
                    (e.AxisY.ActualWholeRange.ActualMinValueInternal == e.NewYRange.Min))
                {
                    // hide scrollbars
                    diagram.DefaultPane.AxisXScrollBarOptions.Visible = false;
                    diagram.DefaultPane.AxisYScrollBarOptions.Visible = false;
                }
                else
                {
                    // show scrollbars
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
