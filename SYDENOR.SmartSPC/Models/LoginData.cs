using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    /// <summary>
    /// Login request and reply. The request carries id and pw; the reply carries id, user_nm,
    /// logo_nm and vnd_svc_seq, the key sent afterwards in the Auth_Key header.
    /// </summary>
    [DataContract]
    public class LoginData
    {
        [DataMember]
        public string id { get; set; }                                          // 사용자 ID
        [DataMember]
        public string pw { get; set; }                                          // 비밀번호
        [DataMember]
        public string user_nm { get; set; }                                     // 사용자명
        [DataMember]
        public string logo_nm { get; set; }                                     // 로고명
        [DataMember]
        public int vnd_svc_seq { get; set; }                                    // 업체 서비스 SEQ
    }
}
