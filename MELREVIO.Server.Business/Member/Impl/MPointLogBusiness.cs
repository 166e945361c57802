/*
 * Forwards point log searches, queries and writes to MPointLogDao through DataAccessFacade without
 * adding checks or keeping state; the DAO decides what each model field means and what the bool
 * results report.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Member; 

namespace MELREVIO.Server.Business.Member.Impl
{
public class MPointLogBusiness : BusinessDataAccessFacade,IMPointLogBusiness
{
	#region --MPointLog--
	
    /// <summary>
    /// 列出TMPointLog
    /// </summary>
    /// <param name="mPointLog">TMPointLog</param>
    /// <returns>TMPointLog集合</returns>
    public List<TMPointLog> SearchMPointLog(TMPointLog mPointLog)
    {
        // A null model is not caught here and reaches the DAO as it is.
        return DataAccessFacade.MPointLogDao.SearchMPointLog(mPointLog);
    }
    
    /// <summary>
    /// 查询列表
    /// </summary>    
    /// <param name="mPointLog">TMPointLog</param>
    /// <returns>Array</returns>
    public IList<Hashtable> QueryMPointLog(TMPointLog mPointLog)
    {
        return DataAccessFacade.MPointLogDao.QueryMPointLog(mPointLog);
    }
    
    /// <summary>
    /// --删除
    /// </summary>
    /// <param name="mPointLog">TMPointLog</param>
    /// <returns>bool判断是否删除成功</returns>
    public bool DeleteMPointLog(TMPointLog mPointLog)
    {
        return  DataAccessFacade.MPointLogDao.DeleteMPointLog(mPointLog);
    }   
    /// <summary>
    /// --修改
    /// </summary>
    /// <param name="mPointLog">TMPointLog</param>
    /// <returns>bool</returns> 
    public bool UpdateMPointLog(TMPointLog mPointLog)
    {
        return DataAccessFacade.MPointLogDao.UpdateMPointLog(mPointLog);
    }
    /// <summary>
    /// --新增
    /// </summary>
    /// <param name="mPointLog">TMPointLog</param>
    /// <returns>bool</returns> 
    public bool SaveMPointLog(TMPointLog mPointLog) 
    { 
        // The success flag comes straight from the DAO, so a caller must test it; nothing here
        // throws on false.
        return DataAccessFacade.MPointLogDao.SaveMPointLog(mPointLog); 
    }
    
    #endregion 
}
}
