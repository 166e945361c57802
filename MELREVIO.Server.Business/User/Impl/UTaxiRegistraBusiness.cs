/*
 * Forwards vehicle-use registration reads and writes to the UTaxiRegistraDao on the inherited
 * DataAccessFacade. SearchUTaxiRegistra returns entities, QueryUTaxiRegistra returns Hashtable
 * rows, and the delete, update and save calls return the DAO's boolean.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Business.User.Impl
{
    public class UTaxiRegistraBusiness : BusinessDataAccessFacade, IUTaxiRegistraBusiness
    {
        /// <summary> 用车登记用户查询</summary> 
        public List<TUTaxiRegistra> SearchUTaxiRegistra(TUTaxiRegistra uTaxiRegistra)
        {
            return DataAccessFacade.UTaxiRegistraDao.SearchUTaxiRegistra(uTaxiRegistra);
        }

        /// <summary> 用车登记用户查询</summary>
        public IList<System.Collections.Hashtable> QueryUTaxiRegistra(TUTaxiRegistra uTaxiRegistra)
        {
            return DataAccessFacade.UTaxiRegistraDao.QueryUTaxiRegistra(uTaxiRegistra);
        }

        /// <summary> 用车登记用户删除</summary> 
        public bool DeleteUTaxiRegistra(TUTaxiRegistra uTaxiRegistra)
        {
            // Nothing checks first that the record exists; whatever the DAO does with a missing
            // record is what the caller sees.
            return DataAccessFacade.UTaxiRegistraDao.DeleteUTaxiRegistra(uTaxiRegistra);
        }

        /// <summary> 用车登记编辑</summary>
        public bool UpdateUTaxiRegistra(TUTaxiRegistra uTaxiRegistra)
        {
            return DataAccessFacade.UTaxiRegistraDao.UpdateUTaxiRegistra(uTaxiRegistra);
        }

        /// <summary> 用车登记增加</summary> 
        public bool SaveUTaxiRegistra(TUTaxiRegistra uTaxiRegistra)
        {
            return DataAccessFacade.UTaxiRegistraDao.SaveUTaxiRegistra(uTaxiRegistra);
        }
    }
}
