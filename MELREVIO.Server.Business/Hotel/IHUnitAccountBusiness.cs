/*
 * Contract for THUnitAccount data covering plain, paged and grouped reads plus several targeted
 * updates. Reads return typed THUnitAccount lists, Hashtable rows, or UnitResultPara lists built
 * from a UnitInPara input, and paging is passed in as a PageUtil. SaveHUnitAccount returns a long,
 * unlike the other writes, which return bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;
using System.Collections;
using MELREVIO.Server.NewModel.Hotel;
namespace MELREVIO.Server.Business.Hotel
{
    public interface IHUnitAccountBusiness
    {
        List<THUnitAccount> SearchHUnitAccount(THUnitAccount  hUnitAccount);
        IList<Hashtable> SelectUnitAccount(THUnitAccount hUnitAccount);
        IList<Hashtable> SelectUnitAccountPage( THUnitAccount hUnitAccount,PageUtil pageUtil);
        /// <summary>
        /// 单位帐的所有未结账的数据
        /// </summary>
        List<UnitResultPara> SelectUnitUnSettleAccountList(UnitInPara hashtable);
        /// <summary>
        /// Takes and returns the same UnitInPara and UnitResultPara types as the unsettled and
        /// settled account lists.
        /// </summary>
        List<UnitResultPara> SelectUnitGuaDetail(UnitInPara hashtable);

        /// <summary>
        /// 媒体协议明细
        /// </summary>
        List<UnitResultPara> SelectMediGuaDetail(UnitInPara hashtable);
        List<UnitResultPara> SelectUnitSettleAccountList(UnitInPara hashtable);
        IList<Hashtable> SelectUnitTotalAccount(THUnitAccount hUnitAccount);
        List<THUnitAccount> SearchHUnitAccountPage(THUnitAccount hUnitAccount, PageUtil pageUtil);
        /// <summary>
        /// 媒体分组应收款统计
        /// </summary>
        List<THUnitAccount> SearchHAccountByUnitNamePage(THUnitAccount hUnitAccount, PageUtil pageUtil);
        /// <summary>
        /// 媒体的客源每笔账统计
        /// </summary>
        List<THUnitAccount> SearchMediAccountByMediNamePage(THUnitAccount hUnitAccount, PageUtil pageUtil);
        IList<Hashtable> QueryHUnitAccount(Hashtable hasTable);
        IList<Hashtable> QueryHUnitAccountPage(Hashtable hasTable, PageUtil pageUtil);
        bool DeleteHUnitAccount(THUnitAccount hUnitAccount);
        bool UpdateHUnitAccount(THUnitAccount hUnitAccount);
        /// <summary>
        /// Besides the general UpdateHUnitAccount there are three narrower updates, for state, book
        /// code to null and old account; each takes a THUnitAccount and returns a bool.
        /// </summary>
        bool UpdateHUnitAccState(THUnitAccount hUnitAccount);
        bool UpdateHUnitBookCodeToNull(THUnitAccount hUnitAccount);
        bool UpdateHUnitOldAccount(THUnitAccount hUnitAccount);
        long SaveHUnitAccount(THUnitAccount hUnitAccount);

        /// <summary>
        /// SearchHUnitAccountPage is overloaded: this form takes a Hashtable and returns Hashtable
        /// rows, while the other takes a THUnitAccount and returns typed records.
        /// </summary>
        IList<Hashtable> SearchHUnitAccountPage(Hashtable hasTable, PageUtil pageUtil);
        IList<Hashtable> SearchHUnitAccountByRed(THUnitAccount hUnitAccount);
    }
}
