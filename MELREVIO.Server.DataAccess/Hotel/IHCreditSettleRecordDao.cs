/*
 * Defines data access for THCreditSettleRecord. One search returns a typed list, and the delete,
 * update and save calls each return a bool; every call takes the same model instance as its only
 * argument.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHCreditSettleRecordDao

    {
        List<THCreditSettleRecord> SearchHCreditSettleRecord(THCreditSettleRecord hCreditSettleRecord);
        bool DeleteHCreditSettleRecord(THCreditSettleRecord hCreditSettleRecord);
        bool UpdateHCreditSettleRecord(THCreditSettleRecord hCreditSettleRecord);
        bool SaveHCreditSettleRecord(THCreditSettleRecord hCreditSettleRecord);
    }
}
