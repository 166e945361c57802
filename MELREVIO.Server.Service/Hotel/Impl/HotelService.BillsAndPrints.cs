/*
 * Service operations for three record kinds: bill-number maintenance entries, links between posted
 * bill numbers and related documents, and print history, plus one combined save. Every operation
 * reads the current user's hotel code from User.GetUser() and writes it into the incoming model.
 * It then passes the model to the matching business object on
 * BusinessDataAccessFacade.BusinessFacade, so any HotelCode the caller set is replaced. Deletes
 * turn the business layer's bool into Constants.SUCCESS or Constants.ERROR0, while the other
 * operations return the business result unchanged. SaveBillPrintInfo calls SaveHBillRelated for
 * each link and then SaveHPrintHistory.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Service.Hotel.Impl
{
    public partial class HotelService : BaseService, IBankAccountService, IDeptService, IEmplService, IUserService, IUserHotelService, IPermissionService, IRoleService, IRolePermService, IUserRoleService, IHotelService, IHLinkService, IUpdateLogService, ISysConstantService, IThStandardService
        , IHAccounts, IHBusinessService, IHBusinessRemarkService, IHSettlementService, IHShiftService, IHModuleConstService, IHCheckinAnalysisByGuestService, IHUnitAccountService, IHXmlUpdownService, IGetServerTime, ISysHzService
        , IHBillNoMaintenanceService, IHBillRelatedService, IHPrintHistoryService, IHMessageService, IHInvoiceRecordsService,IHEventMainService, IHEventPointExchRoomLogService, IHGuestcontrolService, IHCheckinAnalysisByRoomtypeService, IHCheckinAnalysisbyStandandServive, IHAccountBookService
    {
        /// <summary>
        /// 查询所有账单最大最小编号
        /// </summary>
        /// <param name="hBillNoMaintenance"></param>
        /// <returns></returns>
        public List<THBillNoMaintenance> SearchHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance)
        {
            // Every method here has the same try/catch shape. A null argument, or any failure in
            // the user lookup or business layer, comes back as a plain Exception that keeps only
            // the original message, not the original exception type or stack trace.
            try
            {
                // The hotel code comes from the logged-in user, not from the request, so whatever
                // the client put in HotelCode is not used.
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                hBillNoMaintenance.HotelCode = hotelCode;
                // Returns the list the business layer builds from the stamped model; this method
                // does no filtering of its own.
                return BusinessDataAccessFacade.BusinessFacade.HBillNoMaintenanceBusiness.SearchHBillNoMaintenance(hBillNoMaintenance);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns the same kind of lookup as SearchHBillNoMaintenance, but as untyped Hashtable
        /// rows instead of THBillNoMaintenance objects. The hotel code is stamped the same way.
        /// </summary>
        public IList<Hashtable> QueryHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance)
        {
            try
            {
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                hBillNoMaintenance.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.HBillNoMaintenanceBusiness.QueryHBillNoMaintenance(hBillNoMaintenance);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 保存账单编号对应相关单据
        /// </summary>
        /// <param name="hBillNoMaintenance"></param>
        /// <returns></returns>
        public bool SaveHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance)
        {
            try
            {
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                hBillNoMaintenance.HotelCode = hotelCode;
                // The bool from the business layer is returned unchanged, so a false result is not
                // turned into an exception here.
                return BusinessDataAccessFacade.BusinessFacade.HBillNoMaintenanceBusiness.SaveHBillNoMaintenance(hBillNoMaintenance);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 更新账单编号相关单据
        /// </summary>
        /// <param name="hBillNoMaintenance"></param>
        /// <returns></returns>
        public bool UpdateHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance)
        {
            try
            {
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                hBillNoMaintenance.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.HBillNoMaintenanceBusiness.UpdateHBillNoMaintenance(hBillNoMaintenance);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 删除账单编号相关单据
        /// </summary>
        /// <param name="hBillNoMaintenance"></param>
        /// <returns></returns>
        public string DeleteHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance)
        {
            try
            {
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                hBillNoMaintenance.HotelCode = hotelCode;
                // The delete result is kept as a bool so it can be mapped to a status string
                // below.
                bool flag = BusinessDataAccessFacade.BusinessFacade.HBillNoMaintenanceBusiness.DeleteHBillNoMaintenance(hBillNoMaintenance);
                // A false result is not an error here: true becomes Constants.SUCCESS and false
                // becomes Constants.ERROR0. Callers must compare the returned string, not catch an
                // exception.
                if (flag)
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
        /// 查询过账单号关联的信息
        /// </summary>
        /// <param name="hBillRelated"></param>
        /// <returns></returns>
        public List<THBillRelated> SearchHBillRelated(THBillRelated hBillRelated)
        {
            try
            {
                // Bill-link lookups are limited to the current user's hotel in the same way as
                // bill-number lookups.
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                hBillRelated.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.HBillRelatedBusiness.SearchHBillRelated(hBillRelated);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Takes the same filter model as SearchHBillRelated but returns the rows as Hashtables.
        /// </summary>
        public IList<Hashtable> QueryHBillRelated(THBillRelated hBillRelated)
        {
            try
            {
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                hBillRelated.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.HBillRelatedBusiness.QueryHBillRelated(hBillRelated);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Saves one link between a posted bill number and a related document. SaveBillPrintInfo
        /// calls this once for each entry in its list and ignores the bool it returns.
        /// </summary>
        public bool SaveHBillRelated(THBillRelated hBillRelated)
        {
            try
            {
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                hBillRelated.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.HBillRelatedBusiness.SaveHBillRelated(hBillRelated);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Updates an existing link for the current hotel, returning the business layer's bool
        /// unchanged.
        /// </summary>
        public bool UpdateHBillRelated(THBillRelated hBillRelated)
        {
            try
            {
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                hBillRelated.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.HBillRelatedBusiness.UpdateHBillRelated(hBillRelated);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public string DeleteHBillRelated(THBillRelated hBillRelated)
        {
            try
            {
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                hBillRelated.HotelCode = hotelCode;
                bool flag = BusinessDataAccessFacade.BusinessFacade.HBillRelatedBusiness.DeleteHBillRelated(hBillRelated);
                // Uses the same bool-to-status-string mapping as DeleteHBillNoMaintenance.
                if (flag)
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
        /// 查询打印记录
        /// </summary>
        /// <param name="hPrintHistory"></param>
        /// <returns></returns>
        public List<THPrintHistory> SearchHPrintHistory(THPrintHistory hPrintHistory)
        {
            try
            {
                // Print history is filtered by hotel in the same way, through the hotel code
                // written into the model.
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                hPrintHistory.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.HPrintHistoryBusiness.SearchHPrintHistory(hPrintHistory);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Hashtable form of SearchHPrintHistory, with the same hotel-code stamping.
        /// </summary>
        public IList<Hashtable> QueryHPrintHistory(THPrintHistory hPrintHistory)
        {
            try
            {
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                hPrintHistory.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.HPrintHistoryBusiness.QueryHPrintHistory(hPrintHistory);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public bool SaveHPrintHistory(THPrintHistory hPrintHistory)
        {
            try
            {
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                hPrintHistory.HotelCode = hotelCode;
                // PrintTime is always set from the server's local clock when the record is saved,
                // replacing any time the client sent. SaveBillPrintInfo depends on this because it
                // never sets PrintTime itself.
                hPrintHistory.PrintTime = DateTime.Now;
                return BusinessDataAccessFacade.BusinessFacade.HPrintHistoryBusiness.SaveHPrintHistory(hPrintHistory);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Unlike SaveHPrintHistory, an update keeps PrintTime exactly as the caller sent it.
        /// </summary>
        public bool UpdateHPrintHistory(THPrintHistory hPrintHistory)
        {
            try
            {
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                hPrintHistory.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.HPrintHistoryBusiness.UpdateHPrintHistory(hPrintHistory);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public string DeleteHPrintHistory(THPrintHistory hPrintHistory)
        {
            try
            {
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                hPrintHistory.HotelCode = hotelCode;
                // Same SUCCESS/ERROR0 mapping as the other two delete operations.
                bool flag = BusinessDataAccessFacade.BusinessFacade.HPrintHistoryBusiness.DeleteHPrintHistory(hPrintHistory);
                if (flag)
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
        /// 保存过账单号关联的信息(及打印记录)
        /// </summary>
        /// <param name="hPrintHistory"></param>
        /// <param name="hBillRelatedList"></param>
        public bool SaveBillPrintInfo(THPrintHistory hPrintHistory, List<THBillRelated> hBillRelatedList)
        {
            try
            {
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                // SaveHPrintHistory sets this value again, so the print record gets the same hotel
                // code as the links.
                hPrintHistory.HotelCode = hotelCode;
                // The links are saved one call at a time, before the print record. A null list
                // throws at the foreach before anything is saved, and an empty list saves only the
                // print record. For example, a list of three links gives three SaveHBillRelated
                // calls followed by one SaveHPrintHistory call.
                foreach (THBillRelated hBillRelated in hBillRelatedList)
                {
                    hBillRelated.HotelCode = hotelCode;
                    // The bool from SaveHBillRelated is not checked, so a link that the business
                    // layer does not save does not stop the loop or change the final result.
                    SaveHBillRelated(hBillRelated);
                }
                // The print record is saved last, with its PrintTime stamped inside
                // SaveHPrintHistory. An exception from either nested save has already been wrapped
                // once by that method, and it is wrapped again by this method's catch.
                SaveHPrintHistory(hPrintHistory);
                // Returns true whenever no exception was raised, whatever the individual saves
                // returned.
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}
