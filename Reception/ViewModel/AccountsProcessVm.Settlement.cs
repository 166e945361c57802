/*
 * Handles settlement and checkout for the accounts-processing view model. It picks refund,
 * collection or direct checkout from the balance, drives the collection and refund dialogs, checks
 * out a whole team, runs a flash checkout driven by FaceMoney and Ff, and prints a team detail
 * bill. Account data comes from HotelConnect and UserConnect searches, is shaped into print or
 * account records, and is posted back through the same connectors. The shared state is
 * AccountsOrders, AccountsOrdersList, ThAccountsList and SelectedAccountsItems, and most flows end
 * with Refresh so the view reloads after a posting. The select-all and select-item commands keep
 * SelectedAccountsItems in step with the check boxes in ThAccountsList.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Common;
using Common.Event;
using Common.Utils;
using Common.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Commands;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using PrintDocument;
using PrintDocument.PrintModel;
using Reception.AccountsProcessView;

namespace Reception.ViewModel
{
    public partial class AccountsProcessVm : BaseViewModel
    {
        /// <summary>
        /// Builds and prints the team detail bill for ao. Third-party charges come first, then the
        /// order's other postings, with totals and the stay period taken from the order relation
        /// record. Nothing is printed when the counted consumption total is zero.
        /// </summary>
        private void PrintTeamMXZD(AccountsOrder ao)
        {
            //打印明细账单

            THHotel hotelItem = Common.User.GetHotel();
            Model.HUser user = Common.User.GetUser();
            List<BillInfo> billInfoList = new List<BillInfo>();
            List<string> relatedNoList = new List<string>();
            // The relation record supplies the arrival and departure times further down, so it
            // must exist and both times must be set, since they are read with .Value.
            Model.UserService.TUOrderRela tUOrderRela = Model.ServiceConnect.UserConnect.SearchUOrderRela(new Model.UserService.TUOrderRela()
            {
                _order_no = ao._order_no
            }).FirstOrDefault();
            string teamName = null;
            string publicPayer = null;
            // The team name comes from the first team found for the relation code, and the payer
            // name from the first record matching that team's _male_code; both stay null when
            // nothing matches.
            var teamList = Model.ServiceConnect.UserConnect.SearchUTeam(new TUTeam()
                {
                    _rela_code = ao.RelaCode
                });
            if (teamList.Count > 0)
            {
                teamName = teamList.FirstOrDefault()._team_name;
                var maleList = UserConnect.SearchUMaleModel(new TUMaleModel()
                {
                    _code = teamList.FirstOrDefault()._male_code
                });
                if (maleList.Count > 0)
                {
                    publicPayer = maleList.FirstOrDefault()._name;
                }
            }
            // Running sum of third-party debits, printed as OtherTotal; a null debit counts as 0.
            var othertotal = (float?)0;
            //追加代订账目（居住欠费）
            var otherAccounts = HotelConnect.SearchHAccountsAndBalance(new THAccounts()
            {
                _custom_acc_no = string.IsNullOrWhiteSpace(ao._order_no) ? null : ao._order_no,
                _no_for_team = ao._order_no
            }, "#").List;
            // Third-party postings go first in the bill. The YW-JS-GZ-THIRD type is excluded from
            // accounts1 below, so each of them appears only once, and their debits go to
            // othertotal rather than to the consumption total.
            otherAccounts.Where(x => x._business_type == "YW-JS-GZ-THIRD").ToList().ForEach(o =>
            {
                billInfoList.Add(new BillInfo()
                {
                    Month = DateTime.Parse(o._create_time.ToString()).ToString("MM"),
                    Day = DateTime.Parse(o._create_time.ToString()).ToString("dd"),
                    FormatTime = DateTime.Parse(o._create_time.ToString()).ToString("HH:mm"),
                    BusinessType = Common.Tools.doConvertBusinessTypeToText(o._business_type),
                    BusinessDetail = o._business_detail,
                    RoomNo = o._room_no,
                    Consumption = o.Debit.Round(2),
                    ConsumptionDescription = o.Debit == null ? null : o.Debit.DXForCurrency(),
                    Receipts = null,
                    ReceiptsDescription = null,
                    Credit = null,
                    CreditDescription = null,
                    BillNo = ao._order_no,
                });
                relatedNoList.Add(o._no);
                othertotal += o.Debit ?? 0;
            });
            
            // Re-queries the same postings and runs SetAccountsInfoByBusinessType on each before
            // filtering. The filter drops the listed GZ and DJ types as well as the third-party
            // type already shown above.
            var accounts = HotelConnect.SearchHAccountsAndBalance(new THAccounts()
            {
                _custom_acc_no = string.IsNullOrWhiteSpace(ao._order_no) ? null : ao._order_no,
                _no_for_team = ao._order_no
            }, "#").List;
            accounts.ToList().ForEach(new OrderInfoProcess().SetAccountsInfoByBusinessType);
            var accounts1 = accounts.Where(x => x._business_type != "YW-JS-GZ-GFC").Where(y => y._business_type != "YW-JS-GZ-GFR" && y._business_type != "YW-JS-DJ-YSQ" && y._business_type != "YW-JS-DJ-YHK" && y._business_type != "YW-JS-DJ-XJ" && y._business_type != "YW-JS-GZ-THIRD").ToList();
            string roomListStr = null;
            float? totalConsumeAmount = 0;
            float? sk = 0;
            // GroupBy keeps keys in order of first appearance, so roomListStr lists each room once
            // in posting order. For example, postings in rooms 801, 802 and 801 give "801,802";
            // the string stays null when accounts1 is empty.
            var groupByRoom = accounts1.GroupBy(x => x._room_no).Select(g => new { Key = g.Key, Count = g.Count() }).ToList();
            groupByRoom.ForEach(x =>
            {
                if (roomListStr == null)
                {
                    roomListStr = x.Key;
                }
                else
                {
                    roomListStr += "," + x.Key;
                }
            });
            // Every remaining posting becomes a bill line; credits of type YW-JS-SK-CRED show
            // under Credit but leave Receipts empty.
            accounts1.ForEach(o =>
            {
                billInfoList.Add(new BillInfo()
                {
                    Month = DateTime.Parse(o._create_time.ToString()).ToString("MM"),
                    Day = DateTime.Parse(o._create_time.ToString()).ToString("dd"),
                    FormatTime = DateTime.Parse(o._create_time.ToString()).ToString("HH:mm"),
                    BusinessDetail = o._business_detail,
                    RoomNo = o._room_no,
                    BusinessType = Common.Tools.doConvertBusinessTypeToText(o._business_type),
                    ConsumptionDescription = o.Debit == null ? null : Common.Tools.DXForCurrency((float)o.Debit),
                    Consumption = o.Debit == null ? null : Common.Tools.Round((float)o.Debit, 2),
                    Credit = o.Credit == null ? null : Common.Tools.Round((float)o.Credit, 2),
                    CreditDescription = o.Credit == null ? null : Common.Tools.DXForCurrency((float)o.Credit),
                    Receipts = o._business_type == "YW-JS-SK-CRED" ? null : (o.Credit == null ? null : Common.Tools.Round((float)o.Credit, 2)),
                    ReceiptsDescription = o._business_type == "YW-JS-SK-CRED" ? null : (o.Credit == null ? null : Common.Tools.DXForCurrency((float)o.Credit)),
                    BillNo = ao._order_no,
                    // DJ USE TO SHOW IN-ORDER
                    OrderInnerNoForDJ = ao._order_no,
                    OrderOuterNoForDJ = null,
                    OrderFlatNoForDJ = null,
                    OrderConfirmNoForDJ = null,
                });
                // Only some postings count toward the totals and the related numbers list: those
                // whose archive number does not start with HT (case-insensitive, with a null
                // archive number counting as not HT) and that NotTicket accepts.
                if (!(o._archives_no?.ToUpper().StartsWith("HT") ?? false) && Model.Const.BillTypeConst.NotTicket(o._business_type))
                {
                    relatedNoList.Add(o._no);
                    // sk adds the credit of every counted posting, YW-JS-SK-CRED ones included,
                    // and is printed as TotalReceipts; null credits count as 0.
                    totalConsumeAmount += o.Debit ?? 0;
                    if (o._business_type == "YW-JS-SK-CRED")
                    {
                        sk += o.Credit ?? 0;
                    }
                    else
                    {
                        sk += o.Credit ?? 0;
                    }
                }
            });
            // With no counted consumption the method returns before a bill number is drawn or
            // anything is printed.
            if (totalConsumeAmount == 0) return;
            // Uses the same filter as accounts1, so every posting in the bill body has its number
            // added here, whether or not it was counted above.
            var otherAccountList = accounts.Where(x => x._business_type != "YW-JS-GZ-GFC").Where(y => y._business_type != "YW-JS-GZ-GFR" && y._business_type != "YW-JS-DJ-YSQ" && y._business_type != "YW-JS-DJ-YHK" && y._business_type != "YW-JS-DJ-XJ" && y._business_type != "YW-JS-GZ-THIRD").ToList();
            otherAccountList.ForEach(o =>
            {
                relatedNoList.Add(o._no);
            });
            DetailBillPrintModel tmp = new DetailBillPrintModel();
            tmp.InvoiceName = "团队明细账单";
            tmp.HotelName = hotelItem._name;
            tmp.PrintTime = DateTime.Now.ToString();
            // A fresh bill number is drawn from the MXZD series each time the bill is printed.
            tmp.InvoiceNo = SerialNoConnect.GetBillNo("MXZD");
            tmp.LogoSourceA4 = Common.CommonFun.GetHotelLogo();
            tmp.SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png";
            tmp.LogoSource76 = Common.CommonFun.GetHotelLogo();
            tmp.QRSource76 = Common.CommonFun.GetHotelQR();
            tmp.TeamName = teamName;
            tmp.PublicPay = publicPayer;
            tmp.RoomNo = roomListStr;
            tmp.OrderProperty = ao.RelaCode;
            tmp.Arrival = tUOrderRela._create_time.Value.ToString("yyyy-MM-dd HH:mm");
            tmp.Departure = tUOrderRela._invoic_time.Value.ToString("yyyy-MM-dd HH:mm");
            // Price holds the calendar-day count between the arrival and departure dates, ignoring
            // time of day, and shows a same-day stay as 1. For example, arrival on the 3rd at
            // 22:00 and departure on the 5th at 08:00 give "2".
            tmp.Price = (tUOrderRela._invoic_time.Value.Date - tUOrderRela._create_time.Value.Date).TotalDays.ToString() == "0" ? "1" : (tUOrderRela._invoic_time.Value.Date - tUOrderRela._create_time.Value.Date).TotalDays.ToString();
            tmp.BillInfoList = billInfoList;
            tmp.BillNo = ao._order_no;
            tmp.OtherTotal = othertotal.ToString();
            tmp.TotalConsumption = totalConsumeAmount.ToString();
            tmp.TotalReceipts = sk.ToString();
            tmp.Cashier = user._name;
            tmp.BookTel = hotelItem._reserve_tel;
            tmp.Address = hotelItem._address;

            // The print template key is TEAMMXZD, and relatedNoList is passed along with the
            // filled model.
            PrintDocument.CommonPrint.Print("TEAMMXZD", relatedNoList, false, tmp);
        }

        /// <summary>
        /// Applies only to orders whose _order_source is "4"; any other order returns without a
        /// remote call.
        /// </summary>
        private void QunarCheckOut(Model.UserService.TUOrderRela uOrderRela, Model.UserService.TUOrder order)
        {
            if(order._order_source != "4")
            {
                return;
            }
            string m = Model.ServiceConnect.HotelConnect.QunarCheckOut(uOrderRela, order);
        }

        /// <summary>
        /// Checks out the whole team identified by the relation code and group mark of
        /// AccountsOrders, then shows the returned message to the user.
        /// </summary>
        private void CheckOutTeam()
        {
            var checkout = new Model.UserService.TUOrderRela();
            checkout._rela_code = AccountsOrders.RelaCode;
            checkout._group_mark = AccountsOrders.GroupMark;
            string m = Model.ServiceConnect.HotelConnect.SaveOut(checkout, null, null, null);
            Common.Event.CustomShowMessage.ShowMessageEventHandler tmp = Common.Event.CustomShowMessage.ShowMessage;
            EventHandlerArgs e = new EventHandlerArgs();
            e.Message = m;
            tmp.Invoke(null, e);
            // Only this exact reply text, which reads as team checkout succeeded, triggers the
            // bill print and the close message to AccountsProcessWindow; Refresh runs in every
            // case.
            if (m.Equals("退团成功"))
            {
                PrintTeamMXZD(AccountsOrders);
                Messenger.Default.Send<NotificationMessage, AccountsProcessView.AccountsProcessWindow>
                (new NotificationMessage("关闭AccountsProcessWindow窗口"));
            }
            Refresh();
        }

        /// <summary>
        /// Chooses the next step from the balance Ye: a positive balance opens the refund dialog, a
        /// negative one opens the collection dialog, and zero checks out directly.
        /// </summary>
        private void HandleTKSK()
        {
            // With GroupMark "1" the decision uses the second entry of AccountsOrdersList instead
            // of AccountsOrders, so that list must hold at least two items.
            if (AccountsOrders.GroupMark == "1")
            {
                if (AccountsOrdersList[1].Ye > 0)
                {
                    AccountsOrder aod = AccountsOrdersList[1];
                    ShowRefundWindow(aod);
                }
                else if (AccountsOrdersList[1].Ye < 0)
                {
                    AccountsOrder aod = AccountsOrdersList[1];
                    ShowCollectionWindow(aod);
                }
                else if (AccountsOrdersList[1].Ye == 0)
                {
                    CheckOut(null, false);
                }
            }
            else
            {
                if (AccountsOrders.Ye > 0)
                {
                    ShowRefundWindow(AccountsOrders);
                }
                else if (AccountsOrders.Ye < 0)
                {
                    ShowCollectionWindow(AccountsOrders);
                }
                else if (AccountsOrders.Ye == 0)
                {
                    CheckOut(null, false);
                }
            }
        }


        /// <summary>
        /// Opens the collection dialog on a copy, so the dialog's edits reach accountsOrder only
        /// through the fields copied back afterwards.
        /// </summary>
        private void ShowCollectionWindow(AccountsOrder accountsOrder)
        {
            AccountsOrder temp = new AccountsOrder();
            DeepCopyHelper.CopyPropertiesValue(accountsOrder, temp);
            // Order type 6, or type 7 with a positive FaceMoney and a negative balance, collects
            // FaceMoney. Any other order collects the negated balance; for example, Ye -150 gives
            // 150.
            if (accountsOrder._order_type == "6" || (accountsOrder._order_type == "7" && accountsOrder.FaceMoney > 0 && accountsOrder.Ye < 0))
            {
                temp.SelectedAccountsBlance = temp.FaceMoney;
                temp.Ye = -temp.FaceMoney;
            }
            else
            {
                temp.SelectedAccountsBlance = -temp.Ye;
            }
            CollectionWindow collectionWindow = new AccountsProcessView.CollectionWindow(temp, AddHAccounts, new ObservableCollection<Accounts>(), "#");
            collectionWindow.ShowDialog();
            // After the dialog closes, the totals are copied back and FaceMoney is reduced by the
            // collected total. For example, FaceMoney 200 and Zsk 80 leave 120.
            accountsOrder.Zxf = temp.Zxf;
            accountsOrder.Zsk = temp.Zsk;
            accountsOrder.FaceMoney = temp.FaceMoney - temp.Zsk;
            // Refresh is skipped when _cancel_auto is "yes", and the dialog result goes to
            // HandleNM except for order types 6 and 7.
            if ("yes".Equals(accountsOrder._cancel_auto) == false) Refresh();
            if ((accountsOrder._order_type == "6" || accountsOrder._order_type == "7") == false) HandleNM(collectionWindow.Result);
        }

        /// <summary>
        /// Refund counterpart of ShowCollectionWindow, except that the dialog edits accountsOrder
        /// directly; HandleNM is skipped only for order type 7.
        /// </summary>
        private void ShowRefundWindow(AccountsOrder accountsOrder)
        {
            RefundWindow refundWindow = new AccountsProcessView.RefundWindow(accountsOrder, AddHAccounts, new ObservableCollection<Accounts>(), "#");
            refundWindow.ShowDialog();
            if ("yes".Equals(accountsOrder._cancel_auto) == false) Refresh();
            if (accountsOrder._order_type != "7") HandleNM(refundWindow.Result);
        }


        /// <summary>
        /// 全选
        /// </summary>
        public DelegateCommand<object> SelectAllCommand
        {
            // Each read of the property builds a new command instance, and its parameter is cast
            // to bool.
            get { return new DelegateCommand<object>(ExecSelectAll, CanExecSelectAll); }
        }
        private void ExecSelectAll(object o)
        {
            bool isSelected = (bool)o;
            SelectAll(isSelected);
        }
        /// <summary>
        /// Clears the selection first and refills it from ThAccountsList only when selecting, so
        /// the selection ends up either empty or holding every row.
        /// </summary>
        private void SelectAll(bool isSelected)
        {
            SelectedAccountsItems.Clear();
            foreach (var item in ThAccountsList)
            {
                item.IsCheck = isSelected;
            }
            if (isSelected)
            {
                IsAllChecked = true;
                foreach (var item in ThAccountsList)
                {
                    SelectedAccountsItems.Add(item);
                }
            }
            else
            {
                IsAllChecked = false;
                SelectedAccountsItems.Clear();
            }
        }
        private bool CanExecSelectAll(object o)
        {
            return true;
        }
        /// <summary>
        /// 选中
        /// </summary>
        public DelegateCommand<object> SelectItemCommand
        {
            get { return new DelegateCommand<object>(ExecSelectItem, CanExecSelectItem); }
        }
        /// <summary>
        /// The row is added or removed according to its IsCheck value at the time the command runs.
        /// A parameter that is not an Accounts becomes null and fails on IsCheck.
        /// </summary>
        private void ExecSelectItem(object o)
        {
            Accounts account = o as Accounts;
            if (account.IsCheck)
            {
                SelectedAccountsItems.Add(account);
            }
            else
            {
                SelectedAccountsItems.Remove(account);
            }
        }
        private bool CanExecSelectItem(object o)
        {
            return true;
        }

        /// <summary>
        /// Returns false when no relation record matches the relation code and order number, or
        /// when its _invoic_state is "3"; otherwise returns true.
        /// </summary>
        public bool GetOrderCanRichOrGua()
        {
            Model.UserService.TUOrderRela info = UserConnect.SearchUOrderRela(new Model.UserService.TUOrderRela()
            {
                _rela_code = AccountsOrders.RelaCode,
                _order_no = AccountsOrders._order_no
            }).FirstOrDefault();
            if (info == null) return false;
            if (info._invoic_state == "3") return false;
            return true;
        }
        /// <summary>
        /// Acts only when AccountsOrders is the "全部订单" entry; otherwise ord is returned unchanged.
        /// </summary>
        private Model.UserService.TUOrder GetAllOrders(AccountsOrder ao, Model.UserService.TUOrder ord)
        {
            if (AccountsOrders._name == "全部订单")
            {

                var tuorderrela = Model.ServiceConnect.UserConnect.SearchUOrderRela(new Model.UserService.TUOrderRela()
                {
                    _rela_code = reCode
                });
                // Takes the order of the first relation record under reCode that has one; if none
                // is found, ord keeps the value passed in.
                if (tuorderrela.Count > 0)
                {
                    foreach (Model.UserService.TUOrderRela rela in tuorderrela)
                    {
                        Model.UserService.TUOrder tuo = new Model.UserService.TUOrder();
                            var orders = Model.ServiceConnect.UserConnect.SearchUOrder(new Model.UserService.TUOrder()
                        {
                            _order_no = rela._order_no
                        });
                        if (orders.Count > 0)
                        {
                            tuo = orders.First();
                            ord = tuo;
                            break;
                        }
                    }
                }
                // For a type 7 order, the figures in ao are rebuilt from that order.
                if (ord != null && ord._order_type == "7")
                {
                    ao._order_type = ord._order_type;
                    ao._order_no = ord._order_no;
                    // A null _days counts as one night.
                    ao.DayNight = (int)(ord._days == null ? 1 : ord._days);
                    ao.Guarantee = ord._credit_limit;
                    ao.OrderAllRoomPrice = ord._room_credit_limit;
                    ao.GiftPrice = ord._gift_flash_limit;
                    // CreditLimit_Mine is room price plus guarantee, for example 300 + 100 = 400.
                    // FaceMoney is then Zxf minus that limit minus Zsk, floored at 0, so Zxf 500
                    // with Zsk 20 gives 80, while Zxf 350 gives 0.
                    ao.CreditLimit_Mine = (float)Math.Round((double)((ao.OrderAllRoomPrice + ao.Guarantee) ?? 0), 2);
                    if (ao.ExRoomPrice <= 0)
                    {
                        ao.ExRoomPrice = 0;
                    }
                    ao.FaceMoney = (float)Math.Round((double)((ao.Zxf - ao.CreditLimit_Mine) ?? 0), 2) - ao.Zsk;
                    if (ao.FaceMoney <= 0)
                    {
                        ao.FaceMoney = 0;
                    }
                }
            }
            return ord;
        }

        /// <summary>
        /// Runs the flash checkout in one of three cases. A positive FaceMoney is collected through
        /// the collection dialog. Otherwise a positive Ff triggers the remote flash checkout, a
        /// posting of the amount and checkout. Otherwise the user is told a single order cannot
        /// check out with zero room fee, or the crip window is closed when there are several
        /// orders.
        /// </summary>
        private void SetFlashCheckin(ObservableCollection<Model.UserService.TUOrder> OrderList)
        {
            if (AccountsOrders.FaceMoney > 0)
            {
                THAccounts account = new THAccounts();
                if (!string.IsNullOrWhiteSpace(AccountsOrders._order_no))
                {
                    account._no = AccountsOrders._order_no;
                }
                // When a relation code is present, the search is by relation code alone and clears
                // any order number set above.
                if (!string.IsNullOrWhiteSpace(AccountsOrders.RelaCode))
                {
                    account._rela_code = AccountsOrders.RelaCode;
                    account._no = null;
                }
                // The balance is reloaded so the collection dialog starts from current figures.
                var dbCode = HotelConnect.SearchHAccountsAndBalance(account, "#");
                SetAccountOrderComputeData(dbCode, AccountsOrders);
                ShowCollectionWindow(AccountsOrders);
            }
            else if (AccountsOrders.Ff > 0)
            {
                // Amounts are handled as long values; the casts drop any fraction of the room
                // price and guarantee.
                long price = (long)AccountsOrders.OrderAllRoomPrice;
                long depositPrice = (long)AccountsOrders.Guarantee;
                long depositAmount = price + depositPrice;
                
                long saleFlashCheckOutAmt;
               
                    // The charged amount is net consumption capped at room price plus guarantee,
                    // held in cents. For example, price 300, guarantee 100, Zxf 450 and Zsk 0 give
                    // 40000, while a net 250.5 gives 25050.
                    if (!(AccountsOrders.Zxf - AccountsOrders.Zsk <= depositAmount))
                    {
                        saleFlashCheckOutAmt = depositAmount * 100;
                    }
                    else
                    {
                        saleFlashCheckOutAmt = (long)(((AccountsOrders.Zxf - AccountsOrders.Zsk) * 100));
                    }

                // The remote call runs only when OrderList has entries, and each order is copied
                // into a new TUOrder holding just the listed fields.
                if (OrderList.Count > 0)
                {
                    List<Model.UserService.TUOrder> list = new List<Model.UserService.TUOrder>();
                    foreach (Model.UserService.TUOrder o in OrderList)
                    {
                        Model.UserService.TUOrder orderinfo = new Model.UserService.TUOrder()
                        {
                            _order_no = o._order_no,
                            _room_no = o._room_no,
                            _order_source = o._order_source,
                            _order_type = o._order_type,
                            _third_order_no = o._third_order_no,
                            _check_in_time = o._check_in_time,
                            _due_check_out_time = o._due_check_out_time,
                            _name = o._name,
                        };
                        list.Add(orderinfo);
                    }
                    // The cent value is divided by 100 before being sent, so the remote call
                    // receives currency units.
                    var m = HotelConnect.ZhongHuiOrderFlashCheckOut(list.ToArray(), (float)(saleFlashCheckOutAmt / 100.0));
                    var flashStatus = "闪住结账成功";
                    // Both success and failure are written to the check-in log with type Y5-0;
                    // only the status text and the detail wording differ.
                    if (m != Constants.SUCCESS)
                    {
                        flashStatus = "闪住结账失败";
                        //记录退房日志
                        TUCheckInLog tmp0 = new TUCheckInLog();
                        tmp0._hotel_code = AccountsOrders._hotelcode;
                        tmp0._ip = Common.User.GetUser()._ip;
                        tmp0._name = Common.User.GetUser()._name;
                        tmp0._room_no = AccountsOrders._room_no;
                        tmp0._order_no = AccountsOrders._order_no;
                        tmp0._price = Convert.ToSingle(saleFlashCheckOutAmt / 100.0);
                        tmp0._business_type = "Y5-0";
                        tmp0._business_detail = "退房日志(闪住住订单结账失败/结账时间：" + DateTime.Now + "/房间号:" + tmp0._room_no + "/金额：" + tmp0._price + ")";
                        tmp0._bigbusiness_type = "Y5";
                        tmp0._create_time = DateTime.Now;
                        UserConnect.SaveUCheckInLog(tmp0);
                    }
                    else // 退房扣费 成功
                    {
                        flashStatus = "闪住结账成功";
                        //记录退房日志
                        TUCheckInLog tmp0 = new TUCheckInLog();
                        tmp0._hotel_code = AccountsOrders._hotelcode;
                        tmp0._ip = Common.User.GetUser()._ip;
                        tmp0._name = Common.User.GetUser()._name;
                        tmp0._room_no = AccountsOrders._room_no;
                        tmp0._order_no = AccountsOrders._order_no;
                        tmp0._price = Convert.ToSingle(saleFlashCheckOutAmt / 100.0);
                        tmp0._business_type = "Y5-0";
                        tmp0._business_detail = "退房日志(闪住住订单结账成功/结账时间：" + DateTime.Now + "/房间号:" + tmp0._room_no + "/金额：" + tmp0._price + ")";
                        tmp0._bigbusiness_type = "Y5";
                        tmp0._create_time = DateTime.Now;
                        UserConnect.SaveUCheckInLog(tmp0);
                    }
                    // The flash amount is posted as a collection of type YW-JS-SK-CripIn whether
                    // or not the remote checkout succeeded, with flashStatus as the remark. The
                    // posting number falls back to the relation code when there is no order
                    // number.
                    THAccounts accinfo = new THAccounts()
                    {
                        _no = AccountsOrders._order_no == null ? AccountsOrders.RelaCode : AccountsOrders._order_no,
                        _room_code = AccountsOrders._room_code,
                        _room_no = AccountsOrders._room_no,
                        _business_type = "YW-JS-SK-CripIn",
                        _business_detail = "携程闪住结账已付金额:房费" + price + "押金金额:" + depositPrice / 100,
                        _money = Convert.ToSingle(saleFlashCheckOutAmt / 100.0),
                        _custom_acc_no = AccountsOrders._member_acc_no,
                        _num = 1,
                        _class_no = AccountsOrders._in_class_no,
                        _archives_no = AccountsOrders._archives_no,
                        _creater = Common.User.GetUser()._user_id,
                        _remark = flashStatus,
                        _payment_method = "ZFFS-CripIn",
                    };
                    
                    var result = HotelConnect.CollectionHAccounts(accinfo, new Model.UserService.TUMember()
                    {
                        _acc_no = AccountsOrders._member_acc_no,
                    });
                    // The balance is reloaded and the order checked out only after the posting
                    // succeeds; this search keeps both the order number and the relation code when
                    // present.
                    if (result.Equals(Constants.SUCCESS))
                    {
                        var account = new THAccounts();
                        if (!string.IsNullOrWhiteSpace(AccountsOrders._order_no))
                        {
                            account._no = AccountsOrders._order_no;
                        }
                        if (!string.IsNullOrWhiteSpace(AccountsOrders.RelaCode))
                        {
                            account._rela_code = AccountsOrders.RelaCode;
                        }
                        var dbCode = HotelConnect.SearchHAccountsAndBalance(account, "#");
                        // Refresh runs before SetAccountOrderComputeData applies the balance read
                        // just above, and CheckOut follows both.
                        Refresh();
                        SetAccountOrderComputeData(dbCode, AccountsOrders);
                        CheckOut(null, false);
                    }
                }
            }
            else
            {
                // Reached when neither FaceMoney nor Ff is positive.
                if (OrderList.Count() == 1)
                {
                    Common.Event.CustomShowMessage.ShowMessageEventHandler tmpm = Common.Event.CustomShowMessage.ShowMessage;
                    EventHandlerArgs e = new EventHandlerArgs();
                    e.Message = "闪住订单不能零房费退房。";
                    tmpm.Invoke(null, e);
                }
                else
                {
                    Messenger.Default.Send<NotificationMessage, AccountsProcessView.CripAccountsProcessWindow>
                (new NotificationMessage("关闭CripAccountsProcessWindow窗口"));
                }
            }
        }
    }
}
