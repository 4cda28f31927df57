/*
 * Carries an item name and a plan sequence, with the sequence held as a string.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class ReqReportData
    {
        [DataMember]
        public string itm_nm { get; set; }
        [DataMember]
        public string cont_seq { get; set; }
    }
}
