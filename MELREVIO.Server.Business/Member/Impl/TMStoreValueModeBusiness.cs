/*
 * Forwards stored value mode operations to TMStoreValueModeDao through DataAccessFacade; no method
 * keeps state or checks input, and each DAO result reaches the caller unchanged.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Member; 

namespace MELREVIO.Server.Business.Member.Impl
{
public class TMStoreValueModeBusiness : BusinessDataAccessFacade,ITMStoreValueModeBusiness
{
	#region --TMStoreValueMode--
	
    /// <summary>
    /// 列出TMStoreValueMode
    /// </summary>
    /// <param name="mTMStoreValueMode">TMStoreValueMode</param>
    /// <returns>TMStoreValueMode集合</returns>
    public List<TMStoreValueMode> SearchTMStoreValueMode(TMStoreValueMode mTMStoreValueMode)
    {
        // A null model is passed on to the DAO rather than rejected here.
        return DataAccessFacade.TMStoreValueModeDao.SearchTMStoreValueMode(mTMStoreValueMode);
    }
    
    /// <summary>
    /// 查询列表
    /// </summary>    
    /// <param name="mTMStoreValueMode">TMStoreValueMode</param>
    /// <returns>Array</returns>
    public IList<Hashtable> QueryTMStoreValueMode(TMStoreValueMode mTMStoreValueMode)
    {
        // Returns untyped Hashtable rows for the same kind of filter, so values are read by key.
        return DataAccessFacade.TMStoreValueModeDao.QueryTMStoreValueMode(mTMStoreValueMode);
    }

    /// <summary>
    /// --删除
    /// </summary>
    /// <param name="mTMStoreValueMode">TMStoreValueMode</param>
    /// <returns>bool判断是否删除成功</returns>
    public bool DeleteTMStoreValueMode(TMStoreValueMode mTMStoreValueMode)
    {
        return  DataAccessFacade.TMStoreValueModeDao.DeleteTMStoreValueMode(mTMStoreValueMode);
    }   
    /// <summary>
    /// --修改
    /// </summary>
    /// <param name="mTMStoreValueMode">TMStoreValueMode</param>
    /// <returns>bool</returns> 
    public bool UpdateTMStoreValueMode(TMStoreValueMode mTMStoreValueMode)
    {
        // Update success is whatever bool the DAO returns.
        return DataAccessFacade.TMStoreValueModeDao.UpdateTMStoreValueMode(mTMStoreValueMode);
    }
    /// <summary>
    /// --新增
    /// </summary>
    /// <param name="mTMStoreValueMode">TMStoreValueMode</param>
    /// <returns>long</returns> 
    public long SaveTMStoreValueMode(TMStoreValueMode mTMStoreValueMode) 
    { 
        // Save returns the DAO's long as is rather than a bool; the DAO decides what the number
        // means.
        return DataAccessFacade.TMStoreValueModeDao.SaveTMStoreValueMode(mTMStoreValueMode); 
    }

    #endregion 
}
}
