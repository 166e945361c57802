/*
 * Declares the WCF contract for TUMedRakeBack records: typed searches and Hashtable-driven
 * queries, each in paged and unpaged form, and writes whose results mix String and Boolean.
 */
using System;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using System.ServiceModel;
using System.Collections;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Service.User
{
    [ServiceContract]
    public interface IUMedRakeBackService
    {
        [OperationContract]
        List<TUMedRakeBack> SearchUMedRakeBack(TUMedRakeBack uMedRakeBack);
        [OperationContract]
        Page<TUMedRakeBack> SearchUMedRakeBackPage(TUMedRakeBack uMedRakeBack, PageUtil pageUtil);
        /// <summary>
        /// The query operations take a plain Hashtable as criteria instead of a TUMedRakeBack, and
        /// return Hashtable rows.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryUMedRakeBack(Hashtable hasTable);
        [OperationContract]
        Page<Hashtable> QueryUMedRakeBackPage(Hashtable hasTable, PageUtil pageUtil);
        /// <summary>
        /// Delete and UpdateorAdd return String, while update and save return Boolean.
        /// </summary>
        [OperationContract]
        String DeleteUMedRakeBack(TUMedRakeBack uMedRakeBack);
        [OperationContract]
        Boolean UpdateUMedRakeBack(TUMedRakeBack uMedRakeBack);
        [OperationContract]
        Boolean SaveUMedRakeBack(TUMedRakeBack uMedRakeBack);
        [OperationContract]
        String UpdateorAddUMedRakeBack(TUMedRakeBack uMedRakeBack);
    }
}
