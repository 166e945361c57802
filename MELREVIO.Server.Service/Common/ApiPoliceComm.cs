/*
 * Updates police reporting records for a checked-out order according to which police interface is
 * configured and switched on. For the "四川航天金穗接口" type it stamps the checkout time on every guest
 * record linked to the order. For the "西安公安接口" type it adds a guest-out row built from the order's
 * history record. Any other or disabled type does nothing.
 */
using MELREVIO.Server.Business.Hotel;
using MELREVIO.Server.Business.User;
using MELREVIO.Server.Common.Utils;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.NewModel.ApiPolice;
using MELREVIO.Server.Service.User;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELREVIO.Server.Service.Common
{
    public class ApiPoliceTypeComm:BaseService
    {
        log4net.ILog log = log4net.LogManager.GetLogger(typeof(ApiPoliceTypeComm));
        public void ApiPoliceTypeUpdate(Models.User.TUOrder order, DateTime? checkout)
        {
            // Created up front so the catch block can still read TypeName when
            // Utils.GetApiPoliceType throws.
            ApiPoliceType policeType = new ApiPoliceType();
            try
            {
                policeType = Utils.GetApiPoliceType();
                if (policeType.IsOpen && policeType.TypeName == "四川航天金穗接口")
                {
                    List<TGuestInfo> guestInfoList = BusinessDataAccessFacade.BusinessFacade.TGuestInfoBusiness.SearchTGuestInfo(new TGuestInfo()
                    {
                        Sourceid = order.OrderNo
                    });
                    if(guestInfoList!=null)
                    {
                        foreach (var item in guestInfoList)
                        {
                            // checkout may be null, in which case a null leave time is stored.
                            item.RoutTime = checkout;
                            BusinessDataAccessFacade.BusinessFacade.TGuestInfoBusiness.UpdateTGuestInfo(item);
                        }
                    }
                    
                }
                else if (policeType.IsOpen && policeType.TypeName == "西安公安接口")
                {
                    JkGuestOut model = new JkGuestOut();
                    //修改JKB_GUEST_OUT
                    var order1 = BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.SearchUHistoryOrder(new Models.User.TUHistoryOrder()
                    {
                        CheckInno = order.OrderNo
                    }).FirstOrDefault();
                    // If no history order matches, order1 is null here, and the resulting
                    // exception is only logged by the catch block.
                    model.Guestid = order1.MemberCode;
                    // The leave time is the server's current local time in the default string
                    // format, not the checkout argument.
                    model.Etime = System.DateTime.Now.ToString();
                    model.Roomid = order1.Roomno;
                    model.Ok = "0";
                    BusinessDataAccessFacade.BusinessFacade.JkGuestOutBusiness.SaveJkGuestOut(model);
                }
               
            }
            catch (Exception ex)
            {
                // Failures are logged with the interface name and not rethrown, so the caller
                // never sees an exception from this method.
                log.Error(policeType.TypeName + "调用失败：", ex);
            }

        }
    }
}
