/*
 * Handles order-side money events: marking a credit-stay order as no-show, writing agency
 * commission lines, crediting member points and posting the auto-charge. The no-show path reports
 * the Top API update first and writes the local records only after it succeeds. Member points
 * follow one chain: GetMemberPointRule resolves member → member type → activity → accrual rule,
 * ComputeMemberPoint applies that rule to the order's account totals and updates the member, and
 * InsertMemberPointLog records the points. This part of the class also declares the base class and
 * the service interfaces HotelService implements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using MELREVIO.Server.Business.Hotel;
using MELREVIO.Server.Business.User;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Service.Hotel;
using System.ServiceModel;
using System.Web;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Service.AutoCharging;
using MELREVIO.Server.Service.Common;
using log4net;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Common;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Service.Common;
using System.ServiceModel.Activation;
using MELREVIO.Server.Service;
using MELREVIO.Server.Business.User;
using MELREVIO.Server.Business.Hotel;
using MELREVIO.Server.Models.Market;
using MELREVIO.Server.Core.Common.Utils;
using MsgPush.Contract;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.Member;
using MELREVIO.Server.Common;
using MELREVIO.Server.Service.Common;
using System.ServiceModel.Web;
using Microsoft.CSharp.RuntimeBinder;
using MELREVIO.Server.NewModel.Hotel;
using Top.Api.Request;
using Constants = MELREVIO.Server.Common.Constants;

namespace MELREVIO.Server.Service.Hotel.Impl
{
    public partial class HotelService : BaseService, IBankAccountService,
                                 IDeptService, IEmplService, IUserService, IUserHotelService, IPermissionService,
                                 IRoleService, IRolePermService, IUserRoleService, IHotelService, IHLinkService, IUpdateLogService, 
                                 ISysConstantService, IThStandardService, IHAccounts, IHBusinessService,IHBusinessRemarkService,
                                  IHSettlementService, IHShiftService, IHModuleConstService, IHCheckinAnalysisByGuestService,
                                 IHUnitAccountService, IHXmlUpdownService, IGetServerTime, ISysHzService, IHBillNoMaintenanceService,
                                 IHBillRelatedService, IHPrintHistoryService, IHMessageService, IHInvoiceRecordsService,
                                 IHEventMainService,
                                 IHEventPointExchRoomLogService,
                                 IHGuestcontrolService,
                                 IHCheckinAnalysisByRoomtypeService,IHCheckinAnalysisbyStandandServive,
                                 IHAccountBookService

    {

        /// <summary>
        /// Returns Constants.SUCCESS only when the remote update and every local write succeed. A
        /// remote error returns its error text with nothing written locally. A null response or no
        /// local reservation returns an empty string.
        /// </summary>
        public string SaveNoShowAliCreditOrder(string orderNo)
        {
            string hotelCode = Server.Service.Common.User.GetUser().HotelCode;

            // The first hotel record's QlyHotelCode selects the AliAPI instance; with no matching
            // hotel, First throws before the request is sent.
            string qlyHotelCode = SearchHHotel_qly(new THHotel { HotelCode = hotelCode }).First().QlyHotelCode;
            AliAPI aliApi = new AliAPI(qlyHotelCode);

            string msg = string.Empty;

            try
            {
                XhotelOrderAlipayfaceUpdateRequest req = new XhotelOrderAlipayfaceUpdateRequest();
                // long.Parse throws on a non-numeric order number. The catch below rethrows it
                // with the same message.
                req.Tid = long.Parse(orderNo);
                req.OptType = 5;//NoShow
                Top.Api.Response.XhotelOrderAlipayfaceUpdateResponse response = aliApi.UpdateOnlineOrder(req);

                if (response != null)
                {
                    if (response.IsError)
                    {
                        msg = "信用住订单NoShow失败：" + response.SubErrCode + "," + response.SubErrMsg;
                        log.Error("信用住订单NoShow失败:"+response.SubErrCode+","+response.SubErrMsg);
                    }
                    else
                    {
                        //根据订单号，查询订单
                        List<TUReserve> list = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve { OrderNo = orderNo });
                        // Without braces, the scope covers only the following if statement. When
                        // no reservation is found, it is disposed having written nothing.
                        using (TransactionScope scope = new TransactionScope())
                        if (list.Count > 0)
                        {
                            //根据订单号，查询订单房型
                            List<TUReserveRoom> roomTypeList = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.QueryUReserveRoomJob(new TUReserveRoom { OrderNo = orderNo });
                            //查询房型
                            List<TRRoom> roomCodeList = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom { RoomCode = roomTypeList.FirstOrDefault().RoomCode });
                            // The shift filtered by Whether 0 supplies the shift number for the
                            // relation and both account entries.
                            THShift shift = BusinessDataAccessFacade.BusinessFacade.HShiftBusiness.SearchHShift(new THShift { Hotelcode = hotelCode, Whether = 0 }).FirstOrDefault();

                            //订单流水号
                            string relaCode = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo(Constants.DDGX);
                            //更新订单状态
                            bool isSucOrder = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SaveUOrderRela(new TUOrderRela { RelaCode = relaCode, OrderNo = orderNo, InvoicState = "3", InState = "2", InvoicTime = DateTime.Now, InvoicShift = shift.No, InvoicCreater = Server.Service.Common.User.GetUser().UserId, Hotelcode = hotelCode});

                            if (isSucOrder)
                            {
                                // The guarantee amount is posted twice, once as a NoShow room
                                // charge and once as a credit-stay receipt of the same Money, both
                                // against the first reserved room.
                                THAccounts accounts = new THAccounts()
                                {
                                    HotelCode = hotelCode,
                                    No = orderNo,
                                    RoomCode = roomTypeList.FirstOrDefault().RoomCode,
                                    RoomNo = roomCodeList.FirstOrDefault().RoomNo,
                                    Money = list.FirstOrDefault().GuaranteeAmount,
                                    ClassNo = shift.No,
                                    Creater = Server.Service.Common.User.GetUser().UserId,
                                    CreateTime = DateTime.Now,
                                    Num = 1,
                                    BusinessType = "YW-SR-FF-NOSHOW",
                                    BusinessDetail = "NoShow房费",
                                    RoomNightNo = 1f,
                                };
                                //记账
                                bool isSucAccount = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SaveHAccounts(accounts);
                                if (isSucAccount)
                                {
                                    THAccounts accounts2 = new THAccounts()
                                        {
                                            HotelCode = hotelCode,
                                            No = orderNo,
                                            RoomCode = roomTypeList.FirstOrDefault().RoomCode,
                                            RoomNo = roomCodeList.FirstOrDefault().RoomNo,
                                            Money = list.FirstOrDefault().GuaranteeAmount,
                                            ClassNo = shift.No,
                                            Creater = Server.Service.Common.User.GetUser().UserId,
                                            CreateTime = DateTime.Now,
                                            Num = 1,
                                            BusinessType = "YW-JS-SK-AliCreditIn",
                                            BusinessDetail = "信用住结账",
                                            PaymentMethod = "ZFFS-AliCreditIn"
                                        };
                                    //收款
                                    isSucAccount = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SaveHAccounts(accounts2);
                                    if (isSucAccount)
                                    {
                                        //更新线上表，预定订单为已Check out状态
                                        isSucAccount = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.UpdateUReserve(new TUReserve { Id = list.FirstOrDefault().Id, State = "3" });
                                        if (isSucAccount)
                                        {
                                            //更新线上表，预定房型为已Check out状态
                                            isSucAccount = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.UpdateUReserveRoom(new TUReserveRoom { Id = roomTypeList.FirstOrDefault().Id, State = "4" });
                                            if (isSucAccount)
                                            {
                                                msg = Constants.SUCCESS;
                                                scope.Complete();
                                            }
                                            else
                                            {
                                                throw new Exception("线上信用住订单NoShow失败");
                                            }
                                        }
                                        else
                                        {
                                            throw new Exception("线上信用住订单NoShow失败");
                                        }
                                    }
                                    else
                                    {
                                        throw new Exception("线上信用住订单NoShow失败");
                                    }
                                }
                                else
                                {
                                    throw new Exception("线上信用住订单NoShow失败");
                                }
                            }
                            else
                            {
                                throw new Exception("线上信用住订单NoShow失败");
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

            return msg;
        }

        ///计佣
        private void Commission(TUOrder order, TUHistoryOrder historyOrder)
        {
            THUnitAccount accountBase = new THUnitAccount();

            accountBase.CustomType = 1;
            accountBase.BusinessType = Constants.DWJSFY;
            accountBase.BusinessDetail = Constants.DWJSFY_DETAIL;
            accountBase.Time = DateTime.Now;
            accountBase.IsSettle = 0;

            if (order != null)
            {
                accountBase.CustomAcc = order.MediCode;
                accountBase.OrderNo = order.OrderNo;
                // The order's own hotel code wins; the current user's hotel is only a fallback
                // when the order's is empty.
                if (!string.IsNullOrEmpty(order.Hotelcode))
                {
                    accountBase.HotelCode = order.Hotelcode;
                }
                else
                {
                    accountBase.HotelCode = Server.Service.Common.User.GetUser().HotelCode;
                }
            }
            else if (historyOrder != null)
            {
                accountBase.CustomAcc = historyOrder.MediCode;
                accountBase.OrderNo = historyOrder.CheckInno;
                if (!string.IsNullOrEmpty(historyOrder.Hotelcode))
                {
                    accountBase.HotelCode = historyOrder.Hotelcode;
                }
                else
                {
                    accountBase.HotelCode = Server.Service.Common.User.GetUser().HotelCode;
                }
            }
            else
            {
                return;
            }

            List<TUMedi> mediList = new List<TUMedi>();

            if (!string.IsNullOrEmpty(accountBase.CustomAcc))
            {
                // The agency is looked up by MediCode alone. With no code or no match, nothing is
                // saved.
                mediList = BusinessDataAccessFacade.BusinessFacade.UMediBusiness.SearchUMedi(new TUMedi { MediCode = accountBase.CustomAcc });
            }

            // A hotel with no shift matching Whether 0 makes FirstOrDefault return null, and
            // reading No throws.
            string shiftNo = BusinessDataAccessFacade.BusinessFacade.HShiftBusiness.SearchHShift(new THShift { Hotelcode = accountBase.HotelCode, Whether = 0 }).FirstOrDefault().No;


                if (mediList != null && mediList.Count > 0)
                {
                    var medi = mediList[0];

                    // Any ratio beginning with "0" means no commission is written.
                    if (medi.Ratio == "0" || medi.Ratio == "0|0" || medi.Ratio.StartsWith("0"))
                    {
                        return;
                    }
                    // The base lines are every account entry for the order, plus the auto-charge
                    // entry computed for it, which is counted without being saved here.
                    List<THAccounts> parts = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts { No = accountBase.OrderNo });

                    IAutoChargingService autoChargingService = SpringContextHolder<IAutoChargingService>.GetObject("AutoChargingService");
                    THAccounts autoChargingAccounts = autoChargingService.GetAutoChargingAccount(accountBase.OrderNo, accountBase.HotelCode);
                    if (autoChargingAccounts != null)
                    {
                        parts.Add(autoChargingAccounts);
                    }

                    //1.仅房费
                    if (medi.ArchMode == 1)
                    {
                        string[] str = medi.Ratio.Split('|');
                        float? roomFee = 0f;
                        parts.ForEach(part =>
                        {
                            // Mode 1 sums only entries whose BusinessType starts with
                            // Constants.FF.
                            if (part.BusinessType.StartsWith(Constants.FF))
                            {
                                roomFee += part.Money;
                            }
                        });
                        accountBase.Money = (float?)roomFee * ((float)Convert.ToDecimal(str[1]) / (float)Convert.ToDecimal(str[0]));
                    }
                    //2.不佣金或门市价
                    else if (medi.ArchMode == 2)
                    {
                        string[] str = medi.Ratio.Split('|');
                        float sum = 0;
                        parts.ForEach(part =>
                        {
                            // Mode 2 sums every entry. Money is cast to float here, so a null
                            // Money throws.
                            sum += (float)part.Money;
                        });
                        accountBase.Money = sum * ((float)Convert.ToDecimal(str[1]) / (float)Convert.ToDecimal(str[0]));
                    }
                    //3.固定金额
                    else if (medi.ArchMode == 3)
                    {
                        accountBase.Money = (float?)(float)Convert.ToDecimal(medi.Ratio);
                    }
                    //4.固定协议价
                    else if (medi.ArchMode == 4)
                    {
                        accountBase.Money = (float?)(float)Convert.ToDecimal(medi.Ratio);
                    }
                    //5.仅房费及可选项目
                    else if (medi.ArchMode == 5)
                    {
                        string[] str = medi.Ratio.Split('|');
                        float? sum = 0;
                        parts.ForEach(part =>
                        {
                            // Mode 5 sums entries whose type starts with "YW-SR".
                            if (part.BusinessType.StartsWith("YW-SR"))
                            {
                                sum += part.Money;
                            }
                        });
                        accountBase.Money = (float?)sum * ((float)Convert.ToDecimal(str[1]) / (float)Convert.ToDecimal(str[0]));
                    }
                    //6  实际入账(与收款业务结算挂钩的)
                    else if (medi.ArchMode == 6)
                    {
                        string[] str = medi.Ratio.Split('|');
                        float? sum = 0;
                        // Mode 6 uses this agency's unit-account lines for the order with type
                        // Constants.JSGZZJ instead of the account entries.
                        List<THUnitAccount> list = BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.SearchHUnitAccount(new THUnitAccount { CustomAcc = medi.MediCode,OrderNo = accountBase.OrderNo,BusinessType = Constants.JSGZZJ});
                         
                            list.ForEach(account =>
                            {
                                sum += account.Money;
                            });
                         
                        accountBase.Money = (float?)sum * ((float)Convert.ToDecimal(str[1]) / (float)Convert.ToDecimal(str[0]));
                    }

                    // An ArchMode outside 1–6 leaves Money unset, but the line is still saved.
                    Utils.longtobool(BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(accountBase));
                }
        }

        /// <summary>
        /// Each step takes the first match: member by account number, member type within the hotel,
        /// activity of type 2 for that card type, then accrual rule for that activity. If any step
        /// finds nothing, an empty TMAccrule with a null Id is returned, which ComputeMemberPoint
        /// treats as no rule.
        /// </summary>
        public TMAccrule GetMemberPointRule(string memberAccNo)
        {
            string hotelCode = Server.Service.Common.User.GetUser().HotelCode;

            TMAccrule accrule = new TMAccrule();
            List<TUMember> members = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember { AccNo = memberAccNo });
            if (members.Any())
            {
                TUMember member = members.First();
                List<TUMemberType> types = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType { TypeCode = member.MemberType, HotelCode = hotelCode });

                if (types.Any())
                {
                    TUMemberType type = types.First();

                    List<TMActivities> behaviors = BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.SearchTMActivities(new TMActivities { ActivityType = 2, CardTypeId = type.Id, HotelCode = hotelCode });
                    if (behaviors.Any())
                    {
                        TMActivities behavior = behaviors.First();
                        List<TMAccrule> tmAccrules = BusinessDataAccessFacade.BusinessFacade.MAccruleBusiness.SearchMAccrule(new TMAccrule { ActivitiesId = behavior.Id, HotelCode = hotelCode }, null);
                        if (tmAccrules.Any())
                        {
                            accrule = tmAccrules.First();
                        }
                    }
                }
            }
            return accrule;
        }

        /// <summary>
        /// 计算会员积分
        /// </summary>
        /// <returns></returns>
        public bool ComputeMemberPoint(string memberAccNo, THAccounts accounts, out int returnPoint)
        {
            float computedPoint = 0;
            float sum = 0;
            string hotelCode = Server.Service.Common.User.GetUser().HotelCode;
            string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).First().QlyHotelCode;

            int point = 0;
            bool result = false;
            // CustomAccNo is cleared on the caller's object, so the totals below cover the whole
            // account filter and the caller sees the change.
            if (!string.IsNullOrWhiteSpace(accounts.CustomAccNo))
            {
                accounts.CustomAccNo = null;
            }
            IList<Hashtable> listc = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SelectHAccountsYuee(accounts);

            // The totals come from the first row returned: ff alone, and ff + sp + cy. An empty
            // result makes the indexing throw.
            float ff = Convert.ToSingle(listc[0]["ff"]);

            float ffsum = Convert.ToSingle(listc[0]["ff"]) + Convert.ToSingle(listc[0]["sp"]) + Convert.ToSingle(listc[0]["cy"]);
            // This sum of all matching entries' Money is the base for rule type "2".
            List<THAccounts> parts = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(accounts);
            parts.ForEach(part =>
            {
                sum += (float)part.Money;
            });

            TMAccrule tmAccrule = GetMemberPointRule(memberAccNo);
            if (tmAccrule.Id != null)
            {
                float rule = (float)tmAccrule.Daymoney;
                // Points = round(base / Daymoney, 2) × Point. For example, type "1" with ff 450,
                // Daymoney 100 and Point 10 gives 4.5 × 10 = 45. A rule type other than "1"–"3"
                // leaves 0.
                switch (tmAccrule.Accruletype)
                {
                    case "1":
                        computedPoint = (float)Math.Round(Convert.ToDouble(ff / rule), 2) * (float)tmAccrule.Point;
                        break;
                    case "2":
                        float zsum = (float)sum;
                        computedPoint = (float)Math.Round(Convert.ToDouble(zsum / rule), 2) * (float)tmAccrule.Point;
                        break;
                    case "3":
                        computedPoint = (float)Math.Round(Convert.ToDouble(ffsum / rule), 2) * (float)tmAccrule.Point;
                        break;
                }

                List<TUMember> members = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember { AccNo = memberAccNo });
                if (members.Any())
                {
                    TUMember tumember = members.First();
                    // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
                    // number: 2.5 becomes 2 and 3.6 becomes 4.
                    point = Convert.ToInt32(computedPoint);
                    // The update carries only Id plus both scores raised by the points, with
                    // missing scores counted as 0. The chain code and hotel code are passed
                    // alongside.
                    result = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.UpdateUMember(new TUMember { TotalScore = (tumember.TotalScore ?? 0) + point, RemainPoint = (tumember.RemainPoint ?? 0) + point, Id = tumember.Id }, qlyHotelCode, hotelCode);
                }
            }
            // returnPoint is 0 whenever no rule or no member was found, and the method then
            // returns false.
            returnPoint = point;
            return result;
        }

        /// <summary>
        ///  插入会员积分记录
        /// </summary>
        /// <returns></returns>
        public bool InsertMemberPointLog(string memberAccNo, TUOrder order, THAccounts accounts, int point)
        {
            bool result = false;
            string hotelCode = Server.Service.Common.User.GetUser().HotelCode;
            List<TUMember> members = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember { AccNo = memberAccNo });

            TMAccrule tmAccrule = GetMemberPointRule(memberAccNo);
            int rule = Convert.ToInt32(tmAccrule.Accruletype);

            if (!string.IsNullOrWhiteSpace(accounts.CustomAccNo))
            {
                accounts.CustomAccNo = null;
            }
            // The logged Money is always ff + sp + cy from the first row, whatever the rule type.
            IList<Hashtable> listc = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SelectHAccountsYuee(accounts);

            float ffsum = Convert.ToSingle(listc[0]["ff"]) + Convert.ToSingle(listc[0]["sp"]) + Convert.ToSingle(listc[0]["cy"]);
            
            if (members.Any())
            {
                TUMember member = members.First();
                string user = Server.Service.Common.User.GetUser().Name;
                DateTime nowDate = DateTime.Now;

                // PointType 3 marks an accrual log. Room, stay times, price, remark, price plan
                // and order number come from the live order.
                TMPointLog MPointLog = new TMPointLog
                {
                    HotelCode = hotelCode,
                    MemberId = member.Id,
                    CardNumber = member.CardNo,
                    RoomNo = order.RoomNo,
                    CheckInTime = order.CheckInTime,
                    CheckOutTime = order.DueCheckOutTime,
                    Price = order.Price,
                    Point = point,
                    Operator = user,
                    Remark = order.Remark,
                    OperateTime = nowDate,
                    PointType = 3,//入账积分
                    Money = ffsum,
                    PricePlanCode = order.Standard,
                    OrderNo = order.OrderNo

                };

                // Returns false without writing when the account number matches no member.
                result = BusinessDataAccessFacade.BusinessFacade.MPointLogBusiness.SaveMPointLog(MPointLog);

            }
            return result;
        }

        /// <summary>
        /// 插入会员积分记录
        /// </summary>
        /// <returns></returns>
        public bool InsertMemberPointLog(string memberAccNo, TUHistoryOrder historyOrder, THAccounts accounts, int point)
        {

            bool result = false;
            string hotelCode = Server.Service.Common.User.GetUser().HotelCode;
            List<TUMember> members = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember { AccNo = memberAccNo });

            TMAccrule tmAccrule = GetMemberPointRule(memberAccNo);
            int rule = Convert.ToInt32(tmAccrule.Accruletype);

            if (!string.IsNullOrWhiteSpace(accounts.CustomAccNo))
            {
                accounts.CustomAccNo = null;
            }
            IList<Hashtable> listc = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SelectHAccountsYuee(accounts);

            // As in the live-order overload, the logged Money is ff + sp + cy.
            float ffsum = Convert.ToSingle(listc[0]["ff"]) + Convert.ToSingle(listc[0]["sp"]) + Convert.ToSingle(listc[0]["cy"]);

            if (members.Any())
            {
                TUMember member = members.First();
                string user = Server.Service.Common.User.GetUser().Name;
                DateTime nowDate = DateTime.Now;

                // Same log as the live-order overload, filled from the history order; its
                // CheckInno becomes OrderNo.
                TMPointLog MPointLog = new TMPointLog
                {
                    HotelCode = hotelCode,
                    MemberId = member.Id,
                    CardNumber = member.CardNo,
                    RoomNo = historyOrder.Roomno,
                    CheckInTime = historyOrder.CheckIntime,
                    CheckOutTime = historyOrder.Duecheckouttime,
                    Price = historyOrder.Price,
                    Point = point,
                    Operator = user,
                    Remark = historyOrder.Remark,
                    OperateTime = nowDate,
                    PointType = 3,//入账积分
                    Money=ffsum,
                    PricePlanCode=historyOrder.Standard,
                    OrderNo=historyOrder.CheckInno

                };


                result = BusinessDataAccessFacade.BusinessFacade.MPointLogBusiness.SaveMPointLog(MPointLog);

            }

            return result;

        }

        /// <summary>
        /// 获取结账金额
        /// </summary>
        /// <param name="RelaCode"></param>
        /// <returns></returns>
        public float GetAuto(string RelaCode, string OrderNo, string hotelCode)
        {
            try
            {
                float autoMonry = 0;
                IAutoChargingService autoChargingService = SpringContextHolder<IAutoChargingService>.GetObject("AutoChargingService");

                THAccounts autoChargingAccounts = autoChargingService.GetAutoChargingAccount(OrderNo, hotelCode);
                if (autoChargingAccounts != null)
                {
                    BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SaveHAccounts(autoChargingAccounts);
                    // Casting Money to float throws if the auto-charge entry carries no amount.
                    autoMonry = autoMonry + (float)autoChargingAccounts.Money;
                }
                return autoMonry;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
    }
}
