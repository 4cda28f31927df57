/*
 * Holds one raw row as time and lot strings plus an array of decimal values.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class RawDataRow
    {
        [DataMember]
        public string time { get; set; }
        [DataMember]
        public string lot { get; set; }
        [DataMember]
        public decimal[] values { get; set; }
    }
}
