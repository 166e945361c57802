/*
 * Wraps the THMessage statements in BaseDao calls, with each method passing the message object to
 * one statement id. Search returns typed messages; delete, update and save return only a bool from
 * Utils. No state is shared.
 */
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Hotel;
using System.Collections.Generic;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HMessageDao : BaseDao, IHMessageDao
    {
        public List<THMessage> SearchHMessage(THMessage hMessage)
        {
            return (List<THMessage>)ExecuteQueryForList<THMessage>("THMessageMap.SelectTHMessage", hMessage);
        }

        public bool DeleteHMessage(THMessage hMessage)
        {
            int deleteCount = ExecuteDelete("THMessageMap.DeleteTHMessage", hMessage);
            return Utils.inttobool(deleteCount);
        }

        public bool UpdateHMessage(THMessage hMessage)
        {
            int updateCount = ExecuteUpdate("THMessageMap.UpdateTHMessage", hMessage);
            return Utils.inttobool(updateCount);
        }

        public bool SaveHMessage(THMessage hMessage)
        {
            // The new key is used only to produce the bool and is then dropped.
            long insertKey = (long)ExecuteInsert("THMessageMap.InsertTHMessage", hMessage);
            return Utils.longtobool(insertKey);
        }
    }
}
