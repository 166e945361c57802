using System;
using System.Xml.Serialization;

namespace MELREVIO.Server.Service.Jms.Models
{
    /// <summary>
    /// XmlSerializer writes this type under the root element IntegralRoomPms. [Serializable] has no
    /// part in that and matters only to runtime binary serialization.
    /// </summary>
    [Serializable]
    [XmlRoot("IntegralRoomPms")]
    public class PointExchRoom
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor, so keep this one if other
        /// constructors are added.
        /// </summary>
        public PointExchRoom()
        { }

        /// <summary>
        /// 活动ID
        /// </summary>
        public string AactivitiesId { get; set; }

        /// <summary>
        /// 酒店CODE,必填
        /// </summary>
        public string HotelCode { get; set; }

        /// <summary>
        /// 会员CODE，用会员卡兑换时必填
        /// </summary>
        public string MemberCode { get; set; }

        /// <summary>
        /// 入住房类型:0钟点房,1标准房,3全日房
        /// </summary>
        public short Checkintype { get; set; }

        /// <summary>
        /// 单次兑换所需要的总积分
        /// </summary>
        public int NeedAllPoint { get; set; }

        /// <summary>
        /// 单次兑换的房数
        /// </summary>
        public short ExchangeNum { get; set; }

        /// <summary>
        /// 兑换的天数
        /// </summary>
        public short ExchangeDay { get; set; }

        /// <summary>
        /// 入住时间，发给指纹验证系统绑定关系用
        /// </summary>
        [XmlIgnore]
        public DateTime IinDate { get; set; }

        /// <summary>
        /// 入住时间，发给指纹验证系统绑定关系用
        /// </summary>
        [XmlElement("IinDate")]
        public string IinDate2
        {
            get
            {
                // This format fixes the element text. HH is 24-hour, and an IinDate that was never
                // set is written as 0001-01-01 00:00:00.
                return IinDate.ToString("yyyy-MM-dd HH:mm:ss");
            }
            set
            {
                // Runs during XML deserialization. DateTime.Parse throws on null or unreadable
                // text, which stops the whole document from being read.
                IinDate = DateTime.Parse(value);
            }
        }

        /// <summary>
        /// 兑换时间
        /// </summary>
        [XmlIgnore]
        public DateTime EexchTime { get; set; }

        /// <summary>
        /// 兑换时间
        /// </summary>
        [XmlElement("EexchTime")]
        public string EexchTime2
        {
            get
            {
                return EexchTime.ToString("yyyy-MM-dd HH:mm:ss");
            }
            set
            {
                // This pairing works like IinDate2: the DateTime is XmlIgnore'd, so only this
                // string is written as the EexchTime element.
                EexchTime = DateTime.Parse(value);
            }
        }

        /// <summary>
        /// 兑换的房型CODE
        /// </summary>
        public string RroomTypeCode { get; set; }

        /// <summary>
        /// 操作人
        /// </summary>
        public string Operator { get; set; }
        /// <summary>
        /// 客户端使用，入库时不用
        /// </summary>
        public string ActivitiesName{get;set;}
        /// <summary>
        /// 客户端使用，入库时不用
        /// </summary>
        public string RoomTypeName { get; set; }
        /// <summary>
        /// 客户端使用，入库时不用
        /// </summary>
        public string MemberName { get; set; }
    }
}
