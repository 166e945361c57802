using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.User;
using System.Collections;
namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// Reservation operations. SelectDestineRoomAmount, QueryUReserveAndRoom and QueryUReserve_qly
    /// take a Hashtable of conditions instead of a TUReserve. The compiler does not check the keys
    /// of those tables, so the caller and the implementation must agree on key names.
    /// </summary>
    public interface IUReserveBusiness
    {
        /// <summary>
        /// 根据条件查询客户预订信息
        /// </summary>
        /// <param name="uReserve"></param>
        /// <returns></returns>
       List<TUReserve> SearchUReserve(TUReserve uReserve);

       /// <summary>
       /// 根据条件查询客户预订信息
       /// </summary>
       /// <param name="uReserve"></param>
       /// <returns></returns>
       List<TUReserve> SearchUReservePage(TUReserve uReserve, PageUtil pageUtil);

       /// <summary>
       /// 根据表结构客户订单信息
       /// </summary>
       /// <param name="uReserve"></param>
       /// <returns></returns>
       IList<Hashtable> QueryUReserve(TUReserve uReserve);

       /// <summary>
       /// 查询预订房间数
       /// </summary>
       /// <param name="uReserve"></param>
       /// <returns></returns>
       IList<Hashtable> SelectDestineRoomAmount(Hashtable uReserve);

       /// <summary>
       /// 根据表结构客户订单信息
       /// </summary>
       /// <param name="uReserve"></param>
       /// <returns></returns>
       IList<Hashtable> QueryUReservePage(TUReserve uReserve, PageUtil pageUtil);

       /// <summary>
       /// 根据表结构客户订单信息和房间信息
       /// </summary>
       /// <param name="uReserve"></param>
       /// <returns></returns>
       IList<Hashtable> QueryUReserveAndRoom(Hashtable uReserve, PageUtil pageUtil);

       /// <summary>
       /// 根据表结构客户订单信息 外部接口
       /// </summary>
       /// <param name="uReserve"></param>
       /// <returns></returns>
       IList<Hashtable> QueryUReserve_qly(Hashtable uReserve);      

       /// <summary>
       /// 删除客户订单信息
       /// </summary>
       /// <param name="uReserve"></param>
       /// <returns></returns>
       bool DeleteUReserve(TUReserve uReserve);

       /// <summary>
       /// 更新客户订单信息
       /// </summary>
       /// <param name="uReserve"></param>
       /// <returns></returns>
       bool UpdateUReserve(TUReserve uReserve);

       /// <summary>
       /// 更新客户订单信息 只更新ROOMNO
       /// </summary>
       /// <param name="uReserve"></param>
       /// <returns></returns>
       bool UpdateUReserve_wd(TUReserve uReserve);

       /// <summary>
       /// 添加客户订单信息
       /// </summary>
       /// <param name="uReserve"></param>
       /// <returns></returns> 
       bool SaveUReserve(TUReserve uReserve);

       #region 查询外部酒店系统客人信息
       /// <summary>
       /// Same arguments and result shape as QueryUReservePage: a TUReserve plus a PageUtil,
       /// returning Hashtable rows.
       /// </summary>
       IList<Hashtable> QueryUReservePage_ww(TUReserve uReserve, PageUtil pageUtil);
       #endregion

       /// <summary>
       /// 根据TUReserve和TUReserveRoom查询预定
       /// </summary>
       /// <param name="uReserve"></param>
       /// <returns></returns>
       IList<Hashtable> SelectReserveByReserveRoom(TUReserve uReserve);
    }
}
