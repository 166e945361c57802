/*
 * Posts a room-charge entry for an order in one of five modes: full day, half day, hourly,
 * discount or extra bed. Setting a mode true fills AccountsOrders.PayDeposit from the order's
 * _price and switches the other four off. OkClick builds a THAccounts row whose business type,
 * detail and room-night count follow the active mode. With flag "1" the row only goes into
 * AddAccountsList and the order's running totals for saving later; otherwise it is saved at once
 * through HotelConnect. AccountsOrders.IsVerifyPassword is set true on either success path.
 */
using System;
using System.Linq;
using Common;
using Common.ViewModelBase;
using Model.UserModels;
using Model.UserService;
using Common.Event;
using Model.ServiceConnect;
using System.Collections.ObjectModel;
using Model.HotelModels;
using Model.HotelService;

namespace Reception.ViewModel
{
    public class RoomChargeVm : BaseViewModel
    {
        #region 成员变量

        /// <summary>
        /// Backs Minimum. It holds double.MinValue only while discount mode is on and goes back to
        /// 0 whenever another mode is chosen.
        /// </summary>
        double _Minimum;
        
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public RoomChargeVm(AccountsOrder accountsorder, ObservableCollection<Accounts> accountslist)
        {
            AddAccountsList = accountslist;
            AccountsOrders = accountsorder;
            // This must come after AccountsOrders is assigned. The IsFull setter copies the
            // order's _price into PayDeposit, and before the assignment it would write into a
            // lazily created empty order instead.
            IsFull = true;
        }

        /// <summary>
        /// 立即充值
        /// </summary>
        /// <returns>ReturnValue</returns>
        public bool OkClick(string flag)
        {
            // Discount mode skips this check, so a discount may be posted with an amount of 0.
            // Every other mode rejects null and anything strictly between -0.01 and 0.01.
            if (!IsDiscount)
            {
                if (null == AccountsOrders.PayDeposit || (AccountsOrders.PayDeposit > -0.01 && AccountsOrders.PayDeposit < 0.01))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "房费不能等于0" });
                    return false;
                }
            }
           
            // The shift number is fetched before the mode branches because both the pending row
            // and the direct save carry it.
            string classno = HotelConnect.SearchHShiftNo();
            THAccounts addaccounts = new THAccounts()
            {
                _no = AccountsOrders._order_no ?? AccountsOrders.RelaCode
                ,
                _room_code = AccountsOrders._room_code,
                _room_no = AccountsOrders._room_no,
                _money = AccountsOrders.PayDeposit,
                _class_no = classno,
                _archives_no = AccountsOrders._archives_no,
                _creater = User.GetUser()._user_id,
                _remark = AccountsOrders.Depositmemo,
                _num = 1
            };
            string businessname = "";
            // The first true flag wins, and setting any mode true clears the others. Each branch
            // also looks up the settlement entry for its business type to get the display name
            // that the pending row uses.
            if (IsFull)
            {
                addaccounts._business_type = Constants.YYXM_SR_FF_QRZ;
                addaccounts._business_detail = "收入-房费-全日租";
                // _room_night_no counts room nights: 1 for full day and 0.5 for half day and
                // hourly. Discount and extra bed leave it unset.
                addaccounts._room_night_no = 1;
                THSettlement newthsettlements = HotelConnect.SearchHSettlement(new THSettlement { _code = addaccounts._business_type }).FirstOrDefault();
                businessname = newthsettlements._name;
            }
            else if (IsHalf)
            {
                addaccounts._business_type = Constants.YYXM_SR_FF_BRZ;
                addaccounts._business_detail = "收入-房费-半日租";
                addaccounts._room_night_no = 0.5f;
                THSettlement newthsettlements = HotelConnect.SearchHSettlement(new THSettlement { _code = addaccounts._business_type }).FirstOrDefault();
                businessname = newthsettlements._name;
            }
            else if (IsHour)
            {
                addaccounts._business_type = Constants.YYXM_SR_FF_ZD;
                addaccounts._business_detail = "收入-房费-钟点房";
                addaccounts._room_night_no = 0.5f;
                THSettlement newthsettlements = HotelConnect.SearchHSettlement(new THSettlement { _code = addaccounts._business_type }).FirstOrDefault();
                businessname = newthsettlements._name;
            }
            else if (IsDiscount)
            {
                // Discount needs the TSQX0032 authority. When VerifyAuthority fails, the method
                // returns false before anything is saved or added to the list.
                if (!User.VerifyAuthority(Constants.TSQX0032))
                {
                    return false;
                }
                addaccounts._business_type = Constants.YYXM_SR_FF_FFZK;
                addaccounts._business_detail = "收入-房费-房租折扣";
                THSettlement newthsettlements = HotelConnect.SearchHSettlement(new THSettlement { _code = addaccounts._business_type }).FirstOrDefault();
                businessname = newthsettlements._name;
            }
            else if (IsExtra)
            {
                addaccounts._business_type = Constants.YYXM_SR_FF_JCF;
                addaccounts._business_detail = "收入-房费-加床费";
                THSettlement newthsettlements = HotelConnect.SearchHSettlement(new THSettlement { _code = addaccounts._business_type }).FirstOrDefault();
                businessname = newthsettlements._name;
            }
            #region 预定界面使用  待保存账款

            // Only the exact string "1" takes this pending path, which the region marks for the
            // reservation screen. The charge is kept locally, and nothing is sent to the server
            // here.
            if (flag.Equals("1"))
            {
                // Null totals are set to 0 first, because adding to a null nullable value would
                // leave Zxf null.
                if (null == AccountsOrders.Zsk)
                {
                    AccountsOrders.Zsk = 0;
                }
                if (null == AccountsOrders.Zxf)
                {
                    AccountsOrders.Zxf = 0;
                }
                AccountsOrders.Zxf = AccountsOrders.Zxf + AccountsOrders.PayDeposit;
                // The balance is receipts minus spending minus receivables, rounded to 2 places.
                // For example, Zsk 500 and Zxf 0 with a 200 charge gives Zxf 200 and, with Totalys
                // 0, Ye 300.
                AccountsOrders.Ye = (float)Math.Round((double)((AccountsOrders.Zsk ?? 0) - (AccountsOrders.Zxf ?? 0) - (AccountsOrders.Totalys ?? 0)), 2); 

                // The row is inserted at index 0 so the newest charge comes first. It copies the
                // charge fields plus BusinessName, which the direct-save row does not carry.
                AddAccountsList.Insert(0, new Accounts()
                {
                    _no = AccountsOrders._order_no ?? AccountsOrders.RelaCode,
                    _room_no = AccountsOrders._room_no,
                    _money = AccountsOrders.PayDeposit,
                    _class_no = classno,
                    _remark = AccountsOrders.Depositmemo,
                    _creater = User.GetUser()._user_id,
                    _business_type = addaccounts._business_type,
                    _business_detail = addaccounts._business_detail,
                    BusinessName = businessname,
                    _room_code = AccountsOrders._room_code,
                    _archives_no = AccountsOrders._archives_no,
                    _num = 1
                });

                AccountsOrders.IsVerifyPassword = true;
                return true; 
            }
            #endregion

            // The direct path saves only this one row and learns the outcome as a bool.
            // IsVerifyPassword is set only when the save succeeds.
            bool flagresult = HotelConnect.SaveHAccounts(addaccounts);
            if (!flagresult)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "保存失败" });
                return false;
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "保存成功" });
                AccountsOrders.IsVerifyPassword = true;
                return true;
            }
        }

        #region 界面绑定

        /// <summary>
        /// 手动下调折扣金额的最小值
        /// double
        /// </summary>
        public double Minimum
        {
            get { return _Minimum; }
            set
            {
                _Minimum = value;
                RaisePropertyChanged("Minimum");
            }
        }

        AccountsOrder _accountsOrders;
        /// <summary>
        /// 
        /// AccountsOrder
        /// </summary>
        public AccountsOrder AccountsOrders
        {
            get { return _accountsOrders ?? (_accountsOrders = new AccountsOrder()); }
            set
            {
                _accountsOrders = value;
                RaisePropertyChanged("AccountsOrders");
            }
        }

        bool _isFull;
        /// <summary>
        /// 
        /// bool
        /// </summary>
        public bool IsFull
        {
            get { return _isFull; }
            set
            {
                _isFull = value;
                RaisePropertyChanged("IsFull");
                // Only a true value has side effects. Setting another mode false just stores the
                // value, so the resets below do not cascade back. Full day charges the whole
                // _price.
                if (IsFull)
                {
                    AccountsOrders.PayDeposit = AccountsOrders._price;
                    IsHalf = false;
                    IsHour = false;
                    IsDiscount = false;
                    IsExtra = false;
                    Minimum=0;
                }
            }
        }

        bool _isHalf;
        /// <summary>
        /// 
        /// bool
        /// </summary>
        public bool IsHalf
        {
            get { return _isHalf; }
            set
            {
                _isHalf = value;
                RaisePropertyChanged("IsHalf");
                if (IsHalf)
                {
                    // Half day starts at half of _price, so a price of 200 becomes 100.
                    AccountsOrders.PayDeposit = AccountsOrders._price / 2;
                    IsFull = false;
                    IsHour = false;
                    IsDiscount = false;
                    IsExtra = false;
                    Minimum = 0;
                }
            }
        }

        bool _isHour;
        /// <summary>
        /// 
        /// bool
        /// </summary>
        public bool IsHour
        {
            get { return _isHour; }
            set
            {
                _isHour = value;
                RaisePropertyChanged("IsHour");
                if (IsHour)
                {
                    // Hourly starts from the full _price, the same as full day, but OkClick counts
                    // it as 0.5 room nights.
                    AccountsOrders.PayDeposit = AccountsOrders._price;
                    IsFull = false;
                    IsHalf = false;
                    IsDiscount = false;
                    IsExtra = false;
                    Minimum = 0;
                }
            }
        }

        bool _isDiscount;
        /// <summary>
        /// 
        /// bool
        /// </summary>
        public bool IsDiscount
        {
            get { return _isDiscount; }
            set
            {
                _isDiscount = value;
                RaisePropertyChanged("IsDiscount");
                if (IsDiscount)
                {
                    // Discount also starts from the full _price. OkClick posts whatever PayDeposit
                    // holds when it runs, so this is only a starting amount.
                    AccountsOrders.PayDeposit = AccountsOrders._price;
                    IsFull = false;
                    IsHalf = false;
                    IsHour = false;
                    IsExtra = false;
                    // This is the only mode that lifts Minimum to double.MinValue. The doc comment
                    // on Minimum calls it the floor for a manually lowered discount amount.
                    Minimum = double.MinValue;
                }
            }
        }


        bool _isExtra;
        /// <summary>
        /// 
        /// bool
        /// </summary>
        public bool IsExtra
        {
            get { return _isExtra; }
            set
            {
                _isExtra = value;
                RaisePropertyChanged("IsExtra");
                if (IsExtra)
                {
                    // Extra bed starts from the full _price and gets its own business type, with
                    // no room-night count.
                    AccountsOrders.PayDeposit = AccountsOrders._price;
                    IsFull = false;
                    IsHalf = false;
                    IsHour = false;
                    IsDiscount = false;
                    Minimum = 0;
                }
            }
        }

        /// <summary>
        /// The caller's collection is passed in through the constructor, so pending rows that
        /// OkClick inserts appear in it directly.
        /// </summary>
        ObservableCollection<Accounts> _addAccounts;
        /// <summary>
        /// 
        /// Accounts
        /// </summary>
        public ObservableCollection<Accounts> AddAccountsList
        {
            get { return _addAccounts ?? (_addAccounts = new ObservableCollection<Accounts>()); }
            set
            {
                _addAccounts = value;
                RaisePropertyChanged("AddAccountsList");
            }
        }
        #endregion
    }
}
