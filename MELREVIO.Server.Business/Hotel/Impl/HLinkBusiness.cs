/*
 * Business layer for THLink records. Every method passes its argument to DataAccessFacade.HLinkDao
 * and returns the DAO result unchanged, except UpdateHlink. After a successful update, UpdateHlink
 * also queues upload records through BusinessFacade.HXmlUpdownBusiness. The class keeps no state
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Collections;
using log4net;
using MELREVIO.Server.Business;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Common;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;

namespace MELREVIO.Server.Business.Hotel.Impl
{
    public class HLinkBusiness : BusinessDataAccessFacade, IHLinkBusiness
    {
        #region THLinkBusiness 成员
        public List<THLink> SearchHLink(THLink hLink)
        {
            return DataAccessFacade.HLinkDao.SearchHLink(hLink);
        }
        public IList<Hashtable> QueryHLink(THLink hLink)
        {
            return DataAccessFacade.HLinkDao.QueryHLink(hLink);
        }
        public Boolean DeleteHLink(THLink hLink)
        {
            return DataAccessFacade.HLinkDao.DeleteHLink(hLink);
        }
        public Boolean UpdateHLink(THLink hLink)
        {
            return DataAccessFacade.HLinkDao.UpdateHLink(hLink);
        }

        /// <summary>
        /// Calls the DAO's UpdateHLink, the same call that UpdateHLink makes. The DAO's
        /// UpdateHLink_server is reached only through UpdateHLink_servers below.
        /// </summary>
        public Boolean UpdateHLink_server(THLink hLink)
        {
            return DataAccessFacade.HLinkDao.UpdateHLink(hLink);
        }
        public Boolean UpdateHLink_servers(THLink hLink)
        {
            return DataAccessFacade.HLinkDao.UpdateHLink_server(hLink);
        }
        public Boolean SaveHLink(THLink hLink)
        {
            return DataAccessFacade.HLinkDao.SaveHLink(hLink);
        }
        public IList<Hashtable> QueryHLink_qly(Hashtable hLink)
        {
            return DataAccessFacade.HLinkDao.QueryHLink_qly(hLink);
        }

        /// <summary>
        /// 修改域名，状态同步上传
        /// </summary>
        /// <param name="hLink"></param>
        /// <param name="hotelcode"></param>
        /// <param name="qly_hotelcode"></param>
        /// <returns></returns>
        public Boolean UpdateHlink(THLink hLink, string hotelcode, string qly_hotelcode)
        {
            // This database update alone decides the return value; the upload step below never
            // changes it.
            Boolean flag = DataAccessFacade.HLinkDao.UpdateHLink(hLink);
            if (flag)
            {
                #region 域名同步上传
                // When qly_hotelcode is null or empty, nothing is queued. Otherwise the rows
                // matching hLink are read back, and one SaveHXmlUpdown call is made per row, built
                // only from hotelcode and qly_hotelcode. For example, two matching rows give two
                // identical calls, and no rows give none.
                if (!string.IsNullOrEmpty(qly_hotelcode))
                {
                    List<THLink> list = DataAccessFacade.HLinkDao.SearchHLink(hLink);
                    //上传
                    foreach (THLink h in list)
                    {
                        BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(new THXmlUpdown { Hotelcode = hotelcode, QlyHotelcode = qly_hotelcode }, BusinessType.XInDown, "3", string.Empty, string.Empty, string.Empty, "1"); 
                    }
                    
                } 
                #endregion

            }
            return flag;
        }
        #endregion
    }
}
