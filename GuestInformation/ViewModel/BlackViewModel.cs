/*
 * Blacklists a guest. Init stores the guest and loads the business remarks from which a reason is
 * chosen. UpdateGuestInfo then writes the flag, reason, time and operator onto that same guest
 * object and saves it through UserConnect. Without Init, UpdateGuestInfo returns false.
 */
using System;
using System.Collections.ObjectModel;
using Common;
using Common.ViewModelBase;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserService;

namespace GuestInformation.ViewModel
{
    /// <summary>
    /// 拉入黑名单: 选业务备注作为原因, 保存到客人档案
    /// </summary>
    public class BlackViewModel : BaseViewModel
    {
        private TUGuest _guest;

        public void Init(TUGuest tuGuest)
        {
            _guest = tuGuest;
            BusinessRemarkList = HotelConnect.SearchHBusinessRemark(new THBusinessRemark());
        }

        private ObservableCollection<THBusinessRemark> _businessRemarkList;
        public ObservableCollection<THBusinessRemark> BusinessRemarkList
        {
            get { return _businessRemarkList; }
            set
            {
                _businessRemarkList = value;
                RaisePropertyChanged("BusinessRemarkList");
            }
        }

        private string _selectRemark;
        /// <summary>
        /// 拉黑原因(所选备注以空格分隔)
        /// </summary>
        public string _SelectRemark
        {
            get { return _selectRemark; }
            set
            {
                _selectRemark = value;
                RaisePropertyChanged("_SelectRemark");
            }
        }

        /// <summary>
        /// 标记为黑名单并保存
        /// </summary>
        public bool UpdateGuestInfo()
        {
            if (_guest == null)
            {
                return false;
            }
            // Convert.ToInt16(true) is 1.
            _guest._black = Convert.ToInt16(true);
            // A null reason is saved as an empty string, and surrounding spaces are trimmed.
            _guest._black_reason = (_SelectRemark ?? "").Trim();
            _guest._black_time = DateTime.Now;
            // The current user is cast to THUser, and that user's name is recorded as the one who
            // blacklisted the guest.
            _guest._black_creater = ((THUser)User.GetUser())._name;
            return UserConnect.UpdateUGuest(_guest, null, true);
        }
    }
}
