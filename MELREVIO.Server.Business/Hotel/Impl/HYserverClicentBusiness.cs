/*
 * Gives callers one business-layer entry point for HYserverClicent data by handing every call to
 * the HYserverClicentDao reached through DataAccessFacade. No method keeps state or adds checks,
 * so the DAO alone decides filtering, SQL and failure behavior, and results or exceptions reach
 * the caller unchanged. Typed searches return THYserverClicent lists, queries return rows as
 * Hashtable, and the write methods report success as a bool.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Hotel;
namespace MELREVIO.Server.Business.Hotel.Impl
{
public class HYserverClicentBusiness : BusinessDataAccessFacade,IHYserverClicentBusiness
{
	#region --HYserverClicent--
	
    /// <summary>
    /// 列出THYserverClicent
    /// </summary>
    /// <param name="hYserverClicent">THYserverClicent</param>
    /// <returns>THYserverClicent集合</returns>
    public List<THYserverClicent> SearchHYserverClicent(THYserverClicent hYserverClicent)
    {
        // The argument serves as the filter, and a null one is passed on without a check.
        return DataAccessFacade.HYserverClicentDao.SearchHYserverClicent(hYserverClicent);
    }
    
    /// <summary>
    /// 查询列表
    /// </summary>    
    /// <param name="hYserverClicent">THYserverClicent</param>
    /// <returns>Array</returns>
    public IList<Hashtable> QueryHYserverClicent(THYserverClicent hYserverClicent)
    {
        return DataAccessFacade.HYserverClicentDao.QueryHYserverClicent(hYserverClicent);
    }
    
     /// <summary>
    /// 公用查询
    /// </summary>    
    /// <param name="tablename">string</param>
    /// <param name="columns">string</param>
    /// <param name="where">string</param>
    /// <returns>Array</returns>
    public IList<Hashtable> Query(string tablename,string columns,string where)
    {
        // Table name, column list and where text go to the DAO exactly as given; this method
        // neither joins nor inspects them.
        return DataAccessFacade.HYserverClicentDao.Query(tablename,columns,where);
    }
    
    /// <summary>
    /// --删除
    /// </summary>
    /// <param name="hYserverClicent">THYserverClicent</param>
    /// <returns>bool判断是否删除成功</returns>
    public bool DeleteHYserverClicent(THYserverClicent hYserverClicent)
    {
        // The bool is whatever the DAO returns; false is not turned into an exception here.
        return  DataAccessFacade.HYserverClicentDao.DeleteHYserverClicent(hYserverClicent);
    }   
    /// <summary>
    /// --修改
    /// </summary>
    /// <param name="hYserverClicent">THYserverClicent</param>
    /// <returns>bool</returns> 
    public bool UpdateHYserverClicent(THYserverClicent hYserverClicent)
    {
        return DataAccessFacade.HYserverClicentDao.UpdateHYserverClicent(hYserverClicent);
    }
    /// <summary>
    /// --新增
    /// </summary>
    /// <param name="hYserverClicent">THYserverClicent</param>
    /// <returns>bool</returns> 
    public bool SaveHYserverClicent(THYserverClicent hYserverClicent) 
    { 
        return DataAccessFacade.HYserverClicentDao.SaveHYserverClicent(hYserverClicent); 
    }
    
    #endregion 
}
}
