/*
 * Declares data access for THBusinessRemark records. It has a typed-list search and a query that
 * returns Hashtable rows, plus delete, update and save calls that each return a bool.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHBusinessRemarkDao
    {
        List<THBusinessRemark> SearchHBusinessRemark(THBusinessRemark hBusinessRemark);
        IList<Hashtable> QueryHBusinessRemark(THBusinessRemark hBusinessRemark);
        bool DeleteHBusinessRemark(THBusinessRemark hBusinessRemark);
        bool  UpdateHBusinessRemark(THBusinessRemark hBusinessRemark);
		bool SaveHBusinessRemark(THBusinessRemark hBusinessRemark);
    }
}
