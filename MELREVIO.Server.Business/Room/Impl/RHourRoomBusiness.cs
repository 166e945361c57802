using System.Collections.Generic;
using MELREVIO.Server.Models.Room; 


namespace MELREVIO.Server.Business.Room.Impl
{
/// <summary>
/// 钟点房关系设置业务层
/// </summary>
public class RHourRoomBusiness : BusinessDataAccessFacade,IRHourRoomBusiness
{
	#region --RHourRoom--
	
    /// <summary>
    /// 列出TRHourRoom
    /// </summary>
    /// <param name="rHourRoom">TRHourRoom</param>
    /// <returns>TRHourRoom集合</returns>
    public List<TRHourRoom> SearchRHourRoom(TRHourRoom rHourRoom)
    {
        // Forwards to RHourRoomDao and returns its result unchanged. There is no validation or
        // exception handling at this layer.
        return DataAccessFacade.RHourRoomDao.SearchRHourRoom(rHourRoom);
    }
    
    /// <summary>
    /// 查询列表
    /// </summary>    
    /// <param name="rHourRoom">TRHourRoom</param>
    /// <returns>TRHourRoom集合</returns>
    public List<TRHourRoom> QueryRHourRoom(TRHourRoom rHourRoom)
    {
        // Unlike the Query methods of sibling business classes, this one returns typed TRHourRoom
        // objects, not Hashtable rows, so callers read properties rather than keys.
        return DataAccessFacade.RHourRoomDao.QueryRHourRoom(rHourRoom);
    }

    /// <summary>
    /// --删除
    /// </summary>
    /// <param name="rHourRoom">TRHourRoom</param>
    /// <returns>bool判断是否删除成功</returns>
    public bool DeleteRHourRoom(TRHourRoom rHourRoom)
    {
        return  DataAccessFacade.RHourRoomDao.DeleteRHourRoom(rHourRoom);
    }   
    /// <summary>
    /// --修改
    /// </summary>
    /// <param name="rHourRoom">TRHourRoom</param>
    /// <returns>bool</returns> 
    public bool UpdateRHourRoom(TRHourRoom rHourRoom)
    {
        return DataAccessFacade.RHourRoomDao.UpdateRHourRoom(rHourRoom);
    }
    /// <summary>
    /// --新增
    /// </summary>
    /// <param name="rHourRoom">TRHourRoom</param>
    /// <returns>bool</returns> 
    public bool SaveRHourRoom(TRHourRoom rHourRoom) 
    { 
        return DataAccessFacade.RHourRoomDao.SaveRHourRoom(rHourRoom); 
    }
    
    #endregion 
}
}
