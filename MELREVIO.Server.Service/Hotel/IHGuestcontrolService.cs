/*
 * Declares the WCF contract for THGuestcontrol records. It offers a list search plus update,
 * insert and delete operations, each of which writes one record and returns bool.
 */
using MELREVIO.Server.Models.Hotel;
using System.Collections.Generic;
using System.ServiceModel;

namespace MELREVIO.Server.Service.Hotel
{ 
    [ServiceContract]
    public interface IHGuestcontrolService
    {
        [OperationContract]
        List<THGuestcontrol> SearchGuestcontrol(THGuestcontrol thguest);
        [OperationContract]
        bool UpdateGuestcontrol(THGuestcontrol thguestcontrol);	//更改
        [OperationContract]
        bool InsertGuestcontrol(THGuestcontrol thguestcontrol);	//插入
        [OperationContract]
        bool DeleteGuestcontrol(THGuestcontrol thguestcontrol);	//删除
    }
}
