// Stand-in for Telerik UI for WPF (not served), written from the project's callers: date(-time) pickers as a WPF DatePicker
// whose SelectedValue (date and time) follows SelectedDate, with DateTimeText and a SelectionChanged event.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Only a date can be picked from this stub's drop-down calendar, unlike Telerik's picker,
    /// which also offers a time list. Here the time part comes only from SelectedValue or
    /// DateTimeText.
    /// </summary>
    public class RadDateTimePicker : DatePicker
    {
        public static readonly DependencyProperty SelectedValueProperty = DependencyProperty.Register("SelectedValue", typeof(DateTime?), typeof(RadDateTimePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedValueChanged));

        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent("SelectionChanged",
            RoutingStrategy.Bubble, typeof(SelectionChangedEventHandler), typeof(RadDateTimePicker));

        private bool syncing;

        public DateTime? SelectedValue
        {
            get { return (DateTime?)GetValue(SelectedValueProperty); }
            set { SetValue(SelectedValueProperty, value); }
        }

        // 输入框中的日期时间文字；赋值时按文字解析出 SelectedValue
        public string DateTimeText
        {
            get { return SelectedValue.HasValue ? SelectedValue.Value.ToString() : Text; }
            set
            {
                DateTime parsed;
                SelectedValue = DateTime.TryParse(value, out parsed) ? parsed : (DateTime?)null;
            }
        }

        public event SelectionChangedEventHandler SelectionChanged
        {
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        private static void OnSelectedValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (RadDateTimePicker)d;
            var value = (DateTime?)e.NewValue;
            if (!picker.syncing)
            {
                picker.syncing = true;
                picker.SelectedDate = value.HasValue ? value.Value.Date : (DateTime?)null;
                picker.syncing = false;
            }
            object[] removed = e.OldValue == null ? new object[0] : new[] { e.OldValue };
            object[] added = value == null ? new object[0] : new object[] { value.Value };
            picker.RaiseEvent(new SelectionChangedEventArgs(SelectionChangedEvent, removed, added));
        }

        // 日历选日期时保留原来的时刻
        protected override void OnSelectedDateChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectedDateChanged(e);
            if (!syncing)
            {
                syncing = true;
                DateTime? date = SelectedDate;
                SelectedValue = date.HasValue && SelectedValue.HasValue ? date.Value.Date + SelectedValue.Value.TimeOfDay : date;
                syncing = false;
            }
        }
    }

    public class RadDatePicker : RadDateTimePicker
    {
    }
}
