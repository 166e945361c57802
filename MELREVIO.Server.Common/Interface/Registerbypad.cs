/*
 * Posts the check-in record when RegisterRoom.Config enables it. The switch and address are
 * re-read on every call, so edits apply at once, and a failed POST throws out of ExeRegister.
 */
using MELREVIO.Server.NewModel.RegisterApi;
using Newtonsoft.Json;

namespace MELREVIO.Server.Common
{
    /// <summary>
    /// 房间登记接口（RegisterRoom.Config：isroot 为 "1" 时开启，address 登记平台地址）：入住、换房时登记房间与客人
    /// </summary>
    public class Registerbypad
    {
        /// <summary>
        /// 开启时 POST 给登记平台，返回平台应答；未开启时返回 ""
        /// </summary>
        public string ExeRegister(CheckInfo checkInfo)
        {
            // Any isroot other than "1", or an empty address, sends nothing.
            string address = Utils.Utils.RegistAddress();
            if (Utils.Utils.IsRoot() != "1" || string.IsNullOrEmpty(address))
            {
                return string.Empty;
            }
            return HttpHelper.PostJson(address, JsonConvert.SerializeObject(checkInfo));
        }
    }
}
