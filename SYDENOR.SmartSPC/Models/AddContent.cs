/*
 * Backs the add-item popup. The constructor fills the factory and management lists; choosing a
 * factory rebuilds the line list, and the line's reset to its placeholder rebuilds the process
 * list, so every choice further down returns to its placeholder. On save the four chosen seqs and
 * the typed item detail are packed into one ItemDataAppend for the server, and the popup closes
 * only when the server accepts it.
 */
using SYDENOR.SmartSPC.Common;
using SYDENOR.SmartSPC.Common.BaseNotify;
using SYDENOR.SmartSPC.Common.Command;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace SYDENOR.SmartSPC.Models
{
    /// <summary>
    /// Popup content for adding an item. Factory, line and process cascade like the item master
    /// screen; each code's Order is its server seq, and the placeholders carry 0.
    /// </summary>
    public class AddContent : ContentModel
    {
        #region Fields

        /// <summary>
        /// The lists are created here so the constructor can fill them; nothing in this class
        /// replaces them, so bindings keep the same collection instances.
        /// </summary>
        private ItemDetailModel _ItemDetail                      = new ItemDetailModel();
        private ObservableCollection<CodeModel> _FactoriesCodes  = new ObservableCollection<CodeModel>();
        private ObservableCollection<CodeModel> _LineCodes       = new ObservableCollection<CodeModel>();
        private ObservableCollection<CodeModel> _ProcessCodes    = new ObservableCollection<CodeModel>();
        private ObservableCollection<CodeModel> _ManagementCodes = new ObservableCollection<CodeModel>();
        private CodeModel _SelectedFactories;
        private CodeModel _SelectedLine;
        private CodeModel _SelectedProcess;
        private CodeModel _SelectedManagement;

        #endregion

        #region Property binding

        public ItemDetailModel ItemDetail
        {
            get { return _ItemDetail; }
            private set { SetValue(ref _ItemDetail, value); }
        }

        public ObservableCollection<CodeModel> FactoriesCodes
        {
            get { return _FactoriesCodes; }
            private set { SetValue(ref _FactoriesCodes, value); }
        }

        public ObservableCollection<CodeModel> LineCodes
        {
            get { return _LineCodes; }
            private set { SetValue(ref _LineCodes, value); }
        }

        public ObservableCollection<CodeModel> ProcessCodes
        {
            get { return _ProcessCodes; }
            private set { SetValue(ref _ProcessCodes, value); }
        }

        public ObservableCollection<CodeModel> ManagementCodes
        {
            get { return _ManagementCodes; }
            private set { SetValue(ref _ManagementCodes, value); }
        }

        public CodeModel SelectedFactories
        {
            get { return _SelectedFactories; }
            set
            {
                // Null arrives when a bound combo box loses its selection; it is ignored.
                if (value == null) return;
                SetValue(ref _SelectedFactories, value);
                LineCodes.Clear();
                LineCodes.Add(new CodeModel("", "라인", 0));
                // A placeholder factory has Order 0, so no server lookup is made and the line list
                // holds just its placeholder; a real factory passes its seq to SPC.GetCodeDataList
                // to fill the list after the placeholder.
                if (value.Order > 0)
                {
                    SPC.GetCodeDataList(value.Order, LineCodes);
                }
                // Selecting the placeholder runs SelectedLine's setter, which resets the process
                // list the same way; choosing a factory with seq 12, for example, leaves line and
                // process both at Order 0 until the user picks a line. This runs even when the
                // same factory is chosen again, since SetValue's result is not checked.
                SelectedLine = LineCodes[0];
            }
        }

        public CodeModel SelectedLine
        {
            get { return _SelectedLine; }
            set
            {
                if (value == null) return;
                SetValue(ref _SelectedLine, value);
                ProcessCodes.Clear();
                ProcessCodes.Add(new CodeModel("", "공정", 0));
                if (value.Order > 0)
                {
                    // Same rule one level down: a line seq above 0 fills the process list.
                    SPC.GetCodeDataList(value.Order, ProcessCodes);
                }
                // Keeps SelectedProcess non-null, which OnSave relies on when it reads Order.
                SelectedProcess = ProcessCodes[0];
            }
        }

        public CodeModel SelectedProcess
        {
            get { return _SelectedProcess; }
            set
            {
                if (value == null) return;
                SetValue(ref _SelectedProcess, value);
            }
        }

        public CodeModel SelectedManagement
        {
            get { return _SelectedManagement; }
            set
            {
                if (value == null) return;
                SetValue(ref _SelectedManagement, value);
            }
        }

        #endregion

        #region Commands

        public ICommand CommandSave { get; private set; }
        public ICommand CommandCancel { get; private set; }

        #endregion

        #region + Constructors

        /// <summary>
        /// Factories hang under level-0 code "FAC" and management codes under level-0 code "CONT".
        /// </summary>
        public AddContent()
        {
            CommandSave   = new RelayCommand(OnSave);
            CommandCancel = new RelayCommand(OnCancel);

            FactoriesCodes.Add(new CodeModel("", "공장", 0));
            // GetCodeData finds the parent code, and its seq selects the codes appended after the
            // placeholder.
            SPC.GetCodeDataList(SPC.GetCodeData(0, "FAC").seq, FactoriesCodes);
            // Setting the placeholder also runs the cascade, so SelectedLine and SelectedProcess
            // are set before the popup appears and all four selections are non-null when OnSave
            // reads them.
            SelectedFactories = FactoriesCodes[0];

            ManagementCodes.Add(new CodeModel("", "관리항목", 0));
            SPC.GetCodeDataList(SPC.GetCodeData(0, "CONT").seq, ManagementCodes);
            SelectedManagement = ManagementCodes[0];
        }

        #endregion

        /// <summary>
        /// The server refuses an item without a name or with an unknown management seq; the popup
        /// then stays open with a message.
        /// </summary>
        private void OnSave(object obj)
        {
            ItemDataAppend item = new ItemDataAppend();
            // Placeholder selections are sent as seq 0; for example, saving with no line chosen
            // sends ln_seq 0.
            item.fac_seq    = SelectedFactories.Order;
            item.ln_seq     = SelectedLine.Order;
            item.mp_seq     = SelectedProcess.Order;
            item.cont_seq   = SelectedManagement.Order;
            // The typed values are copied unchecked, so whether they are valid rests on the
            // server's answer.
            item.itm_nm     = ItemDetail.itm_nm;
            item.mdl_cd     = ItemDetail.mdl_cd;
            item.prd_cd     = ItemDetail.prd_cd;
            item.cust_nm    = ItemDetail.cust_nm;
            item.partner    = ItemDetail.partner;
            item.lot_ut     = ItemDetail.lot_ut;
            item.row_cnt    = ItemDetail.row_cnt;
            item.probe_unit = ItemDetail.probe_unit;
            item.etc        = ItemDetail.etc;
            item.usl        = ItemDetail.usl;
            item.lsl        = ItemDetail.lsl;
            item.ucl        = ItemDetail.ucl;
            item.lcl        = ItemDetail.lcl;
            item.cl         = ItemDetail.cl;
            item.etc1       = ItemDetail.etc1;
            item.etc2       = ItemDetail.etc2;

            // On success the topmost popup closes and Info.ShowPopup returns; on failure a message
            // box appears and the entered values stay for correction.
            if (SPC.PostItemDataAppend(item))
            {
                Info.ClosePopup();
            }
            else
            {
                Common.MessageBox.Show("품목을 추가하지 못했습니다. 품목명과 관리항목을 확인하세요.");
            }
        }

        /// <summary>
        /// Closes the topmost popup without sending anything to the server.
        /// </summary>
        private void OnCancel(object obj)
        {
            Info.ClosePopup();
        }
    }
}
