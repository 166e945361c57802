/*
 * Forwards card change log operations to TmChangeCardLogDao through DataAccessFacade, one DAO call
 * per method with the caller's model. No state is kept and nothing is validated, so all rules
 * about matching, saving and failure belong to the DAO.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Member; 


namespace MELREVIO.Server.Business.Member.Impl
{
public class TMChangeCardLogBusiness : BusinessDataAccessFacade,ITMChangeCardLogBusiness
{
	#region --TMChangeCardLog--
	
    /// <summary>
    /// 列出TMChangeCardLog
    /// </summary>
    /// <param name="mTmChangeCardLog">TMChangeCardLog</param>
    /// <returns>TMChangeCardLog集合</returns>
    public List<TMChangeCardLog> SearchTMChangeCardLog(TMChangeCardLog mTmChangeCardLog)
    {
        // The DAO member is spelled TmChangeCardLogDao, unlike the TMChangeCardLog model and
        // methods; it is used as named.
        return DataAccessFacade.TmChangeCardLogDao.SearchTMChangeCardLog(mTmChangeCardLog);
    }
    
    /// <summary>
    /// 查询列表
    /// </summary>    
    /// <param name="mTmChangeCardLog">TMChangeCardLog</param>
    /// <returns>Array</returns>
    public IList<Hashtable> QueryTMChangeCardLog(TMChangeCardLog mTmChangeCardLog)
    {
        // This takes the same filter as SearchTMChangeCardLog, but the result is a list of
        // Hashtable rows rather than typed objects.
        return DataAccessFacade.TmChangeCardLogDao.QueryTMChangeCardLog(mTmChangeCardLog);
    }

    /// <summary>
    /// --删除
    /// </summary>
    /// <param name="mTmChangeCardLog">TMChangeCardLog</param>
    /// <returns>bool判断是否删除成功</returns>
    public bool DeleteTMChangeCardLog(TMChangeCardLog mTmChangeCardLog)
    {
        return  DataAccessFacade.TmChangeCardLogDao.DeleteTMChangeCardLog(mTmChangeCardLog);
    }   
    /// <summary>
    /// --修改
    /// </summary>
    /// <param name="mTmChangeCardLog">TMChangeCardLog</param>
    /// <returns>bool</returns> 
    public bool UpdateTMChangeCardLog(TMChangeCardLog mTmChangeCardLog)
    {
        return DataAccessFacade.TmChangeCardLogDao.UpdateTMChangeCardLog(mTmChangeCardLog);
    }
    /// <summary>
    /// --新增
    /// </summary>
    /// <param name="mTmChangeCardLog">TMChangeCardLog</param>
    /// <returns>bool</returns> 
    public bool SaveTMChangeCardLog(TMChangeCardLog mTmChangeCardLog) 
    { 
        // A false result is returned as it came from the DAO; no exception is added here.
        return DataAccessFacade.TmChangeCardLogDao.SaveTMChangeCardLog(mTmChangeCardLog); 
    }


    #endregion 
}
}
