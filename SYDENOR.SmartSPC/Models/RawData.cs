/*
 * Bundles one RawDataInfo header with an array of RawDataRow rows for serialization.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class RawData
    {
        [DataMember]
        public RawDataInfo info { get; set; }
        [DataMember]
        public RawDataRow[] rows { get; set; }

    }
}
