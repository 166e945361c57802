/*
 * Declares the business contract for TSRegisterInfo records, pairing a typed search with a
 * Hashtable-row query and offering delete, update and save calls that each return a bool.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Sms;

namespace MELREVIO.Server.Business.Sms
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface ISRegisterInfoBusiness
    {
        List<TSRegisterInfo> SearchSRegisterInfo(TSRegisterInfo sRegisterInfo);
        IList<Hashtable> QuerySRegisterInfo(TSRegisterInfo sRegisterInfo);
        bool DeleteSRegisterInfo(TSRegisterInfo sRegisterInfo);
        bool UpdateSRegisterInfo(TSRegisterInfo sRegisterInfo);
        bool SaveSRegisterInfo(TSRegisterInfo sRegisterInfo);
    }

}
