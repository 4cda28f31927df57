/*
 * Holds the summary statistics for one chart: spec and control limits, mean, avr, spread, the four
 * Cp-family and four Pp-family indices, and a histogram given as counts h_cals with labels
 * h_steps. Every member has the same name and type as a member of GraphData, so the same values
 * serialize the same way under either type.
 */
using System;
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class GraphSummaryData
    {
        /// <summary>
        /// Members are declared in a different order than in GraphData, with lcl and ucl before
        /// bar, but DataContractSerializer sorts members that have no Order setting alphabetically,
        /// so declaration order does not change the output.
        /// </summary>
        [DataMember]
        public Decimal lsl { get; set; }                            // 사양값
        [DataMember]
        public Decimal usl { get; set; }                            // 상한값
        [DataMember]
        public Decimal lcl { get; set; }                            // Lower Control Limit
        [DataMember]
        public Decimal ucl { get; set; }                            // Upper Control Limit
        [DataMember]
        public Decimal bar { get; set; }                            // 평균
        [DataMember]
        public Decimal avr { get; set; }                            // 기대값
        [DataMember]
        public Decimal sample { get; set; }                         // 표준편차
        [DataMember]
        public Decimal cp { get; set; }                             // CP
        [DataMember]
        public Decimal cpk { get; set; }                            // CPK
        [DataMember]
        public Decimal cpu { get; set; }                            // CPU
        [DataMember]
        public Decimal cpl { get; set; }                            // CPL
        [DataMember]
        public Decimal pp { get; set; }                             // PP
        [DataMember]
        public Decimal ppk { get; set; }                            // PPK
        [DataMember]
        public Decimal ppu { get; set; }                            // PPU
        [DataMember]
        public Decimal ppl { get; set; }                            // PPL
        [DataMember]
        public Decimal[] h_cals { get; set; }                       // 히스토그램 도수 배열
        [DataMember]
        public string[] h_steps { get; set; }                       // 히스토그램 X축 스캐일
    }
}
