using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.DataAccess.User
{
    /// <summary>
    /// Data access for TUDeposit records. Search returns typed entities and Query returns Hashtable
    /// rows. Writes return bool.
    /// </summary>
    public interface IUDepositDao
    {
        /// <summary>
        ///  押金List查询
        /// </summary>
        /// <param name="uDeposit"></param>
        /// <returns></returns>
        List<TUDeposit> SearchUDeposit(TUDeposit uDeposit);

        /// <summary>
        /// 押金Hashtable查询
        /// </summary>
        /// <param name="uDeposit"></param>
        /// <returns></returns>
        IList<Hashtable> QueryUDeposit(TUDeposit uDeposit);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteUDeposit(TUDeposit uDeposit);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateUDeposit(TUDeposit uDeposit);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveUDeposit(TUDeposit uDeposit);
    }
}
