using MELREVIO.Server.Models.Utils;
using System.Collections.Generic;

namespace MELREVIO.Server.Business.Common
{
    /// <summary>    
    /// API接口的实体查询方法聚合共通
    /// </summary>
    public interface ICommonMBusiness
    {
        /// <summary>
        /// 通用查询方法
        /// </summary>
        /// <typeparam name="T">实体类名</typeparam>
        /// <param name="t">实体对象</param>
        /// <param name="IbaistStatement">查询Sql语句id</param>
        /// <returns></returns>
        IList<T> QueryObjectPage<T>(T t, string IbaistStatement, ref PageUtil pageUtil);

        /// <summary>
        /// 返回查询数量
        /// </summary>
        /// <typeparam name="T">实体类名</typeparam>
        /// <param name="t">实体对象</param>
        /// <param name="IbaistStatement">查询Sql语句id</param>
        /// <returns></returns>
        int QueryForCount<T>(T t, string IbaistStatement);
    }
}
