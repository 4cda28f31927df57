// Stand-in for the SPC server (the real one can't be had): the in-memory store, seeded from one data file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using SYDENOR.SmartSPC.Models;

namespace SpcServer
{
    public class User
    {
        public string id, pw, user_nm, logo_nm;
        public int vnd_svc_seq;
    }

    /// <summary>Code table row: level 0 = "FAC"/"CONT", 1 = factory or management code, 2 = line, 3 = process.</summary>
    public class Code
    {
        public int seq, parent, level;
        public string code, name;
    }

    /// <summary>An item is the append payload plus its sequence; keyed by (itm_nm, management code).</summary>
    [DataContract]
    public class Item : ItemDataAppend
    {
        [DataMember]
        public int itm_seq { get; set; }
    }

    /// <summary>One stored row of measurement (kpi = -1) or KPI (kpi = type) data.</summary>
    public class Meas
    {
        public string itm, cont, lot, dtime;
        public int kpi = -1;
        public decimal[] x;
    }

    public class Store
    {
        public List<User> users = new List<User>();
        public List<Code> codes = new List<Code>();
        public List<Item> items = new List<Item>();
        public List<Meas> raw = new List<Meas>();
        public List<Meas> kpi = new List<Meas>();
        public List<ReportItem> reports = new List<ReportItem>();

        public static Store Load(string path)
        {
            var store = JsonConvert.DeserializeObject<Store>(File.ReadAllText(path)) ?? new Store();
            foreach (var m in store.raw.Concat(store.kpi)) { m.dtime = NormTime(m.dtime); }
            return store;
        }

        public Code CodeBySeq(int seq) => codes.FirstOrDefault(c => c.seq == seq);
        public string NameOf(int seq) => CodeBySeq(seq)?.name ?? "";
        public Code ContRoot => codes.FirstOrDefault(c => c.level == 0 && c.code == "CONT");
        /// <summary>Management code (level 1 under "CONT") by seq, or null.</summary>
        public Code Cont(int seq) => codes.FirstOrDefault(c => c.seq == seq && c.level == 1 && c.parent == ContRoot?.seq);
        public string ContCode(Item i) => Cont(i.cont_seq)?.code ?? "";
        public Item Find(string itm, string cont) => items.FirstOrDefault(i => i.itm_nm == itm && ContCode(i) == cont);
        public IEnumerable<Meas> RawOf(string itm, string cont) => raw.Where(m => m.itm == itm && m.cont == cont).OrderBy(m => m.dtime, StringComparer.Ordinal).ThenBy(m => m.lot, StringComparer.Ordinal);
        public IEnumerable<Meas> KpiOf(string itm, string cont, int type) => kpi.Where(m => m.itm == itm && m.cont == cont && m.kpi == type).OrderBy(m => m.dtime, StringComparer.Ordinal).ThenBy(m => m.lot, StringComparer.Ordinal);

        /// <summary>Any DateTime-parsable text (also yyyyMMdd[HHmmss]) as "yyyy-MM-dd HH:mm:ss"; null when it isn't a time.</summary>
        public static string NormTime(string s) => ParseTime(s)?.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

        public static DateTime? ParseTime(string s)
        {
            if (string.IsNullOrWhiteSpace(s)) { return null; }
            s = s.Trim();
            if (DateTime.TryParseExact(s, new[] { "yyyyMMdd", "yyyyMMddHHmmss" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var t)) { return t; }
            foreach (var culture in new[] { CultureInfo.InvariantCulture, CultureInfo.CurrentCulture, new CultureInfo("ko-KR") })
            {
                if (DateTime.TryParse(s, culture, DateTimeStyles.None, out t)) { return t; }
            }
            return null;
        }
    }
}
