/*
 * Declares a one-operation WCF contract that answers whether a given session id exists.
 */
using System;
using System.ServiceModel;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Service.User
{
    /// <summary>
    /// 本接口用于设置连接服务器选项，以便每次客户端响应动作都可以检查是否最新数据
    /// </summary>
    [ServiceContract]
    public interface ISetLinkService
    {
        /// <summary>
        /// Returns only a Boolean, so the caller learns whether the session exists, not its data.
        /// </summary>
        [OperationContract]
        Boolean ExistSessionId(String sessionId);
    }
}
