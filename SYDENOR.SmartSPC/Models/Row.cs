/*
 * Holds lot and time strings, an integer col_cnt and an array of decimal values x, and nothing in
 * the type ties col_cnt to the length of x.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class Row
    {
        [DataMember]
        public string lot { get; set; }
        [DataMember]
        public string dtime { get; set; }
        [DataMember]
        public int col_cnt { get; set; }
        [DataMember]
        public decimal[] x { get; set; }
    }
}
