/*
 * Business-layer front for holiday price records: every method hands the caller's TRHolidayPrice
 * to the matching RHolidayPriceDao method via DataAccessFacade and returns the DAO's answer
 * unchanged. No state, validation or call order is involved, so the DAO defines filtering, storage
 * and failure reporting.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Room; 

namespace MELREVIO.Server.Business.Room.Impl
{
/// <summary>
/// 节假日房价业务层
/// </summary>
public class RHolidayPriceBusiness : BusinessDataAccessFacade,IRHolidayPriceBusiness
{
	#region --RHolidayPrice--
	
    /// <summary>
    /// 列出TRHolidayPrice
    /// </summary>
    /// <param name="rHolidayPrice">TRHolidayPrice</param>
    /// <returns>TRHolidayPrice集合</returns>
    public List<TRHolidayPrice> SearchRHolidayPrice(TRHolidayPrice rHolidayPrice)
    {
        // A null model is not stopped here; the DAO decides what it matches.
        return DataAccessFacade.RHolidayPriceDao.SearchRHolidayPrice(rHolidayPrice);
    }
    
    /// <summary>
    /// 查询列表
    /// </summary>    
    /// <param name="rHolidayPrice">TRHolidayPrice</param>
    /// <returns>Array</returns>
    public IList<Hashtable> QueryRHolidayPrice(TRHolidayPrice rHolidayPrice)
    {
        // This takes the same filter but returns Hashtable rows, read by key instead of through
        // typed objects.
        return DataAccessFacade.RHolidayPriceDao.QueryRHolidayPrice(rHolidayPrice);
    }

    /// <summary>
    /// --删除
    /// </summary>
    /// <param name="rHolidayPrice">TRHolidayPrice</param>
    /// <returns>bool判断是否删除成功</returns>
    public bool DeleteRHolidayPrice(TRHolidayPrice rHolidayPrice)
    {
        return  DataAccessFacade.RHolidayPriceDao.DeleteRHolidayPrice(rHolidayPrice);
    }   
    /// <summary>
    /// --修改
    /// </summary>
    /// <param name="rHolidayPrice">TRHolidayPrice</param>
    /// <returns>bool</returns> 
    public bool UpdateRHolidayPrice(TRHolidayPrice rHolidayPrice)
    {
        return DataAccessFacade.RHolidayPriceDao.UpdateRHolidayPrice(rHolidayPrice);
    }
    /// <summary>
    /// --新增
    /// </summary>
    /// <param name="rHolidayPrice">TRHolidayPrice</param>
    /// <returns>bool</returns> 
    public bool SaveRHolidayPrice(TRHolidayPrice rHolidayPrice) 
    { 
        // The bool is the DAO's result; false is passed back rather than thrown.
        return DataAccessFacade.RHolidayPriceDao.SaveRHolidayPrice(rHolidayPrice); 
    }   
	#endregion 
}
}
