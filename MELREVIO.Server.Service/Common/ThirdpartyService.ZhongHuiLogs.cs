/*
 * Writes a success entry to the check-in log for a reservation that was cancelled or checked in.
 * The business-type code and the detail text come from the reservation's source and state, and the
 * entry is then handed to BusinessFacade.UCheckInLogBusiness. Also provides an XML serialization
 * helper and the XML payload types for uploading integral-room targets.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Hotel;
using log4net;
using System.Net.Sockets;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.NewCommon;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Core.Common.Utils;
using System.Data.SqlClient;

namespace MELREVIO.Server.Service.Common
{
    public partial class ThirdpartyService : BaseService, IThirdpartyService
    {
        #region 中惠
    
        #region 工具方法（集合）
        private bool SaveZhongHuiOrderAuditingLogs(TUReserve tureserve)
        {

            TUCheckInLog tulog = new TUCheckInLog();
            Constants.Businesstype ype = Constants.Businesstype.预订;
            // OrderSource "1" labels the entry 微预订; any other value, null included, labels it 官网.
            string LogSource = tureserve.OrderSource == "1" ? "微预订" : "官网";
            tulog.OrderNo = tureserve.OrderNo;
            string hotelCode = tureserve.Hotelcode;
            tulog.Price = 0;
            tulog.Creater = "system";
            tulog.Name = tureserve.Name;
            tulog.CreateTime = DateTime.Now;
            tulog.Ip = "127.0.0.1";
            tulog.RoomNo = string.Empty;
            // State "0" logs a cancellation and "1" a check-in booking; for order A1 from the
            // website the detail reads 官网预订（取消预订:A1,结果:成功).
            switch (tureserve.State)
            {
                case "0":
                    ype = Constants.Businesstype.预订;
                    tulog.BusinessDetail = LogSource + ype.ToString() + "（" + Constants.YdddLog.取消预订.ToString() + ":" + tulog.OrderNo + ",结果:成功)";
                    tulog.BusinessType = Logtype.GetBusinesstype(ype.ToString(), Constants.YdddLog.取消预订.ToString());
                    break;
                case "1":
                    ype = Constants.Businesstype.预订;
                    tulog.BusinessDetail = LogSource + ype.ToString() + "（" + Constants.YdddLog.入住预订.ToString() + ":" + tulog.OrderNo + ",结果:成功)";
                    tulog.BusinessType = Logtype.GetBusinesstype(ype.ToString(), Constants.YdddLog.入住预订.ToString());
                    break;
            }
            tulog.HotelCode = hotelCode;
            // The broad category is the first two characters of the business-type code, so that
            // code must be at least two characters long or Substring throws.
            tulog.Bigbusinesstype = tulog.BusinessType.Substring(0, 2);
            return BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(tulog);
        }

        //序列化
        public string SerialZe(Type type, Object obj)
        {
            // Serializes into memory and reads the buffer back as UTF-8, the encoding
            // XmlSerializer writes to a stream by default.
            MemoryStream Stream = new MemoryStream();
            XmlSerializer xml = new XmlSerializer(type);
            //序列化对象
            XmlSerializerNamespaces nameSpace = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace keeps XmlSerializer from adding the
            // xmlns:xsi and xmlns:xsd declarations to the root element.
            nameSpace.Add("", "");
            xml.Serialize(Stream, obj, nameSpace);
            // Without rewinding, the reader would start at the end of the written data and return
            // an empty string.
            Stream.Position = 0;
            StreamReader sr = new StreamReader(Stream, Encoding.UTF8);
            string str = sr.ReadToEnd();
            sr.Dispose();
            Stream.Dispose();

            return str;
        }
        #endregion
        #endregion

        ILog log = LogManager.GetLogger(typeof(ThirdpartyService));      
    }

    #region 积分兑换房型
    /// <summary>
    /// XmlSerializer names the root element IntegralRoomTargetUplod exactly as written, so the
    /// receiving side must expect that name.
    /// </summary>
    [Serializable]
    [XmlRoot("IntegralRoomTargetUplod")]
    public class UploadIntegralRoomTarget
    {
        public List<integralRoomTarget> IntegralRoomTargets { get; set; }

        public string Action { get; set; }
    }
    public class integralRoomTarget
    {
        /// <summary>
        /// 酒店CODE，接口必填
        /// </summary>
        public string HotelCode { get; set; }
        /// <summary>
        /// 活动ID，接口必填
        /// </summary>
        public string AactivitiesId { get; set; }
        /// <summary>
        /// 目标类型（数据字典定义），接口必填
        /// </summary>
        public short TargetType { get; set; }
        /// <summary>
        /// 目标类型ID(如房型CODE , 礼品CODE)，房型接口用： 1,12345,100
        /// </summary>
        public string TargetCode { get; set; }
        /// <summary>
        /// PMS返回的ID，接口返回必填
        /// </summary>
        public long PmsId { get; set; }
    }
    #endregion

}
