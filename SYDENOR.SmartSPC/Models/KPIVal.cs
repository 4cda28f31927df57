/*
 * Holds one KPI row: a time string, a lot string and an array of decimal values.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class KPIVal
    {
        [DataMember]
        public string time { get; set; }
        [DataMember]
        public string lot { get; set; }
        [DataMember]
        public decimal[] values { get; set; }
    }
}
