/*
 * Gathers the inputs for one item record in a single data contract: the site, line, point and
 * equipment sequence numbers, descriptive strings such as the item name, model, product, customer,
 * partner and units, a row count, the spec and control limits, a plan sequence and three further
 * strings. ItemDataDetail holds names in several of the places where this class holds sequence
 * numbers or codes.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class ItemDataAppend
    {
        /// <summary>
        /// The four sequence fields are ints, and DataContractSerializer leaves any that are
        /// missing from the input at 0, so 0 is the only sign that a parent was not supplied.
        /// </summary>
        [DataMember]
        public int fac_seq { get; set; }                                        // 사업장 SEQ
        [DataMember]
        public int ln_seq { get; set; }                                         // 라인 SEQ
        [DataMember]
        public int mp_seq { get; set; }                                         // 포인터 SEQ
        [DataMember]
        public int eq_seq { get; set; }                                         // EQ SEQ
        [DataMember]
        public string itm_nm { get; set; }                                      // 품목명
        [DataMember]
        public string mdl_cd { get; set; }                                      // Model Code
        [DataMember]
        public string prd_cd { get; set; }                                      // 제품코드
        [DataMember]
        public string cust_nm { get; set; }                                     // 고객정보
        [DataMember]
        public string partner { get; set; }                                     // 협력업체정보
        [DataMember]
        public string lot_ut { get; set; }                                      // 단위
        /// <summary>
        /// row_cnt is an int here, as in GetLimit, but a string in ReqGraphData and ReqSummary, so
        /// the same count moves between those types in different forms.
        /// </summary>
        [DataMember]
        public int row_cnt { get; set; }                                        // 한번에 수집하는 첨도
        [DataMember]
        public string probe_unit { get; set; }                                  // 단위
        [DataMember]
        public string etc { get; set; }                                         // 기타
        /// <summary>
        /// The five limits are independent decimals with no ordering check, so nothing in the type
        /// stops lsl from exceeding usl or lcl from exceeding ucl.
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
        public int cont_seq { get; set; }                                       // Plan Seq
        [DataMember]
        public string anmy_cd { get; set; }                                     // 설비
        [DataMember]
        public string etc1 { get; set; }                                        // 설비1
        [DataMember]
        public string etc2 { get; set; }                                        // 설비2
    }
}
