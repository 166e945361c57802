/*
 * WCF service contract for registration codes. One operation takes a string code, one takes a
 * THUser and returns a THUser, and two take a THHotel and return a string.
 */
using System.ServiceModel;
using MELREVIO.Server.Models.Hotel;


namespace MELREVIO.Server.Service.RegisterCode
{
    [ServiceContract]
    public interface IRegisterCodeService
    {
        [OperationContract]
        string GetRegisterCode(string code);
        
        /// <summary>
        /// Returns a THUser rather than a flag, so the result of the check comes back in a user
        /// object.
        /// </summary>
        [OperationContract]
        THUser VerifyRegisterCode(THUser thUser);

        [OperationContract]
        string HotelRegisterCodes(THHotel thhotel);

        /// <summary>
        /// Same signature as HotelRegisterCodes; use it as its name stands.
        /// </summary>
        [OperationContract]
        string HotelRegisterCodes_JH(THHotel thhotel); 
    }

    
}
