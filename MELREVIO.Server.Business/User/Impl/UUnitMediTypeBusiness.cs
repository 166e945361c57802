/*
 * Forwards reads and writes of the unit and media type summary records to the UUnitMediTypeDao on
 * the inherited DataAccessFacade. Entities come back from SearchUUnitMediType, Hashtable rows from
 * QueryUUnitMediType, and booleans from the three write methods.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Business.User.Impl
{
    public class UUnitMediTypeBusiness : BusinessDataAccessFacade, IUUnitMediTypeBusiness
    {
        /// <summary> 单位媒体汇总表信息表用户查询</summary> 
        public List<TUUnitMediType> SearchUUnitMediType(TUUnitMediType uUnitMediType)
        {
            return DataAccessFacade.UUnitMediTypeDao.SearchUUnitMediType(uUnitMediType);
        }

        /// <summary> 单位媒体汇总表信息表用户查询</summary>
        public IList<System.Collections.Hashtable> QueryUUnitMediType(TUUnitMediType uUnitMediType)
        {
            return DataAccessFacade.UUnitMediTypeDao.QueryUUnitMediType(uUnitMediType);
        }

        /// <summary> 单位媒体汇总表信息表用户删除</summary> 
        public bool DeleteUUnitMediType(TUUnitMediType uUnitMediType)
        {
            // Nothing here checks related records before the delete is passed on.
            return DataAccessFacade.UUnitMediTypeDao.DeleteUUnitMediType(uUnitMediType);
        }

        /// <summary> 单位媒体汇总表信息表编辑</summary>
        public bool UpdateUUnitMediType(TUUnitMediType uUnitMediType)
        {
            return DataAccessFacade.UUnitMediTypeDao.UpdateUUnitMediType(uUnitMediType);
        }

        /// <summary> 单位媒体汇总表信息表增加</summary> 
        public bool SaveUUnitMediType(TUUnitMediType uUnitMediType)
        {
            // The entity reaches the DAO as given, with no defaults filled in.
            return DataAccessFacade.UUnitMediTypeDao.SaveUUnitMediType(uUnitMediType);
        }
    }
}
