/*
 * Identifies a KPI set by an item code and a plan code, with an integer column size and an integer
 * KPI type.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class KPIInfo
    {
        [DataMember]
        public string itm_cd { get; set; }
        [DataMember]
        public string cont_cd { get; set; }
        [DataMember]
        public int col_size { get; set; }
        [DataMember]
        public int kpi_type { get; set; }
    }
}
