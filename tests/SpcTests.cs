/*
 * Tests that drive the SPC client's static calls against the server started by ServerFixture and
 * check what those calls write into the collections, models and tables passed to them. Every test
 * first adds its own item with AddItem and then saves raw rows for it through SaveSpcRows or
 * SaveKpiRows. The expected control limits, capability indices and KPI figures are worked out
 * inside the tests from textbook constants, then compared with a tolerance. The SPC address and
 * login are static and shared by the whole collection, so tests that change them put them back.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Net;
using SYDENOR.SmartSPC;
using SYDENOR.SmartSPC.Common;
using SYDENOR.SmartSPC.Models;
using SYDENOR.SmarrtSPC.Rest;
using Xunit;

namespace SYDENOR.SmartSPC.Tests
{
    /// <summary>
    /// The SPC client against the server stand-in (seed.json): the screens' jobs through the
    /// program's own SPC calls. Items made here go to factory 2공장 / 조립라인 / 프레스 under
    /// management code CP-001, each test with names of its own.
    /// </summary>
    [Collection("SPC server")]
    public class SpcTests
    {
        readonly ServerFixture _Server;

        /// <summary>
        /// xUnit builds a new instance of this class for every test, so this constructor runs
        /// before each one.
        /// </summary>
        public SpcTests(ServerFixture server)
        {
            _Server = server;
            // Resets SPC.HOST_URL and the login on every test, because
            // HostUrlWithoutTrailingSlash_Works and NotLoggedIn_FailsQuietly change that shared
            // state.
            _Server.Login();
        }

        #region Helpers
        /// <summary>
        /// Finds the top-level code named parent with GetCodeData(0, parent), lists its children,
        /// and returns the Order of the one child whose CodeName matches. Single throws when there
        /// is no match or more than one, which fails the calling test. The child's Order is the
        /// value GetCodeDataList takes as the parent key.
        /// </summary>
        static int CodeSeq(string parent, string code)
        {
            ObservableCollection<CodeModel> list = new ObservableCollection<CodeModel>();
            SPC.GetCodeDataList(SPC.GetCodeData(0, parent).seq, list);
            return list.Single(s => s.CodeName == code).Order;
        }

        /// <summary>
        /// Adds an item under 2공장 / 조립라인 / 프레스 and CP-001, as the add popup does.
        /// </summary>
        static void AddItem(string name, int rowCount, decimal usl, decimal lsl)
        {
            // fac_seq, ln_seq and mp_seq match the GetItemList(11, 22, 33) filter used in
            // Item_AddListDetailDelete. The detail read back there names them 2공장, 조립라인 and 프레스.
            bool isAdded = SPC.PostItemDataAppend(new ItemDataAppend
            {
                itm_nm = name,
                cont_seq = CodeSeq("CONT", "CP-001"),
                fac_seq = 11,
                ln_seq = 22,
                mp_seq = 33,
                row_cnt = rowCount,
                usl = usl,
                lsl = lsl,
                mdl_cd = "MD-T",
                prd_cd = "PRD-T",
                lot_ut = "EA"
            });
            // A false reply fails the test here, before any raw data is saved against an item that
            // was never created.
            Assert.True(isAdded);
        }

        /// <summary>
        /// The SPC input grid as its default layout: 선택, 번호, 결과, LotNo, 검사일자, X1..X9.
        /// </summary>
        static ObservableCollection<ColumnModel> SpcColumns()
        {
            // Orders 1 to 5 fix the cell positions SpcRow writes: check, number, result, lot,
            // time. The X columns follow these five.
            ObservableCollection<ColumnModel> columns = new ObservableCollection<ColumnModel>
            {
                new ColumnModel("IsSelected", "선택", ColumnType.Check, 1),
                new ColumnModel("No", "번호", ColumnType.Int32, 2),
                new ColumnModel("Result", "결과", ColumnType.Default, 3),
                new ColumnModel("LotNo", "LotNo", ColumnType.Default, 4),
                new ColumnModel("DateOfInspection", "검사일자", ColumnType.Default, 5)
            };
            // i runs from 1 to 9, giving X1..X9 with orders 6..14.
            for (int i = 1; i < 10; i++)
                columns.Add(new ColumnModel("X" + i, "X" + i, ColumnType.Default, 5 + i));
            return columns;
        }

        /// <summary>
        /// The KPI input grid: 선택, 번호, LotNo, 검사일자, X1..X13.
        /// </summary>
        static ObservableCollection<ColumnModel> KpiColumns()
        {
            // There is no Result column, so LotNo and DateOfInspection keep orders 4 and 5, and
            // X1..X13 take orders 5..17. Four fixed columns plus thirteen make the 17 columns a
            // KPI load returns.
            ObservableCollection<ColumnModel> columns = new ObservableCollection<ColumnModel>
            {
                new ColumnModel("IsSelected", "선택", ColumnType.Check, 1),
                new ColumnModel("No", "번호", ColumnType.Int32, 2),
                new ColumnModel("LotNo", "LotNo", ColumnType.Default, 4),
                new ColumnModel("DateOfInspection", "검사일자", ColumnType.Default, 5)
            };
            for (int i = 1; i <= 13; i++)
                columns.Add(new ColumnModel("X" + i, "X" + i, ColumnType.Default, 4 + i));
            return columns;
        }

        /// <summary>
        /// Builds cells in SpcColumns order: unchecked, number, an empty result, lot, time, then
        /// the measurements. The values are objects, so null can mark an empty cell, and a row may
        /// carry fewer than nine values.
        /// </summary>
        static RowModel SpcRow(int no, string lot, string time, params object[] values)
        {
            return new RowModel(Defineds.SPC, new object[] { false, no, "", lot, time }.Concat(values).ToArray(), false);
        }

        static RowModel KpiRow(int no, string lot, string time, params decimal[] values)
        {
            // Cast<object> boxes the decimals so they can be joined to the object array of fixed
            // cells.
            return new RowModel(Defineds.KPI, new object[] { false, no, lot, time }.Concat(values.Cast<object>()).ToArray(), false);
        }

        static void SaveSpcRows(string item, params RowModel[] rows)
        {
            // Each save sends a freshly built default layout, so no test depends on column objects
            // changed by another.
            Assert.True(SPC.PostRawDataSave(item, "CP-001", SpcColumns(), new ObservableCollection<RowModel>(rows)));
        }

        static void SaveKpiRows(int kpiType, string item, params RowModel[] rows)
        {
            Assert.True(SPC.KPI_PostRawDataSave(kpiType, item, "CP-001", KpiColumns(), new ObservableCollection<RowModel>(rows)));
        }
        #endregion

        #region Codes and items
        [Fact]
        public void Codes_FactoryLineProcessCascade()
        {
            ObservableCollection<CodeModel> factories = new ObservableCollection<CodeModel>();
            // Walks the cascade the screens use. The FAC root lists the factories, the first
            // factory's Order lists its lines, and the first line's Order lists its processes. The
            // expected names come from seed.json.
            SPC.GetCodeDataList(SPC.GetCodeData(0, "FAC").seq, factories);
            Assert.Equal(new[] { "1공장", "2공장" }, factories.Select(s => s.Name));

            ObservableCollection<CodeModel> lines = new ObservableCollection<CodeModel>();
            SPC.GetCodeDataList(factories[0].Order, lines);
            Assert.Equal(new[] { "L01", "L02" }, lines.Select(s => s.CodeName));

            ObservableCollection<CodeModel> processes = new ObservableCollection<CodeModel>();
            SPC.GetCodeDataList(lines[0].Order, processes);
            Assert.Equal(new[] { "선삭", "연삭" }, processes.Select(s => s.Name));
        }

        [Fact]
        public void Item_AddListDetailDelete()
        {
            // Three rows per subgroup, USL 8.2 and LSL 7.8; all three come back in the detail
            // below.
            AddItem("TEST-PIN", 3, 8.2m, 7.8m);

            ObservableCollection<ItemModel> items = new ObservableCollection<ItemModel>();
            SPC.GetItemList(11, 22, 33, items);
            ItemModel added = items.Single(s => s.ProductName == "TEST-PIN");
            // The fields are packed into arrays, so a mismatch shows every field at once.
            Assert.Equal(new[] { "CP-001", "2공장", "조립라인", "프레스", "MD-T", "PRD-T", "EA" },
                         new[] { added.Management, added.Factory, added.Line, added.Process, added.ModelCode, added.ProductCode, added.LotUnit });

            ItemDetailModel detail = new ItemDetailModel();
            // PostItemDetail fills the model passed in and returns true when the item is found.
            Assert.True(SPC.PostItemDetail("TEST-PIN", "CP-001", detail));
            Assert.Equal(new object[] { "TEST-PIN", 3, 8.2m, 7.8m, "수입검사", "2공장", "조립라인", "프레스" },
                         new object[] { detail.itm_nm, detail.row_cnt, detail.usl, detail.lsl, detail.cont_nm, detail.fac_nm, detail.ln_nm, detail.mp_nm });

            Assert.True(SPC.ItemDataDelete("TEST-PIN", "CP-001"));
            items.Clear();
            SPC.GetItemList(11, 22, 33, items);
            Assert.DoesNotContain(items, s => s.ProductName == "TEST-PIN");

            // Gone: no detail (the model keeps what it had) and nothing to delete.
            Assert.False(SPC.PostItemDetail("TEST-PIN", "CP-001", detail));
            Assert.Equal("TEST-PIN", detail.itm_nm);
            Assert.False(SPC.ItemDataDelete("TEST-PIN", "CP-001"));
        }
        #endregion

        #region SPC raw data
        [Fact]
        public void RawData_SaveLoadDelete()
        {
            // row_cnt is 0, so the column count on load comes from the stored values.
            AddItem("TEST-RAW", 0, 10m, 0m);
            ObservableCollection<RowModel> rows = new ObservableCollection<RowModel>
            {
                SpcRow(1, "L-02", "2024-05-03 08:00", 4m, 5m, 6m, null),
                SpcRow(2, "L-01", "2024-05-02 08:00:00", 1m, null, 3m),
                SpcRow(3, "", "2024-05-04 08:00:00", 9m),
                SpcRow(4, "L-03", "not a date", 7m)
            };

            // One row has a bad date: the rest are stored, and each sent row shows its result.
            Assert.False(SPC.PostRawDataSave("TEST-RAW", "CP-001", SpcColumns(), rows));
            // The row with an empty LotNo is not sent: its Result stays empty and it is not among
            // the loaded rows. The first row's time has no seconds and is still accepted.
            Assert.Equal(new[] { "OK", "OK", "", "NG" }, rows.Select(s => s.Result));

            ObservableCollection<ColumnModel> columns = new ObservableCollection<ColumnModel>();
            ObservableCollection<RowModel> loaded = new ObservableCollection<RowModel>();
            SPC.PostRawDataLoad("TEST-RAW", "CP-001", columns, loaded);
            // Only X1..X3 come back. The longest stored row has three values once its trailing
            // empty cell is dropped.
            Assert.Equal(new[] { "IsSelected", "No", "Result", "LotNo", "DateOfInspection", "X1", "X2", "X3" }, columns.Select(s => s.FieldName));
            // Index 7 is X3: five fixed columns, then X1 at 5 and X2 at 6. It was sent as Default
            // and loads as Decimal.
            Assert.Equal(ColumnType.Decimal, columns[7].Type);

            // In time order; an empty cell before the last filled one was stored as 0, the empty
            // cells after it were not stored.
            Assert.Equal(new[] { "L-01", "L-02" }, loaded.Select(s => s.LotNo));
            // No is renumbered in load order, so L-02, sent as number 1, comes back as 2.
            Assert.Equal(new[] { 1, 2 }, loaded.Select(s => s.No));
            Assert.Equal("2024-05-02 08:00:00", loaded[0].DateOfInspection);
            // This is the row sent as 1, null, 3: the middle null reads back as 0.
            Assert.Equal(new decimal?[] { 1m, 0m, 3m }, loaded[0].Values);
            // The indexer reads a cell by its field name.
            Assert.Equal(6m, loaded[1]["X3"]);

            // Rows are identified for deletion by lot and time alone. The list is built from what
            // was just loaded, so it covers every stored row.
            RawData delete = new RawData
            {
                info = new RawDataInfo { itm_cd = "TEST-RAW", cont_cd = "CP-001", col_size = 5 },
                rows = loaded.Select(s => new RawDataRow { lot = s.LotNo, time = s.DateOfInspection }).ToArray()
            };
            Assert.True(SPC.PostRawDataDelete(delete));

            columns.Clear();
            loaded.Clear();
            SPC.PostRawDataLoad("TEST-RAW", "CP-001", columns, loaded);
            Assert.Empty(loaded);
            // With no data left, the layout falls back to the five fixed columns.
            Assert.Equal(5, columns.Count);
        }

        [Fact]
        public void XBarR_LimitsPointsAndStatistics()
        {
            // Four subgroups of n = 4: X-bar 11.5, 11, 13, 16.25 and R 3, 2, 2, 1.
            AddItem("TEST-XBAR", 4, 20m, 5m);
            // Subgroup G1 is 10, 12, 11, 13: mean 46 / 4 = 11.5, range 13 − 10 = 3.
            SaveSpcRows("TEST-XBAR",
                        SpcRow(1, "G1", "2024-06-01 08:00:00", 10m, 12m, 11m, 13m),
                        SpcRow(2, "G2", "2024-06-02 08:00:00", 11m, 11m, 12m, 10m),
                        SpcRow(3, "G3", "2024-06-03 08:00:00", 12m, 14m, 13m, 13m),
                        SpcRow(4, "G4", "2024-06-04 08:00:00", 16m, 16m, 17m, 16m));

            // Textbook X-bar R for n = 4: A2 0.729, D3 0, D4 2.282, d2 2.059.
            double xbarbar = (11.5 + 11 + 13 + 16.25) / 4, rbar = (3.0 + 2 + 2 + 1) / 4;
            // With A2 = 0.729: UCL = 12.9375 + 1.458 = 14.3955, and LCL = 11.4795.
            double ucl = xbarbar + 0.729 * rbar, lcl = xbarbar - 0.729 * rbar;
            // Sigma is estimated from the range: 2 / 2.059 ≈ 0.9713.
            double sigma = rbar / 2.059;
            // Cp = 15 / 5.828 ≈ 2.574. Cpk takes the nearer limit: 20 − 12.9375 = 7.0625 beats
            // 7.9375, so 7.0625 / 2.914 ≈ 2.424.
            double cp = (20 - 5) / (6 * sigma), cpk = Math.Min(20 - xbarbar, xbarbar - 5) / (3 * sigma);

            ObservableCollection<ChartConstantLineModel> lines = new ObservableCollection<ChartConstantLineModel>();
            ObservableCollection<ChartConstantLineModel> rangeLines = new ObservableCollection<ChartConstantLineModel>();
            DevLineChartModel xbarChart = new DevLineChartModel(), rangeChart = new DevLineChartModel();
            DevBarChartModel histogram = new DevBarChartModel();
            ObservableCollection<StatisticalModel> statistics = new ObservableCollection<StatisticalModel>();
            // One call fills both sets of constant lines, both line charts, the histogram and the
            // statistics list.
            SPC.PostGraphData(new ReqGraphData { type = Defineds.XBarR, itm_cd = "TEST-XBAR", cont_cd = "CP-001" },
                              lines, rangeLines, xbarChart, rangeChart, histogram, statistics);

            Assert.Equal(new[] { "USL", "LSL", "UCL", "CL", "LCL" }, lines.Select(s => s.ConstantTitle));
            // Only the control lines (UCL, CL, LCL) get the changed line style; the spec limits
            // keep the plain one.
            Assert.Equal(new[] { false, false, true, true, true }, lines.Select(s => s.IsChangedLineStyle));
            // Near lets the sequence comparison accept tiny floating-point differences between
            // server and test arithmetic.
            Assert.Equal(new[] { 20, 5, ucl, xbarbar, lcl }, lines.Select(s => s.ConstantValue), new Near(1e-9));
            // Range chart lines: UCL = D4·R̄ = 4.564, CL = 2, LCL = D3·R̄ = 0.
            Assert.Equal(new[] { 2.282 * rbar, rbar, 0 }, rangeLines.Select(s => s.ConstantValue), new Near(1e-9));

            // G2 (11 < LCL 11.48) and G4 (16.25 > UCL 14.40) are out of control.
            Assert.Equal(new[] { "G1", "G2", "G3", "G4" }, xbarChart.Items.Select(s => s.Cols));
            // step numbers the points in order, and Cols carries each subgroup's lot.
            Assert.Equal(new[] { 1, 2, 3, 4 }, xbarChart.Items.Select(s => s.step));
            Assert.Equal(new[] { 11.5m, 11m, 13m, 16.25m }, xbarChart.Items.Select(s => s.Calc));
            Assert.Equal(new[] { false, true, false, true }, xbarChart.Items.Select(s => s.IsColor));
            Assert.Equal(new[] { 3m, 2m, 2m, 1m }, rangeChart.Items.Select(s => s.Calc));

            // The bins count all 16 individual measurements, not the four subgroup means. The
            // first bin's label matches the smallest measurement, 10.
            Assert.Equal(16m, histogram.Items.Sum(s => s.Value));
            Assert.Equal("10", histogram.Items[0].Argument);

            // Names are matched by prefix. U+033F puts a double overline on X and U+0304 a macron
            // on R, as the server names them.
            Assert.Equal(xbarbar, Value(statistics, "X\u033F"), 1e-4);
            Assert.Equal(rbar, Value(statistics, "R\u0304"), 1e-4);
            Assert.Equal(ucl, Value(statistics, "UCL"), 1e-4);
            Assert.Equal(cp, Value(statistics, "Cp"), 1e-4);
            Assert.Equal(cpk, Value(statistics, "Cpk"), 1e-4);
            Assert.Equal(20, Value(statistics, "USL"), 1e-4);

            // X-bar s: the s̄ line of the list and limits from A3 (1.628 for n = 4).
            double sbar = new[] { new[] { 10.0, 12, 11, 13 }, new[] { 11.0, 11, 12, 10 }, new[] { 12.0, 14, 13, 13 }, new[] { 16.0, 16, 17, 16 } }.Average(StdDev);
            lines.Clear();
            statistics.Clear();
            // Only lines and statistics are reused, after clearing. The other outputs are
            // throwaway collections, since this call only checks the s̄ and UCL values.
            SPC.PostGraphData(new ReqGraphData { type = Defineds.XBars, itm_cd = "TEST-XBAR", cont_cd = "CP-001" },
                              lines, new ObservableCollection<ChartConstantLineModel>(), new DevLineChartModel(), new DevLineChartModel(), new DevBarChartModel(), statistics);
            Assert.Equal(sbar, Value(statistics, "s\u0304"), 1e-4);
            Assert.Equal(xbarbar + 1.628 * sbar, lines.Single(s => s.ConstantTitle == "UCL").ConstantValue, 1e-4);
        }

        [Fact]
        public void Summary_StatisticsAndHistogram()
        {
            // Two values per subgroup, limits 4 and 0, so the spec width is 4.
            AddItem("TEST-SUM", 2, 4m, 0m);
            SaveSpcRows("TEST-SUM",
                        SpcRow(1, "S1", "2024-06-01 08:00:00", 1m, 3m),
                        SpcRow(2, "S2", "2024-06-02 08:00:00", 2m, 2m));

            ObservableCollection<StatisticalModel> statistics = new ObservableCollection<StatisticalModel>();
            DevBarChartModel histogram = new DevBarChartModel();
            SPC.PostSummaryData(new ReqSummary { itm_cd = "TEST-SUM", cont_cd = "CP-001" }, statistics, histogram);

            // Values 1, 3, 2, 2: mean 2, sample standard deviation sqrt(2/3); R̄ = 1, d2 = 1.128.
            Assert.Equal(2, Value(statistics, "X\u033F"), 1e-4);
            // Squared deviations from 2 are 1, 1, 0, 0: their sum is 2, and 2 / 3 under n − 1.
            Assert.Equal(Math.Sqrt(2.0 / 3), Value(statistics, "σ"), 1e-4);
            // Subgroups (1, 3) and (2, 2) give ranges 2 and 0. Sigma is 1 / 1.128 ≈ 0.887, so Cp ≈
            // 0.752.
            Assert.Equal(4 / (6 / 1.128), Value(statistics, "Cp"), 1e-4);
            // Pp uses the overall sample deviation instead: 4 / 4.899 ≈ 0.816.
            Assert.Equal(4 / (6 * Math.Sqrt(2.0 / 3)), Value(statistics, "Pp"), 1e-4);
            // The histogram has ten bins even with only four values; their counts add up to the
            // four values.
            Assert.Equal(10, histogram.Items.Count);
            Assert.Equal(4m, histogram.Items.Sum(s => s.Value));
        }
        #endregion

        #region KPI
        [Fact]
        public void KpiRawData_SaveLoadByType()
        {
            AddItem("TEST-KPI", 0, 0m, 0m);
            // Thirteen values fill X1..X13: target, quantity, ten defect counts and the last
            // column.
            SaveKpiRows(2, "TEST-KPI", KpiRow(1, "K-01", "2024-04-01 17:00:00", 1.5m, 600m, 1m, 0m, 2m, 0m, 0m, 0m, 0m, 0m, 0m, 1m, 0m));

            ObservableCollection<ColumnModel> columns = new ObservableCollection<ColumnModel>();
            ObservableCollection<RowModel> rows = new ObservableCollection<RowModel>();
            // The call returns the type it was asked for, 2 here and 1 below.
            Assert.Equal(2, SPC.KPI_PostRawDataLoad(2, "TEST-KPI", "CP-001", columns, rows));
            Assert.Equal(17, columns.Count);
            // Skipping the check and number columns, the server's headers follow. X1 and X2 are
            // shown as 목표 and 대상수량, not as X1 and X2.
            Assert.Equal(new[] { "LotNo", "검사일자", "목표", "대상수량" }, columns.Skip(2).Take(4).Select(s => s.Header));
            Assert.Equal("X13", columns[16].FieldName);
            RowModel row = rows.Single();
            // X2 holds the quantity 600 and X12 the tenth defect count, 1.
            Assert.Equal(new object[] { "K-01", "2024-04-01 17:00:00", 600m, 1m }, new object[] { row.LotNo, row.DateOfInspection, row["X2"], row["X12"] });

            // Rows are kept per type: none of type 1, and the grid keeps the KPI layout.
            columns.Clear();
            rows.Clear();
            Assert.Equal(1, SPC.KPI_PostRawDataLoad(1, "TEST-KPI", "CP-001", columns, rows));
            Assert.Empty(rows);
            // The last header is set even though no rows of type 1 exist.
            Assert.Equal("망대/망소", columns[16].Header);
        }

        [Fact]
        public void KpiGraph_MonthTableAndBars()
        {
            AddItem("TEST-KPIG", 0, 0m, 0m);
            // x: 목표 %, 대상수량, 10 defect counts, 망대/망소.
            SaveKpiRows(0, "TEST-KPIG",
                        KpiRow(1, "J-1", "2024-01-10 17:00:00", 2m, 500m, 1m, 2m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 1m, 0m),
                        KpiRow(2, "J-2", "2024-01-20 17:00:00", 4m, 300m, 3m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 1m),
                        KpiRow(3, "F-1", "2024-02-29 17:00:00", 2m, 200m, 1m, 1m, 1m, 1m, 0m, 0m, 0m, 0m, 0m, 0m, 0m),
                        KpiRow(4, "M-1", "2024-03-01 17:00:00", 2m, 100m, 9m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m));

            // The table the screen starts with (12 months) is replaced by the periods found.
            DataTable table = new DataTable();
            // The screen's starting table is built here with the month columns and a 목표 row, to
            // check that the call replaces it rather than appending to it.
            SPC.AddColumn(table, "구분");
            for (int i = 1; i < 13; i++)
                SPC.AddColumn(table, i + "월");
            SPC.AddRow(table, "목표");
            DevBarChartModel bars = new DevBarChartModel();
            // The stale bar checks that the call clears earlier bars.
            bars.Items.Add(new BarModel { Argument = "old", Value = 1m });

            // The row M-1 falls after the end of the range, so its nine defects appear nowhere in
            // the results.
            SPC.KPI_PostGetGraphData(0, "TEST-KPIG", "CP-001", "20240101", "20240229", 2, table, bars);

            // January: target (2+4)/2 = 3, defects 4+3 = 7 of 800 inspected, result 7/800 = 0.875%
            // -> 0.88, achievement 0.88/3 = 29.33%. February: target 2, 4 of 200 = 2%, 100%.
            Assert.Equal(new[] { "구분", "2024-01", "2024-02" }, table.Columns.Cast<DataColumn>().Select(s => s.ColumnName));
            // Every cell is a string; whole numbers are written without decimals.
            Assert.Equal(new[] { "목표", "3", "2" }, table.Rows[0].ItemArray);
            // 0.875 is rounded to two places before the achievement rate is worked out from it.
            Assert.Equal(new[] { "실적", "0.88", "2" }, table.Rows[1].ItemArray);
            Assert.Equal(new[] { "부적합 건수", "7", "4" }, table.Rows[2].ItemArray);
            Assert.Equal(new[] { "부적합 검사 건수", "800", "200" }, table.Rows[3].ItemArray);
            Assert.Equal(new[] { "달성률", "29.33", "100" }, table.Rows[4].ItemArray);
            Assert.Equal(new[] { "2024-01", "2024-02" }, bars.Items.Select(s => s.Argument));
            // The bars carry the same rounded result per period as the 실적 row.
            Assert.Equal(new[] { 0.88m, 2m }, bars.Items.Select(s => s.Value));
        }
        #endregion

        #region Abnormality
        [Fact]
        public void Abnormality_AllOrByItemAndManagement()
        {
            ObservableCollection<AbnormalityModel> list = new ObservableCollection<AbnormalityModel>();
            // Empty item and management codes return every seeded report, in the order asserted.
            SPC.PostAbnormalityData("", "", list);
            Assert.Equal(new[] { "SHAFT-OD", "SHAFT-LEN", "BUSH-ID", "PLATE-THK" }, list.Select(s => s.itm_nm));

            list.Clear();
            SPC.PostAbnormalityData("BUSH-ID", "CP-001", list);
            AbnormalityModel report = list.Single();
            Assert.Equal(new object[] { "CP-001", "2024-02-20", "2024-02-21", "규격 이탈", 4, 64, "CAR-2402-001", "완료" },
                         new object[] { report.cont_seq, report.chk_date, report.res_date, report.res_type, report.s_lvl, report.rpn, report.car_no, report.stat });

            list.Clear();
            // The same item under another management code matches nothing, so both filters apply
            // together.
            SPC.PostAbnormalityData("BUSH-ID", "CP-002", list);
            Assert.Empty(list);
        }
        #endregion

        #region Address and login
        [Fact]
        public void HostUrlWithoutTrailingSlash_Works()
        {
            // Without the trailing slash, the request must still reach the right path. The
            // constructor restores the full URL for the next test.
            SPC.HOST_URL = _Server.HostUrl.TrimEnd('/');
            Assert.Equal(1, SPC.GetCodeData(0, "FAC").seq);
        }

        [Fact]
        public void HttpsRequests_ShareOneCertificateCheck()
        {
            // The server listens on plain http, so the replies to these https requests are not
            // checked. Only the certificate callback they install is checked.
            string url = _Server.HostUrl.Replace("http://", "https://") + "api/code/list";
            RestService.Message(url, "GET");
            RestService.Message(url, "GET");

            // The callback is process-wide. A second registration would show up as a second entry
            // in the invocation list.
            Assert.Single(ServicePointManager.ServerCertificateValidationCallback.GetInvocationList());
        }

        [Fact]
        public void NotLoggedIn_FailsQuietly()
        {
            // The finally block restores the login even when an assertion fails, since the login
            // is shared by every test in the collection.
            try
            {
                // A seq of -1 and an empty id put SPC in the logged-out state.
                SPC.SetLogin(-1, "");

                ObservableCollection<ItemModel> items = new ObservableCollection<ItemModel>();
                SPC.GetItemList(0, 0, 0, items);
                ObservableCollection<RowModel> rows = new ObservableCollection<RowModel> { SpcRow(1, "L-1", "2024-01-01 00:00:00", 1m) };

                // Each call fails without throwing: the list stays empty, the limit is null, the
                // save returns false and the row is marked NG.
                Assert.Empty(items);
                Assert.Null(SPC.PostLimit("SHAFT-OD", "CP-002"));
                Assert.False(SPC.PostRawDataSave("SHAFT-OD", "CP-002", SpcColumns(), rows));
                Assert.Equal("NG", rows[0].Result);
            }
            finally
            {
                _Server.Login();
            }
        }
        #endregion

        #region Computation helpers
        /// <summary>
        /// Takes the first statistic whose name starts with the prefix. Ordinal comparison keeps
        /// the combining marks exact, and First throws when nothing matches.
        /// </summary>
        static double Value(ObservableCollection<StatisticalModel> statistics, string namePrefix)
        {
            return (double)statistics.First(s => s.Name.StartsWith(namePrefix, StringComparison.Ordinal)).Value;
        }

        /// <summary>
        /// Sample standard deviation, dividing by n − 1. A single value gives 0 / 0, which is NaN.
        /// </summary>
        static double StdDev(double[] values)
        {
            double mean = values.Average();
            return Math.Sqrt(values.Sum(v => (v - mean) * (v - mean)) / (values.Length - 1));
        }

        /// <summary>
        /// Treats two doubles as equal when they differ by at most the tolerance; used by
        /// Assert.Equal on sequences.
        /// </summary>
        class Near : System.Collections.Generic.IEqualityComparer<double>
        {
            readonly double _Tolerance;
            public Near(double tolerance) { _Tolerance = tolerance; }
            public bool Equals(double x, double y) => Math.Abs(x - y) <= _Tolerance;
            /// <summary>
            /// Returns 0 for every value, so two values within the tolerance never get different
            /// hashes.
            /// </summary>
            public int GetHashCode(double obj) => 0;
        }
        #endregion
    }
}
