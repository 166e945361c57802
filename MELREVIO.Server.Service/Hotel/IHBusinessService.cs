/*
 * Declares the WCF contract for THBusiness records and the reports built over them. Alongside
 * delete, update, save and update-or-add calls that all return strings, it offers report reads
 * that take a THBusiness as filter. These are a Hashtable summary report, a single THSumBusiness
 * total, daily Hashtable rows and a per-year THBusiness list. SelectAllYear, SelectAllMonth and
 * ServerVersion take no arguments at all.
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
    [ServiceContract]
    public interface IHBusinessService
    {
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="hBusiness"></param>
        /// <returns></returns>
        [OperationContract]
        List<THBusiness> SearchHBusiness(THBusiness hBusiness);

        /// <summary>
        /// Returns Hashtable rows over the same filter as SearchHBusiness, with object-typed values
        /// the caller must cast.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryHBusiness(THBusiness hBusiness);

        /// <summary>
        /// 删除账务业务设置
        /// </summary>
        /// <param name="hBusiness"></param>
        /// <returns></returns>
        [OperationContract]
        string DeleteHBusiness(THBusiness hBusiness);

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="hBusiness"></param>
        /// <returns></returns>
        [OperationContract]
        string UpdateHBusiness(THBusiness hBusiness);

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="hBusiness"></param>
        /// <returns></returns>
        [OperationContract]
        string SaveHBusiness(THBusiness hBusiness);
        [OperationContract]
        string UpdateorAddHBusiness(THBusiness obj);

        /// <summary>
        /// Returns a list of Hashtable rows, whereas QuerySumBusiness returns one THSumBusiness
        /// object for the same kind of filter.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QuerySumBusinessReport(THBusiness hBusiness);

        /// <summary>
        /// 指定几号到几号之间的收入统计数据
        /// </summary>
        /// <param name="hBusiness"></param>
        /// <returns></returns>
        [OperationContract]
        THSumBusiness QuerySumBusiness(THBusiness hBusiness);

        /// <summary>
        /// 按业务代码查询
        /// </summary>
        /// <param name="hBusiness"></param>
        /// <returns></returns>
        [OperationContract]
        List<Hashtable> QueryDailyAccounts(THBusiness hBusiness);

        /// <summary>
        /// Takes no arguments, so its result cannot depend on any filter the client sets.
        /// </summary>
        [OperationContract]
        IList<Hashtable> SelectAllYear();

        /// <summary>
        /// Like SelectAllYear, it takes no filter and returns Hashtable rows.
        /// </summary>
        [OperationContract]
        IList<Hashtable> SelectAllMonth();

        /// <summary>
        /// Takes no arguments and returns a plain string.
        /// </summary>
        [OperationContract]
        string ServerVersion();

        /// <summary>
        /// 查询全年数据
        /// </summary>
        /// <param name="hBusiness"></param>
        /// <returns></returns>
        [OperationContract]
        IList<THBusiness> QuerySumBusinessForYear(THBusiness hBusiness);
    }
}
