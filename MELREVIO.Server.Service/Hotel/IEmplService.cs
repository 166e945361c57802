/*
 * Declares the WCF contract for THEmpl records, shaped like the THDept contract. One THEmpl is the
 * filter or payload of each operation. Searches come back as typed lists or Hashtable rows, save
 * and update give a bool, and delete and update-or-add give a string.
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
    /// 员工信息契约
    /// </summary>
    [ServiceContract]
    public interface IEmplService
    {
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="hEmpl"></param>
        /// <returns></returns>
        [OperationContract]
        List<THEmpl> SearchHEmpl(THEmpl hEmpl);

        /// <summary>
        /// Uses the same THEmpl filter as SearchHEmpl, but returns Hashtable rows whose
        /// object-typed values the caller must cast.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryHEmpl(THEmpl hEmpl);

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="hEmpl"></param>
        /// <returns></returns>
        [OperationContract]
        bool SaveHEmpl(THEmpl hEmpl);

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="hEmpl"></param>
        /// <returns></returns>
        [OperationContract]
        bool UpdateHEmpl(THEmpl hEmpl);

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="hEmpl"></param>
        /// <returns></returns>
        [OperationContract]
        string DeleteHEmpl(THEmpl hEmpl);

        /// <summary>
        /// Inserts or updates in one call and reports back as a string, not a bool.
        /// </summary>
        [OperationContract]
        string UpdateorAddHEmpl(THEmpl obj);
    }
}
