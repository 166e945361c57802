using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Business.User
{
   /// <summary>
   /// Operations on order contact records. Search members return typed TUOrderRela lists, while
   /// Query and the other lookups return Hashtable rows.
   /// </summary>
   public interface IUOrderRelaBusiness
    {
        /// <summary>
        /// 根据客人信息查找关联订单信息
        /// </summary>
        /// <param name="hashTable"></param>
        /// <returns></returns>
       IList<Hashtable> SearchOrderByRelaCode(TUOrderRela uOrderRela);

       /// <summary>
       /// 根据客户ID查询其详细信息
       /// </summary>
       /// <param name="uOrderRela"></param>
       /// <returns></returns>
       IList<Hashtable> SearchUAccountOtherDeatil(TUOrderRela uOrderRela);

       /// <summary>
       /// 查询历史客户信息
       /// </summary>
       /// <param name="uOrderRela"></param>
       /// <returns></returns>
       IList<Hashtable> SearchUHistoryRelaCode(TUOrderRela uOrderRela);
       
       /// <summary>
       /// 根据条件查询订单信息
       /// </summary>
       /// <param name="u_orderRela"></param>
       /// <returns></returns>     
       List<TUOrderRela> SearchUOrderRela(TUOrderRela uOrderRela);

       /// <summary>
       /// 根据表名查询人员登记信息
       /// </summary>
       /// <param name="u_orderRela"></param>
       /// <returns></returns>
       IList<Hashtable> QueryCheckinFeat(TUOrderRela uOrderRela, PageUtil pageUtil);

       /// <summary>
       /// 根据表名查询订单联系信息
       /// </summary>
       /// <param name="u_orderRela"></param>
       /// <returns></returns>
       IList<Hashtable> QueryUOrderRela(TUOrderRela uOrderRela, PageUtil pageUtil);

       /// <summary>
       /// 删除订单联系信息
       /// </summary>
       /// <param name="uOrderRela"></param>
       /// <returns></returns>
       bool DeleteUOrderRela(TUOrderRela uOrderRela);

       #region 根据获取的数据库名进行操作

       /// <summary>
       /// The three-argument overloads in this region add u_qlycode and hotelcode after the entity.
       /// Calls are routed by argument count, so dropping the strings silently calls the other
       /// form.
       /// </summary>
       bool DeleteUOrderRela(TUOrderRela uOrderRela, string u_qlycode, string hotelcode);
       
       /// <summary>
       /// 更新订单联系信息
       /// </summary>
       /// <param name="uOrderRela"></param>
       /// <returns></returns>
      bool UpdateUOrderRela(TUOrderRela uOrderRela);       
      
      bool UpdateUOrderRela(TUOrderRela uOrderRela, string u_qlycode, string hotelcode);

      /// <summary>
      /// The _code update is a separate member from UpdateUOrderRela and has its own three-argument
      /// overload.
      /// </summary>
      bool UpdateUOrderRela_code(TUOrderRela uOrderRela);
      
      bool UpdateUOrderRela_code(TUOrderRela uOrderRela, string u_qlycode, string hotelcode);  
      
       /// <summary>
       /// 添加订单联系信息
       /// </summary>
       /// <param name="uOrderRela"></param>
       /// <returns></returns>
       bool SaveUOrderRela(TUOrderRela uOrderRela);
       
       /// <summary>
       /// Same two extra strings as the other overloads in this region.
       /// </summary>
       bool SaveUOrderRela(TUOrderRela uOrderRela, string u_qlycode, string hotelcode);


       /// <summary>
       /// The _no update is also paired with a three-argument overload.
       /// </summary>
       bool UpdateUOrderRela_no(TUOrderRela uOrderRela);

       bool UpdateUOrderRela_no(TUOrderRela uOrderRela, string u_qlycode, string hotelcode);
       

       /// <summary>
       /// Has no overload taking u_qlycode and hotelcode.
       /// </summary>
       bool UpdateTUOrderRelaToGroupMark(TUOrderRela uOrderRela);

       /// <summary>
       /// Takes a PageUtil like QueryCheckinFeat and QueryUOrderRela, and returns Hashtable rows.
       /// </summary>
       IList<Hashtable> QueryAllTUOrderRela(TUOrderRela uOrderRela, PageUtil pageUtil);

       #endregion
    }
}
