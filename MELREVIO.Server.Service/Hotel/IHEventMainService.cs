/*
 * Declares the WCF contract for event main records, almost all passed as THEventMain. One list
 * search is keyed by THEventMainByRoomType instead, and two lookups pass Hashtable criteria in and
 * get Hashtable rows back. Writes report success as bool. The two paged searches take PageUtil by
 * ref, so WCF sends that argument back and the caller sees any paging values the service sets.
 */
using MELREVIO.Server.NewModel.Hotel;
using System.Collections.Generic;
using System.Collections;
using System.ServiceModel;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Service.Hotel
{
    [ServiceContract]
    public interface IHEventMainService
    {
        #region 活动管理

        /// <summary>
        /// Basic search, delete, update and save, each taking one THEventMain; the three writes
        /// return bool.
        /// </summary>
        [OperationContract]
        List<THEventMain> SearchTHEventMain(THEventMain THEventMain);
        [OperationContract]
        bool DeleteTHEventMain(THEventMain THEventMain);
        [OperationContract]
        bool UpdateTHEventMain(THEventMain THEventMain);
        [OperationContract]
        bool SaveTHEventMain(THEventMain THEventMain);

        #endregion

        /// <summary>
        /// 根据活动积点查询活动主信息
        /// </summary>
        /// <param name="THEventMain"></param>
        /// <returns></returns>
        [OperationContract]
        List<THEventMain> SearchTHEventMainByEventPoint(THEventMain THEventMain);

        /// <summary>
        /// 根据活动兑房查询活动主信息
        /// </summary>
        /// <param name="THEventMain"></param>
        /// <returns></returns>
        [OperationContract]
        List<THEventMain> SelectTHEventMainByEventRoom(THEventMain THEventMain);

        /// <summary>
        /// 查询兑换印花兑换数据
        /// </summary>
        /// <param name="hashtable"></param>
        /// <returns></returns>
        [OperationContract]
        IList<Hashtable> QueryTHEventExchInfo(Hashtable hashtable);

        /// <summary>
        /// 查询自助机的活动数据
        /// </summary>
        /// <param name="hashtable"></param>
        /// <returns></returns>
        [OperationContract]
        IList<Hashtable> QueryTHEventRoomInfo(Hashtable hashtable);
        /// <summary>
        /// 根据活动积点兑房添加活动主表
        /// </summary>
        /// <param name="THEventMain"></param>
        /// <returns></returns>
        [OperationContract]
        bool SaveTHEventMainByEventPoint(THEventMain THEventMain);

        /// <summary>
        /// The ref PageUtil is serialized both ways, so paging state is read from the caller's own
        /// variable after the call; the returned list holds only THEventMain records.
        /// </summary>
        [OperationContract]
        IList<THEventMain> SearchTHEventMainpPage(THEventMain THEventMain,ref PageUtil pageUtil);

        [OperationContract]
        IList<THEventMain> SearchTHEventMainByRoomPricePage(THEventMain THEventMain, ref PageUtil pageUtil);

        /// <summary>
        /// Unlike its neighbours, this search takes a THEventMainByRoomType rather than a
        /// THEventMain.
        /// </summary>
        [OperationContract]
        IList<THEventMain> SearchTHEventMainList(THEventMainByRoomType thEventByRoomType);

        /// <summary>
        /// Returns bool like SaveTHEventMain and SaveTHEventMainByEventPoint.
        /// </summary>
        [OperationContract]
        bool SaveTHEventMainByRoomPrice(THEventMain THEventMain);
    }
}
