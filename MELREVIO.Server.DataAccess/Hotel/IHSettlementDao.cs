using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Dao.Hotel
{
    /// <summary>
    /// IHSettlement
    /// </summary>
    public interface IHSettlementDao
    {
        /// <summary>
        /// loadHSettlement IHsettlement By bill
        /// </summary> 
        List<THSettlement> SearchHSettlement(THSettlement hSettlement);

        /// <summary>
        /// select and count the type according to TypeCode
        /// </summary> 
        IList<Hashtable> QueryHSettlement(THSettlement hSettlement);
        /// <summary>
        /// Delete order
        /// </summary> 
        bool DeleteHSettlement(THSettlement hSettlement);

        /// <summary>
        /// save HSettlement
        /// </summary> 
        bool SaveHSettlement(THSettlement hSettlement);

        /// <summary>
        /// update HSettlement
        /// </summary> 
        bool UpdateHSettlement(THSettlement hSettlement);

    }
}
