// Stand-in for DevExpress (not to be had from any registry): DevExpress.Xpf.Charts' chart control,
// XY diagram, axes, constant lines and series. The stand-in draws each series as a plain line or
// bars across the diagram and the y-axis's constant lines behind them with their titles; it draws
// no axes or point labels and does not zoom.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.Charts
{
    /// <summary>
    /// Hands out the key by which a colorizer groups points.
    /// </summary>
    public interface IColorizerKeyProvider
    {
        object GetKey(object item);
    }

    public class ChartControl : ContentControl
    {
    }

    /// <summary>
    /// Holds the series (drawn on top of each other) and the y-axis, whose constant lines it draws
    /// behind them. SeriesTemplate, when set, is shown as one more series.
    /// </summary>
    public class XYDiagram2D : ItemsControl
    {
        private Series _seriesTemplate;
        private AxisY2D _axisY;

        public XYDiagram2D()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(System.Windows.Controls.Grid)));
            AxisY = new AxisY2D();
        }

        public Series SeriesTemplate
        {
            get { return _seriesTemplate; }
            set
            {
                if (_seriesTemplate != null)
                    Items.Remove(_seriesTemplate);
                _seriesTemplate = value;
                if (value != null)
                    Items.Add(value);
            }
        }

        /// <summary>
        /// The y-axis; lines added to or removed from its ConstantLinesBehind are redrawn.
        /// </summary>
        public AxisY2D AxisY
        {
            get { return _axisY; }
            set
            {
                if (_axisY != null)
                    _axisY.ConstantLinesBehind.CollectionChanged -= OnConstantLinesChanged;
                _axisY = value;
                _axisY.ConstantLinesBehind.CollectionChanged += OnConstantLinesChanged;
            }
        }

        public Pane DefaultPane { get; } = new Pane();

        public bool EnableAxisXNavigation { get; set; }

        public bool EnableAxisYNavigation { get; set; }

#pragma warning disable CS0067 // The stand-in does not zoom, so it never raises Zoom.
        public event EventHandler<XYDiagram2DZoomEventArgs> Zoom;
#pragma warning restore CS0067

        private void OnConstantLinesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Redraw();
        }

        /// <summary>
        /// Redraws the constant lines and the series, as a change of either can move the scale
        /// they share.
        /// </summary>
        internal void Redraw()
        {
            InvalidateVisual();
            foreach (Series series in Items.OfType<Series>())
            {
                series.InvalidateVisual();
            }
        }

        /// <summary>
        /// Maps a value to a height on the scale that the line series and the constant lines share:
        /// from the lowest to the highest of their values, with a tenth of that span spare at each end.
        /// </summary>
        internal Func<double, double> GetLineScale(double height)
        {
            List<double> values = Items.OfType<LineSeries2D>().SelectMany(series => series.GetValues())
                                       .Concat(AxisY.ConstantLinesBehind.Select(line => Convert.ToDouble(line.Value))).ToList();
            double spare = (values.Max() - values.Min()) / 10 + 1e-9;
            double min = values.Min() - spare;
            double max = values.Max() + spare;
            return v => height - (v - min) / (max - min) * height;
        }

        /// <summary>
        /// Draws each constant line across the diagram at its value, with its brush and line style,
        /// and its title above the line's right end.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            if (AxisY.ConstantLinesBehind.Count == 0 || ActualHeight <= 0)
                return;

            Func<double, double> y = GetLineScale(ActualHeight);
            var typeface = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
            foreach (ConstantLine line in AxisY.ConstantLinesBehind)
            {
                var pen = new Pen(line.Brush, line.LineStyle.Thickness) { DashStyle = line.LineStyle.DashStyle };
                double top = y(Convert.ToDouble(line.Value));
                dc.DrawLine(pen, new Point(0, top), new Point(ActualWidth, top));

                var title = new FormattedText(line.Title, CultureInfo.CurrentUICulture, FlowDirection, typeface, FontSize,
                                              line.Brush, VisualTreeHelper.GetDpi(this).PixelsPerDip);
                dc.DrawText(title, new Point(ActualWidth - title.Width - 2, top - title.Height));
            }
        }
    }

    public class XYDiagram2DZoomEventArgs : EventArgs
    {
        public XYDiagram2DZoomEventArgs(AxisX2D axisX, AxisY2D axisY, Range newXRange, Range newYRange)
        {
            AxisX = axisX;
            AxisY = axisY;
            NewXRange = newXRange;
            NewYRange = newYRange;
        }

        public AxisX2D AxisX { get; }

        public AxisY2D AxisY { get; }

        public Range NewXRange { get; }

        public Range NewYRange { get; }
    }

    /// <summary>
    /// A span of axis values.
    /// </summary>
    public class Range
    {
        public double Min { get; }

        public double Max { get; }

        public double ActualMinValueInternal
        {
            get { return Min; }
        }

        public double ActualMaxValueInternal
        {
            get { return Max; }
        }
    }

    public abstract class Axis2D
    {
        public Range ActualWholeRange { get; } = new Range();
    }

    public class AxisX2D : Axis2D
    {
    }

    public class AxisY2D : Axis2D
    {
        public ObservableCollection<ConstantLine> ConstantLinesBehind { get; } = new ObservableCollection<ConstantLine>();
    }

    public class Pane
    {
        public ScrollBarOptions AxisXScrollBarOptions { get; } = new ScrollBarOptions();

        public ScrollBarOptions AxisYScrollBarOptions { get; } = new ScrollBarOptions();
    }

    public class ScrollBarOptions
    {
        public bool Visible { get; set; } = true;
    }

    /// <summary>
    /// A horizontal line across the diagram at Value, labelled Title.
    /// </summary>
    public class ConstantLine
    {
        public ConstantLine(object value, string title)
        {
            Value = value;
            Title = title;
        }

        public object Value { get; set; }

        public string Title { get; set; }

        public LineStyle LineStyle { get; set; }

        public Brush Brush { get; set; }
    }

    public class LineStyle
    {
        public int Thickness { get; set; } = 1;

        public DashStyle DashStyle { get; set; } = DashStyles.Solid;
    }

    /// <summary>
    /// Points read from the rows of DataSource: the argument from ArgumentDataMember, the value
    /// from ValueDataMember.
    /// </summary>
    public abstract class Series : FrameworkElement
    {
        public static readonly DependencyProperty DataSourceProperty
            = DependencyProperty.Register("DataSource", typeof(object), typeof(Series),
                                          new PropertyMetadata(null, (d, e) => ((Series)d).OnDataSourceChanged(e.OldValue)));
        public static readonly DependencyProperty ArgumentDataMemberProperty = Register("ArgumentDataMember");
        public static readonly DependencyProperty ValueDataMemberProperty = Register("ValueDataMember");
        public static readonly DependencyProperty DisplayNameProperty = Register("DisplayName");

        private static DependencyProperty Register(string name)
        {
            return DependencyProperty.Register(name, typeof(string), typeof(Series),
                                               new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        }

        public object DataSource
        {
            get { return GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public string ArgumentDataMember
        {
            get { return (string)GetValue(ArgumentDataMemberProperty); }
            set { SetValue(ArgumentDataMemberProperty, value); }
        }

        public string ValueDataMember
        {
            get { return (string)GetValue(ValueDataMemberProperty); }
            set { SetValue(ValueDataMemberProperty, value); }
        }

        public string DisplayName
        {
            get { return (string)GetValue(DisplayNameProperty); }
            set { SetValue(DisplayNameProperty, value); }
        }

        private void OnDataSourceChanged(object oldValue)
        {
            if (oldValue is INotifyCollectionChanged oldRows)
                oldRows.CollectionChanged -= OnRowsChanged;
            if (DataSource is INotifyCollectionChanged newRows)
                newRows.CollectionChanged += OnRowsChanged;
            Redraw();
        }

        private void OnRowsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Redraw();
        }

        /// <summary>
        /// Redraws the series and, as its values can move the scale the diagram's lines share, the
        /// diagram it is in.
        /// </summary>
        private void Redraw()
        {
            InvalidateVisual();
            (Parent as XYDiagram2D)?.Redraw();
        }

        /// <summary>
        /// The values of the rows, in row order; a value that is not a number counts as 0.
        /// </summary>
        internal IList<double> GetValues()
        {
            IEnumerable rows = DataSource as IEnumerable ?? (DataSource as IListSource)?.GetList();
            if (rows == null || string.IsNullOrEmpty(ValueDataMember))
                return new double[0];

            return rows.Cast<object>().Select(row =>
            {
                object value = TypeDescriptor.GetProperties(row).Find(ValueDataMember, false)?.GetValue(row);
                try
                {
                    return Convert.ToDouble(value);
                }
                catch (Exception)
                {
                    return 0d;
                }
            }).ToList();
        }

        protected override void OnRender(DrawingContext dc)
        {
            IList<double> values = GetValues();
            if (values.Count == 0 || ActualWidth <= 0 || ActualHeight <= 0)
                return;

            Render(dc, values, GetScale(values), ActualWidth / values.Count);
        }

        /// <summary>
        /// Maps a value to a height, from a zero base to the highest value (or from the lowest).
        /// </summary>
        protected virtual Func<double, double> GetScale(IList<double> values)
        {
            double min = Math.Min(0, values.Min());
            double max = Math.Max(min + 1e-9, values.Max());
            return v => ActualHeight - (v - min) / (max - min) * ActualHeight;
        }

        /// <summary>
        /// Draws the values; y maps a value to a height, step is the width given to each value.
        /// </summary>
        protected abstract void Render(DrawingContext dc, IList<double> values, Func<double, double> y, double step);
    }

    /// <summary>
    /// Drawn on the scale it shares with the other lines and the constant lines of its diagram.
    /// </summary>
    public class LineSeries2D : Series
    {
        protected override Func<double, double> GetScale(IList<double> values)
        {
            return ((XYDiagram2D)Parent).GetLineScale(ActualHeight);
        }

        protected override void Render(DrawingContext dc, IList<double> values, Func<double, double> y, double step)
        {
            var pen = new Pen(Brushes.SteelBlue, 1.5);
            for (int i = 1; i < values.Count; i++)
            {
                dc.DrawLine(pen, new Point((i - 0.5) * step, y(values[i - 1])), new Point((i + 0.5) * step, y(values[i])));
            }
        }
    }

    public class BarSideBySideSeries2D : Series
    {
        protected override void Render(DrawingContext dc, IList<double> values, Func<double, double> y, double step)
        {
            for (int i = 0; i < values.Count; i++)
            {
                double top = Math.Min(y(values[i]), y(0));
                dc.DrawRectangle(Brushes.SteelBlue, null, new Rect(i * step + step * 0.15, top, step * 0.7, Math.Abs(y(values[i]) - y(0))));
            }
        }
    }

    /// <summary>
    /// Drawn like side-by-side bars; the stand-in has only one series to stack.
    /// </summary>
    public class BarStackedSeries2D : BarSideBySideSeries2D
    {
    }
}
