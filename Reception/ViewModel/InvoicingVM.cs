/*
 * Backs a settlement screen for one order relation. The constructor copies the relation's rela
 * code and group mark onto its UOrder, then Init loads the relation's account entries through
 * HotelConnect and fills UOrder's totals and Ye from the server summary. When the group mark is
 * "1", Init instead sums the positive values of every summary row. SaveHandle sends the pending
 * AddAccountsList entries, or none when the posted ledger already balances, to
 * HotelConnect.SaveInvoicing, and on success prints a detail bill through PrintMXZD_Invoice.
 * SaveAddAccount saves the pending entries without settling, and DeleteCommand drops a pending
 * entry and reverses its amount on the totals it is given.
 */
using Common;
using Common.Event;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using PrintDocument;
using PrintDocument.PrintModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Reception.ViewModel
{
    /// <summary>
    /// Every setter raises RaisePropertyChanged with its own property name. Server data is read
    /// only in Init and RefreshAccList, so totals shown here change after a save only if one of
    /// those runs again.
    /// </summary>
    public class InvoicingVM : Common.ViewModelBase.BaseViewModel
    {
        /// <summary>
        /// orderRelaModel and its UOrder must be non-null, because both are dereferenced before
        /// Init. Init runs immediately, so construction makes the QueryHAccounts call, plus
        /// SelectHAccountsYuee when entries exist, and any exception from them leaves the
        /// constructor unchanged.
        /// </summary>
        public InvoicingVM(OrderRelaModel orderRelaModel)
        {
            SelectOrders = orderRelaModel;
            SelectOrders.UOrder.RelaCode = SelectOrders._rela_code;
            SelectOrders.UOrder.GroupMark = SelectOrders._group_mark;
            try
            {
                this.Init();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Order relation being settled. Its _rela_code keys every account query in this class, and
        /// its _order_no goes with each settlement save.
        /// </summary>
        private OrderRelaModel _selectOrders;

        public OrderRelaModel SelectOrders
        {
            get
            {
                if (_selectOrders == null)
                {
                    _selectOrders = new OrderRelaModel();
                }
                return _selectOrders;
            }
            set
            {
                _selectOrders = value;
                RaisePropertyChanged("SelectOrders");
            }
        }

        private Model.HotelService.THAccounts _addHAccounts;

        public Model.HotelService.THAccounts AddHAccounts
        {
            get
            {
                if (_addHAccounts == null)
                {
                    _addHAccounts = new Model.HotelService.THAccounts();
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
        /// Entries already posted to the relation, as returned by QueryHAccounts. SaveHandle uses
        /// its count to choose between the balance-checked path and the unchecked one, and prints
        /// against the first entry's _no.
        /// </summary>
        private ObservableCollection<Model.HotelModels.Accounts> _accounts;

        public ObservableCollection<Model.HotelModels.Accounts> AccountsList
        {
            get
            {
                if (_accounts == null)
                {
                    _accounts = new ObservableCollection<Accounts>();
                }
                return _accounts;
            }
            set
            {
                _accounts = value;
                RaisePropertyChanged("AccountsList");
            }
        }

        /// <summary>
        /// Init points this at the first posted entry when there is one; otherwise the getter hands
        /// out a fresh empty Accounts.
        /// </summary>
        private Model.HotelModels.Accounts _selectAccounts;

        public Model.HotelModels.Accounts SelectAccounts
        {
            get
            {
                if (_selectAccounts == null)
                {
                    _selectAccounts = new Accounts();
                }
                return _selectAccounts;
            }
            set
            {
                _selectAccounts = value;
                RaisePropertyChanged("SelectAccounts");
            }
        }

        /// <summary>
        /// Entries entered on screen but not yet saved. SaveHandle and SaveAddAccount copy them
        /// into THAccounts arrays, and DeleteCommand removes from it.
        /// </summary>
        private ObservableCollection<Model.HotelModels.Accounts> _addAccounts;

        public ObservableCollection<Model.HotelModels.Accounts> AddAccountsList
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

        private Model.HotelModels.Accounts _selectAddAccounts;

        public Model.HotelModels.Accounts SelectAddAccounts
        {
            get
            {
                if (_selectAddAccounts == null)
                {
                    _selectAddAccounts = new Accounts();
                }
                return _selectAddAccounts;
            }
            set
            {
                _selectAddAccounts = value;
                RaisePropertyChanged("SelectAddAccounts");
            }
        }

        /// <summary>
        /// Holds Zxf, Zsk and Totalys taken from the first summary row only. Unlike UOrder, it is
        /// not summed across rows for group relations.
        /// </summary>
        private AccountsOrder _statistical;

        public AccountsOrder Statistical
        {
            get
            {
                if (_statistical == null)
                {
                    _statistical = new AccountsOrder();
                }
                return _statistical;
            }
            set
            {
                _statistical = value;
                RaisePropertyChanged("Statistical");
            }
        }
        #region 结算输入框默认值
        /// <summary>
        /// Loads posted entries, then derives UOrder's payment totals and Ye from the summary rows,
        /// and finally sets Disye and LabelText from Ye.
        /// </summary>
        public void Init()
        {
            // Clearing the old collection first empties any view still bound to that instance,
            // before the property is pointed at the newly returned collection.
            AccountsList.Clear();
            THAccounts ha = new THAccounts();
            ha._rela_code = SelectOrders._rela_code;
            AccountsList = HotelConnect.QueryHAccounts(ha);
            if (AccountsList.Count != 0)
                SelectAccounts = AccountsList[0];
            // The summary is fetched only when the relation has posted entries. With none, UOrder
            // keeps whatever Ye it arrived with, and that value alone drives Disye and LabelText
            // below.
            if (AccountsList != null && AccountsList.Count > 0)
            {
                ObservableCollection<Accounts> selectlist = HotelConnect.SelectHAccountsYuee(new THAccounts() { _rela_code = SelectOrders._rela_code });
                if (selectlist != null && selectlist.Count > 0)
                {
                    // Non-group case: every total comes from the first summary row. AliPay and
                    // WechatPay are converted to decimal for UOrder's ZfbPay and WxPAY.
                    Statistical.Zxf = selectlist[0].Zxf;
                    Statistical.Zsk = selectlist[0].Zsk;
                    Statistical.Totalys = selectlist[0].OtherReceivables;
                    SelectOrders.UOrder.ZfbPay = Convert.ToDecimal(selectlist[0].AliPay);
                    SelectOrders.UOrder.WxPAY = Convert.ToDecimal(selectlist[0].WechatPay);
                    SelectOrders.UOrder.Zxf = selectlist[0].Zxf;
                    SelectOrders.UOrder.Zsk = selectlist[0].Zsk;
                    SelectOrders.UOrder.Xj = selectlist[0].Xj;
                    SelectOrders.UOrder.Yhk = selectlist[0].Yhk;
                    SelectOrders.UOrder.Totalys = selectlist[0].OtherReceivables;
                    // If any operand is null, the lifted arithmetic yields null and Ye becomes 0.
                    // Example: Zsk 500, Zxf 320 and Totalys 100 give Ye 80 and
                    // SelectedAccountsBlance -80.
                    SelectOrders.UOrder.Ye = (float)Math.Round((SelectOrders.UOrder.Zsk - SelectOrders.UOrder.Zxf - SelectOrders.UOrder.Totalys) ?? 0, 2);
                    SelectOrders.UOrder.SelectedAccountsBlance = -SelectOrders.UOrder.Ye;
                    // For group relations, the first-row values just written are overwritten with
                    // sums over all rows. Each field counts only positive values, so null or
                    // negative values add nothing: AliPay values of 100, null and -20 sum to 100.
                    if (SelectOrders._group_mark == "1")
                    {

                        float xj = 0, yhk = 0, zsk = 0, zxf = 0, otherReceivables = 0, alipay = 0, wechatpay = 0;
                        selectlist.ToList().ForEach((x) =>
                        {
                            alipay += (x.AliPay ?? 0) > 0 ? x.AliPay ?? 0 : 0;
                            return;
                        });
                        selectlist.ToList().ForEach((x) =>
                        {
                            wechatpay += (x.WechatPay ?? 0) > 0 ? x.WechatPay ?? 0 : 0;
                            return;
                        });
                        selectlist.ToList().ForEach((x) =>
                        {
                            xj += (x.Xj ?? 0) > 0 ? x.Xj ?? 0 : 0;
                            return;
                        });
                        selectlist.ToList().ForEach((x) =>
                        {
                            yhk += (x.Yhk ?? 0) > 0 ? x.Yhk ?? 0 : 0;
                            return;
                        });
                        selectlist.ToList().ForEach((x) =>
                        {
                            zsk += (x.Zsk ?? 0) > 0 ? x.Zsk ?? 0 : 0;
                            return;
                        });
                        selectlist.ToList().ForEach((x) =>
                        {
                            zxf += (x.Zxf ?? 0) > 0 ? x.Zxf ?? 0 : 0;
                            return;
                        });
                        selectlist.ToList().ForEach((x) =>
                        {
                            otherReceivables += (x.OtherReceivables ?? 0) > 0 ? x.OtherReceivables ?? 0 : 0;
                            return;
                        });
                        SelectOrders.UOrder.ZfbPay = Convert.ToDecimal(alipay);
                        SelectOrders.UOrder.WxPAY = Convert.ToDecimal(wechatpay);
                        SelectOrders.UOrder.Xj = xj;
                        SelectOrders.UOrder.Zxf = zxf;
                        SelectOrders.UOrder.Zsk = zsk;
                        SelectOrders.UOrder.Yhk = yhk;
                        SelectOrders.UOrder.Totalys = otherReceivables;
                        // Ye is rebuilt from the summed values with the same formula, rounded to 2
                        // decimals, and its negation again goes to SelectedAccountsBlance.
                        SelectOrders.UOrder.Ye = (float)Math.Round(zsk - zxf - otherReceivables, 2);
                        SelectOrders.UOrder.SelectedAccountsBlance = -SelectOrders.UOrder.Ye;
                    }
                }
            }
            // Writing the field skips the Disye notification. A null Ye shows as 0. For Ye 0 or
            // null, LabelText keeps its current value, which at construction is the initial text.
            this._disye = (float)Math.Round(SelectOrders.UOrder.Ye ?? 0, 2);
            if (SelectOrders.UOrder.Ye > 0)
                LabelText = "应退：";
            else if (SelectOrders.UOrder.Ye < 0)
                LabelText = "应收:";
        }

        /// <summary>
        /// Reloads posted entries and refreshes Statistical from the first summary row. Unlike
        /// Init, it always fetches the summary and leaves UOrder, SelectAccounts, Ye, Disye and
        /// LabelText untouched.
        /// </summary>
        public void RefreshAccList()
        {
            AccountsList.Clear();
            THAccounts ha = new THAccounts();
            ha._rela_code = SelectOrders._rela_code;
            AccountsList = HotelConnect.QueryHAccounts(ha);
            ObservableCollection<Accounts> selectlist = HotelConnect.SelectHAccountsYuee(ha);
            if (selectlist != null && selectlist.Count > 0)
            {
                Statistical.Zxf = selectlist[0].Zxf;
                Statistical.Zsk = selectlist[0].Zsk;
                Statistical.Totalys = selectlist[0].OtherReceivables;
            }
        }
        #endregion

        #region 结算及取消结算
        /// <summary>
        /// Three paths. With pending entries, they are saved and settled without a balance check.
        /// With no pending entries but posted ones, settlement requires Ye to be exactly 0. With
        /// neither, the relation is settled directly and nothing is printed. The server's message
        /// is always shown, and the result is true only when it equals Constants.SUCCESS.
        /// </summary>
        public bool SaveHandle(string Flag)
        {
            if (AddAccountsList.Count > 0)
            {
                // Fields are copied one by one. A field added to Accounts or THAccounts must be
                // added here and in SaveAddAccount's identical loop, or it will not reach the
                // server.
                THAccounts[] haarray = new THAccounts[AddAccountsList.Count];
                int j = 0;
                foreach (Accounts item in AddAccountsList)
                {
                    THAccounts ha = new THAccounts();
                    ha._id = item._id;
                    ha._archives_no = item._archives_no;
                    ha._business_detail = item._business_detail;
                    ha._business_type = item._business_type;
                    ha._class_no = item._class_no;
                    ha._consume_time = item._consume_time;
                    ha._create_time = item._create_time;
                    ha._creater = item._creater;
                    ha._custom_acc_no = item._custom_acc_no;
                    ha._no = item._no;
                    ha._num = item._num;
                    ha._page = item._page;
                    ha._payment_method = item._payment_method;
                    ha._red = item._red;
                    ha._rela_code = item._rela_code;
                    ha._money = item._money;
                    ha._remark = item._remark;
                    ha._room_night_no = item._room_night_no;
                    ha._room_no = item._room_no;
                    ha._serial_no = item._serial_no;
                    ha._voucher_no = item._voucher_no;
                    ha._flag = item._flag;
                    ha._info = item._info;
                    ha._hUnitAccount = item._hUnitAccount;
                    ha._hAccounts_paid = item._hAccounts_paid;
                    ha._warehousecode = item._warehousecode;
                    ha._room_code = item._room_code;

                    haarray[j] = ha;
                    j++;
                }
                // The relation travels with only its _rela_code and _order_no. The entries carry
                // their own _rela_code as copied above.
                Model.UserService.TUOrderRela urela = new Model.UserService.TUOrderRela();
                urela._rela_code = SelectOrders._rela_code;
                urela._order_no = SelectOrders._order_no;
                string info = HotelConnect.SaveInvoicing(haarray, urela);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = info });
                if (info.Equals(Constants.SUCCESS))
                {
                    // The first pending entry's _no is used as the order number to look up for the
                    // printed bill.
                    PrintMXZD_Invoice(haarray[0]._no);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (AccountsList.Count > 0)
                {
                    // A null Ye counts as unbalanced, so only an exact 0 passes. Ye is rounded to
                    // 2 decimals by Init and DeleteCommand, so float noise below a cent does not
                    // block settlement.
                    if (SelectOrders.UOrder.Ye != 0 || SelectOrders.UOrder.Ye == null)
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "账务未平不能提交" });
                        return false;
                    }
                    else
                    {
                        Model.UserService.TUOrderRela urela = new Model.UserService.TUOrderRela();
                        urela._rela_code = SelectOrders._rela_code;
                        urela._order_no = SelectOrders._order_no;
                        string info = HotelConnect.SaveInvoicing(null, urela);
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = info });
                        if (info.Equals(Constants.SUCCESS))
                        {
                            PrintMXZD_Invoice(AccountsList[0]._no);
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // No posted and no pending entries: settlement is sent with a null array, and
                    // no check or print follows.
                    Model.UserService.TUOrderRela urela = new Model.UserService.TUOrderRela();
                    urela._rela_code = SelectOrders._rela_code;
                    urela._order_no = SelectOrders._order_no;
                    string info = HotelConnect.SaveInvoicing(null, urela);
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = info });
                    if (info == Constants.SUCCESS)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

            }
        }
        #endregion
        #region 增加其他账务保存
        /// <summary>
        /// Saves pending entries without settling the relation and without sending SelectOrders
        /// data. An empty list shows a message and returns false without calling the server.
        /// </summary>
        public bool SaveAddAccount()
        {
            THAccounts[] haList = new THAccounts[AddAccountsList.Count];
            int j = 0;
            if (AddAccountsList.Count > 0)
            {
                foreach (Accounts item in AddAccountsList)
                {
                    THAccounts ha = new THAccounts();
                    ha._id = item._id;
                    ha._archives_no = item._archives_no;
                    ha._business_detail = item._business_detail;
                    ha._business_type = item._business_type;
                    ha._class_no = item._class_no;
                    ha._consume_time = item._consume_time;
                    ha._create_time = item._create_time;
                    ha._creater = item._creater;
                    ha._custom_acc_no = item._custom_acc_no;
                    ha._no = item._no;
                    ha._num = item._num;
                    ha._page = item._page;
                    ha._payment_method = item._payment_method;
                    ha._red = item._red;
                    ha._rela_code = item._rela_code;
                    ha._money = item._money;
                    ha._remark = item._remark;
                    ha._room_night_no = item._room_night_no;
                    ha._room_no = item._room_no;
                    ha._serial_no = item._serial_no;
                    ha._voucher_no = item._voucher_no;
                    ha._flag = item._flag;
                    ha._info = item._info;
                    ha._hUnitAccount = item._hUnitAccount;
                    ha._hAccounts_paid = item._hAccounts_paid;
                    ha._warehousecode = item._warehousecode;
                    ha._room_code = item._room_code;
                    haList[j] = ha;
                    j++;
                }
                // As in SaveHandle, the returned string is shown whatever it says, and only an
                // exact match with Constants.SUCCESS returns true.
                string info = HotelConnect.SaveInvoicingAddAccount(haList);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = info });
                if (info.Equals(Constants.SUCCESS))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "请增加账务" });
                return false;
            }
        }
        #endregion
        #region 打印
        /// <summary>
        /// Builds and prints a detail bill for orderNo. It fetches the relation (stopping with a
        /// message if none is found), the order's page result, the hotel, the user and, when an
        /// account number is set, the member. It then collects bill lines and passes everything to
        /// CommonPrint.Print.
        /// </summary>
        private void PrintMXZD_Invoice(string orderNo)
        {
            Model.UserService.TUOrderRela urelaselect = UserConnect.SearchUOrderRela(new Model.UserService.TUOrderRela() { _order_no = orderNo }).FirstOrDefault();
            if (urelaselect == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "获取打印数据失败" });
                return;
            }
            // Takes the first item of the page result, so the order must exist here, since the
            // relation lookup above succeeded.
            OrderRelaModel order = UserConnect.QueryUOrderRelaPage(new Model.UserService.TUOrderRela() { _order_no = orderNo }, null).List[0];
            AccountsOrder oorder = order.UOrder;
            THHotel hotel = Common.User.GetHotel();
            HUser user = Common.User.GetUser();

            TUMember member;
            // A blank member account number gives an empty TUMember. The member fields read later
            // then see defaults instead of a lookup result.
            if (string.IsNullOrWhiteSpace(oorder._member_acc_no))
            {
                member = new TUMember();
            }
            else
            {
                var memberquery = new TUMember() { _acc_no = oorder._member_acc_no };
                member = UserConnect.SearchUMember(memberquery).FirstOrDefault();
            }
            List<PrintDocument.PrintModel.BillInfo> pbilllist = new List<PrintDocument.PrintModel.BillInfo>();
            List<string> relatedNoList = new List<string>();
            // The order's own GroupMark wins, and the relation's _group_mark is used only when it
            // is null.
            oorder.GroupMark = oorder.GroupMark ?? urelaselect._group_mark;
            #region 查加入一个成员账单的账单
            // For group relations, _order_no is cleared so the query below filters by rela code
            // alone and returns the entries of every member. The saved value is restored right
            // after the loop.
            string orderno = oorder._order_no;
            if (oorder.GroupMark == "1")
            {
                oorder._order_no = null;
            }
            // A blank order number becomes null, and a blank RelaCode falls back to the looked-up
            // relation's _rela_code.
            BalanceMode<Accounts> listAccounts = HotelConnect.SearchHAccountsAndBalance(new THAccounts
                            {
                                _no = string.IsNullOrWhiteSpace(oorder._order_no) ? null : oorder._order_no,
                                _rela_code = string.IsNullOrWhiteSpace(oorder.RelaCode) ? urelaselect._rela_code : oorder.RelaCode
                            }, "#");
            var list = listAccounts.List.ToList();
            // When the PCTDY system constant exists and its first value is "0", entries with _red
            // equal to 1 are left off the bill. A missing constant keeps them.
            var isPCZDzz = HotelConnect.SearchHSysConstant(new THSysConstant() { _code = Constants.PCTDY }).FirstOrDefault();
            if (isPCZDzz != null && isPCZDzz._first_value == "0")
            {
                list = list.Where((a) => a._red != 1).ToList();
            }
            // Each entry becomes one bill line, with the current user as Operator. _consume_time
            // must have a value because .Value is read. Entry ids are collected in the same order
            // and passed to the print call.
            list.ForEach((a) =>
            {
                pbilllist.Add(new BillInfo()
                {
                    BusinessDetails = a._business_detail,
                    BusinessItem = a.BusinessName,
                    Count = a._num.ToString(),
                    Money = a._money.ToString(),
                    Operator = user._name,
                    RoomNo = a._room_no,
                    Time = a._consume_time.Value.ToString()
                });
                relatedNoList.Add(a._id.ToString());
            });
            if (oorder.GroupMark == "1")
            {
                oorder._order_no = orderno;
            }

            // Runs after _order_no is restored and before the print model reads oorder's Zxf and
            // Zsk, with the same balance result the bill lines came from.
            TemporaryVM.SetAccountOrderComputeData(listAccounts, oorder);
            #endregion

            // The market type picks which one of Customer, Mediation, Company or CardID is filled;
            // the others stay null. The member card fields are read only for the KYHY type.
            // Departure uses OutTime only when the relation's _in_state is "4" and OutTime is set,
            // and otherwise uses the current time.
            DetailBillPrintModel request = new DetailBillPrintModel()
            {
                InvoiceName = "明细账单",
                HotelName = hotel._name,
                ClientName = oorder._name,
                RoomNo = oorder._room_no,
                Price = oorder._price == null ? "0" : oorder._price.Value.ToString(),
                Arrival = oorder._check_in_time == null ? string.Empty : oorder._check_in_time.Value.ToString("yyyy-MM-dd HH:mm"),
                Departure = urelaselect._in_state == "4" && order.OutTime != null ? order.OutTime.Value.ToString("yyyy-MM-dd HH:mm") : DateTime.Now.ToString("yyyy-MM-dd HH:mm"),
                Customer = oorder._market_type == Constants.KYSK ? oorder._name : null,
                Mediation = oorder._market_type == Constants.KYZJ ? oorder.MediName : null,
                Company = oorder._market_type == Constants.KYDW ? oorder.Uname : null,
                CardID = oorder._market_type == Constants.KYHY ? oorder.CardNo : null,
                CardType = oorder._market_type == Constants.KYHY ? UserConnect.SearchUMemberType(new TUMemberType() { _type_code = member._member_type }).FirstOrDefault()._type_name : null,
                BillInfoList = pbilllist,
                BillNo = oorder._order_no,
                TotalConsumption = oorder.Zxf.Value.ToString(),
                TotalReceipts = oorder.Zsk.Value.ToString(),
                VipCardBalance = oorder._market_type == Constants.KYHY ? member._consume_money == null ? "0" : member._consume_money.Value.ToString() : null,
                AvailablePoints = oorder._market_type == Constants.KYHY ? member._remain_point == null ? "0" : member._remain_point.Value.ToString() : null,
                Cashier = user._name,
                BookTel = hotel._reserve_tel,
                Address = hotel._address,
                InvoiceNo = SerialNoConnect.GetBillNo("MXZD"),
                LogoSourceA4 = CommonFun.GetHotelLogo(),
                SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png",
                LogoSource76 = CommonFun.GetHotelLogo(),
                QRSource76 = CommonFun.GetHotelQR(),
                PrintTime = DateTime.Now.ToString()
            };
            // The entry ids collected above go with the "MXZD" print request.
            CommonPrint.Print("MXZD", relatedNoList, false, request, "0", 0);
        }
        #endregion
        #region 删除账务
        /// <summary>
        /// Reverses a pending entry's effect on accountsorder, recomputes SelectOrders.UOrder.Ye
        /// from accountsorder, then removes the entry. Business types are matched by substring
        /// through IndexOf or Contains, except for the exact-match codes. Exceptions are written to
        /// the console and swallowed, so an entry whose arithmetic fails stays in the list.
        /// </summary>
        public void DeleteCommand(Accounts obj, AccountsOrder accountsorder)
        {
            SelectAddAccounts = obj;
            try
            {
                // Consumption types were added to Zxf, so their money is taken back off. Example:
                // Zxf 300 and an entry of 50 leave 250.
                if (SelectAddAccounts._business_type.IndexOf(Constants.YYXM_SR_XF) > -1 || SelectAddAccounts._business_type.IndexOf(Constants.YYXM_SR_FF) > -1)
                {
                    accountsorder.Zxf -= SelectAddAccounts._money;
                }
                else
                {
                    // The two refund types lowered Zsk, so deleting one adds its money back. Every
                    // other settlement type subtracts it.
                    if (SelectAddAccounts._business_type.IndexOf(Constants.YYXM_JS_TK_XJ) > -1 || SelectAddAccounts._business_type.IndexOf(Constants.YYXM_JS_TK_YHK) > -1)
                    {
                        accountsorder.Zsk += SelectAddAccounts._money;
                    }
                    else
                    {
                        accountsorder.Zsk -= SelectAddAccounts._money;
                    }

                    // These settlement types are also counted in Qtsk, and the member-card type in
                    // Hyk. The extra totals are reduced in addition to Zsk.
                    if (SelectAddAccounts._business_type == "YW-JS-GZ-DW"
                        || SelectAddAccounts._business_type == "YW-JS-GZ-ZJ"
                        || SelectAddAccounts._business_type == "YW-JS-ZP"
                        || SelectAddAccounts._business_type == "YW-JS-DJJ"
                        || SelectAddAccounts._business_type.Contains("YW-JS-ZDY")
                        || SelectAddAccounts._business_type == "YW-JS-MD")
                    {
                        accountsorder.Qtsk -= SelectAddAccounts._money;
                    }

                    if (SelectAddAccounts._business_type == "YW-JS-SK-HYK")
                    {
                        accountsorder.Hyk -= SelectAddAccounts._money;
                    }
                }
                // Same formula as Init, with null giving 0. Example: Zsk 400, Zxf 250 and Totalys
                // 100 give 50. Disye and LabelText are not refreshed here.
                SelectOrders.UOrder.Ye = (float)Math.Round((accountsorder.Zsk - accountsorder.Zxf - accountsorder.Totalys) ?? 0, 2);
                // Removal comes after the totals are adjusted, so a failure above leaves the entry
                // listed and the totals partly changed.
                this.AddAccountsList.Remove(SelectAddAccounts);

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        #endregion

        /// <summary>
        /// Initial label. Init replaces it only when Ye is non-zero, choosing one text for positive
        /// and another for negative.
        /// </summary>
        private string _labeltext = "平衡数:";

        public string LabelText
        {
            get { return _labeltext; }
            set
            {
                _labeltext = value;
                RaisePropertyChanged("LabelText");
            }
        }

        /// <summary>
        /// Ye rounded to 2 decimals for display. Init writes the field directly, while the setter
        /// notifies bindings.
        /// </summary>
        private float? _disye;

        public float? Disye
        {
            get { return _disye; }
            set
            {
                _disye = value;
                RaisePropertyChanged("Disye");
            }
        }
    }
}
