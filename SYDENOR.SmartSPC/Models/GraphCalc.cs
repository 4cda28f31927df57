/*
 * Holds chart values as single-precision floats: limits and a mean for the main series, the same
 * three for the range series under the r_ prefix, the plotted cals and r_cals arrays, and a bool
 * array cal_conditions.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    [DataContract]
    public class GraphCalc
    {
        [DataMember]
        public float lsl { get; set; }
        [DataMember]
        public float usl { get; set; }
        [DataMember]
        public float bar { get; set; }
        [DataMember]
        public float lcl { get; set; }
        [DataMember]
        public float ucl { get; set; }
        [DataMember]
        public float r_lcl { get; set; }
        [DataMember]
        public float r_bar { get; set; }
        [DataMember]
        public float r_ucl { get; set; }
        /// <summary>
        /// float keeps about seven significant digits, so converting a decimal value to float can
        /// round it; 10.00000001, for example, becomes 10.
        /// </summary>
        [DataMember]
        public float[] cals { get; set; }
        [DataMember]
        public float[] r_cals { get; set; }
        [DataMember]
        public bool[] cal_conditions { get; set; }
    }
}
