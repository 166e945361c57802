/*
 * Defines access to THGuestcontrol records, which the existing comments describe as a blacklist.
 * Here, creation is named InsertGuestcontrol instead of Save. The search returns a list, while
 * update, insert and delete each return a bool, and every call takes a THGuestcontrol.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHGuestcontrolDao

    {
        /***************************************
         * 搜索黑名单
         * return:查询结果List
         *********************************************/
        List<THGuestcontrol> SearchGuestcontrol(THGuestcontrol thguest);
        /***************************************
         * 修改黑名单
         * return:bool
         *********************************************/
        bool UpdateGuestcontrol(THGuestcontrol thguestcontrol);
        /***************************************
         * 新建黑名单
         * return:bool
         *********************************************/
        bool InsertGuestcontrol(THGuestcontrol thguestcontrol);
        /***************************************
         * 删除黑名单
         * return:bool
         *********************************************/
        bool DeleteGuestcontrol(THGuestcontrol thguestcontrol);
    }
}
