/*
 * Declares the WCF contract for THBusinessRemark records. Unlike most contracts here, every write,
 * whether delete, update or save, returns a string rather than a bool, so callers read a string
 * result from each. Reads are a typed search and a Hashtable query over the same THBusinessRemark
 * filter.
 */
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Security;
using System.ServiceModel.Syndication;
using MELREVIO.Server.DataAccess.Hotel;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Service.Hotel
{
    /// <summary>
    /// 营业日报-备忘录设置--服务契约接口
    /// </summary>
    [ServiceContract]
    public interface IHBusinessRemarkService
    {
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="hBusinessRemark"></param>
        /// <returns></returns>
        [OperationContract]
        List<THBusinessRemark> SearchHBusinessRemark(THBusinessRemark hBusinessRemark);

        /// <summary>
        /// Returns one Hashtable per row with object-typed values. It takes the same
        /// THBusinessRemark filter as SearchHBusinessRemark, but the client must know the keys and
        /// cast each value.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryHBusinessRemark(THBusinessRemark hBusinessRemark);

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="hBusinessRemark"></param>
        /// <returns></returns>
        [OperationContract]
        string DeleteHBusinessRemark(THBusinessRemark hBusinessRemark);

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="hBusinessRemark"></param>
        /// <returns></returns>
        [OperationContract]
        string UpdateHBusinessRemark(THBusinessRemark hBusinessRemark);

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="hBusinessRemark"></param>
        /// <returns></returns>
        [OperationContract]
        string SaveHBusinessRemark(THBusinessRemark hBusinessRemark);
    }

}
