/*
 * Carries an item code, a plan code and an integer KPI type as a serialized data contract.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class KpiRowInfo
    {
        [DataMember]
        public string itm_cd { get; set; }
        [DataMember]
        public string cont_cd { get; set; }
        [DataMember]
        public int kpi_type { get; set; }

    }
}
