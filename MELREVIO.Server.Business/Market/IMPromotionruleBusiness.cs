/*
 * Contract for TMPromotionrule records. Like the accrule contract, SearchMPromotionrule takes a
 * noid string, and QueryIsOldNewCode takes the same pair of arguments but returns Hashtable rows.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Market;
using System.Collections;
namespace MELREVIO.Server.Business.Market
{
    public interface IMPromotionruleBusiness
    {
        List<TMPromotionrule> SearchMPromotionrule(TMPromotionrule mPromotionrule, string noid);
        IList<Hashtable> QueryMPromotionrule(TMPromotionrule mPromotionrule);
        bool DeleteMPromotionrule(TMPromotionrule mPromotionrule);
        bool UpdateMPromotionrule(TMPromotionrule mPromotionrule);
        bool SaveMPromotionrule(TMPromotionrule mPromotionrule);
        IList<Hashtable> QueryIsOldNewCode(TMPromotionrule mPromotionrule, string noid);
    }
}
