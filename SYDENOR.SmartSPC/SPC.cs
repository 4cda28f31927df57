using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using SYDENOR.SmartSPC.Common;
using SYDENOR.SmartSPC.Models;
using SYDENOR.SmarrtSPC.Json;
using SYDENOR.SmarrtSPC.Rest;

[assembly: InternalsVisibleTo("SYDENOR.SmartSPC.Tests")]

namespace SYDENOR.SmartSPC
{
    /// <summary>
    /// Client of the SPC server. Every call posts JSON to HOST_URL + path through RestService and
    /// reads the JSON reply. A failure (no reply, non-2xx status, unreadable reply) is written to
    /// the console, and the call returns false, null or adds nothing, as RestService does; only a
    /// refused login is also told to the user.
    /// </summary>
    public static class SPC
    {
        #region Fields
        /// <summary>
        /// Base address of the server, e.g. "http://127.0.0.1:9750/"; a missing trailing slash is
        /// added when a request is built.
        /// </summary>
        public static string HOST_URL = Defineds.HOST_URL;

        /// <summary>
        /// Column names of the fixed (non-measurement) columns of the raw data grids.
        /// </summary>
        private static readonly string[] FixedColumns = { "IsSelected", "No", "Result", "LotNo", "DateOfInspection" };

        /// <summary>
        /// Headers of the KPI measurement columns X1..X13, as the KPI input screen shows them.
        /// </summary>
        private static readonly string[] KPIHeaders = { "목표", "대상수량", "체결 오류", "장착 오류", "작동 오류", "SPEC OUT", "부품 불량", "케이블 단선",
                                                        "INJECTION ERROR", "외관손상/파손", "포장불량", "기타", "망대/망소" };

        /// <summary>
        /// Row labels of the KPI table, in the order of the KpiResult arrays filled into them.
        /// </summary>
        private static readonly string[] KPIRowLabels = { "목표", "실적", "부적합 건수", "부적합 검사 건수", "달성률" };
        #endregion

        #region Request
        /// <summary>
        /// HOST_URL + path, with exactly one slash between them; empty when HOST_URL is blank, which
        /// RestService treats as a failed request.
        /// </summary>
        private static string GetUrl(string path)
        {
            if (string.IsNullOrWhiteSpace(HOST_URL))
                return string.Empty;

            string host = HOST_URL.Trim();
            if (!host.EndsWith("/"))
                host += "/";
            return host + path;
        }

        /// <summary>
        /// Posts body as JSON to path and reads the reply as T; null on any failure.
        /// </summary>
        private static T Post<T>(string path, object body) where T : class
        {
            string url = GetUrl(path);
            string reply = RestService.PostMessage(url, JsonService.Serialize(body));
            if (string.IsNullOrEmpty(reply))
            {
                Console.WriteLine("[{0}] 서버응답 없음 : {1}", DateTime.Now, url);
                return null;
            }

            try
            {
                T result = JsonService.Deserialize<T>(reply);
                if (result == null)
                    Console.WriteLine("[{0}] 서버응답 없음 : {1}", DateTime.Now, url);
                return result;
            }
            catch (Exception ex)
            {
                Console.WriteLine("[{0}] 서버응답 오류 : {1} : {2}", DateTime.Now, url, ex.Message);
                return null;
            }
        }

        private static bool IsOk(Result result)
        {
            return result != null && result.Status == "OK";
        }
        #endregion

        #region Login
        /// <summary>
        /// Logs in with login.ID and login.Password; on success fills UserName, LogoName and
        /// VND_SVC_SEQ, which the caller then passes to SetLogin; a refused login shows a message.
        /// </summary>
        public static bool PostLogin(LoginContent login)
        {
            LoginData reply = Post<LoginData>("api/login", new LoginData { id = login.ID, pw = login.Password });
            if (reply == null)
            {
                MessageBox.Show("로그인에 실패하였습니다.\nID, 비밀번호와 서버 주소를 확인하세요.");
                return false;
            }

            login.UserName = reply.user_nm;
            login.LogoName = reply.logo_nm;
            login.VND_SVC_SEQ = reply.vnd_svc_seq;
            return true;
        }

        /// <summary>
        /// Sets the Auth_Key / Auth_Id headers sent with every later request.
        /// </summary>
        public static void SetLogin(int seq, string id)
        {
            RestService.vnd_seq = seq;
            RestService.user_id = id;
        }
        #endregion

        #region Codes
        /// <summary>
        /// The code of that level and code text; a CodeData with seq 0 when there is none.
        /// </summary>
        public static CodeData GetCodeData(int level, string code)
        {
            return Post<CodeData>("api/code", new CodeData { seq = level, code = code }) ?? new CodeData();
        }

        /// <summary>
        /// Appends the child codes of parentSeq to list as CodeModel(code, name, seq).
        /// </summary>
        public static void GetCodeDataList(int parentSeq, ObservableCollection<CodeModel> list)
        {
            CodeData[] codes = Post<CodeData[]>("api/code/list", new CodeData { seq = parentSeq });
            if (codes == null)
                return;

            foreach (CodeData code in codes)
                list.Add(new CodeModel(code.code, code.name, code.seq));
        }
        #endregion

        #region Items
        /// <summary>
        /// Appends the items of that factory / line / process (seq 0 = that level not filtered).
        /// </summary>
        public static void GetItemList(int factory, int line, int process, ObservableCollection<ItemModel> list)
        {
            ItemData[] items = Post<ItemData[]>("api/item/list", new ItemDataAppend { fac_seq = factory, ln_seq = line, mp_seq = process });
            if (items == null)
                return;

            foreach (ItemData item in items)
            {
                list.Add(new ItemModel
                {
                    ProductName = item.itm_nm,
                    Management = item.cont_cd,
                    Factory = item.l1,
                    Line = item.l2,
                    Process = item.l3,
                    ModelCode = item.mdl_cd,
                    ProductCode = item.prd_cd,
                    LotUnit = item.lot_ut
                });
            }
        }

        /// <summary>
        /// Fills detail with the item (product, management); false, with detail untouched, when
        /// there is no such item.
        /// </summary>
        public static bool PostItemDetail(string product, string management, ItemDetailModel detail)
        {
            ItemDataDetail data = Post<ItemDataDetail>("api/item/detail", new ReqItemList { itm_cd = product, cont_cd = management });
            if (data == null)
                return false;

            detail.itm_nm = data.itm_nm;
            detail.mdl_cd = data.mdl_cd;
            detail.prd_cd = data.prd_cd;
            detail.cust_nm = data.cust_nm;
            detail.probe_unit = data.probe_unit;
            detail.lot_ut = data.lot_ut;
            detail.row_cnt = data.row_cnt;
            detail.etc = data.etc;
            detail.etc1 = data.etc1;
            detail.etc2 = data.etc2;
            detail.usl = data.usl;
            detail.lsl = data.lsl;
            detail.ucl = data.ucl;
            detail.lcl = data.lcl;
            detail.cl = data.cl;
            detail.cont_nm = data.cont_nm;
            detail.anmy_nm = data.anmy_nm;
            detail.fac_nm = data.fac_nm;
            detail.ln_nm = data.ln_nm;
            detail.mp_nm = data.mp_nm;
            detail.partner = data.partner;
            detail.eq_nm = data.eq_nm;
            return true;
        }

        /// <summary>
        /// Deletes the item (product, management) with its raw and KPI rows.
        /// </summary>
        public static bool ItemDataDelete(string product, string management)
        {
            return IsOk(Post<Result>("api/item/delete", new ReqItemList { itm_cd = product, cont_cd = management }));
        }

        /// <summary>
        /// Adds an item; false when the server refuses it (no name, unknown management code).
        /// </summary>
        public static bool PostItemDataAppend(ItemDataAppend item)
        {
            return IsOk(Post<Result>("api/item/append", item));
        }

        /// <summary>
        /// Options of the filter lists for the choices in value; null on failure.
        /// </summary>
        public static FilterValueList PostFilterValue(FilterValue value)
        {
            return Post<FilterValueList>("api/filter", value);
        }

        /// <summary>
        /// Stored limits of the item (product, management); null on failure.
        /// </summary>
        public static GetLimit PostLimit(string product, string management)
        {
            return Post<GetLimit>("api/limit", new ReqLimit { itm_cd = product, cont_cd = management });
        }
        #endregion

        #region SPC raw data
        /// <summary>
        /// Loads the stored rows of the item into the grid: columns 선택, 번호, 결과, LotNo, 검사일자
        /// and X1..Xn (n = the widest row), and one row per stored row in time order.
        /// </summary>
        public static void PostRawDataLoad(string product, string management, ObservableCollection<ColumnModel> columns, ObservableCollection<RowModel> rows)
        {
            Row[] data = Post<Row[]>("api/raw/load", new RowInfo { itm_cd = product, cont_cd = management }) ?? new Row[0];

            columns.Add(new ColumnModel("IsSelected", "선택", ColumnType.Check, 1));
            columns.Add(new ColumnModel("No", "번호", ColumnType.Int32, 2));
            columns.Add(new ColumnModel("Result", "결과", ColumnType.Default, 3));
            columns.Add(new ColumnModel("LotNo", "LotNo", ColumnType.Default, 4));
            columns.Add(new ColumnModel("DateOfInspection", "검사일자", ColumnType.Default, 5));

            int count = 0;
            foreach (Row row in data)
                count = Math.Max(count, Math.Max(row.col_cnt, row.x == null ? 0 : row.x.Length));

            for (int i = 1; i <= count; i++)
            {
                string name = string.Format("X{0}", i);
                columns.Add(new ColumnModel(name, name, ColumnType.Decimal, 5 + i));
            }

            for (int i = 0; i < data.Length; i++)
            {
                List<object> items = new List<object> { false, i + 1, "", data[i].lot, data[i].dtime };
                AddValues(items, data[i].x);
                rows.Add(new RowModel(Defineds.SPC, items.ToArray(), false));
            }
        }

        /// <summary>
        /// Saves the rows that have a LotNo (upsert by lot and time) and marks each one's Result
        /// "OK" when stored, "NG" when not. True when the server stored every row sent.
        /// </summary>
        public static bool PostRawDataSave(string product, string management, ObservableCollection<ColumnModel> columns, ObservableCollection<RowModel> rows)
        {
            return PostSaveRows("api/raw/save", columns, rows, (columnSize, saveRows) => new RawData
            {
                info = new RawDataInfo { itm_cd = product, cont_cd = management, col_size = columnSize },
                rows = saveRows.Select(s => new RawDataRow { time = s.DateOfInspection, lot = s.LotNo, values = GetValues(s, columnSize) }).ToArray()
            });
        }

        /// <summary>
        /// Deletes the rows of raw (by lot and time); true when every row existed and was deleted.
        /// </summary>
        public static bool PostRawDataDelete(RawData raw)
        {
            RawDataResult result = Post<RawDataResult>("api/raw/delete", raw);
            return result != null && result.IsOk;
        }
        #endregion

        #region KPI raw data
        /// <summary>
        /// Loads the stored KPI rows of that type into the grid: columns 선택, 번호, LotNo, 검사일자
        /// and X1..Xn headed by the KPI item names (n = the widest row, the 13 KPI items when there
        /// is no row). Returns the type of the rows loaded, kpiType when there is none.
        /// </summary>
        public static int KPI_PostRawDataLoad(int kpiType, string product, string management, ObservableCollection<ColumnModel> columns, ObservableCollection<RowModel> rows)
        {
            KpiRow[] data = Post<KpiRow[]>("api/kpi/load", new KpiRowInfo { itm_cd = product, cont_cd = management, kpi_type = kpiType }) ?? new KpiRow[0];

            columns.Add(new ColumnModel("IsSelected", "선택", ColumnType.Check, 1));
            columns.Add(new ColumnModel("No", "번호", ColumnType.Int32, 2));
            columns.Add(new ColumnModel("LotNo", "LotNo", ColumnType.Default, 3));
            columns.Add(new ColumnModel("DateOfInspection", "검사일자", ColumnType.Default, 4));

            int count = 0;
            foreach (KpiRow row in data)
                count = Math.Max(count, row.x == null ? 0 : row.x.Length);
            if (data.Length == 0)
                count = KPIHeaders.Length;

            for (int i = 1; i <= count; i++)
            {
                string name = string.Format("X{0}", i);
                columns.Add(new ColumnModel(name, i <= KPIHeaders.Length ? KPIHeaders[i - 1] : name, ColumnType.Decimal, 4 + i));
            }

            for (int i = 0; i < data.Length; i++)
            {
                List<object> items = new List<object> { false, i + 1, data[i].lot, data[i].dtime };
                AddValues(items, data[i].x);
                rows.Add(new RowModel(Defineds.KPI, items.ToArray(), false));
            }

            return data.Length > 0 ? data[0].kpi_type : kpiType;
        }

        /// <summary>
        /// Saves the KPI rows that have a LotNo under that type (upsert by lot and time) and marks
        /// each one's Result as PostRawDataSave does. True when every row sent was stored.
        /// </summary>
        public static bool KPI_PostRawDataSave(int kpiType, string product, string management, ObservableCollection<ColumnModel> columns, ObservableCollection<RowModel> rows)
        {
            return PostSaveRows("api/kpi/save", columns, rows, (columnSize, saveRows) => new KPIRows
            {
                info = new KPIInfo { itm_cd = product, cont_cd = management, col_size = columnSize, kpi_type = kpiType },
                rows = saveRows.Select(s => new KPIVal { time = s.DateOfInspection, lot = s.LotNo, values = GetValues(s, columnSize) }).ToArray()
            });
        }
        #endregion

        #region Raw data helpers
        private static void AddValues(List<object> items, decimal[] values)
        {
            if (values == null)
                return;
            foreach (decimal value in values)
                items.Add(value);
        }

        /// <summary>
        /// Number of measurement columns: every column that is not one of the fixed ones (an Excel
        /// import names them by the sheet's headers).
        /// </summary>
        private static int GetValueColumnCount(ObservableCollection<ColumnModel> columns)
        {
            return columns.Count(c => !FixedColumns.Contains(c.FieldName));
        }

        /// <summary>
        /// Posts the rows that have a LotNo, in the body built from the number of measurement
        /// columns and those rows, and marks each one's Result from the reply.
        /// </summary>
        private static bool PostSaveRows(string path, ObservableCollection<ColumnModel> columns, ObservableCollection<RowModel> rows, Func<int, List<RowModel>, object> getBody)
        {
            List<RowModel> saveRows = rows.Where(w => !string.IsNullOrWhiteSpace(w.LotNo)).ToList();
            if (saveRows.Count == 0)
            {
                Console.WriteLine("[{0}] 저장할 데이터가 없습니다.", DateTime.Now);
                return false;
            }

            RawDataResult result = Post<RawDataResult>(path, getBody(GetValueColumnCount(columns), saveRows));
            SetResults(saveRows, result);
            return result != null && result.IsOk;
        }

        /// <summary>
        /// The first columnSize values of the row up to its last filled one; an empty cell before
        /// that is sent as 0 (as the Excel import reads blank cells), trailing empty cells are
        /// not sent, so they do not count as measurements.
        /// </summary>
        private static decimal[] GetValues(RowModel row, int columnSize)
        {
            int count = Math.Min(columnSize, row.Values.Count);
            while (count > 0 && row.Values[count - 1] == null)
                count--;

            decimal[] values = new decimal[count];
            for (int i = 0; i < count; i++)
                values[i] = row.Values[i] ?? 0;
            return values;
        }

        /// <summary>
        /// Marks each row "OK" when the server stored it, "NG" otherwise (also when there was no
        /// reply).
        /// </summary>
        private static void SetResults(List<RowModel> rows, RawDataResult result)
        {
            for (int i = 0; i < rows.Count; i++)
            {
                bool isStored = result != null && result.result != null && i < result.result.Length && result.result[i];
                rows[i].Result = isStored ? "OK" : "NG";
            }
        }
        #endregion

        #region Statistics
        /// <summary>
        /// X-bar R (type "1") or X-bar s (type "2") chart of the filter's item: limit lines, the
        /// X-bar and R/s points, the histogram and the statistics list.
        /// </summary>
        public static void PostGraphData(FilterModel filter, ObservableCollection<ChartConstantLineModel> constantLines, ObservableCollection<ChartConstantLineModel> constantLinesResult,
                                         DevLineChartModel line1, DevLineChartModel line2, DevBarChartModel bars, ObservableCollection<StatisticalModel> statistics, string type)
        {
            ReqGraphData request = new ReqGraphData
            {
                type = type,
                itm_cd = filter.SelectedProduct?.CodeName,
                cont_cd = filter.SelectedManagement?.CodeName,
                lsl = filter.LSL ?? 0,
                usl = filter.USL ?? 0,
                lcl = filter.LCL ?? 0,
                cl = filter.CL ?? 0,
                ucl = filter.UCL ?? 0,
                row_cnt = filter.SampleCount > 0 ? filter.SampleCount.ToString() : ""
            };

            PostGraphData(request, constantLines, constantLinesResult, line1, line2, bars, statistics);
        }

        /// <summary>
        /// The part of PostGraphData after the request is built from the filter.
        /// </summary>
        internal static void PostGraphData(ReqGraphData request, ObservableCollection<ChartConstantLineModel> constantLines, ObservableCollection<ChartConstantLineModel> constantLinesResult,
                                           DevLineChartModel line1, DevLineChartModel line2, DevBarChartModel bars, ObservableCollection<StatisticalModel> statistics)
        {
            GraphData data = Post<GraphData>("api/graph", request);
            if (data == null)
                return;

            // GraphData has no center line of its own: it is the requested one, else X-double-bar.
            decimal cl = request.cl != 0 ? request.cl : data.bar;
            constantLines.Add(new ChartConstantLineModel { ConstantValue = (double)data.usl, ConstantTitle = "USL", IsChangedLineStyle = false });
            constantLines.Add(new ChartConstantLineModel { ConstantValue = (double)data.lsl, ConstantTitle = "LSL", IsChangedLineStyle = false });
            constantLines.Add(new ChartConstantLineModel { ConstantValue = (double)data.ucl, ConstantTitle = "UCL", IsChangedLineStyle = true });
            constantLines.Add(new ChartConstantLineModel { ConstantValue = (double)cl, ConstantTitle = "CL", IsChangedLineStyle = true });
            constantLines.Add(new ChartConstantLineModel { ConstantValue = (double)data.lcl, ConstantTitle = "LCL", IsChangedLineStyle = true });

            constantLinesResult.Add(new ChartConstantLineModel { ConstantValue = (double)data.r_ucl, ConstantTitle = "UCL", IsChangedLineStyle = true });
            constantLinesResult.Add(new ChartConstantLineModel { ConstantValue = (double)data.r_bar, ConstantTitle = "CL", IsChangedLineStyle = true });
            constantLinesResult.Add(new ChartConstantLineModel { ConstantValue = (double)data.r_lcl, ConstantTitle = "LCL", IsChangedLineStyle = true });

            AddLinePoints(line1, data.cals, data.cols, data.conditions);
            AddLinePoints(line2, data.r_cals, data.cols, data.conditions);
            AddBars(bars, data.h_steps, data.h_cals);

            bool isRange = request.type != Defineds.XBars;
            statistics.Add(new StatisticalModel("X\u033F (총평균)", Round(data.bar)));
            statistics.Add(new StatisticalModel(isRange ? "R\u0304 (범위 평균)" : "s\u0304 (표준편차 평균)", Round(data.r_bar)));
            statistics.Add(new StatisticalModel("UCL (관리상한)", Round(data.ucl)));
            statistics.Add(new StatisticalModel("CL (중심선)", Round(cl)));
            statistics.Add(new StatisticalModel("LCL (관리하한)", Round(data.lcl)));
            AddCapability(statistics, data.sample, data.cp, data.cpk, data.cpu, data.cpl, data.pp, data.ppk, data.ppu, data.ppl, data.usl, data.lsl);
        }

        /// <summary>
        /// Summary of the filter's item: the statistics list and the histogram.
        /// </summary>
        public static void PostSummaryData(FilterModel filter, ObservableCollection<StatisticalModel> statistics, DevBarChartModel bars)
        {
            ReqSummary request = new ReqSummary
            {
                itm_cd = filter.SelectedProduct?.CodeName,
                cont_cd = filter.SelectedManagement?.CodeName,
                lsl = filter.LSL ?? 0,
                usl = filter.USL ?? 0,
                lcl = filter.LCL ?? 0,
                cl = filter.CL ?? 0,
                ucl = filter.UCL ?? 0,
                row_cnt = filter.SampleCount > 0 ? filter.SampleCount.ToString() : ""
            };

            PostSummaryData(request, statistics, bars);
        }

        /// <summary>
        /// The part of PostSummaryData after the request is built from the filter.
        /// </summary>
        internal static void PostSummaryData(ReqSummary request, ObservableCollection<StatisticalModel> statistics, DevBarChartModel bars)
        {
            GraphSummaryData data = Post<GraphSummaryData>("api/summary", request);
            if (data == null)
                return;

            statistics.Add(new StatisticalModel("X\u033F (총평균)", Round(data.bar)));
            statistics.Add(new StatisticalModel("UCL (관리상한)", Round(data.ucl)));
            statistics.Add(new StatisticalModel("LCL (관리하한)", Round(data.lcl)));
            AddCapability(statistics, data.sample, data.cp, data.cpk, data.cpu, data.cpl, data.pp, data.ppk, data.ppu, data.ppl, data.usl, data.lsl);
            AddBars(bars, data.h_steps, data.h_cals);
        }

        private static void AddCapability(ObservableCollection<StatisticalModel> statistics, decimal sample, decimal cp, decimal cpk, decimal cpu, decimal cpl,
                                          decimal pp, decimal ppk, decimal ppu, decimal ppl, decimal usl, decimal lsl)
        {
            statistics.Add(new StatisticalModel("σ (표준편차)", Round(sample)));
            statistics.Add(new StatisticalModel("Cp", Round(cp)));
            statistics.Add(new StatisticalModel("Cpk", Round(cpk)));
            statistics.Add(new StatisticalModel("Cpu", Round(cpu)));
            statistics.Add(new StatisticalModel("Cpl", Round(cpl)));
            statistics.Add(new StatisticalModel("Pp", Round(pp)));
            statistics.Add(new StatisticalModel("Ppk", Round(ppk)));
            statistics.Add(new StatisticalModel("Ppu", Round(ppu)));
            statistics.Add(new StatisticalModel("Ppl", Round(ppl)));
            statistics.Add(new StatisticalModel("USL (규격상한)", Round(usl)));
            statistics.Add(new StatisticalModel("LSL (규격하한)", Round(lsl)));
        }

        /// <summary>
        /// One point per value: step and label are the 1-based point number, Cols the lot, IsColor
        /// the out-of-control flag of that subgroup.
        /// </summary>
        private static void AddLinePoints(DevLineChartModel line, decimal[] values, string[] lots, bool[] conditions)
        {
            if (values == null)
                return;

            for (int i = 0; i < values.Length; i++)
            {
                line.Items.Add(new LineModel
                {
                    LabelI_ID = (i + 1).ToString(),
                    Calc = values[i],
                    Cols = lots != null && i < lots.Length ? lots[i] : "",
                    step = i + 1,
                    IsColor = conditions != null && i < conditions.Length && conditions[i]
                });
            }
        }

        private static void AddBars(DevBarChartModel bars, string[] arguments, decimal[] values)
        {
            if (arguments == null || values == null)
                return;

            for (int i = 0; i < Math.Min(arguments.Length, values.Length); i++)
                bars.Items.Add(new BarModel { Argument = arguments[i], Value = values[i] });
        }

        /// <summary>
        /// Statistics are shown to 4 decimal places.
        /// </summary>
        private static decimal Round(decimal value)
        {
            return Math.Round(value, 4, MidpointRounding.AwayFromZero);
        }
        #endregion

        #region KPI statistics
        /// <summary>
        /// KPI figures of the item and type from start to end ("yyyyMMdd") by day (calcType 0), week
        /// (1) or month (2). table gets a fresh layout: 구분 plus one column per period, rows 목표,
        /// 실적, 부적합 건수, 부적합 검사 건수, 달성률; bars get (period, 실적).
        /// </summary>
        public static void KPI_PostGetGraphData(int kpiType, string product, string management, string start, string end, int calcType, DataTable table, DevBarChartModel bars)
        {
            KpiResult result = Post<KpiResult>("api/kpi/graph", new KpiSearch
            {
                itm_cd = product,
                cont_cd = management,
                kpi_type = kpiType,
                calc_type = calcType,
                start_date = start,
                end_date = end
            });

            string[] titles = result?.title ?? new string[0];
            decimal[][] figures = result == null ? new decimal[5][]
                                                 : new[] { result.target, result.result, result.count_fail, result.count_totalfail, result.ratio };

            table.Rows.Clear();
            table.Columns.Clear();
            bars.DataClear();

            AddColumn(table, "구분");
            foreach (string title in titles)
                AddColumn(table, title);

            for (int r = 0; r < KPIRowLabels.Length; r++)
            {
                AddRow(table, KPIRowLabels[r]);
                for (int i = 0; i < titles.Length; i++)
                {
                    if (figures[r] != null && i < figures[r].Length)
                        table.Rows[r][i + 1] = figures[r][i].ToString("0.##");
                }
            }

            for (int i = 0; i < titles.Length; i++)
            {
                decimal value = figures[1] != null && i < figures[1].Length ? figures[1][i] : 0;
                bars.Items.Add(new BarModel { Argument = titles[i], Value = value });
            }
        }

        /// <summary>
        /// Adds a text column.
        /// </summary>
        public static void AddColumn(DataTable table, string name)
        {
            table.Columns.Add(new DataColumn(name, typeof(string)));
        }

        /// <summary>
        /// Adds a row whose first cell is label.
        /// </summary>
        public static void AddRow(DataTable table, string label)
        {
            DataRow row = table.NewRow();
            row[0] = label;
            table.Rows.Add(row);
        }
        #endregion

        #region Abnormality
        /// <summary>
        /// Appends the abnormality reports of the item and management code (empty = all).
        /// </summary>
        public static void PostAbnormalityData(string product, string management, ObservableCollection<AbnormalityModel> list)
        {
            ReportItem[] items = Post<ReportItem[]>("api/report", new ReqReportData { itm_nm = product, cont_seq = management });
            if (items == null)
                return;

            foreach (ReportItem item in items)
                list.Add(new AbnormalityModel(item));
        }
        #endregion
    }
}
