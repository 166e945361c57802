/*
 * Passes searches, queries and writes for member standard relation records to
 * TMRelationMemberStandardDao through DataAccessFacade. Each method makes a single DAO call with
 * the caller's model and returns its result untouched, so this class has no state, no validation
 * and no required call order.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Member; 

namespace MELREVIO.Server.Business.Member.Impl
{
public class TMRelationMemberStandardBusiness : BusinessDataAccessFacade,ITMRelationMemberStandardBusiness
{
	#region --TMRelationMemberStandard--
	
    /// <summary>
    /// 列出TMRelationMemberStandard
    /// </summary>
    /// <param name="mTMRelationMemberStandard">TMRelationMemberStandard</param>
    /// <returns>TMRelationMemberStandard集合</returns>
    public List<TMRelationMemberStandard> SearchTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard)
    {
        // The model acts as the filter; the DAO decides which of its fields are used and what an
        // empty filter returns.
        return DataAccessFacade.TMRelationMemberStandardDao.SearchTMRelationMemberStandard(mTMRelationMemberStandard);
    }
    
    /// <summary>
    /// 查询列表
    /// </summary>    
    /// <param name="mTMRelationMemberStandard">TMRelationMemberStandard</param>
    /// <returns>Array</returns>
    public IList<Hashtable> QueryTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard)
    {
        return DataAccessFacade.TMRelationMemberStandardDao.QueryTMRelationMemberStandard(mTMRelationMemberStandard);
    }

    /// <summary>
    /// --删除
    /// </summary>
    /// <param name="mTMRelationMemberStandard">TMRelationMemberStandard</param>
    /// <returns>bool判断是否删除成功</returns>
    public bool DeleteTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard)
    {
        // Delete returns the DAO's bool, so callers must check it, since no exception is raised
        // here when it is false.
        return  DataAccessFacade.TMRelationMemberStandardDao.DeleteTMRelationMemberStandard(mTMRelationMemberStandard);
    }   
    /// <summary>
    /// --修改
    /// </summary>
    /// <param name="mTMRelationMemberStandard">TMRelationMemberStandard</param>
    /// <returns>bool</returns> 
    public bool UpdateTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard)
    {
        return DataAccessFacade.TMRelationMemberStandardDao.UpdateTMRelationMemberStandard(mTMRelationMemberStandard);
    }
    /// <summary>
    /// --新增
    /// </summary>
    /// <param name="mTMRelationMemberStandard">TMRelationMemberStandard</param>
    /// <returns>bool</returns> 
    public bool SaveTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard) 
    { 
        // Save reports success as a bool, whereas the TMStoreValueMode and TMActivities saves in
        // the same namespace return a long.
        return DataAccessFacade.TMRelationMemberStandardDao.SaveTMRelationMemberStandard(mTMRelationMemberStandard); 
    }

    #endregion 
}
}
