/*
 * Log records are written through the THLogMap.InsertTHLog statement, and the insert's return
 * value is dropped.
 */
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.DataAccess.Hotel;
namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class LogDao : BaseDao, ILogDao
    {
         ///<summary>
        /// 增加日志记录
        /// </summary>
        /// <param name="thLog">日志模型类</param>
        /// <returns>返回空</returns>
        public void InsertCreateLog(THLog thLog)
        {
            // Whatever ExecuteInsert returns is ignored, so callers get no key and no success
            // flag.
            this.ExecuteInsert("THLogMap.InsertTHLog", thLog);
        }
    }
}
