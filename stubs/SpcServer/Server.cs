// Stand-in for the SPC server (the real one can't be had): HTTP routes over the in-memory store.
// Every route is a POST with a JSON body; all but api/login need the headers Auth_Key (vnd_svc_seq) and
// Auth_Id (id) of a user who logged in through api/login.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using SYDENOR.SmartSPC.Models;

namespace SpcServer
{
    public class Server
    {
        #region Fields

        class HttpError : Exception
        {
            public readonly int Status;
            public HttpError(int status, string message) : base(message) { Status = status; }
        }

        /// <summary>Same shape as the client's Result.</summary>
        class Result
        {
            public string Status;
            public string Message;
        }

        readonly HttpListener _Listener = new HttpListener();
        readonly Store _Store;
        readonly HashSet<string> _LoggedIn = new HashSet<string>();
        readonly Dictionary<string, Func<string, object>> _Routes;
        readonly object _Lock = new object();

        public string Prefix { get; }

        #endregion

        public Server(string prefix, string seedPath)
        {
            Prefix = prefix.EndsWith("/") ? prefix : prefix + "/";
            _Store = Store.Load(seedPath);
            _Listener.Prefixes.Add(Prefix);
            _Routes = new Dictionary<string, Func<string, object>>(StringComparer.OrdinalIgnoreCase)
            {
                ["api/login"] = b => Login(Body<LoginData>(b)),
                ["api/code"] = b => GetCode(Body<CodeData>(b)),
                ["api/code/list"] = b => CodeList(Body<CodeData>(b)),
                ["api/item/list"] = b => ItemList(Body<ItemDataAppend>(b)),
                ["api/item/detail"] = b => ItemDetail(Body<ReqItemList>(b)),
                ["api/item/append"] = b => ItemAppend(Body<ItemDataAppend>(b)),
                ["api/item/delete"] = b => ItemDelete(Body<ReqItemList>(b)),
                ["api/filter"] = b => Filter(Body<FilterValue>(b)),
                ["api/limit"] = b => Limit(Body<ReqLimit>(b)),
                ["api/raw/load"] = b => RawLoad(Body<RowInfo>(b)),
                ["api/raw/save"] = b => RawSave(Body<RawData>(b)),
                ["api/raw/delete"] = b => RawDelete(Body<RawData>(b)),
                ["api/kpi/load"] = b => KpiLoad(Body<KpiRowInfo>(b)),
                ["api/kpi/save"] = b => KpiSave(Body<KPIRows>(b)),
                ["api/graph"] = b => Graph(Body<ReqGraphData>(b)),
                ["api/summary"] = b => Summary(Body<ReqSummary>(b)),
                ["api/kpi/graph"] = b => KpiGraph(Body<KpiSearch>(b)),
                ["api/report"] = b => Report(Body<ReqReportData>(b)),
            };
        }

        #region Listener

        public void Start()
        {
            _Listener.Start();
            new Thread(Loop) { IsBackground = true, Name = "SpcServer" }.Start();
        }

        public void Stop()
        {
            try { _Listener.Stop(); _Listener.Close(); } catch (ObjectDisposedException) { }
        }

        void Loop()
        {
            while (_Listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _Listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        void Handle(HttpListenerContext context)
        {
            int status = 200;
            object reply;
            try
            {
                var basePath = new Uri(Prefix).AbsolutePath;
                var path = context.Request.Url.AbsolutePath;
                var route = (path.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) ? path.Substring(basePath.Length) : path).Trim('/');
                if (!_Routes.TryGetValue(route, out var handler)) { throw new HttpError(404, "unknown path: " + route); }
                if (context.Request.HttpMethod != "POST") { throw new HttpError(405, "POST only"); }
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) { body = reader.ReadToEnd(); }
                lock (_Lock)
                {
                    if (!route.Equals("api/login", StringComparison.OrdinalIgnoreCase)) { Authorize(context.Request.Headers["Auth_Key"], context.Request.Headers["Auth_Id"]); }
                    reply = handler(body);
                }
            }
            catch (HttpError e) { status = e.Status; reply = new Result { Status = "NG", Message = e.Message }; }
            catch (JsonException e) { status = 400; reply = new Result { Status = "NG", Message = e.Message }; }
            catch (Exception e) { status = 500; reply = new Result { Status = "NG", Message = e.Message }; }
            try
            {
                var bytes = new UTF8Encoding(false).GetBytes(JsonConvert.SerializeObject(reply));
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception) { }
        }

        void Authorize(string key, string id)
        {
            var user = id == null || !_LoggedIn.Contains(id) ? null : _Store.users.FirstOrDefault(u => u.id == id);
            if (user == null || key != user.vnd_svc_seq.ToString()) { throw new HttpError(401, "not logged in"); }
        }

        static T Body<T>(string body) where T : class => JsonConvert.DeserializeObject<T>(body) ?? throw new HttpError(400, "empty body");

        static Result Ok() => new Result { Status = "OK", Message = "" };

        #endregion

        #region Login, codes, items

        LoginData Login(LoginData r)
        {
            var user = _Store.users.FirstOrDefault(u => u.id == r.id && u.pw == r.pw) ?? throw new HttpError(401, "wrong id or password");
            _LoggedIn.Add(user.id);
            return new LoginData { id = user.id, user_nm = user.user_nm, logo_nm = user.logo_nm, vnd_svc_seq = user.vnd_svc_seq };
        }

        CodeData GetCode(CodeData r)
        {
            var c = _Store.codes.FirstOrDefault(x => x.level == r.seq && x.code == r.code) ?? throw new HttpError(404, "no code " + r.code);
            return new CodeData { seq = c.seq, code = c.code, name = c.name };
        }

        CodeData[] CodeList(CodeData r) =>
            _Store.codes.Where(c => c.parent == r.seq).OrderBy(c => c.seq).Select(c => new CodeData { seq = c.seq, code = c.code, name = c.name }).ToArray();

        ItemData[] ItemList(ItemDataAppend r) => _Store.items
            .Where(i => (r.fac_seq == 0 || i.fac_seq == r.fac_seq) && (r.ln_seq == 0 || i.ln_seq == r.ln_seq) && (r.mp_seq == 0 || i.mp_seq == r.mp_seq))
            .OrderBy(i => i.itm_seq)
            .Select(i => new ItemData { l1 = _Store.NameOf(i.fac_seq), l2 = _Store.NameOf(i.ln_seq), l3 = _Store.NameOf(i.mp_seq), itm_seq = i.itm_seq, prd_cd = i.prd_cd, cont_cd = _Store.ContCode(i), mdl_cd = i.mdl_cd, itm_nm = i.itm_nm, lot_ut = i.lot_ut })
            .ToArray();

        Item Find(string itm, string cont) => _Store.Find(itm, cont) ?? throw new HttpError(404, string.Format("no item {0} / {1}", itm, cont));

        ItemDataDetail ItemDetail(ReqItemList r)
        {
            var i = Find(r.itm_cd, r.cont_cd);
            return new ItemDataDetail
            {
                itm_nm = i.itm_nm, mdl_cd = i.mdl_cd, prd_cd = i.prd_cd, cust_nm = i.cust_nm, probe_unit = i.probe_unit, lot_ut = i.lot_ut,
                row_cnt = i.row_cnt, etc = i.etc, etc1 = i.etc1, etc2 = i.etc2, usl = i.usl, lsl = i.lsl, ucl = i.ucl, lcl = i.lcl, cl = i.cl,
                cont_nm = _Store.Cont(i.cont_seq)?.name, anmy_nm = i.anmy_cd, fac_nm = _Store.NameOf(i.fac_seq), ln_nm = _Store.NameOf(i.ln_seq),
                mp_nm = _Store.NameOf(i.mp_seq), partner = i.partner, eq_nm = i.anmy_cd,
            };
        }

        /// <summary>Adds the item, or replaces the one with the same name and management code (keeping its seq and data).</summary>
        Result ItemAppend(ItemDataAppend r)
        {
            if (string.IsNullOrWhiteSpace(r.itm_nm)) { throw new HttpError(400, "itm_nm is empty"); }
            var cont = _Store.Cont(r.cont_seq) ?? throw new HttpError(400, "unknown cont_seq " + r.cont_seq);
            var item = JsonConvert.DeserializeObject<Item>(JsonConvert.SerializeObject(r));
            var old = _Store.Find(r.itm_nm, cont.code);
            item.itm_seq = old?.itm_seq ?? _Store.items.Select(i => i.itm_seq).DefaultIfEmpty(0).Max() + 1;
            if (old != null) { _Store.items[_Store.items.IndexOf(old)] = item; } else { _Store.items.Add(item); }
            return Ok();
        }

        Result ItemDelete(ReqItemList r)
        {
            var item = Find(r.itm_cd, r.cont_cd);
            _Store.items.Remove(item);
            _Store.raw.RemoveAll(m => m.itm == r.itm_cd && m.cont == r.cont_cd);
            _Store.kpi.RemoveAll(m => m.itm == r.itm_cd && m.cont == r.cont_cd);
            return Ok();
        }

        /// <summary>Options of each filter from the items matching every other choice made.</summary>
        FilterValueList Filter(FilterValue r)
        {
            var fields = new Dictionary<string, Func<Item, string>>
            {
                ["itm_cd"] = i => i.itm_nm, ["cont_cd"] = _Store.ContCode, ["lvl1"] = i => _Store.NameOf(i.fac_seq), ["lvl2"] = i => _Store.NameOf(i.ln_seq),
                ["lvl3"] = i => _Store.NameOf(i.mp_seq), ["eq_cd"] = i => i.anmy_cd, ["mdl_cd"] = i => i.mdl_cd, ["prd_cd"] = i => i.prd_cd,
                ["cust_cd"] = i => i.cust_nm, ["lot_ut"] = i => i.lot_ut,
            };
            string Chosen(string name) => (string)typeof(FilterValue).GetProperty(name).GetValue(r);
            var list = new FilterValueList();
            foreach (var f in fields)
            {
                var options = _Store.items
                    .Where(i => fields.All(o => o.Key == f.Key || string.IsNullOrEmpty(Chosen(o.Key)) || o.Value(i) == Chosen(o.Key)))
                    .Select(f.Value).Where(v => !string.IsNullOrEmpty(v)).Distinct().OrderBy(v => v, StringComparer.Ordinal).ToArray();
                typeof(FilterValueList).GetProperty(f.Key).SetValue(list, options);
            }
            return list;
        }

        GetLimit Limit(ReqLimit r)
        {
            var i = Find(r.itm_cd, r.cont_cd);
            return new GetLimit { usl = i.usl, lsl = i.lsl, ucl = i.ucl, lcl = i.lcl, cl = i.cl, row_cnt = i.row_cnt };
        }

        #endregion

        #region Raw and KPI rows

        Row[] RawLoad(RowInfo r) => _Store.RawOf(r.itm_cd, r.cont_cd).Select(m => new Row { lot = m.lot, dtime = m.dtime, col_cnt = m.x.Length, x = m.x }).ToArray();

        KpiRow[] KpiLoad(KpiRowInfo r) => _Store.KpiOf(r.itm_cd, r.cont_cd, r.kpi_type).Select(m => new KpiRow { lot = m.lot, dtime = m.dtime, kpi_type = m.kpi, x = m.x }).ToArray();

        RawDataResult RawSave(RawData r) => Save(r.info?.itm_cd, r.info?.cont_cd, -1, r.info?.col_size ?? 0, (r.rows ?? new RawDataRow[0]).Select(x => (x?.time, x?.lot, x?.values)));

        RawDataResult KpiSave(KPIRows r) => Save(r.info?.itm_cd, r.info?.cont_cd, r.info?.kpi_type ?? 0, r.info?.col_size ?? 0, (r.rows ?? new KPIVal[0]).Select(x => (x?.time, x?.lot, x?.values)));

        /// <summary>Upserts rows by (lot, time) within the item (kpi = -1) or item + KPI type; result[i] = row i stored.</summary>
        RawDataResult Save(string itm, string cont, int kpi, int colSize, IEnumerable<(string time, string lot, decimal[] values)> rows)
        {
            var list = rows.ToList();
            if (_Store.Find(itm, cont) == null) { return new RawDataResult { IsOk = false, result = list.Select(_ => false).ToArray() }; }
            var table = kpi < 0 ? _Store.raw : _Store.kpi;
            var result = list.Select(row =>
            {
                var time = Store.NormTime(row.time);
                if (string.IsNullOrWhiteSpace(row.lot) || time == null) { return false; }
                var values = row.values ?? new decimal[0];
                table.RemoveAll(m => m.itm == itm && m.cont == cont && m.kpi == kpi && m.lot == row.lot && m.dtime == time);
                table.Add(new Meas { itm = itm, cont = cont, kpi = kpi, lot = row.lot, dtime = time, x = colSize > 0 ? values.Take(colSize).ToArray() : values });
                return true;
            }).ToArray();
            return new RawDataResult { IsOk = result.All(x => x), result = result };
        }

        /// <summary>Deletes rows by (lot, time); result[i] = row i existed and was deleted.</summary>
        RawDataResult RawDelete(RawData r)
        {
            string itm = r.info?.itm_cd, cont = r.info?.cont_cd;
            var result = (r.rows ?? new RawDataRow[0]).Select(row =>
            {
                var time = row == null ? null : Store.NormTime(row.time);
                return time != null && _Store.raw.RemoveAll(m => m.itm == itm && m.cont == cont && m.lot == row.lot && m.dtime == time) > 0;
            }).ToArray();
            return new RawDataResult { IsOk = result.All(x => x), result = result };
        }

        #endregion

        #region Computed replies

        GraphData Graph(ReqGraphData r) => _Store.Find(r.itm_cd, r.cont_cd) is Item i ? SpcCalc.Graph(r, i, _Store.RawOf(r.itm_cd, r.cont_cd)) : SpcCalc.Graph(r, new Item(), new Meas[0]);

        GraphSummaryData Summary(ReqSummary r) => _Store.Find(r.itm_cd, r.cont_cd) is Item i ? SpcCalc.Summary(r, i, _Store.RawOf(r.itm_cd, r.cont_cd)) : SpcCalc.Summary(r, new Item(), new Meas[0]);

        KpiResult KpiGraph(KpiSearch r)
        {
            DateTime? Day(string s) => string.IsNullOrWhiteSpace(s) ? (DateTime?)null : Store.ParseTime(s)?.Date ?? throw new HttpError(400, "bad date " + s);
            return SpcCalc.Kpi(_Store.KpiOf(r.itm_cd, r.cont_cd, r.kpi_type), Day(r.start_date), Day(r.end_date), r.calc_type);
        }

        ReportItem[] Report(ReqReportData r) => _Store.reports
            .Where(x => (string.IsNullOrEmpty(r.itm_nm) || x.ITM_CD == r.itm_nm) && (string.IsNullOrEmpty(r.cont_seq) || x.CONT_CD == r.cont_seq))
            .ToArray();

        #endregion
    }
}
