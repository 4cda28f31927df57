/*
 * A flat data record of 38 public properties marked DataMember, with no logic. S_LVL and RPN are
 * ints; every other member is a string, including the date and IS_ members.
 */
using System.Runtime.Serialization;

namespace SYDENOR.SmartSPC.Models
{
    public class ReportItem
    {
        [DataMember]
        public string ITM_CD { get; set; }

        [DataMember]
        public string CONT_CD { get; set; }

        /// <summary>
        /// Dates are held as text, so this class neither checks nor parses their format.
        /// </summary>
        [DataMember]
        public string CHK_DATE { get; set; }

        [DataMember]
        public string RSE_DATE { get; set; }

        [DataMember]
        public string RSE_TYPE { get; set; }

        /// <summary>
        /// R_LVL is a string while S_LVL and RPN are ints. An unset int reads 0 and can't be told
        /// from a real 0, whereas an unset string is null.
        /// </summary>
        [DataMember]
        public string R_LVL { get; set; }

        [DataMember]
        public int S_LVL { get; set; }

        [DataMember]
        public int RPN { get; set; }

        [DataMember]
        public string MEMO1 { get; set; }

        [DataMember]
        public string TEAM1 { get; set; }

        [DataMember]
        public string CAR_NO { get; set; }

        [DataMember]
        public string WHO { get; set; }

        [DataMember]
        public string WHT { get; set; }

        [DataMember]
        public string WHN { get; set; }

        [DataMember]
        public string WHR { get; set; }

        [DataMember]
        public string D_WHY { get; set; }

        [DataMember]
        public string HOW1 { get; set; }

        [DataMember]
        public string HOW2 { get; set; }

        [DataMember]
        public string MEMO2 { get; set; }

        /// <summary>
        /// WHY1 to WHY5 are five separate string properties, not a list, so a sixth entry needs a
        /// new property.
        /// </summary>
        [DataMember]
        public string WHY1 { get; set; }

        [DataMember]
        public string WHY2 { get; set; }

        [DataMember]
        public string WHY3 { get; set; }

        [DataMember]
        public string WHY4 { get; set; }

        [DataMember]
        public string WHY5 { get; set; }

        [DataMember]
        public string MEMO3 { get; set; }

        [DataMember]
        public string TEAM2 { get; set; }

        [DataMember]
        public string PERSON1 { get; set; }

        [DataMember]
        public string END_DATE { get; set; }

        [DataMember]
        public string CMD_DATE { get; set; }

        [DataMember]
        public string STAT { get; set; }

        [DataMember]
        public string MEMO4 { get; set; }

        /// <summary>
        /// IS_END1, IS_CMD and IS_END2 are strings, not bools, so any text is accepted; nothing
        /// here fixes which values count as set.
        /// </summary>
        [DataMember]
        public string IS_END1 { get; set; }

        [DataMember]
        public string PERSON2 { get; set; }

        [DataMember]
        public string PRB_DATE { get; set; }

        [DataMember]
        public string STD_NM { get; set; }

        [DataMember]
        public string IS_CMD { get; set; }

        [DataMember]
        public string DOC_NO { get; set; }

        [DataMember]
        public string IS_END2 { get; set; }
    }
}
