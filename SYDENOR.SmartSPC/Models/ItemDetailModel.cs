using SYDENOR.SmartSPC.Common.BaseNotify;

namespace SYDENOR.SmartSPC.Models
{
    /// <summary>
    /// Item detail shown by the item master popups. The properties are named exactly as the
    /// members of ItemDataDetail, which fills them.
    /// </summary>
    public class ItemDetailModel : BindableAndDisposable
    {
        #region Properties
        private string _itm_nm = "";
        /// <summary>
        /// Gets or sets the 품목명
        /// </summary>
        public string itm_nm
        {
            get => _itm_nm;
            set => SetValue(ref _itm_nm, value);
        }

        private string _mdl_cd = "";
        /// <summary>
        /// Gets or sets the Model Code
        /// </summary>
        public string mdl_cd
        {
            get => _mdl_cd;
            set => SetValue(ref _mdl_cd, value);
        }

        private string _prd_cd = "";
        /// <summary>
        /// Gets or sets the 제품코드
        /// </summary>
        public string prd_cd
        {
            get => _prd_cd;
            set => SetValue(ref _prd_cd, value);
        }

        private string _cust_nm = "";
        /// <summary>
        /// Gets or sets the 고객정보
        /// </summary>
        public string cust_nm
        {
            get => _cust_nm;
            set => SetValue(ref _cust_nm, value);
        }

        private string _probe_unit = "";
        /// <summary>
        /// Gets or sets the 단위
        /// </summary>
        public string probe_unit
        {
            get => _probe_unit;
            set => SetValue(ref _probe_unit, value);
        }

        private string _lot_ut = "";
        /// <summary>
        /// Gets or sets the 제조번호 단위
        /// </summary>
        public string lot_ut
        {
            get => _lot_ut;
            set => SetValue(ref _lot_ut, value);
        }

        private int _row_cnt;
        /// <summary>
        /// Gets or sets the 한번에 수집하는 측정값 수
        /// </summary>
        public int row_cnt
        {
            get => _row_cnt;
            set => SetValue(ref _row_cnt, value);
        }

        private string _etc = "";
        /// <summary>
        /// Gets or sets the 기타
        /// </summary>
        public string etc
        {
            get => _etc;
            set => SetValue(ref _etc, value);
        }

        private string _etc1 = "";
        /// <summary>
        /// Gets or sets the 기타1
        /// </summary>
        public string etc1
        {
            get => _etc1;
            set => SetValue(ref _etc1, value);
        }

        private string _etc2 = "";
        /// <summary>
        /// Gets or sets the 기타2
        /// </summary>
        public string etc2
        {
            get => _etc2;
            set => SetValue(ref _etc2, value);
        }

        private decimal _usl;
        /// <summary>
        /// Gets or sets the Upper Spec Limit
        /// </summary>
        public decimal usl
        {
            get => _usl;
            set => SetValue(ref _usl, value);
        }

        private decimal _lsl;
        /// <summary>
        /// Gets or sets the Lower Spec Limit
        /// </summary>
        public decimal lsl
        {
            get => _lsl;
            set => SetValue(ref _lsl, value);
        }

        private decimal _ucl;
        /// <summary>
        /// Gets or sets the Upper Control Limit
        /// </summary>
        public decimal ucl
        {
            get => _ucl;
            set => SetValue(ref _ucl, value);
        }

        private decimal _lcl;
        /// <summary>
        /// Gets or sets the Lower Control Limit
        /// </summary>
        public decimal lcl
        {
            get => _lcl;
            set => SetValue(ref _lcl, value);
        }

        private decimal _cl;
        /// <summary>
        /// Gets or sets the Control Limit
        /// </summary>
        public decimal cl
        {
            get => _cl;
            set => SetValue(ref _cl, value);
        }

        private string _cont_nm = "";
        /// <summary>
        /// Gets or sets the Plan 명
        /// </summary>
        public string cont_nm
        {
            get => _cont_nm;
            set => SetValue(ref _cont_nm, value);
        }

        private string _anmy_nm = "";
        /// <summary>
        /// Gets or sets the 설비명
        /// </summary>
        public string anmy_nm
        {
            get => _anmy_nm;
            set => SetValue(ref _anmy_nm, value);
        }

        private string _fac_nm = "";
        /// <summary>
        /// Gets or sets the 사업장명
        /// </summary>
        public string fac_nm
        {
            get => _fac_nm;
            set => SetValue(ref _fac_nm, value);
        }

        private string _ln_nm = "";
        /// <summary>
        /// Gets or sets the 라인명
        /// </summary>
        public string ln_nm
        {
            get => _ln_nm;
            set => SetValue(ref _ln_nm, value);
        }

        private string _mp_nm = "";
        /// <summary>
        /// Gets or sets the 측정점 명
        /// </summary>
        public string mp_nm
        {
            get => _mp_nm;
            set => SetValue(ref _mp_nm, value);
        }

        private string _partner = "";
        /// <summary>
        /// Gets or sets the 협력업체
        /// </summary>
        public string partner
        {
            get => _partner;
            set => SetValue(ref _partner, value);
        }

        private string _eq_nm = "";
        /// <summary>
        /// Gets or sets the 설비 명
        /// </summary>
        public string eq_nm
        {
            get => _eq_nm;
            set => SetValue(ref _eq_nm, value);
        }
        #endregion

        /// <summary>
        /// Resets every property to empty text or zero.
        /// </summary>
        public void Clear()
        {
            itm_nm = string.Empty;
            mdl_cd = string.Empty;
            prd_cd = string.Empty;
            cust_nm = string.Empty;
            probe_unit = string.Empty;
            lot_ut = string.Empty;
            row_cnt = 0;
            etc = string.Empty;
            etc1 = string.Empty;
            etc2 = string.Empty;
            usl = 0;
            lsl = 0;
            ucl = 0;
            lcl = 0;
            cl = 0;
            cont_nm = string.Empty;
            anmy_nm = string.Empty;
            fac_nm = string.Empty;
            ln_nm = string.Empty;
            mp_nm = string.Empty;
            partner = string.Empty;
            eq_nm = string.Empty;
        }
    }
}
