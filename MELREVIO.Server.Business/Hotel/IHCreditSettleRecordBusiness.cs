/*
 * Declares the THCreditSettleRecord contract: a typed List search plus delete, update and save
 * calls, each taking one THCreditSettleRecord, with the writes returning bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.Hotel
{
   public interface IHCreditSettleRecordBusiness
    {
       List<THCreditSettleRecord> SearchHCreditSettleRecord(THCreditSettleRecord hCreditSettleRecord);
       bool DeleteHCreditSettleRecord(THCreditSettleRecord hCreditSettleRecord);
       bool UpdateHCreditSettleRecord(THCreditSettleRecord hCreditSettleRecord);
       bool SaveHCreditSettleRecord(THCreditSettleRecord hCreditSettleRecord);
    }
}
