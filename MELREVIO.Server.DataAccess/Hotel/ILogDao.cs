/*
 * Defines one write-only call that records a THLog entry. It returns void, so callers receive no
 * status.
 */
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface ILogDao
    {
        /// <summary>
        /// 插入存储过程调用日志
        /// </summary>
        /// <param name="thLog">存储过程调用日志实体</param>
        void InsertCreateLog(THLog thLog);
    }
}
