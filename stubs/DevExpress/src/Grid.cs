// Stand-in for DevExpress (not to be had from any registry): DevExpress.Xpf.Grid's GridControl
// and GridColumn, built on a WPF DataGrid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// Shows the rows of ItemsSource in a DataGrid with one DataGrid column per GridColumn: first
    /// the columns in Columns, then one per ColumnsSource item, made from the template that
    /// ColumnGeneratorTemplateSelector picks (the template root is a GridColumn whose DataContext
    /// is that item). A double-click on a row runs the LeftDoubleClick MouseBindings of InputBindings.
    /// When rows arrive and none is selected, the first row is selected, as the real grid focuses it.
    /// </summary>
    [ContentProperty("Columns")]
    public class GridControl : ContentControl
    {
        public static readonly DependencyProperty ItemsSourceProperty
            = DependencyProperty.Register("ItemsSource", typeof(object), typeof(GridControl),
                                          new PropertyMetadata(null, (d, e) => ((GridControl)d).OnItemsSourceChanged()));

        public static readonly DependencyProperty SelectedItemProperty
            = DependencyProperty.Register("SelectedItem", typeof(object), typeof(GridControl),
                                          new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty ColumnsSourceProperty
            = DependencyProperty.Register("ColumnsSource", typeof(IEnumerable), typeof(GridControl),
                                          new PropertyMetadata(null, (d, e) => ((GridControl)d).OnColumnsSourceChanged(e.OldValue)));

        public static readonly DependencyProperty ColumnGeneratorTemplateSelectorProperty
            = DependencyProperty.Register("ColumnGeneratorTemplateSelector", typeof(DataTemplateSelector), typeof(GridControl),
                                          new PropertyMetadata(null, (d, e) => ((GridControl)d).GenerateColumns()));

        private readonly DataGrid _grid = new DataGrid
        {
            AutoGenerateColumns = false,
            CanUserAddRows = false,
            CanUserDeleteRows = false,
            SelectionMode = DataGridSelectionMode.Extended,
            SelectionUnit = DataGridSelectionUnit.FullRow,
            HeadersVisibility = DataGridHeadersVisibility.Column
        };
        private readonly List<GridColumn> _generatedColumns = new List<GridColumn>();
        private PropertyDescriptorCollection _rowProperties;
        private bool _isRebuildPending;

        public GridControl()
        {
            Columns = new GridColumnCollection(this);
            _grid.SetBinding(DataGrid.SelectedItemProperty, new Binding("SelectedItem") { Source = this, Mode = BindingMode.TwoWay });
            _grid.PreviewMouseLeftButtonDown += OnGridPreviewMouseLeftButtonDown;
            ((INotifyCollectionChanged)_grid.Items).CollectionChanged += OnRowsChanged;
            Content = _grid;
        }

        #region Properties

        /// <summary>
        /// Any IEnumerable.
        /// </summary>
        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public IList SelectedItems
        {
            get { return _grid.SelectedItems; }
        }

        public GridColumnCollection Columns { get; }

        public IEnumerable ColumnsSource
        {
            get { return (IEnumerable)GetValue(ColumnsSourceProperty); }
            set { SetValue(ColumnsSourceProperty, value); }
        }

        public DataTemplateSelector ColumnGeneratorTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(ColumnGeneratorTemplateSelectorProperty); }
            set { SetValue(ColumnGeneratorTemplateSelectorProperty, value); }
        }

        protected override IEnumerator LogicalChildren
        {
            get { return new object[] { Content }.Concat(Columns ?? Enumerable.Empty<GridColumn>()).Where(c => c != null).GetEnumerator(); }
        }

        #endregion

        #region Columns

        internal void AttachColumn(GridColumn column)
        {
            column.Owner = this;
            AddLogicalChild(column);
            InvalidateColumns();
        }

        /// <summary>
        /// Rebuilds the DataGrid columns once the current changes are done (column bindings of
        /// generated columns arrive after the column is made).
        /// </summary>
        internal void InvalidateColumns()
        {
            if (_isRebuildPending)
                return;

            _isRebuildPending = true;
            Dispatcher.BeginInvoke(DispatcherPriority.DataBind, new Action(RebuildColumns));
        }

        private void RebuildColumns()
        {
            _isRebuildPending = false;
            _rowProperties = GetRowProperties();
            _grid.Columns.Clear();

            foreach (GridColumn column in Columns.Concat(_generatedColumns))
            {
                _grid.Columns.Add(column.CreateColumn(_rowProperties));
            }
        }

        private void OnColumnsSourceChanged(object oldValue)
        {
            if (oldValue is INotifyCollectionChanged oldSource)
                oldSource.CollectionChanged -= OnColumnsSourceCollectionChanged;
            if (ColumnsSource is INotifyCollectionChanged newSource)
                newSource.CollectionChanged += OnColumnsSourceCollectionChanged;

            GenerateColumns();
        }

        private void OnColumnsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            GenerateColumns();
        }

        private void GenerateColumns()
        {
            foreach (GridColumn column in _generatedColumns)
            {
                column.Owner = null;
            }
            _generatedColumns.Clear();

            if (ColumnsSource != null && ColumnGeneratorTemplateSelector != null)
            {
                foreach (object item in ColumnsSource)
                {
                    if (ColumnGeneratorTemplateSelector.SelectTemplate(item, this)?.LoadContent() is GridColumn column)
                    {
                        column.DataContext = item;
                        column.Owner = this;
                        _generatedColumns.Add(column);
                    }
                }
            }

            InvalidateColumns();
        }

        #endregion

        #region Rows

        private void OnItemsSourceChanged()
        {
            _grid.ItemsSource = ItemsSource as IEnumerable;
            InvalidateColumns();
        }

        /// <summary>
        /// Runs after the DataGrid has taken the change (a new ItemsSource comes as a Reset). The
        /// columns were made without knowing the row type; the first rows tell it. The first row is
        /// selected once the current changes are done, so that a SelectedItem binding attached
        /// after the rows (as when the view opens) hears of it.
        /// </summary>
        private void OnRowsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_rowProperties == null)
                InvalidateColumns();
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                if (_grid.SelectedItems.Count == 0 && !_grid.Items.IsEmpty)
                    _grid.SelectedIndex = 0;
            }));
        }

        /// <summary>
        /// The properties of the row type: from the element type of an IEnumerable&lt;T&gt;, or else
        /// from the first row; null while that cannot be told.
        /// </summary>
        private PropertyDescriptorCollection GetRowProperties()
        {
            IEnumerable rows = _grid.ItemsSource;

            Type rowType = rows?.GetType().GetInterfaces()
                               .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                               ?.GetGenericArguments()[0];
            if (rowType != null && rowType != typeof(object))
                return TypeDescriptor.GetProperties(rowType);

            object firstRow = rows?.Cast<object>().FirstOrDefault();
            return firstRow == null ? null : TypeDescriptor.GetProperties(firstRow);
        }

        /// <summary>
        /// Tunnels in before the cell, which would begin an edit on the second click.
        /// </summary>
        private void OnGridPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount != 2 || !(e.OriginalSource is DependencyObject source) || ItemsControl.ContainerFromElement(_grid, source) == null)
                return;

            foreach (MouseBinding binding in InputBindings.OfType<MouseBinding>())
            {
                if ((binding.Gesture as MouseGesture)?.MouseAction == MouseAction.LeftDoubleClick
                    && binding.Command != null && binding.Command.CanExecute(binding.CommandParameter))
                {
                    binding.Command.Execute(binding.CommandParameter);
                    // Handled only when a binding ran, so the cell does not begin an edit and the
                    // binding does not run again when the click reaches this control; grids
                    // without one still edit the cell.
                    e.Handled = true;
                }
            }
        }

        #endregion
    }

    public sealed class GridColumnCollection : Collection<GridColumn>
    {
        private readonly GridControl _owner;

        internal GridColumnCollection(GridControl owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            _owner.AttachColumn(item);
        }
    }

    /// <summary>
    /// One grid column. A cell binds FieldName as a property path when the row type has that
    /// property, else through the row's string indexer "[FieldName]"; CellTemplate, when set,
    /// shows the cell with the row as its DataContext.
    /// </summary>
    public class GridColumn : FrameworkContentElement
    {
        public static readonly DependencyProperty FieldNameProperty = Register("FieldName", typeof(string), null);
        public static readonly DependencyProperty HeaderProperty = Register("Header", typeof(object), null);
        public static readonly DependencyProperty CellTemplateProperty = Register("CellTemplate", typeof(DataTemplate), null);
        public static readonly DependencyProperty WidthProperty = Register("Width", typeof(DataGridLength), DataGridLength.Auto);

        private static DependencyProperty Register(string name, Type type, object defaultValue)
        {
            return DependencyProperty.Register(name, type, typeof(GridColumn),
                                               new PropertyMetadata(defaultValue, (d, e) => ((GridColumn)d).Owner?.InvalidateColumns()));
        }

        internal GridControl Owner { get; set; }

        public string FieldName
        {
            get { return (string)GetValue(FieldNameProperty); }
            set { SetValue(FieldNameProperty, value); }
        }

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public DataTemplate CellTemplate
        {
            get { return (DataTemplate)GetValue(CellTemplateProperty); }
            set { SetValue(CellTemplateProperty, value); }
        }

        public DataGridLength Width
        {
            get { return (DataGridLength)GetValue(WidthProperty); }
            set { SetValue(WidthProperty, value); }
        }

        internal DataGridColumn CreateColumn(PropertyDescriptorCollection rowProperties)
        {
            PropertyDescriptor property = string.IsNullOrEmpty(FieldName) ? null : rowProperties?.Find(FieldName, false);
            DataGridColumn column;

            if (CellTemplate != null)
            {
                column = new DataGridTemplateColumn { CellTemplate = CellTemplate };
            }
            else
            {
                Binding binding = CreateBinding(property);
                column = property?.PropertyType == typeof(bool)
                    ? (DataGridColumn)new DataGridCheckBoxColumn { Binding = binding }
                    : new DataGridTextColumn { Binding = binding };
            }

            column.Header = Header ?? FieldName;
            column.Width = Width;
            return column;
        }

        private Binding CreateBinding(PropertyDescriptor property)
        {
            if (string.IsNullOrEmpty(FieldName))
                return new Binding { Mode = BindingMode.OneWay };
            if (property == null)
                return new Binding("[" + FieldName + "]");

            Binding binding = new Binding(FieldName);
            if (property.IsReadOnly)
                binding.Mode = BindingMode.OneWay;
            return binding;
        }
    }
}
