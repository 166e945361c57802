// Stand-in for Telerik UI for WPF (not served), written from the project's callers: button and text-input controls
// as WPF Button/TextBox with the extra properties and events the views set.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public class RadButton : Button
    {
    }

    // 带水印的文本框：内容为空时在背景上显示 WatermarkContent
    public class RadWatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkContentProperty = DependencyProperty.Register("WatermarkContent", typeof(object), typeof(RadWatermarkTextBox),
            new PropertyMetadata(null, (d, e) => ((RadWatermarkTextBox)d).UpdateWatermark()));

        public object WatermarkContent
        {
            get { return GetValue(WatermarkContentProperty); }
            set { SetValue(WatermarkContentProperty, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            UpdateWatermark();
        }

        private void UpdateWatermark()
        {
            if (string.IsNullOrEmpty(Text) && WatermarkContent != null)
            {
                var hint = new TextBlock { Text = Convert.ToString(WatermarkContent), Foreground = Brushes.Gray, Margin = new Thickness(3, 0, 0, 0) };
                Background = new VisualBrush(hint) { Stretch = Stretch.None, AlignmentX = AlignmentX.Left, AlignmentY = AlignmentY.Center };
            }
            else
            {
                // ClearValue also removes any Background the caller set locally. Telerik's control
                // draws its watermark in its template and leaves Background alone.
                ClearValue(BackgroundProperty);
            }
        }
    }

    // 掩码输入框：Value 与 Text 同步
    public class RadMaskedTextInput : TextBox
    {
        /// <summary>
        /// No mask is enforced: any typed text goes into Value unchanged. Telerik's
        /// RadMaskedTextInput filters input against its Mask.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(RadMaskedTextInput),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) =>
            {
                var input = (RadMaskedTextInput)d;
                if (input.Text != (string)e.NewValue)
                {
                    input.Text = (string)e.NewValue;
                }
            }));

        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (Value != Text)
            {
                Value = Text;
            }
        }
    }

    // 数字输入框：输入即解析为 Value，上下键加减 1，失焦时按 NumberDecimalDigits 格式化
    public class RadNumericUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double?), typeof(RadNumericUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double), typeof(RadNumericUpDown),
            new PropertyMetadata(double.MinValue, (d, e) => d.CoerceValue(ValueProperty)));
        public static readonly DependencyProperty NumberDecimalDigitsProperty = DependencyProperty.Register("NumberDecimalDigits", typeof(int), typeof(RadNumericUpDown),
            new PropertyMetadata(-1, (d, e) => ((RadNumericUpDown)d).ShowValue()));

        private bool parsing;

        public double? Value
        {
            get { return (double?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public int NumberDecimalDigits
        {
            get { return (int)GetValue(NumberDecimalDigitsProperty); }
            set { SetValue(NumberDecimalDigitsProperty, value); }
        }

        public event EventHandler<RadRangeBaseValueChangedEventArgs> ValueChanged;

        private static object CoerceValue(DependencyObject d, object value)
        {
            var v = (double?)value;
            double min = ((RadNumericUpDown)d).Minimum;
            return v.HasValue && v.Value < min ? min : v;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (RadNumericUpDown)d;
            if (!box.parsing)
            {
                box.ShowValue();
            }
            if (box.ValueChanged != null)
            {
                box.ValueChanged(box, new RadRangeBaseValueChangedEventArgs());
            }
        }

        private void ShowValue()
        {
            double? v = Value;
            Text = !v.HasValue ? string.Empty : NumberDecimalDigits >= 0 ? v.Value.ToString("F" + NumberDecimalDigits, CultureInfo.CurrentCulture) : v.Value.ToString(CultureInfo.CurrentCulture);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            double v;
            parsing = true;
            if (string.IsNullOrWhiteSpace(Text))
            {
                Value = null;
            }
            else if (double.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out v))
            {
                Value = v;
            }
            parsing = false;
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            ShowValue();
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                // Each arrow press changes Value by exactly 1, starting from 0 when empty, and
                // there are no spin buttons. Telerik's control steps by its SmallChange.
                Value = (Value ?? 0) + (e.Key == Key.Up ? 1 : -1);
                e.Handled = true;
            }
            base.OnPreviewKeyDown(e);
        }
    }

    /// <summary>
    /// This carries no OldValue or NewValue, unlike Telerik's class of this name.
    /// </summary>
    public class RadRangeBaseValueChangedEventArgs : EventArgs
    {
    }
}

// 放在视图代码不引用的命名空间里：视图代码同时引用 System.Windows.Controls，放在 Telerik.Windows.Controls 会与其 Label 冲突
namespace Telerik.Windows.Controls.Input
{
    public class Label : System.Windows.Controls.Label
    {
    }
}
