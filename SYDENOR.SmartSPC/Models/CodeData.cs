/*
 * Carries a sequence number together with a code string and a name string as a serialized data
 * contract.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class CodeData
    {
        [DataMember]
        public int seq { get; set; }
        [DataMember]
        public string code { get; set; }
        [DataMember]
        public string name { get; set; }
    }
}
