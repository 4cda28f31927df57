using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using SYDENOR.SmartSPC.Common;
using SYDENOR.SmartSPC.Common.BaseNotify;

using MessageBox = SYDENOR.SmartSPC.Common.MessageBox;

namespace SYDENOR.SmartSPC.Models
{
    public delegate void CheckedChangedEventHandler(bool isChecked);

    /// <summary>
    /// The search filter every screen shares. The option lists come from the server (api/filter);
    /// each starts with a placeholder of Order 0 that means "not chosen", the options follow with
    /// Order 1..n and CodeName = the value. Choosing a product reloads the management list, and
    /// choosing a product and a management code loads their limits.
    /// </summary>
    public class FilterModel : BindableAndDisposable
    {
        /// <summary>
        /// Raised when IsChecked changes and by AddCheckedChangedEvent, so the chart view redraws
        /// its constant lines (solid when checked, dashed when not).
        /// </summary>
        public event CheckedChangedEventHandler CheckedChangedEvent;

        #region Option lists
        public ObservableCollection<CodeModel> ProductCodes { get; } = new ObservableCollection<CodeModel>();
        public ObservableCollection<CodeModel> ManagementCodes { get; } = new ObservableCollection<CodeModel>();
        public ObservableCollection<CodeModel> FacilityCodes { get; } = new ObservableCollection<CodeModel>();
        public ObservableCollection<CodeModel> CustomerCodes { get; } = new ObservableCollection<CodeModel>();
        public ObservableCollection<CodeModel> FactoriesCodes { get; } = new ObservableCollection<CodeModel>();
        public ObservableCollection<CodeModel> LineCodes { get; } = new ObservableCollection<CodeModel>();
        public ObservableCollection<CodeModel> ProcessCodes { get; } = new ObservableCollection<CodeModel>();
        public ObservableCollection<CodeModel> ModelCodes { get; } = new ObservableCollection<CodeModel>();
        public ObservableCollection<CodeModel> ItemCodes { get; } = new ObservableCollection<CodeModel>();
        public ObservableCollection<CodeModel> ShapesCodes { get; } = new ObservableCollection<CodeModel>();
        public ObservableCollection<CodeModel> DefaultValueCodes { get; } = new ObservableCollection<CodeModel>();
        public ObservableCollection<CodeModel> LotUnitCodes { get; } = new ObservableCollection<CodeModel>();
        #endregion

        #region Selections
        // A combo box whose list is cleared pushes null back; null is ignored so the selections
        // are never null once Initial has run.

        private CodeModel _SelectedProduct;
        public CodeModel SelectedProduct
        {
            get => _SelectedProduct;
            set
            {
                if (value == null) return;
                if (SetValue(ref _SelectedProduct, value))
                    LoadManagementCodes();
            }
        }

        private CodeModel _SelectedManagement;
        public CodeModel SelectedManagement
        {
            get => _SelectedManagement;
            set
            {
                if (value == null) return;
                if (SetValue(ref _SelectedManagement, value))
                    LoadLimit();
            }
        }

        private CodeModel _SelectedFacility;
        public CodeModel SelectedFacility
        {
            get => _SelectedFacility;
            set { if (value != null) SetValue(ref _SelectedFacility, value); }
        }

        private CodeModel _SelectedCustomer;
        public CodeModel SelectedCustomer
        {
            get => _SelectedCustomer;
            set { if (value != null) SetValue(ref _SelectedCustomer, value); }
        }

        private CodeModel _SelectedFactories;
        public CodeModel SelectedFactories
        {
            get => _SelectedFactories;
            set { if (value != null) SetValue(ref _SelectedFactories, value); }
        }

        private CodeModel _SelectedLine;
        public CodeModel SelectedLine
        {
            get => _SelectedLine;
            set { if (value != null) SetValue(ref _SelectedLine, value); }
        }

        private CodeModel _SelectedProcess;
        public CodeModel SelectedProcess
        {
            get => _SelectedProcess;
            set { if (value != null) SetValue(ref _SelectedProcess, value); }
        }

        private CodeModel _SelectedModel;
        public CodeModel SelectedModel
        {
            get => _SelectedModel;
            set { if (value != null) SetValue(ref _SelectedModel, value); }
        }

        private CodeModel _SelectedItem;
        public CodeModel SelectedItem
        {
            get => _SelectedItem;
            set { if (value != null) SetValue(ref _SelectedItem, value); }
        }

        private CodeModel _SelectedShapes;
        public CodeModel SelectedShapes
        {
            get => _SelectedShapes;
            set { if (value != null) SetValue(ref _SelectedShapes, value); }
        }

        private CodeModel _SelectedDefaultValue;
        public CodeModel SelectedDefaultValue
        {
            get => _SelectedDefaultValue;
            set { if (value != null) SetValue(ref _SelectedDefaultValue, value); }
        }

        private CodeModel _SelectedLotUnit;
        public CodeModel SelectedLotUnit
        {
            get => _SelectedLotUnit;
            set { if (value != null) SetValue(ref _SelectedLotUnit, value); }
        }
        #endregion

        #region Limits
        private decimal? _LSL;
        public decimal? LSL
        {
            get => _LSL;
            set => SetValue(ref _LSL, value);
        }

        private decimal? _USL;
        public decimal? USL
        {
            get => _USL;
            set => SetValue(ref _USL, value);
        }

        private decimal? _LCL;
        public decimal? LCL
        {
            get => _LCL;
            set => SetValue(ref _LCL, value);
        }

        private decimal? _UCL;
        public decimal? UCL
        {
            get => _UCL;
            set => SetValue(ref _UCL, value);
        }

        private decimal? _CL;
        public decimal? CL
        {
            get => _CL;
            set => SetValue(ref _CL, value);
        }

        private int _SampleCount;
        /// <summary>
        /// Values per subgroup (the item's row_cnt); 0 when unknown.
        /// </summary>
        public int SampleCount
        {
            get => _SampleCount;
            set => SetValue(ref _SampleCount, value);
        }
        #endregion

        #region Panel state set by the screens
        private string _SearchTitle = "";
        public string SearchTitle
        {
            get => _SearchTitle;
            set
            {
                // Each screen sets its title; only the KPI screen hides it afterwards, so the
                // title shows again on the next screen.
                SetValue(ref _SearchTitle, value);
                IsShowTitle = Visibility.Visible;
            }
        }

        private Visibility _LimitVisible = Visibility.Visible;
        public Visibility LimitVisible
        {
            get => _LimitVisible;
            set => SetValue(ref _LimitVisible, value);
        }

        private Visibility _IsShowCommandSearch = Visibility.Visible;
        public Visibility IsShowCommandSearch
        {
            get => _IsShowCommandSearch;
            set => SetValue(ref _IsShowCommandSearch, value);
        }

        private Visibility _IsShowCommandSearchInitial = Visibility.Visible;
        public Visibility IsShowCommandSearchInitial
        {
            get => _IsShowCommandSearchInitial;
            set => SetValue(ref _IsShowCommandSearchInitial, value);
        }

        private Visibility _IsShowTitle = Visibility.Visible;
        public Visibility IsShowTitle
        {
            get => _IsShowTitle;
            set => SetValue(ref _IsShowTitle, value);
        }

        private bool _IsChecked;
        public bool IsChecked
        {
            get => _IsChecked;
            set
            {
                if (SetValue(ref _IsChecked, value))
                    CheckedChangedEvent?.Invoke(value);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reloads every option list from the server and resets every choice to its placeholder,
        /// which also clears the limits. The parameter is the command parameter and is not used.
        /// </summary>
        public void Initial(object obj)
        {
            FilterValueList values = SPC.PostFilterValue(new FilterValue());

            SetCodes(ProductCodes, "제품", values?.itm_cd);
            SetCodes(FacilityCodes, "설비", values?.eq_cd);
            SetCodes(CustomerCodes, "고객사", values?.cust_cd);
            SetCodes(FactoriesCodes, "공장", values?.lvl1);
            SetCodes(LineCodes, "라인", values?.lvl2);
            SetCodes(ProcessCodes, "공정", values?.lvl3);
            SetCodes(ModelCodes, "모델", values?.mdl_cd);
            SetCodes(ItemCodes, "제품코드", values?.prd_cd);
            SetCodes(ShapesCodes, "형태", Info.Shapes);
            SetCodes(DefaultValueCodes, "규격", Info.DefaultValues);
            SetCodes(LotUnitCodes, "Lot 단위", values?.lot_ut);

            // The lists hold new placeholder objects, so each assignment below is a change; the
            // product's reloads the management list and resets the limits.
            SelectedProduct = ProductCodes[0];
            SelectedFacility = FacilityCodes[0];
            SelectedCustomer = CustomerCodes[0];
            SelectedFactories = FactoriesCodes[0];
            SelectedLine = LineCodes[0];
            SelectedProcess = ProcessCodes[0];
            SelectedModel = ModelCodes[0];
            SelectedItem = ItemCodes[0];
            SelectedShapes = ShapesCodes[0];
            SelectedDefaultValue = DefaultValueCodes[0];
            SelectedLotUnit = LotUnitCodes[0];
        }

        /// <summary>
        /// True when a product and a management code are chosen; otherwise tells the user what is
        /// missing and returns false.
        /// </summary>
        public bool VerifyConditionData()
        {
            List<string> missing = new List<string>();
            if (SelectedProduct == null || SelectedProduct.Order == 0)
                missing.Add("제품");
            if (SelectedManagement == null || SelectedManagement.Order == 0)
                missing.Add("관리항목");

            if (missing.Count == 0)
                return true;

            MessageBox.Show(string.Format("검색을 하려면 {0}을 선택하셔야 합니다.", string.Join(", ", missing)));
            return false;
        }

        /// <summary>
        /// Raises CheckedChangedEvent once with the current IsChecked, so the view draws the lines
        /// of a new search in the current style.
        /// </summary>
        public void AddCheckedChangedEvent()
        {
            CheckedChangedEvent?.Invoke(IsChecked);
        }

        private void LoadManagementCodes()
        {
            FilterValue value = new FilterValue();
            value.itm_cd = SelectedProduct.Order > 0 ? SelectedProduct.CodeName : null;

            FilterValueList values = SPC.PostFilterValue(value);
            SetCodes(ManagementCodes, "관리항목", values?.cont_cd);
            SelectedManagement = ManagementCodes[0];
        }

        private void LoadLimit()
        {
            LSL = null;
            USL = null;
            LCL = null;
            UCL = null;
            CL = null;
            SampleCount = 0;

            if (SelectedProduct == null || SelectedProduct.Order == 0 || SelectedManagement.Order == 0)
                return;

            GetLimit limit = SPC.PostLimit(SelectedProduct.CodeName, SelectedManagement.CodeName);
            if (limit == null)
                return;

            LSL = limit.lsl;
            USL = limit.usl;
            LCL = limit.lcl;
            UCL = limit.ucl;
            CL = limit.cl;
            SampleCount = limit.row_cnt;
        }

        private static void SetCodes(ObservableCollection<CodeModel> codes, string placeholder, IEnumerable<string> values)
        {
            codes.Clear();
            codes.Add(new CodeModel("", placeholder, 0));

            if (values == null)
                return;

            int order = 1;
            foreach (string value in values.Where(v => !string.IsNullOrEmpty(v)))
                codes.Add(new CodeModel(value, value, order++));
        }
        #endregion
    }
}
