using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using SYDENOR.SmartSPC.Models;
using SYDENOR.SmarrtSPC.Utilities;
using Xunit;

namespace SYDENOR.SmartSPC.Tests
{
    /// <summary>
    /// OfficeExcel's file work. Import reports a refused file with a WinForms MessageBox, so these
    /// tests run under a display (xvfb-run) and close the dialogs they cause; in the server's
    /// collection, so no other test's dialog opens meanwhile.
    /// </summary>
    [Collection("SPC server")]
    public class OfficeExcelTests : IDisposable
    {
        private static readonly DateTime Day1 = new DateTime(2024, 3, 5, 9, 30, 15);
        private static readonly DateTime Day2 = new DateTime(2024, 3, 6, 14, 0, 0);

        private readonly string _dir = Path.Combine(Path.GetTempPath(), "OfficeExcelTests_" + Guid.NewGuid().ToString("N"));

        public OfficeExcelTests(ServerFixture server)
        {
            server.Login();
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void Import_ReadsSpcLayoutUpToFirstBlankLot()
        {
            string file = MakeWorkbook(
                new object[] { "LOTNO", "검사일자", "X1", "X2", "X3", "X4" },
                new object[] { "L-001", Day1, 12.5, 13, null, 9 },
                new object[] { "L-002", Day2, 11.25, 0.5, 7, 9 },
                new object[] { null, Day2, 1, 2, 3 },
                new object[] { "L-004", Day2, 1, 2, 3 });
            var table = new DataTable();
            int dialogs;

            // maxDataX 4 is the last sheet column read: X4 is left out. The sheet stays open for
            // writing in another program meanwhile.
            using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.Read))
                dialogs = CloseDialogsWhile(() => Assert.True(OfficeExcel.Import(file, table, 4)));

            Assert.Equal(0, dialogs);
            Assert.Equal(new[] { "선택", "번호", "결과", "LOTNO", "검사일자", "X1", "X2", "X3" }, ColumnNames(table));
            Assert.Equal(typeof(decimal), table.Columns["X1"].DataType);
            Assert.Equal(2, table.Rows.Count);
            AssertRow(table.Rows[0], false, 1, "", "L-001", Day1, 12.5m, 13m, 0m);
            AssertRow(table.Rows[1], false, 2, "", "L-002", Day2, 11.25m, 0.5m, 7m);
        }

        [Fact]
        public void KPI_Import_ReadsKpiLayoutWithoutResultColumn()
        {
            string file = MakeWorkbook(
                new object[] { "Lot No", "검사일자", "목표", "대상수량" },
                new object[] { "K-01", Day1, 95, 1200 },
                new object[] { "K-02", Day2, 97.5, null });
            var table = new DataTable();

            using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.Read))
                CloseDialogsWhile(() => Assert.True(OfficeExcel.KPI_Import(file, table, 10)));

            Assert.Equal(new[] { "선택", "번호", "LOTNO", "검사일자", "목표", "대상수량" }, ColumnNames(table));
            Assert.Equal(2, table.Rows.Count);
            AssertRow(table.Rows[0], false, 1, "K-01", Day1, 95m, 1200m);
            AssertRow(table.Rows[1], false, 2, "K-02", Day2, 97.5m, 0m);
        }

        [Theory]
        [InlineData("제품", "검사일자")]
        [InlineData("LOTNO", "측정일자")]
        public void Import_RefusesSheetWithWrongHeader(string lotHeader, string dateHeader)
        {
            string file = MakeWorkbook(
                new object[] { lotHeader, dateHeader, "X1" },
                new object[] { "L-001", Day1, 1 });
            var table = new DataTable();
            bool result = false;

            int dialogs = CloseDialogsWhile(() => result = OfficeExcel.Import(file, table, 10));

            Assert.True(result);
            Assert.Equal(1, dialogs);
            Assert.Empty(table.Columns);
            Assert.Empty(table.Rows);
        }

        [Fact]
        public void KPI_Import_RefusesSheetWithoutDataRows()
        {
            string file = MakeWorkbook(new object[] { "LOTNO", "검사일자", "목표" });
            var table = new DataTable();
            bool result = false;

            int dialogs = CloseDialogsWhile(() => result = OfficeExcel.KPI_Import(file, table, 10));

            Assert.True(result);
            Assert.Equal(1, dialogs);
            Assert.Empty(table.Columns);
        }

        [Fact]
        public void Import_MissingFileReturnsFalse()
        {
            var table = new DataTable();
            table.Columns.Add("old");
            bool result = true;

            int dialogs = CloseDialogsWhile(() => result = OfficeExcel.Import(Path.Combine(_dir, "none.xlsx"), table, 10));

            Assert.False(result);
            Assert.Equal(1, dialogs);
            Assert.Empty(table.Columns);
        }

        [Fact]
        public void DataExport_WritesTableAsTextCells()
        {
            var table = new DataTable();
            table.Columns.Add("구분", typeof(string));
            table.Columns.Add("2024-01", typeof(string));
            table.Columns.Add("2024-02", typeof(decimal));
            table.Rows.Add("목표", "95", 96.5m);
            table.Rows.Add("실적", "", DBNull.Value);
            string file = Path.Combine(_dir, "kpi.xlsx");

            // DataExport ends by opening the file with Process.Start; where no program is registered
            // for .xlsx (as on a test machine) that throws Win32Exception after the file is written.
            try
            {
                OfficeExcel.DataExport(file, table);
            }
            catch (Win32Exception)
            {
            }

            using (var book = new XLWorkbook(file))
            {
                IXLWorksheet sheet = book.Worksheet(1);
                Assert.Equal("KPI", sheet.Name);
                Assert.Equal(3, sheet.LastRowUsed().RowNumber());
                Assert.Equal(new[] { "구분", "2024-01", "2024-02" }, Texts(sheet.Row(1), 3));
                Assert.Equal(new[] { "목표", "95", "96.5" }, Texts(sheet.Row(2), 3));
                Assert.Equal(new[] { "실적", "", "" }, Texts(sheet.Row(3), 3));
                Assert.Equal(XLDataType.Text, sheet.Cell(2, 2).DataType);
            }
        }

        /// <summary>
        /// 내보내기 of the SPC raw data screen: the grid as 검색 fills it, then a row deleted and a
        /// cell edited, through RowModel.ToDataTable into Export.
        /// </summary>
        [Fact]
        public void Export_WritesTheGridRowsWithoutDeletedOnes()
        {
            var columns = new ObservableCollection<ColumnModel>();
            var rows = new ObservableCollection<RowModel>();
            SPC.PostRawDataLoad("SHAFT-LEN", "CP-002", columns, rows);
            RowModel deleted = rows[1];
            rows.Remove(deleted);
            rows[0]["X2"] = 1.5m;
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");

            // Export ends by opening the file with Process.Start, which throws Win32Exception where
            // no program opens .xlsx.
            try
            {
                CloseDialogsWhile(() => OfficeExcel.Export("SHAFT-LEN", "CP-002", RowModel.ToDataTable(Defineds.SPC, columns, rows)), file);
            }
            catch (Win32Exception)
            {
            }

            using (var book = new XLWorkbook(file))
            {
                IXLWorksheet sheet = book.Worksheet(1);
                Assert.Equal(new[] { "번호", "제품명", "관리항목", "측정시각", "LOTNO", "검사일자", "X1", "X2", "X3", "X4", "X5" }, Texts(sheet.Row(1), 11));
                Assert.Equal(rows.Count + 1, sheet.LastRowUsed().RowNumber());
                for (int i = 0; i < rows.Count; i++)
                {
                    var expected = new[] { (i + 1).ToString(), "SHAFT-LEN", "CP-002", "", rows[i].LotNo, rows[i].DateOfInspection }.Concat(rows[i].Values.Select(s => s.ToString()));
                    Assert.Equal(expected, Texts(sheet.Row(i + 2), 11));
                }
                Assert.Equal("1.5", sheet.Cell(2, 8).GetString());
                Assert.DoesNotContain(deleted.LotNo, sheet.Column(5).CellsUsed().Select(s => s.GetString()));
            }
            File.Delete(file);
        }

        [Fact]
        public void TemplateAndLogo_AreFoundByName()
        {
            var table = new DataTable();
            table.Columns.Add("항목");
            table.Columns.Add("값");
            table.Rows.Add("Cp", "1.25");
            // Saved as the dialog's default name header_<time>.xlsx, in the temp folder itself:
            // Mono's dialog hangs on its next save if the folder it last saved in is deleted.
            string header = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string current = Environment.CurrentDirectory;
            Environment.CurrentDirectory = _dir;
            try
            {
                CloseDialogsWhile(() => Assert.True(OfficeExcel.ExcelExportUsingTemplate("templateSpcResult", header, table)));
            }
            finally
            {
                Environment.CurrentDirectory = current;
            }

            string file = Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(header) + "_*").Single();
            // One workbook: a single zip end record, not the template's followed by the copy's.
            byte[] bytes = File.ReadAllBytes(file);
            Assert.Single(Enumerable.Range(0, bytes.Length - 3), i => BitConverter.ToInt32(bytes, i) == 0x06054B50);
            using (var book = new XLWorkbook(file))
            {
                Assert.Equal(new[] { "통계항목", "값" }, Texts(book.Worksheet(1).Row(1), 2));
                Assert.Equal(new[] { "Cp", "1.25" }, Texts(book.Worksheet(1).Row(2), 2));
            }
            File.Delete(file);
            // The logo MainWindowViewModel loads for the seed users.
            Assert.IsType<Bitmap>(Properties.Resources.ResourceManager.GetObject("logo_SYDENOR"));
        }

        private string MakeWorkbook(params object[][] rows)
        {
            string file = Path.Combine(_dir, Guid.NewGuid().ToString("N") + ".xlsx");
            using (var book = new XLWorkbook())
            {
                IXLWorksheet sheet = book.Worksheets.Add("Sheet1");
                for (int r = 0; r < rows.Length; r++)
                {
                    for (int c = 0; c < rows[r].Length; c++)
                    {
                        if (rows[r][c] != null)
                            sheet.Cell(r + 1, c + 1).Value = XLCellValue.FromObject(rows[r][c]);
                    }
                }
                book.SaveAs(file);
            }
            return file;
        }

        /// <summary>
        /// Runs action on this thread and closes every form that opens meanwhile by its OK or Save
        /// button (a modal dialog runs a message loop, in which the WinForms timer ticks); returns
        /// how many. saveAs, when given, goes in the file name box of Export's save dialog.
        /// </summary>
        private static int CloseDialogsWhile(Action action, string saveAs = null)
        {
            int closed = 0;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (saveAs != null)
                            form.Controls.OfType<ComboBox>().Single(c => c.Text.StartsWith("SPC_Data_")).Text = saveAs;
                        form.AcceptButton.PerformClick();
                        closed++;
                    }
                };
                timer.Start();
                action();
            }
            return closed;
        }

        private static string[] ColumnNames(DataTable table)
        {
            return table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
        }

        private static string[] Texts(IXLRow row, int count)
        {
            return Enumerable.Range(1, count).Select(c => row.Cell(c).GetString()).ToArray();
        }

        /// <summary>
        /// The date column holds text; it must read back as the sheet's date.
        /// </summary>
        private static void AssertRow(DataRow row, params object[] expected)
        {
            Assert.Equal(expected.Length, row.ItemArray.Length);
            for (int i = 0; i < expected.Length; i++)
            {
                if (expected[i] is DateTime date)
                    Assert.Equal(date, DateTime.Parse((string)row[i]));
                else
                    Assert.Equal(expected[i], row[i]);
            }
        }
    }
}
