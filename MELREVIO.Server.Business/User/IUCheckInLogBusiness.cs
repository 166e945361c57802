/*
 * Declares the business contract for TUCheckInLog records plus a lookup taking a single string.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface IUCheckInLogBusiness
    {
        /// <summary>
        /// The typed search always takes a PageUtil; no unpaged typed overload is declared.
        /// </summary>
        List<TUCheckInLog> SearchUCheckInLog(TUCheckInLog uCheckInLog, PageUtil pageUtil);
        IList<Hashtable> QueryUCheckInLog(TUCheckInLog uCheckInLog);
        bool DeleteUCheckInLog(TUCheckInLog uCheckInLog);
        bool UpdateUCheckInLog(TUCheckInLog uCheckInLog);
        bool SaveUCheckInLog(TUCheckInLog uCheckInLog);
        /// <summary>
        /// Takes a plain string rather than a TUCheckInLog and returns a bool.
        /// </summary>
        bool IsExistCertype(string type);
    }
}
