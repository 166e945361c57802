/*
 * Declares data access for THBlob records. Search, query, delete and update follow the usual
 * shapes, while SaveHBlob returns a long instead of a bool.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHBlobDao
    {
        List<THBlob> SearchHBlob(THBlob hBlob);
        IList<Hashtable> QueryHBlob(THBlob hBlob);
        bool DeleteHBlob(THBlob hBlob);
        bool  UpdateHBlob(THBlob hBlob);

        long SaveHBlob(THBlob hBlob); 
    }
}
