/*
 * Holds one string for each of fourteen filter criteria, serialized under the property names.
 * FilterValueList repeats the same fourteen names as string arrays, so the two shapes line up
 * field for field.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class FilterValue
    {
        /// <summary>
        /// A member that is never set stays null, and DataContractSerializer writes null members by
        /// default rather than leaving them out.
        /// </summary>
        [DataMember]
        public string itm_cd { get; set; }        // 품목코드
        [DataMember]
        public string cont_cd { get; set; }       // Control Plan Code
        [DataMember]
        public string lvl1 { get; set; }          // Lvl1
        [DataMember]
        public string lvl2 { get; set; }          // Lvl2
        [DataMember]
        public string lvl3 { get; set; }          // Lvl3
        [DataMember]
        public string partner { get; set; }       // partner
        [DataMember]
        public string eq_cd { get; set; }       // EQ code
        [DataMember]
        public string mdl_cd { get; set; }        // mdl_cd
        [DataMember]
        public string prd_cd { get; set; }        // prd_cd
        [DataMember]
        public string cust_cd { get; set; }       // cust_cd
        [DataMember]
        public string coll_cd { get; set; }       // coll_cd
        [DataMember]
        public string pnt_cd { get; set; }        // pnt_cd
        /// <summary>
        /// probe_unit and lot_ut share the same comment but are separate members, each serialized
        /// under its own name.
        /// </summary>
        [DataMember]
        public string probe_unit { get; set; }    // 단위
        [DataMember]
        public string lot_ut { get; set; }        // 단위
    }
}
