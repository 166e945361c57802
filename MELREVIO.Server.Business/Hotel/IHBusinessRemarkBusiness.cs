/*
 * Declares the THBusinessRemark contract: a typed List search, a Query returning Hashtable rows,
 * and three bool-returning writes, each taking a single THBusinessRemark.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.Hotel
{
   public interface IHBusinessRemarkBusiness
    {
       List<THBusinessRemark> SearchHBusinessRemark(THBusinessRemark hBusinessRemark);
       IList<Hashtable> QueryHBusinessRemark(THBusinessRemark hBusinessRemark);
       bool DeleteHBusinessRemark(THBusinessRemark hBusinessRemark);
       bool UpdateHBusinessRemark(THBusinessRemark hBusinessRemark);
       bool SaveHBusinessRemark(THBusinessRemark hBusinessRemark);
    }
}
