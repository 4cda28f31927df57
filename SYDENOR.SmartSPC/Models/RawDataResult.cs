/*
 * Reports an overall IsOk flag together with a bool array of per-entry results.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class RawDataResult
    {
        [DataMember]
        public bool IsOk { get; set; }
        [DataMember]
        public bool[] result { get; set; }
    }
}
