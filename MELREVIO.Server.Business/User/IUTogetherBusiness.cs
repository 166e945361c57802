using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.User;
namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// Merged bill operations. The New variants take a TUTogetherNew instead of a TUTogether.
    /// </summary>
    public interface IUTogetherBusiness
    {
        /// <summary>
        /// 根据条件查询合并单信息
        /// </summary>
        /// <param name="uTogether"></param>
        /// <returns></returns>
        List<TUTogether> SearchUTogether(TUTogether uTogether);

        /// <summary>
        /// Takes a TUTogetherNew but still returns TUTogether records, so both types must carry
        /// what the query needs.
        /// </summary>
        List<TUTogether> SearchUTogetherNew(TUTogetherNew uTogether);

        /// <summary>
       /// 查询主单账单合并单
        /// </summary>
        /// <param name="uTogether"></param>
        /// <returns></returns>
       IList<Hashtable> QueryUTogether(TUTogether uTogether);

       /// <summary>
       /// 删除主单账单合并单
       /// </summary>
       /// <param name="uTogether"></param>
       /// <returns></returns>
       bool DeleteUTogether(TUTogether uTogether);

       /// <summary>
       ///  更新主单账单合并单
       /// </summary>
       /// <param name="uTogether"></param>
       /// <returns></returns>
       bool UpdateUTogetherNew(TUTogetherNew uTogether);
       /// <summary>
       /// 更新主单账单合并单
       /// </summary>
       /// <param name="uTogether"></param>
       /// <returns></returns>
       bool UpdateUTogether(TUTogether uTogether);

       /// <summary>
       /// 添加主单账单合并单
       /// </summary>
       /// <param name="uTogether"></param>
       /// <returns></returns> 
       bool SaveUTogether(TUTogether uTogether);
    }
}
