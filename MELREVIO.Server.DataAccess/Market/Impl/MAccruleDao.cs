/*
 * Accrual rules are read and written through the TMAccruleMap statements. SearchMAccrule builds
 * its own Hashtable parameter from four fields of the model plus an extra noid string. The other
 * methods pass the TMAccrule model directly. Write methods report success as a bool via Utils.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Market;
using MELREVIO.Server.Models;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.DataAccess.Market;
namespace MELREVIO.Server.DataAccess.Market.Impl
{
    public class MAccruleDao: BaseDao, IMAccruleDao
    {

        /// <summary>
        /// 多个条件查询 
        ///</summary>
        ///<param name="mAccrule">模型类</param>
        ///<returns>返回实体集合list</returns>
        public List<TMAccrule> SearchMAccrule(TMAccrule mAccrule,string noid)
        {
            // Only Accruletype, HotelCode, Id and ActivitiesId are copied, so other fields on
            // mAccrule do not reach the statement. A null mAccrule throws NullReferenceException
            // on the first property read.
            Hashtable parm = new Hashtable();
            parm.Add("Accruletype",mAccrule.Accruletype);
            parm.Add("HotelCode",mAccrule.HotelCode);
            parm.Add("Id",mAccrule.Id);
            parm.Add("ActivitiesId", mAccrule.ActivitiesId);

            // noid is added under its own key next to the model fields. The keys are fixed, so Add
            // never meets a duplicate here.
            parm.Add("noid",noid);



            // The cast to List<TMAccrule> throws InvalidCastException if the helper returns
            // another IList type.
            return (List<TMAccrule>)this.ExecuteQueryForList<TMAccrule>("TMAccruleMap.SelectTMAccrule", parm);
        }

        /// <summary>
        /// 根据键值对条件查询 
        ///</summary>
        /// <param name="mAccrule"></param>
        /// <returns>返值实体的集合</returns>
        public IList<Hashtable> QueryMAccrule(TMAccrule mAccrule)
        {
            // Unlike the search, this passes the whole model, with rows returned as Hashtables.
            return this.ExecuteQueryForList<Hashtable>("TMAccruleMap.QueryTMAccrule", mAccrule);
        }


        ///<summary>
        /// 根据ID删除对象
        /// </summary>
        /// <param name="mAccrule">模型类</param>
        /// <returns>返回bool</returns>
        public bool DeleteMAccrule(TMAccrule mAccrule)
        {
            // The bool comes only from the affected-row count, via Utils.inttobool.
            int rows = this.ExecuteDelete("TMAccruleMap.DeleteTMAccrule", mAccrule);
            return Utils.inttobool(rows);
        }
        ///<summary>
        /// 根据ID更新对象
        /// </summary>
        /// <param name="mAccrule">模型类</param>
        /// <returns>返回bool</returns>
        public bool UpdateMAccrule(TMAccrule mAccrule)
        {
            int rows = this.ExecuteUpdate("TMAccruleMap.UpdateTMAccrule", mAccrule);
            return Utils.inttobool(rows);
        }
        ///<summary>
        /// 插入新对象
        /// </summary>
        /// <param name="mAccrule">模型类</param>
        /// <returns>返回bool</returns>
        public bool SaveMAccrule(TMAccrule mAccrule)
        {
            // The unboxing cast requires a boxed Int64 from the insert helper. A null result
            // throws before longtobool runs.
            Int64 PK = ((Int64)this.ExecuteInsert("TMAccruleMap.InsertTMAccrule", mAccrule));
            return Utils.longtobool(PK); 
        }
      
    }
}
