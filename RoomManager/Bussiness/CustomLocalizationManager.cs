/*
 * Supplies fixed Chinese text for Telerik grid view strings. GetStringOverride matches a fixed set
 * of GridView resource keys: the always-visible new-row prompt, the filter menu's operators and
 * buttons, and the group panel captions. It returns one literal string for each key. Any other key
 * is handed to the base LocalizationManager, so only these grid strings change. The overrides
 * apply only while an instance of this class is the localization manager that Telerik controls
 * consult.
 */
using Common;
using Telerik.Windows.Controls;

namespace RoomManager.Bussiness
{
    public class CustomLocalizationManager : LocalizationManager
    {
        public override string GetStringOverride(string key)
        {
            // Keys are matched exactly and case-sensitively. A key whose spelling differs from
            // Telerik's resource name is not an error; it just falls through to the base text.
            switch (key)
            {
                case "GridViewAlwaysVisibleNewRow":
                    return "点击这里添加新项";
                case "GridViewClearFilter":
                    return "清除筛选";
                case "GridViewFilter":
                    return "筛选";
                case "GridViewFilterAnd":
                    return "并且";
                case "GridViewFilterContains":
                    return "包含";
                case "GridViewFilterDoesNotContain":
                    return "不包含于";
                case "GridViewFilterEndsWith":
                    return "结尾等于";
                case "GridViewFilterIsContainedIn":
                    return "包含在";
                case "GridViewFilterIsEqualTo":
                    return "等于";
                case "GridViewFilterIsGreaterThan":
                    return "大于";
                case "GridViewFilterIsGreaterThanOrEqualTo":
                    return "大于等于";
                case "GridViewFilterIsLessThan":
                    return "小于";
                case "GridViewFilterIsLessThanOrEqualTo":
                    return "小于等于";
                case "GridViewFilterIsNotContainedIn":
                    return "不包含在";
                case "GridViewFilterIsNotEqualTo":
                    return "不等于";
                case "GridViewFilterMatchCase":
                    return "区分大小写";
                case "GridViewFilterOr":
                    return "或";
                case "GridViewFilterSelectAll":
                    return "全选";
                case "GridViewFilterShowRowsWithValueThat":
                    return "显示在行中的值";
                case "GridViewFilterStartsWith":
                    return "开头等于";
                case "GridViewGroupPanelText":
                    return "拖拽一列放在这里进行分组";
                case "GridViewGroupPanelTopText":
                    return "组";
                case "GridViewGroupPanelTopTextGrouped":
                    return "分组于";
            }
            // Unlisted keys, including strings for other Telerik controls, keep the base manager's
            // text.
            return base.GetStringOverride(key);
        }
    }
}
