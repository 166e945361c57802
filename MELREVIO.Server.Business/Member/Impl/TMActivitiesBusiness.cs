/*
 * Exposes activity data to the business layer by forwarding each call to TMActivitiesDao through
 * DataAccessFacade, always with the caller's TMActivities as the only argument. Nothing is cached
 * or validated here, and no call depends on another having run first. Results come in three
 * shapes, each exactly as the DAO produced it: typed TMActivities lists, Hashtable rows, and the
 * long returned by save.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Member; 


namespace MELREVIO.Server.Business.Member.Impl
{
public class TMActivitiesBusiness : BusinessDataAccessFacade,ITMActivitiesBusiness
{
	#region --TMActivities--
	
    /// <summary>
    /// 列出TMActivities
    /// </summary>
    /// <param name="mTMActivities">TMActivities</param>
    /// <returns>TMActivities集合</returns>
    public List<TMActivities> SearchTMActivities(TMActivities mTMActivities)
    {
        return DataAccessFacade.TMActivitiesDao.SearchTMActivities(mTMActivities);
    }
    
    /// <summary>
    /// 查询列表
    /// </summary>    
    /// <param name="mTMActivities">TMActivities</param>
    /// <returns>Array</returns>
    public IList<Hashtable> QueryTMActivities(TMActivities mTMActivities)
    {
        // Returns untyped Hashtable rows for the same filter that SearchTMActivities takes;
        // QueryEffectiveTMActivities below has the same shape and differs only in which DAO method
        // runs.
        return DataAccessFacade.TMActivitiesDao.QueryTMActivities(mTMActivities);
    }

    /// <summary>
    /// 查询列表
    /// </summary>    
    /// <param name="mTMActivities">TMActivities</param>
    /// <returns>Array</returns>
    public IList<Hashtable> QueryEffectiveTMActivities(TMActivities mTMActivities)
    {
        return DataAccessFacade.TMActivitiesDao.QueryEffectiveTMActivities(mTMActivities);
    }
    /// <summary>
    /// 查询积分兑换规则编码
    /// </summary>    
    /// <param name="mTMActivities">TMActivities</param>
    /// <returns>Array</returns>
    public IList<Hashtable> QueryTmPointExchangeRule(TMActivities mTMActivities)
    {
        // The point exchange rule lookup and the point accrual rule lookup both take an activity
        // model as their filter, not a rule model; the DAO decides which fields they read.
        return DataAccessFacade.TMActivitiesDao.QueryTmPointExchangeRule(mTMActivities);
    }
    /// <summary>
    /// 查询消费积分规则编码
    /// </summary>    
    /// <param name="mTMActivities">TMActivities</param>
    /// <returns>Array</returns>
    public IList<Hashtable> QueryTMPointAccrule(TMActivities mTMActivities)
    {
        return DataAccessFacade.TMActivitiesDao.QueryTMPointAccrule(mTMActivities);
    }
    /// <summary>
    /// 查询系统当前时间
    /// </summary>
    public List<TMActivities> QueryActDate(TMActivities mTMActivities)
    {
        // The three date-related lookups return typed lists, and the selection each makes lives
        // wholly in the DAO method of the same name.
        return DataAccessFacade.TMActivitiesDao.QueryActDate(mTMActivities);
    }
    /// <summary>
    /// 查询系统当前时间
    /// </summary>
    public List<TMActivities> QueryActDateNull(TMActivities mTMActivities)
    {
        return DataAccessFacade.TMActivitiesDao.QueryActDateNull(mTMActivities);
    }

    /// <summary>
    /// 指定系统当前时间
    /// </summary>
    public List<TMActivities> QueryColsestAct(TMActivities mTMActivities)
    {
        return DataAccessFacade.TMActivitiesDao.QueryColsestAct(mTMActivities);
    }


    /// <summary>
    /// --删除
    /// </summary>
    /// <param name="mTMActivities">TMActivities</param>
    /// <returns>bool判断是否删除成功</returns>
    public bool DeleteTMActivities(TMActivities mTMActivities)
    {
        return  DataAccessFacade.TMActivitiesDao.DeleteTMActivities(mTMActivities);
    }   
    /// <summary>
    /// --修改
    /// </summary>
    /// <param name="mTMActivities">TMActivities</param>
    /// <returns>bool</returns> 
    public bool UpdateTMActivities(TMActivities mTMActivities)
    {
        return DataAccessFacade.TMActivitiesDao.UpdateTMActivities(mTMActivities);
    }
    /// <summary>
    /// --新增
    /// </summary>
    /// <param name="mTMActivities">TMActivities</param>
    /// <returns>long</returns> 
    public long SaveTMActivities(TMActivities mTMActivities) 
    { 
        // Save returns a long rather than a bool; the value is passed back unchanged and its
        // meaning is set by the DAO.
        return DataAccessFacade.TMActivitiesDao.SaveTMActivities(mTMActivities); 
    }
    
    #endregion 
}
}
