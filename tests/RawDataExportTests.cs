using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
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
    /// Export's save dialog must not meet the dialogs of OfficeExcelTests, so this runs alone.
    /// </summary>
    [CollectionDefinition("Raw data export", DisableParallelization = true)]
    public class RawDataExportCollection : ICollectionFixture<ServerFixture>
    {
    }

    /// <summary>
    /// 내보내기 of the SPC raw data screen: the grid as 검색 fills it, then a row deleted and a cell
    /// edited, through RowModel.ToDataTable into OfficeExcel.Export, read back from the file.
    /// </summary>
    [Collection("Raw data export")]
    public class RawDataExportTests
    {
        public RawDataExportTests(ServerFixture server)
        {
            server.Login();
        }

        [Fact]
        public void Export_WritesTheGridRowsWithoutDeletedOnes()
        {
            var columns = new ObservableCollection<ColumnModel>();
            var rows = new ObservableCollection<RowModel>();
            SPC.PostRawDataLoad("SHAFT-LEN", "CP-002", columns, rows);
            RowModel deleted = rows[1];
            rows.Remove(deleted);
            rows[0]["X2"] = 1.5m;
            string file = Path.Combine(Path.GetTempPath(), "RawDataExport_" + Guid.NewGuid().ToString("N") + ".xlsx");

            // Export asks for the file in a save dialog: its file name box gets file. It ends by
            // opening the file with Process.Start, which throws Win32Exception where no program
            // opens .xlsx.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    Form form = Application.OpenForms.Cast<Form>().FirstOrDefault();
                    if (form == null)
                        return;
                    timer.Stop();
                    form.Controls.OfType<ComboBox>().Single(c => c.Text.StartsWith("SPC_Data_")).Text = file;
                    form.AcceptButton.PerformClick();
                };
                timer.Start();
                try
                {
                    OfficeExcel.Export("SHAFT-LEN", "CP-002", RowModel.ToDataTable(Defineds.SPC, columns, rows));
                }
                catch (Win32Exception)
                {
                }
            }

            using (var book = new XLWorkbook(file))
            {
                IXLWorksheet sheet = book.Worksheet(1);
                Assert.Equal(new[] { "번호", "제품명", "관리항목", "측정시각", "LOTNO", "검사일자", "X1", "X2", "X3", "X4", "X5" }, Texts(sheet.Row(1)));
                Assert.Equal(rows.Count + 1, sheet.LastRowUsed().RowNumber());
                for (int i = 0; i < rows.Count; i++)
                {
                    var expected = new[] { (i + 1).ToString(), "SHAFT-LEN", "CP-002", "", rows[i].LotNo, rows[i].DateOfInspection }.Concat(rows[i].Values.Select(s => s.ToString()));
                    Assert.Equal(expected, Texts(sheet.Row(i + 2)));
                }
                Assert.Equal("1.5", sheet.Cell(2, 8).GetString());
                Assert.DoesNotContain(deleted.LotNo, sheet.Column(5).CellsUsed().Select(s => s.GetString()));
            }
            File.Delete(file);
        }

        private static string[] Texts(IXLRow row)
        {
            return Enumerable.Range(1, 11).Select(c => row.Cell(c).GetString()).ToArray();
        }
    }
}
