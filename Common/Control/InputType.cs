namespace Common.Control
{
    /// <summary>
    /// FieldTextBox 允许输入的内容
    /// </summary>
    public enum InputType
    {
        /// <summary>任意文本</summary>
        Text,
        /// <summary>数字</summary>
        Digit
    }
}
