/*
 * Moves inspection data between xlsx workbooks and DataTables using the DevExpress libraries.
 * Import and KPI_Import read the first worksheet and check its header with CheckDataFormat. They
 * then build the table's columns with ColumnDefined or KPI_ColumnDefined before copying one
 * DataRow per sheet row, since rows are filled by column position. Export, AbnormalityDataExport
 * and DataExport stream a DataTable into a new xlsx sheet through XlExport, while
 * ExcelExportUsingTemplate fills a copied template through a Spreadsheet Workbook. File names come
 * from GetSaveFileName, except in DataExport, which is handed its path.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DevExpress.Export.Xl;
using DevExpress.Spreadsheet;

namespace SYDENOR.SmarrtSPC.Utilities
{
    /// <summary>
    /// Holds no state: every method works only on its arguments and the files it opens.
    /// </summary>
    public static class OfficeExcel
    {
        /// <summary>
        /// Replaces the contents of dt with the first worksheet of an xlsx file. Row 0 is the
        /// header, and each later row up to the first one with an empty column A becomes one
        /// DataRow. maxDataX caps the last sheet column index that is read. Returns false only when
        /// an exception was caught and shown; a sheet that fails the header check still returns
        /// true, with dt left without columns or rows.
        /// </summary>
        public static bool Import(string filename, DataTable dt, int maxDataX)
        {
            // Both rows and columns are cleared so the table is rebuilt from this file's header
            // rather than added to; a failure part-way through the row loop can still leave the
            // rows read so far.
            dt.Rows.Clear();
            dt.Columns.Clear();
            try
            {
                // The file is opened for reading only, sharing read and write, so a read-only file
                // or one held open by another program still imports.
                using (var wb = new Workbook())
                using (var s = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    wb.LoadDocument(s, DocumentFormat.Xlsx);

                    // Only the first worksheet is read; any other sheets in the workbook are
                    // ignored.
                    var ws = wb.Worksheets[0];
                    ws.GetUsedRange();
                    // LastUsedIndex is zero-based, so with a header in row 0 and data in rows 1 to
                    // 20 it is 20, and the loop below runs r = 1 to 20 inclusive.
                    int rCount = ws.Rows.LastUsedIndex;
                    // Example: if the last used column is index 15 (column P) and maxDataX is 10,
                    // cCount is 10, so sheet columns 2 to 10 become nine data columns.
                    int cCount = Math.Min(ws.Columns.LastUsedIndex, maxDataX);

                    // A failed check has already shown its own message, so no further message is
                    // shown here; dt stays empty.
                    if (CheckDataFormat(ws, rCount, cCount) == false)
                    {
                        return true;
                    }

                    // Columns must exist before the loop, because each row below is filled by
                    // column position.
                    ColumnDefined(ws, dt, cCount);

                    for (int r = 1; r <= rCount; r++)
                    {
                        // The first row with an empty column A ends the import, so rows after a
                        // blank gap are not read.
                        if (string.IsNullOrEmpty(ws.Cells[r, 0].DisplayText))
                        {
                            break;
                        }

                        DataRow newRow = dt.NewRow();
                        newRow[0] = false;
                        // The sheet row index equals the 1-based data row number, because data
                        // starts directly below the header.
                        newRow[1] = r;
                        // The result column starts empty for every imported row.
                        newRow[2] = string.Empty;
                        newRow[3] = ws.Cells[r, 0].DisplayText;
                        newRow[4] = ws.Cells[r, 1].Value;
                        string cellData;

                        for (int c = 2; c <= cCount; c++)
                        {
                            cellData = ws.Cells[r, c].DisplayText;
                            // Sheet column c maps to table column c + 3, because the table has
                            // five fixed columns where the sheet has two (A and B); for example,
                            // sheet column C (2) lands in table column 5. An empty cell becomes
                            // "0", which the Decimal column stores as 0. Text that is not a number
                            // makes the assignment throw, and the general catch below reports it.
                            newRow[c + 3] = string.IsNullOrEmpty(cellData) ? "0" : cellData;
                        }

                        dt.Rows.Add(newRow);
                    }
                }

                return true;
            }
            catch (IOException)
            {
                // Reached when the file cannot be opened or read, including a missing path, since
                // FileNotFoundException derives from IOException.
                MessageBox.Show("파일이 다른 프로그램에서 사용중이거나 읽기에 실패하였습니다");
                return false;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a repeated header name or a non-numeric data cell, is
                // shown with its full exception text.
                MessageBox.Show("엑셀 파일 드라이버가 잘못되었거나 엑셀파일이 문제가 있습니다.\r\n" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Works like Import, except that the table has no result column. With four fixed columns
        /// built by KPI_ColumnDefined, sheet column c maps to table column c + 2. Return values and
        /// messages follow the same rules as Import.
        /// </summary>
        public static bool KPI_Import(string filename, DataTable dt, int maxDataX)
        {
            dt.Rows.Clear();
            dt.Columns.Clear();
            try
            {
                using (var wb = new Workbook())
                using (var s = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    wb.LoadDocument(s, DocumentFormat.Xlsx);

                    var ws = wb.Worksheets[0];
                    ws.GetUsedRange();
                    int rCount = ws.Rows.LastUsedIndex;
                    int cCount = Math.Min(ws.Columns.LastUsedIndex, maxDataX);

                    if (CheckDataFormat(ws, rCount, cCount) == false)
                    {
                        return true;
                    }

                    KPI_ColumnDefined(ws, dt, cCount);

                    for (int r = 1; r <= rCount; r++)
                    {
                        if (string.IsNullOrEmpty(ws.Cells[r, 0].DisplayText))
                        {
                            break;
                        }

                        DataRow newRow = dt.NewRow();
                        newRow[0] = false;
                        newRow[1] = r;
                        // The LOT text goes to column 2 here, one place earlier than in Import,
                        // because the result column is absent.
                        newRow[2] = ws.Cells[r, 0].DisplayText;
                        newRow[3] = ws.Cells[r, 1].Value;
                        string cellData;

                        for (int c = 2; c <= cCount; c++)
                        {
                            cellData = ws.Cells[r, c].DisplayText;
                            // Example: sheet column C (2) lands in table column 4, the first
                            // Decimal column built by KPI_ColumnDefined.
                            newRow[c + 2] = string.IsNullOrEmpty(cellData) ? "0" : cellData;
                        }

                        dt.Rows.Add(newRow);
                    }
                }

                return true;
            }
            catch (IOException)
            {
                MessageBox.Show("파일이 다른 프로그램에서 사용중이거나 읽기에 실패하였습니다");
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("엑셀 파일 드라이버가 잘못되었거나 엑셀파일이 문제가 있습니다.\r\n" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Returns true only when there is at least one data row, there are at least columns A to
        /// C, A1 contains LOT in any letter case, and B1 contains 검사일자. Each failure shows exactly
        /// one message.
        /// </summary>
        private static bool CheckDataFormat(Worksheet ws, int rCount, int cCount)
        {
            bool ret = false;

            // rCount < 1 means the header is the only used row. cCount < 2 means fewer than three
            // columns are available, which also happens whenever the caller passes maxDataX below
            // 2.
            if (rCount < 1 || cCount < 2)
            {
                MessageBox.Show("가져올 데이터가 없습니다.");
                return false;
            }

            // ToUpper makes the LOT match case-insensitive, so a header such as "Lot No" passes;
            // the date header in B1 is matched exactly as written.
            if (ws.Cells[0, 0].DisplayText.ToUpper().Contains("LOT"))
            {
                if (ws.Cells[0, 1].DisplayText.Contains("검사일자"))
                {
                    ret = true;
                }
            }

            if (ret == false)
            {
                MessageBox.Show("가져올 데이터 양식이 맞지 않습니다.");
            }

            return ret;
        }
        /// <summary>
        /// Builds the five fixed columns that Import fills by position: 0 Boolean, 1 Int32, and 2
        /// to 4 String. It then adds one Decimal column for each sheet column from 2 to colCount,
        /// named from the header row. Example: colCount 4 gives columns for sheet C, D and E, eight
        /// columns in all. A header name repeated in row 0, or equal to a fixed column name, makes
        /// Add throw.
        /// </summary>
        public static void ColumnDefined(Worksheet ws, DataTable dt, int colCount)
        {
            DataColumn newCol = new DataColumn();
            newCol.DataType = System.Type.GetType("System.Boolean");
            newCol.ColumnName = "선택";
            dt.Columns.Add(newCol);

            newCol = new DataColumn();
            newCol.DataType = System.Type.GetType("System.Int32");
            newCol.ColumnName = "번호";
            dt.Columns.Add(newCol);

            newCol = new DataColumn();
            newCol.DataType = System.Type.GetType("System.String");
            newCol.ColumnName = "결과";
            dt.Columns.Add(newCol);

            newCol = new DataColumn();
            newCol.DataType = System.Type.GetType("System.String");
            newCol.ColumnName = "LOTNO";
            dt.Columns.Add(newCol);

            newCol = new DataColumn();
            newCol.DataType = System.Type.GetType("System.String");
            newCol.ColumnName = "검사일자";
            dt.Columns.Add(newCol);

            for (int c = 2; c <= colCount; c++)
            {
                newCol = new DataColumn();
                newCol.DataType = System.Type.GetType("System.Decimal");
                newCol.ColumnName = ws.Cells[0, c].DisplayText;
                dt.Columns.Add(newCol);
            }
        }

        /// <summary>
        /// Uses the same layout as ColumnDefined but without the 결과 column, giving the four fixed
        /// columns that KPI_Import fills by position, followed by the Decimal data columns.
        /// </summary>
        public static void KPI_ColumnDefined(Worksheet ws, DataTable dt, int colCount)
        {
            DataColumn newCol = new DataColumn();
            newCol.DataType = System.Type.GetType("System.Boolean");
            newCol.ColumnName = "선택";
            dt.Columns.Add(newCol);

            newCol = new DataColumn();
            newCol.DataType = System.Type.GetType("System.Int32");
            newCol.ColumnName = "번호";
            dt.Columns.Add(newCol);

            newCol = new DataColumn();
            newCol.DataType = System.Type.GetType("System.String");
            newCol.ColumnName = "LOTNO";
            dt.Columns.Add(newCol);

            newCol = new DataColumn();
            newCol.DataType = System.Type.GetType("System.String");
            newCol.ColumnName = "검사일자";
            dt.Columns.Add(newCol);

            for (int c = 2; c <= colCount; c++)
            {
                newCol = new DataColumn();
                newCol.DataType = System.Type.GetType("System.Decimal");
                newCol.ColumnName = ws.Cells[0, c].DisplayText;
                dt.Columns.Add(newCol);
            }
        }

        /// <summary>
        /// Writes dt to a new xlsx file chosen by the user, one sheet row per DataRow. Each row is
        /// prefixed with a running number and the given product and management values, and the file
        /// is opened once written. Returns false only when the dialog is cancelled; file and writer
        /// errors are not caught here and reach the caller.
        /// </summary>
        public static bool Export(string ProductName, string Management, DataTable dt)
        {
            // The timestamp in the suggested name, down to the second, keeps repeated exports from
            // proposing the same file name.
            string defaultName = string.Format("SPC_Data_{0}", DateTime.Now.ToString("yyyyMMdd_HHmmss"));
            // The writer below always produces xlsx content, so no older format is offered.
            string filename = GetSaveFileName("Excel File (*.xlsx)|*.xlsx|All Files (*.*)|*.*", defaultName);

            if (string.IsNullOrEmpty(filename))
                return false;

            // The XlExport writer emits rows and cells in the order they are created, so cells
            // must be created left to right in the order they should appear.
            var exporter = XlExport.CreateExporter(XlDocumentFormat.Xlsx);

            // FileMode.Create replaces any existing file of the chosen name.
            using (var stream = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite))
            {
                using (IXlDocument document = exporter.CreateDocument(stream))
                {
                    using (IXlSheet sheet = document.CreateSheet())
                    {
                        int dataCoulumn = dt.Columns.Count;
                        int dataRow = dt.Rows.Count;

                        sheet.Name = "원시데이터";

                        // Each formatting object is built once and applied to many cells;
                        // defFormatting is for the running number, productFormatting for text
                        // values, dateFormatting for the time column and DataFormatting for the
                        // measurements.
                        XlCellFormatting headerFormatting = new XlCellFormatting();
                        headerFormatting.Font = new XlFont();
                        headerFormatting.Font.Name = "Century Gothic";
                        headerFormatting.Font.SchemeStyle = XlFontSchemeStyles.None;
                        headerFormatting.Fill = XlFill.SolidFill(XlColor.FromTheme(XlThemeColor.Accent1, 0));

                        XlCellFormatting defFormatting = new XlCellFormatting();
                        defFormatting.Font = new XlFont();
                        defFormatting.Font.Bold = false;
                        defFormatting.Font.Color = XlColor.FromTheme(XlThemeColor.Dark1, 0);
                        defFormatting.NumberFormat = XlNumberFormat.Number;

                        XlCellFormatting productFormatting = new XlCellFormatting();
                        productFormatting.Font = new XlFont();
                        productFormatting.Font.Bold = false;
                        productFormatting.Font.Color = XlColor.FromTheme(XlThemeColor.Dark1, 0);
                        productFormatting.NumberFormat = XlNumberFormat.Text;

                        XlCellFormatting dateFormatting = new XlCellFormatting();
                        dateFormatting.Font = new XlFont();
                        dateFormatting.Font.Bold = false;
                        dateFormatting.Font.Color = XlColor.FromTheme(XlThemeColor.Dark1, 0);
                        dateFormatting.NumberFormat = XlNumberFormat.ShortDateTime;

                        XlCellFormatting DataFormatting = new XlCellFormatting();
                        DataFormatting.Font = new XlFont();
                        DataFormatting.Font.Bold = false;
                        DataFormatting.Font.Color = XlColor.FromTheme(XlThemeColor.Dark1, 0);
                        DataFormatting.NumberFormat = XlNumberFormat.NumberWithThousandSeparator;

                        // The header has four fixed titles followed by the names of dt columns 3
                        // onward, which makes n + 1 cells for a table of n columns and matches the
                        // width of the data rows below.
                        using (IXlRow headerRow = sheet.CreateRow())
                        {
                            using (IXlCell cell = headerRow.CreateCell())
                            {
                                cell.Value = "번호";
                                cell.ApplyFormatting(headerFormatting);
                            }

                            using (IXlCell cell = headerRow.CreateCell())
                            {
                                cell.Value = "제품명";
                                cell.ApplyFormatting(headerFormatting);
                            }

                            using (IXlCell cell = headerRow.CreateCell())
                            {
                                cell.Value = "관리항목";
                                cell.ApplyFormatting(headerFormatting);
                            }

                            using (IXlCell cell = headerRow.CreateCell())
                            {
                                cell.Value = "측정시각";
                                cell.ApplyFormatting(headerFormatting);
                            }

                            // Starting at 3 puts the name of dt column 3 in sheet column E, the
                            // same column that receives row[3] below. dt column 2 appears under
                            // 측정시각, and dt columns 0 and 1 are not written at all.
                            for (int i = 3; i < dataCoulumn; i++)
                            {
                                DataColumn column = dt.Columns[i];

                                using (IXlCell cell = headerRow.CreateCell())
                                {
                                    cell.Value = column.ColumnName;
                                    cell.ApplyFormatting(headerFormatting);
                                }
                            }
                        }

                        for (int i = 0; i < dataRow; i++)
                        {
                            DataRow row = dt.Rows[i];

                            using (IXlRow sheetRow = sheet.CreateRow())
                            {
                                // The loop runs one past the column count because three leading
                                // cells (number, product, management) take the place of dt columns
                                // 0 and 1. With 7 columns, j runs from 0 to 7 and writes eight
                                // cells, the last taken from row[6].
                                for (int j = 0; j < dataCoulumn + 1; j++)
                                {
                                    using (IXlCell cell = sheetRow.CreateCell())
                                    {
                                        switch (j)
                                        {
                                            case 0:
                                                // Rows are numbered from 1 in table order,
                                                // independent of any number stored in the table.
                                                cell.Value = i + 1;
                                                cell.ApplyFormatting(defFormatting);
                                                break;
                                            case 1:
                                                cell.Value = ProductName;
                                                cell.ApplyFormatting(productFormatting);
                                                break;
                                            case 2:
                                                cell.Value = Management;
                                                cell.ApplyFormatting(productFormatting);
                                                break;
                                            case 3:
                                                cell.Value = row[2].ToString();
                                                cell.ApplyFormatting(dateFormatting);
                                                break;
                                            case 4:
                                                cell.Value = row[3].ToString();
                                                cell.ApplyFormatting(productFormatting);
                                                break;
                                            default:
                                                // The default case covers j = 5 onward and reads
                                                // row[j - 1], so sheet column F (5) takes dt column
                                                // 4; values are written as their ToString text.
                                                cell.Value = row[j - 1].ToString();
                                                cell.ApplyFormatting(DataFormatting);
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The file is opened only after every using block has closed, so the workbook is fully
            // written and the stream released first.
            Process.Start(filename);
            return true;
        }

        /// <summary>
        /// Shows a modal save dialog with the given filter and suggested name. Returns the chosen
        /// full path, or null when the dialog ends any way other than OK; callers treat null as a
        /// cancel.
        /// </summary>
        public static string GetSaveFileName(string filter, string defaultName)
        {
            using (var diag = new SaveFileDialog())
            {
                diag.Filter = filter;
                diag.FileName = defaultName;
                if (diag.ShowDialog() != DialogResult.OK)
                    return null;

                return diag.FileName;
            }
        }

        public static void ex()
        {

            using (var saveDialog = new SaveFileDialog())
            {
                saveDialog.Filter = "Excel (2003)(.xls)|*.xls|Excel (2010) (.xlsx)|*.xlsx |RichText File (.rtf)|*.rtf |Pdf File (.pdf)|*.pdf |Html File (.html)|*.html";
                if (saveDialog.ShowDialog() != DialogResult.Cancel)
                {
                    string exportFilePath = saveDialog.FileName;


                    if (File.Exists(exportFilePath))
                    {
                        try
                        {
                            Process.Start(exportFilePath);
                        }
                        catch
                        {
                            MessageBox.Show("The file could not be opened." + Environment.NewLine + Environment.NewLine + "Path: " + exportFilePath, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        MessageBox.Show("The file could not be saved." + Environment.NewLine + Environment.NewLine + "Path: " + exportFilePath, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

        }

        /// <summary>
        /// Writes every column of dt, with the column names as the header row, to a new xlsx file
        /// chosen by the user, then opens that file. Unlike Export, no number, product or
        /// management cells are added, and columns keep their table order. Returns false only on
        /// cancel; file and writer errors reach the caller.
        /// </summary>
        public static bool AbnormalityDataExport(DataTable dt)
        {
            string defaultName = string.Format("이상현황_{0}", DateTime.Now.ToString("yyyyMMdd_HHmmss"));
            // Only xlsx is offered, which matches the writer's output format.
            string filename = GetSaveFileName("Excel File (*.xlsx)|*.xlsx", defaultName);

            if (string.IsNullOrEmpty(filename))
                return false;

            var exporter = XlExport.CreateExporter(XlDocumentFormat.Xlsx);

            using (var stream = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite))
            {
                using (IXlDocument document = exporter.CreateDocument(stream))
                {
                    using (IXlSheet sheet = document.CreateSheet())
                    {

                        int dataCoulumn = dt.Columns.Count;
                        int dataRow = dt.Rows.Count;

                        sheet.Name = "이상현황레포트";

                        XlCellFormatting headerFormatting = new XlCellFormatting();
                        headerFormatting.Font = new XlFont();
                        headerFormatting.Font.Name = "Century Gothic";
                        headerFormatting.Font.SchemeStyle = XlFontSchemeStyles.None;
                        headerFormatting.Fill = XlFill.SolidFill(XlColor.FromTheme(XlThemeColor.Accent1, 0));

                        XlCellFormatting defFormatting = new XlCellFormatting();
                        defFormatting.Font = new XlFont();
                        defFormatting.Font.Bold = false;
                        defFormatting.Font.Color = XlColor.FromTheme(XlThemeColor.Dark1, 0);
                        defFormatting.NumberFormat = XlNumberFormat.Number;

                        XlCellFormatting productFormatting = new XlCellFormatting();
                        productFormatting.Font = new XlFont();
                        productFormatting.Font.Bold = false;
                        productFormatting.Font.Color = XlColor.FromTheme(XlThemeColor.Dark1, 0);
                        productFormatting.NumberFormat = XlNumberFormat.Text;
                        productFormatting.Border = XlBorder.OutlineBorders(XlColor.DefaultForeground, XlBorderLineStyle.Thin);

                        XlCellFormatting dateFormatting = new XlCellFormatting();
                        dateFormatting.Font = new XlFont();
                        dateFormatting.Font.Bold = false;
                        dateFormatting.Font.Color = XlColor.FromTheme(XlThemeColor.Dark1, 0);
                        dateFormatting.NumberFormat = XlNumberFormat.ShortDateTime;

                        XlCellFormatting DataFormatting = new XlCellFormatting();
                        DataFormatting.Font = new XlFont();
                        DataFormatting.Font.Bold = false;
                        DataFormatting.Font.Color = XlColor.FromTheme(XlThemeColor.Dark1, 0);
                        DataFormatting.NumberFormat = XlNumberFormat.NumberWithThousandSeparator;

                        using (IXlRow headerRow = sheet.CreateRow())
                        {
                            // Header cells follow dt column order, so sheet column j always
                            // carries dt column j in both the header and the data rows.
                            for (int c = dt.Columns.Count, j = 0; j < c; j++)
                            {
                                DataColumn column = dt.Columns[j];

                                using (IXlCell cell = headerRow.CreateCell())
                                {
                                    cell.Value = column.ColumnName;
                                    cell.ApplyFormatting(headerFormatting);
                                }
                            }
                        }

                        for (int i = 0; i < dataRow; i++)
                        {
                            DataRow row = dt.Rows[i];

                            using (IXlRow sheetRow = sheet.CreateRow())
                            {
                                for (int j = 0; j < dataCoulumn; j++)
                                {
                                    using (IXlCell cell = sheetRow.CreateCell())
                                    {
                                        // Every cell gets text format and a thin outline border,
                                        // whatever the column's type; a DBNull value becomes an
                                        // empty string through ToString.
                                        cell.ApplyFormatting(productFormatting);
                                        cell.Value = row[j].ToString();
                                    }
                                }
                            }
                        }
                    }
                }
            }

            Process.Start(filename);

            return true;
        }

        /// <summary>
        /// Uses the same sheet layout as AbnormalityDataExport, but writes to the path the caller
        /// gives, with no dialog and under a sheet named KPI, then opens the file. Any existing
        /// file at that path is replaced. Returns true whenever it finishes, and exceptions reach
        /// the caller.
        /// </summary>
        public static bool DataExport(string fileName, DataTable dt)
        {
            var exporter = XlExport.CreateExporter(XlDocumentFormat.Xlsx);

            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite))
            {
                using (IXlDocument document = exporter.CreateDocument(stream))
                {
                    using (IXlSheet sheet = document.CreateSheet())
                    {
                        int dataCoulumn = dt.Columns.Count;
                        int dataRow = dt.Rows.Count;

                        sheet.Name = "KPI";

                        XlCellFormatting headerFormatting = new XlCellFormatting();
                        headerFormatting.Font = new XlFont();
                        headerFormatting.Font.Name = "Century Gothic";
                        headerFormatting.Font.SchemeStyle = XlFontSchemeStyles.None;
                        headerFormatting.Fill = XlFill.SolidFill(XlColor.FromTheme(XlThemeColor.Accent1, 0));

                        XlCellFormatting defFormatting = new XlCellFormatting();
                        defFormatting.Font = new XlFont();
                        defFormatting.Font.Bold = false;
                        defFormatting.Font.Color = XlColor.FromTheme(XlThemeColor.Dark1, 0);
                        defFormatting.NumberFormat = XlNumberFormat.Number;

                        XlCellFormatting productFormatting = new XlCellFormatting();
                        productFormatting.Font = new XlFont();
                        productFormatting.Font.Bold = false;
                        productFormatting.Font.Color = XlColor.FromTheme(XlThemeColor.Dark1, 0);
                        productFormatting.NumberFormat = XlNumberFormat.Text;
                        productFormatting.Border = XlBorder.OutlineBorders(XlColor.DefaultForeground, XlBorderLineStyle.Thin);

                        XlCellFormatting dateFormatting = new XlCellFormatting();
                        dateFormatting.Font = new XlFont();
                        dateFormatting.Font.Bold = false;
                        dateFormatting.Font.Color = XlColor.FromTheme(XlThemeColor.Dark1, 0);
                        dateFormatting.NumberFormat = XlNumberFormat.ShortDateTime;

                        XlCellFormatting DataFormatting = new XlCellFormatting();
                        DataFormatting.Font = new XlFont();
                        DataFormatting.Font.Bold = false;
                        DataFormatting.Font.Color = XlColor.FromTheme(XlThemeColor.Dark1, 0);
                        DataFormatting.NumberFormat = XlNumberFormat.NumberWithThousandSeparator;

                        using (IXlRow headerRow = sheet.CreateRow())
                        {
                            for (int c = dt.Columns.Count, j = 0; j < c; j++)
                            {
                                DataColumn column = dt.Columns[j];

                                using (IXlCell cell = headerRow.CreateCell())
                                {
                                    cell.Value = column.ColumnName;
                                    cell.ApplyFormatting(headerFormatting);
                                }
                            }
                        }

                        for (int i = 0; i < dataRow; i++)
                        {
                            DataRow row = dt.Rows[i];

                            using (IXlRow sheetRow = sheet.CreateRow())
                            {
                                for (int j = 0; j < dataCoulumn; j++)
                                {
                                    using (IXlCell cell = sheetRow.CreateCell())
                                    {
                                        cell.ApplyFormatting(productFormatting);
                                        cell.Value = row[j].ToString();
                                    }
                                }
                            }
                        }
                    }
                }
            }

            Process.Start(fileName);
            return true;
        }

        /// <summary>
        /// Copies the xlsx template named by template (without extension) from the application
        /// folder to a path the user chooses. It writes dt's values into the first sheet from the
        /// second row down and saves the result in place. Returns false on cancel, or after showing
        /// a message for a caught error.
        /// </summary>
        public static bool ExcelExportUsingTemplate(string template, string fileHeader, DataTable dt)
        {
            string filename = GetSaveFileName("Excel File (*.xlsx)|*.xlsx", string.Format("{0}_{1}", fileHeader, DateTime.Now.ToString("yyyyMMdd_HHmmss")));

            if (string.IsNullOrEmpty(filename))
            {
                return false;
            }

            try
            {
                // The template is looked up beside the executable rather than in the working
                // directory; a missing template raises FileNotFoundException, an IOException that
                // the first catch reports. Overwrite is allowed so a target the user picked is
                // replaced.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, template + ".xlsx"), filename, true);

                using (var wb = new Workbook())
                {
                    // With only FileMode given, the stream opens for both reading and writing,
                    // which the save at the end of this block needs.
                    using (var s = new FileStream(filename, FileMode.Open))
                    {
                        wb.LoadDocument(s, DocumentFormat.Xlsx);
                        var ws = wb.Worksheets[0];

                        int dataCoulumn = dt.Columns.Count;

                        // Rows start at sheet row 1, so the template's first row is kept. DataRow
                        // j goes to sheet row j + 1 and column i to sheet column i; for example,
                        // dt row 0 column 2 fills C2.
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            DataRow row = dt.Rows[j];

                            for (int i = 0; i < dataCoulumn; i++)
                            {
                                // Values are set from ToString, so numbers from the table arrive
                                // in the sheet as text.
                                ws.Cells[j + 1, i].Value = row[i].ToString();
                            }
                        }


                        // Saves back through the same stream the workbook was loaded from, emptied
                        // first so the workbook replaces the copied template instead of following it.
                        s.Position = 0;
                        s.SetLength(0);
                        wb.SaveDocument(s, DocumentFormat.Xlsx);
                    }
                }
            }
            catch (IOException)
            {
                MessageBox.Show("파일이 다른 프로그램에서 사용중이거나 읽기에 실패하였습니다");
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("엑셀 파일 드라이버가 잘못되었거나 엑셀파일이 문제가 있습니다." + Environment.NewLine + ex.ToString());
                return false;
            }

            return true;
        }

    }
}
