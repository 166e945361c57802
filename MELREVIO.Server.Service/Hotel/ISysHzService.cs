/*
 * WCF service contract for THSysHz base hotel parameters, table and column listings, table
 * initialisation and server backups. Every member is exposed to clients.
 */
using System.Collections.Generic;
using System.ServiceModel;

using MELREVIO.Server.Models.Hotel;
using System.Collections;

namespace MELREVIO.Server.Service.Hotel
{
     [ServiceContract]
    public interface ISysHzService
    {
         /// <summary>
         /// 查询酒店基础参数
         /// </summary>
        [OperationContract]
         List<THSysHz> SearchHSysHz(THSysHz hSys);

         /// <summary>
         /// 根据用户编码更新，如果返回true则成功，返回false则为失败
         /// </summary>
        [OperationContract]
        bool UpdateHSysHz(THSysHz hSys);

        /// <summary>
        /// Rows come back as untyped Hashtable maps rather than a model class, so callers read
        /// values by key.
        /// </summary>
        [OperationContract]
        IList<System.Collections.Hashtable> SearchAllTableName(THSysHz hsys);

        /// <summary>
        /// Takes plain strings, while InitGetTables takes a THSysHz model.
        /// </summary>
        [OperationContract]
        bool InitGetTable(string hSysHz, string Businesstype);

        /// <summary>
        /// 服务器数据备份
        /// </summary>
        [OperationContract]
        bool BackUp();

        /// <summary>
        /// BackUps and OutBackUps take a BackUpdata argument, unlike the parameterless BackUp.
        /// </summary>
        [OperationContract]
        bool BackUps(BackUpdata baks);

        [OperationContract]
        bool OutBackUps(BackUpdata baks);

        /// <summary>
        /// Takes only a table name and returns column rows as Hashtable maps.
        /// </summary>
        [OperationContract]
        IList<System.Collections.Hashtable> SearchCloumnByHotelCode(string tablename);

        [OperationContract]
        bool InitGetTables(THSysHz name, string busininetype);

       
    }
}
