/*
 * A DevExpress DateEdit subclass that keeps two values: the working EditValue, shown and changed
 * in the popup, and EditDateTime, the committed value. Closing the popup copies EditValue into
 * EditDateTime, and opening it resets EditValue from EditDateTime, so a value is committed only
 * when the popup closes. Hour, minute and second are separate int properties: they are mirrored
 * from EditDateTime, and when one changes it is written back into EditValue. TimeVisibility
 * switches the mask and display format between date only and Defineds.DATETIME_FORMAT.
 */
using DevExpress.Xpf.Editors;
using SYDENOR.SmartSPC.Common.Command;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SYDENOR.SmartSPC.Controls
{
    public class DevDateEdit : DateEdit
    {
        public static readonly DependencyProperty EditDateTimeProperty;
        public static readonly DependencyProperty HourTimeProperty;
        public static readonly DependencyProperty MinuteTimeProperty;
        public static readonly DependencyProperty SecondTimeProperty;
        public static readonly DependencyProperty TimeVisibilityProperty;
        public static readonly DependencyProperty SpecialDayProperty;

        // Language
        public string LanguagePartToday
        {
            // Fixed captions that depend on no state of the control.
            get { return "현재시간"; }
        }

        public string LanguageClose
        {
            get { return "닫기"; }
        }

        public string LanguageExpirationDate
        {
            get { return "계정 만료일"; }
        }

        /// <summary>
        /// Each property registered here has a change callback that forwards to an instance method
        /// of the same name.
        /// </summary>
        static DevDateEdit()
        {
            Type type = typeof(DevDateEdit);            

            // No default is given, so the value stays at DateTime's default until the constructor
            // sets it.
            EditDateTimeProperty
                = DependencyProperty.Register("EditDateTime"
                                              , typeof(DateTime)
                                              , type
                                              , new UIPropertyMetadata(new PropertyChangedCallback(OnEditDateTimeChanged)));

            // The time parts are int properties defaulting to 0, though their CLR wrappers are
            // typed object; SetValue rejects a value that is not an int.
            HourTimeProperty
                = DependencyProperty.Register("HourTime"
                                              , typeof(int)
                                              , type
                                              , new PropertyMetadata(0
                                              , new PropertyChangedCallback(OnTimeValueChanged)));

            MinuteTimeProperty
                = DependencyProperty.Register("MinuteTime"
                                              , typeof(int)
                                              , type
                                              , new PropertyMetadata(0
                                              , new PropertyChangedCallback(OnTimeValueChanged)));

            SecondTimeProperty
                = DependencyProperty.Register("SecondTime"
                                              , typeof(int)
                                              , type
                                              , new PropertyMetadata(0
                                              , new PropertyChangedCallback(OnTimeValueChanged)));

            TimeVisibilityProperty
                = DependencyProperty.Register("TimeVisibility"
                                              , typeof(Visibility)
                                              , type
                                              , new PropertyMetadata(Visibility.Visible
                                              , new PropertyChangedCallback(OnTimeVisibilityChanged)));

            SpecialDayProperty
                = DependencyProperty.Register("SpecialDay"
                                              , typeof(DateTime?)
                                              , type
                                              , new PropertyMetadata(null
                                              , new PropertyChangedCallback(OnSpecialDayChanged)));

            // WPF merges this callback with the change callbacks of the base class's IsPopupOpen
            // metadata, and the base ones still run first.
            DateEdit.IsPopupOpenProperty.OverrideMetadata(type, new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnIsPopupOpenChanged)));
        }

        protected static void OnEditDateTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is DevDateEdit datetimeEdit) || e.OldValue == null)
                return;

            datetimeEdit.OnEditDateTimeChanged(datetimeEdit, e);
        }

        protected static void OnTimeValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is DevDateEdit datetimeEdit))
                return;

            // e.Property.Name tells the shared handler which time part changed.
            datetimeEdit.OnTimeValueChanged((int)e.OldValue, (int)e.NewValue, e.Property.Name);
        }

        protected static void OnTimeVisibilityChanged(DependencyObject d , DependencyPropertyChangedEventArgs e)
        {
            ((DevDateEdit)d).OnTimeVisibilityChanged((Visibility)e.OldValue, (Visibility)e.NewValue);
        }

        protected static void OnSpecialDayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        protected static void OnIsPopupOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DevDateEdit)d).OnIsPopupOpenChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        private void OnEditDateTimeChanged(DevDateEdit d, DependencyPropertyChangedEventArgs e)
        {            
            if (d == null)
                return;

            if (e.NewValue != null)
            {
                DateTime newValue = (DateTime)e.NewValue;

                // The working value is set first, then each time part. Each part that differs from
                // its current value fires OnTimeValueChanged, which rebuilds EditValue with that
                // part. The result therefore equals newValue, except that any fraction of a second
                // is dropped whenever a part changed.
                base.EditValue = newValue;
                this.HourTime = newValue.Hour;
                this.MinuteTime = newValue.Minute;
                this.SecondTime = newValue.Second;
            }
        }

        /// <summary>
        /// Replaces one part of the working value and keeps the date and the other parts; a name
        /// outside the switch changes nothing. EditValue must hold a DateTime, or the cast throws,
        /// and an out-of-range part such as hour 24 or minute 60 makes the DateTime constructor
        /// throw. Example: with EditValue at 09:30:15, setting MinuteTime to 45 gives 09:45:15 on
        /// the same day.
        /// </summary>
        protected virtual void OnTimeValueChanged(int oldValue, int newValue, string property)
        {
            DateTime value = (DateTime)base.EditValue;

            switch (property)
            {
                case "HourTime":
                    base.EditValue = new DateTime(value.Year, value.Month, value.Day, newValue, value.Minute, value.Second);
                    break;
                case "MinuteTime":
                    base.EditValue = new DateTime(value.Year, value.Month, value.Day, value.Hour, newValue, value.Second);
                    break;
                case "SecondTime":
                    base.EditValue = new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, newValue);
                    break;
            }
        }

        /// <summary>
        /// Collapsed gives a date-only mask and display. Visible or Hidden gives
        /// Defineds.DATETIME_FORMAT, the format the constructor also sets. The default Visible
        /// fires no change, so at first the constructor's setting applies.
        /// </summary>
        protected virtual void OnTimeVisibilityChanged(Visibility oldValue, Visibility newValue)
        {
            if (newValue == Visibility.Collapsed)
            {
                base.MaskType = MaskType.DateTime;
                base.Mask = "yyyy.MM.dd";             
                base.DisplayFormatString = "yyyy.MM.dd";            
            }
            else
            {
                base.MaskType = MaskType.DateTime;  
                base.Mask = Defineds.DATETIME_FORMAT;
                base.DisplayFormatString = Defineds.DATETIME_FORMAT;
            }
        }

        /// <summary>
        /// Closing commits the working value into EditDateTime; if that changes it, its handler
        /// resets EditValue and the time parts from it. Opening discards the working value and
        /// starts again from the committed one. Both paths cast EditValue, so it must hold a
        /// DateTime.
        /// </summary>
        protected virtual void OnIsPopupOpenChanged(bool oldVlaue, bool newValue)
        {
            if (newValue == false)
                this.EditDateTime = (DateTime)base.EditValue;
            else
                base.EditValue = this.EditDateTime;
        }

        public DevDateEdit() : base()
        {
            this.HorizontalAlignment = HorizontalAlignment.Left;
            this.VerticalAlignment = VerticalAlignment.Center;            
            this.EditValue = DateTime.Now;
            // The committed value starts as the working one, so the first popup opening keeps it.
            this.EditDateTime = (DateTime)this.EditValue;
            // NaN width lets the control size to its content instead of a fixed width.
            this.Width = double.NaN;            
            this.ShowToday = true;                      
            this.ShowClearButton = false;            
            this.ShowEditorButtons = true;            
            this.ShowText = true;
            // Text can't be typed, so values arrive only through the popup and the time
            // properties.
            this.IsTextEditable = false;            
            this.MaskType = MaskType.DateTime;
            this.Mask = Defineds.DATETIME_FORMAT;
            this.DisplayFormatString = Defineds.DATETIME_FORMAT;

            // Executing this command closes the popup, which commits the working value through
            // OnIsPopupOpenChanged.
            CellDoubleClick = new RelayCommand(OnCellDoubleClick);
        }

        /// <summary>
        /// Setting the committed value also resets EditValue and the time parts, through
        /// OnEditDateTimeChanged.
        /// </summary>
        public DateTime EditDateTime
        {
            get { return (DateTime)GetValue(EditDateTimeProperty); }
            set { base.SetValue(EditDateTimeProperty, value); }
        }        

        public object HourTime
        {
            get { return GetValue(HourTimeProperty); }
            set { base.SetValue(HourTimeProperty, value); }
        }

        public object MinuteTime
        {
            get { return GetValue(MinuteTimeProperty); }
            set { base.SetValue(MinuteTimeProperty, value); }
        }

        public object SecondTime
        {
            get { return GetValue(SecondTimeProperty); }
            set { base.SetValue(SecondTimeProperty, value); }
        }

        public Visibility TimeVisibility
        {
            get { return (Visibility)GetValue(TimeVisibilityProperty); }
            set { base.SetValue(TimeVisibilityProperty, value); }
        }

        public DateTime? SpecialDay
        {
            get { return (DateTime?)GetValue(SpecialDayProperty); }
            set { base.SetValue(SpecialDayProperty, value); }
        }

        public ICommand CellClick { get; private set; }
        public ICommand CellDoubleClick { get; private set; }        

        private void CalenderInitial(object sender, RoutedEventArgs e)
        {
            DateTime now = DateTime.Now;
            
            base.EditValue = now;
            this.HourTime = now.Hour;
            this.MinuteTime = now.Minute;
            this.SecondTime = now.Second;

            base.IsPopupOpen = true;
        }

        private void CalenderClose(object sender, RoutedEventArgs e)
        {
            base.IsPopupOpen = false;
        }

        private void OnCellDoubleClick(object sender)
        {
            base.IsPopupOpen = false;
        }
    }
}
