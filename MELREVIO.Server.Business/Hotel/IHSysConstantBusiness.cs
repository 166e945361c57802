/*
 * Contract for THSysConstant records: a typed search, a Hashtable-row query, and delete, update
 * and save methods that each return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.Business.Hotel
{
    public interface IHSysConstantBusiness
    {
        List<THSysConstant> SearchHSysConstant(THSysConstant hSysConstant);
        IList<Hashtable> QueryHSysConstant(THSysConstant hSysConstant);
        bool DeleteHSysConstant(THSysConstant hSysConstant);
        bool UpdateHSysConstant(THSysConstant hSysConstant);
        bool SaveHSysConstant(THSysConstant hSysConstant);
    }
}
