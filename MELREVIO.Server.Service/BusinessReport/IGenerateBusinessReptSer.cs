using System;
using System.ServiceModel;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Service.BusinessReport
{
    /// <summary>
    /// 生成经营报表服务类
    /// </summary>
    [ServiceContract]
    public interface IGenerateBusinessReptSer
    {
        /// <summary>
        /// 生成经营报表(用于线程)
        /// </summary>
        [OperationContract]
        void GenerateBusinessRept();

        /// <summary>
        /// 按营业日生成经营报表(仅供测试用,未启用)
        /// </summary>
        /// <param name="hotelCode"></param>
        [OperationContract]
        void GenerateBusinessReptByShift(string hotelCode);

        /// <summary>
        /// 获取经营报表时间
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        DateTime GetBusinessBeginDateTime(string hotelCode);

        /// <summary>
        /// 按hotelcode生成酒店营业日报表
        /// </summary>
        /// <param name="hotelCode"></param>
        [OperationContract]
        void GenerateBusinessRptByHotelCode(string hotelCode, DateTime hotelDate);


        /// <summary>
        /// 生成分析数据(包含经营报表数据好国籍分析报表数据)
        /// </summary>
        /// <param name="beginDateTime"></param>
        /// <param name="endDateTime"></param>
        [OperationContract]
        void ProcessData(DateTime beginDateTime, DateTime endDateTime,string hotelcode);

        /// <summary>
        /// 获取会员营业日
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        DateTime GetAnalysisByGuestDateTime(string hotelCode);

        /// <summary>
        /// 处理会员分析数据
        /// </summary>
        /// <param name="beginDatetime"></param>
        /// <param name="endDatetime"></param>
        /// <param name="hotelcode"></param>
        [OperationContract]
        void MakeAnalysisByGuestData(DateTime beginDatetime, DateTime endDatetime, string hotelcode);

        /// <summary>
        /// 处理用户入住渠道
        /// </summary>
        /// <param name="beginDatetime"></param>
        /// <param name="endDatetime"></param>
        /// <param name="hotelcode"></param>
        [OperationContract]
        void MakeAnalysisByStandandData(DateTime beginDatetime, DateTime endDatetime, string hotelcode);
    }
}
