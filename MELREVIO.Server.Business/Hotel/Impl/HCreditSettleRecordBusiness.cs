/*
 * Business layer for receivable-account settlement records that forwards each call to
 * DataAccessFacade.HCreditSettleRecordDao and returns its result. Unlike the code-taking overloads
 * in HBusinessBusiness, none of its methods writes upload entries, and each is a single DAO call.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;

namespace MELREVIO.Server.Business.Hotel.Impl
{
    public  class HCreditSettleRecordBusiness : BusinessDataAccessFacade, IHCreditSettleRecordBusiness
    {   
        /// <summary>
        /// 查询应收账户人核销信息
        /// </summary>
        /// <param name="hCreditSettleRecord"></param>
        /// <returns></returns>
        public List<THCreditSettleRecord> SearchHCreditSettleRecord(THCreditSettleRecord hCreditSettleRecord)
        {
            return DataAccessFacade.HCreditSettleRecordDao.SearchHCreditSettleRecord(hCreditSettleRecord);
        }

        /// <summary>
        /// Returns the DAO's bool as is, without searching for the affected records first.
        /// </summary>
        public bool DeleteHCreditSettleRecord(THCreditSettleRecord hCreditSettleRecord)
        {
            return DataAccessFacade.HCreditSettleRecordDao.DeleteHCreditSettleRecord(hCreditSettleRecord);
        }

        public bool UpdateHCreditSettleRecord(THCreditSettleRecord hCreditSettleRecord)
        {
            return DataAccessFacade.HCreditSettleRecordDao.UpdateHCreditSettleRecord(hCreditSettleRecord);
        }

        public bool SaveHCreditSettleRecord(THCreditSettleRecord hCreditSettleRecord)
        {
            return DataAccessFacade.HCreditSettleRecordDao.SaveHCreditSettleRecord(hCreditSettleRecord);
        }

    }
}
