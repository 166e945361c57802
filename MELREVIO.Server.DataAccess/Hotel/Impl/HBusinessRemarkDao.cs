/*
 * Maps THBusinessRemark reads and writes onto named THBusinessRemarkMap statements run through
 * BaseDao, with the THBusinessRemark argument used as the statement parameter. Search yields typed
 * objects while Query yields Hashtable items, and each write turns the helper's numeric result
 * into a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.DataAccess.Hotel;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Core.Common.Utils;
using System.Collections;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HBusinessRemarkDao : BaseDao, IHBusinessRemarkDao
    {
        #region 查找
        public List<THBusinessRemark> SearchHBusinessRemark(THBusinessRemark hBusinessRemark)
        {
            return (List<THBusinessRemark>)ExecuteQueryForList<THBusinessRemark>("THBusinessRemarkMap.SelectTHBusinessRemark", hBusinessRemark);
        }

        public IList<Hashtable> QueryHBusinessRemark(THBusinessRemark hBusinessRemark)
        {
            // Result items come back as Hashtables, so callers read fields by key instead of
            // through THBusinessRemark properties.
            return ExecuteQueryForList<Hashtable>("THBusinessRemarkMap.QueryTHBusinessRemark", hBusinessRemark);
        }
        #endregion

        #region 删除
        public bool DeleteHBusinessRemark(THBusinessRemark hBusinessRemark)
        {
            int count = ExecuteDelete("THBusinessRemarkMap.DeleteTHBusinessRemark", hBusinessRemark);
            return Utils.inttobool(count);
        }
        #endregion

        #region 修改
        public bool UpdateHBusinessRemark(THBusinessRemark hBusinessRemark)
        {
            int count = ExecuteUpdate("THBusinessRemarkMap.UpdateTHBusinessRemark", hBusinessRemark);
            return Utils.inttobool(count);
        }
        #endregion

        #region 保存
        public bool SaveHBusinessRemark(THBusinessRemark hBusinessRemark)
        {
            // The insert result is cast to long and passed to Utils.longtobool, so callers get
            // only the flag and not the value itself.
            long count = (long)ExecuteInsert("THBusinessRemarkMap.InsertTHBusinessRemark", hBusinessRemark);
            return Utils.longtobool(count);
        }
        #endregion
    }
}
