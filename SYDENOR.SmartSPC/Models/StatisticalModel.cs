using SYDENOR.SmartSPC.Common.BaseNotify;

namespace SYDENOR.SmartSPC.Models
{
    /// <summary>
    /// One line of the statistics list (name and value), also exported to Excel.
    /// </summary>
    public class StatisticalModel : BindableAndDisposable
    {
        #region Properties
        private string _Name = "";
        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name
        {
            get => _Name;
            set => SetValue(ref _Name, value);
        }

        private decimal _Value;
        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public decimal Value
        {
            get => _Value;
            set => SetValue(ref _Value, value);
        }
        #endregion

        public StatisticalModel(string name, decimal value)
        {
            _Name = name;
            _Value = value;
        }
    }
}
