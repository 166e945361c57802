/*
 * Business-layer entry point for counterparty bank account records. Each public method takes the
 * caller's THBankAccount, passes it unchanged to BankAccountDao through the inherited
 * DataAccessFacade, and returns the DAO's answer as is. This layer adds no checks, logging or
 * transactions, so every rule about matching, paging and failure comes from the DAO.
 */
using System.Collections;
using System.Collections.Generic;
using log4net;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.Hotel.Impl
{
	/// <summary>
	/// Implements IBankAccountBusiness, so callers that depend on the interface reach the DAO
	/// without touching DataAccessFacade themselves.
	/// </summary>
	public class BankAccountBusiness : BusinessDataAccessFacade,IBankAccountBusiness
	{
        #region IBankAccountBusiness 成员
        /// <summary>
        /// 查询对方银行账号
        /// </summary>
        /// <param name="hBankAccount">对方银行账号</param>
        /// <returns>对方银行账号列表</returns>
        public List<THBankAccount> SearchHBankAccount(THBankAccount hBankAccount)
        {
            return DataAccessFacade.BankAccountDao.SearchHBankAccount(hBankAccount);
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="hBankAccount">条件</param>
        /// <returns>对方银行账号结果集</returns>
        public IList<Hashtable> QueryHBankAccount(THBankAccount hBankAccount)
        {
            // Unlike SearchHBankAccount, this returns one Hashtable per row instead of typed
            // entities, so callers must read columns by key.
            return DataAccessFacade.BankAccountDao.QueryHBankAccount(hBankAccount);
        }

        /// <summary>
        /// 根据ID删除
        /// </summary>
        /// <param name="hBankAccount">对方银行账号</param>
        /// <returns>是否成功</returns>
        public bool DeleteHBankAccount(THBankAccount hBankAccount)
        {
            return DataAccessFacade.BankAccountDao.DeleteHBankAccount(hBankAccount);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="hBankAccount">对方银行账号</param>
        /// <returns>是否成功</returns>
        public bool UpdateHBankAccount(THBankAccount hBankAccount)
        {
            return DataAccessFacade.BankAccountDao.UpdateHBankAccount(hBankAccount);
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="hBankAccount">对方银行账号</param>
        /// <returns>是否成功</returns>
        public bool SaveHBankAccount(THBankAccount hBankAccount)
        {
            return DataAccessFacade.BankAccountDao.SaveHBankAccount(hBankAccount);
        }
        #endregion
	}
}
