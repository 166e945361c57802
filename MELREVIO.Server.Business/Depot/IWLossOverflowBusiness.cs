/*
 * Declares two contracts, one for TWLossOverflow records and one for TWLossOverflowDetail records.
 * In the first, both reads return only Hashtable rows. In the second, the search returns a typed
 * List. Writes in both report success as a bool.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot
{
   public interface IWLossOverflowBusiness
    {
       IList<Hashtable> SearchWLossOverflow(TWLossOverflow wLossOverflow);

       IList<Hashtable> QueryWLossOverflow(TWLossOverflow wLossOverflow);

       bool DeleteWLossOverflow(TWLossOverflow wLossOverflow);
       bool UpdateWLossOverflow(TWLossOverflow wLossOverflow);
       bool SaveWLossOverflow(TWLossOverflow wLossOverflow);
    }


   /// <summary>
   /// Mirrors the write members above, but for detail records, and its search returns typed
   /// entities.
   /// </summary>
   public interface IWLossOverflowDetailBusiness
   {
       List<TWLossOverflowDetail> SearchWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail);
       bool DeleteWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail);
       bool UpdateWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail);
       bool SaveWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail);
   }
}
