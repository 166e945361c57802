/*
 * Declares the WCF contract for TUReserve: searches as entities, pages or Hashtable rows, create,
 * update and delete, several add-or-update variants, confirm and refuse steps, and cancellation by
 * order number. The paged QueryUReservePage operations also hand back related room rows through an
 * out parameter.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.User;
using System.Collections;
using MELREVIO.Server.Models.Utils;

using MELREVIO.Server.NewModel.WeiWang.Response;
namespace MELREVIO.Server.Service.User
{
    [ServiceContract]
    public interface IUReserveService
    {

        [OperationContract]
        List<TUReserve> SearchUReserve(TUReserve uReserve);
        [OperationContract]
        Page<TUReserve> SearchUReservePage(TUReserve uReserve,PageUtil pageUtil);

        [OperationContract]
        IList<Hashtable> QueryUReserve(TUReserve uReserve);


        [OperationContract]
        IList<Hashtable> SelectDestineRoomAmount(TUReserve uReserve);

        /// <summary>
        /// In WCF an out parameter travels back in the reply message, so a client gets both the
        /// page and u_roomlist from one call.
        /// </summary>
        [OperationContract]
        Page<Hashtable> QueryUReservePage(TUReserve uReserve, PageUtil pageUtil,out List<Hashtable> u_roomlist);
        /// <summary>
        /// 查询预订单和其房间状态（未处理）
        /// </summary>
        /// <param name="uReserve"></param>
        /// <param name="pageUtil"></param>
        /// <param name="roomState">房间状态(cleanroom脏房、roominspect已查房)</param>
        /// <returns></returns>
        [OperationContract]
        Page<Hashtable> QueryUReserveAndRoom(TUReserve uReserve, PageUtil pageUtil, string roomState);



        [OperationContract]
        string SaveUReserve(TUReserve uReserve);

        [OperationContract]
        string UpdateUReserve(TUReserve uReserve);

        [OperationContract]
        string DeleteUReserve(TUReserve uReserve);

        [OperationContract]
        string UpdateorAddUReserve(TUReserve obj);

        /// <summary>
        /// This variant takes the room rows to add or update and the rows to delete as two separate
        /// lists, alongside the TUReserve.
        /// </summary>
        [OperationContract]
        string UpdateorAddUReserve_new(TUReserve obj, List<TUReserveRoom> uReserveRoomAddorUpdate
            , List<TUReserveRoom> uReserveRoomDelete);
        [OperationContract]
        string UpdateorAddUReserve_wd(TUReserve obj
           );
        [OperationContract]
        string ConfirmUReserve(TUReserve uReserve);
        /// <summary>
        /// Refusal carries a reason type and a free-text reason next to the reservation, whereas
        /// confirmation takes the reservation alone.
        /// </summary>
        [OperationContract]
        string RefuseUReserve(TUReserve uReserve, string reasonType, string reason);


        [OperationContract]
        Page<Hashtable> QueryUReservePage_ww(TUReserve uReserve, PageUtil pageUtil, out List<Hashtable> u_roomlist);

        [OperationContract]
        string UpdateCancelReserve(string orderno,string type);
    }
}
