/*
 * Defines access to THObjBlob records. The same filter model can return either a typed list or
 * Hashtable rows, and delete, update and save each return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHObjBlobDao

    {
        List<THObjBlob> SearchHObjBlob(THObjBlob hObjBlob);
        IList<Hashtable> QueryHObjBlob(THObjBlob hObjBlob);
        bool DeleteHObjBlob(THObjBlob hObjBlob);
        bool UpdateHObjBlob(THObjBlob hObjBlob);
        bool SaveHObjBlob(THObjBlob hObjBlob);
    }
}
