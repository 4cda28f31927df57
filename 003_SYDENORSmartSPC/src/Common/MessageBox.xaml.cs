using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SYDENOR.SmartSPC.Common
{
    /// <summary>
    /// The program's own message box. Show blocks until a button is pressed (or Esc closes it) and
    /// returns the result like System.Windows.MessageBox.
    /// </summary>
    public partial class MessageBox : Window
    {
        private readonly MessageBoxButton _Button;
        private MessageBoxResult _Result;

        #region Properties
        public string Message { get; private set; }

        public string IconText { get; private set; }

        public Brush IconBrush { get; private set; }

        public Visibility IconVisibility { get; private set; }
        #endregion

        private MessageBox(string text, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            InitializeComponent();

            Message = text;
            Title = caption;
            _Button = button;

            // Closing without a button (Esc, Alt+F4) answers like the system box: OK when OK is
            // the only button, No for Yes/No, Cancel otherwise.
            switch (button)
            {
                case MessageBoxButton.OK: _Result = MessageBoxResult.OK; break;
                case MessageBoxButton.YesNo: _Result = MessageBoxResult.No; break;
                default: _Result = MessageBoxResult.Cancel; break;
            }

            IconVisibility = Visibility.Visible;
            switch (image)
            {
                case MessageBoxImage.Error:
                    IconText = "X";
                    IconBrush = new SolidColorBrush(Color.FromRgb(0xD9, 0x53, 0x4F));
                    break;
                case MessageBoxImage.Question:
                    IconText = "?";
                    IconBrush = new SolidColorBrush(Color.FromRgb(0x33, 0x7A, 0xB7));
                    break;
                case MessageBoxImage.Warning:
                    IconText = "!";
                    IconBrush = new SolidColorBrush(Color.FromRgb(0xF0, 0xAD, 0x4E));
                    break;
                case MessageBoxImage.Information:
                    IconText = "i";
                    IconBrush = new SolidColorBrush(Color.FromRgb(0x5B, 0xC0, 0xDE));
                    break;
                default:
                    IconVisibility = Visibility.Collapsed;
                    break;
            }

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

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            _Result = (MessageBoxResult)((FrameworkElement)sender).Tag;
            Close();
        }

        private void OnCaptionMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}
