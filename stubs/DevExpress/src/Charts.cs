// Stand-in for DevExpress (not to be had from any registry): DevExpress.Xpf.Charts' chart control,
// XY diagram, axes, constant lines and series. The stand-in draws each series as a plain line or
// bars across the diagram; it draws no axes, constant lines or labels and does not zoom.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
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

    [ContentProperty("Diagram")]
    public class ChartControl : ContentControl
    {
        public XYDiagram2D Diagram
        {
            get { return Content as XYDiagram2D; }
            set { Content = value; }
        }
    }

    /// <summary>
    /// Holds the series (drawn on top of each other) and the axes. SeriesTemplate, when set, is
    /// shown as one more series.
    /// </summary>
    [ContentProperty("Series")]
    public class XYDiagram2D : ItemsControl
    {
        private Series _seriesTemplate;

        public XYDiagram2D()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(System.Windows.Controls.Grid)));
        }

        public ItemCollection Series
        {
            get { return Items; }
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

        public AxisX2D AxisX { get; set; } = new AxisX2D();

        public AxisY2D AxisY { get; set; } = new AxisY2D();

        public Pane DefaultPane { get; } = new Pane();

        public bool EnableAxisXNavigation { get; set; }

        public bool EnableAxisYNavigation { get; set; }

#pragma warning disable CS0067 // The stand-in does not zoom, so it never raises Zoom.
        public event EventHandler<XYDiagram2DZoomEventArgs> Zoom;
#pragma warning restore CS0067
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
        public double Min { get; set; }

        public double Max { get; set; }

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

        public DashStyle DashStyle { get; set; }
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
            InvalidateVisual();
        }

        private void OnRowsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            InvalidateVisual();
        }

        /// <summary>
        /// The values of the rows, in row order; a value that is not a number counts as 0.
        /// </summary>
        protected IList<double> GetValues()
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

            double min = Math.Min(0, values.Min());
            double max = Math.Max(min + 1e-9, values.Max());
            Render(dc, values, v => ActualHeight - (v - min) / (max - min) * ActualHeight, ActualWidth / values.Count);
        }

        /// <summary>
        /// Draws the values; y maps a value to a height, step is the width given to each value.
        /// </summary>
        protected abstract void Render(DrawingContext dc, IList<double> values, Func<double, double> y, double step);
    }

    public class LineSeries2D : Series
    {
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
