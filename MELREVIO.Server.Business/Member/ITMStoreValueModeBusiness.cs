/*
 * Declares the business contract for TMStoreValueMode records: a typed search, a query returning
 * one Hashtable per row, and delete, update and save calls that each take the same model.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Member;



namespace MELREVIO.Server.Business.Member
{
/// <summary>
/// Summary description for ITMStoreValueModeBusiness
/// </summary>
public interface ITMStoreValueModeBusiness
{
    List<TMStoreValueMode> SearchTMStoreValueMode(TMStoreValueMode mTMStoreValueMode);
    IList<Hashtable> QueryTMStoreValueMode(TMStoreValueMode mTMStoreValueMode);
    bool DeleteTMStoreValueMode(TMStoreValueMode mTMStoreValueMode);
    bool UpdateTMStoreValueMode(TMStoreValueMode mTMStoreValueMode);
    /// <summary>
    /// Save returns a long, where delete and update return a bool, so callers read a number here
    /// rather than a success flag.
    /// </summary>
    long SaveTMStoreValueMode(TMStoreValueMode mTMStoreValueMode);
}

}
