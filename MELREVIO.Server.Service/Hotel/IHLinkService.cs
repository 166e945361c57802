/*
 * Declares the WCF contract for THLink records, with typed and Hashtable searches, save, update
 * and delete, and a combined update-or-add. It also has separate _server and _servers variants.
 * Delete and update-or-add return strings, and the other writes return bool.
 */
using MELREVIO.Server.Models.Hotel;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;

namespace MELREVIO.Server.Service.Hotel
{ 
    [ServiceContract]
    public interface IHLinkService
    {
        [OperationContract]
        List<THLink> SearchHLink(THLink hLink);
        /// <summary>
        /// Takes the same THLink criteria as SearchHLink but returns untyped Hashtable rows.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryHLink(THLink hLink);
        [OperationContract]
        bool SaveHLink(THLink hLink);
        [OperationContract]
        bool UpdateHLink(THLink hLink);
        [OperationContract]
        string DeleteHLink(THLink hLink);

        /// <summary>
        /// Takes no arguments and returns THOperation records, a different model from the rest of
        /// this contract.
        /// </summary>
        [OperationContract]
        List<THOperation> GetHotelOperationData();
        //WCF新增合作酒店信息
        [OperationContract]
        string UpdateorAddHLink(THLink obj);

        /// <summary>
        /// 查询服务器通过链家ID
        /// </summary>
        /// <param name="hLink"></param>
        /// <returns></returns>
        [OperationContract]
        List<THLink> SearchHLink_server(THLink hLink);
         /// <summary>
        /// 修改服务器，修改吧台限定量
        /// </summary>
        /// <param name="hLink"></param>
        /// <returns></returns>
        [OperationContract]
        bool UpdateHLink_server(THLink hLink);
        /// <summary>
        /// Has the same signature as UpdateHLink_server; both take a THLink and return bool.
        /// </summary>
        [OperationContract]
        bool UpdateHlink_servers(THLink hLink);
    }
}
