/*
 * Supplies Chinese interface text for the grid control. A ResourceManager subclass answers
 * GetString from a fixed in-memory table instead of compiled resources, and that single instance
 * is handed out through ResourceManager.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Resources;

namespace Model.Properties
{
    /// <summary>
    /// 表格控件（RadGridView）的中文界面文字：LocalizationManager.ResourceManager 按键取字
    /// </summary>
    public static class GridViewResources
    {
        /// <summary>
        /// Built once, when the class is first used; the keys are the grid's resource names, and a
        /// key missing here yields null instead of text.
        /// </summary>
        private static readonly ResourceManager resourceManager = new TableResourceManager(new Dictionary<string, string>
        {
            { "GridViewAlwaysVisibleNewRow", "点击此处添加新行" },
            { "GridViewClearFilter", "清除筛选" },
            { "GridViewFilter", "筛选" },
            { "GridViewFilterAnd", "并且" },
            { "GridViewFilterContains", "包含" },
            { "GridViewFilterDoesNotContain", "不包含" },
            { "GridViewFilterEndsWith", "结尾是" },
            { "GridViewFilterIsContainedIn", "包含于" },
            { "GridViewFilterIsEmpty", "为空" },
            { "GridViewFilterIsEqualTo", "等于" },
            { "GridViewFilterIsGreaterThan", "大于" },
            { "GridViewFilterIsGreaterThanOrEqualTo", "大于或等于" },
            { "GridViewFilterIsLessThan", "小于" },
            { "GridViewFilterIsLessThanOrEqualTo", "小于或等于" },
            { "GridViewFilterIsNotContainedIn", "不包含于" },
            { "GridViewFilterIsNotEmpty", "不为空" },
            { "GridViewFilterIsNotEqualTo", "不等于" },
            { "GridViewFilterIsNotNull", "有值" },
            { "GridViewFilterIsNull", "无值" },
            { "GridViewFilterMatchCase", "区分大小写" },
            { "GridViewFilterOr", "或者" },
            { "GridViewFilterSelectAll", "全选" },
            { "GridViewFilterShowRowsWithValueThat", "显示值满足以下条件的行" },
            { "GridViewFilterStartsWith", "开头是" },
            { "GridViewGroupPanelText", "拖动列标题到此处按该列分组" },
            { "GridViewGroupPanelTopTextGrouped", "分组依据：" }
        });

        public static ResourceManager ResourceManager
        {
            get { return resourceManager; }
        }

        /// <summary>
        /// Sealed subclass in which only the two GetString overloads are replaced.
        /// </summary>
        private sealed class TableResourceManager : ResourceManager
        {
            private readonly Dictionary<string, string> _table;

            public TableResourceManager(Dictionary<string, string> table)
            {
                _table = table;
            }

            public override string GetString(string name)
            {
                // Routes the one-argument overload through the culture overload, so both answer
                // from the same table.
                return GetString(name, null);
            }

            public override string GetString(string name, CultureInfo culture)
            {
                string value;
                // The culture argument is ignored, so every culture gets the same Chinese text; a
                // null name or an unknown key returns null instead of throwing.
                return name != null && _table.TryGetValue(name, out value) ? value : null;
            }
        }
    }
}
