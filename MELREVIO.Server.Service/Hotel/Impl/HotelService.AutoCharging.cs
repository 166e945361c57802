/*
 * Loads a hotel's account rows for one order or a group of related orders, adds display names to
 * each row, appends system-generated auto-charging rows for linked orders, and totals the amounts
 * by settlement category into a Balance. SearchHAccountsAndBalance limits every query to the
 * current user's hotel by overwriting the caller's HotelCode. It then rewrites No or RelaCode on
 * the passed-in THAccounts according to IsAuto, and that rewritten state decides which orders
 * AutoCharging is called for. AutoCharging builds rows with the same column keys the query
 * returns, so the rows it appends still pass through the male-consumption marking and the totals
 * switch. SelectAllConsumption is a separate hotel-scoped pass-through query.
 */
namespace MELREVIO.Server.Service.Hotel.Impl
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using MELREVIO.Server.Business.User.Impl;
    using MELREVIO.Server.Core;
    using MELREVIO.Server.Core.Common;
    using MELREVIO.Server.Models;
    using MELREVIO.Server.Models.Depot;
    using MELREVIO.Server.Models.Hotel;
    using MELREVIO.Server.Models.User;
    using MELREVIO.Server.Models.Utils;
    using MELREVIO.Server.Service.AutoCharging;
    using MELREVIO.Server.Service.Common;

    public partial class HotelService : BaseService, IBankAccountService, IDeptService, IEmplService, IUserService, IUserHotelService, IPermissionService, IRoleService, IRolePermService, IUserRoleService, IHotelService, IHLinkService, IUpdateLogService, ISysConstantService, IThStandardService, IHAccounts, IHBusinessService, IHBusinessRemarkService, IHSettlementService, IHShiftService, IHModuleConstService, IHCheckinAnalysisByGuestService, IHUnitAccountService, IHXmlUpdownService, IGetServerTime, ISysHzService, IHBillNoMaintenanceService, IHBillRelatedService, IHPrintHistoryService, IHMessageService, IHInvoiceRecordsService, IHEventMainService, IHEventPointExchRoomLogService, IHGuestcontrolService, IHCheckinAnalysisByRoomtypeService, IHCheckinAnalysisbyStandandServive, IHAccountBookService
    {

        /// <summary>
        /// Changes hAccounts in place (HotelCode, and possibly No or RelaCode), so a caller that
        /// reuses the object afterwards sees the rewritten filter.
        /// </summary>
        public Balance<Hashtable> SearchHAccountsAndBalance(THAccounts hAccounts)
        {
            try
            {
                var balance = new Balance<Hashtable>();
                // Whatever hotel code the caller sent is replaced by the logged-in user's, so
                // every later query is limited to that hotel.
                String hotelCode = User.GetUser().HotelCode;
                hAccounts.HotelCode = hotelCode;
                // oldNo remembers an order number that is cleared below, so the auto-charging loop
                // can skip that order.
                String oldNo = null;
                // Keeps the original relation code, because RelaCode may be nulled below and the
                // male-consumption team lookup needs the value as sent.
                String oldRelaCode = hAccounts.RelaCode;

                var uTeamBusiness = SpringContextHolder<UTeamBusiness>.GetObject("UTeamBusiness");
                TUTeam team = uTeamBusiness.SearchUTeam(new TUTeam { RelaCode = hAccounts.RelaCode, Hotelcode = hotelCode }).FirstOrDefault();
                // When the relation code belongs to a team and auto mode is requested, RelaCode is
                // dropped so the query covers just the order in No. Because IsAuto is "yes",
                // neither auto-charging branch below runs afterwards, so no auto rows are appended
                // in this case.
                if (team != null && hAccounts.IsAuto == "yes")
                {
                    oldNo = hAccounts.No;
                    hAccounts.RelaCode = null;
                }
                else if (!string.IsNullOrWhiteSpace(hAccounts.No) && hAccounts.IsAuto == "yes")
                {
                    // Otherwise an auto-mode request that carries an order number is widened to
                    // the whole relation by dropping No.
                    oldNo = hAccounts.No;
                    hAccounts.No = null;
                }
                THAccounts tHAccounts = hAccounts;
                // Returns one Hashtable per account row, keyed by column names such as "creater",
                // "payment_method", "business_type" and "money". The list is modified in place
                // from here on and finally becomes balance.List.
                IList<Hashtable> hashtableList = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.QueryHAccounts(tHAccounts, null);

                // These lookup lists are loaded unfiltered once per call and then scanned linearly
                // for each row.
                List<THUser> tHUsers = BusinessDataAccessFacade.BusinessFacade.HUserBusiness.SearchHUser(new THUser());
                List<TUPayMethod> tUPayMethods = BusinessDataAccessFacade.BusinessFacade.UPayMethodBusiness.SearchUPayMethod(new TUPayMethod());
                List<TWGoods> tWGoodsList = BusinessDataAccessFacade.BusinessFacade.WGoodsBusiness.SearchTwGoods(new TWGoods { });
                // Pay methods are appended as pseudo-goods so one loop can resolve payment_method
                // against both goods codes and pay codes. Goods come first, so a code present in
                // both resolves to the goods title.
                tWGoodsList.AddRange(tUPayMethods.Select(item => new TWGoods { GoodsCode = item.PayCode, GoodsTitle = item.PayName }));
                List<THSettlement> uSettlement = BusinessDataAccessFacade.BusinessFacade.HSettlementBusiness.SearchHSettlement(new THSettlement { });
                // Only the first warehouse of the Temp = 1 search is used, as the default
                // warehouse_code for rows that lack one. A null or empty result leaves the default
                // as "".
                List<TWWarehouse> tWWarehouseList = BusinessDataAccessFacade.BusinessFacade.WWarehouseBusiness.SearchWWarehouse(new TWWarehouse { Temp = 1 }, "");
                // Iterates a snapshot copy because rows may be removed from hashtableList inside
                // the loop, and the removal must not disturb the enumeration.
                foreach (Hashtable table in hashtableList.ToList())
                {
                    string hUserName = null;
                    string hPayName = "";
                    string hBusinessName = "";
                    string hWarehouseCode = "";
                    // A creator with no matching user leaves username null, while pay_name and
                    // business_name fall back to "".
                    foreach (THUser thUser in tHUsers)
                    {
                        if (thUser.UserId.Equals(table["creater"]))
                        {
                            hUserName = thUser.Name;
                            break;
                        }
                    }
                    foreach (TWGoods twGoods in tWGoodsList)
                    {
                        if (twGoods.GoodsCode.Equals(table["payment_method"]))
                        {
                            hPayName = twGoods.GoodsTitle;
                            break;
                        }
                    }
                    foreach (THSettlement uSettle in uSettlement)
                    {
                        if (uSettle.Code.Equals(table["business_type"]))
                        {
                            hBusinessName = uSettle.Name;
                            break;
                        }
                    }
                    if (tWWarehouseList != null && tWWarehouseList.Count > 0)
                    {
                        hWarehouseCode = tWWarehouseList[0].WarehouseCode;
                    }
                    // Hashtable.Add throws ArgumentException when the key already exists, so
                    // queried rows must not already carry these three columns.
                    table.Add("username", hUserName);
                    table.Add("pay_name", hPayName);
                    table.Add("business_name", hBusinessName);

                    // When a Name filter is given, rows whose name differs are dropped from the
                    // result. The removed row still gets its warehouse default below, but it is no
                    // longer in the list.
                    if (!string.IsNullOrEmpty(hAccounts.Name) && !hAccounts.Name.Equals(table["name"].ToString()))
                    {
                        hashtableList.Remove(table);
                    }
                    // Only a null or absent warehouse_code is replaced; a row holding "" keeps it.
                    if (table["warehouse_code"] == null)
                        table["warehouse_code"] = hWarehouseCode;
                }
                //自动冲账处理
                var iac = SpringContextHolder<IAutoChargingService>.GetObject("AutoChargingService");
                //计算结果
                if (hAccounts.No == null && hAccounts.RelaCode != null)
                {
                    //当查询全部消费记录时，需加入自动挂账信息
                    List<TUOrderRela> tuOrderRelaList = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(new TUOrderRela { Hotelcode = hotelCode, RelaCode = hAccounts.RelaCode });
                    // Reached when No is null and RelaCode is set: either the caller queried by
                    // relation, or the second IsAuto branch cleared No. Each order related to the
                    // relation in this hotel gets its auto-charging row appended, except the order
                    // whose number was cleared above.
                    if (tuOrderRelaList != null && tuOrderRelaList.Count > 0)
                    {
                        foreach (TUOrderRela relaOrder in tuOrderRelaList)
                        {
                            string isAuto = "yes";
                            if (relaOrder.OrderNo == oldNo)
                            {
                                continue;
                            }
                            // The group mark is read from the first relation record for this
                            // RelaCode with no hotel filter. Its value is the same on every
                            // iteration.
                            string groupMark = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(new TUOrderRela { RelaCode = hAccounts.RelaCode }).FirstOrDefault().GroupMark;
                            //当查询的是有预挂账时，主账户不需要挂入预挂账(自己挂自己)
                            if ("1".Equals(groupMark) && string.IsNullOrWhiteSpace(hAccounts.No))
                            {
                                // In this branch No is always null, so the check reduces to
                                // groupMark being "1". In that case every appended auto row is
                                // flagged is_auto "no" instead of "yes".
                                isAuto = "no";
                            }
                            // Example: a relation with orders A, B and C, called with No = B and
                            // IsAuto "yes". No was cleared and oldNo = B, so rows for A and C are
                            // appended, each only if the auto-charging service returns an account
                            // for it.
                            AutoCharging(hotelCode, hashtableList, uSettlement, iac, relaOrder.OrderNo, isAuto);
                        }
                    }
                }
                else if (hAccounts.No != null && hAccounts.IsAuto != "yes")
                {
                    // A plain single-order query (IsAuto not "yes") gets that order's own
                    // auto-charging row, always flagged "yes".
                    AutoCharging(hotelCode, hashtableList, uSettlement, iac, hAccounts.No, "yes");
                }
                // Only the list reference is stored. The marking below changes the same row
                // objects, so those changes show through balance.List.
                balance.List = hashtableList;
                //查询项目分类 
                var uProjectRelaBusiness = SpringContextHolder<UProjectRelaBusiness>.GetObject("UProjectRelaBusiness");
                var uTeamBusiness2 = SpringContextHolder<UTeamBusiness>.GetObject("UTeamBusiness");
                // Uses the original relation code, because hAccounts.RelaCode may have been nulled
                // in the team branch.
                TUTeam searchUTeam = uTeamBusiness2.SearchUTeam(new TUTeam { RelaCode = oldRelaCode, Hotelcode = hotelCode }).FirstOrDefault();
                //男性消费处理
                if (searchUTeam != null)
                {
                    // Every income row (business_type starting "YW-SR") gets is_male_pay. It
                    // defaults to "否" and becomes "是" when its type starts with any project code
                    // linked to the team's MaleCode. Other rows get no such key.
                    for (int i = 0; i < hashtableList.Count; i++)
                    {
                        if (hashtableList[i]["business_type"].ToString().StartsWith("YW-SR"))
                        {
                            hashtableList[i]["is_male_pay"] = "否";
                            //查询该团队是否有收费业务
                            var usearchUProjectRela = uProjectRelaBusiness.SearchUProjectRela(new TUProjectRela { ModelCode = searchUTeam.MaleCode });
                            foreach (var item in usearchUProjectRela)
                            {
                                if (hashtableList[i]["business_type"].ToString().StartsWith(item.ProjectCode))
                                {
                                    hashtableList[i]["is_male_pay"] = "是";
                                    break;
                                }
                            }
                        }
                    }
                }
                //总订单金额统计
                balance.TuOrderAcc.Ff = 0.0f;
                // Only these float totals are reset here. Nullable totals such as ZfbPay, WxPay,
                // Unit, Medi, Md, Zp, Djq and Zdy are read with GetValueOrDefault, so a null one
                // starts from zero.
                balance.TuOrderAcc.Sp = 0.0f;
                balance.TuOrderAcc.Cy = 0.0f;
                balance.TuOrderAcc.Hydb = 0.0f;
                balance.TuOrderAcc.Hyk = 0.0f;
                balance.TuOrderAcc.Yhk = 0.0f;
                balance.TuOrderAcc.Ysq = 0.0f;
                balance.TuOrderAcc.ExistDeposit = 0.0f;
                balance.TuOrderAcc.Qtsk = 0.0f;
                balance.TuOrderAcc.Xj = 0.0f;
                balance.TuOrderAcc.Grc = 0.0f;
                balance.TuOrderAcc.Grr = 0.0f;
                balance.TuOrderAcc.Groupc = 0.0f;
                balance.TuOrderAcc.Groupr = 0.0f;
                balance.TuOrderAcc.Third = 0.0f;
                // Rows missing business_type or money are skipped entirely. Receipts, deposits and
                // charges add to their totals, while refund (TK) codes subtract.
                foreach (Hashtable table in hashtableList)
                {
                    if (table["business_type"] != null && table["money"] != null)
                    {
                        // The unboxing cast requires money to be stored as a boxed float; a boxed
                        // double or decimal throws InvalidCastException here.
                        var mony = (float)table["money"];
                        var type = table["business_type"].ToString();
                        switch (type)
                        {
                            case "YW-SR-FF-QRZ":
                            case "YW-SR-FF-BRZ":
                            case "YW-SR-FF-ZD":
                            case "YW-SR-FF-FFZK":
                            case "YW-SR-FF-JCF":
                                // The room-fee total is rounded to two decimals after each
                                // addition, for example a running total of 33.337 becomes 33.34.
                                // The other totals are not rounded.
                                balance.TuOrderAcc.Ff = (float)Math.Round((double)(balance.TuOrderAcc.Ff + mony), 2);
                                break;
                            case "YW-SR-XF-KFB":
                            case "YW-SR-XF-PC":
                            case "YW-SR-XF-HY":
                            case "YW-SR-XF-DH":
                            case "YW-SR-XF-KL":
                            case "YW-SR-XF-QT":
                                balance.TuOrderAcc.Sp = balance.TuOrderAcc.Sp + mony;
                                break;
                            case "YW-SR-XF-CY":
                                balance.TuOrderAcc.Cy = balance.TuOrderAcc.Cy + mony;
                                // Catering is counted twice: once in Cy and again in the overall
                                // Sp total.
                                balance.TuOrderAcc.Sp = balance.TuOrderAcc.Sp + mony;
                                break;
                            case "YW-JS-TK-XJ":
                                // A cash refund lowers Xj but does not touch ExistDeposit. For
                                // example, a 100 cash deposit (YW-JS-YJ-XJ) followed by a 30
                                // refund leaves Xj at 70 and ExistDeposit at 100.
                                balance.TuOrderAcc.Xj = balance.TuOrderAcc.Xj - mony;
                                break;
                            case "YW-JS-TK-YHK":
                                balance.TuOrderAcc.Yhk = balance.TuOrderAcc.Yhk - mony;
                                break;
                            case "YW-JS-YJ-XJ":
                            case "YW-JS-DJ-XJ":
                                balance.TuOrderAcc.Xj = balance.TuOrderAcc.Xj + mony;
                                // YJ and DJ entries add both to their payment-method total and to
                                // ExistDeposit.
                                balance.TuOrderAcc.ExistDeposit = balance.TuOrderAcc.ExistDeposit + mony;
                                break;
                            case "YW-JS-YJ-YHK":
                            case "YW-JS-DJ-YHK":
                                balance.TuOrderAcc.Yhk = balance.TuOrderAcc.Yhk + mony;
                                balance.TuOrderAcc.ExistDeposit = balance.TuOrderAcc.ExistDeposit + mony;
                                break;
                            case "YW-JS-SK-AliPay":
                                // The mobile-payment totals are decimal, so the float amount is
                                // converted with Convert.ToDecimal; the matching refund codes
                                // subtract.
                                balance.TuOrderAcc.ZfbPay = balance.TuOrderAcc.ZfbPay.GetValueOrDefault() + Convert.ToDecimal(mony);
                                break;
                            case "YW-JS-SK-WXinPay":
                                balance.TuOrderAcc.WxPay = balance.TuOrderAcc.WxPay.GetValueOrDefault() + Convert.ToDecimal(mony);
                                break;
                            case "YW-JS-TK-AliPay":
                                balance.TuOrderAcc.ZfbPay = balance.TuOrderAcc.ZfbPay.GetValueOrDefault() - Convert.ToDecimal(mony);
                                break;
                            case "YW-JS-TK-WeChatPay":
                                balance.TuOrderAcc.WxPay = balance.TuOrderAcc.WxPay.GetValueOrDefault() - Convert.ToDecimal(mony);
                                break;
                            case "YW-JS-YJ-YSQ":
                            case "YW-JS-DJ-YSQ":
                                balance.TuOrderAcc.Ysq = balance.TuOrderAcc.Ysq + mony;
                                balance.TuOrderAcc.ExistDeposit = balance.TuOrderAcc.ExistDeposit + mony;
                                break;
                            case "YW-JS-YJ-HYDB":
                                balance.TuOrderAcc.Hydb = balance.TuOrderAcc.Hydb + mony;
                                balance.TuOrderAcc.ExistDeposit = balance.TuOrderAcc.ExistDeposit + mony;
                                break;
                            case "YW-JS-SK-XJ":
                                balance.TuOrderAcc.Xj = balance.TuOrderAcc.Xj + mony;
                                break;
                            case "YW-JS-SK-YHK":
                                balance.TuOrderAcc.Yhk = balance.TuOrderAcc.Yhk + mony;
                                break;
                            case "YW-JS-SK-HYK":
                                balance.TuOrderAcc.Hyk = balance.TuOrderAcc.Hyk + mony;
                                break;
                            case "YW-JS-GZ-DW":
                                balance.TuOrderAcc.Unit = balance.TuOrderAcc.Unit.GetValueOrDefault() + mony;
                                balance.TuOrderAcc.Qtsk = balance.TuOrderAcc.Qtsk + mony;
                                break;
                            case "YW-JS-GZ-ZJ":
                                balance.TuOrderAcc.Medi = balance.TuOrderAcc.Medi.GetValueOrDefault() + mony;
                                balance.TuOrderAcc.Qtsk = balance.TuOrderAcc.Qtsk + mony;
                                break;
                            case "YW-JS-GZ-GRR":
                                balance.TuOrderAcc.Grr = balance.TuOrderAcc.Grr + mony;
                                balance.TuOrderAcc.Qtsk = balance.TuOrderAcc.Qtsk + mony;
                                break;
                            case "YW-JS-GZ-GRC":
                                balance.TuOrderAcc.Grc = balance.TuOrderAcc.Grc + mony;
                                // Unlike DW, ZJ, GRR and GFR, the GRC, THIRD and GFC codes are not
                                // added to Qtsk.
                                break;
                            case "YW-JS-GZ-THIRD":
                                balance.TuOrderAcc.Third = balance.TuOrderAcc.Third + mony;
                                break;
                            case "YW-JS-GZ-GFC":
                                balance.TuOrderAcc.Groupc = balance.TuOrderAcc.Groupc + mony;
                                break;
                            case "YW-JS-GZ-GFR":
                                balance.TuOrderAcc.Groupr = balance.TuOrderAcc.Groupr + mony;
                                balance.TuOrderAcc.Qtsk = balance.TuOrderAcc.Qtsk + mony;
                                break;
                            case "YW-JS-MD":
                                balance.TuOrderAcc.Md = balance.TuOrderAcc.Md.GetValueOrDefault() + mony;
                                balance.TuOrderAcc.Qtsk = balance.TuOrderAcc.Qtsk + mony;
                                break;
                            case "YW-JS-ZP":
                                balance.TuOrderAcc.Zp = balance.TuOrderAcc.Zp.GetValueOrDefault() + mony;
                                balance.TuOrderAcc.Qtsk = balance.TuOrderAcc.Qtsk + mony;
                                break;
                            case "YW-JS-DJJ":
                                balance.TuOrderAcc.Djq = balance.TuOrderAcc.Djq.GetValueOrDefault() + mony;
                                balance.TuOrderAcc.Qtsk = balance.TuOrderAcc.Qtsk + mony;
                                break;
                            case "YW-JS-SK-AliCreditIn":
                                balance.TuOrderAcc.Zdy = balance.TuOrderAcc.Zdy.GetValueOrDefault() + mony;
                                balance.TuOrderAcc.Qtsk = balance.TuOrderAcc.Qtsk + mony;
                                break;
                            case "YW-JS-SK-CripIn":
                                balance.TuOrderAcc.Zdy = balance.TuOrderAcc.Zdy.GetValueOrDefault() + mony;
                                balance.TuOrderAcc.Qtsk = balance.TuOrderAcc.Qtsk + mony;
                                break;
                            default:
                                // Every other code lands here. Other SK receipts add to Zdy and
                                // Qtsk, and other TK refunds subtract from both. Anything else,
                                // including YW-SR codes outside the FF and XF lists, adds to both.
                                // For example, "YW-JS-TK-Foo" with money 20 lowers Zdy and Qtsk by
                                // 20.
                                if (table["business_type"].ToString().StartsWith("YW-JS-SK"))
                                {
                                    balance.TuOrderAcc.Zdy = balance.TuOrderAcc.Zdy.GetValueOrDefault() + mony;
                                    balance.TuOrderAcc.Qtsk = balance.TuOrderAcc.Qtsk + mony;
                                }
                                else if (table["business_type"].ToString().StartsWith("YW-JS-TK"))
                                {
                                    balance.TuOrderAcc.Zdy = balance.TuOrderAcc.Zdy.GetValueOrDefault() - mony;
                                    balance.TuOrderAcc.Qtsk = balance.TuOrderAcc.Qtsk - mony;
                                }
                                else
                                {
                                    balance.TuOrderAcc.Zdy = balance.TuOrderAcc.Zdy.GetValueOrDefault() + mony;
                                    balance.TuOrderAcc.Qtsk = balance.TuOrderAcc.Qtsk + mony;
                                }
                                break;
                        }
                    }
                }
                return balance;
            }
            catch (Exception e)
            {
                // Callers receive a plain Exception carrying only the original message, without
                // the original exception type or stack trace.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Overwrites the caller's HotelCode with the current user's before delegating, so results
        /// are limited to that hotel.
        /// </summary>
        public IList<Hashtable> SelectAllConsumption(THAccounts hAccounts)
        {
            try
            {
                String hotelCode = User.GetUser().HotelCode;
                hAccounts.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SelectAllConsumption(hAccounts);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 自动挂账处理
        /// </summary>
        /// <param name="hotelCode">门店编码</param>
        /// <param name="accountsList">账目信息</param>
        /// <param name="uSettlement">结算项</param>
        /// <param name="iac">自动挂账对象</param>
        /// <param name="orderNo">订单编号</param>
        private static void AutoCharging(String hotelCode, IList<Hashtable> accountsList, List<THSettlement> uSettlement, IAutoChargingService iac, String orderNo, String flag = "yes")
        {
            // A null account means the order has nothing to auto-charge, and no row is added.
            THAccounts tHAccounts1 = iac.GetAutoChargingAccount(orderNo, hotelCode);
            Hashtable hashtable1 = new Hashtable();
            if (tHAccounts1 != null)
            {
                // Keys mirror the columns of the queried rows, so the marking and totals in
                // SearchHAccountsAndBalance handle this row like any other. The pay_name and name
                // keys are not set.
                hashtable1["id"] = tHAccounts1.Id;
                hashtable1["hotel_code"] = tHAccounts1.HotelCode;
                hashtable1["no"] = tHAccounts1.No;
                hashtable1["room_code"] = tHAccounts1.RoomCode;
                hashtable1["room_no"] = tHAccounts1.RoomNo;
                hashtable1["consume_time"] = tHAccounts1.ConsumeTime;
                hashtable1["business_type"] = tHAccounts1.BusinessType;
                hashtable1["business_detail"] = tHAccounts1.BusinessDetail;
                hashtable1["money"] = tHAccounts1.Money;
                hashtable1["custom_acc_no"] = tHAccounts1.CustomAccNo;
                hashtable1["acc_attr"] = tHAccounts1.AccAttr;
                hashtable1["red"] = tHAccounts1.Red;
                hashtable1["serial_no"] = tHAccounts1.SerialNo;
                hashtable1["num"] = tHAccounts1.Num;
                hashtable1["voucher_no"] = tHAccounts1.VoucherNo;
                hashtable1["class_no"] = tHAccounts1.ClassNo;
                hashtable1["room_night_no"] = tHAccounts1.RoomNightNo;
                hashtable1["page"] = tHAccounts1.Page;
                hashtable1["creater"] = tHAccounts1.Creater;
                hashtable1["remark"] = tHAccounts1.Remark;
                hashtable1["create_time"] = tHAccounts1.CreateTime;
                hashtable1["payment_method"] = tHAccounts1.PaymentMethod;
                hashtable1["rich_id"] = tHAccounts1.RichId;
                hashtable1["warehouse_code"] = tHAccounts1.WarehouseCode;
                hashtable1["username"] = "System";
                // is_auto is "no" only when the caller passes it, which happens when the
                // relation's group mark is "1".
                hashtable1["is_auto"] = flag;
                string businessName = "";
                foreach (THSettlement uSettle in uSettlement)
                {
                    // Same settlement-name lookup as for queried rows; an unmatched business type
                    // leaves business_name as "".
                    if (uSettle.Code.Equals(tHAccounts1.BusinessType))
                    {
                        businessName = uSettle.Name;
                        break;
                    }
                }
                hashtable1["business_name"] = businessName;
                // Rows are appended after the Name filter in SearchHAccountsAndBalance has run, so
                // that filter never removes auto rows.
                accountsList.Add(hashtable1);
            }
        }
    }
}
