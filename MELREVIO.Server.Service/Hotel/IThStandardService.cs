/*
 * WCF service contract for THStandard records. Save, update and delete return a string result.
 * SearchHStandard, QueryHStandard and GetThStandard return lists of THStandard, and GetRoomPrice
 * returns RoomPriceModelNew entries from the NewModel namespace.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.NewModel.Hotel;

namespace MELREVIO.Server.Service.Hotel
{
    /// <summary>
    /// 标准设置服务接口
    /// </summary>
    [ServiceContract]
    public interface IThStandardService
    {
        /// <summary>
        /// 保存标准设置
        /// </summary>
        [OperationContract]
        String SaveHStandard(THStandard hStandard);
        /// <summary>
        /// 根据标准设置查询分页
        /// </summary>
        [OperationContract]
        List<THStandard> SearchHStandard(THStandard hStandard);

        /// <summary>
        /// Shares SearchHStandard's signature; the implementation decides how the two differ in
        /// filtering or paging.
        /// </summary>
        [OperationContract]
        List<THStandard> QueryHStandard(THStandard hStandard);
       
        /// <summary>
        /// 删除标准设置
        /// </summary>
        [OperationContract]
        String DeleteHStandard(THStandard hStandard);
        /// <summary>
        /// 修改标准设置
        /// </summary>
        [OperationContract]
        String UpdateHStandard(THStandard hStandard);

        /// <summary>
        ///  根据标准价代码钟点房类型获取标准设置
        /// </summary>
        [OperationContract]
        List<THStandard> GetThStandard(string hotelCode, string checkinType, string customType, string customCode);


        /// <summary>
        /// Takes a list of room type codes, so prices for several room types come back from one
        /// call. The check-in type, customer type, customer code, check-in standard code and hotel
        /// code apply to all of them.
        /// </summary>
        [OperationContract]
        List<RoomPriceModelNew> GetRoomPrice(List<string> roomTypeCode, string checkinType, string customType, string customCode, string checkinStandCode, string hotelCode);

    }
}
