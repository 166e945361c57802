/*
 * Handles a member card replacement. UpdateChangedCard checks that a new card number was typed and
 * that no member already holds it. It then asks UserConnect to move MemberAndGuest.TuMember to
 * that number with the remark. Each outcome is reported through CustomShowMessage, and true is
 * returned only on success.
 */
using Common.Event;
using Common.ViewModelBase;
using Model.UserModels;
using Model.UserService;
using System;
using System.Collections.ObjectModel;

namespace MemberManagement.ViewModel
{
    /// <summary>
    /// 会员换卡
    /// </summary>
    public class ChangCardViewModel : BaseViewModel
    {
        private MemberAndGuest _memberAndGuest;
        public MemberAndGuest MemberAndGuest
        {
            // Created on first read so UpdateChangedCard always has an object to read TuMember
            // from; that member is empty unless the caller assigns one.
            get { if (_memberAndGuest == null) { _memberAndGuest = new MemberAndGuest(); } return _memberAndGuest; }
            set { _memberAndGuest = value; RaisePropertyChanged("MemberAndGuest"); }
        }
      
        private string _newCardNo;
        /// <summary>
        /// 新会员卡号
        /// </summary>
        public string NewCardNo
        {
            get { return _newCardNo; }
            set { _newCardNo = value; RaisePropertyChanged("NewCardNo"); }
        }

        private string _remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; RaisePropertyChanged("Remark"); }
        }   

        /// <summary>
        /// 确定
        /// </summary>
        /// <returns></returns>
        public bool UpdateChangedCard()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(NewCardNo))
                {                  
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message =Common.Constants.CARDNONOTNULL});
                    return false;
                }

                // The search is by card number, and any match blocks the change, including a match
                // on this member's own current card.
                ObservableCollection<TUMember> memberList = Model.ServiceConnect.UserConnect.SearchUMember(new TUMember() { _card_no=NewCardNo});
                if (memberList.Count>0)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Common.Constants.MemberCardNo });
                    return false;
                }

                string result = Model.ServiceConnect.UserConnect.UpdateChangedCard(MemberAndGuest.TuMember,NewCardNo,Remark);
                // The service returns a status string; any text other than the SUCCESS constant is
                // shown to the user as the failure reason.
                if (result.Equals(Common.Constants.SUCCESS))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Common.Constants.SUCCESS });
                    return true;
                }
                else
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = result });
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the checks or service calls are shown as their message and
                // reported as failure instead of propagating to the caller.
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = ex.Message });
                return false;
            }
           
        }
    }
}
