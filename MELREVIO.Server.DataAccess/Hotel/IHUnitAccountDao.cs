/*
 * Defines access to THUnitAccount records and related statements, mixing three parameter styles.
 * The THUnitAccount model is used for most calls, and UnitInPara is used for the lookups that
 * return UnitResultPara lists. Raw Hashtables are used by the Query methods and by one overload of
 * SearchHUnitAccountPage. Paged variants take a PageUtil next to the filter, and SaveHUnitAccount
 * returns a long while every other write returns a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.NewModel.Hotel;

namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHUnitAccountDao

    {
        List<THUnitAccount> SearchHUnitAccount(THUnitAccount hUnitAccount);
        
        /// <summary>
        /// 查询未结账的单位信息
        /// </summary>
        /// <param name="hasTable"></param>
        /// <returns></returns>
        List<UnitResultPara> SelectUnitUnSettleAccountList(UnitInPara hasTable);
        /// <summary>
        /// 查询已结账的单位信息
        /// </summary>
        /// <param name="hasTable"></param>
        /// <returns></returns>
        List<UnitResultPara> SelectUnitSettleAccountList(UnitInPara hasTable);
        /// <summary>
        /// 查询单位挂账信息
        /// </summary>
        /// <param name="hasTable"></param>
        /// <returns></returns>
        List<UnitResultPara> SelectUnitGuaDetail(UnitInPara hasTable);

        /// <summary>
        /// 查询媒体挂账信息
        /// </summary>
        /// <param name="hasTable"></param>
        /// <returns></returns>
        List<UnitResultPara> SelectMediGuaDetail(UnitInPara hasTable);
        /// <summary>
        /// Takes the model but returns Hashtable rows; SelectUnitAccountPage and
        /// SelectUnitTotalAccount below follow the same return shape.
        /// </summary>
        IList<Hashtable> SelectUnitAccount(THUnitAccount hUnitAccount);
        /// <summary>
        /// 分页显挂帐单账
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        IList<Hashtable> SelectUnitAccountPage(THUnitAccount hUnitAccount, PageUtil pageUtil);
        /// <summary>
        /// 查询单位挂账总帐
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <returns></returns>
        IList<Hashtable> SelectUnitTotalAccount(THUnitAccount hUnitAccount);
        /// <summary>
        /// This is the typed paged search; the two calls below share the model-plus-PageUtil shape.
        /// SearchHUnitAccountPage is also overloaded further down with a Hashtable form that
        /// returns Hashtable rows.
        /// </summary>
        List<THUnitAccount> SearchHUnitAccountPage(THUnitAccount hUnitAccount, PageUtil pageUtil);
        List<THUnitAccount> SearchHAccountByUnitNamePage(THUnitAccount hUnitAccount, PageUtil pageUtil);
        List<THUnitAccount> SearchMediAccountByMediNamePage(THUnitAccount hUnitAccount, PageUtil pageUtil);
        /// <summary>
        /// Takes a Hashtable of parameters rather than a model, so its keys must match what the
        /// implementation reads. The next call is the same query with a PageUtil added.
        /// </summary>
        IList<Hashtable> QueryHUnitAccount(Hashtable hasTable);
        IList<Hashtable> QueryHUnitAccountPage(Hashtable hasTable,PageUtil pageUtil);
        bool DeleteHUnitAccount(THUnitAccount hUnitAccount);
        bool UpdateHUnitAccount(THUnitAccount hUnitAccount);
        /// <summary>
        /// This is one of several narrower updates beside UpdateHUnitAccount, each taking the full
        /// model, so callers choose the variant by name.
        /// </summary>
        bool UpdateHUnitAccState(THUnitAccount hUnitAccount);
        bool UpdateHUnitBookCodeToNull(THUnitAccount hUnitAccount);//订房号设置为空
        bool UpdateHUnitOldAccount(THUnitAccount hUnitAccount);
        /// <summary>
        /// Returns a long rather than the bool that the other writes return, so callers get a
        /// numeric value back from the save.
        /// </summary>
        long SaveHUnitAccount(THUnitAccount hUnitAccount);
        /// <summary>
        /// 查询账单(给前台查询账单用)
        /// </summary>
        /// <param name="hasTable"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        IList<Hashtable> SearchHUnitAccountPage(Hashtable hasTable, PageUtil pageUtil);

        IList<Hashtable> SearchHUnitAccountByRed(THUnitAccount hUnitAccount);
    }
}
