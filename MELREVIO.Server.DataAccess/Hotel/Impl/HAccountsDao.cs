/*
 * Reads and writes settlement account records and builds report data from them. Each public method
 * passes a THAccounts, a Hashtable or a ReportInPutPar to a statement id under "THAccountsMap"
 * through the inherited BaseDao helpers. List queries return the rows as they come, either as
 * Hashtables or as mapped objects. The amount methods run a query and reduce the returned
 * Hashtables to one float read from their "money" entries. Methods that take a PageUtil choose a
 * paged or unpaged call on whether it is null, and most of them choose the statement on whether
 * Received is null. No instance state is kept, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using System.Collections;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.NewModel.Hotel;
using MELREVIO.Server.NewModel.Common;
using MELREVIO.Server.NewModel.Member;
using MELREVIO.Server.NewModel;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    /// <summary>
    /// Statement execution comes from BaseDao, and the public members implement IHAccountsDao.
    /// SelectCommChildReport is implemented explicitly, so it can be called only through an
    /// IHAccountsDao reference.
    /// </summary>
    public class HAccountsDao : BaseDao, IHAccountsDao
    {
        /// <summary>
        /// 查结账
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public List<THAccounts> SearchHAccounts(THAccounts hAccounts)
        {
            // The base helper returns an IList. The cast to List<THAccounts> succeeds only when
            // the object it returns really is a List<THAccounts>; otherwise it throws
            // InvalidCastException. Every method below that casts to List<...> depends on the same
            // rule.
            return (List<THAccounts>)ExecuteQueryForList<THAccounts>("THAccountsMap.SelectTHAccounts", hAccounts);
        }
        //连房账房间
        public List<THAccounts> QueryConRoomTHAccounts(THAccounts hAccounts)
        {
        	// Same unpaged pattern as SearchHAccounts, with the QueryConRoomTHAccounts statement
        	// and the same List cast.
        	return (List<THAccounts>)ExecuteQueryForList<THAccounts>("THAccountsMap.QueryConRoomTHAccounts", hAccounts);
        }
        /// <summary>
        /// Four-way dispatch. A null pageUtil returns every row and a non-null one returns a single
        /// page. A null Received picks the "...Acc" statement and any other value picks the plain
        /// one. hAccounts must not be null, because Received is read on every path and would throw
        /// NullReferenceException.
        /// </summary>
        public IList<Hashtable> QueryHAccountsByBusinessType(THAccounts hAccounts, PageUtil pageUtil)
        {
            if (pageUtil == null)
            {
                // Without paging, Received alone picks the statement. The Acc variant runs when no
                // Received value is set.
                if (hAccounts.Received == null)
                {
                    return ExecuteQueryForList<Hashtable>("THAccountsMap.QueryShiftAccountsByBusinessTypeAcc", hAccounts);
                }
                else
                {
                    return ExecuteQueryForList<Hashtable>("THAccountsMap.QueryShiftAccountsByBusinessType", hAccounts);
                }
            }
            else
            {
                if (hAccounts.Received == null)
                {
                    // In the paged overload, the first number is the start row that getStartRow
                    // computes from PageIndex, and the second is Pagesize. For example, if
                    // getStartRow returns 20 and Pagesize is 10, the call asks for up to 10 rows
                    // starting after row 20. No total count is reported back on this path.
                    return ExecuteQueryForList<Hashtable>("THAccountsMap.QueryShiftAccountsByBusinessTypeAcc", hAccounts, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
                }
                else
                {
                    return ExecuteQueryForList<Hashtable>("THAccountsMap.QueryShiftAccountsByBusinessType", hAccounts, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
                }
            }
        }
        /// <summary>
        /// Same dispatch as QueryHAccountsByBusinessType, with the ByOrder and ByOrderAcc
        /// statements in place of the business-type ones.
        /// </summary>
        public IList<Hashtable> QueryHAccountsByOrder(THAccounts hAccounts, PageUtil pageUtil)
        {
            if (pageUtil == null)
            {
                if (hAccounts.Received == null)
                {
                    return ExecuteQueryForList<Hashtable>("THAccountsMap.QueryShiftAccountsByOrderAcc", hAccounts);
                }
                else
                {
                    return ExecuteQueryForList<Hashtable>("THAccountsMap.QueryShiftAccountsByOrder", hAccounts);
                }
            }
            else
            {
                if (hAccounts.Received == null)
                {
                    // Paging works as in the business-type query, with a start row and a page size
                    // and no total count.
                    return ExecuteQueryForList<Hashtable>("THAccountsMap.QueryShiftAccountsByOrderAcc", hAccounts, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
                }
                else
                {
                    return ExecuteQueryForList<Hashtable>("THAccountsMap.QueryShiftAccountsByOrder", hAccounts, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
                }
            }
        }
        /// <summary>
        /// Unpaged calls follow the same pattern as above. The paged branch differs: it goes
        /// through QueryForListWithPage, which takes an ordering column, first and last row
        /// numbers, and a reference that receives the total count.
        /// </summary>
        public IList<Hashtable> QueryHAccounts(THAccounts hAccounts, PageUtil pageUtil)
        {
            if (pageUtil == null)
            {
                if (hAccounts.Received == null)
                {
                    // A null Received selects QueryTHAccounts, and a set Received selects
                    // QueryTHAccounts_Received.
                    return ExecuteQueryForList<Hashtable>("THAccountsMap.QueryTHAccounts", hAccounts);
                }
                else
                {
                    return ExecuteQueryForList<Hashtable>("THAccountsMap.QueryTHAccounts_Received", hAccounts);
                }
            }
            else
            {
                if (hAccounts.Received == null)
                {
                    // The bounds form a 1-based inclusive window from start+1 to start+Pagesize.
                    // For example, if getStartRow returns 20 and Pagesize is 10, rows 21 through
                    // 30 are asked for, ordered by id. _totalCount is passed by ref, so the helper
                    // can write the total row count straight into the caller's PageUtil.
                    return QueryForListWithPage<Hashtable>("THAccountsMap.QueryTHAccounts", hAccounts, "id", pageUtil.getStartRow(pageUtil.PageIndex) + 1, pageUtil.getStartRow(pageUtil.PageIndex) + pageUtil.Pagesize, ref pageUtil._totalCount);
                }
                else
                {
                    // The Received variant orders its page by consume_time instead of id, and its
                    // bounds are worked out the same way.
                    return QueryForListWithPage<Hashtable>("THAccountsMap.QueryTHAccounts_Received", hAccounts, "consume_time", pageUtil.getStartRow(pageUtil.PageIndex) + 1, pageUtil.getStartRow(pageUtil.PageIndex) + pageUtil.Pagesize, ref pageUtil._totalCount);
                }
            }

        }

        /// <summary>
        /// Received is tested here, but each pair of branches makes the same call with the same
        /// QueryTHAccounts_ThirdPart statement. Only whether pageUtil is null changes what runs.
        /// hAccounts must still be non-null.
        /// </summary>
        public IList<Hashtable> QueryTHAccounts_ThirdPart(THAccounts hAccounts, PageUtil pageUtil)
        {
            if (pageUtil == null)
            {
                if (hAccounts.Received == null)
                {
                    return ExecuteQueryForList<Hashtable>("THAccountsMap.QueryTHAccounts_ThirdPart", hAccounts);
                }
                else
                {
                    return ExecuteQueryForList<Hashtable>("THAccountsMap.QueryTHAccounts_ThirdPart", hAccounts);
                }
            }
            else
            {
                if (hAccounts.Received == null)
                {
                    // Paging here uses a start row and a page size, as in the shift queries, not
                    // QueryForListWithPage, so the PageUtil total count is left alone.
                    return ExecuteQueryForList<Hashtable>("THAccountsMap.QueryTHAccounts_ThirdPart", hAccounts, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
                }
                else
                {
                    return ExecuteQueryForList<Hashtable>("THAccountsMap.QueryTHAccounts_ThirdPart", hAccounts, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
                }
            }
        }

        public IList<Hashtable> QueryShiftAccountsByOrderSummary(THAccounts hAccounts)
        {
            // Returns all rows of QueryShiftAccountsByOrderSummary with no paging. The two methods
            // after it take the same parameter and change only the statement id.
            return ExecuteQueryForList<Hashtable>("THAccountsMap.QueryShiftAccountsByOrderSummary", hAccounts);
        }
        public IList<Hashtable> QueryShiftAccountsByOrderSummary_Group(THAccounts hAccounts)
        {
            return ExecuteQueryForList<Hashtable>("THAccountsMap.QueryShiftAccountsByOrderSummary_Group", hAccounts);
        }
        //增加团队按客人分页的过程
        public IList<Hashtable> QueryShiftAccountsByOrderSummary_Group_Room(THAccounts hAccounts)
        {
            // Same as the two summary methods above, with the _Group_Room statement.
            return ExecuteQueryForList<Hashtable>("THAccountsMap.QueryShiftAccountsByOrderSummary_Group_Room", hAccounts);
        }
        /// <summary>
        /// 删除结账
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public Boolean DeleteHAccounts(THAccounts hAccounts)
        {
            // ExecuteDelete returns an int, and Utils.inttobool turns that count into the Boolean
            // result.
            int result = ExecuteDelete("THAccountsMap.DeleteTHAccounts", hAccounts);
            return  Utils.inttobool(result);
        }

        /// <summary>
        /// 修改结账信息
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns> 
        public Boolean UpdateHAccounts(THAccounts hAccounts)
        {
            // The update count goes through the same Utils.inttobool conversion as the delete.
            int result = ExecuteUpdate("THAccountsMap.UpdateTHAccounts", hAccounts);
            return Utils.inttobool(result);
        }

        /// <summary>
        /// 新增结账信息
        /// </summary> 
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public Boolean SaveHAccounts(THAccounts hAccounts)
        {
            // These checks run before any database call, so a null object or an empty order number
            // never reaches the insert statement.
            if (hAccounts == null)
            {
                throw new ArgumentNullException("hAccounts不能为null");
            }
            // IsNullOrWhiteSpace rejects null, "" and text made only of spaces or tabs, such as "
            // ".
            if (string.IsNullOrWhiteSpace(hAccounts.No))
            {
                throw new ArgumentNullException("订单号不能为空");
            }

            // ExecuteInsert's object result is unboxed directly to Int64. That works only when the
            // value is a boxed long: a boxed int throws InvalidCastException, and null throws
            // NullReferenceException, before longtobool ever runs.
            long lastinsertid = (Int64)ExecuteInsert("THAccountsMap.InsertTHAccounts", hAccounts);

            // Utils.longtobool turns the inserted id into the Boolean result.
            return Utils.longtobool(lastinsertid);
        }

        public IList<Hashtable> SelectHAccountsYuee(THAccounts hAccounts)
        {
            // Returns the raw SelectTHAccountsYuee rows, whereas SelectHAccountsYue below reduces
            // its statement's rows to one float.
            return ExecuteQueryForList<Hashtable>("THAccountsMap.SelectTHAccountsYuee", hAccounts);
        }

        /// <summary>
        /// 查询某账单的所有消费金额
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public IList<Hashtable> SelectAllConsumption(THAccounts hAccounts)
        {
            return ExecuteQueryForList<Hashtable>("THAccountsMap.SelectAllConsumption", hAccounts);
        }
        /// <summary>
        /// 获得业务的担保余额
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public float SelectGuaranteeMoney(THAccounts hAccounts)
        {
            // Starts at 0, so a query that returns no rows, or rows without a "money" key, yields
            // 0.
            float money = 0;
            IList<Hashtable> list = ExecuteQueryForList<Hashtable>("THAccountsMap.SelectGuaranteeMoney", hAccounts);

            // Scans every entry of every row. Hashtable enumeration order does not matter here,
            // because only the "money" entry is used. Each non-null value overwrites the previous
            // one, so with rows holding 30 and then 45.5 the result is 45.5.
            foreach (var item in list)
            {
                foreach (DictionaryEntry de in item)
                {
                    // de.Key is an object, so Equals("money") is true only when the key is exactly
                    // the string "money", compared case-sensitively.
                    if (de.Key.Equals("money"))
                    {
                        // A null money value ends the whole method at once with whatever was read
                        // so far, and later rows are not looked at. For example, rows holding 30,
                        // null and 45 give 30, and a single null row gives 0.
                        if (de.Value == null)
                        {
                            return money;
                        }
                        else
                        {
                            // Conversion goes through the value's string form, so parsing follows
                            // the current culture, and non-numeric text throws FormatException. A
                            // float keeps about 7 significant digits, so 12345678.9 comes back as
                            // 12345679.
                            money = Convert.ToSingle(de.Value.ToString());
                        }
                    }
                }
            }
            return money;
        }
        //存储最后插入的ID
        public long SaveHAccounts_id(THAccounts hAccounts)
        {
            // Runs the same validation and the same InsertTHAccounts statement as SaveHAccounts,
            // but returns the raw inserted id, for callers that need the new row's key.
            if (hAccounts == null)
            {
                throw new ArgumentNullException("hAccounts不能为null");
            }
            if (string.IsNullOrWhiteSpace(hAccounts.No))
            {
                throw new ArgumentNullException("订单号不能为空");
            }

            // The same unboxing rule applies as in SaveHAccounts: the insert result must be a
            // boxed long.
            long lastinsertid = (Int64)ExecuteInsert("THAccountsMap.InsertTHAccounts", hAccounts);

            return lastinsertid;
        }
        /// <summary>
        /// Uses the same reduction as SelectGuaranteeMoney: the last non-null "money" value wins,
        /// the first null stops the scan, and an empty result gives 0.
        /// </summary>
        public float SelectHAccountsYue(THAccounts hAccounts)
        {
            float yue = 0;
            // The scalar SelectTHAccountsYue statement is run here, not the Yuee statement that
            // returns rows.
            IList<Hashtable> list = ExecuteQueryForList<Hashtable>("THAccountsMap.SelectTHAccountsYue", hAccounts);

            foreach (var item in list)
            {
                foreach (DictionaryEntry de in item)
                {
                    if (de.Key.Equals("money"))
                    {
                        if (de.Value == null)
                        {
                            return yue;
                        }
                        else
                        {
                            yue = Convert.ToSingle(de.Value.ToString());
                        }
                    }
                }
            }

            return yue;
        }

        /// <summary>
        /// Same reduction as SelectHAccountsYue, over the SelectHAccountsYueTeam statement.
        /// </summary>
        public float SelectHAccountsYueTeam(THAccounts hAccounts)
        {
            float yue = 0;
            IList<Hashtable> list = ExecuteQueryForList<Hashtable>("THAccountsMap.SelectHAccountsYueTeam", hAccounts);

            foreach (var item in list)
            {
                foreach (DictionaryEntry de in item)
                {
                    if (de.Key.Equals("money"))
                    {
                        if (de.Value == null)
                        {
                            return yue;
                        }
                        else
                        {
                            yue = Convert.ToSingle(de.Value.ToString());
                        }
                    }
                }
            }

            return yue;
        }

        /// <summary>
        /// Select_Acc_Room and the Select_Acc_ and Select_Cash_ methods after it share the
        /// last-value-wins, stop-on-null reduction and differ only in statement id.
        /// Select_Acc_Attr_pay is the exception, because it adds values up instead.
        /// </summary>
        public float Select_Acc_Room(THAccounts hAccounts)
        {
            float acc_money = 0;
            IList<Hashtable> list = ExecuteQueryForList<Hashtable>("THAccountsMap.Select_Acc_Room", hAccounts);

            foreach (var item in list)
            {
                foreach (DictionaryEntry de in item)
                {
                    if (de.Key.Equals("money"))
                    {
                        if (de.Value == null)
                        {
                            return acc_money;
                        }
                        else
                        {
                            acc_money = Convert.ToSingle(de.Value.ToString());
                        }
                    }
                }
            }
            return acc_money;
        }
        /// <summary>
        /// Runs Select_Acc_Consumption and keeps the last non-null "money" value read before any
        /// null.
        /// </summary>
        public float Select_Acc_Consumption(THAccounts hAccounts)
        {
            float acc_money = 0;
            IList<Hashtable> list = ExecuteQueryForList<Hashtable>("THAccountsMap.Select_Acc_Consumption", hAccounts);

            foreach (var item in list)
            {
                foreach (DictionaryEntry de in item)
                {
                    if (de.Key.Equals("money"))
                    {
                        if (de.Value == null)
                        {
                            return acc_money;
                        }
                        else
                        {
                            acc_money = Convert.ToSingle(de.Value.ToString());
                        }
                    }
                }
            }
            return acc_money;
        }
        /// <summary>
        /// Runs Select_Acc_MemberPay. As everywhere in this group, an empty result returns 0, not
        /// an error.
        /// </summary>
        public float Select_Acc_MemberPay(THAccounts hAccounts)
        {
            float acc_money = 0;
            IList<Hashtable> list = ExecuteQueryForList<Hashtable>("THAccountsMap.Select_Acc_MemberPay", hAccounts);

            foreach (var item in list)
            {
                foreach (DictionaryEntry de in item)
                {
                    if (de.Key.Equals("money"))
                    {
                        if (de.Value == null)
                        {
                            return acc_money;
                        }
                        else
                        {
                            acc_money = Convert.ToSingle(de.Value.ToString());
                        }
                    }
                }
            }
            return acc_money;
        }
        /// <summary>
        /// Runs Select_Acc_MemberPay_Cash, with the same float conversion and culture-dependent
        /// parsing as SelectGuaranteeMoney.
        /// </summary>
        public float Select_Acc_MemberPay_Cash(THAccounts hAccounts)
        {
            float acc_money = 0;
            IList<Hashtable> list = ExecuteQueryForList<Hashtable>("THAccountsMap.Select_Acc_MemberPay_Cash", hAccounts);

            foreach (var item in list)
            {
                foreach (DictionaryEntry de in item)
                {
                    if (de.Key.Equals("money"))
                    {
                        if (de.Value == null)
                        {
                            return acc_money;
                        }
                        else
                        {
                            acc_money = Convert.ToSingle(de.Value.ToString());
                        }
                    }
                }
            }
            return acc_money;
        }
        /// <summary>
        /// Runs Select_Acc_MemberPay_Bank. If the statement returns one row, its "money" value is
        /// the whole answer.
        /// </summary>
        public float Select_Acc_MemberPay_Bank(THAccounts hAccounts)
        {
            float acc_money = 0;
            IList<Hashtable> list = ExecuteQueryForList<Hashtable>("THAccountsMap.Select_Acc_MemberPay_Bank", hAccounts);

            foreach (var item in list)
            {
                foreach (DictionaryEntry de in item)
                {
                    if (de.Key.Equals("money"))
                    {
                        if (de.Value == null)
                        {
                            return acc_money;
                        }
                        else
                        {
                            acc_money = Convert.ToSingle(de.Value.ToString());
                        }
                    }
                }
            }
            return acc_money;
        }
        /// <summary>
        /// Runs Select_Acc_Cash, and a null "money" value returns the amount read so far.
        /// </summary>
        public float Select_Acc_Cash(THAccounts hAccounts)
        {
            float acc_money = 0;
            IList<Hashtable> list = ExecuteQueryForList<Hashtable>("THAccountsMap.Select_Acc_Cash", hAccounts);

            foreach (var item in list)
            {
                foreach (DictionaryEntry de in item)
                {
                    if (de.Key.Equals("money"))
                    {
                        if (de.Value == null)
                        {
                            return acc_money;
                        }
                        else
                        {
                            acc_money = Convert.ToSingle(de.Value.ToString());
                        }
                    }
                }
            }
            return acc_money;
        }
        /// <summary>
        /// Runs Select_Acc_Bank with the shared reduction.
        /// </summary>
        public float Select_Acc_Bank(THAccounts hAccounts)
        {
            float acc_money = 0;
            IList<Hashtable> list = ExecuteQueryForList<Hashtable>("THAccountsMap.Select_Acc_Bank", hAccounts);

            foreach (var item in list)
            {
                foreach (DictionaryEntry de in item)
                {
                    if (de.Key.Equals("money"))
                    {
                        if (de.Value == null)
                        {
                            return acc_money;
                        }
                        else
                        {
                            acc_money = Convert.ToSingle(de.Value.ToString());
                        }
                    }
                }
            }
            return acc_money;
        }

        /// <summary>
        /// Runs Select_Acc_Other with the shared reduction.
        /// </summary>
        public float Select_Acc_Other(THAccounts hAccounts)
        {
            float acc_money = 0;
            IList<Hashtable> list = ExecuteQueryForList<Hashtable>("THAccountsMap.Select_Acc_Other", hAccounts);

            foreach (var item in list)
            {
                foreach (DictionaryEntry de in item)
                {
                    if (de.Key.Equals("money"))
                    {
                        if (de.Value == null)
                        {
                            return acc_money;
                        }
                        else
                        {
                            acc_money = Convert.ToSingle(de.Value.ToString());
                        }
                    }
                }
            }
            return acc_money;
        }

        /// <summary>
        /// Runs Select_Acc_ThirdParty with the shared reduction.
        /// </summary>
        public float Select_Acc_ThirdParty(THAccounts hAccounts)
        {
            float acc_money = 0;
            IList<Hashtable> list = ExecuteQueryForList<Hashtable>("THAccountsMap.Select_Acc_ThirdParty", hAccounts);

            foreach (var item in list)
            {
                foreach (DictionaryEntry de in item)
                {
                    if (de.Key.Equals("money"))
                    {
                        if (de.Value == null)
                        {
                            return acc_money;
                        }
                        else
                        {
                            acc_money = Convert.ToSingle(de.Value.ToString());
                        }
                    }
                }
            }
            return acc_money;
        }
        /// <summary>
        /// The Select_Cash_ family mirrors the Select_Acc_ methods above statement for statement,
        /// with the same reduction and the same 0 result for an empty query.
        /// </summary>
        public float Select_Cash_Room(THAccounts hAccounts)
        {
            float cash_money = 0;
            IList<Hashtable> list = ExecuteQueryForList<Hashtable>("THAccountsMap.Select_Cash_Room", hAccounts);

            foreach (var item in list)
            {
                foreach (DictionaryEntry de in item)
                {
                    if (de.Key.Equals("money"))
                    {
                        if (de.Value == null)
                        {
                            return cash_money;
                        }
                        else
                        {
                            cash_money = Convert.ToSingle(de.Value.ToString());
                        }
                    }
                }
            }
            return cash_money;
        }
        /// <summary>
        /// Runs Select_Cash_Consumption, with last non-null value wins.
        /// </summary>
        public float Select_Cash_Consumption(THAccounts hAccounts)
        {
            float cash_money = 0;
            IList<Hashtable> list = ExecuteQueryForList<Hashtable>("THAccountsMap.Select_Cash_Consumption", hAccounts);

            foreach (var item in list)
            {
                foreach (DictionaryEntry de in item)
                {
                    if (de.Key.Equals("money"))
                    {
                        if (de.Value == null)
                        {
                            return cash_money;
                        }
                        else
                        {
                            cash_money = Convert.ToSingle(de.Value.ToString());
                        }
                    }
                }
            }
            return cash_money;
        }
        /// <summary>
        /// Runs Select_Cash_MemberPay, where a null value stops the scan.
        /// </summary>
        public float Select_Cash_MemberPay(THAccounts hAccounts)
        {
            float cash_money = 0;
            IList<Hashtable> list = ExecuteQueryForList<Hashtable>("THAccountsMap.Select_Cash_MemberPay", hAccounts);

            foreach (var item in list)
            {
                foreach (DictionaryEntry de in item)
                {
                    if (de.Key.Equals("money"))
                    {
                        if (de.Value == null)
                        {
                            return cash_money;
                        }
                        else
                        {
                            cash_money = Convert.ToSingle(de.Value.ToString());
                        }
                    }
                }
            }
            return cash_money;
        }
        /// <summary>
        /// Runs Select_Cash_Cash with the shared reduction.
        /// </summary>
        public float Select_Cash_Cash(THAccounts hAccounts)
        {
            float cash_money = 0;
            IList<Hashtable> list = ExecuteQueryForList<Hashtable>("THAccountsMap.Select_Cash_Cash", hAccounts);

            foreach (var item in list)
            {
                foreach (DictionaryEntry de in item)
                {
                    if (de.Key.Equals("money"))
                    {
                        if (de.Value == null)
                        {
                            return cash_money;
                        }
                        else
                        {
                            cash_money = Convert.ToSingle(de.Value.ToString());
                        }
                    }
                }
            }
            return cash_money;
        }
        /// <summary>
        /// Runs Select_Cash_Bank with the shared reduction.
        /// </summary>
        public float Select_Cash_Bank(THAccounts hAccounts)
        {
            float cash_money = 0;
            IList<Hashtable> list = ExecuteQueryForList<Hashtable>("THAccountsMap.Select_Cash_Bank", hAccounts);

            foreach (var item in list)
            {
                foreach (DictionaryEntry de in item)
                {
                    if (de.Key.Equals("money"))
                    {
                        if (de.Value == null)
                        {
                            return cash_money;
                        }
                        else
                        {
                            cash_money = Convert.ToSingle(de.Value.ToString());
                        }
                    }
                }
            }
            return cash_money;
        }

        /// <summary>
        /// Runs Select_Cash_Other with the shared reduction.
        /// </summary>
        public float Select_Cash_Other(THAccounts hAccounts)
        {
            float cash_money = 0;
            IList<Hashtable> list = ExecuteQueryForList<Hashtable>("THAccountsMap.Select_Cash_Other", hAccounts);

            foreach (var item in list)
            {
                foreach (DictionaryEntry de in item)
                {
                    if (de.Key.Equals("money"))
                    {
                        if (de.Value == null)
                        {
                            return cash_money;
                        }
                        else
                        {
                            cash_money = Convert.ToSingle(de.Value.ToString());
                        }
                    }
                }
            }
            return cash_money;
        }
        /// <summary>
        /// Runs Select_Cash_ThirdParty with the shared reduction.
        /// </summary>
        public float Select_Cash_ThirdParty(THAccounts hAccounts)
        {
            float cash_money = 0;
            IList<Hashtable> list = ExecuteQueryForList<Hashtable>("THAccountsMap.Select_Cash_ThirdParty", hAccounts);

            foreach (var item in list)
            {
                foreach (DictionaryEntry de in item)
                {
                    if (de.Key.Equals("money"))
                    {
                        if (de.Value == null)
                        {
                            return cash_money;
                        }
                        else
                        {
                            cash_money = Convert.ToSingle(de.Value.ToString());
                        }
                    }
                }
            }
            return cash_money;
        }
        public IList<Hashtable> Select_Acc_Report(THAccounts hAccounts)
        {
            // Returns the Select_Acc_Report rows unchanged. Callers read the columns by their
            // Hashtable keys.
            return ExecuteQueryForList<Hashtable>("THAccountsMap.Select_Acc_Report", hAccounts);
        }
        public IList<Hashtable> Select_Cash_Report(THAccounts hAccounts)
        {
            // Same as Select_Acc_Report, using the Select_Cash_Report statement.
            return ExecuteQueryForList<Hashtable>("THAccountsMap.Select_Cash_Report", hAccounts);
        }
        public IList<Hashtable> Select_Cash_Report_Group(THAccounts hAccounts)
        {
            // Group variant of the cash report. It takes the same THAccounts parameter and returns
            // rows unchanged.
            return ExecuteQueryForList<Hashtable>("THAccountsMap.Select_Cash_Report_Group", hAccounts);
        }
        public IList<Hashtable> Select_Cash_Report_Group_Room(THAccounts hAccounts)
        {
            // Group room variant, with the same parameter and unchanged rows.
            return ExecuteQueryForList<Hashtable>("THAccountsMap.Select_Cash_Report_Group_Room", hAccounts);
        }

        /// <summary>
        /// Unlike the other amount methods, this one adds up every non-null "money" value across
        /// all rows. For example, rows holding 10, null and 2.5 give 12.5, and no rows give 0.
        /// </summary>
        public float Select_Acc_Attr_pay(THAccounts hAccounts)
        {
            float acc_money = 0;
            IList<Hashtable> list = ExecuteQueryForList<Hashtable>("THAccountsMap.Select_Acc_Attr_pay", hAccounts);

            foreach (var item in list)
            {
                foreach (DictionaryEntry de in item)
                {
                    if (de.Key.Equals("money"))
                    {
                        if (de.Value == null)
                        {
                            // continue skips only this null entry, and the scan carries on,
                            // whereas the other helpers return at the first null.
                            continue;
                        }
                        else
                        {
                            // Each value is parsed from its string form in the current culture,
                            // and the total builds up in float precision.
                            acc_money += Convert.ToSingle(de.Value.ToString());
                        }
                    }
                }
            }
            return acc_money;
        }

        public List<Hashtable> SearchHAccounts_OrderByMem(THAccounts hAccounts)
        {
            // Returns Hashtable rows, and the List<Hashtable> cast needs the base helper to return
            // that exact type.
            return (List<Hashtable>)ExecuteQueryForList<Hashtable>("THAccountsMap.SearchHAccounts_OrderByMem", hAccounts);
        }


        public List<Hashtable> SelectMinConsumeDate(THAccounts hAccounts)
        {
            // Same cast rule, with the SelectMinConsumeDate statement.
            return (List<Hashtable>)ExecuteQueryForList<Hashtable>("THAccountsMap.SelectMinConsumeDate", hAccounts);
        }

        /// <summary>
        /// 每月房态总结
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public List<Hashtable> QueryBusinessReport(THAccounts hAccounts)
        {
            // Same cast rule, with the QueryBusinessReport statement.
            return (List<Hashtable>)ExecuteQueryForList<Hashtable>("THAccountsMap.QueryBusinessReport", hAccounts);
        }
        /// <summary>
        /// 每月房态总结
        /// </summary>
        /// <param name="u_hash"></param>
        /// <returns></returns>
        public List<Hashtable> QueryBusinessReport_qly(Hashtable u_hash)
        {
            // Takes a Hashtable instead of a THAccounts, so the statement reads its inputs from
            // the keys the caller puts in u_hash.
            return (List<Hashtable>)ExecuteQueryForList<Hashtable>("THAccountsMap.QueryBusinessReport_qly", u_hash);
        }

        /// <summary>
        /// 按客人统计--查询
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public List<Hashtable> QueryAnalysisByGuestRpt(THAccounts hAccounts)
        {
            // The statement id starts with "Search" even though the method name starts with
            // "Query". The same holds for the four analysis methods below.
            return (List<Hashtable>)ExecuteQueryForList<Hashtable>("THAccountsMap.SearchAnalysisByGuestRpt", hAccounts);
        }
        /// <summary>
        /// 按会员统计--查询
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public List<Hashtable> QueryAnalysisByMemberRpt(THAccounts hAccounts)
        {
            // Same pattern as QueryAnalysisByGuestRpt, using SearchAnalysisByMemberRpt.
            return (List<Hashtable>)ExecuteQueryForList<Hashtable>("THAccountsMap.SearchAnalysisByMemberRpt", hAccounts);
        }
        /// <summary>
        /// 按单位统计--查询
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public List<Hashtable> QueryAnalysisByUnitRpt(THAccounts hAccounts)
        {
            // Same pattern, using SearchAnalysisByUnitRpt.
            return (List<Hashtable>)ExecuteQueryForList<Hashtable>("THAccountsMap.SearchAnalysisByUnitRpt", hAccounts);
        }
        /// <summary>
        /// 按媒体统计--查询
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public List<Hashtable> QueryAnalysisByMediRpt(THAccounts hAccounts)
        {
            // Same pattern, using SearchAnalysisByMediRpt.
            return (List<Hashtable>)ExecuteQueryForList<Hashtable>("THAccountsMap.SearchAnalysisByMediRpt", hAccounts);
        }
        /// <summary>
        /// 按标准统计--查询
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public List<Hashtable> QueryAnalysisByStandandRpt(THAccounts hAccounts)
        {
            // Same pattern, using SearchAnalysisByStandandRpt.
            return (List<Hashtable>)ExecuteQueryForList<Hashtable>("THAccountsMap.SearchAnalysisByStandandRpt", hAccounts);
        }
        #region 呈报表

        public List<Hashtable> SelectInvoicedDetailAccounts(THAccounts hAccounts)
        {
            // Returns the invoiced detail rows unchanged, with the List<Hashtable> cast rule.
            return (List<Hashtable>)ExecuteQueryForList<Hashtable>("THAccountsMap.SelectInvoicedDetailAccounts", hAccounts);
        }
        public List<Hashtable> SelectInvoicedSummaryAccounts(THAccounts hAccounts)
        {
            // Summary counterpart of SelectInvoicedDetailAccounts, using the same parameter type.
            return (List<Hashtable>)ExecuteQueryForList<Hashtable>("THAccountsMap.SelectInvoicedSummaryAccounts", hAccounts);
        } 
        #endregion

        public List<Hashtable> SelectF2F_Qly(Hashtable hAccounts)
        {
            // Like QueryBusinessReport_qly, the parameter object is a Hashtable, not a THAccounts.
            return (List<Hashtable>)ExecuteQueryForList<Hashtable>("THAccountsMap.SelectF2F_Qly", hAccounts);
        }

        #region 新呈报表

        /// <summary>
        /// 现金流明细报表
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        public IList<CashFlowDetails> SelectCashFlowDetails(ReportInPutPar rip)
        {
            // Rows are mapped to CashFlowDetails objects, and the IList is returned without a
            // cast, so the List cast rule does not apply here.
            return this.ExecuteQueryForList<CashFlowDetails>("THAccountsMap.SelectCashFlowDetails", rip);
        }

        /// <summary>
        /// 前台结算明细报表
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        public IList<CashFlowDetails> SelectFrontSettlementDetails(ReportInPutPar rip)
        {
            // Shares the CashFlowDetails result type with the cash-flow report, so both reports
            // have the same row shape.
            return this.ExecuteQueryForList<CashFlowDetails>("THAccountsMap.SelectFrontSettlementDetails", rip);
        }

        /// <summary>
        /// 酒店销售人员业绩统计
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        public IList<SalesStaffPerformance> SelectSalesStaffPerformance(ReportInPutPar rip)
        {
            // Takes a ReportInPutPar like the other new reports and returns SalesStaffPerformance
            // rows.
            return this.ExecuteQueryForList<SalesStaffPerformance>("THAccountsMap.SelectSalesStaffPerformance", rip);
        }

        /// <summary>
        /// 单位账单统计
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        public IList<UnitBillSummary> SelectUnitBillSummary(ReportInPutPar rip)
        {
            // Returns UnitBillSummary rows. SelectMediBillSummary uses the same type.
            return this.ExecuteQueryForList<UnitBillSummary>("THAccountsMap.SelectUnitBillSummary", rip);
        }
        /// <summary>
        /// 媒体账单统计
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        public IList<UnitBillSummary> SelectMediBillSummary(ReportInPutPar rip)
        {
            // Reuses UnitBillSummary for a different statement, so both bill reports share one row
            // shape.
            return this.ExecuteQueryForList<UnitBillSummary>("THAccountsMap.SelectMediBillSummary", rip);
        }

        /// <summary>
        /// 单位消费明细报表
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        public IList<MemberConsumptionRankingDetails> SelectUnitDetail(ReportInPutPar rip)
        {
            // The result rows are MemberConsumptionRankingDetails objects, even though the
            // statement is SelectUnitDetail.
            return this.ExecuteQueryForList<MemberConsumptionRankingDetails>("THAccountsMap.SelectUnitDetail", rip);
        }

        /// <summary>
        /// 单位消费汇总
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        public IList<UnitConsumeSummary> SelectUnitConsumeSummary(ReportInPutPar rip)
        {
            // Returns UnitConsumeSummary rows. SelectMediConsumeSummary reuses that type.
            return this.ExecuteQueryForList<UnitConsumeSummary>("THAccountsMap.SelectUnitConsumeSummary", rip);
        }
        /// <summary>
        /// 媒体消费汇总
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        public IList<UnitConsumeSummary> SelectMediConsumeSummary(ReportInPutPar rip)
        {
            // Same row type as SelectUnitConsumeSummary, filled by the SelectMediConsumeSummary
            // statement.
            return this.ExecuteQueryForList<UnitConsumeSummary>("THAccountsMap.SelectMediConsumeSummary", rip);
        }
        /// <summary>
        /// 佣金按年报表
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        IList<CommChildReport> IHAccountsDao.SelectCommChildReport(ReportInPutPar rip)
        {
                // Because this is an explicit interface implementation, the method cannot be
                // called on an HAccountsDao variable; the caller must go through IHAccountsDao.
                return this.ExecuteQueryForList<CommChildReport>("THAccountsMap.SelectCommChildReport", rip);
        }

        public IList<MemberSettlementMonthReport> SelectMemberSettlementMonthReport(ReportInPutPar rip)
        {
            // Maps the rows to MemberSettlementMonthReport objects, using the same ReportInPutPar
            // input as the other new reports.
            return this.ExecuteQueryForList<MemberSettlementMonthReport>("THAccountsMap.SelectMemberSettlementMonthReport", rip);
        }


        public List<THAccounts> SearchHAccountsByRed(THAccounts hAccounts)
        {
            // Returns THAccounts objects, not Hashtables, and the List<THAccounts> cast rule
            // applies.
            return (List<THAccounts>)ExecuteQueryForList<THAccounts>("THAccountsMap.SelectTHAccountsByRed", hAccounts);
        }

        #endregion
    }
}
