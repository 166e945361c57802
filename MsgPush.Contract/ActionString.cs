namespace MsgPush.Contract
{
    /*
        动作指令字符 
     */
    public class ActionString
    {
        /// <summary>
        /// 刷新房态
        /// </summary>
        public const string REFRESH_ROOM_STATE = "刷新房态";
        /// <summary>
        /// 同步消息已处理状态
        /// </summary>
        public const string SYN_MSG_HANDLE_STATE = "同步消息已处理状态";
        /// <summary>
        /// 针对某一条消息的操作，比如设置为已处理状态，客户端接收到此指令，向前台发送一条“标记为已处理”
        /// 指令外加相应的msgId，向当前已连接的客户端发送通知，进而同步所有客户端。
        /// </summary>
        public const string MARK_HANDLED = "标记为已处理";
        /// <summary>
        /// 查房请求
        /// </summary>
        public const string REQ_CHK_ROOM = "查房请求";
        /// <summary>
        /// 钟点房到点请求
        /// </summary>
        public const string REQ_HOUR_ROOM = "钟点房到点提醒";
        /// <summary>
        /// 收到查房请求答复-查房中。。。
        /// </summary>
        public const string ACK_CHK_ROOM = "收到查房请求答复-查房中。。。";
        /// <summary>
        /// 查房OK答复
        /// </summary>
        public const string ACK_CHK_ROOM_OK = "查房OK答复";
        /// <summary>
        /// 服务器端发送给客户端的创建登录窗口的指令
        /// </summary>
        public const string Login_Tip = "登录提示";
        /// <summary>
        /// 无动作
        /// </summary>
        public const string NO_ACTION = "无动作";
    }
}
