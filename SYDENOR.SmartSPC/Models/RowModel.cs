using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using SYDENOR.SmartSPC.Common.BaseNotify;

namespace SYDENOR.SmartSPC.Models
{
    /// <summary>
    /// One grid row of the raw data screens. kind 1 (Defineds.SPC) rows come as
    /// [선택, 번호, 결과, LOTNO, 검사일자, X1..] and kind 2 (Defineds.KPI) rows as
    /// [선택, 번호, LOTNO, 검사일자, X1..]. The measurement values are kept by position in
    /// Values and read or written through the indexer by their X name: this["X3"] is Values[2].
    /// </summary>
    public class RowModel : BindableAndDisposable
    {
        #region Properties
        private bool _IsSelected;
        /// <summary>
        /// Gets or sets whether the row is checked
        /// </summary>
        public bool IsSelected
        {
            get => _IsSelected;
            set => SetValue(ref _IsSelected, value);
        }

        private int _No;
        /// <summary>
        /// Gets or sets the row number
        /// </summary>
        public int No
        {
            get => _No;
            set => SetValue(ref _No, value);
        }

        private string _Result = "";
        /// <summary>
        /// Gets or sets the save result ("OK" / "NG")
        /// </summary>
        public string Result
        {
            get => _Result;
            set => SetValue(ref _Result, value);
        }

        private string _LotNo = "";
        /// <summary>
        /// Gets or sets the lot number
        /// </summary>
        public string LotNo
        {
            get => _LotNo;
            set => SetValue(ref _LotNo, value);
        }

        private string _DateOfInspection = "";
        /// <summary>
        /// Gets or sets the inspection date and time
        /// </summary>
        public string DateOfInspection
        {
            get => _DateOfInspection;
            set => SetValue(ref _DateOfInspection, value);
        }

        private List<decimal?> _Values = new List<decimal?>();
        /// <summary>
        /// Gets or sets the measurement values by position (X1 is Values[0]); null is an empty cell
        /// </summary>
        public List<decimal?> Values
        {
            get => _Values;
            set => SetValue(ref _Values, value);
        }

        /// <summary>
        /// Gets or sets a measurement value by its X name ("X1" is the first). Any other name
        /// reads as null and is ignored on write.
        /// </summary>
        public decimal? this[string name]
        {
            get
            {
                int index = GetValueIndex(name);
                if (index < 0 || index >= Values.Count)
                    return null;
                return Values[index];
            }
            set
            {
                int index = GetValueIndex(name);
                if (index < 0)
                    return;
                while (Values.Count <= index)
                    Values.Add(null);
                Values[index] = value;
                NotifyPropertyChanged("Item[]");
            }
        }
        #endregion

        /// <summary>
        /// An empty row with only its number, as the input screens show before a search.
        /// </summary>
        public RowModel(int kind, int no)
        {
            _No = no;
        }

        /// <summary>
        /// A row from a table row or a server row laid out as described on the class.
        /// DBNull or missing cells give false, 0, empty text or a null value. isChanged, which the
        /// callers pass, is not used.
        /// </summary>
        public RowModel(int kind, object[] itemArray, bool isChanged)
        {
            int index = 0;
            _IsSelected = ToBoolean(GetItem(itemArray, index++));
            _No = ToInt32(GetItem(itemArray, index++));
            if (kind == Defineds.SPC)
                _Result = ToText(GetItem(itemArray, index++));
            _LotNo = ToText(GetItem(itemArray, index++));
            _DateOfInspection = ToText(GetItem(itemArray, index++));
            for (; itemArray != null && index < itemArray.Length; index++)
                _Values.Add(ToDecimal(itemArray[index]));
        }

        #region Methods
        /// <summary>
        /// The grid as a table in the layout OfficeExcel.Import (kind 1) or KPI_Import (kind 2)
        /// makes and OfficeExcel.Export reads: 선택, 번호, (결과,) LOTNO, 검사일자, then one Decimal
        /// column per measurement column, named by its header, and one table row per grid row
        /// with its values by position (an empty cell stays empty).
        /// </summary>
        public static DataTable ToDataTable(int kind, IList<ColumnModel> columns, IEnumerable<RowModel> rows)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("선택", typeof(bool));
            dt.Columns.Add("번호", typeof(int));
            if (kind == Defineds.SPC)
                dt.Columns.Add("결과", typeof(string));
            dt.Columns.Add("LOTNO", typeof(string));
            dt.Columns.Add("검사일자", typeof(string));
            int fixedCount = dt.Columns.Count;
            foreach (ColumnModel column in columns.Skip(fixedCount))
                dt.Columns.Add(column.Header, typeof(decimal));

            foreach (RowModel row in rows)
            {
                List<object> items = new List<object> { row.IsSelected, row.No };
                if (kind == Defineds.SPC)
                    items.Add(row.Result);
                items.Add(row.LotNo);
                items.Add(row.DateOfInspection);
                items.AddRange(row.Values.Take(dt.Columns.Count - fixedCount).Cast<object>());
                dt.Rows.Add(items.ToArray());
            }
            return dt;
        }

        /// <summary>
        /// Position of an X name in Values ("X1" -> 0), or -1 when the name is not one.
        /// </summary>
        private static int GetValueIndex(string name)
        {
            int number;
            if (string.IsNullOrEmpty(name) || name.Length < 2 || name[0] != 'X')
                return -1;
            if (!int.TryParse(name.Substring(1), NumberStyles.None, CultureInfo.InvariantCulture, out number) || number < 1)
                return -1;
            return number - 1;
        }

        private static object GetItem(object[] itemArray, int index)
        {
            if (itemArray == null || index >= itemArray.Length)
                return null;
            return itemArray[index];
        }

        private static bool ToBoolean(object item)
        {
            return item is bool && (bool)item;
        }

        private static int ToInt32(object item)
        {
            if (item == null || item is DBNull)
                return 0;
            try
            {
                return Convert.ToInt32(item, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        private static string ToText(object item)
        {
            if (item == null || item is DBNull)
                return string.Empty;
            if (item is DateTime)
                return ((DateTime)item).ToString(Defineds.DATETIME_FORMAT);
            return item.ToString();
        }

        private static decimal? ToDecimal(object item)
        {
            if (item == null || item is DBNull)
                return null;
            if (item is string && string.IsNullOrWhiteSpace((string)item))
                return null;
            try
            {
                return Convert.ToDecimal(item, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion
    }
}
