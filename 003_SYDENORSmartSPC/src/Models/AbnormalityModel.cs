using SYDENOR.SmartSPC.Common.BaseNotify;

namespace SYDENOR.SmartSPC.Models
{
    /// <summary>
    /// One abnormality report line of the abnormality screen, copied from the server's ReportItem.
    /// </summary>
    public class AbnormalityModel : BindableAndDisposable
    {
        #region Properties
        private string _itm_nm = "";
        /// <summary>
        /// Gets or sets the 제품명
        /// </summary>
        public string itm_nm
        {
            get => _itm_nm;
            set => SetValue(ref _itm_nm, value);
        }

        private string _cont_seq = "";
        /// <summary>
        /// Gets or sets the 관리항목
        /// </summary>
        public string cont_seq
        {
            get => _cont_seq;
            set => SetValue(ref _cont_seq, value);
        }

        private string _chk_date = "";
        /// <summary>
        /// Gets or sets the 검사일자
        /// </summary>
        public string chk_date
        {
            get => _chk_date;
            set => SetValue(ref _chk_date, value);
        }

        private string _res_date = "";
        /// <summary>
        /// Gets or sets the 발생일자
        /// </summary>
        public string res_date
        {
            get => _res_date;
            set => SetValue(ref _res_date, value);
        }

        private string _res_type = "";
        /// <summary>
        /// Gets or sets the 발생구분
        /// </summary>
        public string res_type
        {
            get => _res_type;
            set => SetValue(ref _res_type, value);
        }

        private string _r_lvl = "";
        /// <summary>
        /// Gets or sets the Risk level
        /// </summary>
        public string r_lvl
        {
            get => _r_lvl;
            set => SetValue(ref _r_lvl, value);
        }

        private int _s_lvl;
        /// <summary>
        /// Gets or sets the 심각도
        /// </summary>
        public int s_lvl
        {
            get => _s_lvl;
            set => SetValue(ref _s_lvl, value);
        }

        private int _rpn;
        /// <summary>
        /// Gets or sets the 발생도
        /// </summary>
        public int rpn
        {
            get => _rpn;
            set => SetValue(ref _rpn, value);
        }

        private string _memo1 = "";
        /// <summary>
        /// Gets or sets the 부적합내용
        /// </summary>
        public string memo1
        {
            get => _memo1;
            set => SetValue(ref _memo1, value);
        }

        private string _car_no = "";
        /// <summary>
        /// Gets or sets the Car번호
        /// </summary>
        public string car_no
        {
            get => _car_no;
            set => SetValue(ref _car_no, value);
        }

        private string _team1 = "";
        /// <summary>
        /// Gets or sets the 개선팀
        /// </summary>
        public string team1
        {
            get => _team1;
            set => SetValue(ref _team1, value);
        }

        private string _who = "";
        /// <summary>
        /// Gets or sets the 누가
        /// </summary>
        public string who
        {
            get => _who;
            set => SetValue(ref _who, value);
        }

        private string _wht = "";
        /// <summary>
        /// Gets or sets the 모델
        /// </summary>
        public string wht
        {
            get => _wht;
            set => SetValue(ref _wht, value);
        }

        private string _whn = "";
        /// <summary>
        /// Gets or sets the 시간
        /// </summary>
        public string whn
        {
            get => _whn;
            set => SetValue(ref _whn, value);
        }

        private string _whr = "";
        /// <summary>
        /// Gets or sets the 장소
        /// </summary>
        public string whr
        {
            get => _whr;
            set => SetValue(ref _whr, value);
        }

        private string _d_why = "";
        /// <summary>
        /// Gets or sets the 불량현상
        /// </summary>
        public string d_why
        {
            get => _d_why;
            set => SetValue(ref _d_why, value);
        }

        private string _how1 = "";
        /// <summary>
        /// Gets or sets the 수량
        /// </summary>
        public string how1
        {
            get => _how1;
            set => SetValue(ref _how1, value);
        }

        private string _how2 = "";
        /// <summary>
        /// Gets or sets the 빈도
        /// </summary>
        public string how2
        {
            get => _how2;
            set => SetValue(ref _how2, value);
        }

        private string _memo2 = "";
        /// <summary>
        /// Gets or sets the 봉쇄조치
        /// </summary>
        public string memo2
        {
            get => _memo2;
            set => SetValue(ref _memo2, value);
        }

        private string _why1 = "";
        /// <summary>
        /// Gets or sets the 1 Why
        /// </summary>
        public string why1
        {
            get => _why1;
            set => SetValue(ref _why1, value);
        }

        private string _why2 = "";
        /// <summary>
        /// Gets or sets the 2 Why
        /// </summary>
        public string why2
        {
            get => _why2;
            set => SetValue(ref _why2, value);
        }

        private string _why3 = "";
        /// <summary>
        /// Gets or sets the 3 Why
        /// </summary>
        public string why3
        {
            get => _why3;
            set => SetValue(ref _why3, value);
        }

        private string _why4 = "";
        /// <summary>
        /// Gets or sets the 4 Why
        /// </summary>
        public string why4
        {
            get => _why4;
            set => SetValue(ref _why4, value);
        }

        private string _why5 = "";
        /// <summary>
        /// Gets or sets the 5 Why
        /// </summary>
        public string why5
        {
            get => _why5;
            set => SetValue(ref _why5, value);
        }

        private string _memo3 = "";
        /// <summary>
        /// Gets or sets the 조치내용
        /// </summary>
        public string memo3
        {
            get => _memo3;
            set => SetValue(ref _memo3, value);
        }

        private string _team2 = "";
        /// <summary>
        /// Gets or sets the 부서
        /// </summary>
        public string team2
        {
            get => _team2;
            set => SetValue(ref _team2, value);
        }

        private string _person1 = "";
        /// <summary>
        /// Gets or sets the 담당
        /// </summary>
        public string person1
        {
            get => _person1;
            set => SetValue(ref _person1, value);
        }

        private string _end_date = "";
        /// <summary>
        /// Gets or sets the 완료일
        /// </summary>
        public string end_date
        {
            get => _end_date;
            set => SetValue(ref _end_date, value);
        }

        private string _cmd_date = "";
        /// <summary>
        /// Gets or sets the 적용일
        /// </summary>
        public string cmd_date
        {
            get => _cmd_date;
            set => SetValue(ref _cmd_date, value);
        }

        private string _memo4 = "";
        /// <summary>
        /// Gets or sets the 문서 재발여부
        /// </summary>
        public string memo4
        {
            get => _memo4;
            set => SetValue(ref _memo4, value);
        }

        private string _is_end1 = "";
        /// <summary>
        /// Gets or sets the 완료여부
        /// </summary>
        public string is_end1
        {
            get => _is_end1;
            set => SetValue(ref _is_end1, value);
        }

        private string _person2 = "";
        /// <summary>
        /// Gets or sets the 검증자
        /// </summary>
        public string person2
        {
            get => _person2;
            set => SetValue(ref _person2, value);
        }

        private string _prb_date = "";
        /// <summary>
        /// Gets or sets the 검증일자
        /// </summary>
        public string prb_date
        {
            get => _prb_date;
            set => SetValue(ref _prb_date, value);
        }

        private string _std_nm = "";
        /// <summary>
        /// Gets or sets the 표준명
        /// </summary>
        public string std_nm
        {
            get => _std_nm;
            set => SetValue(ref _std_nm, value);
        }

        private string _is_cmd = "";
        /// <summary>
        /// Gets or sets the 적용여부
        /// </summary>
        public string is_cmd
        {
            get => _is_cmd;
            set => SetValue(ref _is_cmd, value);
        }

        private string _doc_no = "";
        /// <summary>
        /// Gets or sets the 문서번호
        /// </summary>
        public string doc_no
        {
            get => _doc_no;
            set => SetValue(ref _doc_no, value);
        }

        private string _is_end2 = "";
        /// <summary>
        /// Gets or sets the 완료여부 2
        /// </summary>
        public string is_end2
        {
            get => _is_end2;
            set => SetValue(ref _is_end2, value);
        }

        private string _stat = "";
        /// <summary>
        /// Gets or sets the 상태
        /// </summary>
        public string stat
        {
            get => _stat;
            set => SetValue(ref _stat, value);
        }
        #endregion

        public AbnormalityModel(ReportItem r)
        {
            _itm_nm = r.ITM_CD;
            _cont_seq = r.CONT_CD;
            _chk_date = r.CHK_DATE;
            _res_date = r.RSE_DATE;
            _res_type = r.RSE_TYPE;
            _r_lvl = r.R_LVL;
            _s_lvl = r.S_LVL;
            _rpn = r.RPN;
            _memo1 = r.MEMO1;
            _car_no = r.CAR_NO;
            _team1 = r.TEAM1;
            _who = r.WHO;
            _wht = r.WHT;
            _whn = r.WHN;
            _whr = r.WHR;
            _d_why = r.D_WHY;
            _how1 = r.HOW1;
            _how2 = r.HOW2;
            _memo2 = r.MEMO2;
            _why1 = r.WHY1;
            _why2 = r.WHY2;
            _why3 = r.WHY3;
            _why4 = r.WHY4;
            _why5 = r.WHY5;
            _memo3 = r.MEMO3;
            _team2 = r.TEAM2;
            _person1 = r.PERSON1;
            _end_date = r.END_DATE;
            _cmd_date = r.CMD_DATE;
            _memo4 = r.MEMO4;
            _is_end1 = r.IS_END1;
            _person2 = r.PERSON2;
            _prb_date = r.PRB_DATE;
            _std_nm = r.STD_NM;
            _is_cmd = r.IS_CMD;
            _doc_no = r.DOC_NO;
            _is_end2 = r.IS_END2;
            _stat = r.STAT;
        }
    }
}
