/*
 * Holds one KPI row with lot and time strings, the KPI type as an int and an array of decimal
 * values x.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class KpiRow
    {
        [DataMember]
        public string lot { get; set; }
        [DataMember]
        public string dtime { get; set; }
        [DataMember]
        public int kpi_type { get; set; }
        [DataMember]
        public decimal[] x { get; set; }
    }
}
