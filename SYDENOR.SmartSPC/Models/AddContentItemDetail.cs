/*
 * Popup content that shows one item's detail and offers a single close command. The owner sets
 * ItemDetail to the item to show; until then it holds an empty ItemDetailModel.
 */
using SYDENOR.SmartSPC.Common;
using SYDENOR.SmartSPC.Common.BaseNotify;
using SYDENOR.SmartSPC.Common.Command;
using System.Windows.Input;

namespace SYDENOR.SmartSPC.Models
{
    /// <summary>
    /// Read-only popup content showing one item's detail.
    /// </summary>
    public class AddContentItemDetail : ContentModel
    {
        private ItemDetailModel _ItemDetail = new ItemDetailModel();

        public ItemDetailModel ItemDetail
        {
            get { return _ItemDetail; }
            set { SetValue(ref _ItemDetail, value); }
        }

        public ICommand CommandClose { get; private set; }

        public AddContentItemDetail()
        {
            CommandClose = new RelayCommand(OnClose);
        }

        /// <summary>
        /// Closes the topmost popup, which ends the modal Info.ShowPopup call that opened it.
        /// </summary>
        private void OnClose(object obj)
        {
            Info.ClosePopup();
        }
    }
}
