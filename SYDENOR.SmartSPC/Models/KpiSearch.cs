using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    /// <summary>
    /// KPI search. kpi_type is an int code per its comment (CP, CPK, PP, PPK) and calc_type is 0 or
    /// 1 per its comment; neither range is enforced here.
    /// </summary>
    [DataContract]
    public class KpiSearch
    {
        [DataMember]
        public string itm_cd { get; set; }      // 품목 코드
        [DataMember]
        public string cont_cd { get; set; }     // 관리계획서 코드
        [DataMember]
        public int kpi_type { get; set; }       // Kpi 유형(CP, CPK, PP, PPK)
        [DataMember]
        public int calc_type { get; set; }      // 대/소 판정(0:대, 1:소)
        /// <summary>
        /// Dates are strings in whatever format the server expects.
        /// </summary>
        [DataMember]
        public string start_date { get; set; }  // 시작 날짜
        [DataMember]
        public string end_date { get; set; }    // 종료 날짜
    }
}
