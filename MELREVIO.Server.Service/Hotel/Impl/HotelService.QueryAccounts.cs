/*
 * Account rows come back as hashtables and are enriched with display names resolved from in-memory
 * lookup lists. Each query method loads the account rows through the accounts business object,
 * then loads several lookup lists: orders and history orders, users, goods merged with pay
 * methods, settlement types and warehouses. It matches each row's "no", "creater",
 * "payment_method" and "business_type" values against those lists by linear scan, taking the first
 * hit. It writes the results into the row as "name", "username", "pay_name" and "business_name",
 * and fills a missing "warehouse_code" from the first warehouse found. An optional guest-name
 * filter is then applied in memory. The LS_ variants differ only in not stamping the current
 * user's hotel code onto the query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Service.Hotel.Impl
{
    public partial class HotelService : BaseService, IBankAccountService, IDeptService, IEmplService, IUserService
        , IUserHotelService, IPermissionService, IRoleService, IRolePermService, IUserRoleService, IHotelService
        , IHLinkService, IUpdateLogService, ISysConstantService, IThStandardService, Hotel.IHAccounts
        , IHBusinessService, IHBusinessRemarkService, IHSettlementService, IHShiftService, IHModuleConstService
        , IHCheckinAnalysisByGuestService, IHUnitAccountService, IHXmlUpdownService
        , IGetServerTime, ISysHzService, IHBillNoMaintenanceService, IHBillRelatedService, IHPrintHistoryService
        , IHMessageService, IHInvoiceRecordsService, IHEventMainService, IHEventPointExchRoomLogService
        , IHGuestcontrolService, IHCheckinAnalysisByRoomtypeService, IHCheckinAnalysisbyStandandServive, IHAccountBookService
    {

        /// <summary>
        /// Returns every account row for the current user's hotel, unpaged, with the four name
        /// columns added; when hAccounts.Name is set, only rows whose resolved name equals it
        /// exactly are kept.
        /// </summary>
        public IList<Hashtable> QueryHAccounts(THAccounts hAccounts)
        {
            try
            {
                var hotelCode = Common.User.GetUser().HotelCode;
                // The caller's hAccounts object is modified here, so the hotel code it carried
                // before the call is overwritten by the logged-in user's hotel code.
                hAccounts.HotelCode = hotelCode;
                // Passing null for the paging argument asks the business layer for the full result
                // rather than one page.
                IList<Hashtable> IList = BusinessFacade.HAccountsBusiness.QueryHAccounts(hAccounts, null);
                // Both order lookups are narrowed by the query's RelaCode and No, so when the
                // query names one check-in number only orders for that number are loaded.
                var orderList = BusinessFacade.UOrderBusiness.SearchUOrder(new Models.User.TUOrder()
                {
                    RelaCode = hAccounts.RelaCode,
                    OrderNo = hAccounts.No
                });
                var hisOrderList = BusinessFacade.UHistoryOrderBusiness.SearchUHistoryOrder(new Models.User.TUHistoryOrder()
                {
                    RelaCode = hAccounts.RelaCode,
                    CheckInno = hAccounts.No
                });
                // Current orders are appended after history orders and the match loop stops at the
                // first hit, so a history order's name wins over a current order with the same
                // number, e.g. both numbered A1.
                hisOrderList.AddRange(orderList.Select(item =>
                {
                    return new Models.User.TUHistoryOrder()
                    {
                        CheckInno = item.OrderNo,
                        Name = item.Name
                    };
                }));
                // These lookups are searched with empty filter objects, and their results are
                // scanned once per account row, so cost grows as rows times lookup size.
                var userList = BusinessFacade.HUserBusiness.SearchHUser(new THUser());
                var payList = BusinessFacade.UPayMethodBusiness.SearchUPayMethod(new Models.User.TUPayMethod());
                var goodsList = BusinessFacade.WGoodsBusiness.SearchTwGoods(new Models.Depot.TWGoods());
                // Pay methods are folded into the goods list as code/title pairs so a single scan
                // resolves payment_method whether it holds a goods code or a pay code; a goods
                // code shadows an equal pay code because goods come first.
                goodsList.AddRange(payList.Select(item =>
                {
                    return new Models.Depot.TWGoods()
                    {
                        GoodsCode = item.PayCode,
                        GoodsTitle = item.PayName
                    };
                }));
                var settleList = BusinessFacade.HSettlementBusiness.SearchHSettlement(new THSettlement());
                // Only the first warehouse returned for Temp = 1 is ever used, as the fallback
                // warehouse code.
                var warehouseList = BusinessFacade.WWarehouseBusiness.SearchWWarehouse(new Models.Depot.TWWarehouse()
                {
                    Temp = 1
                }, "");
                // Iterates over a snapshot copy because rows are removed from IList inside the
                // loop, and removing from the list being enumerated would make the enumerator
                // throw.
                foreach (var item in IList.ToList())
                {
                    // Defaults for rows with no match: three names fall back to an empty string,
                    // while username stays null.
                    string name = "";
                    string userName = null;
                    string payName = "";
                    string businessName = "";
                    string warehouseCode = "";
                    foreach (var item2 in hisOrderList)
                    {
                        // Equals is called with the boxed hashtable value, so a match needs the
                        // same type as well as the same value; a row value of another type, or a
                        // null, never matches.
                        if (item2.CheckInno.Equals(item["no"]))
                        {
                            name = item2.Name;
                            break;
                        }
                    }
                    foreach (var item2 in userList)
                    {
                        if (item2.UserId.Equals(item["creater"]))
                        {
                            userName = item2.Name;
                            break;
                        }
                    }
                    foreach (var item2 in goodsList)
                    {
                        if (item2.GoodsCode.Equals(item["payment_method"]))
                        {
                            payName = item2.GoodsTitle;
                            break;
                        }
                    }
                    foreach (var item2 in settleList)
                    {
                        if (item2.Code.Equals(item["business_type"]))
                        {
                            businessName = item2.Name;
                            break;
                        }
                    }
                    // Recomputed for every row but always yields the same value; an empty or null
                    // warehouse list leaves the fallback empty.
                    if (warehouseList != null && warehouseList.Count > 0)
                    {
                        warehouseCode = warehouseList[0].WarehouseCode;
                    }
                    // Hashtable.Add throws when the key already exists, so this method requires
                    // rows that do not already carry these four columns; such a failure surfaces
                    // through the catch below as a plain Exception.
                    item.Add("name", name);
                    item.Add("username", userName);
                    item.Add("pay_name", payName);
                    item.Add("business_name", businessName);
                    // Exact, case-sensitive comparison with the resolved name: a filter of "Li"
                    // removes a row named "Li Wei".
                    if (!string.IsNullOrEmpty(hAccounts.Name) && !hAccounts.Name.Equals(item["name"].ToString()))
                    {
                        // Removal affects only the returned list; the loop keeps walking the
                        // snapshot, and the removed row still gets the warehouse fallback below.
                        IList.Remove(item);
                    }
                    // The Hashtable indexer returns null both for a missing key and for a stored
                    // null, and the setter adds or replaces, so either case gets the fallback.
                    if (item["warehouse_code"] == null)
                    {
                        item["warehouse_code"] = warehouseCode;
                    }
                }
                return IList;
            }
            catch (Exception e)
            {
                // Rethrowing as a new Exception keeps only the message; the original exception
                // type and stack trace do not reach the caller.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Same enrichment and exact-name filter as QueryHAccounts, but the query runs with
        /// whatever HotelCode hAccounts already holds instead of the logged-in user's.
        /// </summary>
        public IList<Hashtable> LS_QueryHAccounts(THAccounts hAccounts)
        {
            try
            {
                // hAccounts is passed through untouched, so an unset HotelCode reaches the
                // business query as it is.
                IList<Hashtable> IList = BusinessFacade.HAccountsBusiness.QueryHAccounts(hAccounts, null);
                var orderList = BusinessFacade.UOrderBusiness.SearchUOrder(new Models.User.TUOrder()
                {
                    RelaCode = hAccounts.RelaCode,
                    OrderNo = hAccounts.No
                });
                var hisOrderList = BusinessFacade.UHistoryOrderBusiness.SearchUHistoryOrder(new Models.User.TUHistoryOrder()
                {
                    RelaCode = hAccounts.RelaCode,
                    CheckInno = hAccounts.No
                });
                hisOrderList.AddRange(orderList.Select(item =>
                {
                    return new Models.User.TUHistoryOrder()
                    {
                        CheckInno = item.OrderNo,
                        Name = item.Name
                    };
                }));
                var userList = BusinessFacade.HUserBusiness.SearchHUser(new THUser());
                var payList = BusinessFacade.UPayMethodBusiness.SearchUPayMethod(new Models.User.TUPayMethod());
                var goodsList = BusinessFacade.WGoodsBusiness.SearchTwGoods(new Models.Depot.TWGoods());
                goodsList.AddRange(payList.Select(item =>
                {
                    return new Models.Depot.TWGoods()
                    {
                        GoodsCode = item.PayCode,
                        GoodsTitle = item.PayName
                    };
                }));
                var settleList = BusinessFacade.HSettlementBusiness.SearchHSettlement(new THSettlement());
                var warehouseList = BusinessFacade.WWarehouseBusiness.SearchWWarehouse(new Models.Depot.TWWarehouse()
                {
                    Temp = 1
                }, "");
                // A snapshot again, because matching rows are removed from IList during the loop.
                foreach (var item in IList.ToList())
                {
                    string name = "";
                    string userName = null;
                    string payName = "";
                    string businessName = "";
                    string warehouseCode = "";
                    foreach (var item2 in hisOrderList)
                    {
                        if (item2.CheckInno.Equals(item["no"]))
                        {
                            name = item2.Name;
                            break;
                        }
                    }
                    foreach (var item2 in userList)
                    {
                        if (item2.UserId.Equals(item["creater"]))
                        {
                            userName = item2.Name;
                            break;
                        }
                    }
                    foreach (var item2 in goodsList)
                    {
                        if (item2.GoodsCode.Equals(item["payment_method"]))
                        {
                            payName = item2.GoodsTitle;
                            break;
                        }
                    }
                    foreach (var item2 in settleList)
                    {
                        if (item2.Code.Equals(item["business_type"]))
                        {
                            businessName = item2.Name;
                            break;
                        }
                    }
                    if (warehouseList != null && warehouseList.Count > 0)
                    {
                        warehouseCode = warehouseList[0].WarehouseCode;
                    }
                    item.Add("name", name);
                    item.Add("username", userName);
                    item.Add("pay_name", payName);
                    item.Add("business_name", businessName);
                    // Exact-match filter as in QueryHAccounts; rows whose resolved name differs
                    // are dropped.
                    if (!string.IsNullOrEmpty(hAccounts.Name) && !hAccounts.Name.Equals(item["name"].ToString()))
                    {
                        IList.Remove(item);
                    }
                    if (item["warehouse_code"] == null)
                    {
                        item["warehouse_code"] = warehouseCode;
                    }
                }
                return IList;
            }
            catch (Exception e)
            {
                // Only the message of the original exception is carried over.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Returns one page of account rows for the current user's hotel, merging the resolved
        /// names into the rows and filtering by substring of the name, with the caller's pageUtil
        /// attached to the result.
        /// </summary>
        public Page<Hashtable> QueryHAccountsPage(THAccounts hAccounts, PageUtil pageUtil)
        {
            try
            {
                Page<Hashtable> page = new Page<Hashtable>();
                var hotelCode = Common.User.GetUser().HotelCode;
                // As in the unpaged query, the passed object's HotelCode is replaced with the
                // current user's.
                hAccounts.HotelCode = hotelCode;
                // pageUtil goes to the business query for paging; the same object is later put on
                // the returned page.
                IList<Hashtable> IList = BusinessFacade.HAccountsBusiness.QueryHAccounts(hAccounts, pageUtil);
                var orderList = BusinessFacade.UOrderBusiness.SearchUOrder(new Models.User.TUOrder()
                {
                    RelaCode = hAccounts.RelaCode,
                    OrderNo = hAccounts.No
                });
                var hisOrderList = BusinessFacade.UHistoryOrderBusiness.SearchUHistoryOrder(new Models.User.TUHistoryOrder()
                {
                    RelaCode = hAccounts.RelaCode,
                    CheckInno = hAccounts.No
                });
                hisOrderList.AddRange(orderList.Select(item =>
                {
                    return new Models.User.TUHistoryOrder()
                    {
                        CheckInno = item.OrderNo,
                        Name = item.Name
                    };
                }));
                var userList = BusinessFacade.HUserBusiness.SearchHUser(new THUser());
                var payList = BusinessFacade.UPayMethodBusiness.SearchUPayMethod(new Models.User.TUPayMethod());
                var goodsList = BusinessFacade.WGoodsBusiness.SearchTwGoods(new Models.Depot.TWGoods());
                goodsList.AddRange(payList.Select(item =>
                {
                    return new Models.Depot.TWGoods()
                    {
                        GoodsCode = item.PayCode,
                        GoodsTitle = item.PayName
                    };
                }));
                var settleList = BusinessFacade.HSettlementBusiness.SearchHSettlement(new THSettlement());
                var warehouseList = BusinessFacade.WWarehouseBusiness.SearchWWarehouse(new Models.Depot.TWWarehouse()
                {
                    Temp = 1
                }, "");
                // An index loop is fine here because no rows are removed while iterating;
                // filtering happens afterwards into a new list.
                for (int i = 0; i < IList.Count; i++)
                {
                    string name = "";
                    string userName = null;
                    string payName = "";
                    string businessName = "";
                    string warehouseCode = "";
                    foreach (var item2 in hisOrderList)
                    {
                        if (item2.CheckInno.Equals(IList[i]["no"]))
                        {
                            name = item2.Name;
                            break;
                        }
                    }
                    foreach (var item2 in userList)
                    {
                        if (item2.UserId.Equals(IList[i]["creater"]))
                        {
                            userName = item2.Name;
                            break;
                        }
                    }
                    foreach (var item2 in goodsList)
                    {
                        if (item2.GoodsCode.Equals(IList[i]["payment_method"]))
                        {
                            payName = item2.GoodsTitle;
                            break;
                        }
                    }
                    foreach (var item2 in settleList)
                    {
                        if (item2.Code.Equals(IList[i]["business_type"]))
                        {
                            businessName = item2.Name;
                            break;
                        }
                    }
                    if (warehouseList != null && warehouseList.Count > 0)
                    {
                        warehouseCode = warehouseList[0].WarehouseCode;
                    }
                    // An existing column is only overwritten by a non-blank lookup result, so a
                    // value the query already supplied survives a failed lookup; e.g. a row with
                    // name "Wang" and no matching order keeps "Wang".
                    if (IList[i].Contains("name"))
                    {
                        if (!string.IsNullOrWhiteSpace(name))
                        {
                            IList[i]["name"] = name;
                        }
                    }
                    else
                    {
                        // A missing column is always added, even when empty, so every row leaves
                        // the loop with a "name" key for the filter below.
                        IList[i].Add("name", name);
                    }
                    if (IList[i].Contains("username"))
                    {
                        if (!string.IsNullOrWhiteSpace(userName))
                        {
                            IList[i]["username"] = userName;
                        }
                    }
                    else
                    {
                        // Because userName starts as null, a row with no matching creator gets a
                        // null username rather than an empty string.
                        IList[i].Add("username", userName);
                    }
                    if (IList[i].Contains("pay_name"))
                    {
                        if (!string.IsNullOrWhiteSpace(payName))
                        {
                            IList[i]["pay_name"] = payName;
                        }
                    }
                    else
                    {
                        IList[i].Add("pay_name", payName);
                    }
                    if (IList[i].Contains("business_name"))
                    {
                        if (!string.IsNullOrWhiteSpace(businessName))
                        {
                            IList[i]["business_name"] = businessName;
                        }
                    }
                    else
                    {
                        IList[i].Add("business_name", businessName);
                    }
                    // Missing or null warehouse codes take the first warehouse's code, or an empty
                    // string when no warehouse was found.
                    if (IList[i]["warehouse_code"] == null)
                    {
                        IList[i]["warehouse_code"] = warehouseCode;
                    }
                }
                page.List = IList;
                // The name filter runs after paging, on the rows of this page only, so the
                // returned list can be shorter than the page size.
                if (!string.IsNullOrEmpty(hAccounts.Name))
                {
                    // Contains is an ordinal, case-sensitive substring test: "Li" keeps "Li Wei"
                    // but not "li wei".
                    page.List = IList.Where(x => x["name"].ToString().Contains(hAccounts.Name)).ToList();
                }

                // The same pageUtil object passed to the business query is returned with the page.
                page.pageUtil = pageUtil;
                return page;
            }
            catch (Exception e)
            {
                // Only the message survives; type and stack trace of the original exception are
                // dropped.
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// Paged variant that keeps the caller's HotelCode; enrichment, merge rules and the
        /// substring name filter match QueryHAccountsPage.
        /// </summary>
        public Page<Hashtable> LS_QueryHAccountsPage(THAccounts hAccounts, PageUtil pageUtil)
        {
            try
            {
                Page<Hashtable> page = new Page<Hashtable>();
                // hAccounts and pageUtil go to the business query exactly as supplied.
                IList<Hashtable> IList = BusinessFacade.HAccountsBusiness.QueryHAccounts(hAccounts, pageUtil);
                var orderList = BusinessFacade.UOrderBusiness.SearchUOrder(new Models.User.TUOrder()
                {
                    RelaCode = hAccounts.RelaCode,
                    OrderNo = hAccounts.No
                });
                var hisOrderList = BusinessFacade.UHistoryOrderBusiness.SearchUHistoryOrder(new Models.User.TUHistoryOrder()
                {
                    RelaCode = hAccounts.RelaCode,
                    CheckInno = hAccounts.No
                });
                hisOrderList.AddRange(orderList.Select(item =>
                {
                    return new Models.User.TUHistoryOrder()
                    {
                        CheckInno = item.OrderNo,
                        Name = item.Name
                    };
                }));
                var userList = BusinessFacade.HUserBusiness.SearchHUser(new THUser());
                var payList = BusinessFacade.UPayMethodBusiness.SearchUPayMethod(new Models.User.TUPayMethod());
                var goodsList = BusinessFacade.WGoodsBusiness.SearchTwGoods(new Models.Depot.TWGoods());
                goodsList.AddRange(payList.Select(item =>
                {
                    return new Models.Depot.TWGoods()
                    {
                        GoodsCode = item.PayCode,
                        GoodsTitle = item.PayName
                    };
                }));
                var settleList = BusinessFacade.HSettlementBusiness.SearchHSettlement(new THSettlement());
                var warehouseList = BusinessFacade.WWarehouseBusiness.SearchWWarehouse(new Models.Depot.TWWarehouse()
                {
                    Temp = 1
                }, "");
                for (int i = 0; i < IList.Count; i++)
                {
                    string name = "";
                    string userName = null;
                    string payName = "";
                    string businessName = "";
                    string warehouseCode = "";
                    foreach (var item2 in hisOrderList)
                    {
                        if (item2.CheckInno.Equals(IList[i]["no"]))
                        {
                            name = item2.Name;
                            break;
                        }
                    }
                    foreach (var item2 in userList)
                    {
                        if (item2.UserId.Equals(IList[i]["creater"]))
                        {
                            userName = item2.Name;
                            break;
                        }
                    }
                    foreach (var item2 in goodsList)
                    {
                        if (item2.GoodsCode.Equals(IList[i]["payment_method"]))
                        {
                            payName = item2.GoodsTitle;
                            break;
                        }
                    }
                    foreach (var item2 in settleList)
                    {
                        if (item2.Code.Equals(IList[i]["business_type"]))
                        {
                            businessName = item2.Name;
                            break;
                        }
                    }
                    if (warehouseList != null && warehouseList.Count > 0)
                    {
                        warehouseCode = warehouseList[0].WarehouseCode;
                    }
                    // Existing columns are kept unless the lookup found a non-blank value; missing
                    // ones are added, possibly empty or null.
                    if (IList[i].Contains("name"))
                    {
                        if (!string.IsNullOrWhiteSpace(name))
                        {
                            IList[i]["name"] = name;
                        }
                    }
                    else
                    {
                        IList[i].Add("name", name);
                    }
                    if (IList[i].Contains("username"))
                    {
                        if (!string.IsNullOrWhiteSpace(userName))
                        {
                            IList[i]["username"] = userName;
                        }
                    }
                    else
                    {
                        IList[i].Add("username", userName);
                    }
                    if (IList[i].Contains("pay_name"))
                    {
                        if (!string.IsNullOrWhiteSpace(payName))
                        {
                            IList[i]["pay_name"] = payName;
                        }
                    }
                    else
                    {
                        IList[i].Add("pay_name", payName);
                    }
                    if (IList[i].Contains("business_name"))
                    {
                        if (!string.IsNullOrWhiteSpace(businessName))
                        {
                            IList[i]["business_name"] = businessName;
                        }
                    }
                    else
                    {
                        IList[i].Add("business_name", businessName);
                    }
                    if (IList[i]["warehouse_code"] == null)
                    {
                        IList[i]["warehouse_code"] = warehouseCode;
                    }
                }
                page.List = IList;
                // Substring filter over the current page only, as in QueryHAccountsPage.
                if (!string.IsNullOrEmpty(hAccounts.Name))
                {
                    page.List = IList.Where(x => x["name"].ToString().Contains(hAccounts.Name)).ToList();
                }

                page.pageUtil = pageUtil;
                return page;
            }
            catch (Exception e)
            {
                // The new exception carries only the original message.
                throw new Exception(e.Message);
            }
        }
    }
}
