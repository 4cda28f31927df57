/*
 * Bundles one KPIInfo header with an array of KPIVal rows for serialization.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class KPIRows
    {
        [DataMember]
        public KPIInfo info { get; set; }
        [DataMember]
        public KPIVal[] rows { get; set; }

    }
}
