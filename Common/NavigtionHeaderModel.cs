namespace Common
{
    /// <summary>
    /// 主界面导航头（模块页签）：容器里以 Constants.CURRENT_MODULE 登记这些模块，选中的 IsCheck 为 true
    /// </summary>
    public class NavigtionHeaderModel
    {
        /// <summary>模块名（Constants.QTYY、CWGL、YXGL、FWGL…）</summary>
        public string ModelName { get; set; }

        /// <summary>是否当前选中的模块</summary>
        public bool IsCheck { get; set; }
    }
}
