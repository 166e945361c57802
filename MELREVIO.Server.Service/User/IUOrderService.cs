/*
 * Declares the WCF contract for TUOrder: searches returning entities or Hashtable rows, a paged
 * account query, create, update, delete and add-or-update, plus SetOrderByAl and ChangeInStandard.
 * Each operation takes a TUOrder as its criteria or payload, and client proxies are generated from
 * these signatures, so renaming or retyping a parameter changes what those clients were built
 * against.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.User;
using System.Collections;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Service.User
{
    [ServiceContract]
    public interface IUOrderService
    {

        [OperationContract]
        IList<Hashtable> SearchAllOrderRela(TUOrder uOrder);

        [OperationContract]
        List<TUOrder> SearchUOrder(TUOrder uOrder);

        [OperationContract]
        List<TUOrder> LS_SearchUOrder(TUOrder uOrder);




        [OperationContract]
        IList<Hashtable> QueryUOrder(TUOrder uOrder);
        [OperationContract]
        Page<Hashtable> QueryUOrderAcc(TUOrder uOrder, PageUtil pageUtil);
        [OperationContract]
        string DeleteUOrder(TUOrder uOrder);
        [OperationContract]
        string UpdateUOrder(TUOrder uOrder);
        /// <summary>
        /// UpdateUOrderJob is the only operation here that takes a hotel code next to the order.
        /// </summary>
        [OperationContract]
        string UpdateUOrderJob(TUOrder uOrder, string HotelCode);
        [OperationContract]
        string SaveUOrder(TUOrder uOrder);
        [OperationContract]
        string UpdateorAddUOrder(TUOrder obj);

        [OperationContract]
        IList<Hashtable> SearchOrderInfo(TUOrder uOrder);

        [OperationContract]
        IList<Hashtable> SearchOrderByOrderRela(TUOrder uOrder);
                 [OperationContract]
        string SetOrderByAl(TUOrder uOrder);

        [OperationContract]
        bool ChangeInStandard(TUOrder uOrder);


    }
}
