/*
 * Lets the business layer search, query and change amount present rules by forwarding each call to
 * TMAmountPresentRuleDao through DataAccessFacade. The methods hold no state and add no
 * validation, so the DAO decides filter meaning, persistence and failure reporting, and its
 * results are returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Member; 


namespace MELREVIO.Server.Business.Member.Impl
{
public class TMAmountPresentRuleBusiness : BusinessDataAccessFacade,ITMAmountPresentRuleBusiness
{
	#region --TMAmountPresentRule--
	
    /// <summary>
    /// 列出TMAmountPresentRule
    /// </summary>
    /// <param name="mTMAmountPresentRule">TMAmountPresentRule</param>
    /// <returns>TMAmountPresentRule集合</returns>
    public List<TMAmountPresentRule> SearchTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule)
    {
        // The same model instance serves as the search filter; a null argument is not rejected
        // here.
        return DataAccessFacade.TMAmountPresentRuleDao.SearchTMAmountPresentRule(mTMAmountPresentRule);
    }
    
    /// <summary>
    /// 查询列表
    /// </summary>    
    /// <param name="mTMAmountPresentRule">TMAmountPresentRule</param>
    /// <returns>Array</returns>
    public IList<Hashtable> QueryTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule)
    {
        return DataAccessFacade.TMAmountPresentRuleDao.QueryTMAmountPresentRule(mTMAmountPresentRule);
    }

    /// <summary>
    /// --删除
    /// </summary>
    /// <param name="mTMAmountPresentRule">TMAmountPresentRule</param>
    /// <returns>bool判断是否删除成功</returns>
    public bool DeleteTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule)
    {
        // Deletion success is the DAO's bool; this layer neither checks that a row existed nor
        // raises on false.
        return  DataAccessFacade.TMAmountPresentRuleDao.DeleteTMAmountPresentRule(mTMAmountPresentRule);
    }   
    /// <summary>
    /// --修改
    /// </summary>
    /// <param name="mTMAmountPresentRule">TMAmountPresentRule</param>
    /// <returns>bool</returns> 
    public bool UpdateTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule)
    {
        return DataAccessFacade.TMAmountPresentRuleDao.UpdateTMAmountPresentRule(mTMAmountPresentRule);
    }
    /// <summary>
    /// --新增
    /// </summary>
    /// <param name="mTMAmountPresentRule">TMAmountPresentRule</param>
    /// <returns>bool</returns> 
    public bool SaveTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule) 
    { 
        // Save answers with a bool, not the long that the TMActivities and TMStoreValueMode saves
        // return; the flag comes straight from the DAO.
        return DataAccessFacade.TMAmountPresentRuleDao.SaveTMAmountPresentRule(mTMAmountPresentRule); 
    }

    
    #endregion 
}
}
