/*
 * Carries an item code, a plan code and an integer column size for raw-data exchange.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class RawDataInfo
    {
        [DataMember]
        public string itm_cd { get; set; }
        [DataMember]
        public string cont_cd { get; set; }
        [DataMember]
        public int col_size { get; set; }
    }
}
