/*
 * Business layer for THShift records, mostly forwarding to DataAccessFacade.HShiftDao.
 * SearchHShift adds one rule: if a search for shifts with Whether 0 finds none, it creates and
 * saves such a shift. The new shift is numbered through BusinessFacade.SerialNoBusiness, so that
 * search returns a row whenever the save succeeds.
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

namespace MELREVIO.Server.Business.Hotel.Impl
{ 
    public class HShiftBusiness : BusinessDataAccessFacade, IHShiftBusiness
    {
        #region THShiftBusiness 成员
        public List<THShift> SearchHShift(THShift hShift,PageUtil pageUtil)
        {
            // Only Whether equal to 0 takes the create-if-missing path; any other value, including
            // null, gives a plain search. hShift must not be null, because its property is read
            // first.
            if ((hShift.Whether==0)&&(hShift.Whether!=null) )
            {
                List<THShift> l = DataAccessFacade.HShiftDao.SearchHShift(hShift, pageUtil);
                List<THShift> l1 = new List<THShift>();
                // On an empty result, a shift is built for the same Hotelcode, starting now, with
                // Whether 0 and a No taken from the BC serial sequence, then saved. The returned
                // list holds the new shift if the save returned true and is empty otherwise.
                // pageUtil plays no part in this case.
                if (l.Count <= 0)
                {
                    THShift tShift = new THShift();
                    tShift.Hotelcode = hShift.Hotelcode;
                    tShift.Starttime = DateTime.Now;
                    tShift.Whether = 0;
                    string shiftNo = this.BusinessFacade.SerialNoBusiness.GetSerialNo(Constants.BC);//班次流水号
                    tShift.No = shiftNo;
                    bool flag = SaveHShift(tShift);//保存班次
                    if (flag)
                    {
                        l1.Add(tShift);
                    }
                    return l1;
                }
                else
                {
                    return l;
                }

            }
            else
            {
                return DataAccessFacade.HShiftDao.SearchHShift(hShift, pageUtil);
            }
           
        }
        /// <summary>
        /// 根据一个时间查询交班记录
        /// </summary>
        /// <param name="hShift"></param>
        /// <returns></returns>
        public List<THShift> SelectHShiftByTime(THShift hShift)
        {
            return DataAccessFacade.HShiftDao.SelectHShiftByTime(hShift);

        }
        public IList<Hashtable> QueryHShift(THShift hShift)
        {
            return DataAccessFacade.HShiftDao.QueryHShift(hShift);
        }
        public Boolean DeleteHShift(THShift hShift)
        {
            return DataAccessFacade.HShiftDao.DeleteHShift(hShift);
        }
        public Boolean UpdateHShift(THShift hShift)
        {
            return DataAccessFacade.HShiftDao.UpdateHShift(hShift);
        }
        public Boolean SaveHShift(THShift hShift)
        {
            return DataAccessFacade.HShiftDao.SaveHShift(hShift);
        }
        #endregion
    }
}
