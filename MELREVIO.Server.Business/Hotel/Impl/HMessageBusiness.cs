/*
 * Business layer for messages (THMessage). Search, delete and update are plain forwards to
 * HMessageDao through the inherited DataAccessFacade. Save first logs an error through log4net
 * when the message has no hotel code, then stores the message anyway.
 */
using System.Collections.Generic;
using log4net;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;
namespace MELREVIO.Server.Business.Hotel.Impl
{
    public class HMessageBusiness : BusinessDataAccessFacade, IHMessageBusiness
    {
        /// <summary>
        /// Per-instance log4net logger named after this class; only SaveHMessage writes to it.
        /// </summary>
        private ILog log = LogManager.GetLogger(typeof(HMessageBusiness));

        #region IHMessageBusiness 成员
        /// <summary>
        /// 查询消息
        /// </summary>
        /// <param name="hMessage">消息</param>
        /// <returns>消息列表</returns>
        public List<THMessage> SearchHMessage(THMessage hMessage)
        {
            return DataAccessFacade.HMessageDao.SearchHMessage(hMessage);
        }

        /// <summary>
        /// 根据ID删除
        /// </summary>
        /// <param name="hMessage">消息</param>
        /// <returns>是否成功</returns>
        public bool DeleteHMessage(THMessage hMessage)
        {
            return DataAccessFacade.HMessageDao.DeleteHMessage(hMessage);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="hMessage">消息</param>
        /// <returns>是否成功</returns>
        public bool UpdateHMessage(THMessage hMessage)
        {
            return DataAccessFacade.HMessageDao.UpdateHMessage(hMessage);
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="hMessage">消息</param>
        /// <returns>是否成功</returns>
        public bool SaveHMessage(THMessage hMessage)
        {
            // hMessage must not be null, because HotelCode is read before the DAO is called. This
            // check only logs, including MsgBody so the message can be identified. It does not
            // stop the save below, so a message with a blank or whitespace-only hotel code still
            // reaches the DAO.
            if (string.IsNullOrWhiteSpace(hMessage.HotelCode))
            {
                log.Error("HMessage Insert Error! MsgBody=" + hMessage.MsgBody);
            }
            return DataAccessFacade.HMessageDao.SaveHMessage(hMessage);
        }
        #endregion
    }
}
