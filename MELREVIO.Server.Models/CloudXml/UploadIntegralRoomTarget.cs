/*
 * Pairs one action string with a list of targets to upload.
 */
using System;
using System.Collections.Generic;

namespace MELREVIO.Server.Models.CloudXml
{
    /// <summary>
    /// 上传云端的积分兑房活动目标（XmlSerializer 序列化为上传报文）
    /// </summary>
    public class UploadIntegralRoomTarget
    {
        /// <summary>操作：insert/delete/update</summary>
        public string Action { get; set; }

        /// <summary>
        /// Under XmlSerializer, each list item is written as an element named after its class,
        /// integralRoomTarget, and a null list produces no element at all.
        /// </summary>
        public List<integralRoomTarget> IntegralRoomTargets { get; set; }
    }
}
