/*
 * Business-layer pass-through for point exchange log records: each method calls the matching
 * MPointExchangeLogDao method via DataAccessFacade with the caller's model and returns its result
 * untouched. There is no shared state, validation or ordering between the calls, so the DAO alone
 * defines how the model filters records or is stored.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Member; 

namespace MELREVIO.Server.Business.Member.Impl
{
public class MPointExchangeLogBusiness : BusinessDataAccessFacade,IMPointExchangeLogBusiness
{
	#region --MPointExchangeLog--
	
    /// <summary>
    /// 列出TMPointExchangeLog
    /// </summary>
    /// <param name="mPointExchangeLog">TMPointExchangeLog</param>
    /// <returns>TMPointExchangeLog集合</returns>
    public List<TMPointExchangeLog> SearchMPointExchangeLog(TMPointExchangeLog mPointExchangeLog)
    {
        // Typed TMPointExchangeLog objects come back here, whereas QueryMPointExchangeLog below
        // returns plain Hashtable rows for the same filter argument.
        return DataAccessFacade.MPointExchangeLogDao.SearchMPointExchangeLog(mPointExchangeLog);
    }
    
    /// <summary>
    /// 查询列表
    /// </summary>    
    /// <param name="mPointExchangeLog">TMPointExchangeLog</param>
    /// <returns>Array</returns>
    public IList<Hashtable> QueryMPointExchangeLog(TMPointExchangeLog mPointExchangeLog)
    {
        return DataAccessFacade.MPointExchangeLogDao.QueryMPointExchangeLog(mPointExchangeLog);
    }
    
    /// <summary>
    /// --删除
    /// </summary>
    /// <param name="mPointExchangeLog">TMPointExchangeLog</param>
    /// <returns>bool判断是否删除成功</returns>
    public bool DeleteMPointExchangeLog(TMPointExchangeLog mPointExchangeLog)
    {
        // A false from the DAO is returned as is; no exception or retry is added at this layer.
        return  DataAccessFacade.MPointExchangeLogDao.DeleteMPointExchangeLog(mPointExchangeLog);
    }   
    /// <summary>
    /// --修改
    /// </summary>
    /// <param name="mPointExchangeLog">TMPointExchangeLog</param>
    /// <returns>bool</returns> 
    public bool UpdateMPointExchangeLog(TMPointExchangeLog mPointExchangeLog)
    {
        return DataAccessFacade.MPointExchangeLogDao.UpdateMPointExchangeLog(mPointExchangeLog);
    }
    /// <summary>
    /// --新增
    /// </summary>
    /// <param name="mPointExchangeLog">TMPointExchangeLog</param>
    /// <returns>bool</returns> 
    public bool SaveMPointExchangeLog(TMPointExchangeLog mPointExchangeLog) 
    { 
        return DataAccessFacade.MPointExchangeLogDao.SaveMPointExchangeLog(mPointExchangeLog); 
    }
    
    #endregion 
}
}
