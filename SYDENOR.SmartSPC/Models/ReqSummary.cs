/*
 * Carries summary request parameters: item and plan codes, the five spec and control limits, date
 * and lot ranges, a row count and anmy_seq. These match ReqGraphData except that this class has no
 * type member.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class ReqSummary
    {
        [DataMember]
        public string itm_cd { get; set; }          // 품목 코드
        [DataMember]
        public string cont_cd { get; set; }         // 관리계획서 코드
        /// <summary>
        /// The limits are non-nullable decimals, so a limit missing from the input deserializes as
        /// 0 and cannot be told apart from a real zero limit.
        /// </summary>
        [DataMember]
        public decimal lsl { get; set; }            // 사양하한값
        [DataMember]
        public decimal usl { get; set; }            // 사양상한값
        [DataMember]
        public decimal lcl { get; set; }            // 관리하한값
        [DataMember]
        public decimal cl { get; set; }             // 센터라인값
        [DataMember]
        public decimal ucl { get; set; }            // 관리상한값
        [DataMember]
        public string sdate { get; set; }           // 기준시작날짜
        [DataMember]
        public string edate { get; set; }           // 기준종료날짜
        [DataMember]
        public string slot { get; set; }            // 기준시작Lot
        [DataMember]
        public string elot { get; set; }            // 기준종료Lot
        [DataMember]
        public string row_cnt { get; set; }         // 데이타 Row 갯수
        [DataMember]
        public string anmy_seq { get; set; }     //설비1
    }
}
