/*
 * Backs a dialog that records a no-show room charge against a reservation's account order. The
 * five Is* flags behave as mutually exclusive compensation modes: switching one on writes a
 * deposit amount derived from the order's price onto the shared AccountsOrder and switches the
 * others off. OkClick then validates NoShowRoomFee and either saves a charge record straight to
 * the hotel service or, when flag is "1", only updates the order's running totals and queues an
 * Accounts entry in the caller's list for a later batch submit.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Model.HotelModels;
using Model.HotelService;
using Model.UserModels;
using Model.ServiceConnect;
using Common;
using Common.Event;

namespace Reception.ViewModel
{
    public class NoShowRoomChargeVM : Common.ViewModelBase.BaseViewModel
    {
        #region Model
        /// <summary>
        /// 备注
        /// </summary>
        private String _Remark;
        public String Remark
        {
            get { return this._Remark; }
            set
            {
                this._Remark = value;
                this.RaisePropertyChanged("Remark");
            }
        }

        /// <summary>
        /// 预定人
        /// </summary>
        private String _ReservePerson;
        public String ReservePerson
        {
            get { return this._ReservePerson; }
            set
            {
                this._ReservePerson = value;
                this.RaisePropertyChanged("ReservePerson");
            }
        }

        /// <summary>
        /// NoShow房费
        /// </summary>
        private float _NoShowRoomFee;
        public float NoShowRoomFee
        {
            get { return this._NoShowRoomFee; }
            set
            {
                this._NoShowRoomFee = value;
                this.RaisePropertyChanged("NoShowRoomFee");
            }
        }

        /// <summary>
        /// Lower bound exposed for binding; the mode setters keep it at 0, except discount mode,
        /// which sets it to the most negative double.
        /// </summary>
        private double _Minimum;
        public double Minimum
        {
            get { return this._Minimum; }
            set
            {
                this._Minimum = value;
                this.RaisePropertyChanged("Minimum");
            }
        }

        private AccountsOrder _accountsOrders; 
        /// <summary>
        /// 账务实体
        /// </summary>
        public AccountsOrder AccountsOrders 
        {
            // Lazily creates an empty AccountsOrder, so this getter never returns null and the
            // mode setters can write PayDeposit without a null check.
            get { return this._accountsOrders ?? (this._accountsOrders = new AccountsOrder()); }
            set
            {
                this._accountsOrders = value;
                RaisePropertyChanged("AccountsOrders");
            }
        }

        #endregion

        /// <summary>
        /// The list reference passed in is stored, not copied, so entries that OkClick queues
        /// appear in the caller's collection. IsFull is set last because its setter reads
        /// AccountsOrders, so the initial deposit comes from the supplied order.
        /// </summary>
        public NoShowRoomChargeVM(AccountsOrder accountsorder, ObservableCollection<Model.HotelModels.Accounts> accountslist)
        {
            this.AddAccountsList = accountslist;
            this.AccountsOrders = accountsorder;
            this.ReservePerson = this.AccountsOrders.Uname;

            this.IsFull = true;
        }

        private bool _isFull;

        /// <summary>
        /// 全额赔偿
        /// </summary>
        public bool IsFull
        {
            get { return this._isFull; }
            set
            {
                this._isFull = value;
                this.RaisePropertyChanged("IsFull");

                // Clearing the other flags calls their setters with false, which skips their own
                // branches, so there is no recursion.
                if (this.IsFull)
                {
                    this.AccountsOrders.PayDeposit = this.AccountsOrders._price;
                    this.IsHalf = false;
                    this.IsHour = false;
                    this.IsDiscount = false;
                    this.IsExtra = false;
                    this.Minimum = 0;
                }
            }
        }

        private bool _isHalf;
        /// <summary>
        /// 半额赔偿
        /// </summary>
        public bool IsHalf
        {
            get { return this._isHalf; }
            set
            {
                this._isHalf = value;
                this.RaisePropertyChanged("IsHalf");

                if (this.IsHalf)
                {
                    // Example: with _price 300 the deposit becomes 150.
                    this.AccountsOrders.PayDeposit = this.AccountsOrders._price / 2;
                    this.IsFull = false;
                    this.IsHour = false;
                    this.IsDiscount = false;
                    this.IsExtra = false;
                    this.Minimum = 0;
                }
            }
        }

        private bool _isHour;
        /// <summary>
        /// 延迟到第二天赔偿
        /// </summary>
        public bool IsHour
        {
            get { return this._isHour; }
            set
            {
                this._isHour = value;
                this.RaisePropertyChanged("IsHour");

                if (this.IsHour)
                {
                    // Writes the same full-price deposit as IsFull; only the flag that is set
                    // differs.
                    this.AccountsOrders.PayDeposit = this.AccountsOrders._price;
                    this.IsFull = false;
                    this.IsHalf = false;
                    this.IsDiscount = false;
                    this.IsExtra = false;
                    this.Minimum = 0;
                }
            }
        }

        private bool _isDiscount;
        /// <summary>
        /// 赔偿金额优惠
        /// </summary>
        public bool IsDiscount
        {
            get { return this._isDiscount; }
            set
            {
                this._isDiscount = value;
                this.RaisePropertyChanged("IsDiscount");

                if (this.IsDiscount)
                {
                    this.AccountsOrders.PayDeposit = this.AccountsOrders._price;
                    this.IsFull = false;
                    this.IsHalf = false;
                    this.IsHour = false;
                    this.IsExtra = false;
                    // Double.MinValue is the most negative finite double, so any bound checked
                    // against Minimum no longer applies while this mode is active.
                    this.Minimum = Double.MinValue;
                }
            }
        }

        private bool _isExtra;
        /// <summary>
        /// 按房价计收
        /// </summary>
        public bool IsExtra
        {
            get { return this._isExtra; }
            set
            {
                this._isExtra = value;
                this.RaisePropertyChanged("IsExtra");

                if (this.IsExtra)
                {
                    this.AccountsOrders.PayDeposit = this.AccountsOrders._price;
                    this.IsFull = false;
                    this.IsHalf = false;
                    this.IsHour = false;
                    this.IsDiscount = false;
                    this.Minimum = 0;
                }
            }
        }

        private ObservableCollection<Model.HotelModels.Accounts> _addAccounts;
        /// <summary>
        /// 添加账务队列
        /// </summary>
        public ObservableCollection<Model.HotelModels.Accounts> AddAccountsList
        {
            get { return this._addAccounts ?? (this._addAccounts = new ObservableCollection<Model.HotelModels.Accounts>()); }
            set
            {
                this._addAccounts = value;
                this.RaisePropertyChanged("AddAccountsList");
            }
        }

        /// <summary>
        /// Returns true when the charge has been accepted, whether saved directly or queued when
        /// flag is "1". It returns false when validation or the save fails. Both paths set
        /// IsVerifyPassword on the order.
        /// </summary>
        public bool OkClick(string flag)
        {
            // Treats any amount strictly between -0.01 and 0.01 as zero. For example, 0.005 is
            // rejected, while 0.01 or -5 passes.
            if (-0.01 < NoShowRoomFee && NoShowRoomFee < 0.01)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "房费不能等于0" });
                return false;
            }

            // The current shift number is fetched once and used both in the service record and in
            // the queued list entry.
            string shift_no = HotelConnect.SearchHShiftNo();

            THAccounts thAccounts = new THAccounts
            {
                _no = this.AccountsOrders._order_no ?? this.AccountsOrders.RelaCode,
                _room_code = this.AccountsOrders._room_code, 
                _room_no = this.AccountsOrders._room_no, 
                _business_type = "YW-SR-FF-NOSHOW",
                _business_detail = "NoShow房费",
                _money = this.NoShowRoomFee, 
                _class_no = shift_no, 
                _room_night_no = 1,
                _archives_no = this.AccountsOrders._archives_no, 
                _creater = User.GetUser()._user_id, 
                _remark = this.Remark, 
                _num = 1
            };
            THSettlement eSet = new THSettlement { _code = thAccounts._business_type };
            // Looks up the settlement whose code matches the business type only to get a display
            // name. If nothing is found, BusinessName stays empty.
            THSettlement hSettlement = HotelConnect.SearchHSettlement(eSet).FirstOrDefault();
            String businessname = "";

            if (hSettlement != null)
                businessname = hSettlement._name;

            //Flag为1时 代表结账收款
            if (flag.Equals("1"))
            {
                // Unset totals are defaulted to 0 so that the += on Zxf below does not produce
                // null.
                if (!this.AccountsOrders.Zsk.HasValue)
                {
                    this.AccountsOrders.Zsk = 0;
                }
                if (!this.AccountsOrders.Zxf.HasValue)
                {
                    this.AccountsOrders.Zxf = 0;
                }
                this.AccountsOrders.Zxf += this.NoShowRoomFee;
                // Balance = received − consumed − Totalys, rounded to 2 decimals. Example: Zsk
                // 500, Zxf 0 + fee 200, Totalys 0 gives Ye 300.
                this.AccountsOrders.Ye = (float)Math.Round((double)((this.AccountsOrders.Zsk ?? 0F) - (this.AccountsOrders.Zxf ?? 0F) - (this.AccountsOrders.Totalys ?? 0F)), 2);
                // Inserting at index 0 puts the newest charge at the top of the shared list.
                // Nothing is sent to the service on this path.
                this.AddAccountsList.Insert(0, new Model.HotelModels.Accounts
                {
                    _no = this.AccountsOrders._order_no ?? this.AccountsOrders.RelaCode,
                    _room_no = this.AccountsOrders._room_no,
                    _money = this.NoShowRoomFee,
                    _class_no = shift_no,
                    _remark = this.Remark,
                    _creater = User.GetUser()._user_id,
                    _business_type = thAccounts._business_type,
                    _business_detail = thAccounts._business_detail,
                    BusinessName = businessname,
                    _room_code = this.AccountsOrders._room_code,
                    _archives_no = this.AccountsOrders._archives_no,
                    _num = 1
                });

                // Set on success in both branches, so the caller can tell the charge step has
                // completed.
                this.AccountsOrders.IsVerifyPassword = true;
                
                return true;
            }
            else
            {
                // Outside checkout mode the record is persisted immediately, and no local totals
                // or list are touched.
                var flag1 = HotelConnect.SaveHAccounts(thAccounts);
                if (!flag1)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "保存失败" });
                    return false;
                }

                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "保存成功" });

                this.AccountsOrders.IsVerifyPassword = true;

                return true;
            }
        }
    }
}
