using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SYDENOR.SmartSPC.Common.BaseNotify;

namespace SYDENOR.SmartSPC.Common
{
    /// <summary>
    /// Program-wide lists filled once at start (MainWindowViewModel.InfoInitial) and the popup
    /// window service.
    /// </summary>
    public static class Info
    {
        #region Lists
        public static List<string> Factories { get; } = new List<string>();
        public static List<string> Lines { get; } = new List<string>();
        public static List<string> Process { get; } = new List<string>();
        public static List<string> ProductCodes { get; } = new List<string>();
        public static List<string> Facilities { get; } = new List<string>();
        public static List<string> ManagementCodes { get; } = new List<string>();

        /// <summary>
        /// Options of the filter's 형태 list.
        /// </summary>
        public static List<string> Shapes { get; } = new List<string>();

        /// <summary>
        /// Options of the filter's 규격 list.
        /// </summary>
        public static List<string> DefaultValues { get; } = new List<string>();
        #endregion

        #region Popup
        // Open popups, the topmost last.
        private static readonly List<PopupWindow> _Popups = new List<PopupWindow>();

        /// <summary>
        /// Shows the content in a modal popup window and returns when the popup closes.
        /// </summary>
        public static void ShowPopup(ContentModel content)
        {
            PopupWindowViewModel viewModel = new PopupWindowViewModel();
            viewModel.CurrentViewModel = content;

            PopupWindow window = new PopupWindow();
            window.DataContext = viewModel;
            window.Owner = ActiveWindow();

            _Popups.Add(window);
            try
            {
                window.ShowDialog();
            }
            finally
            {
                _Popups.Remove(window);
            }
        }

        /// <summary>
        /// Closes the topmost popup; does nothing when none is open.
        /// </summary>
        public static void ClosePopup()
        {
            PopupWindow window = _Popups.LastOrDefault();
            if (window != null)
                window.Close();
        }

        /// <summary>
        /// The window a dialog should belong to: the active one, else the main window (null when
        /// there is no visible window yet).
        /// </summary>
        internal static Window ActiveWindow()
        {
            Application app = Application.Current;
            if (app == null)
                return null;

            Window window = app.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
            if (window == null && app.MainWindow != null && app.MainWindow.IsVisible)
                window = app.MainWindow;
            return window;
        }
        #endregion
    }
}
