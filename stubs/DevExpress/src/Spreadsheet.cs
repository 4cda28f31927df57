// Stand-in for DevExpress (not to be had from any registry): DevExpress.Spreadsheet's workbook
// model, reading and writing .xlsx through ClosedXML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace DevExpress.Spreadsheet
{
    public enum DocumentFormat
    {
        Xlsx
    }

    public sealed class Workbook : IDisposable
    {
        private XLWorkbook _book = new XLWorkbook();

        public IReadOnlyList<Worksheet> Worksheets { get; private set; } = new Worksheet[0];

        /// <summary>
        /// Reads the whole stream from its current position; the stream is not kept.
        /// </summary>
        public void LoadDocument(Stream stream, DocumentFormat format)
        {
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            copy.Position = 0;

            _book.Dispose();
            _book = new XLWorkbook(copy);
            Worksheets = _book.Worksheets.Select(ws => new Worksheet(ws)).ToList();
        }

        /// <summary>
        /// Writes the workbook at the stream's current position.
        /// </summary>
        public void SaveDocument(Stream stream, DocumentFormat format)
        {
            var buffer = new MemoryStream();
            _book.SaveAs(buffer);

            buffer.WriteTo(stream);
            stream.Flush();
        }

        public void Dispose()
        {
            _book.Dispose();
        }
    }

    public sealed class Worksheet
    {
        internal Worksheet(IXLWorksheet sheet)
        {
            Rows = new RowCollection(sheet);
            Columns = new ColumnCollection(sheet);
            Cells = new CellCollection(sheet);
        }

        public RowCollection Rows { get; }

        public ColumnCollection Columns { get; }

        public CellCollection Cells { get; }

        /// <summary>
        /// Nothing to prepare: Rows and Columns read the used area when asked.
        /// </summary>
        public void GetUsedRange()
        {
        }
    }

    public sealed class RowCollection
    {
        private readonly IXLWorksheet _sheet;

        internal RowCollection(IXLWorksheet sheet)
        {
            _sheet = sheet;
        }

        /// <summary>
        /// Zero-based index of the last row with content; -1 for an empty sheet.
        /// </summary>
        public int LastUsedIndex
        {
            get { return (_sheet.LastRowUsed()?.RowNumber() ?? 0) - 1; }
        }
    }

    public sealed class ColumnCollection
    {
        private readonly IXLWorksheet _sheet;

        internal ColumnCollection(IXLWorksheet sheet)
        {
            _sheet = sheet;
        }

        /// <summary>
        /// Zero-based index of the last column with content; -1 for an empty sheet.
        /// </summary>
        public int LastUsedIndex
        {
            get { return (_sheet.LastColumnUsed()?.ColumnNumber() ?? 0) - 1; }
        }
    }

    public sealed class CellCollection
    {
        private readonly IXLWorksheet _sheet;

        internal CellCollection(IXLWorksheet sheet)
        {
            _sheet = sheet;
        }

        /// <summary>
        /// Zero-based row and column.
        /// </summary>
        public Cell this[int row, int column]
        {
            get { return new Cell(_sheet.Cell(row + 1, column + 1)); }
        }
    }

    public sealed class Cell
    {
        private readonly IXLCell _cell;

        internal Cell(IXLCell cell)
        {
            _cell = cell;
        }

        /// <summary>
        /// The text the cell shows in its number format, in the current culture ("12.5" for a
        /// number in the General format); "" for a blank cell.
        /// </summary>
        public string DisplayText
        {
            get { return _cell.GetFormattedString(); }
        }

        /// <summary>
        /// Reads as a double, DateTime, bool or string ("" for a blank cell). Takes a string, a
        /// number, a DateTime or a bool; null clears the cell.
        /// </summary>
        public object Value
        {
            get
            {
                XLCellValue value = _cell.Value;
                switch (value.Type)
                {
                    case XLDataType.Blank: return string.Empty;
                    case XLDataType.Number: return value.GetNumber();
                    case XLDataType.DateTime: return value.GetDateTime();
                    case XLDataType.Boolean: return value.GetBoolean();
                    default: return value.ToString();
                }
            }
            set { _cell.Value = XLCellValue.FromObject(value); }
        }
    }
}
