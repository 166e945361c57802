using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// Payment method operations. Each member takes a TUPayMethod, and none takes u_qlycode,
    /// hotelcode or a PageUtil. Search returns typed records; Query returns Hashtable rows.
    /// </summary>
    public interface IUPayMethodBusiness
    {
        /// <summary>
        /// 根据条件查询付款方式信息
        /// </summary>
        /// <param name="uPayMethod"></param>
        /// <returns></returns>
     List<TUPayMethod> SearchUPayMethod(TUPayMethod uPayMethod);


     /// <summary>
        /// 根据表名查询付款方式信息
     /// </summary>
     /// <param name="uPayMethod"></param>
     /// <returns></returns>
     IList<Hashtable> QueryUPayMethod(TUPayMethod uPayMethod);

     /// <summary>
     /// 删除付款方式
     /// </summary>
     /// <param name="uPayMethod"></param>
     /// <returns></returns>
     bool DeleteUPayMethod(TUPayMethod uPayMethod);

     /// <summary>
        /// 更新付款方式
     /// </summary>
     /// <param name="uPayMethod"></param>
     /// <returns></returns>
     bool UpdateUPayMethod(TUPayMethod uPayMethod);

     /// <summary>
        /// 添加付款方式信息
     /// </summary>
     /// <param name="uPayMethod"></param>
     /// <returns></returns> 
     bool SaveUPayMethod(TUPayMethod uPayMethod);
    }
}
