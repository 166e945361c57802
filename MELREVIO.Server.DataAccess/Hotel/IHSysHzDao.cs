/*
 * Defines THSysHz record access together with setup operations: CRUD and Hashtable queries for
 * THSysHz, table-name and column lookups, and a BackUp call taking BackUpdata. A family of Init
 * and Inint calls each return a bool. InitGetTable and InintMember are overloaded, and SaveInint
 * takes an Inint object instead of a THSysHz.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHSysHzDao

    {
        List<THSysHz> SearchHSysHz(THSysHz hSysHz);
        IList<Hashtable> QueryHSysHz(THSysHz hSysHz);
        bool DeleteHSysHz(THSysHz hSysHz);
        bool UpdateHSysHz(THSysHz hSysHz);
        bool SaveHSysHz(THSysHz hSysHz);
        IList<Hashtable> SearchAllTableName(THSysHz hsys);

        /// <summary>
        /// 初始化表脚本
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        bool InitGetTable(string name);

        /// <summary>
        /// This overload of InitGetTable takes the model instead of a bare name string; both forms
        /// return a bool.
        /// </summary>
        bool InitGetTable(THSysHz name);
        /// <summary>
        /// 修改初始化状态
        /// </summary>
        /// <param name="tSysHz"></param>
        /// <returns></returns>
        bool UpdateInint(THSysHz tSysHz);

        IList<Hashtable> SearchInit(THSysHz hsys);
        /// <summary>
        /// 初始化标准表脚本
        /// </summary>
        /// <returns></returns>
        bool InitStandard();
        bool InitUpdatelog();
        bool InitMemberType();
        bool InitShift();
        /// <summary>
        /// 初始化用户表
        /// </summary>
        /// <returns></returns>
        bool InitUser();
        /// <summary>
        /// 插入账号user表初始化脚本
        /// </summary>
        /// <returns></returns>
        bool InitUsers();
        /// <summary>
        /// 初始化房间脚本
        /// </summary>
        /// <returns></returns>
        bool InintUpdteRoom(THSysHz thsys);

        bool InitGoodsStore(THSysHz thsys);

        /// <summary>
        /// Unlike most members here, this lookup takes a plain table name string and returns
        /// Hashtable rows.
        /// </summary>
        IList<Hashtable> SearchCloumnByHotelCode(string tablename);

        bool BackUp(BackUpdata paparams);

        //初始化会员类型
        bool InintMember(THSysHz hSysHz);

        /// <summary>
        /// This is the parameterless overload of InintMember, next to the form that takes a
        /// THSysHz.
        /// </summary>
        bool InintMember();

        bool SaveInint(Inint tSyshz);

        
    }
}
