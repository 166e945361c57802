/*
 * Checks a member's password for an order and allows three wrong tries. The order passed in is the
 * shared state: OkClick looks up the member by the order's _member_acc_no, copies the stored
 * password onto the order and sets its IsVerifyPassword flag, which OkClick also returns. Num
 * counts wrong tries, and ErrorTip carries the remaining-tries message for the view.
 */
using Common.Event;
using Microsoft.Practices.Prism.Commands;
using Model.UserModels;
using Model.UserService;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Model.ServiceConnect;
using Telerik.Windows.Controls;
using Common.ViewModelBase;
using Common;


namespace Reception.ViewModel
{
    public class VerifyPasswordVm : BaseViewModel
    {
        #region 属性定义
        private AccountsOrder _accountsOrders;
        // 会员集合
        private ObservableCollection<MemberClient> _memberClientList;
        // 密码
        private string _password;
        // 密码错误次数
        private int _num;
        // 错误提示信息
        private string _errorTip;
        #endregion

        #region 属性get/set
        // 需要验证的账目订单信息
        public AccountsOrder AccountsOrders
        {
            get
            {
                if (_accountsOrders == null)
                {
                    _accountsOrders = new AccountsOrder();
                }
                return _accountsOrders;
            }
            set
            {
                _accountsOrders = value;
                RaisePropertyChanged("AccountsOrders");
            }
        }
        // 会员卡集合
        public ObservableCollection<MemberClient> MemberClientList
        {
            get
            {
                if (_memberClientList == null)
                {
                    _memberClientList = new ObservableCollection<MemberClient>();
                }
                return _memberClientList;
            }
            set
            {
                _memberClientList = value;
                RaisePropertyChanged("MemberClientList");
            }
        }
        // 密码
        public string Password
        {
            get { return _password; }
            set { _password = value; RaisePropertyChanged("Password"); }
        }
        // 密码错误次数
        public int Num
        {
            get { return _num; }
            set { _num = value; RaisePropertyChanged("Num"); }
        }
        // 错误提示信息
        public string ErrorTip
        {
            get { return _errorTip; }
            set { _errorTip = value; RaisePropertyChanged("ErrorTip"); }
        }
        #endregion

        public VerifyPasswordVm(AccountsOrder accountsorder)
        {
            AccountsOrders = accountsorder;
            InitData();
        }
        /// <summary>
        /// Clears the input and the try count and marks the order unverified. It runs only from the
        /// constructor, so each new instance starts with a false flag even if the order object was
        /// verified before.
        /// </summary>
        private void InitData()
        {
            Password = "";
            Num = 0;
            AccountsOrders.IsVerifyPassword = false;
            ErrorTip = "";
        }

        public bool OkClick()
        {
            TUMember tUMember = new TUMember { _acc_no = AccountsOrders._member_acc_no };

            // Only the first returned member is checked. If the lookup returns null or no members,
            // the flag is left as it was, false after InitData, and returned unchanged.
            MemberClientList = UserConnect.QueryUMember(tUMember);
            if (MemberClientList != null && MemberClientList.Count > 0)
            {
                // 从数据库中来的密码
                AccountsOrders.Password = MemberClientList[0]._password;
                // Comparison is exact, case-sensitive string equality. Each wrong try adds one to
                // Num: the first leaves 2 tries in ErrorTip, the second 1, and the third shows a
                // failure message instead of a tip.
                if (AccountsOrders.Password != Password && Num < 3)
                {
                    Num += 1;
                    if (Num >= 3)
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "密码验证失败！" });
                        AccountsOrders.IsVerifyPassword = false;
                    }
                    else
                    {
                        ErrorTip = "密码错误,还剩" + Convert.ToString(3 - Num) + "次,请重新输入!";
                        AccountsOrders.IsVerifyPassword = false;
                    }
                }
                else if (AccountsOrders.Password == Password)
                {
                    AccountsOrders.IsVerifyPassword = true;
                }
                else
                {
                    // Reached once Num is already 3 and the password is still wrong. After three
                    // failures the first branch is skipped, so a matching password on a later try
                    // still sets the flag to true.
                    AccountsOrders.IsVerifyPassword = false;
                }
            }
            return AccountsOrders.IsVerifyPassword;
        }
    }
}
