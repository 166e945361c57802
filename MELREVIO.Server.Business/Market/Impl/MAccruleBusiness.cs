using System;
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Market; 


namespace MELREVIO.Server.Business.Market.Impl
{
/// <summary>
/// 业务服务_积分规则
/// </summary>
public class MAccruleBusiness : BusinessDataAccessFacade,IMAccruleBusiness
{
	#region --MAccrule--
	
    /// <summary>
    /// 列出TMAccrule
    /// </summary>
    /// <param name="mAccrule">TMAccrule</param>
    /// <returns>TMAccrule集合</returns>
    public List<TMAccrule> SearchMAccrule(TMAccrule mAccrule, string noid)
    {
        // noid is passed to the DAO alongside the filter object. This layer gives it no meaning of
        // its own and does not check it for null or empty.
        return DataAccessFacade.MAccruleDao.SearchMAccrule(mAccrule, noid);
    }
    
    /// <summary>
    /// 查询列表
    /// </summary>    
    /// <param name="mAccrule">TMAccrule</param>
    /// <returns>Array</returns>
    public IList<Hashtable> QueryMAccrule(TMAccrule mAccrule)
    {
        return DataAccessFacade.MAccruleDao.QueryMAccrule(mAccrule);
    }
    
    /// <summary>
    /// --删除
    /// </summary>
    /// <param name="mAccrule">TMAccrule</param>
    /// <returns>bool判断是否删除成功</returns>
    public bool DeleteMAccrule(TMAccrule mAccrule)
    {
        return  DataAccessFacade.MAccruleDao.DeleteMAccrule(mAccrule);
    }   
    /// <summary>
    /// --修改
    /// </summary>
    /// <param name="mAccrule">TMAccrule</param>
    /// <returns>bool</returns> 
    public bool UpdateMAccrule(TMAccrule mAccrule)
    {
        return DataAccessFacade.MAccruleDao.UpdateMAccrule(mAccrule);
    }
    /// <summary>
    /// --新增
    /// </summary>
    /// <param name="mAccrule">TMAccrule</param>
    /// <returns>bool</returns> 
    public bool SaveMAccrule(TMAccrule mAccrule) 
    { 
        // Save, Update and Delete return the DAO's bool as is. Nothing here retries or rolls back
        // when it is false.
        return DataAccessFacade.MAccruleDao.SaveMAccrule(mAccrule); 
    }
    
    #endregion 
}
}
