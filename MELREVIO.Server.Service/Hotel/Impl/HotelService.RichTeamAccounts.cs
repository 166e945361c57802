/*
 * Reverses a single hotel account entry, fully or partly, by saving a negated copy that points
 * back to the original through RichId and by marking the original with a new account attribute.
 * Before that it refuses certain room-charge entries and, for YYXM6, entries whose order is
 * invoiced, and for YYXM6 it also reverses the linked YYXM5 counterpart through SaveRichHAccounts.
 * After the reversal, follow-ups run by business type: member balance and consumption restore plus
 * a negative unit-account entry, a negative unit-account entry alone, or a stock return for goods.
 * Every failure is rethrown as a plain Exception carrying the original message.
 */
using MELREVIO.Server.Common;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Service.Hotel;
using MsgPush.Contract;
using MsgPush.Contract.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace MELREVIO.Server.Service.Hotel.Impl {

    public partial class HotelService : BaseService,IBankAccountService, IDeptService, IEmplService, IUserService, IUserHotelService, IPermissionService, IRoleService, IRolePermService, IUserRoleService, IHotelService, IHLinkService, IUpdateLogService, ISysConstantService, IThStandardService, IHAccounts, IHBusinessService, IHBusinessRemarkService, IHSettlementService, IHShiftService, IHModuleConstService, IHCheckinAnalysisByGuestService, IHUnitAccountService, IHXmlUpdownService, IGetServerTime, ISysHzService, IHBillNoMaintenanceService, IHBillRelatedService,IHPrintHistoryService,IHMessageService, IHInvoiceRecordsService,IHEventMainService,IHEventPointExchRoomLogService,IHGuestcontrolService, IHCheckinAnalysisByRoomtypeService, IHCheckinAnalysisbyStandandServive, IHAccountBookService
    {
        /// <summary>
        /// 冲调
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <param name="flag">1:完全         2：部分</param>
        /// <param name="info"></param>
        /// <returns></returns>
        public string SaveRichTeamHAccounts(Models.Hotel.THAccounts hAccounts, string flag, string info)

        {
            // The branch is chosen by hAccounts.Flag ("1" full, "2" partial). The caller's
            // hAccounts object is itself turned into the reversal record, so after the call it
            // holds the negated amount and the new attributes.
            try
            {
                //判断是否可以冲调
                string yhzd = "15/07/20 14:21-15/07/21 14:01房费";
                // yhzd is used only for its length, 31 characters; a room-charge type with this
                // prefix and at least that length is refused.
                if (hAccounts.BusinessType.StartsWith("YW-JS-SR-FF") && hAccounts.BusinessType.Length >= yhzd.Length && hAccounts.BusinessType.Contains('-'))
                {
                    throw new Exception("该条账务不能冲调");
                }


                // Copies are taken before hAccounts is changed: Money is negated further down, so
                // money keeps the original positive amount (0 when null) for the member,
                // unit-account and stock steps, and id keeps the original entry's key.
                float? money = hAccounts.Money ?? 0f;
                int? num = hAccounts.Num;
                long? id = hAccounts.Id;
                string hotelCode = hAccounts.HotelCode;
                // Falls back to the logged-in user's hotel; the resolved code is written back, so
                // the reversal record and every later lookup use the same hotel.
                if (string.IsNullOrEmpty(hotelCode))
                {
                    hotelCode = Common.User.GetUser().HotelCode;
                }
                hAccounts.HotelCode = hotelCode;
                hAccounts.BusinessDetail = hAccounts.BusinessDetail + ",原因：" + hAccounts.Info;
                long result = -1;
                // a is a partial update object holding only Id, Red and, in the flag branches,
                // AccAttr, used to mark the original entry as reversed.
                Models.Hotel.THAccounts a = new Models.Hotel.THAccounts();
                a.Red = 1;
                a.Id = hAccounts.Id;
                Models.Hotel.THAccounts b = new Models.Hotel.THAccounts();
                b.Id = hAccounts.Id;
                // hAccounts2 is the stored copy of the original entry; its CustomAccNo and Money
                // are used, not the caller's, for the YYXM6 order lookup and the partial-reversal
                // limit.
                Models.Hotel.THAccounts hAccounts2 = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(b).FirstOrDefault();

                if (hAccounts.BusinessType.Equals(Constants.YYXM6))
                {
                    Models.User.TUOrderRela tUOrderRela = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(new Models.User.TUOrderRela { Hotelcode = hotelCode, OrderNo = hAccounts2.CustomAccNo }).FirstOrDefault();
                    // Invoice states "2" and "3" on the order block the reversal.
                    if ((tUOrderRela.InvoicState == "2")||(tUOrderRela.InvoicState == "3"))//开发票以后不能操作
                    {
                        throw new Exception("该条账务不能冲调");
                    }

                    // The counterpart is the YYXM5 entry whose No equals this entry's CustomAccNo
                    // and whose amount equals the stored amount; it is reversed with the requested
                    // amount and the same Flag before this entry's own reversal is written.
                    Models.Hotel.THAccounts h2 = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new Models.Hotel.THAccounts { No = hAccounts2.CustomAccNo, HotelCode = hotelCode, BusinessType = Constants.YYXM5, Money = hAccounts2.Money }).FirstOrDefault();
                    if (h2 == null) {
                        throw new Exception("冲调失败！");
                    }
                    h2.Money = hAccounts.Money;
                    h2.Flag = hAccounts.Flag ;
                    h2.Info = "代付方冲调代付账务";
                    SaveRichHAccounts(h2, null, null);
                }

                // Full reversal is refused when any entry already has RichId equal to this Id,
                // that is, when an earlier reversal exists; the original is then marked ZSX0.
                if (hAccounts.Flag.Equals("1"))
                {
                    Models.Hotel.THAccounts hAccounts3 = new Models.Hotel.THAccounts();
                    hAccounts3.RichId = hAccounts.Id;
                    List<Models.Hotel.THAccounts> accountList = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(hAccounts3);
                    if (accountList.Count > 0)
                    {
                        throw new Exception("被冲调过的数据不能再进行完全冲调");
                    }
                    a.AccAttr = Constants.ZSX0;
                    BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.UpdateHAccounts(a);

                    // Red 1, AccAttr ZSX4 and RichId link the reversal to the original;
                    // SaveHAccounts_id returns the new record's id into result, later written to
                    // the unit account's Third. If Flag is neither "1" nor "2", no reversal is
                    // saved, result stays -1 and the later steps still run.
                    hAccounts.Red = 1;
                    hAccounts.AccAttr = Constants.ZSX4;
                    hAccounts.RichId = hAccounts.Id;
                    hAccounts.Money = -hAccounts.Money;
                    hAccounts.RoomNightNo = hAccounts.RoomNightNo > 0 ? -hAccounts.RoomNightNo : hAccounts.RoomNightNo;
                    result = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SaveHAccounts_id(hAccounts);
                }
                else if (hAccounts.Flag.Equals("2"))
                {//部分冲调

                    // Remaining amount is the stored original amount plus the Money of all earlier
                    // reversals, which are stored negative; ham is the running sum. Example:
                    // original 100, earlier reversals -30 and -20, remaining 50; a request of 60
                    // is refused, 50 is accepted.
                    float moneys = 0;
                    moneys = (float)(moneys + hAccounts2.Money);
                    float cds = moneys;

                    Models.Hotel.THAccounts hAccounts3 = new Models.Hotel.THAccounts();

                    hAccounts3.RichId = id;
                    List<Models.Hotel.THAccounts> accounts = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(hAccounts3);

                    float ham = 0;
                    foreach (Models.Hotel.THAccounts n in accounts)
                    {
                        moneys = ham;
                        moneys = (float)(moneys + n.Money);
                        ham = (float)(moneys);
                    }

                    moneys = ham + cds;
                    float shengyu = (moneys);

                    // The requested amount is still positive here; it is negated only below.
                    if (hAccounts.Money > shengyu)
                    {
                        throw new Exception("冲调数不能大于总数");
                    }


                    // The original is marked ZSX5 here, unlike ZSX0 in the full branch.
                    a.AccAttr = Constants.ZSX5;
                    BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.UpdateHAccounts(a);


                    hAccounts.Red = 1;
                    hAccounts.AccAttr = Constants.ZSX4;
                    hAccounts.RichId = id;
                    hAccounts.Money = -hAccounts.Money;
                    hAccounts.RoomNightNo = hAccounts.RoomNightNo > 0 ? -hAccounts.RoomNightNo : hAccounts.RoomNightNo;

                    result = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SaveHAccounts_id(hAccounts);
                }

                // Both types load the member and the hotel, but only YYXM12 changes member and
                // unit-account data below; First() throws when no hotel matches the code.
                if (hAccounts.BusinessType.Equals(Constants.YYXM12) || hAccounts.BusinessType.Equals(Constants.YYXM15))
                {

                    //反实消费微信退会员余额

                    Models.User.TUMember t = new Models.User.TUMember();
                    t.HotelCode = hotelCode;
                    t.AccNo = hAccounts.CustomAccNo;
                    //会员已删除时以空会员代之：Id 为 0，不改任何会员，账务照冲
                    Models.User.TUMember tUMember = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(t).FirstOrDefault() ?? new Models.User.TUMember();

                    string QlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new Models.Hotel.THHotel { HotelCode = hotelCode }).First().QlyHotelCode;



                    float? consumeMoney = 0;//消费金额
                    float? overage = 0;//会员余额
                    consumeMoney = tUMember.ConsumeMoney ?? 0;
                    overage = tUMember.Overage ?? 0;
                    t.Id = tUMember.Id ?? 0;
                    if (hAccounts.BusinessType.Equals(Constants.YYXM12))
                    {
                        // The original amount goes back onto the member's balance.
                        t.Overage = (overage ?? 0) + (money ?? 0);

                        //验证是否符合水单取消条件
                        #region 验证水单
                        float? ny = 0;
                        float? ys = 0;
                        // ny sums the YYXM15 entries and, further down, ys sums the YYXM12
                        // entries, both for the same customer account and bill No.
                        List<Models.Hotel.THAccounts> lxf = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new Models.Hotel.THAccounts { HotelCode = hotelCode, CustomAccNo = hAccounts.CustomAccNo ?? "", No = hAccounts.No, BusinessType = Constants.YYXM15 });
                        if (lxf.Count > 0)
                        {
                            foreach (Models.Hotel.THAccounts qusd in lxf)
                            {
                                ny = ny + qusd.Money;
                            }
                        }
                        if (ny > 0)
                        {
                            Models.User.TUOrderRela order = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(new MELREVIO.Server.Models.User.TUOrderRela { Hotelcode = hotelCode, OrderNo = hAccounts.No }).FirstOrDefault();
                            if (order != null)
                            {
                                if (order.InvoicState == "0" || order.InvoicState == "1")
                                {
                                    List<Models.Hotel.THAccounts> ys1 = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new Models.Hotel.THAccounts { HotelCode = hotelCode, CustomAccNo = hAccounts.CustomAccNo ?? "", No = hAccounts.No, BusinessType = Constants.YYXM12 });
                                    if (ys1.Count > 0)
                                    {
                                        foreach (Models.Hotel.THAccounts ysys in ys1)
                                        {
                                            ys = ys + ysys.Money;
                                        }
                                    }


                                    // With YYXM15 entries present and invoice state "0" or "1",
                                    // only the part of ys plus money above ny is added back to
                                    // consumption, capped at money. Example: ys 50, money 30, ny
                                    // 60 gives same 20, below 30, so 20 is added; with ny 90, 80
                                    // is not above 90 and t.ConsumeMoney is left unassigned.
                                    if (ny < ys + money)
                                    {
                                        float? consumerMoneyAdd = 0;//增加消费金额

                                        float? same = (ys ?? 0) + (money ?? 0) - (ny ?? 0);
                                        if (same > money)
                                        {
                                            consumerMoneyAdd = money;
                                        }
                                        else
                                        {
                                            consumerMoneyAdd = same;
                                        }



                                        t.ConsumeMoney = consumeMoney + consumerMoneyAdd;
                                    }
                                }
                                else
                                {
                                    // Any other invoice state adds the full amount.
                                    t.ConsumeMoney = consumeMoney + money;
                                }
                            }
                            else
                            {
                                // No order found: the full amount is added.
                                t.ConsumeMoney = consumeMoney + money;
                            }
                        }
                        else
                        {
                            // No YYXM15 entries: the full amount is added.
                            t.ConsumeMoney = consumeMoney + money;
                        }
                        #endregion


                        // Total consumption drops by the original amount; the update uses t, which
                        // carries only the fields set in this block.
                        t.TotalConsume = (tUMember.TotalConsume ?? 0) - (money ?? 0);
                        BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.UpdateUMember(t, QlyHotelCode, hotelCode);


                        // The unit account is found by Third holding the original entry's id.
                        MELREVIO.Server.Models.Hotel.THUnitAccount THUnitAccountInfo = BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.SearchHUnitAccount(new MELREVIO.Server.Models.Hotel.THUnitAccount { HotelCode = hotelCode, Third = id.ToString() }).FirstOrDefault();
                        MELREVIO.Server.Models.Hotel.THUnitAccount unitobj = new Models.Hotel.THUnitAccount();
                        // unitobj now refers to the fetched object and the new instance is
                        // dropped, so THUnitAccountInfo.Id below is still the fetched record's own
                        // Id when RichId is set.
                        unitobj = THUnitAccountInfo;
                        // Third is switched to the new reversal record's id and the amount
                        // negated.
                        unitobj.Third = result.ToString();
                        unitobj.Money = -(money ?? 0);
                        unitobj.Red = 1;
                        unitobj.RichId = THUnitAccountInfo.Id;
                        unitobj.IsSettle = 0;
                        BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(unitobj).longtobool();//消费金额进入
                    }

                }
                else if (hAccounts.BusinessType.Equals(Constants.YYXM3) || hAccounts.BusinessType.Equals(Constants.YYXM4) || hAccounts.BusinessType.Equals(Constants.YYXM5) || hAccounts.BusinessType.Equals(Constants.YYXM6))
                {
                    if (hAccounts.BusinessType.Equals(Constants.YYXM3) || hAccounts.BusinessType.Equals(Constants.YYXM4))
                    {
                        #region 新税单变动
                        // Same lookup by Third, but only Money and IsSettle change; Third, Red and
                        // RichId keep the fetched values.
                        MELREVIO.Server.Models.Hotel.THUnitAccount THUnitAccountInfo = BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.SearchHUnitAccount(new MELREVIO.Server.Models.Hotel.THUnitAccount { HotelCode = hotelCode, Third = id.ToString() }).FirstOrDefault();
                        MELREVIO.Server.Models.Hotel.THUnitAccount unitobj = new Models.Hotel.THUnitAccount();

                        unitobj = THUnitAccountInfo;
                        unitobj.Money = -(money ?? 0);
                        unitobj.IsSettle = 0;
                        BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(unitobj).longtobool();  //消费金额转出直接生成新税单
                        #endregion
                    }
                }
                else if (hAccounts.BusinessType == Constants.YYXM23)
                {

                    //单笔账务退货回退库存
                    MELREVIO.Server.Models.Depot.TWGoodsStore w = new Models.Depot.TWGoodsStore();
                    // The goods code is taken from PaymentMethod and the warehouse from
                    // WarehouseCode; a missing warehouse throws ERROR3.
                    w.GoodsCode = hAccounts.PaymentMethod;
                    w.HotelCode = hotelCode;
                    w.WarehouseCode = hAccounts.WarehouseCode;
                    if (w.WarehouseCode == null)
                    {
                        throw new Exception(Constants.ERROR3); //如果没有指定默认仓库，请先指定默认仓库
                    }
                    List<MELREVIO.Server.Models.Depot.TWGoodsStore> tWGoodsStoreList = BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.SearchWGoodsStore(w);
                    MELREVIO.Server.Models.Depot.TWGoodsStore WGoodsStore1 = new Models.Depot.TWGoodsStore();
                    WGoodsStore1.GoodsCode = hAccounts.PaymentMethod;

                    // Each pass overwrites WGoodsStore1, so only the last matching stock row is
                    // written: its quantity grows by num and its total amount by the original
                    // money. With no match, only GoodsCode is set before the update.
                    foreach (MELREVIO.Server.Models.Depot.TWGoodsStore WGoodsStore in tWGoodsStoreList)
                    {
                        WGoodsStore1.Id = WGoodsStore.Id;
                        WGoodsStore1.StoreNum = WGoodsStore.StoreNum + num;
                        WGoodsStore1.GoodsCode = WGoodsStore.GoodsCode;

                        WGoodsStore1.TotalAmount = WGoodsStore.TotalAmount + System.Convert.ToDecimal(money);

                    }
                    BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.UpdateWGoodsStore(WGoodsStore1);

                    MELREVIO.Server.Models.Depot.TWSale sale1 = new Models.Depot.TWSale();
                    sale1.GoodsCode = hAccounts.SerialNo;
                    sale1.HotelCode = hotelCode;
                    sale1.Num = (double)(-(int)money);  //冲调数据
                    sale1.Remark = "冲调数据";

                }
                // Returned whichever branch ran, including when no reversal record was written.
                return Constants.SUCCESS;
            }
            catch (Exception e)
            {
                // Callers get a new Exception with the message text only; the original exception
                // type and stack trace are not carried along.
                throw new Exception(e.Message);
            }
        }


    }
}
