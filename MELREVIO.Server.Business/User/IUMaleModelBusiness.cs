/*
 * Declares the business contract for TUMaleModel records: SearchUMaleModel returns typed models,
 * QueryUMaleModel returns Hashtable rows, and delete, update and save return a bool.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface IUMaleModelBusiness
    {

        List<TUMaleModel> SearchUMaleModel(TUMaleModel uMaleModel);
        IList<Hashtable> QueryUMaleModel(TUMaleModel uMaleModel);
        bool DeleteUMaleModel(TUMaleModel uMaleModel);
        bool UpdateUMaleModel(TUMaleModel uMaleModel);
        bool SaveUMaleModel(TUMaleModel uMaleModel);
    }
}
