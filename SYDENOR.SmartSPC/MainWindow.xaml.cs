using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace SYDENOR.SmartSPC
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            // The window has no system frame (WindowStyle None); without this limit a maximized
            // window would also cover the task bar.
            MaxHeight = SystemParameters.MaximizedPrimaryScreenHeight;
        }

        #region Window frame
        private void OnDragAreaMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                ToggleMaximize();
                return;
            }

            if (e.ButtonState == MouseButtonState.Pressed)
                DragMove();
        }

        private void OnMinimizeClick(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void OnMaximizeClick(object sender, RoutedEventArgs e)
        {
            ToggleMaximize();
        }

        private void ToggleMaximize()
        {
            WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
        }
        #endregion

        #region Menu
        /// <summary>
        /// Runs the selected entry's command (MainWindowViewModel.CommandMenu) with the entry. A
        /// null selection (the menus rebuilt at the next login) is ignored.
        /// </summary>
        private void OnMenuSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            Models.MenuItem menu = e.NewValue as Models.MenuItem;
            if (menu == null || menu.Command == null)
                return;

            if (menu.Command.CanExecute(menu))
                menu.Command.Execute(menu);
        }
        #endregion

        #region Login
        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            MainWindowViewModel viewModel = DataContext as MainWindowViewModel;
            if (viewModel != null)
                viewModel.LoginContent.Password = PasswordInput.Password;
        }

        /// <summary>
        /// Each time the login panel appears (start, logout) the password box takes the
        /// password LoginContent holds (emptied by a logout) and the first empty field gets the
        /// focus.
        /// </summary>
        private void OnLoginPanelIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.NewValue)
                return;

            MainWindowViewModel viewModel = DataContext as MainWindowViewModel;
            if (viewModel == null)
                return;

            PasswordInput.Password = viewModel.LoginContent.Password ?? "";

            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
            {
                if (string.IsNullOrEmpty(viewModel.LoginContent.ID))
                    IdInput.Focus();
                else
                    PasswordInput.Focus();
            }));
        }
        #endregion
    }
}
