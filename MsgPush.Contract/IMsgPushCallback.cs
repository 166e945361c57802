using System.ServiceModel;

namespace MsgPush.Contract
{
    /// <summary>
    /// 接口定义了推送消息的回调函数接口
    /// </summary>
    public interface IMsgPushCallback
    {
        /// <summary>
        /// WCF服务端会主动调用客户端实现的该函数
        /// </summary>
        /// <param name="msg"></param>

        [OperationContract(IsOneWay = true)]
        [ServiceKnownType(typeof(NotificationMsg))]
        [ServiceKnownType(typeof(BusinessMsg))]
        void ReceiveMessage(PushMsgBase msg);
    }
}
