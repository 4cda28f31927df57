using SYDENOR.SmartSPC.Common.BaseNotify;

namespace SYDENOR.SmartSPC.Models
{
    /// <summary>
    /// One row of the item master list. An item is keyed by ProductName (item name) and
    /// Management (management code) together.
    /// </summary>
    public class ItemModel : BindableAndDisposable
    {
        #region Properties
        private bool _IsSelected;
        /// <summary>
        /// Gets or sets whether the row is checked
        /// </summary>
        public bool IsSelected
        {
            get => _IsSelected;
            set => SetValue(ref _IsSelected, value);
        }

        private string _ProductName = "";
        /// <summary>
        /// Gets or sets the item name (itm_nm)
        /// </summary>
        public string ProductName
        {
            get => _ProductName;
            set => SetValue(ref _ProductName, value);
        }

        private string _Management = "";
        /// <summary>
        /// Gets or sets the management code (cont_cd)
        /// </summary>
        public string Management
        {
            get => _Management;
            set => SetValue(ref _Management, value);
        }

        private string _Factory = "";
        /// <summary>
        /// Gets or sets the factory name (l1)
        /// </summary>
        public string Factory
        {
            get => _Factory;
            set => SetValue(ref _Factory, value);
        }

        private string _Line = "";
        /// <summary>
        /// Gets or sets the line name (l2)
        /// </summary>
        public string Line
        {
            get => _Line;
            set => SetValue(ref _Line, value);
        }

        private string _Process = "";
        /// <summary>
        /// Gets or sets the process name (l3)
        /// </summary>
        public string Process
        {
            get => _Process;
            set => SetValue(ref _Process, value);
        }

        private string _ModelCode = "";
        /// <summary>
        /// Gets or sets the model code (mdl_cd)
        /// </summary>
        public string ModelCode
        {
            get => _ModelCode;
            set => SetValue(ref _ModelCode, value);
        }

        private string _ProductCode = "";
        /// <summary>
        /// Gets or sets the product code (prd_cd)
        /// </summary>
        public string ProductCode
        {
            get => _ProductCode;
            set => SetValue(ref _ProductCode, value);
        }

        private string _LotUnit = "";
        /// <summary>
        /// Gets or sets the lot unit (lot_ut)
        /// </summary>
        public string LotUnit
        {
            get => _LotUnit;
            set => SetValue(ref _LotUnit, value);
        }
        #endregion
    }
}
