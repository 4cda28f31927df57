/*
 * Carries the same item code and control plan code pair as ReqItemList.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class ReqLimit
    {
        [DataMember]
        public string itm_cd { get; set; }  // 품목코드
        [DataMember]
        public string cont_cd { get; set; } // Control Plan Code
    }
}
