/*
 * Holds one set of specification limits, a mean, a spread value and eight capability indices (the
 * Cp, Cpu, Cpl and Cpk group and the Pp, Ppu, Ppl and Ppk group) as decimals. Every member is
 * marked DataMember, so all twelve are serialized.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class DataCalc
    {
        /// <summary>
        /// No Name is given on any DataMember, so each property name is also its serialized field
        /// name, and renaming a property changes the data this type writes and accepts.
        /// </summary>
        [DataMember]
        public decimal usl { get; set; }        // 상한값
        [DataMember]
        public decimal lsl { get; set; }        // 사양값
        [DataMember]
        public decimal sample { get; set; }     // 표준편차
        [DataMember]
        public decimal bar { get; set; }        // 평균
        [DataMember]
        public decimal Cp { get; set; }         // Cp
        [DataMember]
        public decimal Cpk { get; set; }        // Cpk
        [DataMember]
        public decimal Cpu { get; set; }        // Cpu
        [DataMember]
        public decimal Cpl { get; set; }        // Cpl
        [DataMember]
        public decimal Pp { get; set; }         // Pp
        [DataMember]
        public decimal Ppk { get; set; }        // Ppk
        [DataMember]
        public decimal Ppu { get; set; }        // Ppu
        [DataMember]
        public decimal Ppl { get; set; }        // Ppl
    }
}
