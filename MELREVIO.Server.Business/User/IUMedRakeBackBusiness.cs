/*
 * Declares the business contract for TUMedRakeBack records, with typed searches in unpaged and
 * paged forms, Hashtable queries in both forms, and bool-returning delete, update and save.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface IUMedRakeBackBusiness
    {
        List<TUMedRakeBack> SearchUMedRakeBack(TUMedRakeBack uMedRakeBack);
        List<TUMedRakeBack> SearchUMedRakeBackPage(TUMedRakeBack uMedRakeBack, PageUtil pageUtil);
        /// <summary>
        /// Takes a Hashtable of criteria rather than a TUMedRakeBack.
        /// </summary>
        IList<Hashtable> QueryUMedRakeBack(Hashtable hasTable);
        IList<Hashtable> QueryUMedRakeBackPage(Hashtable hasTable, PageUtil pageUtil);
        bool DeleteUMedRakeBack(TUMedRakeBack uMedRakeBack);
        bool UpdateUMedRakeBack(TUMedRakeBack uMedRakeBack);
        bool SaveUMedRakeBack(TUMedRakeBack uMedRakeBack);
    }
}
