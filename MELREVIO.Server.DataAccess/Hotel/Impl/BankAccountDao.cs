/*
 * Gives bank-account records (THBankAccount) select, query, delete, update and insert access. Each
 * method names a mapped statement in BaseDao and passes the record as that statement's parameter,
 * and the write methods turn the numeric result into a bool through Utils.
 */
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
using System.Collections.Generic;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class BankAccountDao : BaseDao, IBankAccountDao
    {
        //查询
        public List<THBankAccount> SearchHBankAccount(THBankAccount hBankAccount)
        {
            // Returns typed THBankAccount objects, and the cast needs the object BaseDao hands
            // back to be a List at run time.
            return (List<THBankAccount>)ExecuteQueryForList<THBankAccount>("THBankAccountMap.SelectTHBankAccount", hBankAccount);
        }
        //查询
        public IList<Hashtable> QueryHBankAccount(THBankAccount hBankAccount)
        {
            // Takes the same filter object, but each row comes back as a Hashtable rather than a
            // THBankAccount.
            return ExecuteQueryForList<Hashtable>("THBankAccountMap.QueryTHBankAccount", hBankAccount);
        }
        //删除
        public bool DeleteHBankAccount(THBankAccount hBankAccount)
        {
            int result = ExecuteDelete("THBankAccountMap.DeleteTHBankAccount", hBankAccount);
            return Utils.inttobool(result);
        }
        //修改
        public bool UpdateHBankAccount(THBankAccount hBankAccount)
        {
            int result = ExecuteUpdate("THBankAccountMap.UpdateTHBankAccount", hBankAccount);
            return Utils.inttobool(result);
        }
        //添加
        public bool SaveHBankAccount(THBankAccount hBankAccount)
        {
            long result = (long)ExecuteInsert("THBankAccountMap.InsertTHBankAccount", hBankAccount);
            return Utils.longtobool(result);
        }
    }
}
