/*
 * Sends open, change and close room events to the TV system. The three public methods differ only
 * in the action name appended to the address. Post re-reads ItvSystemRoom.Config on every call,
 * returns "" when the interface is disabled, and lets HttpHelper exceptions propagate.
 */
using MELREVIO.Server.NewModel.TvSystemApi;
using Newtonsoft.Json;

namespace MELREVIO.Server.Common
{
    /// <summary>
    /// 电视系统接口（ItvSystemRoom.Config：isroot 为 "1" 时开启，address 电视系统地址）：开房、换房、关房
    /// </summary>
    public class TvSystem
    {
        public string openRoom(OpenRoom room)
        {
            return Post("openRoom", room);
        }

        public string changeRoom(ChangeRoom room)
        {
            return Post("changeRoom", room);
        }

        public string closeRoom(CloseRoom room)
        {
            return Post("closeRoom", room);
        }

        private static string Post(string action, object room)
        {
            string address = Utils.Utils.TvAddress();
            if (Utils.Utils.TvIsRoot() != "1" || string.IsNullOrEmpty(address))
            {
                return string.Empty;
            }
            // Trailing slashes are trimmed first, so "…/api/" and "…/api" both give
            // "…/api/openRoom".
            return HttpHelper.PostJson(address.TrimEnd('/') + "/" + action, JsonConvert.SerializeObject(room));
        }
    }
}
