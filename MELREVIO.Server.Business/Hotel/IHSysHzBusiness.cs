/*
 * Contract for THSysHz records that also carries table-level operations: listing table names,
 * reading columns by table name, InitGetTable and BackUp overloads, and saving or updating Inint
 * data.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.Business.Hotel
{
    public interface IHSysHzBusiness
    {
        List<THSysHz> SearchHSysHz(THSysHz hSysHz);
        IList<Hashtable> QueryHSysHz(THSysHz hSysHz);
        bool DeleteHSysHz(THSysHz hSysHz);
        bool UpdateHSysHz(THSysHz hSysHz);
        bool SaveHSysHz(THSysHz hSysHz);
        IList<Hashtable> SearchAllTableName(THSysHz hsys);
        bool InitGetTable(string name);
        /// <summary>
        /// The three InitGetTable overloads differ in whether the table is given as a string name
        /// or as a THSysHz, and in the extra string and int id arguments.
        /// </summary>
        bool InitGetTable(string intinttype, string name, string u_qlycode, string hotelcode, int id);
        bool BackUp();
        bool BackUp(BackUpdata baks);
        IList<Hashtable> SearchCloumnByHotelCode(string tablename);
        bool InitGetTable(THSysHz name, string intinttype, string u_qlycode, string hotelcode, int id);
        bool UpdateInint(THSysHz tSysHz);
        bool SaveInint(Inint tSyshz);
    }
}
