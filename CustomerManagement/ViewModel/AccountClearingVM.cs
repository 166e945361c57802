/*
 * Lets a cashier settle the on-account charges of one customer, either a unit or an intermediary.
 * There are two modes: loose charges that belong to no account book (InvoiceType 1), or every
 * charge in one chosen account book (InvoiceType 2). Init and GetAccount load the charges into
 * _UnitAccountList and, in book mode, the rows that are already settled into _ReceivablesList. The
 * command handlers open dialog windows for cash, refunds, WeChat, Alipay and adjustments, and
 * append what they return to _ReceivablesList; items sent through the Messenger are merged in by
 * action. Save needs _Mean at zero, sends the charges and settlement rows to the hotel service and
 * then prints a settlement slip.
 */
using Common.Command;
using Common.Event;
using CustomerManagement.Bussiness;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Commands;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using PrintDocument;
using PrintDocument.PrintModel;
using Reception.AccountsProcessView;
using Reception.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace CustomerManagement.ViewModel
{
    /// <summary>
    /// Keeps the state of one settlement session: the customer, the mode, the chosen account book,
    /// both lists and the three totals. UnitAccounts and UnitAccountsorder are shared with the
    /// dialog windows the commands open.
    /// </summary>
    public class AccountClearingVM : Common.ViewModelBase.BaseViewModel
    {
        /// <summary>
        /// Both arguments must be non-null, because unitaccount is read in Init and accountbook is
        /// dereferenced here. A book that has a code switches to book mode. InvoiceType is set
        /// before AccSet so that its setter zeroes the totals without clearing the book that is
        /// assigned next. Init must run last, because GetAccount needs the mode, AccSet and
        /// AccountSourceCode to be in place.
        /// </summary>
        public AccountClearingVM(UnitAccountModel unitaccount, THAccountBook accountbook)
        {
            // The message handler is registered before any dialog can open, so receipts sent while
            // a child window is showing reach action.
            Messenger.Default.Register<NotificationMessage<ReceivablesModel>>(this, action);
            this._UnitAccount = unitaccount;
            // A book without a code counts as no book. That case goes to loose-charge mode, where
            // the InvoiceType setter also sets AccSet to null.
            if (accountbook.AccountBookCode != null)
            {
                // AccountSourceCode is assigned only here. GetAccount computes the book totals
                // only when it is non-blank, so totals come from the book only when the view was
                // opened with one.
                AccountSourceCode = accountbook.AccountBookCode;
                AccountSetSource = false;
                InvoiceType = 2;
                AccSet = accountbook;
            }
            else
            {
                InvoiceType = 1;
            }
            Init();
        }

        #region 重载样式
        /// <summary>
        /// Starts as true and is set to false only when the constructor receives a book that has a
        /// code.
        /// </summary>
        public bool AccountSetSource
        {
            get
            {
                return this._AccountSetSource;
            }
            set
            {
                this._AccountSetSource = value;
                RaisePropertyChanged("AccountSetSource");
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// 单位信息model
        /// </summary>
        UnitAccountModel _UnitAccount;

        /// <summary>
        /// 核算本编码
        /// </summary>
        string AccountBookCode;
        /// <summary>
        /// 挂账账务核算本编码
        /// </summary>
        string AccountSourceCode;

        /// <summary>
        ///客户编码
        /// </summary>
        string code = "";

        /// <summary>
        /// 客户名称
        /// </summary>
        string name;
        /// <summary>
        /// 账务个数
        /// </summary>
        int accountcount;
        /// <summary>
        /// 账务总额
        /// </summary>
        decimal accountsum;
        /// <summary>
        /// 差额
        /// </summary>
        decimal mean;

        /// <summary>
        /// 核算本
        /// </summary>
        THAccountBook _AccSet;

        /// <summary>
        ///挂账账务列表
        /// </summary>
        ObservableCollection<AClearingModel> unitaccountlist = new ObservableCollection<AClearingModel>();

        /// <summary>
        ///挂账账务对象
        /// </summary>
        AClearingModel unitaccountitem;

        /// <summary>
        ///结算项列表
        /// </summary>
        ObservableCollection<ReceivablesModel> receivableslist = new ObservableCollection<ReceivablesModel>();

        /// <summary>
        ///结算项对象
        /// </summary>
        ReceivablesModel receivablesItem;

        /// <summary>
        /// 单位、中介
        /// </summary>
        string _UnitOrInter;

        /// <summary>
        /// 账务类型 
        /// </summary>
        int _InvoiceType;

        /// <summary>
        /// CheckBox是否有效
        /// </summary>
        Boolean _IsCheckBoxVisibility;

        /// <summary>
        /// 佣金页面是否可见
        /// </summary>
        Visibility _YJVisibility;

        /// <summary>
        /// 按核算本结算文字
        /// </summary>
        Visibility _IsAccountSet;

        /// <summary>
        /// 核算本选择checkbox是否显示
        /// </summary>
        Visibility _IsSetVisible;

        /// <summary>
        /// The order that is handed to the refund, WeChat, Alipay and adjustment windows. Init sets
        /// DayNight to 0 for units and 1 otherwise. The WeChat and Alipay handlers set CustomAccNo,
        /// GetAccount sets _medi_code to the book code, and each read of _ReceivablesItem sets _id.
        /// </summary>
        Model.UserModels.AccountsOrder UnitAccountsorder = new Model.UserModels.AccountsOrder();

        /// <summary>
        /// A snapshot of the selected settlement row, rebuilt on every read of _ReceivablesItem.
        /// ExecRichCommand checks its attribute and business type before it allows an adjustment.
        /// </summary>
        Model.HotelModels.Accounts UnitAccounts = new Accounts();

        /// <summary>
        /// Passed as-is to the WeChat, Alipay and adjustment windows. Nothing in this class fills
        /// it.
        /// </summary>
        Model.HotelService.THAccounts UnitAddHAccounts = new THAccounts();

        private bool _AccountSetSource = true;
        #endregion

        #region 命令
        /// <summary>
        /// A new command object is built on every read. Its action sets AccSet to null; in book
        /// mode the next read of AccSet then empties both lists and zeroes the totals.
        /// </summary>
        public Telerik.Windows.Controls.DelegateCommand AccSetClearCommand
        {
            get
            {
                return new Telerik.Windows.Controls.DelegateCommand(ExecAccSetClearCommand, CanExecAccSetClearCommand);
            }
        }

        bool CanExecAccSetClearCommand(object obj)
        {
            return true;
        }

        void ExecAccSetClearCommand(object obj)
        {
            AccSet = null;
        }

        RelayCommand _selectAccSetCommand;

        /// <summary>
        /// 选择核算本
        /// </summary>
        public ICommand SelectAccSetCommand
        {
            get
            {
                // Built once on first access and then reused, like InvoiceTypeCommand.
                return _selectAccSetCommand ?? (_selectAccSetCommand = new RelayCommand(param => this.SelectAccSetCom()));
            }
        }

        /// <summary>
        /// Opens the account book picker and passes it the customer code, name and label. If a book
        /// is picked, the charges are reloaded and the totals are then overwritten from that book.
        /// For example, a GuaMoeny of 500 gives _AccountSum 500 and _Mean -500, which is the amount
        /// the settlement rows must cover.
        /// </summary>
        void SelectAccSetCom()
        {
            ChildWindow.AccountBook accBook = new ChildWindow.AccountBook(new List<string>(){code,
                _Name,
                UnitOrInter});
            accBook.ShowDialog();
            if (accBook != null)
            {
                AccountBookVM accVm = accBook.DataContext as AccountBookVM;
                if (accVm.SelectedAccountBook != null)
                {

                    AccSet = accVm.SelectedAccountBook;
                    GetAccount();
                    // This overrides whatever GetAccount computed when AccountSourceCode is set.
                    // Here the difference always starts at the negative of the book's on-account
                    // amount.
                    _AccountCount = _UnitAccountList.Count;
                    // Convert.ToDecimal of a boxed null gives 0, so a book with no GuaMoeny yields
                    // a sum of zero.
                    _AccountSum = Convert.ToDecimal(AccSet.GuaMoeny);
                    _Mean = -_AccountSum;
                }
            }
        }

        RelayCommand _InvoiceTypeCommand;
        /// <summary>
        /// 团队账务 VS 组合账务
        /// </summary>
        public ICommand InvoiceTypeCommand
        {
            get
            {
                return _InvoiceTypeCommand ?? (_InvoiceTypeCommand = new RelayCommand(param => this.InvoiceTypeCom()));
            }
        }

        /// <summary>
        /// Runs when the user toggles the mode. The InvoiceType setter has already zeroed the
        /// totals; this reloads both lists for the new mode.
        /// </summary>
        void InvoiceTypeCom()
        {
            GetAccount();
        }

        #region 现金退款
        public DelegateCommand RefundCommand
        {
            get
            {
                return new DelegateCommand(ExecRefundCommand);
            }
        }

        /// <summary>
        /// 现金退款
        /// </summary>
        void ExecRefundCommand()
        {
            // A refund needs the authority check, at least one charge and at least one settlement
            // row. Each channel is netted as receipts minus refunds. For example, cash rows of 300
            // and a cash refund of 100 give Xj 200. Rows with any other rebate code do not count
            // toward a channel.
            if (!Common.User.VerifyAuthority(Common.Constants.TSQX0027))
            {
                return;
            }
            if (_UnitAccountList.Count <= 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                {
                    Message = "挂账账务为空时不允许结算"
                });
                return;
            }
            if (_ReceivablesList.Count <= 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                {
                    Message = "退款项不允许为空！"
                });
                return;
            }

            decimal cashMoney = 0;
            decimal yhkMoney = 0;
            decimal wxinMoney=0;
            decimal aliMoney=0;
            // Every row must have a _Rebate, because each filter reads its _RebateCode.
            _ReceivablesList.Where(r=>"YW-DWJS-SK-XJ".Equals(r._Rebate._RebateCode)).ToList().ForEach(x => cashMoney += x._Money);
            _ReceivablesList.Where(r => "YW-DWJS-SK-YHK".Equals(r._Rebate._RebateCode)).ToList().ForEach(x => yhkMoney += x._Money);

            _ReceivablesList.Where(r => "YW-DWJS-TK-XJ".Equals(r._Rebate._RebateCode)).ToList().ForEach(x => cashMoney -= x._Money);
            _ReceivablesList.Where(r => "YW-DWJS-TK-YHK".Equals(r._Rebate._RebateCode)).ToList().ForEach(x => yhkMoney -= x._Money);

            _ReceivablesList.Where(r => "YW-DWJS-SK-WeChatPay".Equals(r._Rebate._RebateCode)).ToList().ForEach(x => wxinMoney += x._Money);
            _ReceivablesList.Where(r => "YW-DWJS-SK-AliPay".Equals(r._Rebate._RebateCode)).ToList().ForEach(x => aliMoney += x._Money);

            _ReceivablesList.Where(r => "YW-DWJS-TK-WeChatPay".Equals(r._Rebate._RebateCode)).ToList().ForEach(x => wxinMoney -= x._Money);
            _ReceivablesList.Where(r => "YW-DWJS-TK-AliPay".Equals(r._Rebate._RebateCode)).ToList().ForEach(x => aliMoney -= x._Money);

            // The refund window gets the current difference as Ye, the book code (null in loose
            // mode) and the customer code, along with the net amounts per channel.
            Model.UserModels.AccountsOrder kk = new Model.UserModels.AccountsOrder()
            {
                Ye = (float)this._Mean,
                Xj = (float)cashMoney,
                Yhk = (float)yhkMoney,
                WxPAY = wxinMoney,
                ZfbPay = aliMoney,
                _medi_code = AccountBookCode,
                CustomAccNo=this.code
            };
            RefundManageWindow refundManageWindow = new RefundManageWindow(kk, new ObservableCollection<Accounts>(), "2");
            refundManageWindow.ShowDialog();

            if (refundManageWindow != null)
            {
                RefundManageVm refundManageVm = refundManageWindow.DataContext as RefundManageVm;
                // Only the first account the window returns becomes a settlement row, and only
                // when the window's order is marked as password-verified. Otherwise nothing is
                // added.
                if (refundManageVm != null && refundManageVm.UnitAddAccountsList.Any())
                {
                    if (refundManageVm.AccountsOrders.IsVerifyPassword)
                    {
                        ReceivablesModel receivablesModel = new ReceivablesModel();
                        RebateModel rebate = new RebateModel();
                        receivablesModel.UnitAccount = refundManageVm.UnitAddAccountsList.FirstOrDefault();
                        receivablesModel._Rebate = rebate;
                        // Alipay and WeChat refunds are added locked, so their amount cannot be
                        // edited in the list.
                        if (receivablesModel.UnitAccount._business_type == "YW-DWJS-TK-AliPay" || receivablesModel.UnitAccount._business_type == "YW-DWJS-TK-WeChatPay")
                        {
                            receivablesModel.isCanEnable = false;
                        }
                        receivablesModel._Rebate._RebateCode = receivablesModel.UnitAccount._business_type;
                        receivablesModel._Rebate._RebateTitle = receivablesModel.UnitAccount._business_detail;
                        // The returned account must carry a money value, because .Value on an
                        // empty nullable throws.
                        receivablesModel._Money = (decimal)receivablesModel.UnitAccount._money.Value;
                        _ReceivablesList.Add(receivablesModel);
                    }
                }
            }

        }
        #endregion

        #region 现金收款
        /// <summary>
        /// 收款
        /// </summary>
        public DelegateCommand<object> JSCommand
        {
            get
            {
                return new DelegateCommand<object>(ExecJSCommand);
            }
        }

        /// <summary>
        ///结算
        /// </summary>
        /// <param name="o"></param>
        void ExecJSCommand(object o)
        {
            #region new

            // The command parameter is the button text and must not be null. Each known text
            // selects a rebate code, detail and title. Any other text leaves the code null, and
            // AddReceivable then calls Equals on it, so the parameter must be one of these labels.
            string flagTitle = o.ToString();
            RebateModel rebate = new RebateModel();

            switch (flagTitle)
            {
                case "收款":
                    rebate._RebateCode = "YW-DWJS-SK-XJ";
                    rebate._RebateDetial = "单位结算-现金";
                    rebate._RebateTitle = "现金";
                   break;
                case "免单":
                    rebate._RebateCode = "YW-DWJS-MD";
                    rebate._RebateDetial = "单位结算-免单";
                    rebate._RebateTitle = "免单";
                    break;
                case "预收款":
                    rebate._RebateCode = "YW-DWJS-YSK";
                    rebate._RebateDetial = "单位结算-预收款";
                    rebate._RebateTitle = "预收款";
                    break;
                case "佣金":
                    rebate._RebateCode = "YW-DWJS-ZFYJ";
                    rebate._RebateDetial = "单位结算-佣金";
                    rebate._RebateTitle = "佣金";
                    break;
                case "支票":
                    rebate._RebateCode = "YW-DWJS-ZP";
                    rebate._RebateDetial = "单位结算-支票";
                    rebate._RebateTitle = "支票";
                    break;
                // For this text only the code is set; the title and detail stay unset.
                case "其他":
                    rebate._RebateCode = "YW-JS-ZDY";
                    break;
            }
            // The amount is not entered here. AddReceivable only opens the receipt window.
            AddReceivable(rebate);

            #endregion new
        }
        #endregion



        /// <summary>
        /// 微信挂账
        /// </summary>
        public DelegateCommand WXinCommand
        {
            get
            {
                return new DelegateCommand(ExecWXinCommand);
            }
        }

        /// <summary>
        /// 微信挂账
        /// </summary>
        void ExecWXinCommand()
        {
            // Without any charges, no WeChat or Alipay row can be taken. The order gets the
            // customer code before the window opens so the payment is tied to this customer.
            if (_UnitAccountList.Count <= 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                {
                    Message = "挂账账务为空时不允许结算"
                });
                return;
            }
            UnitAccountsorder.CustomAccNo = this.code;
            WXinWindow wxinDialog = new WXinWindow(UnitAccountsorder, UnitAddHAccounts, new ObservableCollection<Accounts>(), "1");
            wxinDialog.ShowDialog();

            if (wxinDialog != null)
            {
                if (wxinDialog.UnitAddAccountsList != null)
                {
                    // A non-null result is added only when the order is marked as
                    // password-verified. The window returns one account, which becomes a locked
                    // row that keeps its own business type and detail as rebate code and title.
                    if ( wxinDialog.AccountsOrders.IsVerifyPassword)
                    {
                        ReceivablesModel receivablesModel = new ReceivablesModel();
                        RebateModel rebate = new RebateModel();
                        receivablesModel.UnitAccount = wxinDialog.UnitAddAccountsList;
                        receivablesModel.isCanEnable = false;
                        receivablesModel._Rebate = rebate;
                        receivablesModel._Rebate._RebateCode = receivablesModel.UnitAccount._business_type;
                        receivablesModel._Rebate._RebateTitle = receivablesModel.UnitAccount._business_detail;
                        receivablesModel._Money = (decimal)receivablesModel.UnitAccount._money.Value;
                        _ReceivablesList.Add(receivablesModel);
                    }
                }
            }
        }

        /// <summary>
        /// 支付宝挂账
        /// </summary>
        public DelegateCommand AliCommand
        {
            get
            {
                return new DelegateCommand(ExecAliCommand);
            }
        }

        /// <summary>
        /// 支付宝挂账
        /// </summary>
        void ExecAliCommand()
        {
            if (_UnitAccountList.Count <= 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                {
                    Message = "挂账账务为空时不允许结算"
                });
                return;
            }
            UnitAccountsorder.CustomAccNo = this.code;
            AliPayWindow aliDialog = new AliPayWindow(UnitAccountsorder, UnitAddHAccounts, new ObservableCollection<Accounts>(), "1");
            aliDialog.ShowDialog();

            if (aliDialog != null)
            {
                if (aliDialog.UnitAddAccountsList != null)
                {
                    if (aliDialog.AccountsOrders.IsVerifyPassword)
                    {
                        ReceivablesModel receivablesModel = new ReceivablesModel();
                        RebateModel rebate = new RebateModel();
                        receivablesModel.UnitAccount = aliDialog.UnitAddAccountsList;
                        receivablesModel.isCanEnable = false;
                        receivablesModel._Rebate = rebate;
                        receivablesModel._Rebate._RebateCode = receivablesModel.UnitAccount._business_type;
                        receivablesModel._Rebate._RebateTitle = receivablesModel.UnitAccount._business_detail;
                        receivablesModel._Money = (decimal)receivablesModel.UnitAccount._money.Value;
                        _ReceivablesList.Add(receivablesModel);
                    }
                }
            }
        }

        #region 冲调
        /// <summary>
        /// An adjustment reverses an existing settlement row through RichWindow and then adds the
        /// result as a new row.
        /// </summary>
        public DelegateCommand RichCommand
        {
            get
            {
                return new DelegateCommand(ExecRichCommand);
            }
        }

        /// <summary>
        /// 冲调
        /// </summary>
        void ExecRichCommand()
        {
            if (!Common.User.VerifyAuthority(Common.Constants.TSQX0013))
            {
                return;
            }
            // Reading _ReceivablesItem here also refreshes UnitAccounts and UnitAccountsorder._id
            // from the selection. The checks below depend on that snapshot, so this null check
            // must come first.
            if (_ReceivablesItem == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                {
                    Message = "请先选择被冲调账务"
                });
                return;
            }
            // A row whose account has no id cannot be adjusted. A new row entered in this session
            // is one example.
            if (!_ReceivablesItem.UnitAccount._id.HasValue)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                {
                    Message = "该数据不能冲调"
                });
                return;
            }
            // ConvertAttr maps "0" to 取消 and "4" to DEL. Rows with either attribute are refused.
            if ("4".Equals(UnitAccounts._acc_attr) || "0".Equals(UnitAccounts._acc_attr))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                {
                    Message = "该数据不能冲调"
                });
                return;
            }
            // Mobile payment receipts and refunds are refused one by one. The business type
            // checked here comes from the selected row's rebate code.
            if (UnitAccounts._business_type == "YW-DWJS-SK-AliPay")
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                {
                    Message = "支付宝收款暂不允许冲调"
                });
                return;
            }
            if (UnitAccounts._business_type == "YW-DWJS-SK-WeChatPay")
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                {
                    Message = "微信收款暂不允许冲调"
                });
                return;
            }
            if (UnitAccounts._business_type == "YW-DWJS-TK-AliPay")
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                {
                    Message = "支付宝退款暂不允许冲调"
                });
                return;
            }
            if (UnitAccounts._business_type == "YW-DWJS-TK-WeChatPay")
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                {
                    Message = "微信退款暂不允许冲调"
                });
                return;
            }
            // The window gets the order, the shared account, the snapshot of the selected row and
            // the mode argument "2".
            RichWindow engageDialog = new RichWindow(UnitAccountsorder, UnitAddHAccounts, this.UnitAccounts, new ObservableCollection<Accounts>(), "2");
            engageDialog.ShowDialog();
            if (engageDialog != null)
            {
                RichVM rv = engageDialog.DataContext as RichVM;
                if (rv != null && rv.UnitAddAccountsList.Any())
                {
                    ReceivablesModel receivablesModel = new ReceivablesModel();
                    RebateModel rebate = new RebateModel();
                    // Only the first returned account is used. Its card number is copied to the
                    // row, and its title is the original title with "-冲调" added, so the reversing
                    // row can be told apart in the list and on the slip.
                    receivablesModel.UnitAccount = rv.UnitAddAccountsList.FirstOrDefault();
                    receivablesModel._CardNo = receivablesModel.UnitAccount._card_no;
                    receivablesModel._Rebate = rebate;
                    receivablesModel._Rebate._RebateCode = receivablesModel.UnitAccount._business_type;
                    receivablesModel._Rebate._RebateTitle = this._ReceivablesItem._Rebate._RebateTitle + "-冲调";
                    receivablesModel._Money = (decimal)receivablesModel.UnitAccount._money.Value;
                    _ReceivablesList.Add(receivablesModel);
                }
            }

        }
        #endregion

        #endregion

        #region  属性
        /// <summary>
        /// 名称
        /// </summary>
        public string _Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                RaisePropertyChanged("_Name");
            }
        }

        /// <summary>
        /// 账务个数
        /// </summary>
        public int _AccountCount
        {
            get
            {
                return accountcount;
            }
            set
            {
                accountcount = value;
                RaisePropertyChanged("_AccountCount");
            }
        }

        /// <summary>
        /// 账务总额
        /// </summary>
        public decimal _AccountSum
        {
            get
            {
                return accountsum;
            }
            set
            {
                accountsum = value;
                RaisePropertyChanged("_AccountSum");
            }
        }

        /// <summary>
        /// 差额
        /// </summary>
        public decimal _Mean
        {
            get
            {
                return mean;
            }
            set
            {
                mean = value;
                RaisePropertyChanged("_Mean");
            }
        }

        //核算本
        public THAccountBook AccSet
        {
            // In book mode, reading AccSet while no book is chosen clears both lists and zeroes
            // the totals. Clearing the book therefore also empties the form, and GetAccount's own
            // check of AccSet does the same. In loose mode the getter has no side effects.
            get
            {
                if (_AccSet == null && InvoiceType == 2)
                {
                    _UnitAccountList.Clear();
                    _ReceivablesList.Clear();
                    _AccountCount = 0;
                    _AccountSum = 0;
                    _Mean = 0;
                }
                return _AccSet;
            }
            set
            {
                _AccSet = value;
                RaisePropertyChanged("AccSet");
            }
        }
        /// <summary>
        /// 挂账账务列表
        /// </summary>
        public ObservableCollection<AClearingModel> _UnitAccountList
        {
            get
            {
                return unitaccountlist;
            }
            set
            {
                unitaccountlist = value;
                RaisePropertyChanged("_UnitAccountList");
            }
        }

        /// <summary>
        /// 挂账账务对象
        /// </summary>
        public AClearingModel _UnitAccountItem
        {
            get
            {
                return unitaccountitem;
            }
            set
            {
                unitaccountitem = value;
                RaisePropertyChanged("_UnitAccountItem");
            }
        }

        /// <summary>
        /// 挂结算账务列表
        /// </summary>
        public ObservableCollection<ReceivablesModel> _ReceivablesList
        {
            get
            {
                return receivableslist;
            }
            set
            {
                receivableslist = value;
                RaisePropertyChanged("_ReceivablesList");
            }
        }

        /// <summary>
        /// 结算账务对象
        /// </summary>
        public ReceivablesModel _ReceivablesItem
        {
            get
            {
                // Each read copies the selected row into UnitAccounts so that the adjustment check
                // and the window see its current values. The business type comes from the rebate
                // code, not from the stored account. The amount is cast to float.
                if (receivablesItem != null)
                {
                    #region 冲调账务

                    UnitAccounts._id = receivablesItem.UnitAccount._id;
                    UnitAccounts._acc_attr = receivablesItem.UnitAccount._acc_attr;
                    UnitAccounts._business_type = receivablesItem._Rebate._RebateCode;
                    UnitAccounts._business_detail = receivablesItem._Rebate._RebateDetial;
                    UnitAccounts._money = (float)receivablesItem._Money;
                    UnitAccounts._create_time = receivablesItem.UnitAccount._settle_time;
                    UnitAccounts.BusinessName =receivablesItem._Rebate._RebateTitle;
                    UnitAccounts._archives_no = receivablesItem._CardNo;
                    // The order carries the id of the row being adjusted into RichWindow.
                    UnitAccountsorder._id = receivablesItem.UnitAccount._id;

                    #endregion
                }
                return receivablesItem;
            }
            set
            {
                receivablesItem = value;
                RaisePropertyChanged("_ReceivablesItem");
            }
        }

        /// <summary>
        /// 单位、中介
        /// </summary>
        public string UnitOrInter
        {
            get
            {
                return this._UnitOrInter;
            }
            set
            {
                this._UnitOrInter = value;
                RaisePropertyChanged("UnitOrInter");
            }
        }

        /// <summary>
        /// 账务类型
        /// </summary>
        public int InvoiceType
        {
            get
            {
                return this._InvoiceType;
            }
            // Switching to mode 1 drops the book and the book code, turns on the checkboxes and
            // hides the book controls. Mode 2 does the reverse but keeps AccSet. In every case the
            // totals go back to zero. The lists are not reloaded here.
            set
            {
                this._InvoiceType = value;
                RaisePropertyChanged("InvoiceType");
                if (InvoiceType == 1)
                {
                    AccSet = null;
                    AccountBookCode = null;
                    IsCheckBoxVisibility = true;
                    IsAccountSet = Visibility.Hidden;
                    IsSetVisible = Visibility.Collapsed;
                }
                else if (InvoiceType == 2)
                {
                    IsCheckBoxVisibility = false;
                    IsAccountSet = Visibility.Visible;
                    IsSetVisible = Visibility.Visible;

                }
                _AccountCount = 0;
                _AccountSum = 0;
                _Mean = 0;
            }
        }

        /// <summary>
        /// CheckBox是否有效
        /// </summary>
        public Boolean IsCheckBoxVisibility
        {
            get
            {
                return this._IsCheckBoxVisibility;
            }
            set
            {
                this._IsCheckBoxVisibility = value;
                RaisePropertyChanged("IsCheckBoxVisibility");
            }
        }

        /// <summary>
        /// 佣金文本框是否可见
        /// </summary>
        public Visibility YJVisibility
        {
            get
            {
                return this._YJVisibility;
            }
            set
            {
                this._YJVisibility = value;
                RaisePropertyChanged("YJVisibility");
            }
        }

        /// <summary>
        /// 按核算本结算文字
        /// </summary>
        public Visibility IsAccountSet
        {
            get
            {
                return this._IsAccountSet;
            }
            set
            {
                this._IsAccountSet = value;
                RaisePropertyChanged("IsAccountSet");
            }
        }

        /// <summary>
        /// 核算本选择checkbox是否显示
        /// </summary>
        public Visibility IsSetVisible
        {
            get
            {
                return this._IsSetVisible;
            }
            set
            {
                this._IsSetVisible = value;
                RaisePropertyChanged("IsSetVisible");
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 初始化
        /// </summary>
        void Init()
        {
            // A custom type of 0 means a unit, and any other value is treated as an intermediary.
            // The choice sets the label, the commission visibility, the code used in every query
            // and the order's DayNight value.
            if (_UnitAccount._custom_type == 0)
            {
                UnitOrInter = "单位名称：";
                YJVisibility = Visibility.Collapsed;
                code = _UnitAccount._archives_no;
                _Name = _UnitAccount._unit_name;
                UnitAccountsorder.DayNight = 0;
            }
            else
            {
                YJVisibility = Visibility.Visible;
                UnitOrInter = "中介名称：";
                code = _UnitAccount._medi_code;
                _Name = _UnitAccount._medi_name;
                UnitAccountsorder.DayNight = 1;
            }
            // The totals start at zero before the first load. In book mode GetAccount may then set
            // them from the book.
            _AccountCount = 0;
            _AccountSum = 0;
            _Mean = 0;
            GetAccount();
        }

        /// <summary>
        /// 初始化账务
        /// </summary>
        void GetAccount()
        {
            // Both lists are emptied before every load, so any settlement rows not yet saved are
            // lost on reload.
            _UnitAccountList.Clear();
            _ReceivablesList.Clear();
            THUnitAccount unitaccount = new THUnitAccount();
            unitaccount._custom_acc = code;
            // Units query on-account type "YW-JS-GZ-DW", and every other custom type queries
            // "YW-JS-GZ-ZJ".
            string business_type = _UnitAccount._custom_type == 0 ? "YW-JS-GZ-DW" : "YW-JS-GZ-ZJ";
            // The query is limited to the user's hotel only when the user has a hotel code.
            if (!string.IsNullOrEmpty(Common.User.GetUser()._hotel_code))
            {
                unitaccount._hotel_code = Common.User.GetUser()._hotel_code;
            } 
            if (InvoiceType == 1)
            {
                // Loose mode asks for unsettled rows of the on-account type and keeps only those
                // with a blank account book code. Charges that already belong to a book never
                // appear here. The totals are not touched in this branch.
                unitaccount._is_settle = 0;
                unitaccount._business_type = business_type;
                ObservableCollection<AClearingModel> Aa = new ObservableCollection<AClearingModel>();              
                Aa = HotelConnect.SelectUnitAccount(unitaccount);
                
                var unitAccList = Aa.Where(X => string.IsNullOrWhiteSpace(X._UnitAccount._account_book_code));
                foreach (var item in unitAccList)
                {
                    AClearingModel aClearing = new AClearingModel()
                    {
                        _IsChecked = false,
                        _UnitAccount = item._UnitAccount,
                        _room_no = item._room_no,
                        _name = item._name,
                        _business_name = item._business_name
                    };
                    // For rows that have a _source, the room column shows the business detail
                    // followed by the order number instead of the room number.
                    if (!string.IsNullOrEmpty(item._UnitAccount._source))
                    {
                        aClearing._room_no = item._UnitAccount._business_detail + item._UnitAccount._order_no;
                    }
                    _UnitAccountList.Add(aClearing);
                }

            }
            else if (InvoiceType == 2)
            {
                // Sends "IsCheck" to recipients registered for ChildWindow.AccountClearing. This
                // happens on every book-mode load, even when no book is chosen.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string, ChildWindow.AccountClearing>("IsCheck");

                // With no book, the AccSet getter has already cleared everything and nothing is
                // loaded.
                if (AccSet != null)
                {
                    unitaccount._account_book_code = AccSet.AccountBookCode;
                    #region 账本结算章节用到
                    // AccountBookCode is taken from the chosen book. It is later stamped on each
                    // settlement row and used as the refund's _medi_code.
                    AccountBookCode = unitaccount._account_book_code;
                    #endregion
                    #region 退款用的单位编号
                    UnitAccountsorder._medi_code = AccountBookCode;
                    #endregion
                    ObservableCollection<AClearingModel> Aa = HotelConnect.SelectUnitAccount(unitaccount);
                    // The query returns every row in the book. Only rows of the on-account type
                    // become charges, and the rest of the same result is passed to
                    // IsSettleAccount.
                    var unitAccList = Aa.Where(x => x._UnitAccount._business_type == business_type).ToList();
                    foreach (var item in unitAccList)
                    {
                        AClearingModel aClearing = new AClearingModel()
                        {
                            _IsChecked = false,
                            _UnitAccount = item._UnitAccount,
                            _room_no = item._room_no,
                            _name = item._name,
                            _business_name = item._business_name
                        };
                        if (!string.IsNullOrEmpty(item._UnitAccount._source))
                        {
                            aClearing._room_no = item._UnitAccount._business_detail + item._UnitAccount._order_no;
                        }
                        _UnitAccountList.Add(aClearing);
                    }

                    // The totals come from the book only when the view was opened with a book. For
                    // example, a CheckMoney of 300 and a GuaMoeny of 500 give _Mean -200, which is
                    // what is still to be settled.
                    if (!string.IsNullOrWhiteSpace(AccountSourceCode))
                    {
                        _AccountCount = _UnitAccountList.Count;
                        _AccountSum = Convert.ToDecimal(AccSet.GuaMoeny);
                        // A null CheckMoney is written back to the book as 0, so the subtraction
                        // below can use .Value. GuaMoeny must have a value.
                        AccSet.CheckMoney = AccSet.CheckMoney == null ? 0 : AccSet.CheckMoney;
                        _Mean = (decimal)AccSet.CheckMoney.Value - (decimal)AccSet.GuaMoeny.Value;
                    }
                    IsSettleAccount(Aa);
                }
            }
        }

        /// <summary>
        /// 是否结算过
        /// </summary>
        /// <param name="acclist">挂账账务</param>
        void IsSettleAccount(ObservableCollection<AClearingModel> acclist)
        {
            // Rows whose business type contains "YW-DWJS" or "YW-JS-ZDY" already settled part of
            // this book. They are shown as locked settlement rows. Every row must have a non-null
            // business type, because Contains is called on it.
            var accList = acclist.Where(x => x._UnitAccount._business_type.Contains("YW-DWJS") || x._UnitAccount._business_type.Contains("YW-JS-ZDY")).ToList();
            foreach (AClearingModel item in accList)
            {
                RebateModel rebate = new RebateModel();
                rebate._RebateCode = item._UnitAccount._business_type;
                rebate._RebateDetial = item._UnitAccount._business_detail;
                rebate._RebateTitle = item._business_name;
                // The title is also copied back onto the stored account's _business_detail_like1.
                item._UnitAccount._business_detail_like1 = rebate._RebateTitle;
                ReceivablesModel model = new ReceivablesModel()
                {
                    UnitAccount = item._UnitAccount,
                    _Money = Convert.ToDecimal(item._UnitAccount._money),
                    _AccNo = item._UnitAccount._custom_acc,
                    _CardNo = item._UnitAccount._card_no,
                    _Rebate = rebate,
                    isCanEnable = false //结算过的金额不允许修改
                };
                _ReceivablesList.Add(model);
            }
        }

        /// <summary>
        /// 账务类型转换
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        static string ConvertAttr(string item)
        {
            // Codes "0", "1", "2", "4" and "5" map to fixed labels. Any other code, null included,
            // gets the same label as "1".
            string result = "";
            switch (item)
            {
                case "0":
                    result = "取消";
                    break;
                case "1":
                    result = "正常";
                    break;
                case "2":
                    result = "挂账";
                    break;
                case "4":
                    result = "DEL";
                    break;
                case "5":
                    result = "调整";
                    break;
                default:
                    result = "正常";
                    break;
            }
            return result;
        }


        /// <summary>
        /// Handles receipt messages with notification "收款Model" and ignores all others. An incoming
        /// item is merged into an existing row that has the same rebate code and card number and
        /// whose account has a null _acc_attr. For example, a row of 100 plus a message of 50
        /// becomes 150. If no such row exists, the item is added as a new row.
        /// </summary>
        void action(NotificationMessage<ReceivablesModel> obj)
        {
            if (obj.Notification.Equals("收款Model"))
            {
                // Every row in the list must have a UnitAccount and a _Rebate, because the match
                // reads both.
                ReceivablesModel ArrivalsModel = _ReceivablesList.FirstOrDefault(r => r._Rebate._RebateCode == obj.Content._Rebate._RebateCode && r._CardNo == obj.Content._CardNo && r.UnitAccount._acc_attr == null);
                if (ArrivalsModel == null)
                {
                    _ReceivablesList.Add(obj.Content);
                }
                else
                {
                    ArrivalsModel._Money += obj.Content._Money;
                }
            }
        }

        /// <summary>
        /// 收款
        /// </summary>
        /// <param name="rebate"></param>
        public void AddReceivable(RebateModel rebate)
        {
            // A free-of-charge entry needs an extra authority check. The other rebate codes need
            // none here.
            if (rebate._RebateCode.Equals("YW-DWJS-MD"))//权限验证
            {
                if (!Common.User.VerifyAuthority(Common.Constants.TSQX0020))
                {
                    return;
                }
            }          
            // The receipt window gets the rebate, the current difference and the customer. This
            // method adds nothing to _ReceivablesList itself.
            ChildWindow.ReceiptWindow accountClearingWindow = new ChildWindow.ReceiptWindow(rebate, _Mean, _UnitAccount);
            accountClearingWindow.ShowDialog();
        }

        /// <summary>
        /// 账务保存
        /// </summary>
        /// <returns></returns>
        public bool SaveAddAccount()
        {
            // Needs at least one charge and one settlement row. All settlement rows are sent with
            // flag 0, and the reply is always shown. Only a reply equal to
            // Common.Constants.SUCCESS returns true, whereas Save accepts a reply that starts with
            // it.
            if (_UnitAccountList.Count <= 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                {
                    Message = "挂账账务为空时不允许结算"
                });
                return false;
            }
            if (_ReceivablesList.Count <= 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                {
                    Message = "结算项不允许为空"
                });
                return false;
            }

            List<THUnitAccount> Units = new List<THUnitAccount>();
            Units = SettlementList();

            string BB = HotelConnect.SaveUnitAccountSet(Units.ToArray(), 0);
            CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
            {
                Message = BB
            });
            if (BB.Equals(Common.Constants.SUCCESS))
            {
                return true;
            }
            return false;
        }

        //生成结算项list
        List<THUnitAccount> SettlementList()
        {
            // Builds one service row per settlement row. A member card row ("YW-DWJS-HYK") without
            // a card number also gets an extra receipt row first, so such a row produces two
            // entries.
            ObservableCollection<THUnitAccount> Units = new ObservableCollection<THUnitAccount>();
            // The shift number is fetched once and used for the main rows. The extra member card
            // row fetches its own.
            string shiftNO = HotelConnect.SearchHShiftNo();
            foreach (ReceivablesModel item in _ReceivablesList)
            {
                if (string.IsNullOrWhiteSpace(item.UnitAccount._card_no)  && item._Rebate._RebateCode == "YW-DWJS-HYK")
                {
                    THUnitAccount unitAccount12 = new THUnitAccount();
                    unitAccount12._custom_type = 2;
                    unitAccount12._custom_acc = item._AccNo;
                    unitAccount12._order_no = this._UnitAccount._order_no;
                    unitAccount12._business_type = Common.Constants.YYXM_JS_SK_HYK;
                    // The detail text depends on custom type: 1 for intermediary, 0 for unit, and
                    // a generic text for any other value.
                    unitAccount12._business_detail = this._UnitAccount._custom_type == 1 ? "中介账务结算-会员卡收款" : (this._UnitAccount._custom_type == 0 ? "单位账务结算-会员卡收款" : "账务结算-会员卡收款");
                    unitAccount12._money =(float) item._Money ;
                    unitAccount12._creater = Common.User.GetUser()._user_id;
                    unitAccount12._card_no=item._CardNo;
                    unitAccount12._remark=item._Rebate.Remark;
                    unitAccount12._class_no = Model.ServiceConnect.HotelConnect.SearchHShiftNo();
                    unitAccount12._account_book_code = AccountBookCode;
                    Units.Add(unitAccount12);
                }
                // unitAccount is replaced by the row's own UnitAccount, so the fields below are
                // written onto that same object in the list.
                THUnitAccount unitAccount = new THUnitAccount();
                unitAccount = item.UnitAccount;
                // Type 1 uses the intermediary code and every other type uses the archive number.
                // This differs from Init, which treats every non-zero type as an intermediary.
                unitAccount._custom_acc = this._UnitAccount._custom_type == 1 ? this._UnitAccount._medi_code : this._UnitAccount._archives_no;
                unitAccount._custom_type = this._UnitAccount._custom_type;
                unitAccount._order_no = this._UnitAccount._order_no;
                // A member card row without a card uses its account number as the card. Other rows
                // use _CardNo, or the rebate's third-party card id when _CardNo is null.
                if (string.IsNullOrWhiteSpace(item.UnitAccount._card_no) && item._Rebate._RebateCode == "YW-DWJS-HYK")
                {
                    unitAccount._card_no = item._AccNo;
                }
                else
                {
                    unitAccount._card_no = item._CardNo == null ? item._Rebate.RebateThirdCardID : item._CardNo;
                }
                // A business type already set on the account wins over the rebate code. Rows
                // loaded from the server keep their original type.
                unitAccount._business_type = item.UnitAccount._business_type == null ? item._Rebate._RebateCode : item.UnitAccount._business_type;
                unitAccount._money = (float)item._Money;
                unitAccount._is_settle = 1;
                unitAccount._creater = Common.User.GetUser()._user_id;
                // Every row is marked as settled. It is stamped with the current user, the shift
                // and the book code, which is null in loose mode.
                unitAccount._remark = item.UnitAccount._remark == null?item._Rebate.Remark:item.UnitAccount._remark;
                unitAccount._class_no = shiftNO;
                unitAccount._account_book_code = AccountBookCode;
                Units.Add(unitAccount);
            }
            return Units.ToList();
        }
        /// <summary>
        /// 结算
        /// </summary>
        public bool Save()
        {
            string SS = "";
            if (_UnitAccountList.Count <= 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                {
                    Message = "挂账账务为空时不允许结算"
                });
                return false;
            }
            if (_ReceivablesList.Count <= 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                {
                    Message = "结算项不允许为空！"
                });
                return false;
            }
            // The difference must be exactly zero. For example, a book with GuaMoeny 500 and
            // CheckMoney 300 leaves -200, and saving is refused until rows worth 200 are added.
            if (_Mean != 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                {
                    Message = "所选账务未平"
                });
                return false;
            }

            List<THUnitAccount> unitac = new List<THUnitAccount>();
            List<THUnitAccount> unitre = new List<THUnitAccount>();


            unitre = SettlementList();

            // Loose mode sends only the charges the user ticked, together with the settlement
            // rows. Book mode sends just the settlement rows with flag 1.
            if (InvoiceType == 1)
            {
                foreach (AClearingModel item in _UnitAccountList)
                {
                    if (item._IsChecked)
                    {
                        unitac.Add(item._UnitAccount);
                    }
                }
                SS = HotelConnect.AccountsClear(unitac, unitre);
            }
            else
            {
                SS = HotelConnect.SaveUnitAccountSet(unitre.ToArray(), 1);
            }

            List<string> BB = new List<string>();
            // The reply is split on commas and every token after the first goes into BB for
            // printing. For a reply S,101,102, where S starts with Common.Constants.SUCCESS, BB
            // holds 101 and 102.
            string[] BBA = SS.Split(',');
            for (int x = 1; x < BBA.Length; x++)
            {
                BB.Add(BBA[x]);
            }

            if (SS.StartsWith(Common.Constants.SUCCESS))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                {
                    Message = "结算成功！"
                });
                // The slip header takes the hotel name, logo and QR image, and the current user as
                // cashier.
                SettlementPrintModel settlement = new SettlementPrintModel();
                settlement.HotelName = Common.User.GetHotel()._name;
                settlement.PrintTime = DateTime.Now.ToString("yyyy-MM-d HH:mm");
                settlement.LogoSourceA4 = Common.CommonFun.GetHotelLogo();
                settlement.SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png";
                settlement.LogoSource76 = Common.CommonFun.GetHotelLogo();
                settlement.QRSource76 = Common.CommonFun.GetHotelQR();
                // The first bill line is the on-account total with the charge count. One line
                // follows for each settlement row, with its title and amount.
                BillInfo billInfo = new BillInfo()
                {
                    Count = _AccountCount.ToString(),
                    Payment = Convert.ToSingle(_AccountSum),
                    Time = DateTime.Now.Date.ToString()
                };
                // Units and intermediaries get different bill number series, titles and contact
                // lookups. First() throws if the lookup by code finds nothing. Any other custom
                // type leaves these fields empty and prints nothing, but still returns true.
                if (_UnitAccount._custom_type == 0)
                {
                    settlement.InvoiceNo = Model.ServiceConnect.SerialNoConnect.GetBillNo("DWJZD");
                    settlement.InvoiceName = "单位账务结算单";
                    billInfo.BusinessItem = "单位挂账";
                    settlement.Name = _UnitAccount._unit_name;
                    Model.UserService.TUProtocolUnit unit = new Model.UserService.TUProtocolUnit();
                    unit._archives_no = this.code;
                    Model.UserService.TUProtocolUnit teamMem = Model.ServiceConnect.UserConnect.SearchUProtocolUnit(unit).First();
                    settlement.Contacts = teamMem._link_man;
                    settlement.Phone = teamMem._mobile;
                    settlement.Address = "单位地址     Address:" + teamMem._addr;
                }
                else if (_UnitAccount._custom_type == 1)
                {
                    settlement.InvoiceNo = Model.ServiceConnect.SerialNoConnect.GetBillNo("ZJJZD");
                    settlement.InvoiceName = "中介账务结算单";
                    billInfo.BusinessItem = "中介挂账";
                    settlement.Name = _UnitAccount._medi_name;
                    Model.UserService.TUMedi unit = new Model.UserService.TUMedi();
                    unit._medi_code = this.code;
                    Model.UserService.TUMedi teamMem = Model.ServiceConnect.UserConnect.SearchUMedi(unit).First();
                    settlement.Contacts = teamMem._link_man;
                    settlement.Phone = teamMem._mobile;
                }
                List<BillInfo> billInfoList = new List<BillInfo>();
                billInfoList.Add(billInfo);
                _ReceivablesList.ToList().ForEach(a =>
                {
                    BillInfo receivablesModel = new BillInfo()
                    {
                        BusinessItem = a._Rebate._RebateTitle,
                        Count = "1",
                        Payment = Convert.ToSingle(a._Money),
                        Time = DateTime.Now.Date.ToString()
                    };
                    billInfoList.Add(receivablesModel);
                });
                settlement.BillInfoList = billInfoList;
                settlement.Hang = _AccountSum.ToString();
                // _Mean is zero at this point, so the receivable printed equals _AccountSum; a sum
                // of 500 prints 500.
                settlement.Receivable = (_Mean + _AccountSum).ToString();

                // Looks up the customer as an intermediary by this.code and the hotel code for
                // both custom types, and refreshes the customer's prepayment fields before the
                // remaining prepayment balance is printed.
                UnitAccountModel unitAccountModel = Model.ServiceConnect.UserConnect.QueryUMedi(new Model.UserService.TUMedi()
                {
                    _medi_code = this.code,
                    _hotel_code = Common.User.GetHotel()._hotel_code
                }).FirstOrDefault();

                _UnitAccount._yskxj = unitAccountModel._yskxj;
                _UnitAccount._yskyhk = unitAccountModel._yskyhk;
                _UnitAccount._yskzp = unitAccountModel._yskzp;
                _UnitAccount._jsysk = unitAccountModel._jsysk;

                settlement.PreReceivableSurplus = _UnitAccount._yskye.ToString();
                settlement.Cashier = Common.User.GetUser()._name;
                
                if (_UnitAccount._custom_type == 0)
                {
                    CommonPrint.Print("DWJZD", BB, false, settlement, "0", 0);
                }
                else if (_UnitAccount._custom_type == 1)
                {
                    CommonPrint.Print("ZJJZD", BB, false, settlement, "0", 0);
                }
                return true;
            }
            else
            {
                // On failure the raw service reply is shown and nothing is printed.
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                {
                    Message = SS
                });
                return false;
            }
        }

        #endregion
    }
}
