/*
 * Records several kinds of hotel account entries and totals a guest's entries into balances, all
 * through BusinessDataAccessFacade and the logged-in user from Common.User. Minibar saving walks a
 * batch of entries: for each item that is not excluded it checks and sells matching minibar stock,
 * then saves the entry. Deposit saving can move member money from available to frozen before
 * saving, restores it if the save reports failure, and then writes a check-in log. Reservation
 * deposit saving stores the entry and then re-saves the matching reservation. Each method puts the
 * user's hotel code on an entry that lacks one, and most rethrow failures as a new Exception
 * carrying only the message. The balance query sorts entries into Hashtable buckets by
 * business-type code and derives spend, receipt and receivable totals from them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Business.Hotel;
using log4net;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Service.Hotel;
using MELREVIO.Server.Service.Depot;
using MELREVIO.Server.Service.User;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Models.User;
using MsgPush.Contract;
using System.ServiceModel;
using MELREVIO.Server.DataAccess.Hotel.Impl;
using JsonObject = System.Collections.Generic.Dictionary<string, object>;
using JsonArray = System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>>;
using System.Security.Cryptography;
using Constants = MELREVIO.Server.Common.Constants;

namespace MELREVIO.Server.Service.Hotel.Impl
{
    /// <summary>
    /// 酒店服务实现类
    /// </summary>
    public partial class HotelService : BaseService, IBankAccountService, IDeptService, IEmplService, IUserService, IUserHotelService, IPermissionService, IRoleService, IRolePermService,
IUserRoleService, IHotelService, IHLinkService, IUpdateLogService, ISysConstantService, IThStandardService, IHAccounts, IHBusinessService, IHBusinessRemarkService,
      IHSettlementService, IHShiftService, IHModuleConstService, IHCheckinAnalysisByGuestService, IHUnitAccountService, IHXmlUpdownService, IGetServerTime, ISysHzService,
IHBillNoMaintenanceService, IHBillRelatedService, IHPrintHistoryService, IHMessageService, IHInvoiceRecordsService, IHEventMainService, IHEventPointExchRoomLogService, IHGuestcontrolService,
IHCheckinAnalysisByRoomtypeService, IHCheckinAnalysisbyStandandServive, IHAccountBookService
    {
        #region 账单相关实现类

        /// <summary>
        /// 保存多笔账务信息
        /// </summary>
        /// <param name="hAccounts">账务信息</param>
        /// <returns></returns>
        public string SaveMinibarHAccounts(IList<THAccounts> hAccounts)
        {
            // The user is read once, and its hotel code and name are used for every item in the
            // batch.
            THUser lhu = Common.User.GetUser();
            string hotelCode = lhu.HotelCode;
            string userName = lhu.Name;
            
            // One timestamp is shared by every sale recorded in this call, so all items of a batch
            // carry the same SaleTime.
            DateTime saleTime = DateTime.Now;
            long tradeNo = 0;
            // Items are handled in list order, and nothing here undoes earlier items. If an item
            // throws, the entries already saved and the sales already made for earlier items stay
            // in place.
            foreach (THAccounts account in hAccounts)
            {
                // 前台的单条消费明细
                if (string.IsNullOrEmpty(account.HotelCode))
                {
                    // Only fills a missing code. An entry that already names a hotel keeps it.
                    account.HotelCode = hotelCode;
                }
                //酒水小商超销售
                if (!account.BusinessType.Equals(Constants.YYXM10))
                {
                    // Entries whose BusinessType equals YYXM10 skip this stock block and are saved
                    // directly. For the rest, the goods code comes from the entry's PaymentMethod,
                    // and only minibar-sale rows in a minibar warehouse are matched.
                    TWGoodsStore gsQuery = new TWGoodsStore
                    {
                        GoodsCode = account.PaymentMethod,
                        MiniSale = 1,
                        WarehouseCode = account.WarehouseCode,
                        IsMinibarWarehouse=1
                    };
                    List<TWGoodsStore> list = BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.SearchWGoodsStore(gsQuery);
                    // With no matching stock row the item fails with ERROR3 before its entry is
                    // saved.
                    if (list.Count < 1)
                    {
                        throw new Exception(Constants.ERROR3);
                    }
                    // Every matching row produces its own sale of account.Num. For example, two
                    // matching rows with Num 2 record two sales of 2 each.
                    foreach (TWGoodsStore gs in list)
                    {
                        // gsQuery now points at the same object as gs. The decrement below
                        // therefore changes gs in memory, but gs itself is not passed to
                        // GoodsSale.
                        gsQuery = gs;
                        //更改库存数量
                        gsQuery.StoreNum = gsQuery.StoreNum - account.Num;
                        // Stock may go below zero only when SaleByZero is nonzero. Example:
                        // StoreNum 1 and Num 3 give -2, which throws ERROR6 when SaleByZero is 0.
                        if (gsQuery.StoreNum < 0 && gsQuery.SaleByZero == 0)
                        {
                            throw new Exception(Constants.ERROR6);
                        }
                        // The goods-store service is resolved from the container by the name
                        // WWarehouseService for each row.
                        IWGoodsStoreService wGoodsStoreService = SpringContextHolder<IWGoodsStoreService>.GetObject("WWarehouseService");
                        //走货
                        float currentCredits = 0;
                        // Price is the unit price derived from the entry total. Example: Money 30
                        // and Num 3 give Price 10.
                        var sale = new TWSale
                        {
                            GoodsCode = gs.GoodsCode,
                            HotelCode = gs.HotelCode,
                            Num = account.Num ,
                            SaleTime = saleTime,
                            Seller = userName,
                            WarehouseCode = gs.WarehouseCode,
                            Price = (account.Money / account.Num)
                        };
                       
                        // accNo is not declared in this method, so it is state of the HotelService
                        // instance. It is reset to an empty string for each sold row.
                        accNo = "";
                        // This always holds at this point, because the opposite case already threw
                        // at the ERROR6 check.
                        if (gsQuery.StoreNum >= 0 || gsQuery.SaleByZero != 0)
                        {
                            wGoodsStoreService.GoodsSale(gs.WarehouseCode, sale, out currentCredits, out tradeNo);
                        }
                    }
                }

                // For YYXM10 items, which skip the stock block, CustomAccNo takes whatever accNo
                // already held, such as the empty string left by an earlier minibar item in the
                // same batch.
                account.CustomAccNo = accNo;

                // The entry is saved only after its stock sales succeed. A false result stops the
                // whole batch with ERROR0.
                bool ok = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SaveHAccounts(account);
                
                if (!ok)
                {
                    throw new Exception(Constants.ERROR0);
                }
            }
            // Reached only when every item was saved.
            return Constants.SUCCESS;
        }

        /// <summary>
        /// 保存押金账务信息
        /// </summary>
        /// <param name="hAccounts">账务信息</param>
        /// <returns></returns>
        public string SaveYjAccounts(THAccounts hAccounts)
        {
            try
            {
                // The user's hotel code drives both the mismatch log below and the member update.
                string hotelCode = Common.User.GetUser().HotelCode;
                if (hAccounts.HotelCode != hotelCode)
                {
                    // A differing hotel code is only logged. The entry keeps its own code and
                    // processing continues.
                    log.Info("收取押金记录酒店代码:----AccountHotelCode值:" + hAccounts.HotelCode + "----UserHotelCode值:" + hotelCode);
                }
                // Blank or whitespace codes are replaced, unlike the other methods, which replace
                // only null or empty codes. The qlyCode lookup that follows uses the user's hotel
                // code, not the entry's, and First throws when no hotel matches.
                if (string.IsNullOrWhiteSpace(hAccounts.HotelCode))
                {
                    hAccounts.HotelCode = hotelCode;
                }
                //查询酒店旗航编码
                string qlyCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hotelCode }).First().QlyHotelCode;
                // Stays null unless the member branch runs. A non-null value marks that member
                // balances were changed and may need restoring.
                TUMember rollbackMember = null;
                // For YYXM15 entries the deposit is taken from a member account found by
                // CustomAccNo before the entry is saved.
                if (hAccounts.BusinessType.Equals(Constants.YYXM15))
                {
                    // 查询会员信息
                    TUMember member = new TUMember
                    {
                        AccNo = hAccounts.CustomAccNo
                    };
                    List<TUMember> memberList = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(member);
                    // No member with that account number fails with ERROR3 before anything is
                    // changed.
                    if (memberList.Count < 1)
                    {
                        throw new Exception(Constants.ERROR3);//没有查询出会员
                    }
                    // 可用金额  
                    if ((((float?)memberList[0].ConsumeMoney) ?? 0) - ((float?)hAccounts.Money ?? 0) < 0)
                    {
                        // Thrown when available ConsumeMoney minus Money is below zero. Null
                        // values count as 0, so a null Money always passes.
                        throw new Exception("可用金额不足");
                    }
                    // The amount moves from available to frozen. Example: ConsumeMoney 500,
                    // FreezeMoney 0 and Money 200 give ConsumeMoney 300 and FreezeMoney 200.
                    member = new TUMember
                    {
                        Id = memberList[0].Id,
                        // 冻结金额
                        FreezeMoney = ((float?)memberList[0].FreezeMoney ?? 0) + ((float?)hAccounts.Money ?? 0),
                        // 可用余额 
                        ConsumeMoney = ((float?)memberList[0].ConsumeMoney ?? 0) - ((float?)hAccounts.Money ?? 0)
                    }; 
                    // Snapshot of the balances before the move, with nulls as 0, used to put the
                    // member back if the entry save fails.
                    rollbackMember = new TUMember
                    {
                        Id = memberList[0].Id,
                        FreezeMoney = ((float?)memberList[0].FreezeMoney ?? 0),
                        ConsumeMoney = ((float?)memberList[0].ConsumeMoney ?? 0)
                    };
                    //更新会员信息
                    bool OK = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.UpdateUMember(member, qlyCode, hotelCode);
                    // A failed member update stops with ERROR0 before the entry is saved.
                    if (!OK)
                    {
                        throw new Exception(Constants.ERROR0);
                    }
                }
                // 记账
                bool ok = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SaveHAccounts(hAccounts);
                // The restore runs only when SaveHAccounts returns false. If it throws, the catch
                // below rethrows without restoring, and the restore's own result is not checked.
                if (!ok && rollbackMember != null)
                {
                    BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.UpdateUMember(rollbackMember, qlyCode, hotelCode);
                }
                //保存入住日记信息
                if (ok)
                {
                    // This local log is the check-in record, not the logger used earlier in the
                    // method.
                    TUCheckInLog log = new TUCheckInLog();
                    log.HotelCode = hotelCode;
                    // The user is read again here to fill the log's IP and creator.
                    THUser user = Common.User.GetUser();
                    log.Ip = user.Ip;
                    log.Creater = user.Name;
                    log.RoomNo = hAccounts.RoomNo;
                    log.OrderNo = hAccounts.No;
                    TUOrder order = null;
                    // SearchUOrder is called twice, once to test for a match and once to take the
                    // first order.
                    if (BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder() { OrderNo = hAccounts.No }).Count() != 0)
                    {
                        order = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder() { OrderNo = hAccounts.No }).First();
                    }
                    // The entry's name is the fallback. A matching order's name replaces it.
                    log.Name = hAccounts.Name;
                    if (order != null)
                    {
                        log.Name = order.Name;
                    }
                    log.Price = hAccounts.Money;
                    log.BusinessType = Logtype.GetBusinesstype("账务日志", "押金");
                    log.BusinessDetail = "账务日志（押金：房间号：" + hAccounts.RoomNo + "押金类型：" + hAccounts.BusinessDetail + "押金金额:" + hAccounts.Money + ")";
                    // Takes the first two characters of the business type, so a type shorter than
                    // two characters throws here after the entry is already saved.
                    log.Bigbusinesstype = log.BusinessType.Substring(0, 2);
                    log.CreateTime = DateTime.Now;
                    // The log save result is not checked and does not affect the returned status.
                    BusinessDataAccessFacade.BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(log);
                }
                // A false save returns ERROR0 instead of throwing, after any member restore.
                return ok ? Constants.SUCCESS : Constants.ERROR0;
            }
            catch (Exception ex)
            {
                // Only the message survives. Callers get a plain Exception without the original
                // type or stack trace.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 提交订单保存押金账务信息
        /// </summary>
        /// <param name="hAccounts">账务信息</param>
        /// <returns></returns>
        public string SaveDjAccounts(THAccounts hAccounts)
        {
            try
            {
                // Only null or empty codes are replaced. A whitespace code is kept.
                if (string.IsNullOrEmpty(hAccounts.HotelCode))
                {
                    hAccounts.HotelCode = Common.User.GetUser().HotelCode;
                }
                // The entry is saved first. The reservation lookup runs only when the save
                // succeeds.
                bool ok =  BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SaveHAccounts(hAccounts);
                if (ok)
                {
                    //修改对应订单的支付状态
                    IUReserveService userReserveService = SpringContextHolder<IUReserveService>.GetObject("UserService");
                    // Both services are resolved from the container under the name UserService.
                    IUReserveRoomService reserveRoomService = SpringContextHolder<IUReserveRoomService>.GetObject("UserService");
                    // First throws when no reservation matches the hotel code and order number.
                    // That happens after the entry is saved, so the caller sees an error even
                    // though the entry is stored.
                    TUReserve tUReserve = userReserveService.SearchUReserve(new TUReserve() { Hotelcode=hAccounts.HotelCode,OrderNo= hAccounts.No}).First();
                    // The reservation is passed back as found. This method changes none of its
                    // fields before the call.
                    userReserveService.UpdateorAddUReserve(tUReserve);
                }
                // ERROR0 signals a false save result. Exceptions are rethrown by the catch.
                return ok ? Constants.SUCCESS : Constants.ERROR0;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 修改账务信息
        /// </summary>
        /// <param name="hAccounts">账务信息</param>
        /// <returns></returns>
        public bool UpdateHAccounts(THAccounts hAccounts)
        {
            try
            {
                if (string.IsNullOrEmpty(hAccounts.HotelCode))
                {
                    hAccounts.HotelCode = Common.User.GetUser().HotelCode;
                }
                // Returns the data layer's result directly. Only the hotel code is filled in here.
                return BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.UpdateHAccounts(hAccounts);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public string UpdateorAddHAccounts(THAccounts obj)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                // Unlike the other methods, this overwrites the hotel code even when the entry
                // already has one.
                obj.HotelCode = hotelCode;
                // Returns an empty string without calling the data layer.
                return "";
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// 通过酒店编码天标准编码查账务信息 - 房余额
        /// </summary>
        /// <param name="hAccounts">账务信息</param>
        /// <returns></returns>
        public IList<Hashtable> SelectHAccountsYuee(THAccounts hAccounts)
        {
            try
            {
                if (string.IsNullOrEmpty(hAccounts.HotelCode))
                {
                    // Fills the query's hotel code so the search is limited to the user's hotel
                    // when the caller gives none.
                    hAccounts.HotelCode = Common.User.GetUser().HotelCode;
                }
                // Every entry matching the query fields is totalled. An empty result leaves all
                // buckets at 0.
                List<THAccounts> hAccountsInfo = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(hAccounts);

                // All preset buckets start at boxed 0f, so their null checks below always pass.
                // Keys not listed here, such as unit, medi, md, zp, djq and zdy, return null from
                // the Hashtable indexer, so their sub-totals are skipped and only the shared
                // bucket is updated.
                Hashtable ht = new Hashtable
                {
                    { "ff", 0f },
                    { "sp", 0f },
                    { "cy", 0f },
                    { "hydb", 0f },
                    { "deposit", 0f },
                    { "xj", 0f },
                    { "yhk", 0f },
                    { "ysq", 0f },
                    { "hyk", 0f },
                    { "qtsk", 0f },
                    { "grc", 0f },
                    { "grr", 0f },
                    { "groupc", 0f },
                    { "groupr", 0f },

                    { "third", 0f },
                    { "alipay", 0f },
                    { "wechatpay", 0f }
                };

                foreach (THAccounts item in hAccountsInfo)
                {
                    // Entries with no business type or no amount are ignored entirely.
                    if (item.BusinessType == null)
                    {
                        continue;
                    }
                    if (item.Money is null)
                    {
                        continue;
                    }
                    // The amount is added or subtracted as stored, so its sign decides the
                    // direction within each bucket.
                    float ymoney = (float)item.Money;
                    // Codes must match exactly and case-sensitively. Any other code falls to the
                    // default branch.
                    switch (item.BusinessType.ToString())
                    {
                        // Room-charge codes sum into ff.
                        case "YW-SR-FF-QRZ":
                        case "YW-SR-FF-BRZ":
                        case "YW-SR-FF-ZD":
                        case "YW-SR-FF-FFZK":
                        case "YW-SR-FF-JCF":
                            if (ht["ff"] == null)
                            {
                                continue;
                            }
                            ht["ff"] = (float)ht["ff"] + ymoney;
                            break;
                        // Goods and sundry consumption codes sum into sp.
                        case "YW-SR-XF-KFB":
                        case "YW-SR-XF-PC":
                        case "YW-SR-XF-HY":
                        case "YW-SR-XF-DH":
                        case "YW-SR-XF-KL":
                        case "YW-SR-XF-QT":
                            if (ht["sp"] == null)
                            {
                                continue;
                            }
                            ht["sp"] = (float)ht["sp"] + ymoney;
                            break;
                        case "YW-SR-XF-CY":
                            if (ht["cy"] == null)
                            {
                                continue;
                            }
                            ht["cy"] = (float)ht["cy"] + ymoney;
                            break;

                        // Refund codes subtract the amount from the payment-method bucket.
                        case "YW-JS-TK-XJ":
                            if (ht["xj"] == null)
                            {
                                continue;
                            }

                            ht["xj"] = (float)ht["xj"] - ymoney;
                            break;
                        case "YW-JS-TK-YHK":
                            if (ht["yhk"] == null)
                            {
                                continue;
                            }

                            ht["yhk"] = (float)ht["yhk"] - ymoney;
                            break;
                        // Deposit and advance codes count twice: in their payment bucket and in
                        // deposit. Example: a cash deposit of 500 adds 500 to both xj and deposit.
                        case "YW-JS-YJ-XJ":
                        case "YW-JS-DJ-XJ":
                            if (ht["xj"] != null)
                            {
                                ht["xj"] = (float)ht["xj"] + ymoney;
                            }

                            if (ht["deposit"] == null)
                            {
                                continue;
                            }

                            ht["deposit"] = (float)ht["deposit"] + ymoney;

                            break;
                        case "YW-JS-YJ-YHK":
                        case "YW-JS-DJ-YHK":
                            if (ht["yhk"] != null)
                            {
                                ht["yhk"] = (float)ht["yhk"] + ymoney;
                            }

                            if (ht["deposit"] == null)
                            {
                                continue;
                            }

                            ht["deposit"] = (float)ht["deposit"] + ymoney;
                            break;
                        // ysq receives only these deposit codes and is not part of any derived
                        // total.
                        case "YW-JS-YJ-YSQ":
                        case "YW-JS-DJ-YSQ":
                            if (ht["ysq"] != null)
                            {
                                ht["ysq"] = (float)ht["ysq"] + ymoney;
                            }

                            if (ht["deposit"] == null)
                            {
                                continue;
                            }

                            ht["deposit"] = (float)ht["deposit"] + ymoney;
                            break;
                        // hydb is filled only by this code and is also counted in deposit.
                        case "YW-JS-YJ-HYDB":
                            if (ht["hydb"] != null)
                            {
                                ht["hydb"] = (float)ht["hydb"] + ymoney;
                            }

                            if (ht["deposit"] == null)
                            {
                                continue;
                            }

                            ht["deposit"] = (float)ht["deposit"] + ymoney;
                            break;
                        // Direct receipts add to their payment bucket only.
                        case "YW-JS-SK-XJ":
                            if (ht["xj"] == null)
                            {
                                continue;
                            }

                            ht["xj"] = (float)ht["xj"] + ymoney;
                            break;
                        case "YW-JS-SK-YHK":
                            if (ht["yhk"] == null)
                            {
                                continue;
                            }

                            ht["yhk"] = (float)ht["yhk"] + ymoney;
                            break;
                        case "YW-JS-SK-HYK":
                            if (ht["hyk"] == null)
                            {
                                continue;
                            }

                            ht["hyk"] = (float)ht["hyk"] + ymoney;
                            break;
                        // unit is not preset, so only qtsk grows for this code.
                        case "YW-JS-GZ-DW":
                            if (ht["unit"] != null)
                            {
                                ht["unit"] = (float)ht["unit"] + ymoney;
                            }

                            if (ht["qtsk"] == null)
                            {
                                continue;
                            }

                            ht["qtsk"] = (float)ht["qtsk"] + ymoney;
                            break;
                        case "YW-JS-GZ-ZJ":
                            if (ht["medi"] != null)
                            {
                                ht["medi"] = (float)ht["medi"] + ymoney;
                            }

                            if (ht["qtsk"] == null)
                            {
                                continue;
                            }

                            ht["qtsk"] = (float)ht["qtsk"] + ymoney;
                            break;
                        // grr is preset, so this code adds to both grr and qtsk.
                        case "YW-JS-GZ-GRR":
                            if (ht["grr"] != null)
                            {
                                ht["grr"] = (float)ht["grr"] + ymoney;
                            }

                            if (ht["qtsk"] == null)
                            {
                                continue;
                            }

                            ht["qtsk"] = (float)ht["qtsk"] + ymoney;
                            break;
                        // GRC adds only to grc and not to qtsk. It reaches the other_receivables
                        // total instead.
                        case "YW-JS-GZ-GRC":
                            if (ht["grc"] == null)
                            {
                                continue;
                            }

                            ht["grc"] = (float)ht["grc"] + ymoney;
                            break;
                        // Same pattern as GRR: groupr and qtsk both grow.
                        case "YW-JS-GZ-GFR":
                            if (ht["groupr"] != null)
                            {
                                ht["groupr"] = (float)ht["groupr"] + ymoney;
                            }

                            if (ht["qtsk"] == null)
                            {
                                continue;
                            }

                            ht["qtsk"] = (float)ht["qtsk"] + ymoney;
                            break;
                        // Like GRC, groupc stays out of qtsk and feeds other_receivables.
                        case "YW-JS-GZ-GFC":
                            if (ht["groupc"] == null)
                            {
                                continue;
                            }

                            ht["groupc"] = (float)ht["groupc"] + ymoney;
                            break;
                        // third also stays out of qtsk and feeds other_receivables.
                        case "YW-JS-GZ-THIRD":
                            if (ht["third"] == null)
                            {
                                continue;
                            }

                            ht["third"] = (float)ht["third"] + ymoney;
                            break;
                        // md, zp and djq are not preset, so for these three codes only qtsk grows.
                        case "YW-JS-MD":
                            if (ht["md"] != null)
                            {
                                ht["md"] = (float)ht["md"] + ymoney;
                            }

                            if (ht["qtsk"] == null)
                            {
                                continue;
                            }

                            ht["qtsk"] = (float)ht["qtsk"] + ymoney;
                            break;
                        case "YW-JS-ZP":
                            if (ht["zp"] != null)
                            {
                                ht["zp"] = (float)ht["zp"] + ymoney;
                            }

                            if (ht["qtsk"] == null)
                            {
                                continue;
                            }

                            ht["qtsk"] = (float)ht["qtsk"] + ymoney;
                            break;
                        case "YW-JS-DJJ":
                            if (ht["djq"] != null)
                            {
                                ht["djq"] = (float)ht["djq"] + ymoney;
                            }

                            if (ht["qtsk"] == null)
                            {
                                continue;
                            }

                            ht["qtsk"] = (float)ht["qtsk"] + ymoney;
                            break;
                        // Alipay receipts add to alipay and also to qtsk, so they are counted in
                        // zsk.
                        case "YW-JS-SK-AliPay":
                            if (ht["alipay"] != null)
                            {
                                ht["alipay"] = (float)ht["alipay"] + ymoney;
                            }

                            if (ht["qtsk"] == null)
                            {
                                continue;
                            }

                            ht["qtsk"] = (float)ht["qtsk"] + ymoney;
                            break;
                        // Alipay refunds subtract from both alipay and qtsk.
                        case "YW-JS-TK-AliPay":
                            if (ht["alipay"] != null)
                            {
                                ht["alipay"] = (float)ht["alipay"] - ymoney;
                            }

                            if (ht["qtsk"] == null)
                            {
                                continue;
                            }

                            ht["qtsk"] = (float)ht["qtsk"] - ymoney;
                            break;
                        // The WeChat receipt code and refund code are spelled differently, and
                        // each matches only as written here.
                        case "YW-JS-SK-WXinPay":
                            if (ht["wechatpay"] != null)
                            {
                                ht["wechatpay"] = (float)ht["wechatpay"] + ymoney;
                            }

                            if (ht["qtsk"] == null)
                            {
                                continue;
                            }

                            ht["qtsk"] = (float)ht["qtsk"] + ymoney;
                            break;
                        case "YW-JS-TK-WeChatPay":
                            if (ht["wechatpay"] != null)
                            {
                                ht["wechatpay"] = (float)ht["wechatpay"] - ymoney;
                            }

                            if (ht["qtsk"] == null)
                            {
                                continue;
                            }

                            ht["qtsk"] = (float)ht["qtsk"] - ymoney;
                            break;
                        // Unrecognised codes add to qtsk. zdy is not preset, so it gets nothing.
                        default:
                            if (ht["zdy"] != null)
                            {
                                ht["zdy"] = (float)ht["zdy"] + ymoney;
                            }

                            if (ht["qtsk"] != null)
                            {
                                ht["qtsk"] = (float)ht["qtsk"] + ymoney;
                            }

                            break;
                    }
                }

                // Example: entries FF-QRZ 300 and XF-KFB 20 give zxf = 300 + 20 + 0 = 320.
                ht["zxf"] = (float)ht["ff"] + (float)ht["sp"] + (float)ht["cy"];
                // Example: YJ-XJ 500 then TK-XJ 200 leave xj at 300, so zsk is 300 plus yhk, hyk
                // and qtsk. Deposits paid by pre-authorisation or member transfer are not
                // included.
                ht["zsk"] = (float)ht["xj"] + (float)ht["yhk"] + (float)ht["hyk"] + (float)ht["qtsk"];
                // Sums the buckets that are kept out of qtsk above.
                ht["other_receivables"] = (float)ht["grc"] + (float)ht["groupc"] + (float)ht["third"];
                // Copies the boxed float under a second key name. Both keys hold the same value.
                ht["ali_pay"] = ht["alipay"];
                ht["wechat_pay"] = ht["wechatpay"];
                // The result is a one-element array typed as IList, so callers cannot add or
                // remove entries.
                IList<Hashtable> hts = new[] { new Hashtable() };
                hts[0] = ht;
                return hts;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion
    }
}
