/*
 * Handles THBusiness records and their report queries through BaseDao statement ids. Besides the
 * Search, Query, Delete, Update and Save methods that pass the model to one statement, it offers a
 * summed business report and a per-year summary driven by the same model. It also has year and
 * month lookups that send no parameter. Report results come back as Hashtable rows or typed
 * THBusiness lists, and no state is kept between calls.
 */
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Hotel;
using System.Collections.Generic;
using System.Collections;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HBusinessDao : BaseDao, IHBusinessDao
    {
        public List<THBusiness> SearchHBusiness(THBusiness hBusiness)
        {
            return (List<THBusiness>)ExecuteQueryForList<THBusiness>("THBusinessMap.SelectTHBusiness", hBusiness);
        }

        public IList<Hashtable> QueryHBusiness(THBusiness hBusiness)
        {
            return this.ExecuteQueryForList<Hashtable>(
                "THBusinessMap.QueryTHBusiness",
                hBusiness
                );
        }

        public bool DeleteHBusiness(THBusiness hBusiness)
        {
            int deleteCount = ExecuteDelete("THBusinessMap.DeleteTHBusiness", hBusiness);
            return Utils.inttobool(deleteCount);
        }

        public bool UpdateHBusiness(THBusiness hBusiness)
        {
            int updateCount = ExecuteUpdate("THBusinessMap.UpdateTHBusiness", hBusiness);
            return Utils.inttobool(updateCount);
        }

        public bool SaveHBusiness(THBusiness hBusiness)
        {
            long insertKey = (long)ExecuteInsert("THBusinessMap.InsertTHBusiness", hBusiness);
            return Utils.longtobool(insertKey);
        }

        /// <summary>
        /// Runs the summary statement with hBusiness as its filter object and returns each result
        /// row as a Hashtable, leaving the column keys to that statement.
        /// </summary>
        public IList<Hashtable> QuerySumBusinessReport(THBusiness hBusiness)
        {
            return this.ExecuteQueryForList<Hashtable>(
                "THBusinessMap.QuerySumBusinessReport",
                hBusiness
                );
        }

        public IList<Hashtable> SelectAllYear()
        {
            // Passing null means the statement receives no parameter object, so the result cannot
            // be narrowed from here.
            return this.ExecuteQueryForList<Hashtable>(
                "THBusinessMap.SelectAllYear",
                null
                );
        }

        public IList<Hashtable> SelectAllMonth()
        {
            return this.ExecuteQueryForList<Hashtable>(
                "THBusinessMap.SelectAllMonth",
                null
                );
        }

        public IList<THBusiness> QuerySumBusinessForYear(THBusiness hBusiness)
        {
            // The declared return type is IList, but the cast still requires the base call to
            // produce a List<THBusiness>, otherwise InvalidCastException is thrown.
            return (List<THBusiness>)this.ExecuteQueryForList<THBusiness>(
                "THBusinessMap.QuerySumBusinessForYear",
                hBusiness
                );
        }
    }
}
