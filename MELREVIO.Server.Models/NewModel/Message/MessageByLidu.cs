/*
 * The auto-properties serialize under their own names, underscores included, so Clear_status and
 * the others must keep their exact spelling and case. No default is set here, so a new instance
 * has null statuses and IsOpen false.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.Message
{
    /// <summary>
    /// 客控（力度）上报的房间服务状态；状态值为接口原样字符串，空时为 "0"
    /// </summary>
    [DataContract]
    public class MessageByLidu
    {
        [DataMember]
        public bool IsOpen { get; set; }

        [DataMember]
        public string RoomNo { get; set; }

        /// <summary>清扫</summary>
        [DataMember]
        public string Clear_status { get; set; }

        /// <summary>请勿打扰</summary>
        [DataMember]
        public string DND_status { get; set; }

        /// <summary>服务</summary>
        [DataMember]
        public string Serve_state { get; set; }

        /// <summary>紧急呼叫</summary>
        [DataMember]
        public string SOS_state { get; set; }

        /// <summary>退房</summary>
        [DataMember]
        public string CheckOut_state { get; set; }

        /// <summary>洗衣</summary>
        [DataMember]
        public string Clothes_state { get; set; }
    }
}
