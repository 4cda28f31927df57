// Stand-in for DevExpress (not to be had from any registry): DevExpress.Export.Xl's row-by-row
// .xlsx writer and its cell formatting, writing through ClosedXML.
using System;
using System.IO;
using ClosedXML.Excel;

namespace DevExpress.Export.Xl
{
    public enum XlDocumentFormat
    {
        Xlsx
    }

    public static class XlExport
    {
        public static IXlExporter CreateExporter(XlDocumentFormat format)
        {
            return new XlExporter();
        }
    }

    public interface IXlExporter
    {
        /// <summary>
        /// The workbook is written to stream when the document is disposed.
        /// </summary>
        IXlDocument CreateDocument(Stream stream);
    }

    public interface IXlDocument : IDisposable
    {
        IXlSheet CreateSheet();
    }

    public interface IXlSheet : IDisposable
    {
        string Name { get; set; }

        /// <summary>
        /// The next row, below the rows made before.
        /// </summary>
        IXlRow CreateRow();
    }

    public interface IXlRow : IDisposable
    {
        /// <summary>
        /// The next cell, right of the cells made before.
        /// </summary>
        IXlCell CreateCell();
    }

    public interface IXlCell : IDisposable
    {
        XlVariantValue Value { set; }

        void ApplyFormatting(XlCellFormatting formatting);
    }

    /// <summary>
    /// A cell value: a number (int) or a text.
    /// </summary>
    public struct XlVariantValue
    {
        /// <summary>
        /// This stub converts only from int and string, and an int is stored as a double.
        /// DevExpress's XlVariantValue also converts from other types such as double, bool and
        /// DateTime.
        /// </summary>
        private readonly object _value;

        private XlVariantValue(object value)
        {
            _value = value;
        }

        public static implicit operator XlVariantValue(int value) => new XlVariantValue((double)value);
        public static implicit operator XlVariantValue(string value) => new XlVariantValue(value);

        internal XLCellValue ToCellValue()
        {
            return _value is double number ? number : (XLCellValue)(_value as string ?? string.Empty);
        }
    }

    #region Formatting

    public enum XlThemeColor
    {
        Dark1,
        Accent1
    }

    public enum XlFontSchemeStyles
    {
        None
    }

    public enum XlBorderLineStyle
    {
        Thin
    }

    public class XlColor
    {
        private XlColor(XLColor color)
        {
            Color = color;
        }

        internal XLColor Color { get; }

        public static XlColor DefaultForeground
        {
            get { return new XlColor(XLColor.Black); }
        }

        /// <summary>
        /// tint from -1 (darker) to 1 (lighter).
        /// </summary>
        public static XlColor FromTheme(XlThemeColor themeColor, double tint)
        {
            return new XlColor(XLColor.FromTheme(themeColor == XlThemeColor.Accent1 ? XLThemeColor.Accent1 : XLThemeColor.Text1, tint));
        }
    }

    public class XlFont
    {
        public string Name { get; set; }

        public XlFontSchemeStyles? SchemeStyle { get; set; }

        public bool Bold { get; set; }

        public XlColor Color { get; set; }

        internal void ApplyTo(IXLFont font)
        {
            if (Name != null)
                font.FontName = Name;
            if (SchemeStyle == XlFontSchemeStyles.None)
                font.FontScheme = XLFontScheme.None;
            if (Color != null)
                font.FontColor = Color.Color;
            font.Bold = Bold;
        }
    }

    public class XlFill
    {
        private XlFill(XlColor color)
        {
            Color = color;
        }

        private XlColor Color { get; }

        public static XlFill SolidFill(XlColor color)
        {
            return new XlFill(color);
        }

        internal void ApplyTo(IXLFill fill)
        {
            fill.PatternType = XLFillPatternValues.Solid;
            fill.BackgroundColor = Color.Color;
        }
    }

    /// <summary>
    /// One of Excel's built-in number formats.
    /// </summary>
    public class XlNumberFormat
    {
        private XlNumberFormat(int id)
        {
            Id = id;
        }

        internal int Id { get; }

        /// <summary>"0"</summary>
        public static XlNumberFormat Number { get; } = new XlNumberFormat(1);

        /// <summary>"#,##0"</summary>
        public static XlNumberFormat NumberWithThousandSeparator { get; } = new XlNumberFormat(3);

        /// <summary>"m/d/yyyy h:mm"</summary>
        public static XlNumberFormat ShortDateTime { get; } = new XlNumberFormat(22);

        /// <summary>"@"</summary>
        public static XlNumberFormat Text { get; } = new XlNumberFormat(49);
    }

    public class XlBorder
    {
        private XlBorder(XlColor color, XlBorderLineStyle lineStyle)
        {
            Color = color;
            LineStyle = (XLBorderStyleValues)Enum.Parse(typeof(XLBorderStyleValues), lineStyle.ToString());
        }

        private XlColor Color { get; }

        private XLBorderStyleValues LineStyle { get; }

        /// <summary>
        /// The same line on all four sides of a cell.
        /// </summary>
        public static XlBorder OutlineBorders(XlColor color, XlBorderLineStyle lineStyle)
        {
            return new XlBorder(color, lineStyle);
        }

        internal void ApplyTo(IXLBorder border)
        {
            border.OutsideBorder = LineStyle;
            border.OutsideBorderColor = Color.Color;
        }
    }

    public class XlCellFormatting
    {
        public XlFont Font { get; set; }

        public XlFill Fill { get; set; }

        public XlNumberFormat NumberFormat { get; set; }

        public XlBorder Border { get; set; }

        internal void ApplyTo(IXLStyle style)
        {
            Font?.ApplyTo(style.Font);
            Fill?.ApplyTo(style.Fill);
            Border?.ApplyTo(style.Border);
            if (NumberFormat != null)
                style.NumberFormat.NumberFormatId = NumberFormat.Id;
        }
    }

    #endregion

    #region Writer

    internal sealed class XlExporter : IXlExporter
    {
        public IXlDocument CreateDocument(Stream stream)
        {
            return new XlDocument(stream);
        }
    }

    internal sealed class XlDocument : IXlDocument
    {
        private readonly Stream _stream;
        private readonly XLWorkbook _book = new XLWorkbook();

        internal XlDocument(Stream stream)
        {
            _stream = stream;
        }

        public IXlSheet CreateSheet()
        {
            return new XlSheet(_book.Worksheets.Add());
        }

        public void Dispose()
        {
            var buffer = new MemoryStream();
            _book.SaveAs(buffer);
            buffer.WriteTo(_stream);
            _stream.Flush();
            _book.Dispose();
        }
    }

    internal sealed class XlSheet : IXlSheet
    {
        private readonly IXLWorksheet _sheet;
        private int _rowCount;

        internal XlSheet(IXLWorksheet sheet)
        {
            _sheet = sheet;
        }

        public string Name
        {
            get { return _sheet.Name; }
            set { _sheet.Name = value; }
        }

        public IXlRow CreateRow()
        {
            return new XlRow(_sheet.Row(++_rowCount));
        }

        public void Dispose()
        {
        }
    }

    internal sealed class XlRow : IXlRow
    {
        private readonly IXLRow _row;
        private int _cellCount;

        internal XlRow(IXLRow row)
        {
            _row = row;
        }

        public IXlCell CreateCell()
        {
            return new XlCell(_row.Cell(++_cellCount));
        }

        public void Dispose()
        {
        }
    }

    internal sealed class XlCell : IXlCell
    {
        private readonly IXLCell _cell;

        internal XlCell(IXLCell cell)
        {
            _cell = cell;
        }

        public XlVariantValue Value
        {
            set { _cell.Value = value.ToCellValue(); }
        }

        public void ApplyFormatting(XlCellFormatting formatting)
        {
            formatting.ApplyTo(_cell.Style);
        }

        public void Dispose()
        {
        }
    }

    #endregion
}
