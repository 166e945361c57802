/*
 * Manages TRAnomaly records through RAnomalyDao; the three-argument overloads also log affected
 * records through HXmlUpdownBusiness. When u_qlycode has non-whitespace text, they search with the
 * same model and, for each match, save one THXmlUpdown entry tagged BUSINESS_TYPE_RESERVEPLAN with
 * the record Id and a code: "1" for save, "2" for delete or "3" for update. Save and update search
 * after their write, while delete searches before it. The one-argument methods only forward.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Room;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.Room.Impl
{
    public class RAnomalyBusiness : BusinessDataAccessFacade, IRAnomalyBusiness
    {
        #region --RAnomaly--

        /// <summary>
        /// 列出TRAnomaly
        /// </summary>
        /// <param name="rAnomaly">TRAnomaly</param>
        /// <returns>TRAnomaly集合</returns>
        public List<TRAnomaly> SearchRAnomaly(TRAnomaly rAnomaly)
        {
            return DataAccessFacade.RAnomalyDao.SearchRAnomaly(rAnomaly);
        }

        /// <summary>
        /// 查询列表
        /// </summary>    
        /// <param name="rAnomaly">TRAnomaly</param>
        /// <returns>Array</returns>
        public IList<Hashtable> QueryRAnomaly(TRAnomaly rAnomaly)
        {
            return DataAccessFacade.RAnomalyDao.QueryRAnomaly(rAnomaly);
        }

        /// <summary>
        /// --删除
        /// </summary>
        /// <param name="rAnomaly">TRAnomaly</param>
        /// <returns>bool判断是否删除成功</returns>
        public bool DeleteRAnomaly(TRAnomaly rAnomaly)
        {
            // This overload never writes HXmlUpdown entries; use the three-argument one when
            // entries are wanted.
            return DataAccessFacade.RAnomalyDao.DeleteRAnomaly(rAnomaly);
        }

        /// <param name="rAnomaly">TRAnomaly</param>
        /// <param name="u_qlycode">hotelcode</param>
        /// <param name="hotelcode">hotelcode</param>
        /// <returns>bool判断是否删除成功</returns>
        public bool DeleteRAnomaly(TRAnomaly rAnomaly, string u_qlycode, string hotelcode)
        {
            // The search runs before the delete because the matching records, and so their Ids,
            // would be gone afterwards; it also runs when u_qlycode is blank, though its result is
            // then unused.
            List<TRAnomaly> rAnomalys = DataAccessFacade.RAnomalyDao.SearchRAnomaly(rAnomaly);
            if (!string.IsNullOrWhiteSpace(u_qlycode))
            {
                foreach (TRAnomaly model in rAnomalys)
                {
                    // Each entry gets a new THXmlUpdown carrying hotelcode and u_qlycode, code "2"
                    // and the record Id as text; for example, three matches with u_qlycode "Q1"
                    // give three calls, one per Id.
                    this.BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(new THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = u_qlycode }, BusinessType.BUSINESS_TYPE_RESERVEPLAN, "2", model.Id.ToString(), string.Empty, string.Empty, string.Empty);
                }
            }
            // The entries above are written before this call, whatever it returns.
            return DataAccessFacade.RAnomalyDao.DeleteRAnomaly(rAnomaly);
        }
        /// <summary>
        /// --修改
        /// </summary>
        /// <param name="rAnomaly">TRAnomaly</param>
        /// <returns>bool</returns> 
        public bool UpdateRAnomaly(TRAnomaly rAnomaly)
        {
            return DataAccessFacade.RAnomalyDao.UpdateRAnomaly(rAnomaly);
        }
        /// <summary>
        /// --修改
        /// </summary>
        /// <param name="rAnomaly">TRAnomaly</param>
        /// <param name="u_qlycode">hotelcode</param>
        /// <param name="hotelcode">hotelcode</param>
        /// <returns>bool</returns> 
        public bool UpdateRAnomaly(TRAnomaly rAnomaly, string u_qlycode, string hotelcode)
        {
            bool result = DataAccessFacade.RAnomalyDao.UpdateRAnomaly(rAnomaly);
            // Logging needs both a true update result and a non-whitespace u_qlycode; a false
            // update returns false with no search at all.
            if (result && !string.IsNullOrWhiteSpace(u_qlycode))
            {
                List<TRAnomaly> rAnomalyresult = DataAccessFacade.RAnomalyDao.SearchRAnomaly(rAnomaly);
                foreach (TRAnomaly model in rAnomalyresult)
                {
                    this.BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(new THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = u_qlycode }, BusinessType.BUSINESS_TYPE_RESERVEPLAN, "3", model.Id.ToString(), string.Empty, string.Empty, string.Empty);
                }
            }
            return result;
        }
        /// <summary>
        /// --新增
        /// </summary>
        /// <param name="rAnomaly">TRAnomaly</param>
        /// <returns>long</returns> 
        public long SaveRAnomaly(TRAnomaly rAnomaly)
        {
            return DataAccessFacade.RAnomalyDao.SaveRAnomaly(rAnomaly);
        }

        /// <summary>
        /// --新增
        /// </summary>
        /// <param name="rAnomaly">TRAnomaly</param>
        /// <param name="u_qlycode">hotelcode</param>
        /// <param name="hotelcode">hotelcode</param>
        /// <returns>bool</returns> 
        public bool SaveRAnomaly(TRAnomaly rAnomaly, string u_qlycode, string hotelcode)
        {
            // Utils.longtobool turns the long from SaveRAnomaly into a bool; this overload then
            // returns that bool, while the one-argument save returns the raw long.
            bool result = Utils.longtobool(DataAccessFacade.RAnomalyDao.SaveRAnomaly(rAnomaly));
            if (result && !string.IsNullOrWhiteSpace(u_qlycode))
            {
                List<TRAnomaly> rAnomalys = DataAccessFacade.RAnomalyDao.SearchRAnomaly(rAnomaly);
                foreach (TRAnomaly model in rAnomalys)
                {
                    this.BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(new THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = u_qlycode }, BusinessType.BUSINESS_TYPE_RESERVEPLAN, "1", model.Id.ToString(), string.Empty, string.Empty, string.Empty);
                }
            }
            return result;
        }
        #endregion
    }
}
