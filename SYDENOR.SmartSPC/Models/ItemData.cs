/*
 * Describes one item row for data contract serialization: level strings l1 to l3, an item
 * sequence, product, plan and model codes, an item name and a lot unit.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class ItemData
    {
        [DataMember]
        public string l1 { get; set; }                                          // l1
        [DataMember]
        public string l2 { get; set; }                                          // l2
        [DataMember]
        public string l3 { get; set; }                                          // l3
        /// <summary>
        /// itm_seq is a non-nullable int, so when it is missing from the input it deserializes as 0
        /// and cannot be told apart from a real sequence of 0.
        /// </summary>
        [DataMember]
        public int itm_seq { get; set; }                                        // 품목Seq
        [DataMember]
        public string prd_cd { get; set; }                                      // Product Code
        [DataMember]
        public string cont_cd { get; set; }                                     // Plan Code
        [DataMember]
        public string mdl_cd { get; set; }                                      // 모델코드
        [DataMember]
        public string itm_nm { get; set; }                                      // 품목명
        [DataMember]
        public string lot_ut { get; set; }                                      // 제조번호 단위
    }
}
