/*
 * Bindable, selectable condition that carries a check flag, a code and a display title. Each
 * setter stores its field and raises a change notice under the property's exact name.
 */
using Model;

namespace RoomManager.Bussiness
{
    public class ConditionsModel : ModelsBase
    {
        private bool _ischecked;
        private string _conditioncode;
        private string _conditiontitle;

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool _IsChecked
        {
            get { return _ischecked; }
            set
            {
                _ischecked = value;
                RaisePropertyChanged("_IsChecked");
            }
        }

        /// <summary>
        /// 条件名称
        /// </summary>
        public string _ConditionCode
        {
            get { return _conditioncode; }
            set
            {
                _conditioncode = value;
                RaisePropertyChanged("_ConditionCode");
            }
        }

        /// <summary>
        /// 条件显示
        /// </summary>
        public string _ConditionTitile
        {
            get { return _conditiontitle; }
            set
            {
                _conditiontitle = value;
                // The notice uses the property's own spelling, "_ConditionTitile", so XAML
                // bindings must spell it the same way for updates to reach the view.
                RaisePropertyChanged("_ConditionTitile");
            }
        }
    }
}
