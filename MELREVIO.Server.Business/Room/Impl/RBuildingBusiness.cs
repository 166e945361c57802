using System;
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Room; 


namespace MELREVIO.Server.Business.Room.Impl
{
/// <summary>
/// 栋别业务层
/// </summary>
public class RBuildingBusiness : BusinessDataAccessFacade,IRBuildingBusiness
{
	#region --RBuilding--
	
    /// <summary>
    /// 列出TRBuilding
    /// </summary>
    /// <param name="rBuilding">TRBuilding</param>
    /// <returns>TRBuilding集合</returns>
    public List<TRBuilding> SearchRBuilding(TRBuilding rBuilding)
    {
        // Every method forwards to RBuildingDao with the same argument and returns its result
        // unchanged. Null input and DAO exceptions are not handled at this layer.
        return DataAccessFacade.RBuildingDao.SearchRBuilding(rBuilding);
    }
    
    /// <summary>
    /// 查询列表
    /// </summary>    
    /// <param name="rBuilding">TRBuilding</param>
    /// <returns>Array</returns>
    public IList<Hashtable> QueryRBuilding(TRBuilding rBuilding)
    {
        return DataAccessFacade.RBuildingDao.QueryRBuilding(rBuilding);
    }

    /// <summary>
    /// --删除
    /// </summary>
    /// <param name="rBuilding">TRBuilding</param>
    /// <returns>bool判断是否删除成功</returns>
    public bool DeleteRBuilding(TRBuilding rBuilding)
    {
        return  DataAccessFacade.RBuildingDao.DeleteRBuilding(rBuilding);
    }   
    /// <summary>
    /// --修改
    /// </summary>
    /// <param name="rBuilding">TRBuilding</param>
    /// <returns>bool</returns> 
    public bool UpdateRBuilding(TRBuilding rBuilding)
    {
        return DataAccessFacade.RBuildingDao.UpdateRBuilding(rBuilding);
    }
    /// <summary>
    /// --新增
    /// </summary>
    /// <param name="rBuilding">TRBuilding</param>
    /// <returns>bool</returns> 
    public bool SaveRBuilding(TRBuilding rBuilding) 
    { 
        // Save, Update and Delete return the DAO's bool as is. A false result is not turned into
        // an exception.
        return DataAccessFacade.RBuildingDao.SaveRBuilding(rBuilding); 
    }
    
    #endregion 
}
}
