/*
 * Holds the member and guest for the card reissue screen. Its getter creates an empty
 * MemberAndGuest on first read, so it never returns null, and assigning a new object raises the
 * MemberAndGuest change notification for bindings.
 */
#region using framework;

using Common;
using Common.ViewModelBase;
using Model;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;

using System.Windows;
using Common.Event;

#endregion

namespace MemberManagement.ViewModel
{
    class ReissueCardViewModel : BaseViewModel
    {
        #region 字段

        
        private MemberAndGuest _memberAndGuest;

        #endregion     

        #region 属性

        public MemberAndGuest MemberAndGuest
        {
            get
            {
                if (_memberAndGuest == null)
                {
                    _memberAndGuest = new MemberAndGuest();
                }
                return _memberAndGuest;
            }
            set
            {

                _memberAndGuest = value;
                RaisePropertyChanged("MemberAndGuest");
            }
        }
        #endregion
    }
}
