/*
 * Pairs an equipment sequence number with its name for data contract serialization.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class EquipCode
    {
        [DataMember]
        public int eq_seq { get; set; }
        [DataMember]
        public string eq_nm { get; set; }
    }
}
