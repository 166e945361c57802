using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Core.Common.Session
{
    /// <summary>
    /// 一个登录会话：操作员与待推送给该客户端的刷新
    /// </summary>
    public class SessionModel
    {
        private List<string> _roomList = new List<string>();

        /// <summary>
        /// 登录的操作员
        /// </summary>
        public THUser ThUser { get; set; }

        /// <summary>
        /// 有待客户端刷新的数据
        /// </summary>
        public bool Refresh { get; set; }

        /// <summary>
        /// 待刷新的房间
        /// </summary>
        public List<string> RoomList
        {
            get { return _roomList; }
            set { _roomList = value; }
        }

        /// <summary>
        /// 待刷新的楼栋
        /// </summary>
        public List<string> BuildingList { get; set; }
    }
}
