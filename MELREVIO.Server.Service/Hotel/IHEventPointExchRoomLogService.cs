/*
 * Declares the WCF contract for the point-to-room exchange log: a save that returns bool and a
 * paged search.
 */
using System.ServiceModel;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.NewModel.Hotel;

namespace MELREVIO.Server.Service.Hotel
{
    [ServiceContract]
    public interface IHEventPointExchRoomLogService
    {
        [OperationContract]
        bool SaveTHEventPointExchRoomLog(THEventPointExchRoomLog THEventPointExchRoomLog);

        /// <summary>
        /// PageUtil goes by value here, unlike the ref paging in the event main contract, so paging
        /// results return only inside the Page.
        /// </summary>
        [OperationContract]
        Page<THEventPointExchRoomLog> SearchTHEventPointExchRoomLog(THEventPointExchRoomLog THEventPointExchRoomLog, PageUtil pageUtil);
    }
}
