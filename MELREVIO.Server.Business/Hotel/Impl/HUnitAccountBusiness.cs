/*
 * Business layer for unit-account records and reports. Every method forwards its arguments to
 * DataAccessFacade.HUnitAccountDao and returns the DAO result, so filtering, paging and the
 * meaning of each query live in that DAO. Inputs come as a THUnitAccount, a Hashtable of criteria
 * or a UnitInPara. Results come back as THUnitAccount lists, UnitResultPara lists or Hashtable
 * rows, and paged variants pass their PageUtil through unchanged. The class holds no state, so
 * calls may come in any order.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Collections;
using log4net;
using MELREVIO.Server.NewModel.Hotel;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.Hotel.Impl
{
    public class HUnitAccountBusiness : BusinessDataAccessFacade, IHUnitAccountBusiness
    {
        #region THUnitAccountBusiness 成员
        //单位客户账务分析
        public List<THUnitAccount> SearchHUnitAccount(THUnitAccount hUnitAccount)
        {
            // Returns typed THUnitAccount rows, unlike the Select and Query methods below, which
            // return each row as a Hashtable.
            return DataAccessFacade.HUnitAccountDao.SearchHUnitAccount(hUnitAccount);

        }
       // 未结账单位明细  
        public IList<Hashtable> SelectUnitAccount(THUnitAccount hUnitAccount)
        {
            return DataAccessFacade.HUnitAccountDao.SelectUnitAccount(hUnitAccount);

        }
        //未结账单位明细(带分页)
        public IList<Hashtable> SelectUnitAccountPage(THUnitAccount hUnitAccount, PageUtil pageUtil)
        {
            // Takes the same input as SelectUnitAccount plus pageUtil, which reaches the DAO
            // unchanged; this layer neither checks nor adjusts it.
            return DataAccessFacade.HUnitAccountDao.SelectUnitAccountPage(hUnitAccount,pageUtil);

        }
        //未结账单位明细
        public List<UnitResultPara> SelectUnitUnSettleAccountList(UnitInPara hashtable)
        {
            // The parameter is named hashtable but is a UnitInPara object. It is passed on as is,
            // and the result is a typed UnitResultPara list.
            return DataAccessFacade.HUnitAccountDao.SelectUnitUnSettleAccountList(hashtable);
        }
        //单位挂账明细
        public List<UnitResultPara> SelectUnitGuaDetail(UnitInPara hashtable)
        {
            return DataAccessFacade.HUnitAccountDao.SelectUnitGuaDetail(hashtable);
        }
        public List<UnitResultPara> SelectMediGuaDetail(UnitInPara hashtable)
        {
            // Takes the same UnitInPara and returns the same result type as SelectUnitGuaDetail,
            // but calls the DAO's separate SelectMediGuaDetail query.
            return DataAccessFacade.HUnitAccountDao.SelectMediGuaDetail(hashtable);
        }
        
        //已结账单位明细
        public List<UnitResultPara> SelectUnitSettleAccountList(UnitInPara hashtable)
        {
            return DataAccessFacade.HUnitAccountDao.SelectUnitSettleAccountList(hashtable);
        }
        //未结账单位明细
        public IList<Hashtable> SelectUnitTotalAccount(THUnitAccount hUnitAccount)
        {
            return DataAccessFacade.HUnitAccountDao.SelectUnitTotalAccount(hUnitAccount);

        }
        //单位结账明细查询
        public IList<Hashtable> QueryHUnitAccount(Hashtable hasTable)
        {
            return DataAccessFacade.HUnitAccountDao.QueryHUnitAccount(hasTable);

        }
        //单位结账明细查询带分页
        public IList<Hashtable> QueryHUnitAccountPage(Hashtable hasTable,PageUtil pageUtil )
        {
            return DataAccessFacade.HUnitAccountDao.QueryHUnitAccountPage(hasTable,pageUtil);

        }
        //单位结账明细查询带分页
        public IList<Hashtable> SearchHUnitAccountPage(Hashtable hasTable, PageUtil pageUtil)
        {
            // Overloaded: this form takes Hashtable criteria and returns Hashtable rows, while the
            // THUnitAccount form further down returns THUnitAccount objects. The argument's static
            // type decides which one the compiler binds.
            return DataAccessFacade.HUnitAccountDao.SearchHUnitAccountPage(hasTable, pageUtil);

        }
        public Boolean DeleteHUnitAccount(THUnitAccount hUnitAccount)
        {
            return DataAccessFacade.HUnitAccountDao.DeleteHUnitAccount(hUnitAccount);
        }
        public Boolean UpdateHUnitAccount(THUnitAccount hUnitAccount)
        {
            return DataAccessFacade.HUnitAccountDao.UpdateHUnitAccount(hUnitAccount);
        }
        //更改单结方式
        public Boolean UpdateHUnitAccState(THUnitAccount hUnitAccount)
        {
            // Calls a DAO update separate from UpdateHUnitAccount; the DAO decides which columns
            // each one writes.
            return DataAccessFacade.HUnitAccountDao.UpdateHUnitAccState(hUnitAccount);
        }
      
        //更新账户 预约内码为空--将挂账还款更新为结账
        public Boolean UpdateHUnitBookCodeToNull(THUnitAccount hUnitAccount)
        {
            return DataAccessFacade.HUnitAccountDao.UpdateHUnitBookCodeToNull(hUnitAccount);
        }
        
        //更新账户  结账--结账为挂账还款--
        public Boolean UpdateHUnitOldAccount(THUnitAccount hUnitAccount)
        {
            return DataAccessFacade.HUnitAccountDao.UpdateHUnitOldAccount(hUnitAccount);
        }

        
        /// <summary>
        /// 创建账户
        /// </summary>
        /// <param name="hUnitAccount"></param>
        public long SaveHUnitAccount(THUnitAccount hUnitAccount)
        {
            // Returns the long produced by the DAO rather than a Boolean, unlike the other write
            // methods in this class.
            return DataAccessFacade.HUnitAccountDao.SaveHUnitAccount(hUnitAccount);
        }

        /// <summary>
        /// 查询单位账户明细
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <returns></returns>
        public List<THUnitAccount> SearchHUnitAccountPage(THUnitAccount hUnitAccount, PageUtil pageUtil)
        {
            return DataAccessFacade.HUnitAccountDao.SearchHUnitAccountPage(hUnitAccount, pageUtil);
        }
        /// <summary>
        /// 立账单位
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        public List<THUnitAccount> SearchHAccountByUnitNamePage(THUnitAccount hUnitAccount, PageUtil pageUtil)
        {
            return DataAccessFacade.HUnitAccountDao.SearchHAccountByUnitNamePage(hUnitAccount, pageUtil);
        }
        /// <summary>
        /// 立账渠道
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        public List<THUnitAccount> SearchMediAccountByMediNamePage(THUnitAccount hUnitAccount, PageUtil pageUtil)
        {
            return DataAccessFacade.HUnitAccountDao.SearchMediAccountByMediNamePage(hUnitAccount, pageUtil);
        }

        #region 红冲金额
        public IList<Hashtable> SearchHUnitAccountByRed(THUnitAccount hUnitAccount)
        {
            // The DAO result is cast to List<Hashtable> before being returned as IList. If the DAO
            // returns any other IList type at runtime, the cast throws InvalidCastException; a
            // null result passes through as null.
            return (List<Hashtable>)DataAccessFacade.HUnitAccountDao.SearchHUnitAccountByRed(hUnitAccount);
        }
        #endregion
        #endregion
    }
}
