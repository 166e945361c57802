/*
 * Declares a single-operation WCF contract: GetDateTime takes no arguments and returns a DateTime
 * to the calling client.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Security;
using System.ServiceModel.Syndication;

namespace MELREVIO.Server.Service.Hotel
{
    [ServiceContract]
    public interface IGetServerTime
    {
        [OperationContract]
        DateTime GetDateTime();
    }
}
