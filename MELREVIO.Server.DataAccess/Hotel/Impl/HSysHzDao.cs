/*
 * Runs plain reads and writes on THSysHz records, and also a set of table-level statements:
 * listing tables and per-table columns, reading row counts, emptying or resetting several tables,
 * updating room and goods-store data, and running a backup. Every method is a single call to a
 * named THSysHzMap statement in BaseDao. Several methods pass null because the statement needs no
 * filter. Numeric results become bools through Utils, except in SaveInint.
 */
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
using System.Collections.Generic;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HSysHzDao : BaseDao, IHSysHzDao
    {
        //查询
        public List<THSysHz> SearchHSysHz(THSysHz hSysHz)
        {
            return (List<THSysHz>)ExecuteQueryForList<THSysHz>("THSysHzMap.SelectTHSysHz", hSysHz);
        }
        public IList<System.Collections.Hashtable> QueryHSysHz(THSysHz hSysHz)
        {
            return ExecuteQueryForList<Hashtable>("THSysHzMap.QueryTHSysHz",hSysHz);
        }
        //删除
        public bool DeleteHSysHz(THSysHz hSysHz)
        {
            int result = ExecuteDelete("THSysHzMap.DeleteTHSysHz",hSysHz);
            return Utils.inttobool(result);
        }
        //修改
        public bool UpdateHSysHz(THSysHz hSysHz)
        {
            int result = ExecuteUpdate("THSysHzMap.UpdateTHSysHz", hSysHz);
            return Utils.inttobool(result);
        }

        /// <summary>
        /// Uses the UpdateTHInit statement instead of UpdateTHSysHz, so the same THSysHz object can
        /// drive two different updates.
        /// </summary>
        public bool UpdateInint(THSysHz tSysHz)
        {
            int result = ExecuteUpdate("THSysHzMap.UpdateTHInit", tSysHz);
            return Utils.inttobool(result);
        }

        //添加
        public bool SaveHSysHz(THSysHz hSysHz)
        {
            long result = (long)ExecuteInsert("THSysHzMap.InsertTHSysHz", hSysHz);
            return Utils.longtobool(result);
        }

        //查找数据库的所有表
        public IList<System.Collections.Hashtable> SearchAllTableName(THSysHz hsys)
        {
            return ExecuteQueryForList<System.Collections.Hashtable>("THSysHzMap.SearChAllUserTable", null);
        }

        //按酒店编号查询数据库所有表当前列
        public IList<System.Collections.Hashtable> SearchCloumnByHotelCode(string tablename)
        {
            // The table name string is passed directly as the parameter object, not wrapped in a
            // THSysHz.
            return ExecuteQueryForList<System.Collections.Hashtable>("THSysHzMap.SerChByhotelcodeCloumn", tablename);
        }

        //按单个表清零
        public bool InitGetTable(string hSysHz)
        {
            // This is an overload chosen by parameter type. A string runs InitTable and a THSysHz
            // runs InitTables, so the compile-time type of the argument decides which statement
            // executes.
            int result = ExecuteDelete("THSysHzMap.InitTable", hSysHz);
            return Utils.inttobool(result);
        }

        //按多表行数清零
        public bool InitGetTable(THSysHz hSysHz)
        {
            int result = ExecuteDelete("THSysHzMap.InitTables", hSysHz);
            return Utils.inttobool(result);
        }

        //查询行数
        public IList<System.Collections.Hashtable> SearchInit(THSysHz hsys)
        {
            return ExecuteQueryForList<System.Collections.Hashtable>("THSysHzMap.SelectInint", hsys);
        }

        //清空交班表
        public bool InitShift()
        {
            // No filter is passed, so the mapped statement alone decides which rows are removed.
            int result = ExecuteDelete("THSysHzMap.Initshift",null);
            return Utils.inttobool(result);
        }
        //清空标准表
        public bool InitStandard()
        {
            int result = ExecuteDelete("THSysHzMap.InitStandard", null);
            return Utils.inttobool(result);
        }

        //升级日志表
        public bool InitUpdatelog()
        {
            int result = ExecuteDelete("THSysHzMap.InitUpdatelog", null);
            return Utils.inttobool(result);
        }
        //删除会员等级表
        public bool InitMemberType()
        {
            int result = ExecuteDelete("THSysHzMap.InitMemberType", null);
            return Utils.inttobool(result);
        }

        //删除用户表
        public bool InitUser()
        {
            int result = ExecuteDelete("THSysHzMap.InitUser", null);
            return Utils.inttobool(result);
        }

        //特殊表格清行数
        public bool InitUsers()
        {
            int result = ExecuteDelete("THSysHzMap.InitUsers", null);
            return Utils.inttobool(result);
        }

        //调整会员明细表
        public bool InintMember(THSysHz hSysHz)
        {
            // Both InintMember overloads run the same InintMember statement. This one passes a
            // THSysHz and the parameterless one passes null, so any difference in effect comes
            // from how the statement handles a missing parameter.
            int result = ExecuteUpdate("THSysHzMap.InintMember", hSysHz);
            return Utils.inttobool(result);
        }

        //清空会员明细表
        public bool InintMember()
        {
            int result = ExecuteUpdate("THSysHzMap.InintMember", null);
            return Utils.inttobool(result);
        }


        //初始化房态
        public bool InintUpdteRoom(THSysHz thsys)
        {
            int result = ExecuteUpdate("THSysHzMap.InitRoom", thsys);
            // ExecuteUpdate returns an int here, and it is widened to long implicitly when passed
            // to longtobool.
            return Utils.longtobool(result);
        }

        //初始化物品仓库
        public bool InitGoodsStore(THSysHz thsys)
        {
            int result = ExecuteUpdate("THSysHzMap.UpdateGoodsStore", thsys);
            return Utils.longtobool(result);
        }

        //备份
        public bool BackUp(BackUpdata paparams)
        {
            // The BackUpdata parameters go through ExecuteUpdate, so the backup runs as a
            // non-query statement that reports an int result.
            int result = ExecuteUpdate("THSysHzMap.backupdb", paparams);
            return Utils.longtobool(result);
        }

        //开始重置时存入信息
        public bool SaveInint(Inint tSyshz)
        {
            // The insert's return value is discarded, so the method returns true whenever
            // ExecuteInsert completes without throwing.
            ExecuteInsert("THSysHzMap.InsertInit", tSyshz);
            return true;
        }
    }
}
