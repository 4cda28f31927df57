/*
 * Runs the main window: it reads a local ini file at startup, shows a login panel, and after a
 * successful server login builds the side menu tree, starts a one-second clock and opens the first
 * content screen. Every menu item carries CommandMenu, so clicks go to OnMenuChanged, which sets
 * the selection highlight and hands the menu type to ShowContentView. ShowContentView disposes the
 * current screen view model and creates the next one, passing the SPC, KPI and report screens the
 * Filter created at login. Logout clears the login fields, detaches the clock handler and rereads
 * the ini file. Closing stops the timer and shuts the application down.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using SYDENOR.SmartSPC.Common;
using SYDENOR.SmartSPC.Common.BaseNotify;
using SYDENOR.SmartSPC.Common.Command;
using SYDENOR.SmartSPC.Models;
using SYDENOR.SmartSPC.Properties;
using SYDENOR.SmartSPC.Views;
using SYDENOR.SmarrtSPC.Utilities;

using MenuItem = SYDENOR.SmartSPC.Models.MenuItem;
using ImageConverter = SYDENOR.SmarrtSPC.Utilities.ImageConverter;
using MessageBox = SYDENOR.SmartSPC.Common.MessageBox;

namespace SYDENOR.SmartSPC
{
    /// <summary>
    /// Holds the session state shared by the login panel, the menu tree and the content area.
    /// Properties with a backing field raise change notification through SetValue.
    /// </summary>
    public class MainWindowViewModel : BindableAndDisposable
    {
        #region Properties
        private string _Title = "";
        /// <summary>
        /// Gets or sets the title
        /// </summary>
        public string Title
        {
            get => _Title;
            private set => SetValue(ref _Title, value);
        }

        private string _LoginInfo = "";
        /// <summary>
        /// Gets or sets the login info
        /// </summary>
        public string LoginInfo
        {
            get => _LoginInfo;
            private set => SetValue(ref _LoginInfo, value);
        }

        private ImageSource _LogoImage;
        /// <summary>
        /// Gets or sets the logo image
        /// </summary>
        public ImageSource LogoImage
        {
            get => _LogoImage;
            private set => SetValue(ref _LogoImage, value);
        }

        /// <summary>
        /// Written only by timer_Tick in this class, once per second while a session is logged in.
        /// </summary>
        public DateTime _MainTime;
        /// <summary>
        /// Gets or sets the main time
        /// </summary>
        public DateTime MainTime
        {
            get => _MainTime;
            private set => SetValue(ref _MainTime, value);
        }

        /// <summary>
        /// Cleared and rebuilt by MenuInitial on each successful login.
        /// </summary>
        private ObservableCollection<MenuItem> _MainMenus = new ObservableCollection<MenuItem>();
        public ObservableCollection<MenuItem> MainMenus
        {
            get => _MainMenus;
            set => SetValue(ref _MainMenus, value);
        }

        /// <summary>
        /// Replaced by ShowContentView, which disposes the old value first. A menu type with no
        /// matching case leaves it null and sets Title to an empty string.
        /// </summary>
        public BaseViewModel _CurrentViewModel;
        /// <summary>
        /// Gets or sets the current view model
        /// </summary>
        public BaseViewModel CurrentViewModel
        {
            get => _CurrentViewModel;
            private set => SetValue(ref _CurrentViewModel, value);
        }

        /// <summary>
        /// Holds the ID, password and host URL typed on the login panel, plus the values read back
        /// after login (UserName, LogoName, VND_SVC_SEQ). LoadConfiguration fills it from the ini
        /// file and WriteConfiguration saves it.
        /// </summary>
        public LoginContent _LoginContent = new LoginContent();
        /// <summary>
        /// Gets or sets the login
        /// </summary>
        public LoginContent LoginContent
        {
            get => _LoginContent;
            private set => SetValue(ref _LoginContent, value);
        }

        private SearchModel _SearchCondition = new SearchModel();
        /// <summary>
        /// Gets or sets the search condition
        /// </summary>
        public SearchModel SearchCondition
        {
            get => _SearchCondition;
            set => SetValue(ref _SearchCondition, value);
        }

        /// <summary>
        /// Gets or sets the Logout command
        /// </summary>
        public ICommand CommandLogout { get; private set; }

        /// <summary>
        /// Gets or sets the menu command
        /// </summary>
        public ICommand CommandMenu { get; private set; }

        /// <summary>
        /// Gets or sets the WindowClose command
        /// </summary>
        public ICommand CommandWindowClose { get; private set; }

        /// <summary>
        /// When non-empty, LoadConfiguration uses this in place of the Login_ID read from the file.
        /// Nothing in this class assigns it.
        /// </summary>
        public string fileLoginID = string.Empty;
        public string fileHostURL = string.Empty;

        /// <summary>
        /// Created once and reused across logins. As a DispatcherTimer it ticks on the UI thread,
        /// so MainTime changes notify bindings on that thread.
        /// </summary>
        DispatcherTimer timer = new DispatcherTimer();

        /// <summary>
        /// A new instance is made at each login before any screen opens, and the same instance is
        /// handed to every filtered screen in that session.
        /// </summary>
        private FilterModel _Filter;
        /// <summary>
        /// Gets or sets the filter
        /// </summary>
        public FilterModel Filter
        {
            get => _Filter;
            set => SetValue(ref _Filter, value);
        }
        #endregion

        public MainWindowViewModel()
        {
            // Appends the fixed first entries to the shared Info lists before any screen reads
            // them. They are appended, not replaced.
            InfoInitial();

            // 환경설정파일을 읽음
            if (!LoadConfiguration())
            {
                // Shutdown only requests the end of the application. The constructor keeps running
                // and still wires the commands below.
                Application.Current.Shutdown();
            }

            // 메뉴 컨텐츠표시
            LoginContent.IsShow = Visibility.Visible;
            LoginContent.Header = "Smart SPC System";
            // The panel's exit button and the window's close command share OnWindowClose.
            LoginContent.CommandLogin = new RelayCommand(OnLogin);
            LoginContent.CommandExit = new RelayCommand(OnWindowClose);

            CommandLogout = new RelayCommand(OnLogout);
            CommandMenu = new RelayCommand(OnMenuChanged);
            CommandWindowClose = new RelayCommand(OnWindowClose);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            MainTime = DateTime.Now;
        }

        /// <summary>
        /// Seeds each Info list with one default entry, except Shapes and DefaultValues, which get
        /// two each.
        /// </summary>
        private void InfoInitial()
        {
            Info.Factories.Add("공장");
            Info.Lines.Add("라인");
            Info.Process.Add("공정");
            Info.ProductCodes.Add("제품코드");
            Info.Facilities.Add("제품코드");
            Info.ManagementCodes.Add("제품코드");
            Info.Shapes.Add("자동");
            Info.Shapes.Add("샘플");

            Info.DefaultValues.Add("양쪽");
            Info.DefaultValues.Add("한쪽");
        }

        /// <summary>
        /// Builds four top-level items. The MenuType argument is what OnMenuChanged and
        /// ShowContentView act on, and the third argument is the parent item. Data is the only top
        /// item built with the last argument true.
        /// </summary>
        private void MenuInitial()
        {
            try
            {
                // Needed because this runs on every login and would otherwise append a second copy
                // of the tree.
                MainMenus.Clear();

                // Each Bitmap is read from a resource (a new one on every read) and converted to an
                // image; the same bitmap is reused for all items until it is disposed and replaced.
                Bitmap bitMap = Resources.ico_setting;
                MenuItem dataMenu = new MenuItem("기준정보 관리", MenuType.Data, null, CommandMenu, ImageConverter.BitMapToBitmapImage(bitMap), true);
                dataMenu.Children.Add(new MenuItem("품목 마스터", MenuType.Item, dataMenu, CommandMenu, null, true));
                MainMenus.Add(dataMenu);

                bitMap.Dispose();
                bitMap = Resources.ico_data;
                MenuItem spcMenu = new MenuItem("SPC", MenuType.SPC, null, CommandMenu, ImageConverter.BitMapToBitmapImage(bitMap), false);

                bitMap.Dispose();
                bitMap = Resources.folder_closed;
                MenuItem spcDataInputMenu = new MenuItem("원시 데이터 입력", MenuType.SPC_RawDataInput, spcMenu, CommandMenu, ImageConverter.BitMapToBitmapImage(bitMap), false);
                spcMenu.Children.Add(spcDataInputMenu);
                MenuItem spcSummaryMenu = new MenuItem("통계해석", MenuType.SPC_Summary, spcMenu, CommandMenu, ImageConverter.BitMapToBitmapImage(bitMap), false);
                spcSummaryMenu.Children.Add(new MenuItem("X-Bar R", MenuType.SPC_XBarR, spcSummaryMenu, CommandMenu, ImageConverter.BitMapToBitmapImage(bitMap), false));
                spcSummaryMenu.Children.Add(new MenuItem("X-Bar s", MenuType.SPC_XBarS, spcSummaryMenu, CommandMenu, ImageConverter.BitMapToBitmapImage(bitMap), false));
                spcMenu.Children.Add(spcSummaryMenu);
                MainMenus.Add(spcMenu);

                bitMap.Dispose();
                bitMap = Resources.ico_data;
                MenuItem kpiMenu = new MenuItem("KPI", MenuType.KPI, null, CommandMenu, ImageConverter.BitMapToBitmapImage(bitMap), false);

                bitMap.Dispose();
                bitMap = Resources.folder_closed;
                MenuItem kpiDataInputMenu = new MenuItem("원시 데이터 입력", MenuType.KPI_RawDataInput, kpiMenu, CommandMenu, ImageConverter.BitMapToBitmapImage(bitMap), false);
                kpiMenu.Children.Add(kpiDataInputMenu);
                MenuItem kpiSummaryMenu = new MenuItem("통계해석", MenuType.KPI_Summary, kpiMenu, CommandMenu, ImageConverter.BitMapToBitmapImage(bitMap), false);
                kpiSummaryMenu.Children.Add(new MenuItem("수입검사", MenuType.KPI_Income, kpiSummaryMenu, CommandMenu, ImageConverter.BitMapToBitmapImage(bitMap), false));
                kpiSummaryMenu.Children.Add(new MenuItem("공정검사", MenuType.KPI_Process, kpiSummaryMenu, CommandMenu, ImageConverter.BitMapToBitmapImage(bitMap), false));
                kpiSummaryMenu.Children.Add(new MenuItem("출하검사", MenuType.KPI_Outcome, kpiSummaryMenu, CommandMenu, ImageConverter.BitMapToBitmapImage(bitMap), false));
                kpiSummaryMenu.Children.Add(new MenuItem("공정능력지수", MenuType.KPI_CapabilityIndex, kpiMenu, CommandMenu, ImageConverter.BitMapToBitmapImage(bitMap), false));
                kpiSummaryMenu.Children.Add(new MenuItem("KPI", MenuType.KPI_KPI, kpiMenu, CommandMenu, ImageConverter.BitMapToBitmapImage(bitMap), false));
                kpiMenu.Children.Add(kpiSummaryMenu);
                MainMenus.Add(kpiMenu);

                bitMap.Dispose();
                bitMap = Resources.ico_data;
                MainMenus.Add(new MenuItem("이상현황 레포팅", MenuType.Heterology, null, CommandMenu, ImageConverter.BitMapToBitmapImage(bitMap), false));
                bitMap.Dispose();
            }
            catch (Exception ex)
            {
                // An exception here leaves whatever items were already added in MainMenus.
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Worked example: clicking SPC clears the lower-level selection and selects SPC and its
        /// first child, raw data input. That child has no children, so nothing further is selected,
        /// and ShowContentView(SPC) opens the same screen as SPC_RawDataInput.
        /// </summary>
        private void OnMenuChanged(object obj)
        {
            MenuItem menu = obj as MenuItem;
            // A command parameter that is not a MenuItem is ignored.
            if (menu == null)
                return;

            MenuType type = menu.MenuType;

            // Clears selection on the two levels below the top menus. Top-level items keep their
            // IsSelected state.
            foreach (MenuItem item in MainMenus.SelectMany(s => s.Children).SelectMany(s => s.Children.Prepend(s)))
                item.IsSelected = false;

            menu.IsSelected = true;

            if (type == MenuType.Data || type == MenuType.SPC || type == MenuType.KPI)
            {
                // First() throws on an empty Children collection. MenuInitial gives Data, SPC and
                // KPI at least one child each.
                MenuItem menuTemp = menu.Children.First();
                menuTemp.IsSelected = true;

                // Under KPI, the first child is raw data input with no children, so this branch is
                // skipped. It only descends for a first child that has its own items.
                if (menuTemp.ChildrenCount > 0)
                {
                    (menuTemp.Children.First()).IsSelected = true;
                }
            }

            ShowContentView(type);
        }

        /// <summary>
        /// Maps a menu type to a new screen view model and a breadcrumb title. Top-level types
        /// share a case with their first child, matching the item OnMenuChanged selects for them.
        /// </summary>
        private void ShowContentView(MenuType type)
        {
            try
            {
                // The previous screen is disposed before it is replaced, so it is never shown
                // twice. An exception while creating the new one leaves CurrentViewModel null and
                // Title unchanged, and is shown to the user.
                CurrentViewModel?.Dispose();
                CurrentViewModel = null;

                string title = string.Empty;

                switch (type)
                {
                    // Also the screen opened right after login.
                    case MenuType.Data:
                    case MenuType.Item:
                        CurrentViewModel = new ItemMasterViewModel();
                        title = string.Format("{0} > {1}", "기준정보 관리", "품목 마스터");
                        break;
                    case MenuType.Code:
                        CurrentViewModel = new CodeMasterViewModel();
                        title = string.Format("{0} > {1}", "기준정보 관리", "코드 마스터");
                        break;
                    case MenuType.SPC:
                    case MenuType.SPC_RawDataInput:
                        // Every screen from here down receives the session's Filter. The item and
                        // code master screens take no arguments.
                        CurrentViewModel = new DataInputViewModel(Filter);
                        title = string.Format("{0} > {1}", "SPC", "원시 데이터 입력");
                        break;
                    case MenuType.SPC_Summary:
                        CurrentViewModel = new StatisticalSummaryViewModel(Filter);
                        title = string.Format("{0} > {1}", "SPC", "통계해석");
                        break;
                    case MenuType.SPC_XBarR:
                        CurrentViewModel = new StatisticalXBarRViewModel(Filter);
                        title = string.Format("{0} > {1} > {2}", "SPC", "통계해석", "X-Bar R");
                        break;
                    case MenuType.SPC_XBarS:
                        CurrentViewModel = new StatisticalXBarSViewModel(Filter);
                        title = string.Format("{0} > {1} > {2}", "SPC", "통계해석", "X-Bar s");
                        break;
                    case MenuType.KPI:
                    case MenuType.KPI_RawDataInput:
                        CurrentViewModel = new KPIDataInputViewModel(Filter);
                        title = string.Format("{0} > {1}", "KPI", "원시 데이터 입력");
                        break;
                    case MenuType.KPI_Summary:
                        // KPI's summary reuses the same view model class as SPC's summary. Only
                        // the title differs.
                        CurrentViewModel = new StatisticalSummaryViewModel(Filter);
                        title = string.Format("{0} > {1}", "KPI", "통계해석");
                        break;
                    case MenuType.KPI_Income:
                        // The five KPI analysis entries share one view model class. The menu type
                        // passed in tells it which of the five to show.
                        CurrentViewModel = new StatisticalKPIViewModel(type, Filter);
                        title = string.Format("{0} > {1} > {2}", "KPI", "통계해석", "수입검사");
                        break;
                    case MenuType.KPI_Process:
                        CurrentViewModel = new StatisticalKPIViewModel(type, Filter);
                        title = string.Format("{0} > {1} > {2}", "KPI", "통계해석", "공정검사");
                        break;
                    case MenuType.KPI_Outcome:
                        CurrentViewModel = new StatisticalKPIViewModel(type, Filter);
                        title = string.Format("{0} > {1} > {2}", "KPI", "통계해석", "출하검사");
                        break;
                    case MenuType.KPI_CapabilityIndex:
                        CurrentViewModel = new StatisticalKPIViewModel(type, Filter);
                        title = string.Format("{0} > {1} > {2}", "KPI", "통계해석", "공정능력지수");
                        break;
                    case MenuType.KPI_KPI:
                        CurrentViewModel = new StatisticalKPIViewModel(type, Filter);
                        title = string.Format("{0} > {1} > {2}", "KPI", "통계해석", "KPI");
                        break;
                    case MenuType.Heterology:
                        CurrentViewModel = new AbnormalityReportViewModel(Filter);
                        title = string.Format("{0}", "이상현상레포팅");
                        break;
                }
                // Reached only when the constructor above did not throw, so the title always
                // matches the screen that was actually created.
                Title = title;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                // Shows the exception message after a fixed prefix, and the content area stays
                // empty.
                MessageBox.Show(string.Format("화면을 여는중 오류가 발생하였습니다.\n : {0}", ex.Message));
            }
        }

        /// <summary>
        /// The menu tree and the current screen are left in place here. The next login rebuilds the
        /// menus, and ShowContentView disposes the old screen.
        /// </summary>
        private void OnLogout(object obj)
        {
            LogoImage = null;
            // The next login adds the tick handler again.
            timer.Tick -= timer_Tick;

            // Clearing and then rereading the file puts the saved ID and host URL back on the
            // panel for the next login. The return value of LoadConfiguration is not checked here.
            LoginContent.Clear();
            LoadConfiguration();

            LoginContent.IsShow = Visibility.Visible;
        }

        private void OnLogin(object obj)
        {
            if (string.IsNullOrEmpty(LoginContent.ID))
            {
                MessageBox.Show("ID를 입력하세요.");
                return;
            }

            if (string.IsNullOrEmpty(LoginContent.Password))
            {
                MessageBox.Show("비밀번호를 입력하세요.");
                return;
            }

            // PostLogin receives the whole LoginContent. When it returns true, the code below
            // reads UserName, LogoName and VND_SVC_SEQ from that same object.
            SPC.HOST_URL = LoginContent.HOST_URL;
            if (SPC.PostLogin(LoginContent))
            {
                // Only the ID and host URL are saved; WriteConfiguration writes no password.
                if (LoginContent.IsSave)
                    WriteConfiguration();

                this.LoginInfo = LoginContent.UserName;
                try
                {
                    // Looks up a resource named "logo_" plus LogoName. For example, LogoName "abc"
                    // looks up "logo_abc". If the lookup or conversion throws, the logo is left
                    // empty.
                    LogoImage = ImageConverter.BitMapToBitmapImage((Bitmap)Resources.ResourceManager.GetObject("logo_" + LoginContent.LogoName));
                }
                catch (Exception)
                {
                    LogoImage = null;
                }

                SPC.SetLogin(LoginContent.VND_SVC_SEQ, LoginContent.ID);

                // Order matters: Filter must exist before MenuInitial and ShowContentView, because
                // the screens are constructed with it.
                Filter = new FilterModel();
                Filter.Initial(null);
                MenuInitial();
                // Opens the item master screen without setting any menu selection. Selection is
                // only set when a menu item is clicked.
                ShowContentView(MenuType.Data);

                LoginContent.IsShow = Visibility.Collapsed;

                // A one-second interval keeps MainTime at whole-second resolution for the clock
                // display.
                timer.Interval = TimeSpan.FromMilliseconds(1000);
                // The handler is added on every successful login and removed at logout, so it runs
                // once on each tick.
                timer.Tick += timer_Tick;
                timer.Start();
            }
        }

        /// <summary>
        /// Stops the timer before requesting shutdown so no further ticks update MainTime.
        /// </summary>
        private void OnWindowClose(object obj)
        {
            timer.Stop();
            Application.Current.Shutdown();
        }

        #region Configuration
        /// <summary>
        /// Reads LocalApplicationData\smartSPC\smartSPC.ini as key=value lines and uses only the
        /// Login_ID and HOST_URL keys. Empty lines and lines starting with ';' are skipped. Returns
        /// false only when no usable host URL is found; the constructor then requests shutdown.
        /// </summary>
        private bool LoadConfiguration()
        {
            string fileName = string.Format(@"{0}\smartSPC\smartSPC.ini", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            try
            {
                // A missing or unreadable file, or any exception while parsing, goes to the catch
                // below. The catch writes the current LoginContent values to the file and returns
                // true.
                string[] lines = File.ReadAllLines(fileName);
                foreach (string str in lines)
                {
                    if (string.IsNullOrEmpty(str) || str[0] == ';') continue;
                    string[] param = str.Split('=');
                    // Keys are matched after trimming, and unknown keys are ignored. If a key
                    // appears twice, the later line wins.
                    switch (param[0].Trim())
                    {
                        case "Login_ID":
                            LoginContent.ID = param[1].Trim();
                            break;
                        case "HOST_URL":
                            LoginContent.HOST_URL = param[1].Trim();
                            break;
                    }
                }

                // A host URL containing the legacy marker is replaced both in the file and in
                // memory by the fixed cloud URL. OverWriteConfiguration writes that URL itself, so
                // running it before the assignment is harmless.
                if (LoginContent.HOST_URL.Contains("legacy-host"))
                {
                    OverWriteConfiguration();
                    LoginContent.HOST_URL = "http://cloud.spc-server.example:9750/";
                }

                // Both an empty value and the template placeholder count as unconfigured. The
                // message shows the full file path so the user can edit it.
                if (string.IsNullOrEmpty(LoginContent.HOST_URL) || LoginContent.HOST_URL == "http://domain:port/")
                {
                    System.Windows.MessageBox.Show(string.Format("서버 접속정보가 없습니다.\n환경설정을 하고 다시 실행하여주십시오.\n\n환경설정파일 : {0}", fileName));
                    return false;
                }

                if (fileLoginID != "")
                {
                    // Applied after parsing, so it overrides any Login_ID line in the file.
                    LoginContent.ID = fileLoginID;
                }
            }
            catch (Exception)
            {
                // Creating the file here means a first run leaves a template the user can fill in.
                WriteConfiguration();
            }

            return true;
        }

        /// <summary>
        /// Creates the folder when needed and replaces the whole file with two lines. Comment lines
        /// or other keys that were in the file are not kept.
        /// </summary>
        private void WriteConfiguration()
        {
            string fileName = string.Format(@"{0}\smartSPC\smartSPC.ini", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            string directoryName = Path.GetDirectoryName(fileName);
            if (!Directory.Exists(directoryName))
                Directory.CreateDirectory(directoryName);

            string value = string.Format("Login_ID={0}{1}HOST_URL={2}", LoginContent.ID, Environment.NewLine, LoginContent.HOST_URL);
            File.WriteAllText(fileName, value);
        }

        /// <summary>
        /// Same path and two-line format as WriteConfiguration, but writes the fixed cloud URL
        /// regardless of LoginContent.HOST_URL.
        /// </summary>
        private void OverWriteConfiguration()
        {
            string fileName = string.Format(@"{0}\smartSPC\smartSPC.ini", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            string directoryName = Path.GetDirectoryName(fileName);
            if (!Directory.Exists(directoryName))
                Directory.CreateDirectory(directoryName);

            string value = string.Format("Login_ID={0}{1}HOST_URL={2}", LoginContent.ID, Environment.NewLine, "http://cloud.spc-server.example:9750/");
            File.WriteAllText(fileName, value);
        }
        #endregion
    }
}
