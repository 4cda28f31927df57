using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SYDENOR.SmartSPC.Common
{
    /// <summary>
    /// The program's own message box. Show blocks until a button is pressed and returns its result
    /// like System.Windows.MessageBox (None when the box is closed otherwise).
    /// </summary>
    public partial class MessageBox : Window
    {
        private readonly MessageBoxButton _Button;
        private MessageBoxResult _Result;

        #region Properties
        public string Message { get; private set; }

        public Visibility IconVisibility { get; private set; }
        #endregion

        private MessageBox(string text, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            InitializeComponent();

            Message = text;
            Title = caption;
            _Button = button;

            // Callers pass only None or Warning.
            IconVisibility = image == MessageBoxImage.Warning ? Visibility.Visible : Visibility.Collapsed;

            DataContext = this;

            // Window raises ContentRendered (OnContentRendered focuses the first button) only once
            // it has content; the template shows none, so an empty one is given.
            Content = string.Empty;
        }

        #region Show
        public static MessageBoxResult Show(string text)
        {
            return Show(text, Defineds.APP_NAME);
        }

        public static MessageBoxResult Show(string text, string caption)
        {
            return Show(text, caption, MessageBoxButton.OK, MessageBoxImage.None);
        }

        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            MessageBox box = new MessageBox(text, caption, button, image);

            Window owner = Info.ActiveWindow();
            if (owner != null)
                box.Owner = owner;
            else
                box.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            box.ShowDialog();
            return box._Result;
        }
        #endregion

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            string state;
            switch (_Button)
            {
                case MessageBoxButton.OKCancel: state = VisualStates.OKCancel; break;
                case MessageBoxButton.YesNo: state = VisualStates.YesNo; break;
                case MessageBoxButton.YesNoCancel: state = VisualStates.YesNoCancel; break;
                default: state = VisualStates.OK; break;
            }
            VisualStateManager.GoToState(this, state, false);
        }

        protected override void OnContentRendered(System.EventArgs e)
        {
            base.OnContentRendered(e);

            // The first button the state shows takes the focus, so Enter or Space answers it.
            Button first = new[] { "OKButton", "YesButton" }
                .Select(name => Template.FindName(name, this) as Button)
                .FirstOrDefault(button => button != null && button.IsVisible);
            first?.Focus();
        }

        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            _Result = (MessageBoxResult)((FrameworkElement)sender).Tag;
            Close();
        }
    }
}
