using SYDENOR.SmartSPC.Common.BaseNotify;

namespace SYDENOR.SmartSPC.Models
{
    /// <summary>
    /// One entry of a code list (combo box). CodeName is the code sent to the server, Name the
    /// text shown, and Order the server seq of the code; the placeholder entries of the lists use
    /// Order 0 ("not chosen") or -1 (no child codes).
    /// </summary>
    public class CodeModel : BindableAndDisposable
    {
        #region Properties
        private string _CodeName = "";
        /// <summary>
        /// Gets or sets the code
        /// </summary>
        public string CodeName
        {
            get => _CodeName;
            set => SetValue(ref _CodeName, value);
        }

        private string _Name = "";
        /// <summary>
        /// Gets or sets the display name
        /// </summary>
        public string Name
        {
            get => _Name;
            set => SetValue(ref _Name, value);
        }

        private int _Order;
        /// <summary>
        /// Gets or sets the order (the seq of the code on the server)
        /// </summary>
        public int Order
        {
            get => _Order;
            set => SetValue(ref _Order, value);
        }
        #endregion

        public CodeModel(string code, string name, int order)
        {
            _CodeName = code;
            _Name = name;
            _Order = order;
        }
    }
}
