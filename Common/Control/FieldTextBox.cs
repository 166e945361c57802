/*
 * Extends the WPF text box to limit what may be typed: digits only in Digit mode, and a byte
 * budget measured in a chosen encoding. On every text change CheckInputType runs first and
 * CheckMaxByteLength second; both compare the new text with _lastValidText and undo rejected edits
 * through AsyncSetText. _lastValidText, _lastCaretIndex and _isInputWithKeyboard are shared
 * between the key, selection and text handlers. Each key press while focused also switches an
 * active IME out of full-width mode, and a left click selects the whole text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
namespace Common.Control
{
    public class FieldTextBox : System.Windows.Controls.TextBox
    {

        private const int IME_CMODE_FULLSHAPE = 8;
        /// <summary>
        /// Caret position restored when an edit is undone; kept current by selection changes and
        /// predicted on Left/Right key presses.
        /// </summary>
        private int _lastCaretIndex;
        /// <summary>
        /// Last text accepted by the checks; a change that yields this same text is ignored, so the
        /// TextChanged raised by a revert does not start another revert.
        /// </summary>
        private string _lastValidText;
        /// <summary>
        /// True between a key down without modifiers and the next key up, so a Ctrl+V paste leaves
        /// it false and is truncated rather than rejected.
        /// </summary>
        private bool _isInputWithKeyboard;

        public FieldTextBox()
        {
            // Runs after every left click, so clicking selects the whole content instead of
            // placing the caret.
            this.MouseLeftButtonUp += new MouseButtonEventHandler(FieldTextBox_MouseLeftButtonUp);
        }

        private void FieldTextBox_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = sender as System.Windows.Controls.TextBox;
            textBox.SelectAll();
        }

        /// <summary>
        /// 获取或设置TextBox的CultureInfo，采用全球通用格式。在使用的时候请根据《Writing WPF Globally for Decimal String Conversions》这篇文章。
        /// </summary>
        public CultureInfo Culture
        {
            get { return (CultureInfo)GetValue(CultureProperty); }
            set { SetValue(CultureProperty, value); }
        }
        public static readonly DependencyProperty CultureProperty = DependencyProperty.Register(
            "Culture",
            typeof(CultureInfo),
            typeof(FieldTextBox),
            new FrameworkPropertyMetadata(CultureInfo.CurrentUICulture, OnCultureChanged));
        private static void OnCultureChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FieldTextBox)d).OnCultureChanged(e);
        }
        /// <summary>
        /// Empty hook for subclasses; Culture is not read anywhere else in this class.
        /// </summary>
        protected virtual void OnCultureChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// 获取或设置编码的名称
        /// </summary>
        [
           System.ComponentModel.Category("Common")]
        public string EncodingName
        {
            get { return (string)GetValue(EncodingNameProperty); }
            set { SetValue(EncodingNameProperty, value); }
        }
        public static readonly DependencyProperty EncodingNameProperty = DependencyProperty.Register(
            "EncodingName",
            typeof(string),
            typeof(FieldTextBox),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// 获取或设置用户输入的类型，目前有文本和数字，默认值是文本。
        /// </summary>
        [
           System.ComponentModel.Category("Common")]
        public InputType InputType
        {
            get { return (InputType)GetValue(InputTypeProperty); }
            set { SetValue(InputTypeProperty, value); }
        }
        public static readonly DependencyProperty InputTypeProperty = DependencyProperty.Register(
            "InputType",
            typeof(InputType),
            typeof(FieldTextBox),
            new FrameworkPropertyMetadata(InputType.Text, OnInputTypeChanged));
        private static void OnInputTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FieldTextBox)d).OnInputTypeChanged(e);
        }
        protected virtual void OnInputTypeChanged(DependencyPropertyChangedEventArgs e)
        {
            InputType inputType = (InputType)e.NewValue;
            // Switching to Digit clears existing text that holds any non-digit, a '.' included,
            // although CheckInputType accepts '.' while typing.
            if (inputType == InputType.Digit && !string.IsNullOrEmpty(this.Text))
            {
                if (this.Text.Any(c => !char.IsDigit(c)))
                {
                    this.Text = null;
                }
            }
        }

        /// <summary>
        /// 获取或设置文本框可以接受的最大字节数. 如果为 0，则忽略字节限制。
        /// </summary>
        [
           System.ComponentModel.Category("Common")]
        public int MaxByteLength
        {
            get { return (int)GetValue(MaxByteLengthProperty); }
            set { SetValue(MaxByteLengthProperty, value); }
        }
        public static readonly DependencyProperty MaxByteLengthProperty = DependencyProperty.Register(
            "MaxByteLength",
            typeof(int),
            typeof(FieldTextBox),
            new FrameworkPropertyMetadata(0, OnMaxByteLengthChanged, CoerceMaxByteLengthValue));
        private static void OnMaxByteLengthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FieldTextBox)d).OnMaxByteLengthChanged(e);
        }
        protected virtual void OnMaxByteLengthChanged(DependencyPropertyChangedEventArgs e)
        {
            //MaxLength is an int which will limit text by Unicode character count
            //which will usually be fewer chars in English than Japanese so we are
            //using four times the MaxLengthByte, because in English 1 character
            //would be 2 bytes and in Japanese 2-3 bytes typically. Since we will
            //limit the string length by bytes anyway, there is no danger of allowing
            //in a few extra Japanese characters.
            this.MaxLength = 4 * (int)e.NewValue;
        }
        /// <summary>
        /// Negative lengths become 0, so -5 disables the byte limit, and the MaxLength derived from
        /// it is 0, which the WPF text box treats as no character limit.
        /// </summary>
        private static object CoerceMaxByteLengthValue(DependencyObject d, object value)
        {
            int length = (int)value;
            return length < 0 ? 0 : length;
        }

        protected override void OnSelectionChanged(RoutedEventArgs e)
        {
            // Recorded before the base call so a later revert can put the caret back where it was.
            this._lastCaretIndex = this.CaretIndex;
            base.OnSelectionChanged(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (!this.IsKeyboardFocusWithin)
            {
                return;
            }
            // Clears the full-width bit of this window's IME before the key is handled.
            var source = PresentationSource.FromVisual(this) as HwndSource;
            SetHalfShape(source.Handle);
            if (e.KeyboardDevice.Modifiers == ModifierKeys.None)
            {
                this._isInputWithKeyboard = true;
            }
            if (e.Key == Key.Left)
            {
                // Left moves the caret one place back, clamped at 0, so the stored index matches
                // where the caret will end up.
                this._lastCaretIndex = (this.CaretIndex - 1) < 0 ? 0 : (this.CaretIndex - 1);
            }
            else if (e.Key == Key.Right)
            {
                this._lastCaretIndex = (this.CaretIndex + 1) > this.Text.Length ? this.Text.Length : (this.CaretIndex + 1);
            }
            base.OnPreviewKeyDown(e);
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            if (this.IsKeyboardFocusWithin)
            {
                this._isInputWithKeyboard = false;
            }
            base.OnPreviewKeyUp(e);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            // The type check runs before the byte check; a text that passes both becomes the new
            // _lastValidText inside CheckMaxByteLength.
            this.CheckInputType();
            this.CheckMaxByteLength();
            base.OnTextChanged(e);
        }

        [DllImport("imm32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr ImmGetContext(IntPtr hWnd);
        [DllImport("imm32.dll")]
        public static extern bool ImmGetOpenStatus(IntPtr hIMC);
        [DllImport("imm32.dll", CharSet = CharSet.Unicode)]
        public static extern bool ImmGetConversionStatus(IntPtr hIMC, ref int conversion, ref int sentence);
        [DllImport("imm32.dll", CharSet = CharSet.Unicode)]
        public static extern bool ImmReleaseContext(IntPtr hWnd, IntPtr hIMC);
        [DllImport("imm32.dll", CharSet = CharSet.Unicode)]
        public static extern bool ImmSetConversionStatus(IntPtr hIMC, int conversion, int sentence);

        /// <summary>
        /// Gets the IME context of the window handle; when the IME is open and the conversion mode
        /// has the full-shape bit, the mode is written back without that bit and the sentence mode
        /// unchanged.
        /// </summary>
        public static void SetHalfShape(IntPtr AHandle)
        {
            IntPtr context = ImmGetContext(AHandle);
            if (ImmGetOpenStatus(context))
            {
                int conversion = 0;
                int sentence = 0;
                if (ImmGetConversionStatus(context, ref conversion, ref sentence) && (conversion & IME_CMODE_FULLSHAPE) > 0)
                {
                    // Example: a conversion of 9 has bits 1 and 8 set; 9 & ~8 gives 1.
                    conversion = conversion & ~IME_CMODE_FULLSHAPE;
                    ImmSetConversionStatus(context, conversion, sentence);
                }
            }
            // Released on every path, including when the IME is closed.
            ImmReleaseContext(AHandle, context);
        }



        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
        }


        public void CheckInputType()
        {
            // Text mode, or an unchanged text, needs no check.
            if (this.InputType == InputType.Text || this._lastValidText == this.Text)
            {
                return;
            }
            // In Digit mode an emptied box becomes "0"; that assignment raises TextChanged again
            // and is checked then.
            if (this.Text == "" && this.InputType == InputType.Digit)
            {
                this.Text = "0";
                return;
            }
            // Any character other than a digit or '.' undoes the edit, restoring the last accepted
            // text and caret.
            if (this.Text.Any(c => c != '.' && !char.IsDigit(c)))
            {
                AsyncSetText(this._lastValidText, this._lastCaretIndex);
            }
        }

        private void CheckMaxByteLength()
        {
            string text = this.Text;
            if (text == this._lastValidText)
            {
                return;
            }
            int maxByteLength = this.MaxByteLength;
            // With no byte limit every text is accepted at once.
            if (maxByteLength == 0)
            {
                this._lastValidText = text;
                this._lastCaretIndex = this.CaretIndex;
                return;
            }
            // An empty EncodingName falls back to Encoding.Default, so the byte count depends on
            // the encoding chosen here.
            Encoding encoding = string.IsNullOrEmpty(this.EncodingName) ? Encoding.Default : Encoding.GetEncoding(this.EncodingName);
            int textByteLength = encoding.GetBytes(text).Length;
            
            //文本超出最大允许长度的情况
            if (textByteLength > maxByteLength)
            {
                // Typing that would go over the limit is refused whole and the previous text comes
                // back.
                if (this._isInputWithKeyboard)//如果是键盘输入
                {
                    AsyncSetText(this._lastValidText, this._lastCaretIndex);
                    return;
                }
                else //如果不是键盘输入
                {
                    #region 采用二分法算法
                    // Pasted or assigned text is cut to the longest prefix whose byte count stays
                    // within the limit.
                    int maxSubIndex = text.Length;
                    int leftIndex = 0;
                    int middleIndex = 0;
                    int targetIndex = 0;
                    while (leftIndex <= maxSubIndex)
                    {
                        // The midpoint rounds up. Example: "abcdef" at one byte per character and
                        // a limit of 4: mid 3 gives 3 bytes (target 3, left 4), mid 5 gives 5
                        // bytes (right 4), mid 4 gives exactly 4 bytes, so the result is "abcd".
                        middleIndex = (leftIndex + maxSubIndex) / 2 + (leftIndex + maxSubIndex) % 2;

                        string subString = text.Substring(0, middleIndex);
                        int subLength = encoding.GetBytes(subString).Length;
                        if (subLength > maxByteLength)
                        {
                            maxSubIndex = middleIndex - 1;
                        }
                        else if (subLength < maxByteLength)
                        {
                            leftIndex = middleIndex + 1;
                            targetIndex = middleIndex;
                        }
                        else
                        {
                            targetIndex = middleIndex;
                            break;
                        }
                    }
                    string finalText = text.Substring(0, targetIndex);
                    // Stored before the deferred assignment so the TextChanged it raises matches
                    // _lastValidText and returns early.
                    this._lastValidText = finalText;
                    this._lastCaretIndex = text.Length;
                    AsyncSetText(this._lastValidText, this._lastCaretIndex);
                    #endregion
                }
            }
            else //文本没有超出最大允许长度的情况
            {
                this._lastValidText = text;
                this._lastCaretIndex = this.CaretIndex;
            }
        }

        private void AsyncSetText(string text, int caretIndex, Action finishAction = null)
        {
            // The assignment is queued on the dispatcher, so it runs after the current TextChanged
            // handling has finished rather than nested inside it.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.Text = text;
                this.CaretIndex = caretIndex;
                if (finishAction != null)
                {
                    finishAction();
                }
            }));
        }
    }
}
