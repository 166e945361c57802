/*
 * Serves the hotel's common parameter settings and its shift records by stamping the logged-in
 * user's hotel code onto the caller's filter object and passing that filter to the matching
 * business-layer call. Each method overwrites any hotel code the caller set, so queries are always
 * scoped to the current user's hotel. Any failure is rethrown as a plain Exception that carries
 * only the original message.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Business;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.NewModel;

namespace MELREVIO.Server.Service.Hotel.Impl
{  
    public partial class HotelService : BaseService, IBankAccountService, IDeptService, IEmplService, IUserService, IUserHotelService,
        IPermissionService, IRoleService, IRolePermService, IUserRoleService, IHotelService, IHLinkService, IUpdateLogService, ISysConstantService, IThStandardService, IHAccounts, IHBusinessService, IHBusinessRemarkService, IHSettlementService, IHShiftService, IHModuleConstService, IHCheckinAnalysisByGuestService, IHUnitAccountService, IHXmlUpdownService, IGetServerTime, ISysHzService, IHBillNoMaintenanceService, IHBillRelatedService, IHPrintHistoryService, IHMessageService, IHInvoiceRecordsService, IHEventMainService, IHEventPointExchRoomLogService, IHGuestcontrolService, IHCheckinAnalysisByRoomtypeService, IHCheckinAnalysisbyStandandServive, IHAccountBookService
    {
    /// <summary>
    /// 公共参数设置查询
    /// </summary>
    /// <param name="hModuleConst"></param>
    /// <returns></returns>
    public List<THModuleConst> SearchHModuleConst(THModuleConst hModuleConst)
    {
        try
        {
            string hotelCode = Common.User.GetUser().HotelCode;
            // The caller's object is changed in place, so after the call it still holds the
            // current user's hotel code.
            hModuleConst.HotelCode = hotelCode;
            return BusinessDataAccessFacade.BusinessFacade.HModuleConstBusiness.SearchHModuleConst(hModuleConst);
        }
        catch (Exception err)
        {
            // Callers get a new Exception with the same message, not the original exception type.
            throw new Exception(err.Message);
        }
    }

    /// <summary>
    /// 公共参数设置查询
    /// </summary>
    /// <param name="hModuleConst"></param>
    /// <returns></returns>
    public IList<Hashtable> QueryHModuleConst(THModuleConst hModuleConst)
    {
        try
        {
            string hotelCode = Common.User.GetUser().HotelCode;
            hModuleConst.HotelCode = hotelCode;
            // Returns rows as hashtables rather than THModuleConst objects, for the same filter as
            // SearchHModuleConst.
            return BusinessDataAccessFacade.BusinessFacade.HModuleConstBusiness.QueryHModuleConst(hModuleConst);
        }
        catch (Exception err)
        {
            throw new Exception(err.Message);
        }
    }

    /// <summary>
    /// 班次分页查询
    /// </summary>
    /// <param name="hShift"></param>
    /// <returns></returns>
    public Page<THShift> SearchHShift(THShift hShift, PageUtil pageUtil)
    {
        try
        {
            Page<THShift> page = new Page<THShift>();
            // The hotel code is set before both business calls below, so the page and the total
            // count use the same filter.
            hShift.Hotelcode = Common.User.GetUser().HotelCode;
            // pageUtil is passed through and limits this call to one page of results.
            List<THShift> hShiftList = BusinessDataAccessFacade.BusinessFacade.HShiftBusiness.SearchHShift(hShift, pageUtil);
            // With a null pageUtil no total is computed, and the returned page holds whatever the
            // unpaged search returns.
            if (pageUtil != null)
            {
                // Runs the same search a second time with no paging and counts the rows. For
                // example, 45 matching shifts with a page size of 20 give a total count of 45.
                pageUtil.setTotalCount(BusinessDataAccessFacade.BusinessFacade.HShiftBusiness.SearchHShift(hShift, null).Count);
            }
            page.List = hShiftList;
            page.pageUtil = pageUtil;
            return page;
        }
        catch (Exception err)
        {
            throw new Exception(err.Message);
        }
    }
    
    /// <summary>
    /// 根据时间查询班次
    /// </summary>
    /// <param name="hShift"></param>
    /// <returns></returns>
    public List<THShift> SelectHShiftByTime(THShift hShift)
    {
        try
        {
            hShift.Hotelcode = Common.User.GetUser().HotelCode;
            // Which time fields of hShift are matched is decided by the business layer. Only the
            // hotel code is set here.
            return BusinessDataAccessFacade.BusinessFacade.HShiftBusiness.SelectHShiftByTime(hShift);
        }
        catch (Exception err)
        {
            throw new Exception(err.Message);
        }
    }
    /// <summary>
    /// 班次查询
    /// </summary>
    /// <param name="hShift"></param>
    /// <returns></returns>
    public IList<Hashtable> QueryHShift(THShift hShift)
    {
        try
        {
            hShift.Hotelcode = Common.User.GetUser().HotelCode;
            return BusinessDataAccessFacade.BusinessFacade.HShiftBusiness.QueryHShift(hShift);
        }
        catch (Exception err)
        {
            throw new Exception(err.Message);
        }
    } 
  }
}
