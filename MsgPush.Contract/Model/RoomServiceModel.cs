/*
 * Carries a room-service entry: the room's unique code, its room number and the text to show, each
 * a plain string property over a private field.
 */
namespace MsgPush.Contract.Model
{
    public class RoomServiceModel
    {
        /// <summary>
        /// No setter validates its input, so null or empty strings are stored and returned as
        /// given.
        /// </summary>
        private string roomCode;
        /// <summary>
        /// 房间唯一编码
        /// </summary>
        public string RoomCode
        {
            get
            {
                return roomCode;
            }
            set
            {
                roomCode = value;
            }
        }
        private string roomNo;
        /// <summary>
        /// 房间号
        /// </summary>
        public string RoomNo
        {
            get
            {
                return roomNo;
            }
            set
            {
                roomNo = value;
            }
        }
        private string showMsgTxt;
        /// <summary>
        /// 展示信息
        /// </summary>
        public string ShowMsgTxt
        {
            get
            {
                return showMsgTxt;
            }
            set
            {
                showMsgTxt = value;
            }
        }
    }
}
