/*
 * Posts an amount to a credit account: a unit (IsUnit), a Medi (IsMedi) or another room's payer
 * (IsPaid). The constructor picks the starting mode from the order, pre-fills the account and sets
 * the amount from the balance. Changed copies the customer the view selected. SaveHandle validates
 * the amount against the settlement limit and the account's remaining allowance, then fills either
 * a unit account record or a payer record. It updates the order's totals in memory, and either
 * queues an Accounts row in the caller's list (flag "1") or sends everything through
 * HotelConnect.GuaHAccounts.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using Common;
using Common.Event;
using Common.ViewModelBase;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;

namespace Reception.ViewModel
{
	public class GuaVM : BaseViewModel
	{
		/// <summary>
		/// 编辑对象
		/// </summary>
		private AccountsOrder _accountsOrders;
		/// <summary>
		/// 编辑对象
		/// </summary>
		private THAccounts _addHAccounts;
		/// <summary>
		/// 是否添加
		/// </summary>
		private bool _isAdd;
        /// <summary>
        /// 单位
        /// </summary>
        private bool _isUnit;
        /// <summary>
        /// 中介
        /// </summary> 
        private bool _isMedi;
        /// <summary>
        /// 代付人
        /// </summary>
        private bool _isPaid;

		/// <summary>
		/// This is the list supplied by the caller. SaveHandle with flag "1" inserts its new row at
		/// index 0 instead of calling the service.
		/// </summary>
		private ObservableCollection<Accounts> _addAccounts;
        /// <summary>
        /// The view sets this; the constructor and Changed write its name, and SaveHandle reads its
        /// name, code, CustormerOther and ArchivesNo.
        /// </summary>
        private CheckInCustomer _selectCustomer;

        private string _unitname;
        private string _mediname;
        private string _roomname;

		/// <summary>
		/// Mode choice: a non-blank Uname selects unit, otherwise a non-blank MediName selects
		/// Medi, otherwise unit is the default. IsPaid is never set here, so payer mode comes only
		/// from the view.
		/// </summary>
		public GuaVM(AccountsOrder accountsorder, THAccounts addHAccounts, ObservableCollection<Accounts> accountlist)
		{
			this.AccountsOrders = accountsorder;
			this.AddAccountsList = accountlist;


			if (!string.IsNullOrWhiteSpace(accountsorder.Uname))
			{
				this.IsUnit = true;
				var unit = UserConnect.SearchUProtocolUnit(new TUProtocolUnit
				{
					_archives_no = accountsorder._unit_acc_no
				}).FirstOrDefault();
				if (unit != null)
				{
					// The account is pre-filled only when `_attach_amount` is non-zero or null.
					// Zero means credit is not allowed, as SaveHandle also enforces. With 0,
					// `_custom_acc_no` stays empty and saving asks the user to choose a unit.
					if (unit._attach_amount != 0 || unit._attach_amount == null)
					{
						this.Unitname = accountsorder.Uname;
						AddHAccounts._custom_acc_no = accountsorder._unit_acc_no;
						SelectCustomer.CustormerName = this.Unitname;
					}
				}
			}
			else if (!string.IsNullOrWhiteSpace(accountsorder.MediName))
			{
				this.IsMedi = true;
				var medi = UserConnect.SearchUMedi(new TUMedi
				{
					_medi_code = accountsorder._medi_code
				}).FirstOrDefault();
				if (medi != null)
				{
					if (medi._attach_amount != 0 || medi._attach_amount == null)
					{
						this.Mediname = accountsorder.MediName;
						AddHAccounts._custom_acc_no = accountsorder._medi_code;
						SelectCustomer.CustormerName = this.Mediname;
					}
				}
			}
			else
			{
				this.IsUnit = true;
			}
			// The amount starts at what the guest still owes. Example: Ye -120.5 gives `_money`
			// 120.5, while a positive Ye (credit in hand) gives 0.
			if (AccountsOrders.Ye > 0)
			{
				AddHAccounts._money = 0;
			}
			else
			{
				AddHAccounts._money = -AccountsOrders.Ye;
			}
		}

		/// <summary>
		/// 代付人选中变化时
		/// </summary>
		public void Changed()
		{
			// The handler is attached before `_unit_acc_no` is assigned. If the setter raises
			// PropertyChanged under that name, the handler copies the code into
			// AddHAccounts.`_custom_acc_no`, the field SaveHandle checks.
			AccountsOrders.PropertyChanged += AccountsOrders_PropertyChanged;
			// The selected code lands in `_unit_acc_no` in every mode, including Medi and payer.
			AccountsOrders._unit_acc_no = SelectCustomer.CustomerCode;
			if (this.IsUnit)
			{
				this.Unitname = SelectCustomer.CustormerName;
			}
			else if (this.IsMedi)
			{
				this.Mediname = SelectCustomer.CustormerName;
			}
            else if (this.IsPaid)
            {
                // Example: CustormerOther "305" and name "X" display as "305(X)". SaveHandle
                // compares CustormerOther with the order's `_room_no` to block self-payment.
                this.Roomname = SelectCustomer.CustormerOther + "(" + SelectCustomer.CustormerName + ")";
            }
		}

		private void AccountsOrders_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Blank codes are ignored, so AddHAccounts keeps its previous account number.
			if (e.PropertyName == "_unit_acc_no" && !string.IsNullOrWhiteSpace(AccountsOrders._unit_acc_no))
			{
				try
				{
					AddHAccounts._custom_acc_no = AccountsOrders._unit_acc_no;
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex.Message);
					CustomShowMessage.ShowMessage(null, new EventHandlerArgs
					{
						Message = Constants.EXCEPTION
					});
				}
			}
		}
		/// <summary>
		/// 保存
		/// </summary>
		public bool SaveHandle(string flag)
		{
            // Amounts that are null or within a cent of zero are rejected. Example: 0.004 fails,
            // while -5 passes this check.
            if (AddHAccounts._money == null || (AddHAccounts._money > -0.01 && AddHAccounts._money < 0.01))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "金额要大于0" });
                return false;
            }


            #region 值初始化
            string businessType = "";//业务分类 团队主账 YYXM_JS_GZ_DW， 散客主账 YYXM_JS_GZ_ZJ， 个人代付 YYXM_JS_GZ_GRR
            string zffs = "";//支付方式
            string businessName = ""; //业务名称
            string businessDetail = "";//业务明细
            // Operator and shift number are fetched once and stamped on every record built below.
            string czy = User.GetUser()._user_id;//操作员
            THUnitAccount hUnitAccount = new THUnitAccount();//团队主账对象
            THAccounts hAccounts_paid = new THAccounts();//散客主账对象
            string banci = HotelConnect.SearchHShiftNo();//班次
            #endregion

            // Unit and Medi share the unit account record; unit wins if both flags are set. If no
            // flag is set, no branch runs and the save continues with empty business type and
            // payment method.
            if (IsUnit || IsMedi)
            {
                #region 数据验证

                if (string.IsNullOrEmpty(AddHAccounts._custom_acc_no))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "请先选择单位/中介" });
                    return false;
                }
                #endregion


                #region 团队主账初始化

                hUnitAccount._custom_acc = AddHAccounts._custom_acc_no;
                // The order number falls back to RelaCode only when `_order_no` is null, not when
                // it is empty.
                hUnitAccount._order_no = this.AccountsOrders._order_no ?? this.AccountsOrders.RelaCode;
                hUnitAccount._money = AddHAccounts._money;
                hUnitAccount._creater = czy;
                hUnitAccount._remark = AddHAccounts._remark;
                hUnitAccount._class_no = banci;

                #endregion




                if (IsUnit)
                {

                    #region 单位提交数据验证

                    // The unit is looked up again by the chosen account number, and
                    // `_attach_amount` drives the checks. 0 forbids credit outright, and -1 skips
                    // the remaining-allowance check.
                    var model = UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = AddHAccounts._custom_acc_no }).FirstOrDefault();
                    if (model._attach_amount == 0)
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "当前选中单位不允许挂账" });
                        return false;
                    }
                    zffs = Constants.ZFFS_QT;
                    // Limit = Zxf + Totalys - Hyk - Qtsk, with nulls as 0, rounded to two
                    // decimals. Example: 500 + 100 - 50 - 30 = 520, so 520.01 is rejected.
                    var maxMoney = (float)Math.Round((double)((AccountsOrders.Zxf ?? 0) + (AccountsOrders.Totalys ?? 0) - (AccountsOrders.Hyk ?? 0) - (AccountsOrders.Qtsk ?? 0)), 2);
                    if (AddHAccounts._money > maxMoney)
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "单位挂账不能大于当前结算额度" });
                        return false;
                    }
                    if (model._attach_amount != -1)
                    {
                        // If a Medi record shares the unit's archive number, its `_dwgzsyed` is
                        // the allowance; otherwise the unit's own `_attach_amount` is.
                        var model1 = UserConnect.QueryUMedi(new TUMedi { _medi_code = model._archives_no }).FirstOrDefault();
                        if (model1 == null)
                        {
                            if (AddHAccounts._money > model._attach_amount)
                            {
                                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "单位挂账不能大于单位剩余挂账额度" });
                                return false;
                            }
                        }
                        else
                        {
                            if (AddHAccounts._money > Convert.ToDouble(model1._dwgzsyed))
                            {
                                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "单位挂账不能大于单位剩余挂账额度" });
                                return false;
                            }
                        }
                    }
                    #endregion

                    #region 团队主账补充
                    // The unit gets custom type 0 and the detail "<name>挂账". Its display name
                    // comes from the settlement entry whose code equals the business type.
                    businessType = Constants.YYXM_JS_GZ_DW;
                    businessDetail = SelectCustomer.CustormerName + "挂账";
                    hUnitAccount._custom_type = 0;
                    var tHSettlement = HotelConnect.SearchHSettlement(new THSettlement { _code = businessType }).FirstOrDefault();
                    businessName = tHSettlement._name;
                    #endregion
                }
                else if (IsMedi)
                {
                    #region 中介提交数据验证
                    var model = UserConnect.SearchUMedi(new TUMedi { _medi_code = AddHAccounts._custom_acc_no }).FirstOrDefault();
                    zffs = Constants.ZFFS_QT;
                    var maxMoney = (float)Math.Round((double)((AccountsOrders.Zxf ?? 0) + (AccountsOrders.Totalys ?? 0) - (AccountsOrders.Hyk ?? 0) - (AccountsOrders.Qtsk ?? 0)), 2);
                    if (AddHAccounts._money > maxMoney)
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "中介挂账不能大于当前结算额度" });
                        return false;
                    }

                    // Unlike the unit branch, the settlement limit is checked before the zero
                    // test, and -1 skips both the zero test and the allowance check.
                    if (model._attach_amount != -1)
                    {
                        if (model._attach_amount == 0)
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "当前选中的中介不允许挂账" });
                            return false;
                        }

                        var model1 = UserConnect.QueryUMedi(new TUMedi { _medi_code = model._medi_code }).FirstOrDefault();

                        if (model1 == null)
                        {
                            if (AddHAccounts._money > model._attach_amount)
                            {
                                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "中介挂账不能大于中介剩余挂账额度" });
                                return false;
                            }
                        }
                        else
                        {
                            // The Medi allowance is read from `_gzsyed`, whereas units use
                            // `_dwgzsyed`.
                            if (AddHAccounts._money > Convert.ToDouble(model1._gzsyed))
                            {
                                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "中介挂账不能大于中介剩余挂账额度" });
                                return false;
                            }
                        }
                    }

                    #endregion

                    #region 团队主账补充
                    businessType = Constants.YYXM_JS_GZ_ZJ;
                    businessDetail = SelectCustomer.CustormerName + "挂账";
                    // Custom type 1 marks a Medi in the unit account record.
                    hUnitAccount._custom_type = 1;
                    var tHSettlement = HotelConnect.SearchHSettlement(new THSettlement { _code = businessType }).FirstOrDefault();
                    businessName = tHSettlement._name;
                    #endregion

                }

                hUnitAccount._business_type = businessType;
                hUnitAccount._business_detail = businessDetail;

            }
            else if (IsPaid)
            {
                #region 数据验证
                zffs = Constants.ZFFS_QT;
                if (string.IsNullOrEmpty(AddHAccounts._custom_acc_no))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "请先选择代付人" });
                    return false;
                }
                // A payer in the same room as this order is refused; the check compares room
                // numbers only.
                if (AccountsOrders._room_no.Equals(SelectCustomer.CustormerOther))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "不能自己给自己代付" });
                    return false;
                }
                var maxMoney = (float)Math.Round((double)((AccountsOrders.Zxf ?? 0) + (AccountsOrders.Totalys ?? 0) - (AccountsOrders.Hyk ?? 0) - (AccountsOrders.Qtsk ?? 0)), 2);
                if (AddHAccounts._money > maxMoney)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "个人代付不能大于当前结算额度" });
                    return false;
                }
                #endregion

                #region 散客主账补充
                // Two sides are recorded: the main entry uses type GRR on this order, and the
                // payer record uses GRC on the payer's room. The payer record stores this order's
                // number as `_custom_acc_no`, linking the two.
                businessType = Constants.YYXM_JS_GZ_GRR;
                hAccounts_paid._business_type = Constants.YYXM_JS_GZ_GRC;
                hAccounts_paid._money = AddHAccounts._money;
                hAccounts_paid._room_no = SelectCustomer.CustormerOther;
                hAccounts_paid._no = AddHAccounts._custom_acc_no;
                hAccounts_paid._remark = AddHAccounts._remark;
                hAccounts_paid._payment_method = Constants.ZFFS_QT;
                hAccounts_paid._creater = czy;
                hAccounts_paid._class_no = banci;
                hAccounts_paid._archives_no = SelectCustomer.ArchivesNo;
                hAccounts_paid._custom_acc_no = AccountsOrders._order_no;
                hAccounts_paid._num = 1;
                #endregion


            }

            // Totals change in memory before the flag check, so both paths apply them. The service
            // path applies them even if the call later fails. Example: Zsk 200, Zxf 500, Totalys
            // 0, amount 300 give Zsk 500, Qtsk +300, Ye 0.
            AccountsOrders.Zsk = AccountsOrders.Zsk == null ? 0 : AccountsOrders.Zsk;
            AccountsOrders.Zxf = AccountsOrders.Zxf == null ? 0 : AccountsOrders.Zxf;
            AccountsOrders.Zsk = AccountsOrders.Zsk + AddHAccounts._money;
            AccountsOrders.Qtsk = (AccountsOrders.Qtsk ?? 0) + AddHAccounts._money;
            AccountsOrders.Ye = (float)Math.Round((double)(AccountsOrders.Zsk.Value - AccountsOrders.Zxf.Value - (AccountsOrders.Totalys ?? 0)), 2);


            // With flag "1" nothing is sent: the row carries both sub-records for a later save and
            // the method reports success. Any other value posts immediately.
            if (flag.Equals("1"))
            {
                this.AddAccountsList.Insert(0, new Accounts
                {
                    _id = AddHAccounts._id,
                    _money = AddHAccounts._money,
                    _no = this.AccountsOrders._order_no ?? this.AccountsOrders.RelaCode,
                    _room_no = AccountsOrders._room_no,
                    _business_type = businessType,
                    _business_detail = businessDetail,
                    _remark = AddHAccounts._remark,
                    _payment_method = zffs,
                    _custom_acc_no = AddHAccounts._custom_acc_no,
                    _creater = User.GetUser()._user_id,
                    _class_no = banci,
                    BusinessName = businessName,
                    _hAccounts_paid = hAccounts_paid,
                    _hUnitAccount = hUnitAccount,
                    _room_code = AccountsOrders._room_code,
                    _archives_no = AccountsOrders._archives_no,
                    _num = 1
                });
                AccountsOrders.IsVerifyPassword = true;
                return true;
            }


            // The same values as the queued row are used; the record for the mode not taken is
            // still an empty object.
            THAccounts thAccounts = new THAccounts
            {
                _money = AddHAccounts._money,
                _no = this.AccountsOrders._order_no ?? this.AccountsOrders.RelaCode,
                _room_code = AccountsOrders._room_code,
                _room_no = AccountsOrders._room_no,
                _business_type = businessType,
                _business_detail = businessDetail,
                _class_no = banci,
                _remark = AddHAccounts._remark,
                _payment_method = zffs,
                _custom_acc_no = AddHAccounts._custom_acc_no,
                _hAccounts_paid = hAccounts_paid,
                _hUnitAccount = hUnitAccount,
                _archives_no = AccountsOrders._archives_no,
                _creater = User.GetUser()._user_id,
                _num = 1
            };

            // The main entry and both sub-records go in one call. On failure the message is shown,
            // but IsVerifyPassword is left unchanged.
            var a = HotelConnect.GuaHAccounts(thAccounts, hUnitAccount, hAccounts_paid);
            CustomShowMessage.ShowMessage(null,
                new EventHandlerArgs()
                {
                    Message = a
                });
            if (a.Equals(Constants.SUCCESS))
            {
                AccountsOrders.IsVerifyPassword = true;
                return true;
            }
            return false;



		}

		/// <summary>
		/// 编辑对象
		/// </summary>

		public AccountsOrder AccountsOrders
		{
			// Lazy creation keeps the getter from returning null; the constructor still
			// dereferences its own parameter directly.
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

		public THAccounts AddHAccounts
		{
			// Lazily created, so the constructor can write `_custom_acc_no` and `_money` before
			// any value is assigned.
			get
			{
				if (_addHAccounts == null)
				{
					_addHAccounts = new THAccounts();
				}
				return _addHAccounts;
			}
			set
			{
				_addHAccounts = value;
				RaisePropertyChanged("AddHAccounts");
			}
		}

		/// <summary>
		/// 是否添加
		/// </summary>
		public bool IsAdd
		{
			get { return _isAdd; }
			set
			{
				_isAdd = value;
				RaisePropertyChanged("IsAdd");
			}
		}
        /// <summary>
        /// 单位
        /// </summary>
        public bool IsUnit
        {
            get { return _isUnit; }
            set
            {
                _isUnit = value;
                RaisePropertyChanged("IsUnit");
            }
        }
        /// <summary>
        /// 中介
        /// </summary> 
        public bool IsMedi
        {
            get { return _isMedi; }
            set
            {
                _isMedi = value;
                RaisePropertyChanged("IsMedi");
            }
        }
        /// <summary>
        /// 代付人
        /// </summary> 
        public bool IsPaid
        {
            get { return _isPaid; }
            set
            {
                _isPaid = value;
                RaisePropertyChanged("IsPaid");
            }
        }

		public ObservableCollection<Accounts> AddAccountsList
		{
			get
			{
				if (_addAccounts == null)
				{
					_addAccounts = new ObservableCollection<Accounts>();
				}
				return _addAccounts;
			}
			set
			{
				_addAccounts = value;
				RaisePropertyChanged("AddAccountsList");
			}
		}

        /// <summary>
        /// Created on first read, so the constructor can write CustormerName before the view
        /// selects anyone.
        /// </summary>
        public CheckInCustomer SelectCustomer
        {
            get
            {
                return _selectCustomer ?? (_selectCustomer = new CheckInCustomer());
            }
            set
            {
                _selectCustomer = value;
                RaisePropertyChanged("SelectCustomer");
            }
        }

        public string Unitname
        {
            get
            {
                return _unitname;
            }
            set
            {
                _unitname = value;
                RaisePropertyChanged("Unitname");
            }
        }
        public string Mediname
        {
            get
            {
                return _mediname;
            }
            set
            {
                _mediname = value;
                RaisePropertyChanged("Mediname");
            }
        }
        public string Roomname
        {
            get
            {
                return _roomname;
            }
            set
            {
                _roomname = value;
                RaisePropertyChanged("Roomname");
            }
        }
	}
}
