using SYDENOR.SmartSPC.Common.BaseNotify;
using System.Windows;

namespace SYDENOR.SmartSPC.Models
{
    /// <summary>
    /// State of the code master's add-code panel: its header and whether it is shown.
    /// </summary>
    public class AddCodeContent : BindableAndDisposable
    {
        private string _Header;
        private Visibility _IsShow = Visibility.Collapsed;

        public string Header
        {
            get { return _Header; }
            set { SetValue(ref _Header, value); }
        }

        public Visibility IsShow
        {
            get { return _IsShow; }
            set { SetValue(ref _IsShow, value); }
        }
    }
}
