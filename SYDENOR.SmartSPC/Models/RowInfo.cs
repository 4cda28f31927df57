/*
 * Carries an item code and a control plan code as a data contract.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class RowInfo
    {
        [DataMember]
        public string itm_cd { get; set; }
        [DataMember]
        public string cont_cd { get; set; }
    }
}
