/*
 * Wraps MPromationLogDao, reached through DataAccessFacade, so that promotion log records can be
 * searched, queried and written from the business layer. Each method makes exactly one DAO call
 * with the caller's TMPromotionLog and returns its result unchanged, with no state, validation or
 * ordering rules of its own.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Member; 

namespace MELREVIO.Server.Business.Member.Impl
{
public class MPromationLogBusiness : BusinessDataAccessFacade,IMPromationLogBusiness
{
	#region --MPromationLog--
	
    /// <summary>
    /// 列出TMPromotionLog
    /// </summary>
    /// <param name="mPromotionLog">TMPromotionLog</param>
    /// <returns>TMPromotionLog集合</returns>
    public List<TMPromotionLog> SearchMPromotionLog(TMPromotionLog mPromotionLog)
    {
        // The DAO member is MPromationLogDao while its methods use the Promotion spelling; both
        // are called as named.
        return DataAccessFacade.MPromationLogDao.SearchMPromotionLog(mPromotionLog);
    }
    
    /// <summary>
    /// 查询列表
    /// </summary>    
    /// <param name="mPromotionLog">TMPromotionLog</param>
    /// <returns>Array</returns>
    public IList<Hashtable> QueryMPromotionLog(TMPromotionLog mPromotionLog)
    {
        return DataAccessFacade.MPromationLogDao.QueryMPromotionLog(mPromotionLog);
    }
    
    /// <summary>
    /// --删除
    /// </summary>
    /// <param name="mPromotionLog">TMPromotionLog</param>
    /// <returns>bool判断是否删除成功</returns>
    public bool DeleteMPromotionLog(TMPromotionLog mPromotionLog)
    {
        return  DataAccessFacade.MPromationLogDao.DeleteMPromotionLog(mPromotionLog);
    }   
    /// <summary>
    /// --修改
    /// </summary>
    /// <param name="mPromotionLog">TMPromotionLog</param>
    /// <returns>bool</returns> 
    public bool UpdateMPromotionLog(TMPromotionLog mPromotionLog)
    {
        // Update reports the DAO's bool directly; a false result is not converted into an error.
        return DataAccessFacade.MPromationLogDao.UpdateMPromotionLog(mPromotionLog);
    }
    /// <summary>
    /// --新增
    /// </summary>
    /// <param name="mPromotionLog">TMPromotionLog</param>
    /// <returns>bool</returns> 
    public bool SaveMPromotionLog(TMPromotionLog mPromotionLog) 
    { 
        return DataAccessFacade.MPromationLogDao.SaveMPromotionLog(mPromotionLog); 
    }
    
    #endregion 
}
}
