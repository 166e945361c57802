/*
 * Posts a reversing (red) entry against a stored hotel account record and then undoes the side
 * effects the original posting had. SaveRichHAccounts first refuses certain business types and
 * loads the original row by Id. For YYXM6 it first reverses the paired YYXM5 row through a nested
 * call to itself. It then writes one negated row linked back through RichId, for a full reversal
 * when Flag is "1" or a partial one when Flag is "2", and marks the original's AccAttr. Depending
 * on the business type it then adjusts the member's balances, the linked unit-account row, or
 * warehouse sale and stock rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using MELREVIO.Server.Business;
using MELREVIO.Server.Common;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Models.Hotel;
using System.Web.Script.Serialization;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Service.Common;

namespace MELREVIO.Server.Service.Hotel.Impl
{
    public partial class HotelService : BaseService, IBankAccountService, IDeptService, IEmplService, IUserService, IUserHotelService,
        IPermissionService, IRoleService, IRolePermService, IUserRoleService, IHotelService, IHLinkService, IUpdateLogService,
        ISysConstantService, IThStandardService, IHAccounts, IHBusinessService, IHBusinessRemarkService, IHSettlementService, IHShiftService,
        IHModuleConstService, IHCheckinAnalysisByGuestService, IHUnitAccountService, IHXmlUpdownService, IGetServerTime,
        ISysHzService, IHBillNoMaintenanceService, IHBillRelatedService, IHPrintHistoryService, IHMessageService, IHInvoiceRecordsService,
        IHEventMainService, IHEventPointExchRoomLogService, IHGuestcontrolService, IHCheckinAnalysisByRoomtypeService,
        IHCheckinAnalysisbyStandandServive, IHAccountBookService

    {
        /// <summary>
        /// 保存账务信息(富账务模式)
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <param name="flag"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public string SaveRichHAccounts(THAccounts hAccounts, string flag, string info)
        {
            // A normal return always carries SUCCESS, because every rejection leaves the method as
            // an exception.
            string result = Constants.SUCCESS;
            try
            {
                // Only the length of this sample is used. A room-charge detail at least this long
                // that also contains a hyphen has the shape of a stay-period room charge and
                // cannot be reversed.
                string billDetailSample = "15/07/20 14:21-15/07/21 14:01房费";
                // This check runs before the reason is appended to BusinessDetail, so it sees the
                // caller's detail text; a null detail counts as empty here.
                if (hAccounts.BusinessType == "YW-JS-GZ-GFR" || hAccounts.BusinessType == "YW-JS-GZ-GFC" 
                    || (hAccounts.BusinessType.StartsWith("YW-SR-FF") && (hAccounts.BusinessDetail ?? "").Length >= billDetailSample.Length
                    && hAccounts.BusinessDetail.Contains('-')))
                {
                    throw new Exception("该条账务不能冲调");
                }
                // The requested amount is captured before hAccounts.Money is negated below, with
                // null becoming 0. The member and unit-account steps use this positive figure:
                // reversing 50 writes a row of -50 but raises the member overage by 50.
                float? money = hAccounts.Money ?? 0;
                // This is the original record's id. It becomes the RichId of a partial reversal
                // and is the key, as text, that finds the linked unit-account row.
                long? id = hAccounts.Id;
                string hotelCode = hAccounts.HotelCode;
                // A missing hotel code falls back to the current user's hotel. It is written back
                // so that the saved row and every later query use the same code.
                if (string.IsNullOrEmpty(hotelCode))
                {
                    hotelCode = Common.User.GetUser().HotelCode;
                }
                hAccounts.HotelCode = hotelCode;
                // The reason is appended after the guard check. A null Info still adds the label
                // with nothing after it.
                hAccounts.BusinessDetail += ",原因：" + hAccounts.Info;
                //自增ID默认为-1
                long richId = -1;
                //根据ID查询账务信息
                THAccounts accounts = new THAccounts();
                // This object is an update template for the original row: Id selects the row, Red
                // is set to 1, and each branch below fills AccAttr before UpdateHAccounts.
                accounts.Red = 1;
                accounts.Id = hAccounts.Id;
                THAccounts temp = new THAccounts();
                temp.Id = hAccounts.Id;
                // temp1 is the stored original. Its CustomAccNo, Money and Num drive the YYXM6
                // lookup and both partial-reversal limits.
                THAccounts temp1 = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(temp).FirstOrDefault<THAccounts>();
                // For YYXM6 the counterpart row must be reversed first. It is found by the
                // original's CustomAccNo used as its No, in the same hotel, with type YYXM5 and
                // the original's Money.
                if (hAccounts.BusinessType.Equals(Constants.YYXM6))
                {
                    TUOrderRela uorder = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(new TUOrderRela { Hotelcode = hotelCode, OrderNo = temp1.CustomAccNo }).FirstOrDefault<TUOrderRela>();
                    // An order whose invoice state is "2" or "3" blocks the reversal before
                    // anything is written.
                    if (uorder != null && (uorder.InvoicState == "2" || uorder.InvoicState == "3"))
                    {
                        throw new Exception("该条账务不能冲调");
                    }
                    THAccounts havAccounts = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts { No = temp1.CustomAccNo, HotelCode = hotelCode, BusinessType = Constants.YYXM5, Money = temp1.Money }).FirstOrDefault<THAccounts>();
                    if (havAccounts == null)
                    {
                        // Without a matching counterpart the whole reversal fails, and nothing has
                        // been written yet.
                        throw new Exception("冲调失败！");
                    }
                    // The counterpart is reversed with this request's amount and Flag, so a
                    // partial reversal here also partially reverses the counterpart. Its rows are
                    // saved before this record's own reversal is written.
                    havAccounts.Money = hAccounts.Money;
                    havAccounts.Flag = hAccounts.Flag;
                    havAccounts.Info = "代付方冲调代付账务";
                    this.SaveRichHAccounts(havAccounts, null, null);
                }
                //全冲
                if (hAccounts.Flag.Equals("1"))
                {
                    // Any row whose RichId points at this record means an earlier full or partial
                    // reversal exists, so a full reversal is refused.
                    THAccounts temp_RichId = new THAccounts();
                    temp_RichId.RichId = hAccounts.Id;
                    List<THAccounts> temp_RichIds = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(temp_RichId);
                    if (temp_RichIds.Count > 0)
                    {
                        throw new Exception("被冲调过的数据不能再进行完全冲调");
                    }
                    // For a full reversal the original is marked ZSX0. The new row gets ZSX4 and
                    // points back through RichId.
                    accounts.AccAttr = Constants.ZSX0;
                    BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.UpdateHAccounts(accounts);
                    hAccounts.Red = 1;
                    hAccounts.AccAttr = Constants.ZSX4;
                    hAccounts.RichId = hAccounts.Id;
                    // Money is negated, so an original of 120 produces a row of -120.
                    hAccounts.Money = -hAccounts.Money;
                    // Positive room nights are negated (2 becomes -2); zero, negative or null
                    // values are kept as they are.
                    hAccounts.RoomNightNo = hAccounts.RoomNightNo > 0 ? 0 - hAccounts.RoomNightNo : hAccounts.RoomNightNo;
                    // richId is the id of the inserted reversal row, and the YYXM12 unit-account
                    // step records it in Third. If Flag is neither "1" nor "2", no row is
                    // inserted, richId stays -1 and the business-type steps below still run.
                    richId = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SaveHAccounts_id(hAccounts);
                }
                //部分冲
                else if (hAccounts.Flag.Equals("2"))
                {
                    // Consumption types are limited by quantity rather than money. Earlier
                    // reversal rows store Num unnegated, because only Money is flipped at the save
                    // below.
                    if (hAccounts.BusinessType.StartsWith("YW-SR-XF"))
                    {
                        THAccounts temp1_RichId = new THAccounts();
                        temp1_RichId.RichId = id;
                        List<THAccounts> temp1_RichIds = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(temp1_RichId);
                        float tempNum = 0;
                        foreach (var item in temp1_RichIds)
                        {
                            tempNum += (float)item.Num;
                        }
                        // Prior reversed quantities plus the request may not exceed the original
                        // Num. For example, with an original of 5 and earlier reversals of 2 and
                        // 1, a request of 3 is refused because 6 > 5, while 2 passes.
                        if (hAccounts.Num + tempNum > temp1.Num)
                        {
                            throw new Exception("冲调数不能大于总数");
                        }
                        // A partial reversal marks the original ZSX5 instead of ZSX0, so later
                        // partial reversals stay possible and a full reversal is blocked by the
                        // RichId check.
                        accounts.AccAttr = Constants.ZSX5;
                        BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.UpdateHAccounts(accounts);
                        hAccounts.Red = 1;
                        hAccounts.AccAttr = Constants.ZSX4;
                        hAccounts.RichId = id;
                        THAccounts temp2 = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts { Id = hAccounts.Id }).FirstOrDefault<THAccounts>();
                        hAccounts.Num = hAccounts.Num;
                        hAccounts.Money = -hAccounts.Money;
                        // Unlike a full reversal, a partial one clears positive room nights to
                        // null instead of negating them.
                        hAccounts.RoomNightNo = (hAccounts.RoomNightNo > 0 ? null : hAccounts.RoomNightNo);
                        richId = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SaveHAccounts_id(hAccounts);
                    }
                    else
                    {
                        // Other types are limited by money. Earlier reversal rows hold negative
                        // Money, so the original plus their sum is the amount still open.
                        float temTotalMoney = 0;
                        temTotalMoney += (float)temp1.Money;
                        THAccounts temp1_RichId = new THAccounts();
                        temp1_RichId.RichId = id;
                        List<THAccounts> temp1_RichIds = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(temp1_RichId);
                        float tempTotalMoney1 = 0;
                        foreach (var item in temp1_RichIds)
                        {
                            tempTotalMoney1 += (float)item.Money;
                        }
                        // For example, with an original of 100 and earlier reversals of -30 and
                        // -20, 50 is still open: a request of 60 is refused and 50 is accepted.
                        if (hAccounts.Money > (tempTotalMoney1 + temTotalMoney))
                        {
                            throw new Exception("冲调数不能大于总数");
                        }
                        accounts.AccAttr = Constants.ZSX5;
                        BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.UpdateHAccounts(accounts);
                        hAccounts.Red = 1;
                        hAccounts.AccAttr = Constants.ZSX4;
                        hAccounts.RichId = id;
                        hAccounts.Money = -hAccounts.Money;
                        hAccounts.RoomNightNo = (hAccounts.RoomNightNo > 0 ? null : hAccounts.RoomNightNo);
                        richId = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SaveHAccounts_id(hAccounts);
                    }
                }
                //会员卡消费
                if (hAccounts.BusinessType.Equals(Constants.YYXM12) || hAccounts.BusinessType.Equals(Constants.YYXM15))
                {
                    // YYXM12 and YYXM15 rows name the member by account number in CustomAccNo. For
                    // YYXM15 the block below only performs lookups and updates nothing.
                    TUMember uMenber = new TUMember();
                    uMenber.AccNo = hAccounts.CustomAccNo;
                    //会员已删除时以空会员代之：Id 为 0，不改任何会员，账务照冲
                    TUMember uTempMenber = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(uMenber).FirstOrDefault<TUMember>() ?? new TUMember();
                    // First throws if the hotel record is missing, and that aborts after the
                    // reversal row has already been saved.
                    string qlyhotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).First<THHotel>().QlyHotelCode;
                    //会员消费额
                    float conMoney = 0;
                    //会员余额
                    float overMoney = 0;
                    conMoney = uTempMenber.ConsumeMoney ?? 0;
                    overMoney = uTempMenber.Overage ?? 0;
                    uMenber.Id = uTempMenber.Id ?? 0;
                    // Overage rises by the reversed amount, so 200 with 50 reversed becomes 250.
                    if (hAccounts.BusinessType.Equals(Constants.YYXM12))
                    {
                        //会员余额=会员余额+消费金额
                        uMenber.Overage = (overMoney + (money ?? 0));
                        //会员消费额=会员消费额+消费金额
                        #region 会员消费额计算
                        //查询有效金额
                        List<THAccounts> aYH = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts { HotelCode = hotelCode, CustomAccNo = hAccounts.CustomAccNo == null ? "" : hAccounts.CustomAccNo, No = hAccounts.No, BusinessType = Constants.YYXM15 });
                        //单数金额
                        float? dMoney = 0;
                        //开票数金额
                        float? kMoney = 0;
                        // dMoney sums the YYXM15 rows of the same member and order number.
                        if (aYH.Count > 0)
                        {
                            foreach (THAccounts acc in aYH)
                            {
                                dMoney += acc.Money;
                            }
                        }
                        //查询是否已开票
                        if (dMoney > 0)
                        {
                            TUOrderRela uorder = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(new TUOrderRela { Hotelcode = hotelCode, OrderNo = hAccounts.No }).FirstOrDefault<TUOrderRela>();
                            if (uorder != null)
                            {
                                //已开票
                                if (uorder.InvoicState == "0" || uorder.InvoicState == "1")
                                {
                                    //查询消费总金额
                                    List<THAccounts> aYHMoney = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts { HotelCode = hotelCode, CustomAccNo = hAccounts.CustomAccNo == null ? "" : hAccounts.CustomAccNo, No = hAccounts.No, BusinessType = Constants.YYXM12 });
                                    if (aYHMoney.Count > 0)
                                    {
                                        foreach (THAccounts acc in aYHMoney)
                                        {
                                            kMoney += acc.Money;
                                        }
                                    }
                                    //如果单数金额<(开票金额+消费金额),未开票金额=开票金额+消费金额-单数金额,否则未开票金额=消费金额
                                    if ((dMoney) < (kMoney + (money ?? 0)))
                                    {
                                        float cMoney = 0;
                                        // For example, with dMoney 100, kMoney 80 and money 50,
                                        // cMoney is 30, so consumption rises by 30. With kMoney
                                        // 150, cMoney would be 100, which is capped at 50.
                                        cMoney = (kMoney ?? 0) + (money ?? 0) - (dMoney ?? 0);
                                        float lastMoney = 0;
                                        if (cMoney > (money ?? 0))
                                        {
                                            lastMoney = money ?? 0;
                                        }
                                        else
                                        {
                                            lastMoney = cMoney;
                                        }
                                        uMenber.ConsumeMoney = ((conMoney) + (lastMoney));
                                    }
                                    else
                                    {
                                        uMenber.ConsumeMoney = ((conMoney) + (money ?? 0));
                                    }
                                }
                                else
                                {
                                    uMenber.ConsumeMoney = ((conMoney) + (money ?? 0));
                                }
                            }
                            else
                            {
                                uMenber.ConsumeMoney = ((conMoney) + (money ?? 0));
                            }
                        }
                        else
                        {
                            uMenber.ConsumeMoney = ((conMoney) + (money ?? 0));
                        }
                        #endregion

                        // Lifetime total consumption goes down by the reversed amount, so 500
                        // becomes 450 after reversing 50.
                        uMenber.TotalConsume = ((uTempMenber.TotalConsume ?? 0) - (money ?? 0));
                        BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.UpdateUMember(uMenber, qlyhotelCode, hotelCode);
                        //冲掉单位账
                        THUnitAccount hUnitAccount = new THUnitAccount();
                        // The unit-account row tied to the original has the original's id in
                        // Third. The loaded object is reused, so all fields not set below come
                        // from that row.
                        THUnitAccount unitTemp = BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.SearchHUnitAccount(new THUnitAccount
                        {
                            HotelCode = hotelCode,
                            Third = id.ToString()
                        }).FirstOrDefault<THUnitAccount>();
                        if (unitTemp != null)
                        {
                        hUnitAccount = unitTemp;
                        // The copy points at the reversal row through Third and back at the source
                        // unit row through RichId. Its money is the negated request, its book code
                        // is cleared and it is marked unsettled.
                        hUnitAccount.Third = richId.ToString();
                        hUnitAccount.Money = 0 - money;
                        hUnitAccount.Red = 1;
                        hUnitAccount.RichId = unitTemp.Id;
                        hUnitAccount.AccountBookCode=null;
                        hUnitAccount.IsSettle = 0;
                        Utils.longtobool((BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(hUnitAccount)));
                        }
                    }
                }
                //修改旧的会员单位账目
                else if (hAccounts.BusinessType.Equals(Constants.YYXM3) || hAccounts.BusinessType.Equals(Constants.YYXM4) ||
                    hAccounts.BusinessType.Equals(Constants.YYXM5) || hAccounts.BusinessType.Equals(Constants.YYXM6))
                {
                    // For YYXM3 and YYXM4 the linked unit-account row is saved with negated money,
                    // and unlike the YYXM12 path its Third and RichId are left as they were. YYXM5
                    // and YYXM6 enter this branch but change nothing here.
                    if (hAccounts.BusinessType.Equals(Constants.YYXM3) || hAccounts.BusinessType.Equals(Constants.YYXM4))
                    {
                        THUnitAccount unitTemp = BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.SearchHUnitAccount(new THUnitAccount
                        {
                            HotelCode = hotelCode,
                            Third = id.ToString()
                        }).FirstOrDefault<THUnitAccount>();
                        THUnitAccount hUnitAccount = new THUnitAccount();
                        if (unitTemp != null)
                        {
                        hUnitAccount = unitTemp;
                        hUnitAccount.Money = 0 - money;
                        hUnitAccount.IsSettle = 0;
                        hUnitAccount.AccountBookCode=null;
                        Utils.longtobool((BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(hUnitAccount)));
                        }
                    }
                }
                else if (hAccounts.BusinessType.StartsWith("YW-SR-XF") && !string.IsNullOrEmpty(hAccounts.CustomAccNo))
                {
                    // CustomAccNo lists sale ids separated by commas. The reversed quantity is
                    // spread over these sales in the listed order, and each sale takes at most its
                    // own num.
                    string[] ids = hAccounts.CustomAccNo.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    // If Num is null, numTemp stays null, the comparison below is false, and each
                    // listed sale is reversed for its full quantity.
                    double? numTemp = hAccounts.Num == null ? (double?)null : Convert.ToDouble(hAccounts.Num);
                    foreach (string tmpId in ids)
                    {
                        TWSale wSale = new TWSale();
                        // A non-numeric id makes Convert.ToInt64 throw, which fails the whole
                        // call.
                        Hashtable modelTemp = BusinessDataAccessFacade.BusinessFacade.WSaleBusiness.SearchWSale(new TWSale { Id = Convert.ToInt64(tmpId) }).FirstOrDefault<Hashtable>();
                        if (modelTemp != null)
                        {
                            double? tempNum = Convert.ToDouble(modelTemp["num"].ToString());
                            // For example, with Num 5 and sales of 3 and 4, the first takes 3 and
                            // leaves 2, and the second takes 2 and leaves 0. Any later sale then
                            // takes 0 and its batch loop stops at once.
                            if (tempNum >= numTemp) { tempNum = numTemp; numTemp = 0; }
                            else
                            {
                                numTemp = numTemp - tempNum;
                            }
                            // The reversal sale copies warehouse, goods, price, time and seller
                            // from the original sale; Num and Cost are set for each batch below.
                            wSale.WarehouseCode = modelTemp["warehouse_code"].ToString();
                            wSale.GoodsCode = modelTemp["goods_code"].ToString();
                            wSale.HotelCode = hotelCode;
                            wSale.Price = Convert.ToSingle(modelTemp["price"].ToString());
                            wSale.Cost = Convert.ToSingle(modelTemp["cost"].ToString());
                            wSale.SaleTime = Convert.ToDateTime(modelTemp["sale_time"].ToString());
                            wSale.Seller = modelTemp["seller"].ToString();
                            // Stock batches are matched by goods, warehouse, hotel and an in-price
                            // equal to the sale's cost.
                            TWGoodsInDetail modelTemp2 = new TWGoodsInDetail();
                            modelTemp2.WarehouseCode = modelTemp["warehouse_code"].ToString();
                            modelTemp2.GoodsCode = modelTemp["goods_code"].ToString();
                            modelTemp2.HotelCode = hotelCode;
                            modelTemp2.InPrice = Convert.ToSingle(modelTemp["cost"].ToString());
                            List<TWGoodsInDetail> modelList = BusinessDataAccessFacade.BusinessFacade.WGoodsInDetailBusiness.SearchWGoodsInDetailByGoodsCode(modelTemp2);
                            if (modelList != null)
                            {
                                for (int j = 0; j < modelList.Count; j++)
                                {
                                    TWGoodsInDetail modelWGoodsInDetail = modelList[j];
                                    double? outNumTemp = modelList[j].OutNum;
                                    float? inPriceTemp = modelList[j].InPrice;
                                    double? outNumModelTemp = 0;
                                    double? realOutNumTemp = 0;
                                    // The loop stops as soon as the quantity for this sale is
                                    // fully assigned; batches with nothing out are skipped.
                                    if (!(tempNum > 0)) break;
                                    //已经出库的数量大于0
                                    if (outNumTemp > 0)
                                    {
                                        //入库数量大于需要出库的数量
                                        if (outNumTemp >= tempNum)
                                        {
                                            // Each batch gives back at most what it has out. For
                                            // example, with 3 needed and a batch out 2, that batch
                                            // returns 2 and drops to 0, and a next batch out 5
                                            // returns 1 and keeps 4.
                                            outNumModelTemp = outNumTemp - tempNum;
                                            realOutNumTemp = tempNum;
                                            tempNum = tempNum - tempNum;
                                        }
                                        //已经出库的数量小于需要出库的数量
                                        else
                                        {
                                            outNumModelTemp = outNumTemp - outNumTemp;
                                            realOutNumTemp = outNumTemp;
                                            tempNum = tempNum - outNumTemp;
                                        }
                                        // One negative sale row is written per batch, costed at
                                        // that batch's in-price.
                                        wSale.Num = -realOutNumTemp;
                                        wSale.Cost = inPriceTemp;
                                        BusinessDataAccessFacade.BusinessFacade.WSaleBusiness.SaveWSale(wSale);

                                        modelWGoodsInDetail.OutNum = outNumModelTemp;
                                        BusinessDataAccessFacade.BusinessFacade.WGoodsInDetailBusiness.UpdateWGoodsInDetail(modelWGoodsInDetail);
                                        //修改库存表
                                        TWGoodsStore goodsStore = new TWGoodsStore();
                                        goodsStore.GoodsCode = wSale.GoodsCode;
                                        goodsStore.HotelCode = hotelCode;
                                        goodsStore.WarehouseCode = wSale.WarehouseCode;
                                        TWGoodsStore goodsStoreTemp = BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.SearchWGoodsStore(goodsStore).FirstOrDefault<TWGoodsStore>();
                                        if (goodsStoreTemp != null)
                                        {
                                            // Stock rises by the returned quantity, and the total
                                            // amount by that quantity times the in-price; for
                                            // example, 2 at 8.5 adds 17. A missing store row is
                                            // skipped.
                                            goodsStoreTemp.StoreNum = goodsStoreTemp.StoreNum + realOutNumTemp;
                                            goodsStoreTemp.TotalAmount = Convert.ToDecimal((double)goodsStoreTemp.TotalAmount + realOutNumTemp * inPriceTemp);
                                            BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.UpdateWGoodsStore(goodsStoreTemp);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                result = Constants.SUCCESS;
            }
            catch (Exception ex)
            {
                // Callers receive a plain Exception carrying only the message text, such as
                // 冲调数不能大于总数, without the original exception type or stack trace.
                throw new Exception(ex.Message);
            }
            return result;
        }
    }
}
