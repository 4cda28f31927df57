// Stand-in for DevExpress (not to be had from any registry): DevExpress.Xpf.Editors' CheckEdit and
// DateEdit, built on WPF's CheckBox, TextBox, Popup and Calendar.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// A check box: IsChecked, Content and the routed Checked/Unchecked events come from CheckBox.
    /// </summary>
    public class CheckEdit : CheckBox
    {
    }

    /// <summary>
    /// This stub declares only None and DateTime; DevExpress's MaskType has further kinds, such as
    /// Numeric and RegEx.
    /// </summary>
    public enum MaskType
    {
        None,
        DateTime
    }

    /// <summary>
    /// A date box: the text shows EditValue in DisplayFormatString, the button opens a calendar
    /// popup (IsPopupOpen). Picking a day keeps the time of day of the current value. DateTime
    /// follows EditValue and the other way round.
    /// </summary>
    public class DateEdit : ContentControl
    {
        public static readonly DependencyProperty EditValueProperty
            = DependencyProperty.Register("EditValue", typeof(object), typeof(DateEdit),
                                          new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnEditValueChanged));

        public static readonly DependencyProperty DateTimeProperty
            = DependencyProperty.Register("DateTime", typeof(DateTime), typeof(DateEdit),
                                          new FrameworkPropertyMetadata(DateTime.MinValue, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnDateTimeChanged));

        public static readonly DependencyProperty IsPopupOpenProperty
            = DependencyProperty.Register("IsPopupOpen", typeof(bool), typeof(DateEdit),
                                          new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsPopupOpenChanged));

        public static readonly DependencyProperty MaskTypeProperty = Register("MaskType", typeof(MaskType), MaskType.None);
        public static readonly DependencyProperty MaskProperty = Register("Mask", typeof(string), null);
        public static readonly DependencyProperty DisplayFormatStringProperty = Register("DisplayFormatString", typeof(string), null);
        public static readonly DependencyProperty ShowTodayProperty = Register("ShowToday", typeof(bool), true);
        public static readonly DependencyProperty ShowClearButtonProperty = Register("ShowClearButton", typeof(bool), true);
        public static readonly DependencyProperty ShowEditorButtonsProperty = Register("ShowEditorButtons", typeof(bool), true);
        public static readonly DependencyProperty ShowTextProperty = Register("ShowText", typeof(bool), true);
        public static readonly DependencyProperty IsTextEditableProperty = Register("IsTextEditable", typeof(bool), true);
        public static readonly DependencyProperty MaxValueProperty = Register("MaxValue", typeof(DateTime?), null);

        private static DependencyProperty Register(string name, Type type, object defaultValue)
        {
            return DependencyProperty.Register(name, type, typeof(DateEdit),
                                               new PropertyMetadata(defaultValue, (d, e) => ((DateEdit)d).UpdateView()));
        }

        private readonly TextBox _text = new TextBox { VerticalContentAlignment = VerticalAlignment.Center };
        private readonly ToggleButton _popupButton = new ToggleButton { Content = "▼", MinWidth = 20 };
        private readonly Button _todayButton = new Button { Content = "오늘", Margin = new Thickness(2) };
        private readonly Calendar _calendar = new Calendar();

        public DateEdit()
        {
            var popup = new Popup { PlacementTarget = this, StaysOpen = false, Child = new StackPanel { Background = SystemColors.WindowBrush, Children = { _calendar, _todayButton } } };
            popup.SetBinding(Popup.IsOpenProperty, new Binding("IsPopupOpen") { Source = this, Mode = BindingMode.TwoWay });
            _popupButton.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsPopupOpen") { Source = this, Mode = BindingMode.TwoWay });

            _calendar.SelectedDatesChanged += (s, e) => OnDayPicked();
            // The calendar keeps the mouse captured after a click, which would swallow the next click.
            _calendar.PreviewMouseUp += (s, e) => { if (Mouse.Captured is CalendarItem) Mouse.Capture(null); };
            _todayButton.Click += (s, e) => { EditValue = System.DateTime.Now; IsPopupOpen = false; };
            _text.LostFocus += (s, e) => OnTextEntered();
            _text.KeyDown += (s, e) => { if (e.Key == Key.Enter) OnTextEntered(); };

            var panel = new DockPanel();
            DockPanel.SetDock(_popupButton, Dock.Right);
            panel.Children.Add(_popupButton);
            panel.Children.Add(_text);
            panel.Children.Add(popup);
            Content = panel;
            UpdateView();
        }

        #region Properties

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public DateTime DateTime
        {
            get { return (DateTime)GetValue(DateTimeProperty); }
            set { SetValue(DateTimeProperty, value); }
        }

        public bool IsPopupOpen
        {
            get { return (bool)GetValue(IsPopupOpenProperty); }
            set { SetValue(IsPopupOpenProperty, value); }
        }

        public MaskType MaskType
        {
            get { return (MaskType)GetValue(MaskTypeProperty); }
            set { SetValue(MaskTypeProperty, value); }
        }

        /// <summary>
        /// With MaskType.DateTime, the format typed text is read in.
        /// </summary>
        public string Mask
        {
            get { return (string)GetValue(MaskProperty); }
            set { SetValue(MaskProperty, value); }
        }

        public string DisplayFormatString
        {
            get { return (string)GetValue(DisplayFormatStringProperty); }
            set { SetValue(DisplayFormatStringProperty, value); }
        }

        public bool ShowToday
        {
            get { return (bool)GetValue(ShowTodayProperty); }
            set { SetValue(ShowTodayProperty, value); }
        }

        /// <summary>
        /// Every caller turns the clear button off, so the stand-in has none.
        /// </summary>
        public bool ShowClearButton
        {
            get { return (bool)GetValue(ShowClearButtonProperty); }
            set { SetValue(ShowClearButtonProperty, value); }
        }

        public bool ShowEditorButtons
        {
            get { return (bool)GetValue(ShowEditorButtonsProperty); }
            set { SetValue(ShowEditorButtonsProperty, value); }
        }

        public bool ShowText
        {
            get { return (bool)GetValue(ShowTextProperty); }
            set { SetValue(ShowTextProperty, value); }
        }

        public bool IsTextEditable
        {
            get { return (bool)GetValue(IsTextEditableProperty); }
            set { SetValue(IsTextEditableProperty, value); }
        }

        public DateTime? MaxValue
        {
            get { return (DateTime?)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        #endregion

        private static void OnEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var edit = (DateEdit)d;
            DateTime? value = ToDateTime(e.NewValue);
            if (value.HasValue && value.Value != edit.DateTime)
                edit.SetCurrentValue(DateTimeProperty, value.Value);
            edit.UpdateView();
        }

        /// <summary>
        /// While the popup is open a click on the button only closes it (through StaysOpen), instead
        /// of closing and opening it again.
        /// </summary>
        private static void OnIsPopupOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DateEdit)d)._popupButton.IsHitTestVisible = !(bool)e.NewValue;
        }

        private static void OnDateTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var edit = (DateEdit)d;
            if (ToDateTime(edit.EditValue) != (DateTime)e.NewValue)
                edit.SetCurrentValue(EditValueProperty, e.NewValue);
        }

        /// <summary>
        /// A DateTime, or a text DateTime.TryParse reads; else null.
        /// </summary>
        private static DateTime? ToDateTime(object value)
        {
            if (value is DateTime date)
                return date;
            return value is string text && DateTime.TryParse(text, out DateTime parsed) ? parsed : (DateTime?)null;
        }

        private void OnDayPicked()
        {
            if (_calendar.SelectedDate is DateTime day)
            {
                DateTime current = ToDateTime(EditValue) ?? day;
                if (day != current.Date)
                    EditValue = day + current.TimeOfDay;
            }
        }

        private void OnTextEntered()
        {
            if (!IsTextEditable)
                return;

            DateTime value;
            // In this stub the mask only reads the text after Enter or loss of focus; DevExpress's
            // masked editors also restrict each keystroke as it is typed.
            bool isRead = MaskType == MaskType.DateTime && !string.IsNullOrEmpty(Mask)
                ? DateTime.TryParseExact(_text.Text, Mask, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out value)
                : DateTime.TryParse(_text.Text, out value);
            if (isRead)
                EditValue = value;
            else
                UpdateView();
        }

        private void UpdateView()
        {
            DateTime? value = ToDateTime(EditValue);
            _text.Text = value.HasValue && !string.IsNullOrEmpty(DisplayFormatString)
                ? value.Value.ToString(DisplayFormatString)
                : Convert.ToString(EditValue);
            _text.Visibility = ShowText ? Visibility.Visible : Visibility.Hidden;
            _text.IsReadOnly = !IsTextEditable;
            _popupButton.Visibility = ShowEditorButtons ? Visibility.Visible : Visibility.Collapsed;
            _todayButton.Visibility = ShowToday ? Visibility.Visible : Visibility.Collapsed;
            _calendar.DisplayDateEnd = MaxValue;
            // The calendar refuses a selected day after its display range.
            if (value.HasValue && _calendar.SelectedDate != value.Value.Date && !(value.Value.Date > MaxValue?.Date))
            {
                _calendar.SelectedDate = value.Value.Date;
                _calendar.DisplayDate = value.Value.Date;
            }
        }
    }
}
