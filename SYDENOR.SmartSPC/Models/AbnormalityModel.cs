/*
 * Turns one server ReportItem into a flat row for the abnormality screen. The constructor copies
 * every value once, and the private setters leave nothing to change afterwards, so the row raises
 * no change notification and new data needs a new object. Every value is held as text except s_lvl
 * and rpn, which are held as ints.
 */
namespace SYDENOR.SmartSPC.Models
{
    /// <summary>
    /// One abnormality report line of the abnormality screen, copied from the server's ReportItem.
    /// </summary>
    public class AbnormalityModel
    {
        public string itm_nm { get; private set; }
        public string cont_seq { get; private set; }
        public string chk_date { get; private set; }
        public string res_date { get; private set; }
        public string res_type { get; private set; }
        public string r_lvl { get; private set; }
        /// <summary>
        /// The only numeric values of the row; every other value, dates included, is held as text
        /// just as ReportItem holds it.
        /// </summary>
        public int s_lvl { get; private set; }
        public int rpn { get; private set; }
        public string memo1 { get; private set; }
        public string car_no { get; private set; }
        public string team1 { get; private set; }
        public string who { get; private set; }
        public string wht { get; private set; }
        public string whn { get; private set; }
        public string whr { get; private set; }
        public string d_why { get; private set; }
        public string how1 { get; private set; }
        public string how2 { get; private set; }
        public string memo2 { get; private set; }
        public string why1 { get; private set; }
        public string why2 { get; private set; }
        public string why3 { get; private set; }
        public string why4 { get; private set; }
        public string why5 { get; private set; }
        public string memo3 { get; private set; }
        public string team2 { get; private set; }
        public string person1 { get; private set; }
        public string end_date { get; private set; }
        public string cmd_date { get; private set; }
        public string memo4 { get; private set; }
        public string is_end1 { get; private set; }
        public string person2 { get; private set; }
        public string prb_date { get; private set; }
        public string std_nm { get; private set; }
        public string is_cmd { get; private set; }
        public string doc_no { get; private set; }
        public string is_end2 { get; private set; }
        public string stat { get; private set; }

        /// <summary>
        /// Reads every value from r, so a null r fails with a NullReferenceException before any
        /// property is set; null strings inside r are kept as null.
        /// </summary>
        public AbnormalityModel(ReportItem r)
        {
            // Some targets do not share their source's name: itm_nm takes ITM_CD, cont_seq takes
            // CONT_CD, and res_date and res_type take RSE_DATE and RSE_TYPE, so a search by one
            // name will not find the other.
            itm_nm = r.ITM_CD;
            cont_seq = r.CONT_CD;
            chk_date = r.CHK_DATE;
            res_date = r.RSE_DATE;
            res_type = r.RSE_TYPE;
            r_lvl = r.R_LVL;
            s_lvl = r.S_LVL;
            rpn = r.RPN;
            memo1 = r.MEMO1;
            car_no = r.CAR_NO;
            team1 = r.TEAM1;
            who = r.WHO;
            wht = r.WHT;
            whn = r.WHN;
            whr = r.WHR;
            d_why = r.D_WHY;
            how1 = r.HOW1;
            how2 = r.HOW2;
            memo2 = r.MEMO2;
            why1 = r.WHY1;
            why2 = r.WHY2;
            why3 = r.WHY3;
            why4 = r.WHY4;
            why5 = r.WHY5;
            memo3 = r.MEMO3;
            team2 = r.TEAM2;
            person1 = r.PERSON1;
            end_date = r.END_DATE;
            cmd_date = r.CMD_DATE;
            memo4 = r.MEMO4;
            is_end1 = r.IS_END1;
            person2 = r.PERSON2;
            prb_date = r.PRB_DATE;
            std_nm = r.STD_NM;
            is_cmd = r.IS_CMD;
            doc_no = r.DOC_NO;
            is_end2 = r.IS_END2;
            stat = r.STAT;
        }
    }
}
