/*
 * Carries the values for one chart in a single data contract: spec and control limits, range-chart
 * limits, spread, avr and the eight capability indices, then arrays of column labels, plotted
 * values, range values, histogram counts with their axis labels, and bool flags. All numbers are
 * decimal, unlike the float-based GraphCalc, so a value converted to that type can be rounded.
 * GraphSummaryData repeats the scalar and histogram members but has no range-chart members, cols,
 * cals, r_cals or conditions.
 */
using System;
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class GraphData
    {
        [DataMember]
        public Decimal lsl { get; set; }                                // 사양값
        [DataMember]
        public Decimal usl { get; set; }                                // 상한값
        [DataMember]
        public Decimal bar { get; set; }                                // 평균
        [DataMember]
        public Decimal lcl { get; set; }                                // Lower Control Limit
        [DataMember]
        public Decimal ucl { get; set; }                                // Upper Control Limit
        [DataMember]
        public Decimal r_lcl { get; set; }                              // Range Chart Lower Control Limit
        [DataMember]
        public Decimal r_bar { get; set; }                              // 범위 평균
        [DataMember]
        public Decimal r_ucl { get; set; }                              // Range Chart Upper Control Limit
        [DataMember]
        public Decimal sample { get; set; }                             // 표준편차
        [DataMember]
        public Decimal avr { get; set; }                                // 기대값
        [DataMember]
        public Decimal cp { get; set; }                                 // CP
        [DataMember]
        public Decimal cpk { get; set; }                                // CPK
        [DataMember]
        public Decimal cpu { get; set; }                                // CPU
        [DataMember]
        public Decimal cpl { get; set; }                                // CPL
        [DataMember]
        public Decimal pp { get; set; }                                 // PP
        [DataMember]
        public Decimal ppk { get; set; }                                // PPK
        [DataMember]
        public Decimal ppu { get; set; }                                // PPU
        [DataMember]
        public Decimal ppl { get; set; }                                // PPL
        /// <summary>
        /// cols, cals, r_cals and conditions are separate arrays, and the type does not enforce
        /// equal lengths, so code that indexes them together should check each length first.
        /// </summary>
        [DataMember]
        public string[] cols { get; set; }
        [DataMember]
        public Decimal[] cals { get; set; }
        [DataMember]
        public Decimal[] r_cals { get; set; }
        [DataMember]
        public Decimal[] h_cals { get; set; }                           // 히스토그램 도수 배열
        /// <summary>
        /// h_steps is typed as string while h_cals is decimal, so the axis labels travel as text
        /// and the counts are not limited to whole numbers.
        /// </summary>
        [DataMember]
        public string[] h_steps { get; set; }                           // 히스토그램 X축 스캐일
        [DataMember]
        public bool[] conditions { get; set; }
    }
}
