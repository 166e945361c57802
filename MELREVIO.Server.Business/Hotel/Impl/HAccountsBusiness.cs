/*
 * Business layer for hotel account rows. Nearly every method passes its filter object or report
 * parameters straight to DataAccessFacade.HAccountsDao and returns the result untouched.
 * QueryTHAccounts_ThirdPart adds logic: it fetches account rows, loads lookup lists through
 * BusinessFacade (orders, history orders, users, goods and pay methods, settlement types,
 * warehouses), and writes display names into each row in memory, optionally dropping rows by guest
 * name. SaveHAccounts and SaveHAccounts_id first copy into ClassNo the number of the shift found
 * for the hotel with Whether = 0. They then refuse to save when the related order's state pair
 * blocks it.
 */
using System.Collections.Generic;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.NewModel.Hotel;
using System.Linq;
using MELREVIO.Server.NewModel.Common;
using MELREVIO.Server.NewModel.Member;
using System.Collections;

namespace MELREVIO.Server.Business.Hotel.Impl
{
    /// <summary>
    ///	HAccountsBusiness(账务表业务层类)
    /// </summary>
    public class HAccountsBusiness : BusinessDataAccessFacade, IHAccountsBusiness
    {
        #region ihaccounts
        /// <summary>
        /// Returns typed THAccounts objects. The filter is passed through as is, so the DAO decides
        /// which of its fields narrow the search.
        /// </summary>
        public List<THAccounts> SearchHAccounts(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.SearchHAccounts(hAccounts);
        }

        public List<THAccounts> QueryConRoomTHAccounts(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.QueryConRoomTHAccounts(hAccounts);
        }

        /// <summary>
        /// The Hashtable queries return one Hashtable per row, keyed by field names such as those
        /// read in QueryTHAccounts_ThirdPart. pageUtil is forwarded untouched for the DAO to page
        /// with.
        /// </summary>
        public IList<Hashtable> QueryHAccountsByBusinessType(THAccounts hAccounts, PageUtil pageUtil)
        {
            return DataAccessFacade.HAccountsDao.QueryHAccountsByBusinessType(hAccounts, pageUtil);
        }

        public IList<Hashtable> QueryHAccountsByOrder(THAccounts hAccounts, PageUtil pageUtil)
        {
            return DataAccessFacade.HAccountsDao.QueryHAccountsByOrder(hAccounts, pageUtil);
        }

        /// <summary>
        /// Builds a list of account rows with display names added. The settlement list is assigned
        /// to the ref parameter, so the caller gets the same lookup the rows were labelled with. If
        /// a step before that assignment throws, the ref parameter keeps whatever the caller passed
        /// in.
        /// </summary>
        public IList<Hashtable> QueryTHAccounts_ThirdPart(THAccounts hAccounts, PageUtil pageUtil, ref List<THSettlement> uSettlement)
        {
            // Every exception from the lookups or the loop is caught and rethrown as a new
            // System.Exception carrying only the message. The original type, inner exception and
            // stack trace therefore do not reach the caller.
            try
            {

            IList<Hashtable> uAccounts = DataAccessFacade.HAccountsDao.QueryTHAccounts_ThirdPart(hAccounts, pageUtil);
            // Current orders are searched by relation code with OrderNo equal to the account's No;
            // history orders use the same No as their CheckInno.
            var tUOrder=this.BusinessFacade.UOrderBusiness.SearchUOrder(new Models.User.TUOrder { RelaCode = hAccounts.RelaCode, OrderNo = hAccounts.No });
            var tUHistoryOrder = this.BusinessFacade.UHistoryOrderBusiness.SearchUHistoryOrder(new Models.User.TUHistoryOrder { RelaCode = hAccounts.RelaCode, CheckInno = hAccounts.No });
            // Current orders are appended after history orders as TUHistoryOrder objects, with
            // OrderNo copied into CheckInno, so one loop can match a row's "no" against either
            // source. The loop stops at the first hit, so a history order wins over a current
            // order with the same number.
            tUHistoryOrder.AddRange(tUOrder.Select(item => new Models.User.TUHistoryOrder { CheckInno = item.OrderNo, Name = item.Name }));

            // Users, pay methods, goods and settlement types are fetched with empty filter
            // objects. Each row is then matched against these lists by linear scans.
            var tUUser = this.BusinessFacade.HUserBusiness.SearchHUser(new Models.Hotel.THUser { });

            var tUPay = this.BusinessFacade.UPayMethodBusiness.SearchUPayMethod(new Models.User.TUPayMethod { });
            var tWGoods = this.BusinessFacade.WGoodsBusiness.SearchTwGoods(new Models.Depot.TWGoods { });
            // Pay methods are folded into the goods list, with PayCode as GoodsCode and PayName as
            // GoodsTitle, so payment_method resolves to either a goods title or a pay method name.
            // Goods entries come first and win on a shared code.
            tWGoods.AddRange(tUPay.Select(item => new Models.Depot.TWGoods { GoodsCode = item.PayCode, GoodsTitle = item.PayName }));
            uSettlement = this.BusinessFacade.HSettlementBusiness.SearchHSettlement(new Models.Hotel.THSettlement { });
            // Only the first warehouse returned for Temp = 1 is used. Its code becomes the default
            // for rows that have no warehouse_code.
            var lstWWarehouse = this.BusinessFacade.WWarehouseBusiness.SearchWWarehouse(new Models.Depot.TWWarehouse { Temp = 1 }, "");
            // Iterates over a copy made by ToList because rows may be removed from uAccounts
            // inside the loop; removing from the list being enumerated would throw.
            foreach (var v in uAccounts.ToList())
            {
                var name = "";
                // Unlike the other labels, username stays null rather than empty when no user
                // matches.
                string username = null;
                string pay_name = "";
                string business_name = "";
                string warehouse_code = "";
                foreach (var t in tUHistoryOrder)
                {
                    // string.Equals(object) is true only when the row value is a string with the
                    // same characters. A non-string value, such as a boxed number, never matches,
                    // and the name stays empty.
                    if (t.CheckInno.Equals(v["no"]))
                    {
                        name = t.Name;
                        break;
                    }
                }
                foreach (var u in tUUser)
                {
                    if (u.UserId.Equals(v["creater"]))
                    {
                        username = u.Name;
                        break;
                    }
                }
                foreach (var f in tWGoods)
                {
                    if (f.GoodsCode.Equals(v["payment_method"]))
                    {
                        pay_name = f.GoodsTitle;
                        break;
                    }
                }
                // Settlement codes are compared with the row's business_type in the same way, and
                // the first matching name is used.
                foreach (var b in uSettlement)
                {
                    if (b.Code.Equals(v["business_type"]))
                    {
                        business_name = b.Name;
                        break;
                    }
                }
                // The default warehouse does not depend on the row, so every row gets the same
                // value here; with no warehouses it stays empty.
                if (lstWWarehouse != null && lstWWarehouse.Count > 0)
                {
                    warehouse_code = lstWWarehouse[0].WarehouseCode;
                }
                // Hashtable.Add throws ArgumentException if the key already exists. The DAO rows
                // must therefore not already carry name, username, pay_name or business_name.
                v.Add("name", name);
                v.Add("username", username);
                v.Add("pay_name", pay_name);
                v.Add("business_name", business_name);
              
                // The name filter is applied in memory after the DAO query. When hAccounts.Name is
                // set, rows whose matched guest name differs under an ordinal, case-sensitive
                // comparison are removed, so the result can hold fewer rows than the DAO returned.
                // Example: Name "Li" keeps a row labelled "Li" and drops rows labelled "Lin" or
                // left as "".
                if (!string.IsNullOrEmpty(hAccounts.Name) && !hAccounts.Name.Equals(v["name"].ToString()))
                {
                    uAccounts.Remove(v);
                }
                // The Hashtable indexer yields null both for a missing key and for a null value,
                // so either case receives the default warehouse code. A non-null value is left
                // alone.
                if (v["warehouse_code"] == null)
                {
                    v["warehouse_code"] = warehouse_code;
                }
            }
            return uAccounts;
        }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        public IList<Hashtable> QueryHAccounts(THAccounts hAccounts, PageUtil pageUtil)
        {
            return DataAccessFacade.HAccountsDao.QueryHAccounts(hAccounts, pageUtil);
        }



        public IList<Hashtable> QueryShiftAccountsByOrderSummary(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.QueryShiftAccountsByOrderSummary(hAccounts);
        }

        public IList<Hashtable> QueryShiftAccountsByOrderSummary_Group(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.QueryShiftAccountsByOrderSummary_Group(hAccounts);
        }

        public IList<Hashtable> QueryShiftAccountsByOrderSummary_Group_Room(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.QueryShiftAccountsByOrderSummary_Group_Room(hAccounts);
        }

        public bool DeleteHAccounts(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.DeleteHAccounts(hAccounts);
        }

        public bool UpdateHAccounts(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.UpdateHAccounts(hAccounts);
        }

        public bool SaveHAccounts(THAccounts hAccounts)
        {
            // FirstOrDefault returns null when no shift matches the hotel with Whether = 0.
            // Reading No then throws NullReferenceException, so a matching shift is a precondition
            // for saving.
            string classCode= this.BusinessFacade.HShiftBusiness.SearchHShift(new THShift { Hotelcode=hAccounts.HotelCode, Whether=0 }).FirstOrDefault().No;
            hAccounts.ClassNo = classCode;
            // The order check runs only when the account names an order number; a blank or
            // whitespace No skips it.
            if (!string.IsNullOrWhiteSpace(hAccounts.No))
            {
                var tUOrderRela = this.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(new Models.User.TUOrderRela { OrderNo = hAccounts.No });
                if (tUOrderRela.Count > 0)
                {
                    string invoicState = tUOrderRela[0].InvoicState;
                    string inState = tUOrderRela[0].InState;
                    // Only the first relation row is inspected. The save is refused, returning
                    // false without reaching the DAO, when InvoicState is "3" and InState is
                    // neither "5" nor "2". For example, ("3","1") is refused, while ("3","5") and
                    // ("1","1") proceed.
                    if (invoicState == "3" && inState != "5" && inState != "2")
                    {
                        return false;
                    }
                }
            }
            return DataAccessFacade.HAccountsDao.SaveHAccounts(hAccounts);
        }
        #endregion


        public IList<Hashtable> SelectHAccountsYuee(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.SelectHAccountsYuee(hAccounts);
        }

        /// <summary>
        /// 查询押金消费余额
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public IList<Hashtable> SelectAllConsumption(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.SelectAllConsumption(hAccounts);
        }

        /// <summary>
        /// Returns the DAO's float value unchanged; no rounding or conversion happens in this
        /// layer.
        /// </summary>
        public float SelectGuaranteeMoney(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.SelectGuaranteeMoney(hAccounts);
        }

        /// <summary>
        /// Applies the same shift stamping and order check as SaveHAccounts, including the
        /// NullReferenceException when no shift matches. A refused save returns -1 instead of
        /// false; otherwise the DAO's long result is returned.
        /// </summary>
        public long SaveHAccounts_id(THAccounts hAccounts) {

            string classCode = this.BusinessFacade.HShiftBusiness.SearchHShift(new THShift { Hotelcode = hAccounts.HotelCode, Whether = 0 }).FirstOrDefault().No;
            hAccounts.ClassNo = classCode;
            if (!string.IsNullOrWhiteSpace(hAccounts.No))
            {
                var tUOrderRela = this.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(new Models.User.TUOrderRela { OrderNo = hAccounts.No });
                if (tUOrderRela.Count > 0)
                {
                    string invoicState = tUOrderRela[0].InvoicState;
                    string inState = tUOrderRela[0].InState;
                    if (invoicState == "3" && inState != "5" && inState != "2")
                    {
                        return -1;
                    }
                }
            }
            return DataAccessFacade.HAccountsDao.SaveHAccounts_id(hAccounts);
        }

        /// <summary>
        /// 查询余额
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public float SelectHAccountsYue(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.SelectHAccountsYue(hAccounts);
        }
        public float SelectHAccountsYueTeam(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.SelectHAccountsYueTeam(hAccounts);
        }
        /// <summary>
        /// 房费分账表
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public float Select_Acc_Room(THAccounts hAccounts)
        {
            // The float Select_Acc_ methods from Select_Acc_Room to Select_Acc_ThirdParty each
            // forward the same filter object to the DAO method of the same name. They differ only
            // in which DAO query runs.
            return DataAccessFacade.HAccountsDao.Select_Acc_Room(hAccounts);
        }
        /// <summary>
        /// 消费额/消费信用
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public float Select_Acc_Consumption(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.Select_Acc_Consumption(hAccounts);
        }
        /// <summary>
        /// 会员转账/转账
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public float Select_Acc_MemberPay(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.Select_Acc_MemberPay(hAccounts);
        }
        /// <summary>
        /// 会员转账_现金/现金转账
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public float Select_Acc_MemberPay_Cash(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.Select_Acc_MemberPay_Cash(hAccounts);
        }
        /// <summary>
        /// 会员转账_银行/银行转账
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public float Select_Acc_MemberPay_Bank(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.Select_Acc_MemberPay_Bank(hAccounts);
        }
        /// <summary>
        /// 现金/现金支付
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public float Select_Acc_Cash(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.Select_Acc_Cash(hAccounts);
        }
        /// <summary>
        /// 银行/银行支付
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public float Select_Acc_Bank(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.Select_Acc_Bank(hAccounts);
        }
        /// <summary>
        /// 会员挂账
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public float Select_Acc_Other(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.Select_Acc_Other(hAccounts);
        }
        /// <summary>
        /// 第三方支付
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public float Select_Acc_ThirdParty(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.Select_Acc_ThirdParty(hAccounts);
        }


        /// <summary>
        /// 房费收银表
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public float Select_Cash_Room(THAccounts hAccounts)
        {
            // The Select_Cash_ methods mirror the Select_Acc_ set through DAO methods of the same
            // names. The Cash set has no _Cash or _Bank variants of MemberPay.
            return DataAccessFacade.HAccountsDao.Select_Cash_Room(hAccounts);
        }
        /// <summary>
        /// 消费额/消费信用
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public float Select_Cash_Consumption(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.Select_Cash_Consumption(hAccounts);
        }
        /// <summary>
        /// 会员转账/转账
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public float Select_Cash_MemberPay(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.Select_Cash_MemberPay(hAccounts);
        }
        /// <summary>
        /// 现金/现金支付
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public float Select_Cash_Cash(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.Select_Cash_Cash(hAccounts);
        }
        /// <summary>
        /// 银行/银行支付
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public float Select_Cash_Bank(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.Select_Cash_Bank(hAccounts);
        }
        /// <summary>
        /// 会员挂账
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public float Select_Cash_Other(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.Select_Cash_Other(hAccounts);
        }
        /// <summary>
        /// 第三方支付
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public float Select_Cash_ThirdParty(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.Select_Cash_ThirdParty(hAccounts);
        }
        /// <summary>
        /// 制表
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public IList<Hashtable> Select_Acc_Report(THAccounts hAccounts)
        {
            // The report rows come back as Hashtables from the DAO. The _Group and _Group_Room
            // variants call separate DAO queries rather than grouping anything here.
            return DataAccessFacade.HAccountsDao.Select_Acc_Report(hAccounts);
        }
        /// <summary>
        /// 制表
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public IList<Hashtable> Select_Cash_Report(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.Select_Cash_Report(hAccounts);
        }
        /// <summary>
        /// 制表-
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public IList<Hashtable> Select_Cash_Report_Group(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.Select_Cash_Report_Group(hAccounts);
        }
        /// <summary>
        /// 制表-按小类统计
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public IList<Hashtable> Select_Cash_Report_Group_Room(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.Select_Cash_Report_Group_Room(hAccounts);
        }
        /// <summary>
        /// 会员转账/转账
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public float Select_Acc_Attr_pay(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.Select_Acc_Attr_pay(hAccounts);
        }

        /// <summary>
        /// Returns a List of Hashtable rows rather than the IList used by the paged queries above.
        /// </summary>
        public List<Hashtable> SearchHAccounts_OrderByMem(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.SearchHAccounts_OrderByMem(hAccounts);
        }
        /// <summary>
        /// 会员最后消费时间点
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public List<Hashtable> SelectMinConsumeDate(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.SelectMinConsumeDate(hAccounts);
        }

        #region 查询各种报表
        /// <summary>
        /// The report queries in this region add nothing of their own; filters, grouping and totals
        /// come entirely from the DAO.
        /// </summary>
        public List<Hashtable> QueryBusinessReport(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.QueryBusinessReport(hAccounts);
        }

        public List<Hashtable> QueryAnalysisByGuestRpt(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.QueryAnalysisByGuestRpt(hAccounts);
        }

        public List<Hashtable> QueryAnalysisByMemberRpt(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.QueryAnalysisByMemberRpt(hAccounts);
        }

        public List<Hashtable> QueryAnalysisByUnitRpt(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.QueryAnalysisByUnitRpt(hAccounts);
        }

        public List<Hashtable> QueryAnalysisByMediRpt(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.QueryAnalysisByMediRpt(hAccounts);
        }

        public List<Hashtable> QueryAnalysisByStandandRpt(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.QueryAnalysisByStandandRpt(hAccounts);
        }

        public List<Hashtable> SelectInvoicedDetailAccounts(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.SelectInvoicedDetailAccounts(hAccounts);
        }

        public List<Hashtable> SelectInvoicedSummaryAccounts(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.SelectInvoicedSummaryAccounts(hAccounts);
        }

        /// <summary>
        /// 每日统计
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public List<Hashtable> SelectF2F_Qly(Hashtable hAccounts)
        {
            // Takes a raw Hashtable of parameters instead of a THAccounts, so its keys reach the
            // DAO without any typed checking.
            return DataAccessFacade.HAccountsDao.SelectF2F_Qly(hAccounts);
        }

        public IList<CashFlowDetails> SelectCashFlowDetails(ReportInPutPar rip)
        {
            // The ReportInPutPar queries return typed report rows. SelectMediBillSummary reuses
            // UnitBillSummary and SelectMediConsumeSummary reuses UnitConsumeSummary as their row
            // types.
            return DataAccessFacade.HAccountsDao.SelectCashFlowDetails(rip);
        }

        public IList<CashFlowDetails> SelectFrontSettlementDetails(ReportInPutPar rip)
        {
            return DataAccessFacade.HAccountsDao.SelectFrontSettlementDetails(rip);
        }
        public IList<SalesStaffPerformance> SelectSalesStaffPerformance(ReportInPutPar rip)
        {
            return DataAccessFacade.HAccountsDao.SelectSalesStaffPerformance(rip); 
        }

        public IList<UnitBillSummary> SelectUnitBillSummary(ReportInPutPar rip)
        {
            return DataAccessFacade.HAccountsDao.SelectUnitBillSummary(rip);
        }

        public IList<UnitBillSummary> SelectMediBillSummary(ReportInPutPar rip)
        {
            return DataAccessFacade.HAccountsDao.SelectMediBillSummary(rip);
        }

        public IList<MemberConsumptionRankingDetails> SelectUnitDetail(ReportInPutPar rip)
        {
            return DataAccessFacade.HAccountsDao.SelectUnitDetail(rip);
        }

        public IList<UnitConsumeSummary> SelectUnitConsumeSummary(ReportInPutPar rip)
        {
            return DataAccessFacade.HAccountsDao.SelectUnitConsumeSummary(rip); 
        }


        public IList<UnitConsumeSummary> SelectMediConsumeSummary(ReportInPutPar rip)
        {
            return DataAccessFacade.HAccountsDao.SelectMediConsumeSummary(rip);
        }

        public IList<CommChildReport> SelectCommChildReport(ReportInPutPar rip)
        {
            return DataAccessFacade.HAccountsDao.SelectCommChildReport(rip);
        }

        public IList<MemberSettlementMonthReport> SelectMemberSettlementMonthReport(ReportInPutPar rip)
        {
            return DataAccessFacade.HAccountsDao.SelectMemberSettlementMonthReport(rip);
        }


        /// <summary>
        /// 红冲用
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public List<THAccounts> SearchHAccountsByRed(THAccounts hAccounts)
        {
            return DataAccessFacade.HAccountsDao.SearchHAccountsByRed(hAccounts);
        }

        
        #endregion 
    }
}
