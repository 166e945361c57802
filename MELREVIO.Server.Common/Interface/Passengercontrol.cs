/*
 * Links hotel events to the room-control host in both directions. ExePassegeControl takes the
 * switch, vendor and address as arguments, posts an AddressBook when switched on, and lets
 * HttpHelper errors propagate. GetMessageByliduDesCript turns a room-service status report into a
 * front-desk notice.
 */
using System;
using MELREVIO.Server.NewModel.Message;
using Newtonsoft.Json;

namespace MELREVIO.Server.Common
{
    /// <summary>
    /// 客控（房间控制主机）接口：入住、换房、退房时把房间与客人信息发给客控主机
    /// （Passengercontrol.Config：isopen、processtype 厂家、ipaddress 主机地址）
    /// </summary>
    public class Passengercontrol
    {
        /// <summary>
        /// 开启（isopen 为 "1"）时 POST 给客控主机，返回主机的应答；未开启时不发送，返回 ""
        /// </summary>
        public string ExePassegeControl(AddressBook addressBook, string isopen, string processtype, string ipaddress)
        {
            // Only the exact string "1" enables the call; "true" or " 1" count as off.
            if (isopen != "1" || string.IsNullOrEmpty(ipaddress))
            {
                return string.Empty;
            }
            string url = ipaddress.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? ipaddress : "http://" + ipaddress;
            // The JSON takes the form {"processtype":…,"addressBook":{…}}, so the vendor name
            // travels with every request.
            return HttpHelper.PostJson(url, JsonConvert.SerializeObject(new { processtype, addressBook }));
        }

        /// <summary>
        /// 客控上报的房间服务状态 → 推送给前台的文字
        /// </summary>
        public string GetMessageByliduDesCript(MessageByLidu byLidu, string prefix)
        {
            // Example: prefix "", RoomNo "8101", DND_status "1", SOS_state "2" and the rest "0"
            // give "房间8101:请勿打扰;紧急呼叫;". With nothing on, only "房间8101:" remains.
            var text = prefix + "房间" + byLidu.RoomNo + ":";
            text += On(byLidu.Clear_status) ? "请求清扫;" : "";
            text += On(byLidu.DND_status) ? "请勿打扰;" : "";
            text += On(byLidu.Serve_state) ? "请求服务;" : "";
            text += On(byLidu.SOS_state) ? "紧急呼叫;" : "";
            text += On(byLidu.CheckOut_state) ? "请求退房;" : "";
            text += On(byLidu.Clothes_state) ? "请求洗衣;" : "";
            return text;
        }

        private static bool On(string state)
        {
            // Null, empty and "0" mean off; any other value, such as "2", counts as on.
            return !string.IsNullOrEmpty(state) && state != "0";
        }
    }
}
