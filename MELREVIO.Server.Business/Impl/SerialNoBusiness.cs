/*
 * Business access to serial and bill numbers. Each method forwards to DataAccessFacade.SerialNoDao
 * and returns its result, so number generation and storage happen in that DAO. HShiftBusiness
 * takes new shift numbers from GetSerialNo with Constants.BC.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using log4net;
using MELREVIO.Server.Business;
using MELREVIO.Server.Business.Hotel;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Common;

namespace MELREVIO.Server.Business.Impl
{
    public class SerialNoBusiness : BusinessDataAccessFacade, ISerialNoBusiness
    {
        #region SerialNoBusiness 成员
        /// <summary>
        /// 取得流水号
        /// </summary>
        /// <returns></returns>
        public String GetSerialNo(String code)
        {
            // The code string reaches the DAO unchanged; this layer does no formatting or
            // retrying.
            return DataAccessFacade.SerialNoDao.GetSerialNo(code);
        }
        /// <summary>
        /// 取得单据号
        /// </summary>
        /// <returns></returns>
        public String GetBillNo(THSerial hSerial)
        {
            // Takes a whole THSerial record rather than a code string and forwards it as is.
            return DataAccessFacade.SerialNoDao.GetBillNo(hSerial);
        }
        public Boolean SaveSerial(THSerial hSerial)
        {
            return DataAccessFacade.SerialNoDao.SaveSerial(hSerial);
        }
        #endregion

        #region SerialBusiness 成员

        public bool UpdateSerial(THSerial hSerial)
        {
            return DataAccessFacade.SerialNoDao.UpdateSerial(hSerial);
        }

        public List<THSerial> SearchSerial(THSerial hSerial)
        {
            return DataAccessFacade.SerialNoDao.SearchSerial(hSerial);
        }

        #endregion

    }
}
