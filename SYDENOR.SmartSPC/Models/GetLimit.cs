/*
 * Carries spec limits usl and lsl, control limits ucl and lcl, cl, an integer row count and an
 * anmy_seq string as one serialized data contract.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class GetLimit
    {
        [DataMember]
        public decimal usl { get; set; }
        [DataMember]
        public decimal lsl { get; set; }
        [DataMember]
        public decimal ucl { get; set; }
        [DataMember]
        public decimal lcl { get; set; }
        [DataMember]
        public decimal cl { get; set; }
        [DataMember]
        public int row_cnt { get; set; }
        [DataMember]
        public string anmy_seq { get; set; }
    }
}
