// Stand-in for the SPC server (the real one can't be had): the SPC computations (X-bar R / X-bar s charts,
// capability indices, histogram, KPI by period) done on the stored rows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SYDENOR.SmartSPC.Models;

namespace SpcServer
{
    public static class SpcCalc
    {
        #region Control chart constants (standard tables, n = 2..25)

        // n, A2, D3, D4, d2, A3, B3, B4, c4
        static readonly decimal[,] K =
        {
            { 2, 1.880m, 0, 3.267m, 1.128m, 2.659m, 0, 3.267m, 0.7979m },
            { 3, 1.023m, 0, 2.574m, 1.693m, 1.954m, 0, 2.568m, 0.8862m },
            { 4, 0.729m, 0, 2.282m, 2.059m, 1.628m, 0, 2.266m, 0.9213m },
            { 5, 0.577m, 0, 2.114m, 2.326m, 1.427m, 0, 2.089m, 0.9400m },
            { 6, 0.483m, 0, 2.004m, 2.534m, 1.287m, 0.030m, 1.970m, 0.9515m },
            { 7, 0.419m, 0.076m, 1.924m, 2.704m, 1.182m, 0.118m, 1.882m, 0.9594m },
            { 8, 0.373m, 0.136m, 1.864m, 2.847m, 1.099m, 0.185m, 1.815m, 0.9650m },
            { 9, 0.337m, 0.184m, 1.816m, 2.970m, 1.032m, 0.239m, 1.761m, 0.9693m },
            { 10, 0.308m, 0.223m, 1.777m, 3.078m, 0.975m, 0.284m, 1.716m, 0.9727m },
            { 11, 0.285m, 0.256m, 1.744m, 3.173m, 0.927m, 0.321m, 1.679m, 0.9754m },
            { 12, 0.266m, 0.283m, 1.717m, 3.258m, 0.886m, 0.354m, 1.646m, 0.9776m },
            { 13, 0.249m, 0.307m, 1.693m, 3.336m, 0.850m, 0.382m, 1.618m, 0.9794m },
            { 14, 0.235m, 0.328m, 1.672m, 3.407m, 0.817m, 0.406m, 1.594m, 0.9810m },
            { 15, 0.223m, 0.347m, 1.653m, 3.472m, 0.789m, 0.428m, 1.572m, 0.9823m },
            { 16, 0.212m, 0.363m, 1.637m, 3.532m, 0.763m, 0.448m, 1.552m, 0.9835m },
            { 17, 0.203m, 0.378m, 1.622m, 3.588m, 0.739m, 0.466m, 1.534m, 0.9845m },
            { 18, 0.194m, 0.391m, 1.608m, 3.640m, 0.718m, 0.482m, 1.518m, 0.9854m },
            { 19, 0.187m, 0.403m, 1.597m, 3.689m, 0.698m, 0.497m, 1.503m, 0.9862m },
            { 20, 0.180m, 0.415m, 1.585m, 3.735m, 0.680m, 0.510m, 1.490m, 0.9869m },
            { 21, 0.173m, 0.425m, 1.575m, 3.778m, 0.663m, 0.523m, 1.477m, 0.9876m },
            { 22, 0.167m, 0.434m, 1.566m, 3.819m, 0.647m, 0.534m, 1.466m, 0.9882m },
            { 23, 0.162m, 0.443m, 1.557m, 3.858m, 0.633m, 0.545m, 1.455m, 0.9887m },
            { 24, 0.157m, 0.451m, 1.548m, 3.895m, 0.619m, 0.555m, 1.445m, 0.9892m },
            { 25, 0.153m, 0.459m, 1.541m, 3.931m, 0.606m, 0.565m, 1.435m, 0.9896m },
        };
        const int A2 = 1, D3 = 2, D4 = 3, d2 = 4, A3 = 5, B3 = 6, B4 = 7, c4 = 8;

        /// <summary>Constant of the table for subgroup size n (clamped to 2..25).</summary>
        public static decimal C(int n, int which) => K[Math.Min(25, Math.Max(2, n)) - 2, which];

        #endregion

        #region X-bar R / X-bar s

        /// <summary>
        /// Chart of the item's rows: type "2" = X-bar s, anything else X-bar R. Request limits that are 0 are
        /// replaced by the computed ones (ucl/lcl/cl) or the item's stored ones (usl/lsl).
        /// </summary>
        public static GraphData Graph(ReqGraphData r, Item item, IEnumerable<Meas> rows)
        {
            var empty = new GraphData { cols = new string[0], cals = new decimal[0], r_cals = new decimal[0], h_cals = new decimal[0], h_steps = new string[0], conditions = new bool[0] };
            var size = int.TryParse(r.row_cnt, out var rc) && rc > 0 ? rc : item.row_cnt;
            var groups = rows
                .Select(m => new { m.lot, v = (size > 0 ? m.x.Take(size) : m.x).ToArray() })
                .Where(g => g.v.Length > 0).ToList();
            if (groups.Count == 0) { return empty; }

            var isS = r.type == "2";
            // Subgroup size for the constants: the most frequent size.
            var n = groups.GroupBy(g => g.v.Length).OrderByDescending(g => g.Count()).ThenByDescending(g => g.Key).First().Key;
            var xbar = groups.Select(g => g.v.Average()).ToArray();
            var disp = groups.Select(g => isS ? StdDev(g.v) : g.v.Max() - g.v.Min()).ToArray();
            decimal xbb = xbar.Average(), dbar = disp.Average();
            var all = groups.SelectMany(g => g.v).ToArray();

            var d = new GraphData
            {
                usl = r.usl != 0 ? r.usl : item.usl,
                lsl = r.lsl != 0 ? r.lsl : item.lsl,
                bar = xbb,
                r_bar = dbar,
                r_ucl = C(n, isS ? B4 : D4) * dbar,
                r_lcl = C(n, isS ? B3 : D3) * dbar,
                sample = StdDev(all),
                cols = groups.Select(g => g.lot).ToArray(),
                cals = xbar,
                r_cals = disp,
            };
            var spread = C(n, isS ? A3 : A2) * dbar;
            d.ucl = r.ucl != 0 ? r.ucl : xbb + spread;
            d.lcl = r.lcl != 0 ? r.lcl : xbb - spread;
            d.conditions = xbar.Select((x, i) => x > d.ucl || x < d.lcl || disp[i] > d.r_ucl || disp[i] < d.r_lcl).ToArray();

            var within = dbar / C(n, isS ? c4 : d2);
            (d.cp, d.cpu, d.cpl, d.cpk) = Capability(d.usl, d.lsl, xbb, within);
            (d.pp, d.ppu, d.ppl, d.ppk) = Capability(d.usl, d.lsl, xbb, d.sample);
            (d.h_steps, d.h_cals) = Histogram(all);
            return d;
        }

        /// <summary>The X-bar R figures without the per-point arrays.</summary>
        public static GraphSummaryData Summary(ReqSummary r, Item item, IEnumerable<Meas> rows)
        {
            var g = Graph(new ReqGraphData
            {
                type = "1", itm_cd = r.itm_cd, cont_cd = r.cont_cd, lsl = r.lsl, usl = r.usl, lcl = r.lcl, cl = r.cl, ucl = r.ucl, row_cnt = r.row_cnt,
            }, item, rows);
            return new GraphSummaryData
            {
                lsl = g.lsl, usl = g.usl, lcl = g.lcl, ucl = g.ucl, bar = g.bar, sample = g.sample,
                cp = g.cp, cpk = g.cpk, cpu = g.cpu, cpl = g.cpl, pp = g.pp, ppk = g.ppk, ppu = g.ppu, ppl = g.ppl,
                h_cals = g.h_cals, h_steps = g.h_steps,
            };
        }

        /// <summary>Sample standard deviation (n - 1); 0 for fewer than 2 values.</summary>
        public static decimal StdDev(decimal[] v)
        {
            if (v.Length < 2) { return 0; }
            var mean = v.Average();
            return (decimal)Math.Sqrt((double)(v.Sum(x => (x - mean) * (x - mean)) / (v.Length - 1)));
        }

        /// <summary>(c, cu, cl, ck) = ((usl-lsl)/6σ, (usl-bar)/3σ, (bar-lsl)/3σ, min(cu, cl)); all 0 when σ is 0.</summary>
        public static (decimal, decimal, decimal, decimal) Capability(decimal usl, decimal lsl, decimal bar, decimal sigma)
        {
            if (sigma == 0) { return (0, 0, 0, 0); }
            decimal cu = (usl - bar) / (3 * sigma), cl = (bar - lsl) / (3 * sigma);
            return ((usl - lsl) / (6 * sigma), cu, cl, Math.Min(cu, cl));
        }

        /// <summary>10 equal bins from min to max (the last one includes max): lower edges and counts.</summary>
        public static (string[], decimal[]) Histogram(decimal[] v)
        {
            decimal min = v.Min(), width = (v.Max() - min) / 10;
            var counts = new decimal[10];
            foreach (var x in v) { counts[width == 0 ? 0 : Math.Min(9, (int)Math.Floor((x - min) / width))]++; }
            return (Enumerable.Range(0, 10).Select(i => (min + i * width).ToString("0.###", CultureInfo.InvariantCulture)).ToArray(), counts);
        }

        #endregion

        #region KPI

        /// <summary>
        /// KPI per day (0), week starting Monday (1) or month (2) of the rows between the two days (inclusive).
        /// x[0] = target %, x[1] = inspected quantity, x[2..11] = defect counts.
        /// </summary>
        public static KpiResult Kpi(IEnumerable<Meas> rows, DateTime? from, DateTime? to, int calcType)
        {
            var periods = rows
                .Select(m => new { m, day = DateTime.Parse(m.dtime, CultureInfo.InvariantCulture).Date })
                .Where(a => (from == null || a.day >= from) && (to == null || a.day <= to))
                .GroupBy(a => calcType == 2 ? a.day.ToString("yyyy-MM", CultureInfo.InvariantCulture)
                            : (calcType == 1 ? a.day.AddDays(-(((int)a.day.DayOfWeek + 6) % 7)) : a.day).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                          a => a.m.x)
                .OrderBy(g => g.Key, StringComparer.Ordinal)
                .Select(g =>
                {
                    decimal At(decimal[] x, int i) => i < x.Length ? x[i] : 0;
                    decimal fail = g.Sum(x => Enumerable.Range(2, 10).Sum(i => At(x, i))), total = g.Sum(x => At(x, 1));
                    decimal target = g.Average(x => At(x, 0)), result = total == 0 ? 0 : Math.Round(fail / total * 100, 2, MidpointRounding.AwayFromZero);
                    return new { title = g.Key, target, result, fail, total, ratio = target == 0 ? 0 : Math.Round(result / target * 100, 2, MidpointRounding.AwayFromZero) };
                }).ToList();
            return new KpiResult
            {
                title = periods.Select(p => p.title).ToArray(),
                target = periods.Select(p => p.target).ToArray(),
                result = periods.Select(p => p.result).ToArray(),
                count_fail = periods.Select(p => p.fail).ToArray(),
                count_totalfail = periods.Select(p => p.total).ToArray(),
                ratio = periods.Select(p => p.ratio).ToArray(),
            };
        }

        #endregion
    }
}
