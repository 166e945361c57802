using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// Taxi registration operations. Each member takes only a TUTaxiRegistra. Search returns typed
    /// records, Query returns Hashtable rows, and the writes return bool.
    /// </summary>
    public interface IUTaxiRegistraBusiness
    {
        /// <summary>
        /// 根据条件查询出租车登记信息
        /// </summary>
        /// <param name="uAccount"></param>
        /// <returns></returns>
        List<TUTaxiRegistra> SearchUTaxiRegistra(TUTaxiRegistra uTaxiRegistra);

        /// <summary>
       /// 根据表名查询出租车登记信息
        /// </summary>
        /// <param name="uAccount"></param>
        /// <returns></returns>
        IList<Hashtable> QueryUTaxiRegistra(TUTaxiRegistra uTaxiRegistra);

        /// <summary>
        /// 删除出租车登记信息
        /// </summary>
        /// <param name="uTaxiRegistra"></param>
        /// <returns></returns>
        bool DeleteUTaxiRegistra(TUTaxiRegistra uTaxiRegistra);

        /// <summary>
        /// 更新出租车登记信息
        /// </summary>
        /// <param name="uTaxiRegistra"></param>
        /// <returns></returns>
        bool UpdateUTaxiRegistra(TUTaxiRegistra uTaxiRegistra);

        /// <summary>
        /// 添加出租车登记信息
        /// </summary>
        /// <param name="uTaxiRegistra"></param>
        /// <returns></returns> 
        bool SaveUTaxiRegistra(TUTaxiRegistra uTaxiRegistra);
    }
}
