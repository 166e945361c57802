/*
 * Declares the WCF contract for TUBreakfastVoucher records, offering unpaged and paged search
 * along with Boolean-returning delete, update and save.
 */
using System;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using System.ServiceModel;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Service.User
{
    [ServiceContract]
    public interface IUBreakfastVoucherService
    {
        [OperationContract]
        List<TUBreakfastVoucher> SearchBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel);
        /// <summary>
        /// The paged form takes a PageUtil next to the filter object and returns a Page instead of
        /// a List.
        /// </summary>
        [OperationContract]
        Page<TUBreakfastVoucher> SearchBreakfastVoucherPage(TUBreakfastVoucher BreakfastVoucherModel, PageUtil page);
        [OperationContract]
        Boolean DeleteBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel);
        [OperationContract]
        Boolean UpdateBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel);
        [OperationContract]
        Boolean SaveBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel);
    }
}
