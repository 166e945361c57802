/*
 * Carries out the side steps of a hotel order's checkout. It tells external room-registration, TV
 * and guest-room-control systems that a room is closed, and it adds account entries into a history
 * order's room charge. It also submits some orders for ZhongHui audit, recalculates member card
 * balances from the order's account entries, and settles or cancels credit-stay orders through
 * AliAPI. The methods do not depend on each other, except that MemberBalance passes per-member
 * sums to UpdateMemberAccountByAcc. They share only the inherited log and the
 * BusinessDataAccessFacade data layer. Some failures are logged and swallowed, others are rethrown
 * or returned as result strings, so each caller must follow that method's contract.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Service.Hotel;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Common;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Service.User;
using MELREVIO.Server.Service.Market;
using System.Data;
using MELREVIO.Server.NewCommon;
using MELREVIO.Server.Common.Utils;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.NewModel.Hotel;
using MELREVIO.Server.Service.Room;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.Market;
using Quartz.Impl;
using Quartz;
using System.Net.Mail;
using System.ServiceModel;
using log4net;
using MELREVIO.Server.Service.Member;
using System.IO;
using System.Net.Sockets;
using Top.Api.Request;
using System.Transactions;
using Newtonsoft.Json;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.NetworkInformation;
using System.Reflection.Emit;
using MELREVIO.Server.Core.Common;
using System.ServiceModel.Web;
using MELREVIO.Server.Models.Member;
using MELREVIO.Server.NewModel.ZhongHui;
using JsonConvert = Newtonsoft.Json.JsonConvert;

using MELREVIO.Server.NewModel.RegisterApi;
using MELREVIO.Server.NewModel.TvSystemApi;
namespace MELREVIO.Server.Service.Hotel.Impl
{
    public partial class HotelService : BaseService, IBankAccountService, IDeptService, IEmplService,
        IUserService, IUserHotelService, IPermissionService, IRoleService, IRolePermService, IUserRoleService, IHotelService, IHLinkService, IUpdateLogService, ISysConstantService, IThStandardService,
        IHAccounts, IHBusinessService, IHBusinessRemarkService, IHSettlementService, IHShiftService, IHModuleConstService, IHCheckinAnalysisByGuestService,
        IHUnitAccountService, IHXmlUpdownService, IGetServerTime, ISysHzService, IHBillNoMaintenanceService, IHBillRelatedService,
        IHPrintHistoryService, IHMessageService, IHInvoiceRecordsService, IHEventMainService, IHEventPointExchRoomLogService, IHGuestcontrolService, IHCheckinAnalysisByRoomtypeService,
        IHCheckinAnalysisbyStandandServive, IHAccountBookService
    {
        #region 部分功能

        public void OperaRegisterRoom(TUOrder order, string hotelname, TRRoom room)
        {
            try
            {
                Registerbypad reg = new Registerbypad();
                // Sends a registration for the order's room to Registerbypad. RoomNo is used as
                // both sn and type, checkType is false, and the time is the server's local clock
                // in yyyy-MM-dd HH:mm:ss form.
                reg.ExeRegister(new CheckInfo
                {
                    sn = order.RoomNo,
                    checkType = false,
                    type = order.RoomNo,
                    floor = room.Floor,
                    hotelName = hotelname,
                    checkTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                });
            }
            catch (Exception ex)
            {
                // Every exception is only logged here, so a failed registration never interrupts
                // the caller's checkout flow.
                log.Error("第三方房退房登记失败:" + ex.Message);
            }
        }

        public void OperaItvSystemRoom(TUOrder order, string hotelname, TRRoom room)
        {
            try
            {
                TvSystem tv = new TvSystem();
                // Asks the TV system to close the room identified by the order's RoomNo and stamps
                // the close time with the server's local clock.
                tv.closeRoom(new CloseRoom
                {
                    roomId = order.RoomNo,
                    closeRoomTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                });
            }
            catch (Exception ex)
            {
                // As in OperaRegisterRoom, any exception is logged and swallowed rather than
                // passed to the caller.
                log.Error("电视系统关房失败:" + ex.Message);
            }
        }

        /// <summary>
        /// 客控接口
        /// </summary>
        /// <param name="u_order"></param>
        /// <param name="hotelname"></param>
        public string OperationPrecess(TUOrder u_order, string hotelname)
        {
            try
            {
                // Guest-room control runs only when Passengercontrol.Config exists in the
                // process's current working directory. Without that file no device is contacted,
                // and the method still returns SUCCESS.
                if (File.Exists(Environment.CurrentDirectory + "\\Passengercontrol.Config"))
                {
                    // The three settings are read through Utils helpers, and isopen and the IP
                    // string go to Passengercontrol unchanged.
                    string isopen = MELREVIO.Server.Common.Utils.Utils.Isopen();
                    string processtype = MELREVIO.Server.Common.Utils.Utils.Processtype();
                    string ipstr = MELREVIO.Server.Common.Utils.Utils.Ipaddress();
                    // Only the ZhongYiXing process type sends a command, and Equals here is an
                    // exact, case-sensitive match. Any other value falls through to SUCCESS with
                    // no device call.
                    if (processtype.Equals("ZhongYiXing"))
                    {
                        AddressBook add = new AddressBook();
                        add.roomno = u_order.RoomNo;
                        Passengercontrol pas = new Passengercontrol();
                        // The CloseRoom state must be set on the AddressBook before it is handed
                        // to ExePassegeControl, because that object carries both the room and the
                        // command.
                        add.state = "CloseRoom";
                        pas.ExePassegeControl(add, isopen, processtype, ipstr);
                    }
                }
                return MELREVIO.Server.Common.Constants.SUCCESS;
            }
            catch (Exception ex)
            {
                // Unlike the two methods above, failures here are rethrown with a prefixed
                // message, so the caller sees the error. Only the message text of the original
                // exception is carried into the new one.
                throw new Exception("客控操作失败:" + ex.Message);
            }
        }

        /// <summary>
        /// 重算历史账单中“房费总额”
        /// </summary>
        /// <param name="horder"></param>
        /// <param name="accountss"></param>
        private static void AgainRoomCharge(TUHistoryOrder horder, List<THAccounts> accountss)
        {
            //重算历史账单中“房费总额”
            //YW-SR-FF-ZD  YW-SR-FF-BRZ  YW-SR-FF-QRZ  YW-SR-FF-FFZK  YW-SR-FF-JCF
            foreach (var acc in accountss)
            {
                // Each matching entry adds its Money to the value Roomcharge already holds, so the
                // total builds on it. Example: starting from 0, entries ZD 200 and BRZ 100 plus an
                // entry of an unlisted type worth 50 give 300. Calling the method twice on the
                // same order counts the entries twice. The five checks are independent exact-match
                // ifs, and a null BusinessType throws.
                if (acc.BusinessType.Equals("YW-SR-FF-ZD"))
                {
                    horder.Roomcharge = horder.Roomcharge + acc.Money;
                }
                if (acc.BusinessType.Equals("YW-SR-FF-BRZ"))
                {
                    horder.Roomcharge = horder.Roomcharge + acc.Money;
                }
                if (acc.BusinessType.Equals("YW-SR-FF-QRZ"))
                {
                    horder.Roomcharge = horder.Roomcharge + acc.Money;
                }
                if (acc.BusinessType.Equals("YW-SR-FF-FFZK"))
                {
                    horder.Roomcharge = horder.Roomcharge + acc.Money;
                }
                if (acc.BusinessType.Equals("YW-SR-FF-JCF"))
                {
                    horder.Roomcharge = horder.Roomcharge + acc.Money;
                }
            }
        }

        private void ZhongHuiOrderAuditing(TUOrder order)
        {
            // A null order does nothing. Otherwise the order is submitted for audit with the 离店
            // reason and the 已退房 status, but only when OrderSource is 2 or 3.
            if (order != null)
            {
                // The check-in service is looked up by the name UserService from
                // SpringContextHolder on every non-null call, even when the source check then
                // skips the audit.
                ICheckInService sservice = SpringContextHolder<ICheckInService>.GetObject("UserService");
                if (order.OrderSource == "2" || order.OrderSource == "3")
                {
                    List<TUOrder> list = new List<TUOrder>();
                    list.Add(order);
                    // The reason code is the AuditReason.离店 enum value formatted with D2, which
                    // pads it to two digits: a value of 5 would become 05.
                    string result = sservice.ZhongHuiOrderAuditing(list, null, null, ((int)AuditReason.离店).ToString("D2"), Orderstatus.已退房);
                    // The result is compared with the literal Success. Anything else is logged,
                    // not thrown, so an audit failure does not stop checkout.
                    if (result != "Success")
                    {
                        log.Error(result);
                    }
                    var haccs = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts { HotelCode = order.Hotelcode, No = order.OrderNo, BusinessType = "YW-JS-YJ-YSQ" });
                }
            }
        }

        private void MemberBalance(string orderNo, string hotelCode, string u_qlycode, string memberAccNo = null, TMAccrule currMemberPointRule = null)
        {
            try
            {
                //查询订单关联单据
                List<TUOrderRela> rela = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(
                    new TUOrderRela() { Hotelcode = hotelCode, OrderNo = orderNo });
                // The related-document rows decide everything. With none, no balance is touched.
                if (rela.Count > 0)
                {
                    //更新会员卡账户余额等信息
                    List<THAccounts> accounts = new List<THAccounts>();
                    // Only the first related row is read. When several exist, its RelaCode,
                    // GroupMark and InvoicState choose the path for the whole order.
                    string relaCode = rela.FirstOrDefault().RelaCode;//关联单据号
                    string groupMark = rela.FirstOrDefault().GroupMark;//是否为团单
                    string invoicState = rela.FirstOrDefault().InvoicState;//订单状态
                    List<THAccounts> yufuAccounts = new List<THAccounts>();
                    List<THAccounts> fduanAccounts = new List<THAccounts>();
                    // GroupMark 1 selects the group path, where entries are found by RelaCode.
                    // Every other value, including null, takes the single-order path, where
                    // entries are found by the order number.
                    switch (groupMark)
                    {
                        case "1"://团单
                            // Looks for any order in the same group whose InvoicState is 3.
                            List<TUOrderRela> isrela = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(
                                    new TUOrderRela() { Hotelcode = hotelCode, RelaCode = relaCode, InvoicState = "3" });
                            // When no group order has state 3 and this order's state is neither 0
                            // nor 2, the group path ends without updating any member.
                            if (isrela.Count > 0 || invoicState == "0" || invoicState == "2")//这种情况为团单没有结完 则需要在累计余额
                            {
                                accounts = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(
                                            new THAccounts()
                                            {
                                                HotelCode = hotelCode,
                                                RelaCode = relaCode
                                            });
                                if (accounts.Count > 0)
                                {
                                    // Builds one MemberAccountGroup from each distinct CustomAccNo
                                    // among entries of type YW-JS-YJ-HYDB or YW-JS-SK-HYK. Each
                                    // group's memberAccount then scopes the two queries below.
                                    var hy = accounts.Where(x => x.BusinessType == "YW-JS-YJ-HYDB" || x.BusinessType == "YW-JS-SK-HYK").GroupBy(g => g.CustomAccNo).Select(m => new MemberAccountGroup<string>(m.Key)).ToList();

                                    if (hy.Count > 0)
                                    {
                                        foreach (var item in hy)
                                        {
                                            // Both sums restart at zero for each member, and the
                                            // lists are replaced by that member's query results,
                                            // so no amounts carry over from one member to the
                                            // next.
                                            float? hydbSum = 0;
                                            float? hyskSum = 0;
                                            yufuAccounts.Clear();
                                            fduanAccounts.Clear();
                                            //查询预付金额
                                            var yufu = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(
                                                new THAccounts()
                                                {
                                                    HotelCode = hotelCode,
                                                    CustomAccNo = item.memberAccount,
                                                    RelaCode = relaCode,
                                                    BusinessType = MELREVIO.Server.Common.Constants.YYXM15
                                                });
                                            //查询储值
                                            var cz = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(
                                                new THAccounts()
                                                {
                                                    HotelCode = hotelCode,
                                                    CustomAccNo = item.memberAccount,
                                                    RelaCode = relaCode,
                                                    BusinessType = MELREVIO.Server.Common.Constants.YYXM12
                                                });
                                            yufuAccounts = yufu;
                                            fduanAccounts = cz;

                                            // Adds the Money of the member's YYXM15 entries within
                                            // the group into hydbSum and of the YYXM12 entries
                                            // into hyskSum, for example 300 and 100.
                                            if (yufuAccounts.Count > 0)
                                            {
                                                foreach (var item1 in yufuAccounts)
                                                {
                                                    hydbSum = hydbSum + item1.Money;
                                                }
                                            }
                                            if (fduanAccounts.Count > 0)
                                            {
                                                foreach (var item1 in fduanAccounts)
                                                {
                                                    hyskSum = hyskSum + item1.Money;
                                                }
                                            }
                                            // The difference between the two sums decides whether
                                            // this member's row is written (see
                                            // UpdateMemberAccountByAcc).
                                            UpdateMemberAccountByAcc(hydbSum, hyskSum, item.memberAccount, hotelCode, u_qlycode);
                                        }
                                    }
                                }
                            }
                            break;
                        default://非团单
                            // The single-order path makes the same per-member calculation, but
                            // every query is filtered by the order number instead of the group
                            // code.
                            List<THAccounts> tAccounts = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(
                                    new THAccounts()
                                    {
                                        HotelCode = hotelCode,
                                        No = orderNo
                                    });
                            if (tAccounts.Count > 0)
                            {
                                var hy = tAccounts.Where(x => x.BusinessType == "YW-JS-YJ-HYDB" || x.BusinessType == "YW-JS-SK-HYK").GroupBy(g => g.CustomAccNo).Select(m => new MemberAccountGroup<string>(m.Key)).ToList();
                                if (hy.Count > 0)
                                {
                                    foreach (var item in hy)
                                    {
                                        float? hydbSum = 0;
                                        float? hyskSum = 0;
                                        yufuAccounts.Clear();
                                        fduanAccounts.Clear();
                                        //查询预付金额
                                        var yufu = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(
                                            new THAccounts()
                                            {
                                                HotelCode = hotelCode,
                                                CustomAccNo = item.memberAccount,
                                                No = orderNo,
                                                BusinessType = MELREVIO.Server.Common.Constants.YYXM15
                                            });
                                        //查询储值
                                        var cz = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(
                                            new THAccounts()
                                            {
                                                HotelCode = hotelCode,
                                                CustomAccNo = item.memberAccount,
                                                No = orderNo,
                                                BusinessType = MELREVIO.Server.Common.Constants.YYXM12
                                            });
                                        yufuAccounts = yufu;
                                        fduanAccounts = cz;

                                        if (yufuAccounts.Count > 0)
                                        {
                                            foreach (var item1 in yufuAccounts)
                                            {
                                                hydbSum = hydbSum + item1.Money;
                                            }
                                        }
                                        if (fduanAccounts.Count > 0)
                                        {
                                            foreach (var item1 in fduanAccounts)
                                            {
                                                hyskSum = hyskSum + item1.Money;
                                            }
                                        }
                                        // Each distinct member account on the order is handled
                                        // separately. There is one update per member whose
                                        // difference is positive.
                                        UpdateMemberAccountByAcc(hydbSum, hyskSum, item.memberAccount, hotelCode, u_qlycode);
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a member that cannot be found, is logged and then
                // rethrown as a new Exception carrying only the message. The checkout calling this
                // method therefore sees the error.
                log.Error("结账退房重算会员余额时异常" + ex.Message);
                throw new Exception(ex.Message);
            }
        }

        private void UpdateMemberAccountByAcc(float? hydbSum, float? hyskSum, string memberAccNo, string hotelCode, string u_qlycode)
        {
            //查询会员信息
            TUMember ent = new TUMember();
            ent.AccNo = memberAccNo;
            // The member is looked up by AccNo alone, not by hotel. No match throws ERROR3, and
            // when several rows match, only the first is used.
            var curr_member = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(ent);
            if (curr_member.Count < 1)
            {
                throw new Exception(MELREVIO.Server.Common.Constants.ERROR3);
            }
            float money;
            // money is hydbSum minus hyskSum, for example 300 - 100 = 200. When it is zero or
            // negative, the method writes nothing.
            money = (float)(hydbSum - hyskSum);
            TUMember member = new TUMember();
            member.Id = curr_member[0].Id;
            //余额增加
            if (money > 0)
            {
                float freezeMoney = 0;//冻结金额
                var nowFreezeMoney = curr_member[0].FreezeMoney ?? 0; //冻结金额 
                // The frozen amount is reduced by money but never below zero, and a null stored
                // value counts as 0. Example: FreezeMoney 500 and money 200 give 300. FreezeMoney
                // 150 and money 200 give 0.
                if ((nowFreezeMoney - money) <= 0)
                {
                    freezeMoney = 0;
                }
                else
                    freezeMoney = (curr_member[0].FreezeMoney ?? 0) - money;
                member.FreezeMoney = freezeMoney;
                // ConsumeMoney is recomputed as TotalMoney minus TotalConsume minus the new frozen
                // amount, for example 1000 - 400 - 300 = 300. Only Id, FreezeMoney and
                // ConsumeMoney are set on the entity passed to the update.
                member.ConsumeMoney = (curr_member[0].TotalMoney ?? 0) - (curr_member[0].TotalConsume ?? 0) - freezeMoney;
                //更新会员卡余额表
                BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.UpdateUMember(member, u_qlycode, hotelCode);
            }
        }

        /// <summary>
        /// 信用住离店
        /// </summary>
        /// <param name="tuOrder"></param>
        /// <param name="totalRoomFee"></param>
        /// <param name="otherFee"></param>
        /// <returns></returns>
        public string CreditCheckInSettle(TUOrder tuOrder, long totalRoomFee, long otherFee)
        {
            // The hotel comes from the current user, and its QlyHotelCode configures AliAPI. First
            // throws if no hotel row matches.
            var hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
            var qlyHotelCode = SearchHHotel_qly(new THHotel { HotelCode = hotelCode }).First().QlyHotelCode;
            AliAPI aliApi = new AliAPI(qlyHotelCode);
            // result stays empty when the API returns null, or when neither OrderSource nor
            // OrderType is 6. An empty return therefore means no settlement outcome was obtained.
            string result = string.Empty;
            // There are three cases. Source 6 with type 6 only settles. Source 6 with any other
            // type settles and then updates the departure status. Any other source settles only
            // when the type is 6.
            if (tuOrder.OrderSource == "6")//如果订单来源是线上渠道单，不更新订单离店状态
            {
                //调用信用住结账接口
                if (tuOrder.OrderType == "6")//支持前台结账的信用住订单
                {
                    // Tid is parsed from ThirdOrderNo with long.Parse, which throws on non-numeric
                    // text, and nothing in this method catches it. OtherFeeDetail is a one-key
                    // JSON object: otherFee 50 yields {"杂费":50}.
                    XhotelOrderAlipayfaceSettleRequest req = new XhotelOrderAlipayfaceSettleRequest()
                    {
                        Memo = "信用住订单退房结账",
                        RoomNo = tuOrder.RoomNo,
                        OtherFee = otherFee,
                        TotalRoomFee = totalRoomFee,
                        CheckOut = DateTime.Now,
                        Tid = long.Parse(tuOrder.ThirdOrderNo),
                        OtherFeeDetail = "{\"杂费\":" + otherFee.ToString() + "}"
                    };
                    // Unlike the other two settle calls, this branch does not log the raw call
                    // result before checking it.
                    var res = aliApi.SettleOnlineOrder(req);
                    if (res != null)
                    {
                        if (res.IsError)//失败
                        {
                            //推送异常信息
                            result = "信用住结账失败" + res.SubErrCode + "," + res.SubErrMsg;
                            // On failure the request data is also saved as a THCreditSettleRecord
                            // with Flag 2 for this hotel. The returned text carries the sub-error
                            // code and message. The record's CheckOut reads DateTime.Now again, so
                            // it can differ slightly from the request's.
                            log.Error("信用住结账失败:" + res.SubErrCode + "," + res.SubErrMsg);
                            //保存异常单
                            BusinessDataAccessFacade.BusinessFacade.HCreditSettleRecordBusiness.SaveHCreditSettleRecord(new THCreditSettleRecord
                            {
                                OrderNo = tuOrder.OrderNo,
                                RoomNo = tuOrder.RoomNo,
                                OtherFee = otherFee,
                                TotalRoomFee = totalRoomFee,
                                CheckOut = DateTime.Now,
                                Tid = long.Parse(tuOrder.ThirdOrderNo),
                                OtherFeeDetail = "{\"杂费\":" + otherFee.ToString() + "}",
                                Flag = 2,
                                HotelCode = hotelCode
                            });
                        }
                        else//成功则推送成功信息
                        {
                            result = MELREVIO.Server.Common.Constants.SUCCESS;
                        }
                    }
                }
                else//不支持前台结账的订单，需要调用更新离店状态接口
                {
                    XhotelOrderAlipayfaceSettleRequest req = new XhotelOrderAlipayfaceSettleRequest()
                    {
                        Memo = "信用住订单退房结账",
                        RoomNo = tuOrder.RoomNo,
                        OtherFee = otherFee,
                        TotalRoomFee = totalRoomFee,
                        CheckOut = DateTime.Now,
                        Tid = long.Parse(tuOrder.ThirdOrderNo),
                        OtherFeeDetail = "{\"杂费\":" + otherFee.ToString() + "}"
                    };
                    var res = aliApi.SettleOnlineOrder(req);
                    // The raw call result is logged at error level on every call, whether it
                    // succeeded or not.
                    log.Error("信用住接口调用:订单号" + tuOrder.ThirdOrderNo + ";总房费:" + totalRoomFee + ";杂费:" + otherFee + ".调用结果:" + (res == null ? "未调用." : res.ErrCode + "-" + res.ErrMsg));
                    if (res != null)
                    {
                        if (res.IsError)//失败
                        {
                            //推送异常信息
                            result = "信用住结账失败" + res.SubErrCode + "," + res.SubErrMsg;
                            log.Error("信用住结账失败:" + res.SubErrCode + "," + res.SubErrMsg);
                            //保存异常单
                            BusinessDataAccessFacade.BusinessFacade.HCreditSettleRecordBusiness.SaveHCreditSettleRecord(new THCreditSettleRecord
                            {
                                OrderNo = tuOrder.OrderNo,
                                RoomNo = tuOrder.RoomNo,
                                OtherFee = otherFee,
                                TotalRoomFee = totalRoomFee,
                                CheckOut = DateTime.Now,
                                Tid = long.Parse(tuOrder.ThirdOrderNo),
                                OtherFeeDetail = "{\"杂费\":" + otherFee.ToString() + "}",
                                Flag = 2,
                                HotelCode = hotelCode
                            });
                        }
                        else//成功则调用更新信用住状态接口
                        {
                            // This update runs only after settlement has succeeded. Its Tid is
                            // parsed from the local OrderNo rather than ThirdOrderNo, OptType 4
                            // marks departure, and both dates use the default ToString of the
                            // order's times.
                            XhotelOrderAlipayfaceUpdateRequest req2 = new XhotelOrderAlipayfaceUpdateRequest()
                            {
                                Tid = long.Parse(tuOrder.OrderNo),//本地订单号
                                OptType = 4,//离店操作
                                CheckinDate = tuOrder.CheckInTime.ToString(),
                                CheckoutDate = tuOrder.DueCheckOutTime.ToString()
                            };
                            var res2 = aliApi.UpdateOnlineOrder(req2);
                            if (res2 != null)
                            {
                                if (res2.IsError)//失败
                                {
                                    //推送异常信息  调用更新离店状态异常时不插异常单，避免生成多余数据。更新离店状态失败异常单不影响退房。
                                    result = "更新信用住订单离店状态失败：" + res2.SubErrCode + "," + res2.SubErrMsg;
                                    log.Error("更新信用住订单离店状态失败:" + res2.SubErrCode + "," + res2.SubErrMsg);
                                }
                                else//成功则推送成功信息
                                {
                                    result = MELREVIO.Server.Common.Constants.SUCCESS;
                                }
                            }
                        }
                    }
                }
            }
            else if (tuOrder.OrderType == "6")
            {
                // An order from another source with type 6 settles the same way as the first
                // branch, but the call result is logged first.
                XhotelOrderAlipayfaceSettleRequest req = new XhotelOrderAlipayfaceSettleRequest()
                {
                    Memo = "信用住订单退房结账",
                    RoomNo = tuOrder.RoomNo,
                    OtherFee = otherFee,
                    TotalRoomFee = totalRoomFee,
                    CheckOut = DateTime.Now,
                    Tid = long.Parse(tuOrder.ThirdOrderNo),
                    OtherFeeDetail = "{\"杂费\":" + otherFee.ToString() + "}"
                };
                var res = aliApi.SettleOnlineOrder(req);
                log.Error("线下信用住接口调用:订单号" + tuOrder.ThirdOrderNo + ";总房费:" + totalRoomFee + ";杂费:" + otherFee + ".调用结果:" + (res == null ? "未调用." : res.ErrCode + "-" + res.ErrMsg));
                if (res != null)
                {
                    if (res.IsError)//失败
                    {
                        //推送异常信息
                        result = "信用住结账失败" + res.SubErrCode + "," + res.SubErrMsg;
                        log.Error("信用住结账失败:" + res.SubErrCode + "," + res.SubErrMsg);
                        //保存异常单
                        BusinessDataAccessFacade.BusinessFacade.HCreditSettleRecordBusiness.SaveHCreditSettleRecord(new THCreditSettleRecord
                        {
                            OrderNo = tuOrder.OrderNo,
                            RoomNo = tuOrder.RoomNo,
                            OtherFee = otherFee,
                            TotalRoomFee = totalRoomFee,
                            CheckOut = DateTime.Now,
                            Tid = long.Parse(tuOrder.ThirdOrderNo),
                            OtherFeeDetail = "{\"杂费\":" + otherFee.ToString() + "}",
                            Flag = 2,
                            HotelCode = hotelCode
                        });
                    }
                    else//成功则推送成功信息
                    {
                        result = MELREVIO.Server.Common.Constants.SUCCESS;
                    }
                }
            }
            // Returns SUCCESS, a prefixed failure text, or an empty string when no call was made
            // or no response came back.
            return result;
        }

        /// <summary>
        /// 信用住离店结账撤销
        /// </summary>
        /// <param name="tid"></param>
        /// <param name="richReason"></param>
        /// <returns></returns>
        public string CreditCheckInSettleCancel(long tid, string richReason)
        {
            // Uses the current user's hotel to configure AliAPI, in the same way as
            // CreditCheckInSettle, then asks it to cancel the settlement for the given Tid.
            var hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
            var qlyHotelCode = SearchHHotel_qly(new THHotel { HotelCode = hotelCode }).First().QlyHotelCode;
            AliAPI aliApi = new AliAPI(qlyHotelCode);
            string result = string.Empty;
            XhotelOrderAlipayfaceCancelsettleRequest req = new XhotelOrderAlipayfaceCancelsettleRequest()
            {
                Tid = tid,
                Reason = richReason
            };
            // Unlike settlement, a failed cancel saves no record and only logs and returns the
            // prefixed message. A null response leaves the result empty.
            var res = aliApi.CancelOnlineOrder(req);
            if (res != null)
            {
                if (res.IsError)//失败
                {
                    //推送异常信息
                    result = "信用住撤销结账失败" + res.SubErrCode + "," + res.SubErrMsg;
                    log.Error("信用住撤销结账失败:" + res.SubErrCode + "," + res.SubErrMsg);
                }
                else//成功则推送成功信息
                {
                    result = MELREVIO.Server.Common.Constants.SUCCESS;
                }
            }
            return result;
        }
        #endregion
    }
}
