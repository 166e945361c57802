/*
 * Maps promotion-rule records to named statements in the TMPromotionruleMap group, using the
 * execute calls inherited from BaseDao. The two filtering methods copy selected properties of the
 * rule, plus a separate noid string, into a Hashtable and pass that as the statement parameter.
 * The other methods pass the rule object itself. Delete, update and save reduce the numeric
 * statement result to a bool through the Utils helpers.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Market;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.DataAccess;
using System.Collections;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Market.Impl
{
    public class MPromotionruleDao : BaseDao, IMPromotionruleDao
    {
        /// <summary>
        /// The properties are read before any statement runs, so a null rule throws
        /// NullReferenceException here. Hashtable accepts null values, so a null noid or property
        /// still becomes a key with a null value.
        /// </summary>
        public List<TMPromotionrule> SearchMPromotionrule(TMPromotionrule mPromotionrule, string noid)
        {
            Hashtable hs = new Hashtable();
            hs.Add("Id", mPromotionrule.Id);
            hs.Add("Oldtypecode", mPromotionrule.Oldtypecode);
            hs.Add("Newtypecode", mPromotionrule.Newtypecode);
            hs.Add("noid", noid);
            hs.Add("HotelCode", mPromotionrule.HotelCode);
            return (List<TMPromotionrule>)ExecuteQueryForList<TMPromotionrule>("TMPromotionruleMap.SelectTMPromotionrule", hs);
        }
        public IList<Hashtable> QueryMPromotionrule(TMPromotionrule mPromotionrule)
        {
            return ExecuteQueryForList<Hashtable>("TMPromotionruleMap.QueryTMPromotionrule", mPromotionrule);
        }
        public bool DeleteMPromotionrule(TMPromotionrule mPromotionrule)
        {
            int result = ExecuteDelete("TMPromotionruleMap.DeleteTMPromotionrule", mPromotionrule);
            return Utils.inttobool(result);
        }
        public bool UpdateMPromotionrule(TMPromotionrule mPromotionrule)
        {
            int result = ExecuteUpdate("TMPromotionruleMap.UpdateTMPromotionrule", mPromotionrule);
            return Utils.inttobool(result);
        }
        public bool SaveMPromotionrule(TMPromotionrule mPromotionrule)
        {
            long result = (long)ExecuteInsert("TMPromotionruleMap.InsertTMPromotionrule", mPromotionrule);
            return Utils.longtobool(result);
        }

        /// <summary>
        /// Uses the same keys as SearchMPromotionrule except Id, and returns raw Hashtable rows
        /// instead of typed rules.
        /// </summary>
        public IList<Hashtable> QueryIsOldNewCode(TMPromotionrule mPromotionrule, string noid)
        {
            Hashtable hs = new Hashtable();
            hs.Add("Oldtypecode", mPromotionrule.Oldtypecode);
            hs.Add("Newtypecode", mPromotionrule.Newtypecode);
            hs.Add("noid", noid);
            hs.Add("HotelCode", mPromotionrule.HotelCode);
            return ExecuteQueryForList<Hashtable>("TMPromotionruleMap.isOldNewCode", hs);

        }
    }
}
