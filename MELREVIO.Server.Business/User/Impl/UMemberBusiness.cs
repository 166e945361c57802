/*
 * Manages member records, mostly by forwarding each call to DataAccessFacade.UMemberDao and
 * returning its result. Overloads that also take a qly code and a hotel code write one HXmlUpdown
 * record per matched member through BusinessFacade.HXmlUpdownBusiness, and only when the qly code
 * is non-empty. These records are tagged HMEMBER, with action "1" on save, "3" on update and "2"
 * on delete. Save and update write their records only after the DAO reports success, while delete
 * writes them first. UpdateMemberBalance reads a member by account, adjusts two money fields and
 * sends the result through the syncing update.
 */
using System;
using System.Web;
using System.Collections;
using System.Collections.Generic;
using log4net;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Business.User.Impl;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;
namespace MELREVIO.Server.Business.User.Impl
{
    /// <summary>
    /// 会员表业务实现
    /// </summary>
    public class UMemberBusiness : BusinessDataAccessFacade, IUMemberBusiness
    {

        ///<summary>
        /// 查询
        /// </summary>
        /// <param name="uMember"></param>
        /// <returns>List</returns>
        public List<TUMember> SearchUMember(TUMember uMember)
        {
            return DataAccessFacade.UMemberDao.SearchUMember(uMember);
        }

        ///<summary>
        /// 查询第三方订房会员
        /// </summary>
        /// <param name="uMember"></param>
        /// <returns>List</returns>
        public IList<Hashtable> QueryUMember_third(TUMember uMember)
        {
            return DataAccessFacade.UMemberDao.QueryUMember_third(uMember);
        }

        ///<summary>
        /// 查询不分页Table
        /// </summary>
        /// <param name="uMember"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> QueryUMember(TUMember uMember)
        {
            return DataAccessFacade.UMemberDao.QueryUMember(uMember);
        }

        ///<summary>
        /// 删除
        /// </summary>
        /// <param name="uMember"></param>
        /// <returns>bool</returns>
        public bool DeleteUMember(TUMember uMember)
        {
            return DataAccessFacade.UMemberDao.DeleteUMember(uMember);
        }

        ///<summary>
        /// 删除
        /// </summary>
        /// <param name="uMember"></param>
        /// <returns>bool</returns>
        public bool DeleteUMember(TUMember uMember, string u_qlycode, string hotelcode)
        {
            // Upload records are written before the delete, because afterwards the matching
            // members could no longer be found to supply their Ids. They are written whatever the
            // delete then returns.
            if (!String.IsNullOrEmpty(u_qlycode))
            {
                List<TUMember> list = DataAccessFacade.UMemberDao.SearchUMember(uMember);
                if (list != null && list.Count > 0)
                {
                    foreach (TUMember tp in list)
                    {

                        THXmlUpdown docdto = new THXmlUpdown();
                        docdto.Hotelcode = hotelcode;
                        docdto.QlyHotelcode = u_qlycode;
                        // Action "2" tags a delete under HMEMBER, with one record per matched
                        // member Id.
                        this.BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown
                            (docdto, Models.Hotel.Bussinesstype.BusinessType.HMEMBER, "2", tp.Id.ToString(), string.Empty, string.Empty, string.Empty);
                    }
                }
            }
            return DataAccessFacade.UMemberDao.DeleteUMember(uMember);
           
        }


        ///<summary>
        /// 更新
        /// </summary>
        /// <param name="uMember"></param>
        /// <returns>bool</returns>
        public bool UpdateUMember(TUMember uMember)
        {
            return DataAccessFacade.UMemberDao.UpdateUMember(uMember);
        }

        ///<summary>
        /// 更新
        /// </summary>
        /// <param name="uMember"></param>
        /// <returns>bool</returns>
        public bool UpdateUMember(TUMember uMember,string u_qlycode,string hotelcode)
        {
            // Upload records follow only a successful update; on false the method returns at once.
            bool flag = DataAccessFacade.UMemberDao.UpdateUMember(uMember);
            if (flag)
            { 
            // When the member names a hotel other than the one passed in, that hotel is looked up
            // by its code and both codes are replaced, so the records go to the member's hotel.
            // For example, a call with "H01" for a member of "H02" uploads under H02 and H02's qly
            // code. A null HotelCode keeps the codes that were passed.
            if(uMember.HotelCode!=null && uMember.HotelCode!=hotelcode)
            {
   THHotel hotel = this.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = uMember.HotelCode }).Find(p => p.HotelCode == uMember.HotelCode);
            u_qlycode=hotel.QlyHotelCode;
            hotelcode=uMember.HotelCode;
            }

             // This check runs after the override above, so the qly code of the member's own hotel
             // decides whether any upload happens.
             if (!String.IsNullOrEmpty(u_qlycode))
                {
                    // The updated entity serves as the search filter to collect the Ids to report,
                    // and each member found gets an action "3" record.
                    List<TUMember> list = DataAccessFacade.UMemberDao.SearchUMember(uMember);
                    if (list != null && list.Count > 0)
                    {
                        foreach (TUMember tp in list)
                        {
                            THXmlUpdown docdto = new THXmlUpdown();
                            docdto.Hotelcode = hotelcode;
                            docdto.QlyHotelcode = u_qlycode;
                            this.BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown
                                (docdto, Models.Hotel.Bussinesstype.BusinessType.HMEMBER, "3", tp.Id.ToString(), string.Empty, string.Empty, string.Empty);
                        }
                    }
                }
            }
            return flag;
        }

        ///<summary>
        /// 会员余额增加 money（可为负）：充值总额与可用余额同加，并上传千里眼
        /// </summary>
        /// <param name="accNo">会员账号</param>
        /// <param name="money">金额</param>
        /// <param name="source">来源（如 "neibu" 本店结算）</param>
        /// <returns>bool</returns>
        public bool UpdateMemberBalance(string accNo, float money, string source, string u_qlycode, string hotelcode)
        {
            // Finds the member by account number and keeps only an exact AccNo match from the DAO
            // results; no match returns false with nothing written.
            TUMember member = DataAccessFacade.UMemberDao.SearchUMember(new TUMember { AccNo = accNo }).Find(m => m.AccNo == accNo);
            if (member == null)
            {
                return false;
            }
            // The update object carries only Id, HotelCode and the two adjusted sums, with each
            // null sum counted as zero. Example: TotalMoney 500, ConsumeMoney 200 and money 100
            // give 600 and 300; money -50 gives 450 and 150.
            TUMember update = new TUMember
            {
                Id = member.Id,
                HotelCode = member.HotelCode,
                TotalMoney = (member.TotalMoney ?? 0) + money,
                ConsumeMoney = (member.ConsumeMoney ?? 0) + money
            };
            // Routed through the syncing overload. Since HotelCode is the member's own, a
            // different hotelcode argument is replaced by the member's hotel there.
            return UpdateUMember(update, u_qlycode, hotelcode);
        }

        ///<summary>
        /// 保存
        /// </summary>
        /// <param name="uMember"></param>
        /// <returns>bool</returns>
        public long SaveUMember(TUMember uMember)
        {
          return   DataAccessFacade.UMemberDao.SaveUMember(uMember);
        }

        /// <summary>
        /// Syncing save: the DAO's long result is returned whether or not any records are written.
        /// </summary>
        public long SaveUMember(TUMember uMember, string u_qylcode, string hotelcode)
        {
            long flag = DataAccessFacade.UMemberDao.SaveUMember(uMember);
            // Any result above -1 counts as success, so 0 also leads on to the upload step, while
            // -1 or lower skips it.
            if (flag>-1)
            {
                if (!String.IsNullOrEmpty(u_qylcode))
                {
                    List<TUMember> list = DataAccessFacade.UMemberDao.SearchUMember(uMember);
                    if (list != null && list.Count > 0)
                    {
                        foreach (TUMember tp in list)
                        {
                            THXmlUpdown docdto = new THXmlUpdown();
                            docdto.Hotelcode = hotelcode;
                            docdto.QlyHotelcode = u_qylcode;
                            // Action "1" tags a save; each member found with the saved entity as
                            // the filter gets one record.
                            this.BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown
                                (docdto, Models.Hotel.Bussinesstype.BusinessType.HMEMBER, "1", tp.Id.ToString(), string.Empty, string.Empty, string.Empty);
                        }
                    }
                }
            }
            return flag;
        }

        ///<summary>
        /// 查询不分页Table
        /// </summary>
        /// <param name="uMember"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> QueryTuMemberHis(TUMember uMember)
        {
            return DataAccessFacade.UMemberDao.QueryTuMemberHis(uMember);
        }

        ///<summary>
        /// 查询不分页消费记录及明细
        /// </summary>
        /// <param name="uMember"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> QueryTuMembeRecharge(TUMember uMember)
        {
            return DataAccessFacade.UMemberDao.QueryTuMembeRecharge(uMember);
        }
        ///<summary>
        /// 查询不分页消费记录及明细
        /// </summary>
        /// <param name="uMember"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> QueryTuMembeConsume(TUMember uMember,PageUtil pageUtil)
        {
            return DataAccessFacade.UMemberDao.QueryTuMembeConsume(uMember,pageUtil);
        }

        ///<summary>
        /// 查询不分页销售记录及明细
        /// </summary>
        /// <param name="uMember"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> QueryTuMemberSales(TUMember uMember, PageUtil pageUtil)
        {
            return DataAccessFacade.UMemberDao.QueryTuMemberSales(uMember, pageUtil);
        }

        ///<summary>
        /// 查询不分页会员卡消费记录及明细
        /// </summary>
        /// <param name="uMember"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> QueryTuMembeCardConsume(TUMember uMember, PageUtil pageUtil)
        {
            return DataAccessFacade.UMemberDao.QueryTuMembeCardConsume(uMember, pageUtil);
        }

        ///<summary>
        /// 查询不分页Table
        /// </summary>
        /// <param name="uMember"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> QueryTUMember_qly(Hashtable uMember)
        {
            // Takes a Hashtable of conditions instead of a TUMember and returns the DAO's rows
            // unchanged.
            return DataAccessFacade.UMemberDao.QueryTUMember_qly(uMember);
        }

        ///<summary>
        /// 查询不分页Table
        /// </summary>
        /// <param name="uMember"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> QueryUMemberList(TUMember uMember,PageUtil pageUtil)
        {
            return DataAccessFacade.UMemberDao.QueryUMemberList(uMember, pageUtil);
        }
        /// <summary>
        /// 会员消费排行统计
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        public IList<NewModel.Member.MemberConsumptionRanking> QueryMemberConsumptionRanking(NewModel.Common.ReportInPutPar rip)
        {
            // The report queries take a ReportInPutPar and return typed NewModel rows rather than
            // Hashtables; this one returns ranking rows, and the next one returns their details.
            return DataAccessFacade.UMemberDao.QueryMemberConsumptionRanking(rip);
        }
        /// <summary>
        /// 会员公录明细表
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        public IList<NewModel.Member.MemberConsumptionRankingDetails> QueryMemberConsumptionRankingDetails(NewModel.Common.ReportInPutPar rip)
        {
            return DataAccessFacade.UMemberDao.QueryMemberConsumptionRankingDetails(rip);
        }

    }
}
