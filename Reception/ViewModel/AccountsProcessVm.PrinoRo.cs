/*
 * Posts a checkout for the orders held by AccountsProcessVm and then prints its bill. HandleAccept
 * runs only when Check() passes. It totals charges (xf) and receipts (sk) over each order in
 * _AccOrders and over their related customer orders. It then posts the settlement through
 * IFolioManageService.prcFolioJS and uses the returned order number to drive the e-invoice dialog,
 * the tax print, the bill's label dictionary and the bill print. Afterwards it sends tokens that
 * reset buttons, clear the related orders and zero the receivable, and it logs the action; an
 * empty bank list or an empty order number stops it before any of this.
 */
using Common.Messages;
using Common.MessageToken;
using Common.ViewModelBase;
using GalaSoft.MvvmLight.Command;
using log4net;
using Microsoft.Practices.Unity;
using Model.HotelModels;
using Model.HotelService;
using Model.UserModels;
using PrintDocument;
using PrintDocument.PrintModel;
using PrinoRo.Res.Resources;
using Reception.Common;
using Reception.Model;
using Reception.Model.HotelService;
using Reception.Model.Service;
using Reception.Model.UserService;
using Reception.Service;
using Reception.View.Reception;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Reception.ViewModel
{
    /// <summary>
    ///     功能描述：结账处理
    /// </summary>
    public partial class AccountsProcessVm : BaseViewModel
    {
        #region 受理

        /// <summary>
        ///     提交受理
        /// </summary>
        public void HandleAccept()
        {
            // Nothing below runs unless Check() returns true. After that the method runs through
            // to printing unless the bank list is empty or the posting returns no order number.
            if (Check())
            {
                // An ApplyType of "2" gives handle type C and any other value, null included,
                // gives N. The flag is passed as the last argument of prcFolioJS.
                if (ApplyType == "2")
                {
                    BusinessHandleType = "C";
                }
                else
                {
                    BusinessHandleType = "N";
                }
                // The folio service is resolved from the Unity container on every call and kept in
                // _AccountService for the posting below.
                _AccountService = unityService.Container.Resolve<IFolioManageService>();
                List<AccountsProcessModel> aps = new List<AccountsProcessModel>();
                // xf sums charge entries (types containing YW-SR) and sk sums receipts. Both are
                // float and reach the bill only as two-decimal strings.
                float xf = 0, sk = 0;
                string branchName = string.Empty;

                // Set when any order has group mark "2" and either its number equals its RelaCode
                // or its name equals its GroupName. It picks the group bill template and adds the
                // member-line loop further down.
                bool IsTuanGroup = false;

                List<PrintModel.BillInfo> billInfoList = new List<PrintModel.BillInfo>();
                List<string> relatedNoList = new List<string>();

                // This pass reads the _AccOrders field, while the group pass and the posting below
                // read the AccOrders property.
                foreach (AccountsOrder ao in _AccOrders)
                {
                    if (ao.GroupMark == "2" && (ao._no == ao.RelaCode || ao._name == ao.GroupName))
                    {
                        IsTuanGroup = true;
                    }

                    // The four tests below are separate ifs rather than else-ifs. An entry that
                    // meets more than one is added to the totals and to the bill lines once for
                    // each test it meets. ToList takes a copy of CurrentList before iterating.
                    ao.CurrentList.ToList().ForEach(a =>
                    {
                        // Group mark "2": entries booked on this order's own number whose customer
                        // account is not the group's RelaCode.
                        if (ao.GroupMark == "2" && a._no == ao._order_no && !a._custom_acc_no.Equals(ao.RelaCode))
                        {
                            if (a._business_type.Contains("YW-SR"))
                            {
                                xf += a._money.Value;
                            }
                            // Receipts take every YW-JS type except the four listed. A refund type
                            // (YW-JS-TK) also contains YW-JS, so it is first added and then
                            // subtracted twice. A refund of 50 gives +50 then -100, a net of -50
                            // on sk.
                            if (a._business_type.Contains("YW-JS") && !"YW-JS-YJ-HYDB".Equals(a._business_type) && !"YW-JS-YJ-YSQ".Equals(a._business_type) && !"YW-JS-GZ-THIRD".Equals(a._business_type) && !"YW-JS-GZ-GRC".Equals(a._business_type))
                            {
                                sk += a._money.Value;
                            }
                            if (a._business_type.Contains("YW-JS-TK"))
                            {
                                sk -= (a._money.Value * 2);
                            }

                            // Each counted entry also becomes a bill line, with every field
                            // converted to a string, and its id goes into relatedNoList.
                            PrintModel.BillInfo b = new PrintModel.BillInfo()
                            {
                                BusinessDetails = a._business_detail,
                                BusinessItem = a.BusinessName,
                                Count = a._num.ToString(),
                                Money = a._money.ToString(),
                                Operator = a._creater,
                                RoomNo = a._room_no,
                                Time = a._consume_time.Value.ToString()
                            };
                            billInfoList.Add(b);

                            relatedNoList.Add(a._id.ToString());
                        }

                        // For orders with no group mark (null or empty), only entries whose number
                        // equals the order's own number are counted.
                        if (string.IsNullOrEmpty(ao.GroupMark) && a._no == ao._order_no)
                        {
                            if (a._business_type.Contains("YW-SR"))
                            {
                                xf += a._money.Value;
                            }
                            if (a._business_type.Contains("YW-JS") && !"YW-JS-YJ-HYDB".Equals(a._business_type) && !"YW-JS-YJ-YSQ".Equals(a._business_type) && !"YW-JS-GZ-THIRD".Equals(a._business_type) && !"YW-JS-GZ-GRC".Equals(a._business_type))
                            {
                                sk += a._money.Value;
                            }
                            if (a._business_type.Contains("YW-JS-TK"))
                            {
                                sk -= (a._money.Value * 2);
                            }

                            PrintModel.BillInfo b = new PrintModel.BillInfo()
                            {
                                BusinessDetails = a._business_detail,
                                BusinessItem = a.BusinessName,
                                Count = a._num.ToString(),
                                Money = a._money.ToString(),
                                Operator = a._creater,
                                RoomNo = a._room_no,
                                Time = a._consume_time.Value.ToString()
                            };
                            billInfoList.Add(b);

                            relatedNoList.Add(a._id.ToString());
                        }

                        // Group order whose name equals GroupName: entries whose customer account
                        // number equals this order's number, with the same total rules as above.
                        if (ao.GroupMark == "2" && ao._name == ao.GroupName && a._custom_acc_no == ao._order_no)
                        {
                            if (a._business_type.Contains("YW-SR"))
                            {
                                xf += a._money.Value;
                            }

                            if (a._business_type.Contains("YW-JS") && !"YW-JS-YJ-HYDB".Equals(a._business_type) && !"YW-JS-YJ-YSQ".Equals(a._business_type) && !"YW-JS-GZ-THIRD".Equals(a._business_type) && !"YW-JS-GZ-GRC".Equals(a._business_type))
                            {
                                sk += a._money.Value;
                            }

                            if (a._business_type.Contains("YW-JS-TK"))
                            {
                                sk -= (a._money.Value * 2);
                            }

                            PrintModel.BillInfo b = new PrintModel.BillInfo()
                            {
                                BusinessDetails = a._business_detail,
                                BusinessItem = a.BusinessName,
                                Count = a._num.ToString(),
                                Money = a._money.ToString(),
                                Operator = a._creater,
                                RoomNo = a._room_no,
                                Time = a._consume_time.Value.ToString()
                            };
                            billInfoList.Add(b);

                            relatedNoList.Add(a._id.ToString());
                        }

                        // Group mark "1" counts every entry on the order, with no filter on number
                        // or account.
                        if (ao.GroupMark == "1")
                        {
                            if (a._business_type.Contains("YW-SR"))
                            {
                                xf += a._money.Value;
                            }
                            if (a._business_type.Contains("YW-JS") && !"YW-JS-YJ-HYDB".Equals(a._business_type) && !"YW-JS-YJ-YSQ".Equals(a._business_type) && !"YW-JS-GZ-THIRD".Equals(a._business_type) && !"YW-JS-GZ-GRC".Equals(a._business_type))
                            {
                                sk += a._money.Value;
                            }
                            if (a._business_type.Contains("YW-JS-TK"))
                            {
                                sk -= (a._money.Value * 2);
                            }

                            PrintModel.BillInfo b = new PrintModel.BillInfo()
                            {
                                BusinessDetails = a._business_detail,
                                BusinessItem = a.BusinessName,
                                Count = a._num.ToString(),
                                Money = a._money.ToString(),
                                Operator = a._creater,
                                RoomNo = a._room_no,
                                Time = a._consume_time.Value.ToString()
                            };
                            billInfoList.Add(b);

                            relatedNoList.Add(a._id.ToString());
                        }
                    });

                    // Each related customer order returned for this order's number adds all of its
                    // entries, unfiltered, with the same charge, receipt and refund rules.
                    foreach (AccountsOrder aoc in XYUserCenterService.GetRelaCustomerOrder(ao._no))
                    {
                        foreach (Accounts a in aoc.CurrentList.ToList())
                        {
                            if (a._business_type.Contains("YW-SR"))
                            {
                                xf += a._money.Value;
                            }
                            if (a._business_type.Contains("YW-JS") && !"YW-JS-YJ-HYDB".Equals(a._business_type) && !"YW-JS-YJ-YSQ".Equals(a._business_type) && !"YW-JS-GZ-THIRD".Equals(a._business_type) && !"YW-JS-GZ-GRC".Equals(a._business_type))
                            {
                                sk += a._money.Value;
                            }
                            if (a._business_type.Contains("YW-JS-TK"))
                            {
                                sk -= (a._money.Value * 2);
                            }

                            PrintModel.BillInfo b = new PrintModel.BillInfo()
                            {
                                BusinessDetails = a._business_detail,
                                BusinessItem = a.BusinessName,
                                Count = a._num.ToString(),
                                Money = a._money.ToString(),
                                Operator = a._creater,
                                RoomNo = a._room_no,
                                Time = a._consume_time.Value.ToString()
                            };
                            billInfoList.Add(b);

                            relatedNoList.Add(a._id.ToString());
                        }
                    }
                }

                // For group checkouts, the other orders add their lines to the bill list. This
                // pass leaves xf and sk unchanged.
                if (IsTuanGroup)
                {
                    foreach (AccountsOrder ao in AccOrders)
                    {
                        // Orders that passed the group-order tests above are skipped here, so
                        // their entries are not listed a second time.
                        if (ao.GroupMark == "2" && ao._no == ao.RelaCode)
                        {
                            continue;
                        }
                        else if (ao.GroupMark == "2" && ao._name == ao.GroupName && ao._order_no == ao.RelaCode)
                        {
                            continue;
                        }
                        foreach (Accounts a in ao.CurrentList.ToList())
                        {
                            // Items named 团队支付 are left off the member lines.
                            if (a.BusinessName == "团队支付")
                            {
                                continue;
                            }
                            PrintModel.BillInfo b = new PrintModel.BillInfo()
                            {
                                BusinessDetails = a._business_detail,
                                BusinessItem = a.BusinessName,
                                Count = a._num.ToString(),
                                Money = a._money.ToString(),
                                Operator = a._creater,
                                RoomNo = a._room_no,
                                Time = a._consume_time.Value.ToString()
                            };
                            billInfoList.Add(b);

                            relatedNoList.Add(a._id.ToString());
                        }
                    }
                }
                
                // System time is read once here and printed later as the bill's date and time.
                DateTime t = XYSysService.GetCurrentSystemTime();
                string OrderNo = string.Empty;
                //生成单据号
                if (SelectedAccountList.Count == 0)
                {
                    // This return comes after the totals are built but before prcFolioJS is
                    // called, so nothing has been posted when it leaves.
                    MessageBoxX.Show("请选择正确银行！", StringResources.MsgDescription);
                    return;
                }
                //选择挂账的时候需要设置挂账类型为扣房费
                else if (this.BankAccountId.ToString() == "12c1487e-0f8c-4528-9019-5311b0f8fab1")
                {

                    // The bank account ID is compared by its string form against a fixed GUID, and
                    // only that account sends charging method K.
                    this.ChargingMethod = "K";
                }
                else
                {
                    // Every other selected account sends charging method B.
                    this.ChargingMethod = "B";
                }
                // The first order in AccOrders supplies the order number for the posting, together
                // with the adjustment text, bank ID, SumMoney and cashier ID. A null or empty
                // result is treated as a failed posting.
                OrderNo = _AccountService.prcFolioJS(AccOrders.FirstOrDefault()._no, ApplyType, ChargingMethod, CurrentAdjust.Text, BankAccountId.ToString(), SumMoney.ToString(), AppUserModel.account_id.ToString(), BusinessHandleType);
                if (string.IsNullOrEmpty(OrderNo))
                {
                    // Every argument of the failed prcFolioJS call is written to the log before
                    // the user sees the failure message.
                    log.Error("订单号:" + AccOrders.FirstOrDefault()._no + "," + "结账方式:" + ApplyType + "," + "二次结算标志" + ChargingMethod + "," + "房费折扣" +
                        CurrentAdjust.Text + ", 结账币种 " + BankAccountId.ToString() + ", 结账金额" + SumMoney.ToString() + ", 收银员" + AppUserModel.account_id.ToString() + "结账操作标志" +
                         BusinessHandleType);
                    MessageBoxX.Show("账务处理操作失败！");

                    return;
                }

                

                // With InvoiceFlag set, the e-invoice dialog is filled with the new order number,
                // the total, hotel, cashier, currency, meal type and guest names.
                if (InvoiceFlag)
                {
                    //增加发票
                    WriteEInvoiceVm m = new WriteEInvoiceVm(OrderNo, "1");
                    m.TotalMoney = SumMoney.ToString();
                    m.HotelCode = GlobalObj.g_CurrentSite.HotelCode;
                    m.SashierCode = AppUserModel.account_id;
                    // TaxFee and SumMoney must parse as numbers, otherwise double.Parse throws.
                    // With TaxFee 6 and a total of 100 the rate is 0.06. A zero tax sends rate "0"
                    // and leaves TaxGoods unset.
                    if (double.Parse(TaxFee) == 0)
                    {
                        m.TaxRate = "0";
                    }
                    else
                    {
                        m.TaxRate = (double.Parse(TaxFee) / double.Parse(m.TotalMoney)).ToString();
                        m.TaxGoods = m.TotalMoney;
                    }
                    m.Currency = NationalBankCodeAndName;
                    m.MealType = BusinessCode;
                    m.Order_no = OrderNo;
                    m._GuestNames = CurrentCustomerNames;
                    m.ShowDialog();

                }

                Dictionary<string, string> dic = new Dictionary<string, string>();


                // Folios of the just-posted order are read back. Only YW-SR rows take part in
                // building the tax lines.
                List<Folio> folios = XYUserCenterService.GetFolio(OrderNo, AppUserModel.Account);
                Folio folioLocal = null;
                List<BillInfo> taxPrints = new List<BillInfo>();
                foreach (Folio f in folios)
                {
                    if ("YW-SR".Equals(f.business_type))
                    {
                        // Every 会员预存 charge row becomes its own tax line.
                        if ("会员预存".Equals(f.item_name))
                        {
                            taxPrints.Add(new BillInfo()
                            {
                                BusinessItem = f.item_name,
                                Money = f.amount.Value.ToString(),
                                RoomNo = f.room_no
                            });
                        }
                        else
                        {
                            // Of the other charge rows, only the first one met is kept, and it
                            // becomes at most one extra tax line below.
                            if(folioLocal == null)
                            {
                                folioLocal = f;
                            }
                        }
                    }
                }

                // The kept charge row is added only when an invoice was requested and such a row
                // exists.
                if (InvoiceFlag && folioLocal != null)
                {
                    taxPrints.Add(new BillInfo()
                    {
                        BusinessItem = folioLocal.item_name,
                        Money = folioLocal.amount.Value.ToString(),
                        RoomNo = folioLocal.room_no
                    });

                }

                if (InvoiceFlag)
                {
                    // Tax lines are printed only when PrintInvoice is "1" or "3" and InvoiceFlag
                    // is set.
                    if (PrintInvoice == "3" || PrintInvoice == "1")
                    {
                        string result = string.Empty;
                        string customerName = CurrentCustomerNames;
                        // The last character is dropped whenever a comma appears after index 0.
                        // For example "A,B," becomes "A,B".
                        if (customerName.LastIndexOf(",") > 0)
                        {
                            customerName = customerName.Substring(0, customerName.Length - 1);
                        }
                        // PrintTax receives the hotel name, the tax lines, the trimmed guest
                        // names, the cashier code and the copy count as text.
                        PrintTax(GlobalObj.g_CurrentSite.HotelName, taxPrints, customerName, LoginCashierCode, PrintTimes.ToString(), false, out result);
                    }
                    
                }


                // Each payment summary row is mapped by account code to one dictionary key for the
                // bill.
                foreach (FolioPayObject o in CreateFolioPaySummaryByOrder_no())
                {
                    string a = o.AccountCode;

                    // Dictionary.Add throws if a listed code appears twice in the summary, so each
                    // listed code must come at most once.
                    switch (a)
                    {
                        case "1001":
                            dic.Add("CashSumary", o.Money.ToString());
                            break;

                        case "1006":
                            dic.Add("FloatSumary", o.Money.ToString());
                            break;

                        case "1007":
                            dic.Add("WalletSumary", o.Money.ToString());
                            break;

                        case "1008":
                            dic.Add("ComplimentarySumary", o.Money.ToString());
                            break;

                        case "1009":
                            dic.Add("SignSumary", o.Money.ToString());
                            break;

                        case "1010":
                            dic.Add("DirectSumary", o.Money.ToString());
                            break;

                        case "1013":
                            dic.Add("DebitSumary", o.Money.ToString());
                            break;

                        case "1014":
                            dic.Add("MeituanSumary", o.Money.ToString());
                            break;

                        case "1015":
                            dic.Add("PhoneSumary", o.Money.ToString());
                            break;

                        case "1016":
                            dic.Add("VIPSumary", o.Money.ToString());
                            break;

                        case "1017":
                            dic.Add("CreadticardSumary", o.Money.ToString());
                            break;

                        case "1100":
                            dic.Add("AlipaySumary", o.Money.ToString());
                            break;

                        case "1101":
                            dic.Add("WechatSumary", o.Money.ToString());
                            break;

                        case "1102":
                            dic.Add("HotePaySSumary", o.Money.ToString());
                            break;

                        case "1103":
                            dic.Add("WuSumary", o.Money.ToString());
                            break;

                        default:
                            // Unlisted codes are summed into OtherSumLab. Two unlisted rows of 30
                            // and 20 leave OtherSumLab at "50".
                            string otherSum;
                            if (dic.TryGetValue("OtherSumLab", out otherSum))
                            {
                                dic["OtherSumLab"] = (double.Parse(otherSum) + double.Parse(o.Money.ToString())).ToString();
                            }
                            else
                            {
                                dic.Add("OtherSumLab", o.Money.ToString());
                            }
                            break;
                    }
                }
                // ApplyType is overwritten here from HotelCenterSys.CheckOutType, after
                // BusinessHandleType was already derived from its earlier value. A value other
                // than "0", "1" or "2" adds no CheckoutStyle key.
                ApplyType = HotelCenterSys.CheckOutType;
                switch (ApplyType)
                {
                    case "0":
                        dic.Add("CheckoutStyle", StringResources.Early);
                        break;

                    case "1":
                        dic.Add("CheckoutStyle", StringResources.Normal);
                        break;

                    case "2":
                        dic.Add("CheckoutStyle", StringResources.Late);
                        break;
                }
                // The remaining labels use fixed keys that differ from the payment keys above, so
                // these Add calls cannot collide with them.
                dic.Add("OrderSummary", StringResources.XYPC);
                dic.Add("HotelName", GlobalObj.g_CurrentSite.HotelName);
                dic.Add("OrderNo", StringResources.DD + OrderNo);
                dic.Add("RoomNo", CurrentRooms);
                dic.Add("CustomerName", CurrentCustomerNames);
                dic.Add("PrintDate", t.ToString("yyyy-MM-dd"));
                dic.Add("PrintTime", t.ToString("HH:mm:ss"));
                dic.Add("PrintBy", XYSysService.GetLoginCashierName(LoginCashierCode));
                // XF shows the charge total, while SK and Total both show sk. Each is formatted
                // with N2 after a prefix taken from StringResources.
                dic.Add("XF", StringResources.FY + xf.ToString("N2"));
                dic.Add("SK", StringResources.SK + sk.ToString("N2"));
                dic.Add("Copy", PrintTimes + StringResources.Jian);
                dic.Add("Total", StringResources.HJ + sk.ToString("N2"));
                dic.Add("CheckinTime", CheckindoorTime);
                dic.Add("CheckoutTime", CheckOutDoorTime);
                // Group checkouts print with BillForB.frx and all others with Bill.frx. In both
                // cases the folios are fetched again, and the item selected in
                // printStatementCollection is passed as text.
                if (IsTuanGroup)
                {
                    PrintBill(printStatementCollection.SelectedItem.ToString(), "BillForB.frx", XYUserCenterService.GetFolio(OrderNo, AppUserModel.Account), dic);
                }
                else
                {
                    PrintBill(printStatementCollection.SelectedItem.ToString(), "Bill.frx", XYUserCenterService.GetFolio(OrderNo, AppUserModel.Account), dic);
                }

                // BtnAcceptEnable is sent true here and false again below, so its last value after
                // a checkout is false.
                Set<bool>(new Token()
                {
                    TokenStr = TokenName.BtnAcceptEnable,
                    EntityList = new List<bool>() { true }
                });
                Set<bool>(new Token()
                {
                    TokenStr = TokenName.BtnCancleAcceptEnable,
                    EntityList = new List<bool>() { false }
                });
                Set<bool>(new Token()
                {
                    TokenStr = TokenName.ChangeCardEnable,
                    EntityList = new List<bool>() { false }
                });
                Set<bool>(new Token()
                {
                    TokenStr = TokenName.CommitBtnEnable,
                    EntityList = new List<bool>() { false }
                });
                //清空账款数据
                Set<string>(new Token()
                {
                    TokenStr = TokenName.ClearRelatedOrders,
                    EntityList = new List<string>() { "ClearRelatedOrders" }
                });

                // The new order number is sent as a single-item list under ReturnCustomerOrderNos.
                Set<List<string>>(new Token()
                {
                    TokenStr = TokenName.ReturnCustomerOrderNos,
                    EntityList = new List<List<string>>()
                    {
                        new List<string>() { OrderNo }
                    }
                });
                //设置账款确认按钮不能点击
                Set<bool>(new Token()
                {
                    TokenStr = TokenName.BtnAcceptEnable,
                    EntityList = new List<bool>() { false }
                });
                //保存操作记录
                UserActionLog.Log(log, new ActionModel()
                {
                    Action = StringResources.XYZJJZ,
                    SessionID = OrderNo
                });
                //提示保存成功
                MessageBoxX.Show(StringResources.JZCGDDH + OrderNo, StringResources.PromptInfo);

                // ViewFlag is set to 1 only after a successful posting, and the invoice flag token
                // is sent true afterwards.
                ViewFlag = 1;
                Set<bool>(new Token()
                {
                    TokenStr = TokenName.IsNeedInvoice,
                    EntityList = new List<bool>()
                    {
                        true
                    }
                });
                // The receivable total shown is reset to "0.00" as the last step of a successful
                // checkout.
                Set<string>(new Token()
                {
                    TokenStr = TokenName.TotalReceivableAccounts,
                    EntityList = new List<string>() {
                        "0.00"
                    }
                });
            }
        }

        #endregion 受理
    }
}
