using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Sms;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.Sms
{
    /// <summary>
    /// Data access for TSRegisterInfo records. Search returns typed entities and Query returns
    /// Hashtable rows with unchecked keys. Delete, update and save return bool.
    /// </summary>
    public interface ISRegisterInfoDao
    {
      
        /// <summary>
        /// 短信配置List查询
        /// </summary>
        /// <param name="sSRegisterInfo"></param>
        /// <returns></returns>
        List<TSRegisterInfo> SearchSRegisterInfo(TSRegisterInfo sRegisterInfo);

        /// <summary>
        /// 短信配置Hashtable查询
        /// </summary>
        /// <param name="sFieldvalue"></param>
        /// <returns></returns>
        IList<Hashtable> QuerySRegisterInfo(TSRegisterInfo sRegisterInfo);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteSRegisterInfo(TSRegisterInfo sRegisterInfo);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateSRegisterInfo(TSRegisterInfo sRegisterInfo);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveSRegisterInfo(TSRegisterInfo sRegisterInfo);
    }
}
