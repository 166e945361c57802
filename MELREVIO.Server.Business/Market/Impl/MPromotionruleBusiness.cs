/*
 * Routes promotion-rule work to MPromotionruleDao through DataAccessFacade, one forwarding call
 * per method, with no state or checks of its own. The noid string taken by the search and the
 * code-conflict query is passed through untouched, so only the DAO defines its effect. Results
 * reach the caller as the DAO produced them, including false from the write methods and any
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Market; 

namespace MELREVIO.Server.Business.Market.Impl
{
/// <summary>
/// 业务服务_促销规则。
/// </summary>
public class MPromotionruleBusiness : BusinessDataAccessFacade,IMPromotionruleBusiness
{
	#region --MPromotionrule--
	
    /// <summary>
    /// 列出TMPromotionrule
    /// </summary>
    /// <param name="mPromotionrule">TMPromotionrule</param>
    /// <returns>TMPromotionrule集合</returns>
    public List<TMPromotionrule> SearchMPromotionrule(TMPromotionrule mPromotionrule, string noid)
    {
        // Both the model filter and noid are handed on in the same order, and neither is checked
        // for null here.
        return DataAccessFacade.MPromotionruleDao.SearchMPromotionrule(mPromotionrule, noid);
    }
    
    /// <summary>
    /// 查询列表
    /// </summary>    
    /// <param name="mPromotionrule">TMPromotionrule</param>
    /// <returns>Array</returns>
    public IList<Hashtable> QueryMPromotionrule(TMPromotionrule mPromotionrule)
    {
        return DataAccessFacade.MPromotionruleDao.QueryMPromotionrule(mPromotionrule);
    }
    
    /// <summary>
    /// --删除
    /// </summary>
    /// <param name="mPromotionrule">TMPromotionrule</param>
    /// <returns>bool判断是否删除成功</returns>
    public bool DeleteMPromotionrule(TMPromotionrule mPromotionrule)
    {
        return  DataAccessFacade.MPromotionruleDao.DeleteMPromotionrule(mPromotionrule);
    }   
    /// <summary>
    /// --修改
    /// </summary>
    /// <param name="mPromotionrule">TMPromotionrule</param>
    /// <returns>bool</returns> 
    public bool UpdateMPromotionrule(TMPromotionrule mPromotionrule)
    {
        return DataAccessFacade.MPromotionruleDao.UpdateMPromotionrule(mPromotionrule);
    }
    /// <summary>
    /// --新增
    /// </summary>
    /// <param name="mPromotionrule">TMPromotionrule</param>
    /// <returns>bool</returns> 
    public bool SaveMPromotionrule(TMPromotionrule mPromotionrule) 
    { 
        return DataAccessFacade.MPromotionruleDao.SaveMPromotionrule(mPromotionrule); 
    }
    
    /// <summary>
    /// 查询新老会员促销编号是否冲突
    /// </summary>
    /// <param name="mPromotionrule">TMPromotionrule</param>
    /// <param name="noid">noid</param>
    /// <returns>Array</returns>
    public IList<Hashtable> QueryIsOldNewCode(TMPromotionrule mPromotionrule, string noid)
    {
        // The rows come back as Hashtable maps; a caller judging a conflict must inspect them
        // itself, since no count or bool is derived here.
        return DataAccessFacade.MPromotionruleDao.QueryIsOldNewCode(mPromotionrule, noid);
    }	
    #endregion 
}
}
