using System.Windows;
using System.Windows.Input;
using SYDENOR.SmartSPC.Common.BaseNotify;

namespace SYDENOR.SmartSPC.Models
{
    /// <summary>
    /// The login panel of the main window: what the user types (ID, Password, HOST_URL, IsSave)
    /// and what the server answers (UserName, LogoName, VND_SVC_SEQ, filled by SPC.PostLogin).
    /// </summary>
    public class LoginContent : ContentModel
    {
        #region Properties
        private string _Header = "";
        public string Header
        {
            get => _Header;
            set => SetValue(ref _Header, value);
        }

        private string _ID = "";
        public string ID
        {
            get => _ID;
            set => SetValue(ref _ID, value);
        }

        private string _Password = "";
        /// <summary>
        /// Set from the view's PasswordBox, which cannot be bound.
        /// </summary>
        public string Password
        {
            get => _Password;
            set => SetValue(ref _Password, value);
        }

        private string _HOST_URL = Defineds.HOST_URL;
        public string HOST_URL
        {
            get => _HOST_URL;
            set => SetValue(ref _HOST_URL, value);
        }

        private bool _IsSave;
        /// <summary>
        /// When true, a successful login writes ID and HOST_URL to the configuration file.
        /// </summary>
        public bool IsSave
        {
            get => _IsSave;
            set => SetValue(ref _IsSave, value);
        }

        private string _UserName = "";
        public string UserName
        {
            get => _UserName;
            set => SetValue(ref _UserName, value);
        }

        private string _LogoName = "";
        public string LogoName
        {
            get => _LogoName;
            set => SetValue(ref _LogoName, value);
        }

        private int _VND_SVC_SEQ;
        public int VND_SVC_SEQ
        {
            get => _VND_SVC_SEQ;
            set => SetValue(ref _VND_SVC_SEQ, value);
        }

        private Visibility _IsShow = Visibility.Collapsed;
        public Visibility IsShow
        {
            get => _IsShow;
            set => SetValue(ref _IsShow, value);
        }

        public ICommand CommandLogin { get; set; }

        public ICommand CommandExit { get; set; }
        #endregion

        /// <summary>
        /// Forgets the logged-in session. HOST_URL is kept; the caller reloads ID and HOST_URL from
        /// the configuration file afterwards.
        /// </summary>
        public void Clear()
        {
            ID = "";
            Password = "";
            UserName = "";
            LogoName = "";
            VND_SVC_SEQ = 0;
        }
    }
}
