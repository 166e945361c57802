/*
 * Checks a member's password before a check-in continues. The constructor takes the order and
 * resets the entered password, failure count, error text and the order's verified flag. OkClick
 * looks up the member by the order's account number through UserConnect. It compares the stored
 * password with the entered one, counts failures, writes the outcome to the order's
 * IsVerifyPassword and returns it.
 */
using Common.Event;
using Common.ViewModelBase;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using System; 
using System.Collections.ObjectModel; 

namespace CheckIn.ViewModel
{
    public class VerifyPasswordCheckinVm : BaseViewModel
    {
        public VerifyPasswordCheckinVm(AccountsOrder accountsorder)
        {
            AccountsOrders = accountsorder;
            InitData();
        }

        /// <summary>
        /// Clears the entered password, failure count and error text, and marks the order
        /// unverified, so each new dialog starts at zero attempts.
        /// </summary>
        void InitData() {
            Password = "";
            Num = 0;
            AccountsOrders.IsVerifyPassword = false;
            ErrorTip = "";
        }

        public bool  OkClick()
        {
            TUMember tum = new TUMember();
            tum._acc_no = AccountsOrders._member_acc_no;
            // If the query returns null or no members, the comparison is skipped and the order's
            // current IsVerifyPassword is returned unchanged.
            MemberClientList = UserConnect.QueryUMember(tum);
            if (MemberClientList != null && MemberClientList.Count > 0)
            {
                // The stored password is written onto the order before being compared with the
                // text entered.
                AccountsOrders.Password = MemberClientList[0]._password;
                // Failures are counted while Num is below 3. The first wrong entry sets Num to 1
                // and shows "还剩2次", the second shows "还剩1次", and the third shows a failure
                // message. Once Num reaches 3, this branch is skipped and the later branches
                // decide.
                if (AccountsOrders.Password != Password && Num < 3)
                {
                    Num++;
                    if (Num >= 3)
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "密码验证失败！" });
                        AccountsOrders.IsVerifyPassword = false ;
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
                    AccountsOrders.IsVerifyPassword = false;
                }
            }
            // The return value and the order's flag always agree.
            return AccountsOrders.IsVerifyPassword;
        }

        private AccountsOrder _accountsOrders;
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

        /// <summary>
        /// 会员List
        /// </summary>
        private ObservableCollection<MemberClient> _memberClientList;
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

        private string _password;
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                RaisePropertyChanged("Password");
            }
        }

        /// <summary>
        /// The number of wrong entries so far, compared against 3 in OkClick.
        /// </summary>
        private int _num;

        public int Num
        {
            get { return _num; }
            set
            {
                _num = value;
                RaisePropertyChanged("Num");
            }
        }

        private string _errorTip;
        /// <summary>
        /// Bound error text that OkClick sets with the number of attempts left.
        /// </summary>
        public string ErrorTip
        {
            get { return _errorTip; }
            set
            {
                _errorTip = value;
                RaisePropertyChanged("ErrorTip");
            }
        }
    }
}
