/*
 * Changes a member's password. UpdateChangedCard first checks the entered values locally. It then
 * hands the member, all three passwords and the isRem flag to UserConnect.UpdatePwd, shows the
 * outcome, and returns true only when the service reports SUCCESS.
 */
using Common.Event;
using Common.ViewModelBase;
using Model.UserModels;
using System;

namespace MemberManagement.ViewModel
{
    /// <summary>
    /// 个人资料修改密码
    /// </summary>
    public class ChangPasswrodViewModel : BaseViewModel
    {
        private MemberAndGuest _memberAndGuest;
        public MemberAndGuest MemberAndGuest
        {
            // Created on first read so TuMember can always be read, though it is empty unless the
            // caller assigns a member.
            get { if (_memberAndGuest == null) { _memberAndGuest = new MemberAndGuest(); } return _memberAndGuest; }
            set { _memberAndGuest = value; RaisePropertyChanged("MemberAndGuest"); }
        }

        /// <summary>
        /// 更新密码
        /// </summary>
        /// <param name="oldPwd"></param>
        /// <param name="newPwd"></param>
        /// <param name="okNewPwd"></param>
        /// <param name="isRem"></param>
        /// <returns></returns>
        public bool UpdateChangedCard(string oldPwd, string newPwd, string okNewPwd,bool isRem)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(newPwd))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Common.Constants.NEWPWD });
                    return false;
                }
                if (string.IsNullOrWhiteSpace(okNewPwd))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Common.Constants.OKNEWPWD });
                    return false;
                }
                // A blank old password is accepted only when isRem is true, so that flag lets the
                // change proceed without the old password.
                if (string.IsNullOrWhiteSpace(oldPwd) && !isRem)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Common.Constants.OLDPWD });
                    return false;
                }
                // Exact comparison of old and new; newPwd and okNewPwd are not compared here, both
                // are passed to UpdatePwd unchanged.
                if (oldPwd==newPwd)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Common.Constants.SamePWD });
                    return false;
                }

                string result = Model.ServiceConnect.UserConnect.UpdatePwd(MemberAndGuest.TuMember, oldPwd, newPwd, okNewPwd,isRem);
                // Any text other than SUCCESS is shown as the failure reason and the method
                // returns false.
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
                // Exceptions are shown as their message and reported as failure rather than thrown
                // to the caller.
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = ex.Message });
                return false;
            }
        }
    }
}
