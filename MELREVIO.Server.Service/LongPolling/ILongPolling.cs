/*
 * Single WCF operation that takes a session id and returns a list of strings for it.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace MELREVIO.Server.Service.LongPolling
{
    [ServiceContract]
    public interface ILongPollingService
    {
        [OperationContract]
        List<string> LongPollingSer(string sessionId);
    }
}
