/*
 * Serves a hotel's shift records, shift income summaries and the external charge accounts billed
 * to agreement units and media, plus the change history kept for those accounts. Almost every
 * method takes a query or entity object and hands it to a business object on BusinessFacade. Many
 * of them first overwrite its hotel code with the logged-in user's, while others pass the caller's
 * filter through as given. The two SelectUnitAccount methods also enrich each returned Hashtable
 * row with room number, guest name, hotel name and business name, using team, order, hotel and
 * settlement lookups. Every method catches any exception and throws a new plain Exception built
 * from the message alone.
 */
using MELREVIO.Server.Common;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.NewCommon;
using MELREVIO.Server.NewModel.Hotel;
using MELREVIO.Server.Service.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using Utils = MELREVIO.Server.Core.Common.Utils.Utils;


namespace MELREVIO.Server.Service.Hotel.Impl
{
    public partial class HotelService : BaseService,
    IBankAccountService,
    IDeptService,
    IEmplService,
    IUserService,
    IUserHotelService,
    IPermissionService,
    IRoleService,
    IRolePermService,
    IUserRoleService,
    IHotelService,
    IHLinkService,
    IUpdateLogService,
    ISysConstantService,
    IThStandardService,
    IHAccounts,
    IHBusinessService,
    IHBusinessRemarkService,
    IHSettlementService,
    IHShiftService,
    IHModuleConstService,
    IHCheckinAnalysisByGuestService,
    IHUnitAccountService,
    IHXmlUpdownService,
    IGetServerTime,
    ISysHzService,
    IHBillNoMaintenanceService,
    IHBillRelatedService,
    IHPrintHistoryService,
    IHMessageService,
    IHInvoiceRecordsService,
    IHEventMainService,
    IHEventPointExchRoomLogService,
     IHGuestcontrolService,
     IHCheckinAnalysisByRoomtypeService,
     IHCheckinAnalysisbyStandandServive,
     IHAccountBookService
    {

        /// <summary>
        /// 更改或添加班次
        /// </summary>
        /// <param name="hShift"></param>
        /// <returns></returns>
        public string UpdateorAddHShift(THShift hShift)
        {
            try
            {

                // The hotel code is always taken from the logged-in user and written over any
                // value the caller set, so a shift can only be saved under the caller's own hotel.
                string hotelCode = Common.User.GetUser().HotelCode;
                hShift.Hotelcode = hotelCode;
                // SaveHShift's boolean is turned into the string status the client reads:
                // Constants.SUCCESS on true, Constants.ERROR0 on false.
                bool b = BusinessFacade.HShiftBusiness.SaveHShift(hShift);
                if (b)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                // Only the message survives this rethrow. The caller receives a plain Exception
                // without the original exception type, inner exception or stack trace. Every
                // method below follows the same pattern.
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// 班次收入数据
        /// </summary>
        /// <param name="hAccount"></param>
        /// <returns></returns>
        public Hashtable QueryHShiftSummary(THAccounts hAccount)
        {
            try
            {
                // Results are returned in a Hashtable under fixed string keys, so the client must
                // read each figure by exactly the key names added below.
                Hashtable hasTable = new Hashtable();

                string hotelCode = Common.User.GetUser().HotelCode;
                // The caller's hAccount object is changed in place here. That same object then
                // serves as the filter for all sixteen Select_ queries, so every figure is
                // computed for the current user's hotel and for whatever other criteria the caller
                // put on it.
                hAccount.HotelCode = hotelCode;
                //房金
                float Acc_Room = BusinessFacade.HAccountsBusiness.Select_Acc_Room(hAccount);
                //消费
                float Acc_Consumption = BusinessFacade.HAccountsBusiness.Select_Acc_Consumption(hAccount);

                //会员储值
                float Acc_MemberPay = BusinessFacade.HAccountsBusiness.Select_Acc_MemberPay(hAccount);
                // Member stored-value payments are also fetched split into cash and bank parts.
                // Neither part, nor the member-pay total, feeds the four sums computed at the end.
                float Acc_MemberPay_Cash = BusinessFacade.HAccountsBusiness.Select_Acc_MemberPay_Cash(hAccount);
                float Acc_MemberPay_Bank = BusinessFacade.HAccountsBusiness.Select_Acc_MemberPay_Bank(hAccount);
                //现金
                float Acc_Cash = BusinessFacade.HAccountsBusiness.Select_Acc_Cash(hAccount);
                //银行卡
                float Acc_Bank = BusinessFacade.HAccountsBusiness.Select_Acc_Bank(hAccount);
                //其他
                float Acc_Other = BusinessFacade.HAccountsBusiness.Select_Acc_Other(hAccount);
                //第三方
                float Acc_ThirdParty = BusinessFacade.HAccountsBusiness.Select_Acc_ThirdParty(hAccount);

                //现金账房金
                float Cash_Room = BusinessFacade.HAccountsBusiness.Select_Cash_Room(hAccount);
                //现金账消费
                float Cash_Consumption = BusinessFacade.HAccountsBusiness.Select_Cash_Consumption(hAccount);

                //会员储值
                float Cash_MemberPay = BusinessFacade.HAccountsBusiness.Select_Cash_MemberPay(hAccount);
                //现金
                float Cash_Cash = BusinessFacade.HAccountsBusiness.Select_Cash_Cash(hAccount);
                //银行卡
                float Cash_Bank = BusinessFacade.HAccountsBusiness.Select_Cash_Bank(hAccount);
                //其他
                float Cash_Other = BusinessFacade.HAccountsBusiness.Select_Cash_Other(hAccount);
                //第三方
                float Cash_ThirdParty = BusinessFacade.HAccountsBusiness.Select_Cash_ThirdParty(hAccount);

                // Hashtable.Add throws on a duplicate key. Every key added in this method is
                // distinct, so adding a new figure needs a new, unused key name.
                hasTable.Add("Acc_Room", Acc_Room);
                hasTable.Add("Acc_Consumption", Acc_Consumption);
                hasTable.Add("Acc_MemberPay", Acc_MemberPay);
                hasTable.Add("Acc_MemberPay_Cash", Acc_MemberPay_Cash);
                hasTable.Add("Acc_MemberPay_Bank", Acc_MemberPay_Bank);
                hasTable.Add("Acc_Cash", Acc_Cash);
                hasTable.Add("Acc_Bank", Acc_Bank);
                hasTable.Add("Acc_Other", Acc_Other);
                hasTable.Add("Acc_ThirdParty", Acc_ThirdParty);

                hasTable.Add("Cash_Room", Cash_Room);
                hasTable.Add("Cash_Consumption", Cash_Consumption);
                hasTable.Add("Cash_MemberPay", Cash_MemberPay);
                hasTable.Add("Cash_Cash", Cash_Cash);
                hasTable.Add("Cash_Bank", Cash_Bank);
                hasTable.Add("Cash_Other", Cash_Other);
                hasTable.Add("Cash_ThirdParty", Cash_ThirdParty);

                // The two sums for the Acc_ figures exclude member pay and third-party amounts.
                // For example, Acc_Room 300 and Acc_Consumption 50 give QZ_SR_Sum 350. Acc_Cash
                // 200, Acc_Bank 100, Acc_Other 20 and Acc_ThirdParty 80 give QZ_JS_Sum 320,
                // because the 80 is left out. The arithmetic is float, so results can carry
                // rounding error.
                hasTable.Add("QZ_SR_Sum", Acc_Room + Acc_Consumption);
                hasTable.Add("QZ_JS_Sum", Acc_Cash + Acc_Bank + Acc_Other);
                // The same two formulas are applied to the Cash_ figures. Cash_MemberPay and
                // Cash_ThirdParty are again left out of both sums.
                hasTable.Add("SF_SR_Sum", Cash_Room + Cash_Consumption);
                hasTable.Add("SF_JS_Sum", Cash_Cash + Cash_Bank + Cash_Other);

                return hasTable;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        #region 外付资金账
        /// <summary>
        /// 根据单位协议名搜索帐务信息
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <returns></returns>
        public List<THUnitAccount> SearchHUnitAccount(THUnitAccount hUnitAccount)
        {
            try
            {
                var user = Common.User.GetUser();
                string hotelCode = user.HotelCode;

                // The filter's hotel code is replaced with the logged-in user's, so this search
                // never returns another hotel's rows.
                hUnitAccount.HotelCode = hotelCode;
                List<THUnitAccount> hUnitList = BusinessFacade.HUnitAccountBusiness.SearchHUnitAccount(hUnitAccount);

                // Rows whose BusinessDetail equals this exact literal are removed from the list
                // before it is returned. The comparison is an exact string match, and rows with a
                // null BusinessDetail are kept.
                hUnitList.RemoveAll(delegate(THUnitAccount p) { return "第三方_收款_会员卡" == p.BusinessDetail; });

                return hUnitList;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 离店前稽核使用
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <returns></returns>
        public List<THUnitAccount> LS_SearchHUnitAccount(THUnitAccount hUnitAccount)
        {
            try
            {

                // Unlike SearchHUnitAccount, no hotel code is stamped here. The search runs with
                // whatever HotelCode the caller set, but the same business-detail filter is
                // applied afterwards.
                List<THUnitAccount> hUnitList = BusinessFacade.HUnitAccountBusiness.SearchHUnitAccount(hUnitAccount);

                hUnitList.RemoveAll(delegate(THUnitAccount p) { return "第三方_收款_会员卡" == p.BusinessDetail; });

                return hUnitList;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 查询单位挂帐明细
        /// </summary>
        /// <param name="par"></param>
        /// <returns></returns>
        public List<UnitResultPara> SelectUnitGuaDetail(UnitInPara par)
        {
            try
            {
                List<UnitResultPara> lstResult = new List<UnitResultPara>();

                // The empty list created above is simply replaced by the business layer's result,
                // which is returned unchanged.
                lstResult = BusinessFacade.HUnitAccountBusiness.SelectUnitGuaDetail(par);

                return lstResult;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 查询媒体挂帐明细
        /// </summary>
        /// <param name="par"></param>
        /// <returns></returns>
        public List<UnitResultPara> SelectMediGuaDetail(UnitInPara par)
        {
            try
            {
                List<UnitResultPara> lstResult = new List<UnitResultPara>();

                // This is a pass-through to the business layer, like SelectUnitGuaDetail, but it
                // queries the media charge details.
                lstResult = BusinessFacade.HUnitAccountBusiness.SelectMediGuaDetail(par);

                return lstResult;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 查询外部挂帐(单位协议、媒体)帐
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <returns></returns>
        public Page<Hashtable> SelectUnitAccountPage(THUnitAccount hUnitAccount, PageUtil pageUtil)
        {
            try
            {
                ObservableCollection<THUnitAccount> hUnitAccountList = new ObservableCollection<THUnitAccount>();

                Page<Hashtable> page = new Page<Hashtable>();

                // Each row is a Hashtable keyed by column name. The loop below reads order_no,
                // hotel_code, in_state, invoic_state, main_mark and business_type, treating a
                // missing or null value as an empty string.
                IList<Hashtable> hUnitList = BusinessFacade.HUnitAccountBusiness.SelectUnitAccountPage(hUnitAccount, pageUtil);

                // The hotel list and the settlement list are each fetched once, before the loop,
                // and are then searched in memory for every row.
                var thhList = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel());
                // Settlements are filtered by the query object's HotelCode, not by each row's
                // hotel_code. Business names are therefore resolved against the queried hotel's
                // settlement codes only.
                var settlists = BusinessFacade.HSettlementBusiness.SearchHSettlement(new THSettlement
                {
                    HotelCode = hUnitAccount.HotelCode
                });

                // A null result from the business layer skips the enrichment and is placed into
                // page.List as null.
                if (hUnitList != null)
                {
                    foreach (var hUnit in hUnitList)
                    {
                        //房号
                        string room_no = "";
                        //姓名
                        string name = "";
                        //账号
                        string order_no = hUnit["order_no"] == null ? "" : hUnit["order_no"].ToString();
                        //酒店
                        string hotel_code = hUnit["hotel_code"] == null ? "" : hUnit["hotel_code"].ToString();
                        // 班次
                        string in_state = hUnit["in_state"] == null ? "" : hUnit["in_state"].ToString() ;
                        //是否挂发票
                        string invoic_state = hUnit["invoic_state"] == null ? "" : hUnit["invoic_state"].ToString();
                        //是否是团队
                        string main_mark = hUnit["main_mark"] == null ? "" : hUnit["main_mark"].ToString();
                        //业务类别
                        string business_type = hUnit["business_type"] == null ? "" : hUnit["business_type"].ToString();
                       

                        //临客
                        if (in_state == "5")
                        {
                            // When in_state is "5", the row gets an empty room number and the
                            // fixed name "临客". These keys are added with Add, which throws
                            // ArgumentException if the row already carries room_no or name.
                            hUnit.Add("room_no", "");
                            hUnit.Add("name", "临客");
                        }
                        else
                        {
                            //是否挂发票
                            if (invoic_state == "2")
                            {
                                // When invoic_state is "2", the row's related_order_no replaces
                                // order_no for the team and order lookups that follow.
                                order_no = hUnit["related_order_no"].ToString();
                            }

                            //是否是团队
                            if (main_mark == "1")
                            {
                                // When main_mark is "1", the row is resolved as a team: teams are
                                // looked up whose RelaCode equals the (possibly replaced) order
                                // number.
                                List<TUTeam> hTeamList = BusinessFacade.UTeamBusiness.SearchUTeam(new TUTeam{
                                    RelaCode = order_no
                                });
                                if (hTeamList.Count > 0)
                                {
                                    // The indexer overwrites on every pass, so if several teams
                                    // match, the last team's name stays. If no team matches, the
                                    // row gets no room_no or name key at all.
                                    foreach (var hTeam in hTeamList)
                                    {
                                        hUnit["room_no"] = "";
                                        hUnit["name"] = hTeam.TeamName;

                                    }
                                }
                            }
                            else
                            {
                                // A blank order number in the non-team branch leaves the row
                                // without room_no and name keys.
                                if (!string.IsNullOrWhiteSpace(order_no))
                                {
                                    // Order rows come back as Hashtables. Because room_no and name
                                    // are set through the indexer, several matching orders do not
                                    // throw, and the last order's values remain.
                                    IList<Hashtable> orderList = BusinessFacade.UOrderBusiness.SearchOrderInfo(new TUOrder
                                    {
                                        OrderNo = order_no
                                    });
                                    if (orderList.Count > 0)
                                    {
                                        //成功查询到订单信息
                                        foreach (var order in orderList)
                                        {
                                            if (order["room_no"] == null)
                                            {
                                                room_no = "";
                                            }
                                            else
                                            {
                                                room_no = order["room_no"].ToString();
                                            }

                                            if (order["name"] == null)
                                            {
                                                name = "";
                                            }
                                            else
                                            {
                                                name = order["name"].ToString();
                                            }

                                            hUnit["room_no"] = room_no;
                                            hUnit["name"] = name;

                                        }

                                    }
                                    else
                                    {
                                        // When no order matches, the row is labelled the same way
                                        // as an in_state "5" walk-in: empty room number and the
                                        // name "临客".
                                        hUnit.Add("room_no", "");
                                        hUnit.Add("name", "临客");
                                    }
                                }
                            }
                        }

                        // hotel_name is added only when the row has a non-blank hotel_code. It
                        // comes from the first hotel in the preloaded list with that code.
                        if (!string.IsNullOrWhiteSpace(hotel_code))
                        {
                            string hotelName = thhList.FirstOrDefault(X => X.HotelCode == hotel_code).Name;
                            hUnit.Add("hotel_name", hotelName);
                        }

                        // The business type is matched against settlement Code. When nothing
                        // matches, business_name is an empty string, so the key is always present
                        // on every row.
                        var settlement = settlists.FirstOrDefault(X => X.Code == business_type);
                        string business_name = settlement == null ? "" : settlement.Name;
                        hUnit.Add("business_name", business_name);
                    }
                }

                // The rows were enriched in place, so page.List is the same list the business
                // layer returned. The same pageUtil object given to that call is handed back with
                // it.
                page.List = hUnitList;
                page.pageUtil = pageUtil;

                return page;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 查询外部挂帐(单位协议、媒体)帐
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <returns></returns>
        public IList<Hashtable> SelectUnitAccount(THUnitAccount hUnitAccount)
        {
            try
            {
                ObservableCollection<THUnitAccount> hUnitAccountList = new ObservableCollection<THUnitAccount>();

                // This has the same enrichment as SelectUnitAccountPage, but it runs over the
                // unpaged result and returns the bare list.
                IList<Hashtable> hUnitList = BusinessFacade.HUnitAccountBusiness.SelectUnitAccount(hUnitAccount);

                var thhList = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel());
                // As in the paged variant, settlement names are resolved only against the
                // settlements of the query object's HotelCode.
                var settlists = BusinessFacade.HSettlementBusiness.SearchHSettlement(new THSettlement
                {
                    HotelCode = hUnitAccount.HotelCode
                });

                if (hUnitList != null)
                {
                    foreach (var hUnit in hUnitList)
                    {
                        //房号
                        string room_no = "";
                        //姓名
                        string name = "";
                        //账号
                        string order_no = hUnit["order_no"] == null ? "" : hUnit["order_no"].ToString();
                        //酒店
                        string hotel_code = hUnit["hotel_code"] == null ? "" : hUnit["hotel_code"].ToString();
                        // 班次
                        string in_state = hUnit["in_state"] == null ? "" : hUnit["in_state"].ToString();
                        //是否挂发票
                        string invoic_state = hUnit["invoic_state"] == null ? "" : hUnit["invoic_state"].ToString();
                        //是否是团队
                        string main_mark = hUnit["main_mark"] == null ? "" : hUnit["main_mark"].ToString();
                        //业务类别
                        string business_type = hUnit["business_type"] == null ? "" : hUnit["business_type"].ToString();
                        

                        //临客
                        if (in_state == "5")
                        {
                            // When in_state is "5", the row gets an empty room number and the
                            // fixed name "临客". Add is used here, so these keys must not already
                            // exist on the row.
                            hUnit.Add("room_no", "");
                            hUnit.Add("name", "临客");
                        }
                        else
                        {
                            //是否挂发票
                            if (invoic_state == "2")
                            {
                                // When invoic_state is "2", related_order_no replaces order_no for
                                // the team and order lookups below.
                                order_no = hUnit["related_order_no"].ToString();
                            }

                            //是否是团队
                            if (main_mark == "1")
                            {
                                // When main_mark is "1", teams are looked up by RelaCode. The last
                                // matching team's name is written onto the row through the
                                // indexer.
                                List<TUTeam> hTeamList = BusinessFacade.UTeamBusiness.SearchUTeam(new TUTeam
                                {
                                    RelaCode = order_no
                                });
                                if (hTeamList.Count > 0)
                                {
                                    foreach (var hTeam in hTeamList)
                                    {
                                        hUnit["room_no"] = "";
                                        hUnit["name"] = hTeam.TeamName;

                                    }
                                }
                            }
                            else
                            {
                                if (!string.IsNullOrWhiteSpace(order_no))
                                {
                                    // The order lookup is by order number. A blank order number
                                    // skips this block and leaves the row without room_no and
                                    // name.
                                    IList<Hashtable> orderList = BusinessFacade.UOrderBusiness.SearchOrderInfo(new TUOrder
                                    {
                                        OrderNo = order_no
                                    });
                                    if (orderList.Count > 0)
                                    {
                                        //成功查询到订单信息
                                        foreach (var order in orderList)
                                        {
                                            if (order["room_no"] == null)
                                            {
                                                room_no = "";
                                            }
                                            else
                                            {
                                                room_no = order["room_no"].ToString();
                                            }

                                            if (order["name"] == null)
                                            {
                                                name = "";
                                            }
                                            else
                                            {
                                                name = order["name"].ToString();
                                            }

                                            // Unlike the paged variant, room_no and name are added
                                            // with Add, which throws ArgumentException for a key
                                            // already present. This path therefore completes only
                                            // when at most one order matches the order number.
                                            hUnit.Add("room_no", room_no);
                                            hUnit.Add("name", name);

                                        }

                                    }
                                    else
                                    {
                                        // When no order matches, the row is given the walk-in
                                        // values: an empty room number and the name "临客".
                                        hUnit.Add("room_no", "");
                                        hUnit.Add("name", "临客");
                                    }
                                }
                            }
                        }

                        // hotel_name is added only for a non-blank hotel_code, taken from the
                        // first hotel in the preloaded list with that code.
                        if (!string.IsNullOrWhiteSpace(hotel_code))
                        {
                            string hotelName = thhList.FirstOrDefault(X => X.HotelCode == hotel_code).Name;
                            hUnit.Add("hotel_name", hotelName);
                        }

                        // When no settlement Code equals business_type, business_name is set to an
                        // empty string.
                        var settlement = settlists.FirstOrDefault(X => X.Code == business_type);
                        string business_name = settlement == null ? "" : settlement.Name;
                        hUnit.Add("business_name", business_name);
                        
                    }
                }

                return hUnitList;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 查询外部挂帐(单位协议、媒体)帐
        /// </summary>
        /// <param name="hasTable"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryHUnitAccount(Hashtable hasTable)
        {
            try
            {


                // The filter Hashtable goes to the business layer untouched; no hotel code is
                // added. Scoping the query to a hotel is left to the caller.
                IList<Hashtable> hUnitList = BusinessFacade.HUnitAccountBusiness.QueryHUnitAccount(hasTable);



                return hUnitList;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 查询外部挂帐(单位协议)帐
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <returns></returns>
        public Page<THUnitAccount> SearchHUnitAccountPage(THUnitAccount hUnitAccount, PageUtil pageUtil)
        {
            try
            {
                Page<THUnitAccount> page = new Page<THUnitAccount>();

                // The caller's THUnitAccount, including its HotelCode, is used as given, and the
                // same pageUtil instance is returned on the page.
                List<THUnitAccount> hUnitList = BusinessFacade.HUnitAccountBusiness.SearchHUnitAccountPage(hUnitAccount, pageUtil);

                page.List = hUnitList;
                page.pageUtil = pageUtil;

                return page;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 根据单位名获取外部帐
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        public Page<THUnitAccount> SearchAccountByUnitNamePage(THUnitAccount hUnitAccount, PageUtil pageUtil)
        {
            try
            {
                Page<THUnitAccount> page = new Page<THUnitAccount>();

                // This is a paged lookup by unit name. The caller's object and pageUtil are passed
                // through unchanged, apart from any changes the business call itself makes to
                // them.
                List<THUnitAccount> hUnitList = BusinessFacade.HUnitAccountBusiness.SearchHAccountByUnitNamePage(hUnitAccount, pageUtil);

                page.List = hUnitList;
                page.pageUtil = pageUtil;

                return page;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 根据媒体名获取外部帐
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        public Page<THUnitAccount> SearchMediAccountByMediNamePage(THUnitAccount hUnitAccount, PageUtil pageUtil)
        {
            try
            {
                Page<THUnitAccount> page = new Page<THUnitAccount>();

                // This is the media counterpart of SearchAccountByUnitNamePage and follows the
                // same pass-through pattern.
                List<THUnitAccount> hUnitList = BusinessFacade.HUnitAccountBusiness.SearchMediAccountByMediNamePage(hUnitAccount, pageUtil);

                page.List = hUnitList;
                page.pageUtil = pageUtil;

                return page;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 查询外部挂帐帐分页
        /// </summary>
        /// <param name="hasTable"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        public Page<Hashtable> QueryHUnitAccountPage(Hashtable hasTable, PageUtil pageUtil)
        {
            try
            {
                Page<Hashtable> page = new Page<Hashtable>();

                // HotelCode is added only when the caller did not supply one, so an explicit value
                // in the filter is kept. The caller's Hashtable is modified by this Add.
                if (!hasTable.ContainsKey("HotelCode"))
                {
                    var user = Common.User.GetUser();
                    var hotelCode = user.HotelCode;
                    hasTable.Add("HotelCode", hotelCode);
                }

                // The query runs twice. The first call passes pageUtil and returns the current
                // page's rows.
                IList<Hashtable> hUnitList = BusinessFacade.HUnitAccountBusiness.QueryHUnitAccountPage(hasTable, pageUtil);

                if (pageUtil != null)
                {
                    // The second call passes null in place of pageUtil, and the number of rows it
                    // returns is recorded as the total count. For example, 53 matching rows with a
                    // page of 20 store 53. If pageUtil is null, this count query is skipped.
                    pageUtil.setTotalCount(BusinessFacade.HUnitAccountBusiness.QueryHUnitAccountPage(hasTable, null).Count);
                }

                page.List = hUnitList;
                page.pageUtil = pageUtil;

                return page;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 离店前稽核
        /// </summary>
        /// <param name="hasTable"></param>
        /// <returns></returns>
        public List<UnitResultPara> SelectUnitUnSettleAccountList(UnitInPara hasTable)
        {
            List<UnitResultPara> lstResult = new List<UnitResultPara>();

            try
            {
                // The empty list created above is returned only if it is replaced here. Any
                // failure goes to the rethrow, so the method never returns the initial list after
                // an error.
                lstResult = BusinessFacade.HUnitAccountBusiness.SelectUnitUnSettleAccountList(hasTable);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return lstResult;
        }

        /// <summary>
        /// 已结账
        /// </summary>
        public List<UnitResultPara> SelectUnitSettleAccountList(UnitInPara hasTable)
        {
            List<UnitResultPara> lstResult = new List<UnitResultPara>();

            try
            {
                // This mirrors SelectUnitUnSettleAccountList but calls the settled-account query.
                // The result is returned as the business layer gives it.
                lstResult = BusinessFacade.HUnitAccountBusiness.SelectUnitSettleAccountList(hasTable);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return lstResult;
        }

        /// <summary>
        /// 查询外部挂帐(单位协议、媒体)帐已结账、未结账合计
        /// </summary>
        /// <param name="hashTable"></param>
        /// <returns></returns>
        public Hashtable GetHUnitAccountAggregated(Hashtable hashTable)
        {
            try
            {
                Hashtable hasResult = new Hashtable();

                // The rows are fetched in one unpaged call. Each row must carry is_settle and
                // money values for the two totals below.
                IList<Hashtable> lstHashTable = BusinessFacade.HUnitAccountBusiness.SearchHUnitAccountPage(hashTable, null);

                // is_settle is compared as a string, and a null money value counts as 0. For
                // example, rows (1,100), (1,null), (0,40.5) and (2,10) give SumSettle 100 and
                // SumNotSettle 40.5. A row whose is_settle is neither "1" nor "0" is counted in
                // neither total.
                decimal numSettle = lstHashTable.Where(cc => cc["is_settle"].ToString() == "1").Sum(cc => Convert.ToDecimal(cc["money"] ?? 0));

                decimal numNotSettle = lstHashTable.Where(cc => cc["is_settle"].ToString() == "0").Sum(cc => Convert.ToDecimal(cc["money"] ?? 0));

                hasResult.Add("SumSettle", numSettle);

                hasResult.Add("SumNotSettle", numNotSettle);

                return hasResult;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 结账撤销时删除外付信息
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <returns></returns>
        public string DeleteHUnitAccount(THUnitAccount hUnitAccount)
        {
            try
            {
                var user = Common.User.GetUser();
                var hotelCode = user.HotelCode;
                // The hotel code is overwritten with the logged-in user's, so deletion is confined
                // to the caller's hotel whatever the incoming object held.
                hUnitAccount.HotelCode = hotelCode;

                // The business layer's boolean is mapped to Constants.SUCCESS or Constants.ERROR0
                // for the client.
                bool b = BusinessFacade.HUnitAccountBusiness.DeleteHUnitAccount(hUnitAccount);
                if (b)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 更新外部挂帐帐
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <returns></returns>
        public bool UpdateHUnitAccount(THUnitAccount hUnitAccount)
        {
            try
            {
                var user = Common.User.GetUser();
                var hotelCode = user.HotelCode;
                hUnitAccount.HotelCode = hotelCode;
                // Unlike DeleteHUnitAccount, the business layer's boolean is returned directly
                // instead of a status string.
                return BusinessFacade.HUnitAccountBusiness.UpdateHUnitAccount(hUnitAccount);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 保存外部挂帐帐
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <returns></returns>
        public long SaveHUnitAccount(THUnitAccount hUnitAccount)
        {
            try
            {
                var user = Common.User.GetUser();
                var hotelCode = user.HotelCode;
                hUnitAccount.HotelCode = hotelCode;
                // The value returned by the business save is passed straight back to the caller.
                return BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(hUnitAccount);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 更改或添加外部挂帐帐
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <returns></returns>
        public string UpdateorAddHUnitAccount(THUnitAccount hUnitAccount)
        {
            try
            {
                var user = Common.User.GetUser();
                var hotelCode = user.HotelCode;
                var TBauserLinkCoden = user.LinkCode;
                long unitAccountid = 0;
                string id = string.Empty;
                hUnitAccount.HotelCode = hotelCode;
                // Creater is set to the current user on both paths, so an update also overwrites
                // the stored creator with whoever made the change.
                hUnitAccount.Creater = user.UserId;
                bool b = false;

                // Whether Id has a value decides the path: present means update, absent means
                // insert.
                if (hUnitAccount.Id.HasValue)
                {
                    b = BusinessFacade.HUnitAccountBusiness.UpdateHUnitAccount(hUnitAccount);
                }
                else
                {
                    unitAccountid = BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(hUnitAccount);

                    // On insert, the returned id is converted into the success flag with
                    // Utils.longtobool.
                    b = Utils.longtobool(unitAccountid);
                }
                if (b)
                {
                    // On success the reply is Constants.SUCCESS, a comma and the new id. An insert
                    // returning 57 gives Constants.SUCCESS + ",57". After an update, unitAccountid
                    // is still 0, so the reply ends in ",0".
                    id = Constants.SUCCESS + "," + unitAccountid;
                    return id;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region 外付资金账中XML更改历史记录
        /// <summary>
        /// The delete is passed straight to the XML history business object. No hotel code is
        /// stamped, so the caller's object alone decides which records match.
        /// </summary>
        public bool DelteHXmlUpdown(THXmlUpdown hXmlUpdown)
        {
            try
            {
                return BusinessFacade.HXmlUpdownBusiness.DeleteHXmlUpdown(hXmlUpdown);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// The search runs with the caller's filter as given, and the business layer's list is
        /// returned unchanged.
        /// </summary>
        public List<THXmlUpdown> SearchHXmlUpdown(THXmlUpdown hXmlUpdown)
        {
            try
            {
                return BusinessFacade.HXmlUpdownBusiness.SearchHXmlUpdown(hXmlUpdown);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion
    }
}
