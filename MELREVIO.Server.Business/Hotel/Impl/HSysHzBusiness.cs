/*
 * Business layer for THSysHz sync-table records and for the per-table initialisation and database
 * backups built on them. Most methods forward unchanged to HSysHzDao through the inherited
 * DataAccessFacade. The InitGetTable overloads that receive a table name choose a DAO initialiser
 * by comparing that name against fixed table names, and fall back to a generic per-table
 * initialiser. The entity overload also runs a one-time compensation when initialising
 * t_w_loss_overflow fails, tracked with a static counter. The public BackUp methods wrap the DAO
 * backup and rethrow any error as a plain Exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using log4net;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;

namespace MELREVIO.Server.Business.Hotel.Impl
{
    public class HSysHzBusiness : BusinessDataAccessFacade, IHSysHzBusiness
    {
        #region IHSysHzBusiness 成员
        /// <summary>
        /// Static, so it is shared by every instance and every concurrent call.
        /// InitGetTable(THSysHz, ...) resets it to 0 on entry and uses it to gate the failure
        /// compensation.
        /// </summary>
        static int count = 0;

        /// <summary>
        /// 查询同步(表)
        /// </summary>
        /// <param name="hSysHz">同步(表)</param>
        /// <returns>同步(表)列表</returns>
        public List<THSysHz> SearchHSysHz(THSysHz hSysHz)
        {
            return DataAccessFacade.HSysHzDao.SearchHSysHz(hSysHz);
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="hSysHz">条件</param>
        /// <returns>同步(表)结果集</returns>
        public IList<Hashtable> QueryHSysHz(THSysHz hSysHz)
        {
            return DataAccessFacade.HSysHzDao.QueryHSysHz(hSysHz);
        }

        /// <summary>
        /// 根据ID删除
        /// </summary>
        /// <param name="hSysHz">同步(表)</param>
        /// <returns>是否成功</returns>
        public bool DeleteHSysHz(THSysHz hSysHz)
        {
            return DataAccessFacade.HSysHzDao.DeleteHSysHz(hSysHz);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="hSysHz">同步(表)</param>
        /// <returns>是否成功</returns>
        public bool UpdateHSysHz(THSysHz hSysHz)
        {
            return DataAccessFacade.HSysHzDao.UpdateHSysHz(hSysHz);
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="hSysHz">同步(表)</param>
        /// <returns>是否成功</returns>
        public bool SaveHSysHz(THSysHz hSysHz)
        {
            return DataAccessFacade.HSysHzDao.SaveHSysHz(hSysHz);
        }

        /// <summary>
        /// 查询所有的表名
        /// </summary>
        /// <param name="hsys">同步（表)</param>
        /// <returns>所有的表名</returns>
        public IList<Hashtable> SearchAllTableName(THSysHz hsys)
        {
            return DataAccessFacade.HSysHzDao.SearchAllTableName(hsys);
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="name">表名</param>
        /// <returns>bool</returns>
        public bool InitGetTable(string name)
        {
            // The single-argument variant sends the raw table name straight to the DAO, with no
            // dispatch on special table names.
            return DataAccessFacade.HSysHzDao.InitGetTable(name);
        }


        /// <summary>
        /// 更新ini
        /// </summary>
        public bool UpdateInint(THSysHz tSysHz)
        {
            return DataAccessFacade.HSysHzDao.UpdateInint(tSysHz);
        }
        /// <summary>
        /// 表数据各次
        /// </summary>
        /// <param name="name">表名</param>
        /// <returns>ture 是表名正确</returns>
        public bool InitGetTable(THSysHz name,string intinttype,string u_qlycode,string hotelcode,int id)
        {
            // Because of this reset, the first failure in this call sees count 1: count starts at
            // 0, count++ makes it 1, and the hotel is reset. The else branch, which sets count to
            // 2, is reached only if another call changed count between the reset and the
            // increment.
            count = 0;
            bool succeeded = true;
            // The hotel code is set before dispatch so that every initialiser receiving name,
            // including InintMember, InintUpdteRoom and the generic InitGetTable, sees the
            // caller's hotel. Tablename must be non-null, since it is compared next.
            name.Hotelcode = hotelcode;
            // The names are tested in this order, exactly and case-sensitively, and only the first
            // match runs. The first six names match whatever intinttype is. t_u_member and
            // t_r_room get their special initialisers only when intinttype is "1"; otherwise they
            // fall through to the generic branch.
            if (name.Tablename.Equals("t_h_standard"))
            {
                succeeded=DataAccessFacade.HSysHzDao.InitStandard();
            }
            else if (name.Tablename.Equals("t_h_updatelog"))
            {
                succeeded = DataAccessFacade.HSysHzDao.InitUpdatelog();
            }
            else if (name.Tablename.Equals("t_u_member_type"))
            {
                succeeded = DataAccessFacade.HSysHzDao.InitMemberType();
            }
            else if (name.Tablename.Equals("t_h_user"))
            {
                succeeded = DataAccessFacade.HSysHzDao.InitUser();
            }
            else if (name.Tablename.Equals("t_h_user_hotel"))
            {
                succeeded = DataAccessFacade.HSysHzDao.InitUsers();
            }
            else if (name.Tablename.Equals("t_w_goods_store"))
            {
                // Unlike the other fixed tables, the goods store initialiser receives a new
                // THSysHz that carries only the hotel code, not name itself.
                succeeded = DataAccessFacade.HSysHzDao.InitGoodsStore(new THSysHz() { Hotelcode = hotelcode });
            }else if ("1".Equals(intinttype) && name.Tablename.Equals("t_u_member"))
            {
                succeeded = DataAccessFacade.HSysHzDao.InintMember(name);
            }else if ("1".Equals(intinttype) && name.Tablename.Equals("t_r_room"))
            {
                succeeded = DataAccessFacade.HSysHzDao.InintUpdteRoom(name);
            }
            else
            {
                name.Hotelcode = hotelcode;
                succeeded = DataAccessFacade.HSysHzDao.InitGetTable(name);
            }

            // All four conditions must hold: initialisation failed, u_qlycode is non-empty,
            // intinttype is not "ck", and the table is t_w_loss_overflow. Short-circuiting means
            // intinttype is dereferenced only after the first two conditions hold, and it must be
            // non-null at that point.
            if (!succeeded && !string.IsNullOrEmpty(u_qlycode) && !intinttype.Equals("ck") && name.Tablename.Equals("t_w_loss_overflow"))
            {
                count++;
                if (count == 1)
                {
                    DataAccessFacade.HSysHzDao.UpdateInint(new THSysHz(){Hotelcode = hotelcode,Hotelcodetype = intinttype});
                    IList<Hashtable> ilisthash = DataAccessFacade.HSysHzDao.SearchInit(new THSysHz() { Hotelcode = hotelcode });
                    // The row contents are not read. Both calls run once per returned row, so an
                    // empty result saves nothing and leaves the hotel unchanged.
                    foreach (Hashtable hash in ilisthash)
                    {
                        // Saves a SingleInint XmlUpdown entry that links the local hotel code to
                        // u_qlycode, then blanks QlyHotelCode on the THHotel with the given id.
                        BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(new THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = u_qlycode }, BusinessType.SingleInint, "1",
                            "", string.Empty, string.Empty, string.Empty);
                        DataAccessFacade.HHotelDao.UpdateHHotel(new THHotel() { QlyHotelCode = string.Empty ,Id=id});
                    }
                }
                else
                {
                    count = 2;
                }
               
            }
          
            // The compensation does not change the return value; a failed t_w_loss_overflow
            // initialisation still returns false after it runs.
            return succeeded;
        }

        /// <summary>
        /// 根据酒店获取字段
        /// </summary>
        /// <param name="tablename">列明</param>
        /// <returns>字段集合</returns>
        public IList<Hashtable> SearchCloumnByHotelCode(string tablename)
        {
            return DataAccessFacade.HSysHzDao.SearchCloumnByHotelCode(tablename);
        }

        /// <summary>
        /// String overload of the dispatch above, using the same table order and intinttype rule.
        /// It has no t_w_goods_store branch and runs no compensation. It calls InintMember with no
        /// argument, gives InintUpdteRoom a THSysHz carrying only hotelcode, and passes the bare
        /// name, without any hotel code, to the generic initialiser. name must be non-null.
        /// </summary>
        public bool InitGetTable(string intinttype,string name,string u_qlycode,string hotelcode,int id)
        {
            bool succeeded = true;
            if (name.Equals("t_h_standard"))
            {
                succeeded = DataAccessFacade.HSysHzDao.InitStandard();
            }
            else if (name.Equals("t_h_updatelog"))
            {
                succeeded = DataAccessFacade.HSysHzDao.InitUpdatelog();
            }
            else if (name.Equals("t_u_member_type"))
            {
                succeeded = DataAccessFacade.HSysHzDao.InitMemberType();
            }
            else if (name.Equals("t_h_user"))
            {
                succeeded = DataAccessFacade.HSysHzDao.InitUser();
            }
            else if (name.Equals("t_h_user_hotel"))
            {
                succeeded = DataAccessFacade.HSysHzDao.InitUsers();
            }
            else if ("1".Equals(intinttype) && name.Equals("t_u_member"))
            {
                succeeded = DataAccessFacade.HSysHzDao.InintMember();
            }
            else if ("1".Equals(intinttype) && name.Equals("t_r_room"))
            {
                succeeded = DataAccessFacade.HSysHzDao.InintUpdteRoom(new THSysHz() { Hotelcode = hotelcode });
            }
            else
            {
                succeeded = DataAccessFacade.HSysHzDao.InitGetTable(name);
            }
            return succeeded;
        }
        public bool BackUp()
        {
            bool flg = false;
            try
            {
                    // Uses a default-constructed BackUpdata, so every backup setting comes from
                    // that type's defaults and the DAO.
                    flg = DataAccessFacade.HSysHzDao.BackUp(new BackUpdata());
                return flg;
            }
            catch (Exception exception)
            {
                // Only the message is kept: the original exception type, inner exception and stack
                // trace are dropped, so callers catch a plain Exception.
                throw new Exception(exception.Message);
            }
        }
        public bool BackUp(BackUpdata baks)
        {
            bool flg = false;
            try
            {
                flg = DataAccessFacade.HSysHzDao.BackUp(baks);
                return flg;
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }
        }

        /// <summary>
        /// .net 调用
        /// </summary>
        /// <param name="servername">服务名</param>
        /// <param name="userid">用户名</param>
        /// <param name="password">密码</param>
        /// <param name="filename">备份路径</param>
        /// <param name="Database">数据库名</param>
        /// <returns>是否成功</returns>
        private bool BackUp(string servername, string userid, string password,string filename,string Database)
        {
            // Direct backup through the SQL-DMO COM library. It connects with the given server and
            // credentials and backs up the whole named database to filename. The finally block
            // disconnects whether or not the backup succeeded.
            SQLDMO.SQLServer s = new SQLDMO.SQLServer();
            try
            {
                s.Connect(servername, userid, password);
                SQLDMO.Backup b = new SQLDMO.Backup();
                b.Action = SQLDMO.SQLDMO_BACKUP_TYPE.SQLDMOBackup_Database;
                // Setting Initialize to true makes this backup overwrite any existing backup sets
                // in the target file instead of appending to them.
                b.Initialize = true;
                b.Files = filename;
                b.Database = Database; 
                b.SQLBackup(s);
                return true;
            }
            catch (Exception e)
            {
                // Rethrows with a fixed prefix in front of the original message; the original
                // exception object is not attached.
                throw new Exception("备份数据库失败"+e.Message);
            }
            finally
            {
                s.DisConnect();
            }
        }
       
        /// <summary>
        /// 保存Ini
        /// </summary>
        public bool SaveInint(Inint tSyshz)
        {
            return DataAccessFacade.HSysHzDao.SaveInint(tSyshz);
        }
        #endregion
    }
}
