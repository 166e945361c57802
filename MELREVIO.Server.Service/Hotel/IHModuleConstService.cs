/*
 * Declares a read-only WCF contract for THModuleConst, with one search returning typed records and
 * one returning Hashtable rows from the same argument.
 */
using MELREVIO.Server.Models.Hotel;
using System.Collections.Generic;
using System.ServiceModel;
using System.Collections;

namespace MELREVIO.Server.Service.Hotel
{ 
    [ServiceContract]
    public interface IHModuleConstService
    {
        [OperationContract]
        List<THModuleConst> SearchHModuleConst(THModuleConst hModuleConst);
        [OperationContract]
        IList<Hashtable> QueryHModuleConst(THModuleConst hModuleConst);
    }
}
