/*
 * Gives the business layer access to point exchange rules by passing every call straight to
 * TMPointExchangeRuleDao through DataAccessFacade. No method holds state, orders calls or checks
 * its argument, so the DAO settles what a model matches or stores and when a write reports false.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Member; 


namespace MELREVIO.Server.Business.Member.Impl
{
public class TMPointExchangeRuleBusiness : BusinessDataAccessFacade,ITMPointExchangeRuleBusiness
{
	#region --TMPointExchangeRule--
	
    /// <summary>
    /// 列出TMPointExchangeRule
    /// </summary>
    /// <param name="mTMPointExchangeRule">TMPointExchangeRule</param>
    /// <returns>TMPointExchangeRule集合</returns>
    public List<TMPointExchangeRule> SearchTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule)
    {
        // Returns typed TMPointExchangeRule objects; a null filter goes to the DAO unchecked.
        return DataAccessFacade.TMPointExchangeRuleDao.SearchTMPointExchangeRule(mTMPointExchangeRule);
    }
    
    /// <summary>
    /// 查询列表
    /// </summary>    
    /// <param name="mTMPointExchangeRule">TMPointExchangeRule</param>
    /// <returns>Array</returns>
    public IList<Hashtable> QueryTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule)
    {
        // Hashtable rows carry the matches as key-value maps, so values are read by key rather
        // than through model properties.
        return DataAccessFacade.TMPointExchangeRuleDao.QueryTMPointExchangeRule(mTMPointExchangeRule);
    }

    /// <summary>
    /// --删除
    /// </summary>
    /// <param name="mTMPointExchangeRule">TMPointExchangeRule</param>
    /// <returns>bool判断是否删除成功</returns>
    public bool DeleteTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule)
    {
        return  DataAccessFacade.TMPointExchangeRuleDao.DeleteTMPointExchangeRule(mTMPointExchangeRule);
    }   
    /// <summary>
    /// --修改
    /// </summary>
    /// <param name="mTMPointExchangeRule">TMPointExchangeRule</param>
    /// <returns>bool</returns> 
    public bool UpdateTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule)
    {
        // The bool from the DAO is the only signal of whether the update took effect; nothing is
        // thrown here on false.
        return DataAccessFacade.TMPointExchangeRuleDao.UpdateTMPointExchangeRule(mTMPointExchangeRule);
    }
    /// <summary>
    /// --新增
    /// </summary>
    /// <param name="mTMPointExchangeRule">TMPointExchangeRule</param>
    /// <returns>bool</returns> 
    public bool SaveTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule) 
    { 
        return DataAccessFacade.TMPointExchangeRuleDao.SaveTMPointExchangeRule(mTMPointExchangeRule); 
    }

    #endregion 
}
}
