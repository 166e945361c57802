/*
 * Forwards check-in-log operations to DataAccessFacade.UCheckInLogDao and adds one local check,
 * IsExistCertype. That check reports whether a certificate-type code is one of four accepted
 * strings. The search takes a PageUtil and returns a List. Write methods return the DAO's flag.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using System.Collections;
using MELREVIO.Server.Models.Utils;
namespace MELREVIO.Server.Business.User.Impl
{
    public class UCheckInLogBusiness : BusinessDataAccessFacade, IUCheckInLogBusiness
    {
        public List<TUCheckInLog> SearchUCheckInLog(TUCheckInLog uCheckInLog, PageUtil pageUtil)
        {
            return DataAccessFacade.UCheckInLogDao.SearchUCheckInLog(uCheckInLog, pageUtil);
        }
        public IList<Hashtable> QueryUCheckInLog(TUCheckInLog uCheckInLog)
        {
            return DataAccessFacade.UCheckInLogDao.QueryUCheckInLog(uCheckInLog);
        }
        public bool DeleteUCheckInLog(TUCheckInLog uCheckInLog)
        {
            return DataAccessFacade.UCheckInLogDao.DeleteUCheckInLog(uCheckInLog);
        }
        public bool UpdateUCheckInLog(TUCheckInLog uCheckInLog)
        {
            return DataAccessFacade.UCheckInLogDao.UpdateUCheckInLog(uCheckInLog);
        }
        public bool SaveUCheckInLog(TUCheckInLog uCheckInLog)
        {
            return DataAccessFacade.UCheckInLogDao.SaveUCheckInLog(uCheckInLog);
        }

        /// <summary>
        /// Compares with ordinal string equality against exactly "0", "1", "2" and "3". For
        /// example, "2" gives true, while "4", "", " 0", "00" and null match no case and leave
        /// result false.
        /// </summary>
        public bool IsExistCertype(string type)
        {
            bool result = false; 
         //   用户身份证件类型CERTTYPE :0身份证 1护照 2台湾身份证 3长期居住许可证
            switch (type)
            {
                case "0":
                    result = true;
                    break;
                case "1":
                    result = true;
                    break;
                case "2":
                    result = true;
                    break;
                case "3":
                    result = true;
                    break;
            }
            return result;
        }
    }
}
