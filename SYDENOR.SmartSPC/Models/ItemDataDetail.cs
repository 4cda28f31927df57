/*
 * Describes one item in a single data contract, pairing an item number and descriptive strings
 * with the spec and control limits and the names of its plan, equipment, site, line and point. It
 * shares the descriptive and limit members of ItemDataAppend, but in place of that class's
 * sequence numbers and codes it carries names (cont_nm, anmy_nm, fac_nm, ln_nm, mp_nm, eq_nm), and
 * it adds itm_no.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class ItemDataDetail
    {
        /// <summary>
        /// itm_no is a non-nullable int, so an item whose number is missing from the input reads
        /// back as number 0.
        /// </summary>
        [DataMember]
        public int itm_no { get; set; }                                         // 품목 NO
        [DataMember]
        public string itm_nm { get; set; }                                      // 품목명
        [DataMember]
        public string mdl_cd { get; set; }                                      // Model Code
        [DataMember]
        public string prd_cd { get; set; }                                      // 제품코드
        [DataMember]
        public string cust_nm { get; set; }                                     // 고객정보
        [DataMember]
        public string probe_unit { get; set; }                                  // 단위
        [DataMember]
        public string lot_ut { get; set; }                                      // 단위
        [DataMember]
        public int row_cnt { get; set; }                                        // 한번에 수집하는 첨도
        [DataMember]
        public string etc { get; set; }                                         // 기타
        [DataMember]
        public string etc1 { get; set; }                                        // 기타1
        [DataMember]
        public string etc2 { get; set; }                                        // 기타2
        /// <summary>
        /// The limits are decimals, so a value such as 0.1 keeps its exact base-ten form through
        /// serialization, unlike the float values of GraphCalc.
        /// </summary>
        [DataMember]
        public decimal usl { get; set; }                                        // Upper Spec Limit
        [DataMember]
        public decimal lsl { get; set; }                                        // Lower Spec Limit
        [DataMember]
        public decimal ucl { get; set; }                                        // Upper Control Limit
        [DataMember]
        public decimal lcl { get; set; }                                        // Lower Control Limit
        [DataMember]
        public decimal cl { get; set; }                                         // Control Limit
        [DataMember]
        public string cont_nm { get; set; }                                     // Plan 명
        [DataMember]
        public string anmy_nm { get; set; }                                     // 설비명
        [DataMember]
        public string fac_nm { get; set; }                                      // 사업장명
        [DataMember]
        public string ln_nm { get; set; }                                       // 라인명
        /// <summary>
        /// mp_nm and eq_nm share the same comment but are distinct members, each serialized under
        /// its own name.
        /// </summary>
        [DataMember]
        public string mp_nm { get; set; }                                       // 측정점 명
        [DataMember]
        public string partner { get; set; }                                     // box3의 text
        [DataMember]
        public string eq_nm { get; set; }                                       // 측정점 명
    }
}
