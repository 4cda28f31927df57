/*
 * Drives a three-level code picker of factories, lines and processes, each level filled by
 * SPC.GetCodeDataList using the parent's Order as its key. The constructor loads the factory list
 * under the code looked up as "FAC" and selects the first factory. From there each selection
 * setter clears and refills the level below, sets that level's enabled flag and selects its first
 * entry, so one assignment cascades down to the process list. A selection whose Order is -1 leaves
 * the level below empty and disabled. The add command fills in and shows the AddCodeContent panel,
 * and the delete command shows a message.
 */
using SYDENOR.SmartSPC.Common;
using SYDENOR.SmartSPC.Common.Command;
using SYDENOR.SmartSPC.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace SYDENOR.SmartSPC.Views
{
    public class CodeMasterViewModel : BaseViewModel
    {
        /// <summary>
        /// 공장 List
        /// </summary>
        ObservableCollection<CodeModel> _FactoriesCodes = new ObservableCollection<CodeModel>();
        public ObservableCollection<CodeModel> FactoriesCodes
        {
            get { return _FactoriesCodes; }
            private set { SetValue(ref _FactoriesCodes, value); }
        }

        /// <summary>
        /// 라인 List
        /// </summary>
        ObservableCollection<CodeModel> _LineCodes = new ObservableCollection<CodeModel>();
        public ObservableCollection<CodeModel> LineCodes
        {
            get { return _LineCodes; }
            private set { SetValue(ref _LineCodes, value); }
        }

        /// <summary>
        /// 공정 List
        /// </summary>
        ObservableCollection<CodeModel> _ProcessCodes = new ObservableCollection<CodeModel>();
        public ObservableCollection<CodeModel> ProcessCodes
        {
            get { return _ProcessCodes; }
            private set { SetValue(ref _ProcessCodes, value); }
        }

        /// <summary>
        /// 공장 선택자
        /// </summary>
        CodeModel _SelectedFactories;
        /// <summary>
        /// Clears LineCodes before any reload, so lines of the previous factory are never left
        /// listed. IsEnabledProcess is turned off before the line selection runs: if the new
        /// factory has no lines, SelectedLine ignores the null and the process list stays disabled.
        /// A non-empty line list turns it back on through SelectedLine.
        /// </summary>
        public CodeModel SelectedFactories
        {
            get { return _SelectedFactories; }
            set
            {
                SetValue(ref _SelectedFactories, value);
                LineCodes.Clear();
                if (value.Order == -1)
                {
                    IsEnabledLine = false;
                }
                else
                {
                    IsEnabledLine = true;
                    SPC.GetCodeDataList(_SelectedFactories.Order, LineCodes);
                }
                IsEnabledProcess = false;
                // The first line, if any, is selected; that selection cascades the reload into
                // processes. An empty list gives null, which SelectedLine ignores.
                SelectedLine = LineCodes.FirstOrDefault();
            }
        }

        /// <summary>
        /// 라인 선택자
        /// </summary>
        CodeModel _SelectedLine;
        public CodeModel SelectedLine
        {
            get { return _SelectedLine; }
            set
            {
                // Returning on null keeps the current line and its process list as they were, and
                // the Order check below is never reached with null.
                if (value == null) return;
                SetValue(ref _SelectedLine, value);
                ProcessCodes.Clear();
                if (value.Order == -1)
                {
                    IsEnabledProcess = false;
                }
                else
                {
                    IsEnabledProcess = true;
                    SPC.GetCodeDataList(_SelectedLine.Order, ProcessCodes);
                }
                // Same rule as for lines: the first process, or null when the list is empty.
                SelectedProcess = ProcessCodes.FirstOrDefault();
            }
        }

        /// <summary>
        /// 공정 선택자
        /// </summary>
        CodeModel _SelectedProcess;
        public CodeModel SelectedProcess
        {
            get { return _SelectedProcess; }
            set { SetValue(ref _SelectedProcess, value); }
        }

        bool _IsEnabledLine;
        public bool IsEnabledLine
        {
            get { return _IsEnabledLine; }
            private set { SetValue(ref _IsEnabledLine, value); }
        }

        bool _IsEnabledProcess;
        public bool IsEnabledProcess
        {
            get { return _IsEnabledProcess; }
            private set { SetValue(ref _IsEnabledProcess, value); }
        }

        /// <summary>
        /// Panel for creating a code; ShowAdd changes only its Header and IsShow and keeps this
        /// same instance.
        /// </summary>
        AddCodeContent _AddContentCodeGen = new AddCodeContent();
        public AddCodeContent AddContentCodeGen
        {
            get { return _AddContentCodeGen; }
            private set { SetValue(ref _AddContentCodeGen, value); }
        }


        public ICommand CommandAdd { get; private set; }
        public ICommand CommandDelete { get; private set; }

        public CodeMasterViewModel()
        {
            CommandAdd = new RelayCommand(ShowAdd);
            CommandDelete = new RelayCommand(OnDelete);

            // The seq of the code found by GetCodeData(0, "FAC") is the parent key for the factory
            // list. Indexing [0] needs at least one factory, and the assignment starts the cascade
            // that fills lines and processes.
            SPC.GetCodeDataList(SPC.GetCodeData(0, "FAC").seq, FactoriesCodes);
            SelectedFactories = FactoriesCodes[0];
        }

        private void OnDelete(object obj)
        {
            MessageBox.Show("Deleted", "Code");
        }

        private void ShowAdd(object obj)
        {
            // The command parameter goes into the header, e.g. "A" gives "코드생성 : A"; a null
            // parameter leaves nothing after the colon.
            AddContentCodeGen.Header = string.Format("코드생성 : {0}", obj);
            AddContentCodeGen.IsShow = System.Windows.Visibility.Visible;
        }
    }
}
