/*
 * Carries an item code and a control plan code as a two-string data contract.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class ReqItemList
    {
        [DataMember]
        public string itm_cd { get; set; }                                      // 품목코드
        [DataMember]
        public string cont_cd { get; set; }                                     // Control Plan Code
    }
}
