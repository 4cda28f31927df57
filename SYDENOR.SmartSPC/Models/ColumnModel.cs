using SYDENOR.SmartSPC.Common;
using SYDENOR.SmartSPC.Common.BaseNotify;

namespace SYDENOR.SmartSPC.Models
{
    /// <summary>
    /// One grid column of the raw data screens. FieldName is the RowModel property (or the
    /// positional X name read through RowModel's indexer) the column shows; Type chooses the cell
    /// template ("{Type}ColumnTemplate").
    /// </summary>
    public class ColumnModel : BindableAndDisposable
    {
        #region Properties
        private string _FieldName = "";
        /// <summary>
        /// Gets or sets the bound field name
        /// </summary>
        public string FieldName
        {
            get => _FieldName;
            set => SetValue(ref _FieldName, value);
        }

        private string _Header = "";
        /// <summary>
        /// Gets or sets the header text
        /// </summary>
        public string Header
        {
            get => _Header;
            set => SetValue(ref _Header, value);
        }

        private ColumnType _Type;
        /// <summary>
        /// Gets or sets the column type
        /// </summary>
        public ColumnType Type
        {
            get => _Type;
            set => SetValue(ref _Type, value);
        }

        private int _Order;
        /// <summary>
        /// Gets or sets the order
        /// </summary>
        public int Order
        {
            get => _Order;
            set => SetValue(ref _Order, value);
        }
        #endregion

        public ColumnModel(string fieldName, string header, ColumnType type, int order)
        {
            _FieldName = fieldName;
            _Header = header;
            _Type = type;
            _Order = order;
        }
    }
}
