/*
 * Unit account records are queried and maintained through the THUnitAccountMap statements, which
 * return THUnitAccount models, UnitResultPara report rows or Hashtable rows. Four report queries
 * take a UnitInPara and return UnitResultPara lists. The paged methods share one split: a null
 * PageUtil runs the statement unpaged. Otherwise most of them call QueryForListWithPage with an
 * "id  desc" order and a row range taken from the PageUtil, passing its total-count field by ref;
 * QueryHUnitAccountPage uses the offset-and-size overload instead. Updates report success as a
 * bool, while SaveHUnitAccount returns the new key itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.DataAccess.Hotel;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.NewModel.Hotel;
namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HUnitAccountDao: BaseDao, IHUnitAccountDao
    {

        /// <summary>
        /// 多个条件查询 
        ///</summary>
        ///<param name="hUnitAccount">模型类</param>
        ///<returns>返回实体集合list</returns>
        public List<THUnitAccount> SearchHUnitAccount(THUnitAccount hUnitAccount)
        {
            // Runs the same statement as the THUnitAccount overload of SearchHUnitAccountPage, but
            // never paged.
            return (List<THUnitAccount>)this.ExecuteQueryForList<THUnitAccount>("THUnitAccountMap.SelectTHUnitAccount", hUnitAccount);
        }
        /// <summary>
        /// 查询单位结算明细
        /// </summary>
        /// <param name="hasTable"></param>
        /// <returns></returns>
        public List<UnitResultPara> SelectUnitUnSettleAccountList(UnitInPara hasTable)
        {
            // Maps each row to UnitResultPara using a UnitInPara filter. This query and the next
            // three differ only in statement id.
            return (List<UnitResultPara>)this.ExecuteQueryForList<UnitResultPara>("THUnitAccountMap.SelectUnitUnSettleAccountList", hasTable);
        }

        /// <summary>
        /// 查询单位结账明细
        /// </summary>
        /// <param name="hasTable"></param>
        /// <returns></returns>
        public List<UnitResultPara> SelectUnitSettleAccountList(UnitInPara hasTable)
        {
            return (List<UnitResultPara>)this.ExecuteQueryForList<UnitResultPara>("THUnitAccountMap.SelectUnitSettleAccountList", hasTable);
        }

        /// <summary>
        /// 查询单位挂账明细
        /// </summary>
        /// <param name="hasTable"></param>
        /// <returns></returns>
        public List<UnitResultPara> SelectUnitGuaDetail(UnitInPara hasTable)
        {
            return (List<UnitResultPara>)this.ExecuteQueryForList<UnitResultPara>("THUnitAccountMap.SelectUnitGuaDetail", hasTable);
        }
        /// <summary>
        /// 查询医院挂账明细
        /// </summary>
        /// <param name="hasTable"></param>
        /// <returns></returns>
        public List<UnitResultPara> SelectMediGuaDetail(UnitInPara hasTable)
        {
            // The last of the four UnitResultPara report queries; none of them is paged.
            return (List<UnitResultPara>)this.ExecuteQueryForList<UnitResultPara>("THUnitAccountMap.SelectMediGuaDetail", hasTable); 

        }
        /// <summary>
        /// Returns SelectUnitAccount rows as Hashtables. SelectUnitAccountPage runs the same
        /// statement with paging.
        /// </summary>
        public IList<Hashtable> SelectUnitAccount(THUnitAccount hUnitAccount)
        { 
            return this.ExecuteQueryForList<Hashtable>("THUnitAccountMap.SelectUnitAccount", hUnitAccount);
        }

        public IList<Hashtable> SelectUnitAccountPage(THUnitAccount hUnitAccount, PageUtil pageUtil)
        {
            // A null PageUtil falls back to the unpaged call, so the result matches
            // SelectUnitAccount.
            if (pageUtil == null)
            {
                return this.ExecuteQueryForList<Hashtable>("THUnitAccountMap.SelectUnitAccount", hUnitAccount);
            }
            // Passes "id  desc" as the sort, with a lower bound of start+1 and an upper bound of
            // start+Pagesize. If getStartRow gives 20 and Pagesize is 10, the bounds are 21 and
            // 30. Passing pageUtil._totalCount by ref lets the helper write the overall count into
            // the caller's PageUtil.
            return this.QueryForListWithPage<Hashtable>("THUnitAccountMap.SelectUnitAccount", hUnitAccount, "id  desc", pageUtil.getStartRow(pageUtil.PageIndex) + 1, pageUtil.getStartRow(pageUtil.PageIndex) + pageUtil.Pagesize, ref  pageUtil._totalCount);

        }

        /// <summary>
        /// 单位挂账 查询单位账户汇总
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <returns></returns>
        public IList<Hashtable> SelectUnitTotalAccount(THUnitAccount hUnitAccount)
        { 
            // Totals come from the SelectUnitTotalAccList statement, unpaged, one Hashtable per
            // row.
            return this.ExecuteQueryForList<Hashtable>("THUnitAccountMap.SelectUnitTotalAccList", hUnitAccount);
        }
        
        /// <summary>
        /// 根据键值对条件查询 
        ///</summary>
        /// <param name="hasTable"></param>
        /// <returns>返值实体的集合</returns>
        public IList<Hashtable> QueryHUnitAccount(Hashtable hasTable)
        {
            // Takes a caller-built Hashtable rather than a model, so its keys must match the
            // statement's parameter names. QueryHUnitAccountPage runs the same statement with
            // paging.
            return this.ExecuteQueryForList<Hashtable>("THUnitAccountMap.QueryTHUnitAccount", hasTable);
        }


        ///<summary>
        /// 根据ID删除对象
        /// </summary>
        /// <param name="hUnitAccount">模型类</param>
        /// <returns>返回bool</returns>
        public bool DeleteHUnitAccount(THUnitAccount hUnitAccount)
        {
            // The bool reflects only the affected-row count, converted by Utils.inttobool.
            int rows = this.ExecuteDelete("THUnitAccountMap.DeleteTHUnitAccount", hUnitAccount);
            return Utils.inttobool(rows);
        }
        ///<summary>
        /// 根据ID更新对象
        /// </summary>
        /// <param name="hUnitAccount">模型类</param>
        /// <returns>返回bool</returns>
        public bool UpdateHUnitAccount(THUnitAccount hUnitAccount)
        {
            int rows = this.ExecuteUpdate("THUnitAccountMap.UpdateTHUnitAccount", hUnitAccount);
            return Utils.inttobool(rows);
        }
        ///<summary>
        /// 更改挂账记录状态
        /// </summary>
        /// <param name="hUnitAccount">模型类</param>
        /// <returns>返回bool</returns>
        public bool UpdateHUnitAccState(THUnitAccount hUnitAccount)
        {
            // Uses a different statement id from UpdateHUnitAccount on the same THUnitAccount
            // parameter. Which columns change is set by UpdateHUnitAccState, not here.
            int rows = this.ExecuteUpdate("THUnitAccountMap.UpdateHUnitAccState", hUnitAccount);
            return Utils.inttobool(rows);
        }


        ///<summary>
        /// 更改挂账记录BOOKCODE
        /// </summary>
        /// <param name="hUnitAccount">模型类</param>
        /// <returns>返回bool</returns>
        public bool UpdateHUnitBookCodeToNull(THUnitAccount hUnitAccount)
        {
            // A targeted update; what it sets is defined by the UpdateTHUnitBookCodeToNull
            // statement. The result is the affected-row count converted to a bool.
            int rows = this.ExecuteUpdate("THUnitAccountMap.UpdateTHUnitBookCodeToNull", hUnitAccount);
            return Utils.inttobool(rows);
        }


        /// <summary>
        ///更新原挂账账号ISUSED为2（已使用）
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <returns></returns>
        public bool UpdateHUnitOldAccount(THUnitAccount hUnitAccount)
        {
            // Another targeted update on the same model type; its bool comes from the affected-row
            // count as well.
            int rows = this.ExecuteUpdate("THUnitAccountMap.UpdateTHUnitOldAccount", hUnitAccount);
            return Utils.inttobool(rows);
        }
        ///<summary>
        /// 插入新对象，返回long主键ID
        /// </summary>
        /// <param name="hUnitAccount">模型类</param>
        /// <returns>返回long</returns>
        public Int64 SaveHUnitAccount(THUnitAccount hUnitAccount)
        {
            // Unlike the bool-returning Save methods, this hands the inserted key back to the
            // caller. The unboxing cast requires the helper to return a boxed Int64.
            return (Int64)this.ExecuteInsert("THUnitAccountMap.InsertTHUnitAccount", hUnitAccount);
        }
        /// <summary>
        /// 多个条件查询 
        ///</summary>
        ///<param name="hUnitAccount">模型类</param>
        ///<returns>返回实体集合list</returns>
        public List<THUnitAccount> SearchHUnitAccountPage(THUnitAccount hUnitAccount, PageUtil pageUtil)
        {
            // A null PageUtil runs SelectTHUnitAccount unpaged, the same as SearchHUnitAccount.
            if (pageUtil == null)
            {
                return (List<THUnitAccount>)this.ExecuteQueryForList<THUnitAccount>("THUnitAccountMap.SelectTHUnitAccount", hUnitAccount);
            }
            // Pages the same way as SelectUnitAccountPage: id descending, bounds start+1 to
            // start+Pagesize, and the total count passed by ref.
            return (List<THUnitAccount>)this.QueryForListWithPage<THUnitAccount>("THUnitAccountMap.SelectTHUnitAccount", hUnitAccount, "id  desc", pageUtil.getStartRow(pageUtil.PageIndex) + 1, pageUtil.getStartRow(pageUtil.PageIndex) + pageUtil.Pagesize, ref  pageUtil._totalCount);
        }
        /// <summary>
        /// 单位账户 账户单位名称模糊搜索
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        public List<THUnitAccount> SearchHAccountByUnitNamePage(THUnitAccount hUnitAccount, PageUtil pageUtil)
        {
            // Same null-or-paged split, over the SelectTHUnitAccountByUnitName statement.
            if (pageUtil == null)
            {
                return (List<THUnitAccount>)this.ExecuteQueryForList<THUnitAccount>("THUnitAccountMap.SelectTHUnitAccountByUnitName", hUnitAccount);
            }
            return (List<THUnitAccount>)this.QueryForListWithPage<THUnitAccount>("THUnitAccountMap.SelectTHUnitAccountByUnitName", hUnitAccount, "id  desc", pageUtil.getStartRow(pageUtil.PageIndex) + 1, pageUtil.getStartRow(pageUtil.PageIndex) + pageUtil.Pagesize, ref  pageUtil._totalCount);
        }
        /// <summary>
        /// 单位账户 医院账户模糊搜索
        /// </summary>
        /// <returns></returns>
        public List<THUnitAccount> SearchMediAccountByMediNamePage(THUnitAccount hUnitAccount, PageUtil pageUtil)
        {
            // Same null-or-paged split, over the SelectTHMediAccountByMediName statement.
            if (pageUtil == null)
            {
                return (List<THUnitAccount>)this.ExecuteQueryForList<THUnitAccount>("THUnitAccountMap.SelectTHMediAccountByMediName", hUnitAccount);
            }
            return (List<THUnitAccount>)this.QueryForListWithPage<THUnitAccount>("THUnitAccountMap.SelectTHMediAccountByMediName", hUnitAccount, "id  desc", pageUtil.getStartRow(pageUtil.PageIndex) + 1, pageUtil.getStartRow(pageUtil.PageIndex) + pageUtil.Pagesize, ref  pageUtil._totalCount);
        }

        public IList<Hashtable> QueryHUnitAccountPage(Hashtable hasTable, PageUtil pageUtil)
        {
            // Paging here uses the offset-and-size overload: the start row from getStartRow, then
            // Pagesize. No sort string or total-count field is passed, so this call cannot fill
            // pageUtil._totalCount.
            if (pageUtil == null)
            {
                return this.ExecuteQueryForList<Hashtable>("THUnitAccountMap.QueryTHUnitAccount", hasTable);
            }
            return this.ExecuteQueryForList<Hashtable>("THUnitAccountMap.QueryTHUnitAccount", hasTable, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
             
        }
        /// <summary>
        /// 查询挂账转收账数据
        /// </summary>
        /// <param name="hasTable"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        public IList<Hashtable> SearchHUnitAccountPage(Hashtable hasTable, PageUtil pageUtil)
        {
            // A null PageUtil returns all rows of SelectUnitAccountList.
            if (pageUtil == null)
            {
                return this.ExecuteQueryForList<Hashtable>("THUnitAccountMap.SelectUnitAccountList", hasTable);
            }
            // Paged with id descending and the total count passed by ref, as in the other
            // QueryForListWithPage calls.
            return this.QueryForListWithPage<Hashtable>("THUnitAccountMap.SelectUnitAccountList", hasTable, "id  desc", pageUtil.getStartRow(pageUtil.PageIndex) + 1, pageUtil.getStartRow(pageUtil.PageIndex) + pageUtil.Pagesize, ref  pageUtil._totalCount);

        }
        /// <summary>
        /// 挂账转收账查询条件（根据红冲标识）
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <returns></returns>
        public IList<Hashtable> SearchHUnitAccountByRed(THUnitAccount hUnitAccount)
        {
            // The filter comes from the THUnitAccount model, and the unpaged rows come back as
            // Hashtables from SelectUnitAccountByRed.
            return this.ExecuteQueryForList<Hashtable>("THUnitAccountMap.SelectUnitAccountByRed", hUnitAccount);

        }
    }
}
