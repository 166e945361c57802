/*
 * Reads guest-control settings (THGuestcontrol) through a mapped select. It also offers update,
 * insert and delete methods that pass the record to BaseDao and turn its numeric result into a
 * bool.
 */
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Hotel;
using System.Collections.Generic;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class THGuestcontrolDao:BaseDao ,IHGuestcontrolDao
    {
        public List<THGuestcontrol> SearchGuestcontrol(THGuestcontrol thguest)
        {
            // The cast needs BaseDao to hand back a List<THGuestcontrol> at run time, and any
            // other IList type would throw InvalidCastException.
            return (List<THGuestcontrol>)ExecuteQueryForList<THGuestcontrol>("THGuestControlMap.SelectTHGuestcontrol", thguest);
        }

        //修改
        public bool UpdateGuestcontrol(THGuestcontrol thguestcontrol)
        {
            int result = ExecuteUpdate("", thguestcontrol);
            return Utils.inttobool(result);
        }
        //添加
        public bool InsertGuestcontrol(THGuestcontrol thguestcontrol)
        {
            long result =(long) ExecuteInsert("", thguestcontrol);
            return Utils.longtobool(result);
        }
        //删除
        public bool DeleteGuestcontrol(THGuestcontrol thguestcontrol)
        {
            int result = ExecuteDelete("", thguestcontrol);
            return Utils.inttobool(result);
        }
       
        
    }
}
