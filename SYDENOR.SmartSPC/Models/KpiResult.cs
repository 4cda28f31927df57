/*
 * Carries KPI results as six independent arrays: titles as strings, and targets, results, fail
 * counts, total fail counts and ratios as decimals. Nothing in the type keeps their lengths equal.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class KpiResult
    {
        [DataMember]
        public string[] title { get; set; }
        [DataMember]
        public decimal[] target { get; set; }
        [DataMember]
        public decimal[] result { get; set; }
        [DataMember]
        public decimal[] count_fail { get; set; }
        [DataMember]
        public decimal[] count_totalfail { get; set; }
        [DataMember]
        public decimal[] ratio { get; set; }
    }
}
