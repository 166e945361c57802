/*
 * Reads and writes member-type rows through statements in the TUMemberTypeMap namespace via
 * BaseDao. Most methods pass their bean or Hashtable straight through. SearchUMemberType first
 * copies selected bean fields and an extra noid value into a Hashtable, so its statement sees only
 * those keys. Delete, update, save and the link update reduce the base result to a bool. The _qly
 * selects return raw Hashtable rows, including SelectTRHourRoomPrice_qly and
 * SelectTRSpecialRoomPrice_qly, which also live in this map.
 */
using System;
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Core.DataAccess.Impl;
using System.Collections;
using MELREVIO.Server.Core.Common.Utils;


namespace MELREVIO.Server.DataAccess.User.Impl
{
    /// <summary>
    /// 功能简述：会员类型数据数据层实现类
    /// </summary>
    public class UMemberTypeDao : BaseDao, IUMemberTypeDao
    {
        /// <summary>
        /// 检索UMemberType
        /// </summary>
        /// <param name="uMemberType">待检索UMemberType Bean</param>
        /// <returns>返回UMemberType Bean列表</returns>
        public List<TUMemberType> SearchUMemberType(TUMemberType uMemberType,string noid)
        {
            // The bean is flattened into nine keys so that noid, which does not come from the
            // bean, travels with the filter. A null uMemberType throws NullReferenceException on
            // the first field read. Null reference fields are stored as null values, and each key
            // is added once, since a repeated Add would throw ArgumentException.
            Hashtable hashtable = new Hashtable();
            hashtable.Add("HotelCode", uMemberType.HotelCode);
            hashtable.Add("Id", uMemberType.Id);
            hashtable.Add("TypeCode", uMemberType.TypeCode);
            hashtable.Add("Level", uMemberType.Level);
            hashtable.Add("TypeName", uMemberType.TypeName);
            hashtable.Add("AccruleCode", uMemberType.AccruleCode);
            hashtable.Add("SystemDefault", uMemberType.SystemDefault);
            hashtable.Add("noid", noid);
            hashtable.Add("CheckinStandard", uMemberType.CheckinStandard);
            // The statement can read only these nine keys, so renaming or dropping one changes
            // what the query receives.
            return (List<TUMemberType>)this.ExecuteQueryForList<TUMemberType>("TUMemberTypeMap.SelectTUMemberType", hashtable);
        }

        public IList<Hashtable> QueryUMemberType(TUMemberType uMemberType)
        {
            return this.ExecuteQueryForList<Hashtable>("TUMemberTypeMap.QueryTUMemberType", uMemberType);
        }
        public bool DeleteUMemberType(TUMemberType uMemberType)
        {
            int result = this.ExecuteDelete("TUMemberTypeMap.DeleteTUMemberType", uMemberType);
            return Utils.inttobool(result);
        }

        public bool UpdateUMemberType(TUMemberType uMemberType)
        {
            int result = this.ExecuteUpdate("TUMemberTypeMap.UpdateTUMemberType", uMemberType);
            return Utils.inttobool(result);
        }

        public bool SaveUMemberType(TUMemberType uMemberType)
        {
            long result = (long)this.ExecuteInsert("TUMemberTypeMap.InsertTUMemberType", uMemberType);
            return Utils.longtobool(result);

        }

        public List<Hashtable> SelectTUMemberType_qly(Hashtable hashtable)
        {
            // The cast needs the base call to return a List<Hashtable>; any other IList type would
            // throw InvalidCastException.
            return (List<Hashtable>)this.ExecuteQueryForList<Hashtable>("TUMemberTypeMap.SelectTUMemberType_qly", hashtable);
        }

        public List<Hashtable> SelectTRHourRoomPrice_qly(Hashtable hashtable)
        {
            return (List<Hashtable>)this.ExecuteQueryForList<Hashtable>("TUMemberTypeMap.SelectTRHourRoomPrice_qly", hashtable);
        }

        public List<Hashtable> SelectTRSpecialRoomPrice_qly(Hashtable hashtable)
        {
            return (List<Hashtable>)this.ExecuteQueryForList<Hashtable>("TUMemberTypeMap.SelectTRSpecialRoomPrice_qly", hashtable);
        }
        #region 根据会员类型,修改会员组关系

        public bool UpdateMemberTypeByLink(TUMemberType membertype)
        {
            // This runs UpdateTUMemberTypeLink rather than UpdateTUMemberType, so it is a separate
            // update from UpdateUMemberType even though both take the same bean.
            int result = this.ExecuteUpdate("TUMemberTypeMap.UpdateTUMemberTypeLink", membertype);
            return Utils.inttobool(result);
        }
        #endregion
    }
}
