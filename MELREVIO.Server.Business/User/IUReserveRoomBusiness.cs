using System.Collections;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.User;
using System.Collections.Generic;

namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// Reserved room operations. The NoIn parameter of SelectDestineRoom defaults to an empty
    /// string, so callers may omit it. As an optional parameter, that default is compiled into each
    /// caller, so changing it needs the callers rebuilt. SelectDestineRoomInfo and
    /// SearchUReserveRoom_qly take Hashtables whose keys are not checked by the compiler.
    /// </summary>
    public interface IUReserveRoomBusiness
    {
        /// <summary>
        /// 根据条件查询预订房间信息工作
        /// </summary>
        /// <param name="uReserveRoom"></param>
        /// <returns></returns>
        List<TUReserveRoom> QueryUReserveRoomJob(TUReserveRoom uReserveRoom);

     
     /// <summary>
        /// 从预订信息查询预订房间信息
     /// </summary>
        /// <param name="uReserve"></param>
        /// <param name="NoIn"></param>
        /// <returns></returns>
        IList<Hashtable> SelectDestineRoom(TUReserve uReserve,string NoIn="");

     /// <summary>
        /// 在场房预订
     /// </summary>
        /// <param name="hasTable"></param>
        /// <param name="pageUtil"></param>
     /// <returns></returns>
        IList<Hashtable> SelectDestineRoomInfo(Hashtable hasTable, PageUtil pageUtil);

     /// <summary>
        /// 根据房间信息
     /// </summary>
     /// <param name="uReserveRoom"></param>
     /// <returns></returns>
      IList<Hashtable> SearchUReserveRoom(TUReserveRoom uReserveRoom);

     /// <summary>
     /// 根据表名查询预订房间信息
     /// </summary>
     /// <param name="uReserveRoom"></param>
     /// <returns></returns>
     IList<Hashtable> QueryUReserveRoom(TUReserveRoom uReserveRoom);

     /// <summary>
     /// 删除预订房间
     /// </summary>
     /// <param name="uReserveRoom"></param>
     /// <returns></returns>
     bool DeleteUReserveRoom(TUReserveRoom uReserveRoom);
     
     /// <summary>
     /// Three-argument overload adding u_qlycode and hotelcode. It is chosen over the one-argument
     /// form only when both strings are passed.
     /// </summary>
     bool DeleteUReserveRoom(TUReserveRoom uReserveRoom, string u_qlycode, string hotelcode);
 

     /// <summary>
        /// 更新预订房间
     /// </summary>
     /// <param name="uReserveRoom"></param>
     /// <returns></returns>
     bool UpdateUReserveRoom(TUReserveRoom uReserveRoom);

     /// <summary>
     /// Same pairing as DeleteUReserveRoom.
     /// </summary>
     bool UpdateUReserveRoom(TUReserveRoom uReserveRoom, string u_qlycode, string hotelcode);
      
     /// <summary>
        /// 添加预订房间信息
     /// </summary>
     /// <param name="uReserveRoom"></param>
     /// <returns></returns> 
     bool SaveUReserveRoom(TUReserveRoom uReserveRoom);


      /// <summary>
      /// Same pairing as the other writes here: entity first, then the two strings.
      /// </summary>
      bool SaveUReserveRoom(TUReserveRoom uReserveRoom, string u_qlycode,string hotelcode);

      /// <summary>
      /// 查询预留信息
      /// </summary>
      /// <param name="uReserveRoom"></param>
      /// <returns></returns>
      IList<Hashtable> SearchUReserveRoom_day(TUReserveRoom uReserveRoom);

      /// <summary>
      /// 查询预留信息 外部接口
      /// </summary>
      /// <param name="hashtable"></param>
      /// <returns></returns>
      IList<Hashtable> SearchUReserveRoom_qly(Hashtable hashtable);

        /// <summary>
        /// 查询预订信息，返回一个对象
        /// </summary>
        /// <param name="uReserveRoom"></param>
        /// <returns></returns>
        IList<TUReserveRoom> QueryUReserveRoomRetunObject(TUReserveRoom uReserveRoom);
    }
}
