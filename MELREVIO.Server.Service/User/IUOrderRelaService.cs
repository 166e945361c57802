/*
 * Declares the WCF contract for TUOrderRela records: lookups by relation code, history and
 * account-detail queries, paged queries, create, update and delete, and order lookups by order
 * number. Paged operations take a PageUtil and return a Page of Hashtable rows; the others return
 * lists or a single aggregated Hashtable.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.User;
using System.Collections;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Service.User
{
    [ServiceContract]
    public interface IUOrderRelaService
    {
        [OperationContract]
        IList<Hashtable> SearchOrderByRelaCode(TUOrderRela uOrderRela);

        [OperationContract]
        IList<Hashtable> SearchUAccountOtherDeatil(TUOrderRela uOrderRela);

        [OperationContract]
        IList<Hashtable> SearchUHistoryRelaCode(TUOrderRela uOrderRela);
        [OperationContract]
        List<TUOrderRela> SearchUOrderRela(TUOrderRela uOrderRela);

        [OperationContract]
        Page<Hashtable> QueryCheckinFeat(TUOrderRela uOrderRela, PageUtil pageUtil);

        [OperationContract]
        Page<Hashtable> QueryUOrderRela(TUOrderRela uOrderRela, PageUtil pageUtil);
        /// <summary>
        /// accountTime is a nullable DateTime, so a client can leave it unset. It is the only extra
        /// filter any paged query here takes beyond the entity and the page.
        /// </summary>
        [OperationContract]
        Page<Hashtable> QueryUOrderRelaAcc(TUOrderRela uOrderRela, PageUtil pageUtil, DateTime? accountTime);

        [OperationContract]
        string DeleteUOrderRela(TUOrderRela uOrderRela);
        [OperationContract]
        string UpdateUOrderRela(TUOrderRela uOrderRela);
        [OperationContract]
        string SaveUOrderRela(TUOrderRela uOrderRela);
        [OperationContract]
        Hashtable GetOrderAccountAggregated(TUOrderRela uOrderRela);
        [OperationContract]
        Page<Hashtable> QueryAllTUOrderRela(TUOrderRela uOrderRela, PageUtil pageUtil);

        /// <summary>
        /// Both order-number lookups take a whole list of order numbers in one call; one returns
        /// untyped Hashtable rows, the other typed NormalTUOrderModel objects.
        /// </summary>
        [OperationContract]
        List<Hashtable> GetNormalTUOrderListByOrderNo(List<string> orderNoList);

        [OperationContract]
        List<NormalTUOrderModel> GetNormalTUOrderModelList(List<string> orderNoList);



    }
}
