/*
 * Declares the THBlob contract, in which save returns a long while delete and update return bool.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;
namespace MELREVIO.Server.Business.Hotel
{
    public interface IHBlobBusiness
    {
        List<THBlob> SearchHBlob(THBlob hBlob);

        IList<Hashtable> QueryHBlob(THBlob hBlob);

        bool DeleteHBlob(THBlob hBlob);
        bool UpdateHBlob(THBlob hBlob);
        long SaveHBlob(THBlob hBlob);
    }
}
