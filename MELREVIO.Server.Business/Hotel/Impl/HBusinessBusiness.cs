/*
 * Manages business-point records through DataAccessFacade.HBusinessDao. The overloads that take an
 * extra pair of codes also record upload entries through BusinessFacade.HXmlUpdownBusiness: they
 * search for matching records with the same THBusiness, then save one THXmlUpdown per result. Each
 * entry carries the hotel codes, BusinessType.Business, the record Id, hBusiness.BusinessDate as
 * start time and a flag string, which is "1" for save, "3" for update and "2" for delete. Save and
 * update write entries only after the DAO reports success, while delete writes them before
 * deleting. The remaining methods, including the report and year/month queries, forward straight
 * to the DAO.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;

namespace MELREVIO.Server.Business.Hotel.Impl
{
    /// <summary>
    /// 用于验证数据操作的业务层。
    /// @class HBusinessBusiness
    /// @extends BusinessDataAccessFacade、IHBusinessBusiness
    /// @date 2012-07-17
    /// </summary>
    public  class HBusinessBusiness : BusinessDataAccessFacade, IHBusinessBusiness
    {   
        /// <summary>
        /// 查询营业点集合
        /// </summary>
        /// <param name="hBusiness"></param>
        /// <returns></returns>
        public List<THBusiness> SearchHBusiness(THBusiness hBusiness)
        {
            return DataAccessFacade.HBusinessDao.SearchHBusiness(hBusiness);
        }
        /// <summary>
        /// 查询单条营业点
        /// </summary>
        /// <param name="hBusiness"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryHBusiness(THBusiness hBusiness)
        {
            return DataAccessFacade.HBusinessDao.QueryHBusiness(hBusiness);
        }

        /// <summary>
        /// 删除营业点
        /// </summary>
        /// <param name="hBusiness"></param>
        /// <returns></returns>
        public bool DeleteHBusiness(THBusiness hBusiness)
        {
            return DataAccessFacade.HBusinessDao.DeleteHBusiness(hBusiness);
        }

        /// <summary>
        /// When qlycode is null or empty, this behaves like the one-argument delete and writes no
        /// upload entries.
        /// </summary>
        public bool DeleteHBusiness(THBusiness hBusiness, string qlycode, string hotelcode)
        {
            if (string.IsNullOrEmpty(qlycode))
            {
                return DataAccessFacade.HBusinessDao.DeleteHBusiness(hBusiness);
            }
            else
            {
                // The search must run before the delete, because afterwards the rows and their Ids
                // could no longer be found. The upload entries are saved whether or not the delete
                // that follows succeeds.
                List<THBusiness> list = DataAccessFacade.HBusinessDao.SearchHBusiness(hBusiness);
                foreach (THBusiness business in list)
                {
                    // Saves one entry per matching record: if the search returns three rows, three
                    // entries with flag "2" are saved, each carrying that row's Id.
                    this.BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(
                        new THXmlUpdown { Hotelcode = hotelcode, QlyHotelcode = qlycode, Starttime = hBusiness.BusinessDate },
                        BusinessType.Business, "2", business.Id.ToString(), "", "", "");
                }
                return DataAccessFacade.HBusinessDao.DeleteHBusiness(hBusiness);
            }
        }

        /// <summary>
        /// 修改营业点
        /// </summary>
        /// <param name="hBusiness"></param>
        /// <returns></returns>
        public bool UpdateHBusiness(THBusiness hBusiness)
        {
            return DataAccessFacade.HBusinessDao.UpdateHBusiness(hBusiness);
        }

        /// <summary>
        /// Entries are written only when the DAO update returns true and u_qlycode is non-empty,
        /// and the method returns the update result rather than the outcome of the upload saves.
        /// </summary>
        public bool UpdateHBusiness(THBusiness hBusiness, string u_qlycode, string hotelcode)
        {
            bool returnflag = DataAccessFacade.HBusinessDao.UpdateHBusiness(hBusiness);
            if (returnflag && !string.IsNullOrEmpty(u_qlycode))
            {  
                // The search runs against the data as already updated, with hBusiness as its
                // criteria.
                List<THBusiness> list = DataAccessFacade.HBusinessDao.SearchHBusiness(hBusiness);
                foreach (THBusiness business in list)
                {
                    this.BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(
                        new THXmlUpdown { Hotelcode = hotelcode, QlyHotelcode = u_qlycode, Starttime = hBusiness.BusinessDate },
                        BusinessType.Business, "3", business.Id.ToString(), "", "", "");
                }
            }
            return returnflag;
        }
        /// <summary>
        /// 保存一个新的营业点
        /// </summary>
        /// <param name="hBusiness"></param>
        /// <returns></returns>
        public bool SaveHBusiness(THBusiness hBusiness)
        {
            return DataAccessFacade.HBusinessDao.SaveHBusiness(hBusiness);
        }

        /// <summary>
        /// 保存一个新的营业点，并记录上传数据
        /// </summary>
        /// <param name="hBusiness"></param>
        /// <returns></returns>
        public bool SaveHBusiness(THBusiness hBusiness, string u_qylcode, string u_hotelcode)
        {
            // Follows the same pattern as the update overload, but with flag "1": save, then, on
            // success with a non-empty u_qylcode, look up the matching rows to get their Ids,
            // since the DAO save returns only a bool.
            bool returnflag = DataAccessFacade.HBusinessDao.SaveHBusiness(hBusiness);
            if (returnflag && !string.IsNullOrEmpty(u_qylcode))
            {  
                // If the criteria match more rows than the one just saved, each of those rows also
                // gets an upload entry.
                List<THBusiness> list = DataAccessFacade.HBusinessDao.SearchHBusiness(hBusiness);
                foreach (THBusiness business in list)
                {
                    this.BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(
                        new THXmlUpdown { Hotelcode = u_hotelcode, QlyHotelcode = u_qylcode, Starttime = hBusiness.BusinessDate },
                        BusinessType.Business, "1", business.Id.ToString(), "", "", "");
                }
            }
            return returnflag;
        }

        /// <summary>
        /// 查询营业点报表
        /// </summary>
        /// <param name="hBusiness"></param>
        /// <returns></returns>
        public IList<Hashtable> QuerySumBusinessReport(THBusiness hBusiness)
        {
            return DataAccessFacade.HBusinessDao.QuerySumBusinessReport(hBusiness);
        }

        /// <summary>
        /// 查询营业点系统中所有的营业点所发生的年份
        /// </summary>
        /// <returns></returns>
        public IList<Hashtable> SelectAllYear()
        {
            return DataAccessFacade.HBusinessDao.SelectAllYear();
        }

        /// <summary>
        /// 查询营业点系统中所有的营业点所发生的月份
        /// </summary>
        /// <returns></returns>
        public IList<Hashtable> SelectAllMonth()
        {
            return DataAccessFacade.HBusinessDao.SelectAllMonth();
        }

        /// <summary>
        /// 查询一年中的营业点详细数据
        /// </summary>
        /// <param name="hBusiness"></param>
        /// <returns></returns>
        public IList<THBusiness> QuerySumBusinessForYear(THBusiness hBusiness)
        {
            return DataAccessFacade.HBusinessDao.QuerySumBusinessForYear(hBusiness);
        }
    }
}
