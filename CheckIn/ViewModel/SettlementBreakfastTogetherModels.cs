/*
 * Row and option models for check-in screens. They cover a checkable settlement item, breakfast
 * query choices, and a roommate row that holds the guest, the together record and the selected
 * certificate type from a list.
 */
using System.Collections.Generic;
using Common.ViewModelBase;
using Model.HotelService;
using Model.UserModels;
using Model.UserService;

namespace CheckIn.ViewModel
{
    /// <summary>
    /// 结算项目(可勾选)
    /// </summary>
    public class THSettilementExpand : BaseViewModel
    {
        public THSettlement ThSettlement { get; set; }

        private bool _isChecked;
        /// <summary>
        /// Raises a change notification so a bound check box reflects changes made in code.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                RaisePropertyChanged("IsChecked");
            }
        }
    }

    /// <summary>
    /// 早餐券查询: 类型(全部/发放/回收)
    /// </summary>
    public class BreakfastType
    {
        public string BreakType { get; set; }
    }

    /// <summary>
    /// 早餐券查询: 时间段
    /// </summary>
    public class BreakfastDate
    {
        public string Date { get; set; }
    }

    /// <summary>
    /// 同住人一行: 客人、同住记录、证件类型
    /// </summary>
    public class TogetherModel : BaseViewModel
    {
        public TUGuest TuGuest { get; set; }
        public TUTogether Together { get; set; }

        private CertModel _certModel;
        public CertModel CertModel
        {
            get { return _certModel; }
            set
            {
                _certModel = value;
                RaisePropertyChanged("CertModel");
            }
        }

        private List<CertModel> _certModelList;
        public List<CertModel> CertModelList
        {
            // Never returns null, because an empty list is created on first read. Replacing the
            // list raises no change notification, unlike CertModel.
            get { return _certModelList ?? (_certModelList = new List<CertModel>()); }
            set { _certModelList = value; }
        }

        /// <summary>
        /// 已保存(已有记录)
        /// </summary>
        public bool IsSave { get; set; }
    }
}
