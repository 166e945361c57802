/*
 * Declares the business contract for TRAnomaly records, with typed and Hashtable-row reads plus
 * delete, update and save, each write also offered with u_qlycode and hotelcode strings.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.Room
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface IRAnomalyBusiness
    {
        List<TRAnomaly> SearchRAnomaly(TRAnomaly rAnomaly);
        IList<Hashtable> QueryRAnomaly(TRAnomaly rAnomaly);
        bool DeleteRAnomaly(TRAnomaly rAnomaly);

        bool DeleteRAnomaly(TRAnomaly rAnomaly, string u_qlycode
            , string hotelcode);

        bool UpdateRAnomaly(TRAnomaly rAnomaly);

        bool UpdateRAnomaly(TRAnomaly rAnomaly, string u_qlycode
            , string hotelcode);

        /// <summary>
        /// The one-argument save returns a long, but the overload below returns a bool, so the two
        /// overloads are not interchangeable where the result is used.
        /// </summary>
        long SaveRAnomaly(TRAnomaly rAnomaly);

        bool SaveRAnomaly(TRAnomaly rAnomaly, string u_qlycode
            , string hotelcode);
    }
}
