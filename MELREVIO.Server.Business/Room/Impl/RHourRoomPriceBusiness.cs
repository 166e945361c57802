/*
 * Forwards hourly room price searches, queries and writes to RHourRoomPriceDao through
 * DataAccessFacade, one call per method with the caller's model. Nothing is cached or checked and
 * no method relies on another, so the DAO alone decides what matches, what is stored and when a
 * write reports false.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Room; 
using static MELREVIO.Server.Models.Hotel.Bussinesstype;

namespace MELREVIO.Server.Business.Room.Impl
{
/// <summary>
/// 钟点房价格设置业务层
/// </summary>
public class RHourRoomPriceBusiness : BusinessDataAccessFacade,IRHourRoomPriceBusiness
{
	#region --RHourRoomPrice--
	
    /// <summary>
    /// 列出TRHourRoomPrice
    /// </summary>
    /// <param name="rHourRoomPrice">TRHourRoomPrice</param>
    /// <returns>TRHourRoomPrice集合</returns>
    public List<TRHourRoomPrice> SearchRHourRoomPrice(TRHourRoomPrice rHourRoomPrice)
    {
        // Typed TRHourRoomPrice objects are returned; a null filter reaches the DAO unchecked.
        return DataAccessFacade.RHourRoomPriceDao.SearchRHourRoomPrice(rHourRoomPrice);
    }
    
    /// <summary>
    /// 查询列表
    /// </summary>    
    /// <param name="rHourRoomPrice">TRHourRoomPrice</param>
    /// <returns>Array</returns>
    public IList<Hashtable> QueryRHourRoomPrice(TRHourRoomPrice rHourRoomPrice)
    {
        // The same kind of filter yields Hashtable rows here, read by key rather than through
        // model properties.
        return DataAccessFacade.RHourRoomPriceDao.QueryRHourRoomPrice(rHourRoomPrice);
    }

    /// <summary>
    /// --删除
    /// </summary>
    /// <param name="rHourRoomPrice">TRHourRoomPrice</param>
    /// <returns>bool判断是否删除成功</returns>
    public bool DeleteRHourRoomPrice(TRHourRoomPrice rHourRoomPrice)
    {
        return  DataAccessFacade.RHourRoomPriceDao.DeleteRHourRoomPrice(rHourRoomPrice);
    }   
    /// <summary>
    /// --修改
    /// </summary>
    /// <param name="rHourRoomPrice">TRHourRoomPrice</param>
    /// <returns>bool</returns> 
    public bool UpdateRHourRoomPrice(TRHourRoomPrice rHourRoomPrice)
    {
        return DataAccessFacade.RHourRoomPriceDao.UpdateRHourRoomPrice(rHourRoomPrice);
    }
    /// <summary>
    /// --新增
    /// </summary>
    /// <param name="rHourRoomPrice">TRHourRoomPrice</param>
    /// <returns>bool</returns> 
    public bool SaveRHourRoomPrice(TRHourRoomPrice rHourRoomPrice) 
    { 
        // Save returns the DAO's bool directly, with no exception added on false.
        return DataAccessFacade.RHourRoomPriceDao.SaveRHourRoomPrice(rHourRoomPrice); 
    }   
	#endregion 
}
}
