using System.Windows;

namespace SYDENOR.SmartSPC
{
    /// <summary>
    /// App.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // The view model is made first: it reads the configuration file and may report a
            // missing server address (and queue the shutdown) before the window appears.
            MainWindowViewModel viewModel = new MainWindowViewModel();

            // Qualified, because inside Application the simple name MainWindow is the property.
            global::SYDENOR.SmartSPC.MainWindow window = new global::SYDENOR.SmartSPC.MainWindow();
            window.DataContext = viewModel;
            window.Show();
        }
    }
}
