/*
 * Maps THEventTarget records onto BaseDao statements: a typed search plus delete, update and save,
 * each returning a bool that Utils produces from the count or insert key. No fields are kept.
 */
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.NewModel.Hotel;
using System.Collections.Generic;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HEventTargetDao : BaseDao, IHEventTargetDao
    {
        public List<THEventTarget> SearchTHEventTarget(THEventTarget THEventTarget)
        {
            // Needs the base call to return a List<THEventTarget>; another IList type makes this
            // cast throw InvalidCastException.
            return (List<THEventTarget>)ExecuteQueryForList<THEventTarget>("THEventTargetMap.SelectTHEventTarget", THEventTarget);
        }

        public bool DeleteTHEventTarget(THEventTarget THEventTarget)
        {
            int deleteCount = ExecuteDelete("THEventTargetMap.DeleteTHEventTarget", THEventTarget);
            return Utils.inttobool(deleteCount);
        }

        public bool UpdateTHEventTarget(THEventTarget THEventTarget)
        {
            int updateCount = ExecuteUpdate("THEventTargetMap.UpdateTHEventTarget", THEventTarget);
            return Utils.inttobool(updateCount);
        }

        public bool SaveTHEventTarget(THEventTarget THEventTarget)
        {
            long insertKey = (long)ExecuteInsert("THEventTargetMap.InsertTHEventTarget", THEventTarget);
            return Utils.longtobool(insertKey);
        }
    }
}
