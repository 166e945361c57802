using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// Dish item operations on TUProjectRela. Search returns typed records and Query returns
    /// Hashtable rows. Every member takes the entity alone, with no paging or extra strings.
    /// </summary>
    public interface IUProjectRelaBusiness
    {
        /// <summary>
        /// 根据条件查询菜色项目信息
        /// </summary>
        /// <param name="uProject"></param>
        /// <returns></returns>
     List<TUProjectRela> SearchUProjectRela(TUProjectRela uProjectRela);


     /// <summary>
     /// 根据表名查询菜色项目信息
     /// </summary>
     /// <param name="uProject"></param>
     /// <returns></returns>
     IList<Hashtable> QueryUProjectRela(TUProjectRela uProjectRela);

      /// <summary>
     /// 删除菜色项目
      /// </summary>
      /// <param name="uProject"></param>
      /// <returns></returns>
      bool DeleteUProjectRela(TUProjectRela uProjectRela);

     /// <summary>
     /// 更新菜色项目
     /// </summary>
     /// <param name="uProject"></param>
     /// <returns></returns>
      bool UpdateUProjectRela(TUProjectRela uProjectRela);

     /// <summary>
        /// 添加菜色项目信息
     /// </summary>
     /// <param name="uProject"></param>
     /// <returns></returns> 
      bool SaveUProjectRela(TUProjectRela uProjectRela);
    }
}
