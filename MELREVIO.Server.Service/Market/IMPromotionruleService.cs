/*
 * WCF service contract for TMPromotionrule records, with the same six operations as the TMAccrule
 * service. Save and update report a bool, while delete and update-or-add report a string.
 */
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Market;


namespace MELREVIO.Server.Service.Market
{
    [ServiceContract]
    public interface IMPromotionruleService
    {
        [OperationContract]
        List<TMPromotionrule> SearchMPromotionrule(TMPromotionrule mPromotionrule);

        [OperationContract]
        bool SaveMPromotionrule(TMPromotionrule mPromotionrule);

        [OperationContract]
        bool UpdateMPromotionrule(TMPromotionrule mPromotionrule);

        [OperationContract]
        string DeleteMPromotionrule(TMPromotionrule mPromotionrule);

        /// <summary>
        /// Returns a string like DeleteMPromotionrule; its contents come from the implementation.
        /// </summary>
        [OperationContract]
        string UpdateorAddMPromotionrule(TMPromotionrule mPromotionrule);

        [OperationContract]
        IList<Hashtable> QueryMPromotionrule(TMPromotionrule mPromotionrule);
    }

    
}
