/*
 * Declares the WCF contract for the TSQueue SMS queue: paged search, Hashtable queries and
 * Boolean-returning writes, plus a resend operation and read and update operations for hotel
 * signature data on THHotel.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Sms;
using System.Collections;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Service.Sms
{
    [ServiceContract]
    public interface ISQueueService
    {
        /// <summary>
        /// Search here is paged; it takes a PageUtil and returns a Page of TSQueue.
        /// </summary>
        [OperationContract]
        Page<TSQueue> SearchSQueue(TSQueue sQueue, PageUtil pageUtil);
        [OperationContract]
        IList<Hashtable> QuerySQueue(TSQueue sQueue);
        [OperationContract]
        Boolean DeleteSQueue(TSQueue sQueue);
        [OperationContract]
        Boolean UpdateSQueue(TSQueue sQueue);
        [OperationContract]
        Boolean SaveSQueue(TSQueue sQueue);
        //重发短信
        [OperationContract]
        void SendSmsAngin(TSQueue tsQueue);
        //酒店短信签名
        [OperationContract]
        List<THHotel> SeachHotelSign(THHotel hHotel);

        /// <summary>
        /// Takes a THHotel and reports success as a Boolean; it pairs with SeachHotelSign, whose
        /// name is used as it stands.
        /// </summary>
        [OperationContract]
        Boolean UpdateHotelSign(THHotel hHotel);

    }
}
