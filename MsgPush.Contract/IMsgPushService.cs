using System.Collections.Generic;
using System.ServiceModel;

namespace MsgPush.Contract
{
    /// <summary>
    /// IMsgPushCallback接口为回调接口
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IMsgPushCallback))]

    /// <summary>
    /// ServiceContract
    /// 接口定义了与服务端交互的一套方案，相对的，客户端也要实现该方案
    /// </summary>
    public interface IMsgPushService
    {
        /// <summary>
        /// 客户端调用该方法订阅
        /// </summary>
        /// <param name="sessionId"></param>
        [OperationContract(IsOneWay = true)]
        void Subscribe(string sessionId);

        /// <summary>
        /// 客户端调用该方法取消订阅
        /// </summary>
        /// <param name="sessionId"></param>
        [OperationContract(IsOneWay = true)]
        void UnSubscribe(string sessionId);

        /// <summary>
        /// 客户端调用该方法讲指定的msgId对应的信息标记为已处理
        /// </summary>
        /// <param name="msgId"></param>
        /// <param name="sessionId"></param>
        [OperationContract(IsOneWay = true)]
        void MarkHandled(string msgId, string sessionId);

        /// <summary>
        /// 用于客户端测试连接
        /// </summary>

        [OperationContract(IsOneWay = true)]
        void TestConnection();

        /// <summary>
        /// 由服务端实现，群发通知信息
        /// </summary>
        /// <param name="msgBody"></param>
        /// <param name="msgType"></param>
        /// <param name="modules"></param>
        /// <param name="actionString"></param>

        [OperationContract(IsOneWay = true)]
        void SendNotificationMsg(string msgBody, Enums.MsgType msgType, List<Enums.Module> modules, string sessionId, string actionString = ActionString.NO_ACTION);


    }
}
