/*
 * History-order operations that forward to the business facade after setting the hotel scope.
 * Query and delete always replace Hotelcode with the logged-in user's hotel; update, save and the
 * _into save fill it only when it is null or empty, so a hotel code the caller supplies is kept.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Service.User.Impl
{
    /// <summary>
    /// 历史订单契约（IUHistoryOrderService）中其余的操作：按当前酒店，经业务层门面
    /// </summary>
    public partial class UserService
    {
        /// <summary>
        /// The filter is changed in place before the query runs.
        /// </summary>
        public IList<Hashtable> QueryUHistoryOrder(TUHistoryOrder uHistoryOrder)
        {
            uHistoryOrder.Hotelcode = Common.User.GetUser().HotelCode;
            return BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.QueryUHistoryOrder(uHistoryOrder);
        }

        public Boolean DeleteUHistoryOrder(TUHistoryOrder uHistoryOrder)
        {
            // Delete overwrites the hotel code unconditionally, unlike update, so a
            // client-supplied hotel code is ignored here.
            uHistoryOrder.Hotelcode = Common.User.GetUser().HotelCode;
            return BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.DeleteUHistoryOrder(uHistoryOrder);
        }

        public Boolean UpdateUHistoryOrder(TUHistoryOrder uHistoryOrder)
        {
            if (string.IsNullOrEmpty(uHistoryOrder.Hotelcode))
            {
                uHistoryOrder.Hotelcode = Common.User.GetUser().HotelCode;
            }
            return BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.UpdateUHistoryOrder(uHistoryOrder);
        }

        public Boolean SaveUHistoryOrder(TUHistoryOrder uHistoryOrder)
        {
            if (string.IsNullOrEmpty(uHistoryOrder.Hotelcode))
            {
                uHistoryOrder.Hotelcode = Common.User.GetUser().HotelCode;
            }
            return BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.SaveUHistoryOrder(uHistoryOrder);
        }

        /// <summary>
        /// Same empty-code fallback as SaveUHistoryOrder, but it calls the facade's separate
        /// SaveUHistoryOrder_into.
        /// </summary>
        public Boolean SaveUHistoryOrder_into(TUHistoryOrder uHistoryOrder)
        {
            if (string.IsNullOrEmpty(uHistoryOrder.Hotelcode))
            {
                uHistoryOrder.Hotelcode = Common.User.GetUser().HotelCode;
            }
            return BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.SaveUHistoryOrder_into(uHistoryOrder);
        }
    }
}
