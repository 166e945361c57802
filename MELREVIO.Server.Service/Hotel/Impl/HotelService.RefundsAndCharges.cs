/*
 * Applies third-party charges and refunds to a member card's stored balance and points, one at a
 * time or in a batch. It also changes member card numbers and passwords and saves guest-account
 * and unit-account ledger rows. The member methods each load the member by hotel code and card
 * number and the hotel's QlyHotelCode, change the loaded record and write it back through
 * UpdateUMember. Charge paths also add an HUnitAccount row and an MPointLog row inside a
 * TransactionScope that is completed only on success. Every method catches any exception and
 * rethrows a new Exception holding only the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Business.User;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using System.Data.Common;
using log4net;
using MELREVIO.Server.Business.Hotel;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Common.Utils;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Business.Member;
using MELREVIO.Server.Models.Member;
using MELREVIO.Server.DataAccess.Common;
using MELREVIO.Server.Common;
using System.Transactions;
using MELREVIO.Server.Service.Sms;
using Constants = MELREVIO.Server.Common.Constants;

namespace MELREVIO.Server.Service.Hotel.Impl
{
    public partial class HotelService : BaseService,
    IBankAccountService, IDeptService, IEmplService, IUserService,
    IUserHotelService, IPermissionService, IRoleService,
    IRolePermService, IUserRoleService, IHotelService, IHLinkService,
    IUpdateLogService, ISysConstantService, IThStandardService,
    IHAccounts, IHBusinessService, IHBusinessRemarkService,
    IHSettlementService, IHShiftService, IHModuleConstService,
    IHCheckinAnalysisByGuestService, IHUnitAccountService,
    IHXmlUpdownService, IGetServerTime, ISysHzService,
    IHBillNoMaintenanceService, IHBillRelatedService,
    IHPrintHistoryService, IHMessageService,
    IHInvoiceRecordsService, IHEventMainService,
    IHEventPointExchRoomLogService, IHGuestcontrolService,
    IHCheckinAnalysisByRoomtypeService, IHCheckinAnalysisbyStandandServive,
    IHAccountBookService
    {

        /// <summary>
        /// Applies one third-party transaction to a member card. Money &lt;= 0 is a refund or
        /// points adjustment that needs no password. Money &gt; 0 is a charge that needs the card
        /// password and enough ConsumeMoney. Returns Constants.SUCCESS, Constants.ERROR0 or one of
        /// the two literal message strings for low balance or wrong password, and only SUCCESS
        /// commits the transaction.
        /// </summary>
        public string SaveConllection_third(TUMember member, float money, int score, string t_hirdorder)
        {
            try
            {
                // First() throws if no hotel row matches the code. member1 is indexed at [0] below
                // without a count check, so a card number matching no member ends in an exception
                // rather than an error code.
                var member_Relate = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = member.HotelCode }).First().QlyHotelCode;
                var member1 = BusinessFacade.UMemberBusiness.SearchUMember(new TUMember { HotelCode = member.HotelCode, CardNo = member.CardNo });
                // The shift number stamped on ledger rows comes from the first HShift row with
                // Whether = 0 for this hotel. First() throws when there is none, before any write
                // happens.
                var classNo = SpringContextHolder<IHShiftBusiness>.GetObject("HShiftBusiness").SearchHShift(new THShift { Whether = 0, Hotelcode = member.HotelCode }, null).First().No;
                // Starts as ERROR0, so any path not explicitly set to SUCCESS leaves the scope
                // uncompleted.
                var result = Constants.ERROR0;
                // Member update, ledger row and point log share this scope. Disposing it without
                // Complete, on a non-SUCCESS result or an exception, rolls back the writes
                // enlisted in the ambient transaction.
                using (TransactionScope scope = new TransactionScope())
                {
                // Non-positive money skips the password and balance checks. Score is added to both
                // TotalScore and RemainPoint even when money is exactly 0, so this branch also
                // serves as a pure points award.
                if (money <= 0)
                {
                    member1[0].TotalScore = member1[0].TotalScore + score;
                    member1[0].RemainPoint = member1[0].RemainPoint + score;
                    // A negative amount returns money. Subtracting it raises ConsumeMoney and
                    // Overage, and adding it lowers TotalConsume. Example: money = -50 with
                    // ConsumeMoney 100, Overage 100 and TotalConsume 300 gives 150, 150 and 250.
                    if (money < 0)
                    {
                        member1[0].ConsumeMoney = member1[0].ConsumeMoney - money;
                        member1[0].Overage = member1[0].Overage - money;
                        member1[0].TotalConsume = member1[0].TotalConsume + money;



                        // The ledger row keeps the negative amount as given and is marked settled
                        // (IsSettle = 1). Its return value is not checked, so the result depends
                        // only on the member update and the point log.
                        BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(new THUnitAccount
                        {
                            HotelCode = member.HotelCode,

                            CustomAcc = member1[0].AccNo,
                            CustomType = 2,
                            CardNo = member.CardNo,
                            BusinessType = Constants.YYXM12,
                            BusinessDetail = "第三方_收款_会员卡",
                            OrderNo = t_hirdorder,
                            Time = DateTime.Now,
                            Money = money,
                            IsSettle = 1,
                            Source = member.Source,
                            ClassNo = classNo,
                        });
                    }

                    // Writes the changed member back, passing the hotel's QlyHotelCode along with
                    // the hotel code.
                    bool ra = BusinessFacade.UMemberBusiness.UpdateUMember(member1[0], member_Relate, member.HotelCode);
                    if (ra)
                    {

                        IMPointLogBusiness mPointLogBusiness = SpringContextHolder<IMPointLogBusiness>.GetObject("MPointLogBusiness");
                        // On this path a point log is saved even when score is 0. It uses
                        // PointType 3 and stores the third-party order number in RoomNo.
                        bool flag = mPointLogBusiness.SaveMPointLog(new TMPointLog
                        {
                            HotelCode = member.HotelCode,
                            CardNumber = member1[0].CardNo,
                            PointType = 3,
                            Point = score,
                            Money = money,
                            MemberId = member1[0].Id,
                            OperateTime = DateTime.Now,
                            Operator = member.Source,
                            Remark = "第三方_消费_会员卡",
                            RoomNo = t_hirdorder
                        });
                        if (flag)
                        {
                            result = Constants.SUCCESS;
                        }
                        else
                        {

                            result = Constants.ERROR0;
                        }

                    }
                    else
                    {
                        result = Constants.ERROR0;
                    }

                }
                else
                {
                    // A charge needs the supplied password to equal the stored one. A null
                    // member.Password throws here, and the catch turns that into a plain
                    // Exception.
                    if (member.Password.Equals(member1[0].Password))
                    {
                        // The charge may not exceed ConsumeMoney. Example: ConsumeMoney 80 and
                        // money 100 returns the low-balance message without writing anything.
                        if ((member1[0].ConsumeMoney) >= money && member1[0].ConsumeMoney != null)
                        {

                            // A positive charge adds points, lowers ConsumeMoney and Overage by
                            // money and raises TotalConsume. Example: money 30 and score 3 on
                            // ConsumeMoney 100 give ConsumeMoney 70, TotalConsume up 30 and
                            // RemainPoint up 3.
                            member1[0].TotalScore = member1[0].TotalScore + score;
                            member1[0].RemainPoint = member1[0].RemainPoint + score;
                            member1[0].ConsumeMoney = member1[0].ConsumeMoney - money;
                            member1[0].Overage = member1[0].Overage - money;
                            member1[0].TotalConsume = member1[0].TotalConsume + money;
                            bool a = BusinessFacade.UMemberBusiness.UpdateUMember(member1[0], member_Relate, member.HotelCode);
                            // The ledger row is written only after the member update succeeds, and
                            // it carries the positive amount.
                            if (a) BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(new THUnitAccount
                            {
                                HotelCode = member.HotelCode,

                                CustomAcc = member1[0].AccNo,
                                CustomType = 2,
                                CardNo = member.CardNo,
                                BusinessType = Constants.YYXM12,
                                BusinessDetail = "第三方_收款_会员卡",
                                OrderNo = t_hirdorder,
                                Time = DateTime.Now,
                                Money = money,
                                IsSettle = 1,
                                Source = member.Source,
                                ClassNo = classNo,
                            });
                            if (a)
                            {
                                // On a charge the point log is written only for a positive score.
                                // With score 0 or below, the successful update alone counts as
                                // SUCCESS.
                                if (score > 0)
                                {
                                    IMPointLogBusiness mPointLogBusiness = SpringContextHolder<IMPointLogBusiness>.GetObject("MPointLogBusiness");
                                    bool flag = mPointLogBusiness.SaveMPointLog(new TMPointLog
                                    {
                                        HotelCode = member.HotelCode,
                                        CardNumber = member1[0].CardNo,
                                        PointType = 3,
                                        Point = score,
                                        Money = money,
                                        MemberId = member1[0].Id,
                                        OperateTime = DateTime.Now,
                                        Operator = member.Source,
                                        Remark = "第三方_消费_会员卡",
                                        RoomNo = t_hirdorder
                                    });
                                    if (flag)
                                    {
                                        result = Constants.SUCCESS;
                                    }
                                    else
                                    {
                                        result = Constants.ERROR0;
                                    }

                                }
                                else
                                {
                                    result = Constants.SUCCESS;
                                }

                            }
                            else
                            {
                                result = Constants.ERROR0;
                            }
                        }
                        else
                        {
                            result = "该会员可消费余额不足";
                        }
                    }
                    else
                    {
                        result = "会员卡密码不对";
                    }



                }

                // Only SUCCESS commits. ERROR0 and the two message strings are returned after the
                // scope rolls back on dispose.
                if (result == Constants.SUCCESS)
                {
                    scope.Complete();
                }
                return result;
                }
            }
            catch (Exception e)
            {
                // Rethrowing with only the message drops the inner exception and the original
                // stack trace.
                throw new Exception(e.Message);
            }

        }
        /// <summary>
        /// Batch form of SaveConllection_third, in which each TUMember carries its own Thirdmoney,
        /// Thirdscore and Thirdorder. Every failure throws with the card number in front, so one
        /// bad member rolls back the whole batch. Constants.SUCCESS is returned only when every
        /// member was applied.
        /// </summary>
        public string SaveConllection_thirds(List<TUMember> members)
        {
            try
            {


                // All members share this one scope. Complete is reached only after the loop ends,
                // so an exception on any member leaves it uncompleted.
                using (TransactionScope scope = new TransactionScope())
                {
                foreach (TUMember member in members)
                {
                    //获取酒店授权酒店
                    var member_Relate = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = member.HotelCode }).First().QlyHotelCode;
                    // The hotel, member and shift lookups are repeated for each member, because
                    // batch entries carry their own HotelCode.
                    var member1 = BusinessFacade.UMemberBusiness.SearchUMember(new TUMember { HotelCode = member.HotelCode, CardNo = member.CardNo });
                    var classNo = SpringContextHolder<IHShiftBusiness>.GetObject("HShiftBusiness").SearchHShift(new THShift { Whether = 0, Hotelcode = member.HotelCode }, null).First().No;

                    // Same refund rule as the single version. Thirdmoney <= 0 needs no password,
                    // and a negative Thirdmoney adds back to ConsumeMoney and Overage and
                    // subtracts from TotalConsume.
                    if (member.Thirdmoney <= 0)
                    {
                        member1[0].TotalScore = member1[0].TotalScore + member.Thirdscore;
                        member1[0].RemainPoint = member1[0].RemainPoint + member.Thirdscore;
                        if (member.Thirdmoney < 0)
                        {
                            member1[0].ConsumeMoney = member1[0].ConsumeMoney - member.Thirdmoney;
                            member1[0].Overage = member1[0].Overage - member.Thirdmoney;
                            member1[0].TotalConsume = member1[0].TotalConsume + member.Thirdmoney;
                            BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(new THUnitAccount
                            {
                                HotelCode = member.HotelCode,
                                CustomAcc = member1[0].AccNo,
                                CustomType = 2,
                                CardNo = member.CardNo,
                                BusinessType = Constants.YYXM12,
                                BusinessDetail = "第三方_收款_会员卡",
                                OrderNo = member.Thirdorder,
                                Time = DateTime.Now,
                                Money = member.Thirdmoney,
                                IsSettle = 1,
                                Source = member.Source,
                                ClassNo = classNo,
                            });

                        }

                        // Unlike the single version, a failure here throws instead of returning
                        // ERROR0, which stops the remaining members from being processed.
                        bool ra = BusinessFacade.UMemberBusiness.UpdateUMember(member1[0], member_Relate, member.HotelCode);
                        if (ra)
                        {
                            IMPointLogBusiness mPointLogBusiness = SpringContextHolder<IMPointLogBusiness>.GetObject("MPointLogBusiness");
                            bool flag = mPointLogBusiness.SaveMPointLog(new TMPointLog
                            {
                                HotelCode = member.HotelCode,
                                CardNumber = member1[0].CardNo,
                                PointType = 3,
                                Point = member.Thirdscore,
                                Money = member.Thirdmoney,
                                MemberId = member1[0].Id,
                                OperateTime = DateTime.Now,
                                Operator = member.Source,
                                Remark = "第三方_消费_会员卡",
                                RoomNo = member.Thirdorder
                            });
                            if (!flag)
                            {
                                // The message is the card number joined to ERROR0, so the caller
                                // can see which member stopped the batch.
                                throw new Exception(member.CardNo + Constants.ERROR0);
                            }
                        }
                        else
                        {
                            throw new Exception(member.CardNo + Constants.ERROR0);
                        }

                    }



                    else if (member.Password.Equals(member1[0].Password))
                    {
                        // A charge goes ahead only when ConsumeMoney covers Thirdmoney. Otherwise
                        // the batch stops with the card number plus the low-balance text.
                        if (member1[0].ConsumeMoney >= member.Thirdmoney && member1[0].ConsumeMoney != null && member.Thirdmoney != null)
                        {
                            member1[0].TotalScore = member1[0].TotalScore + member.Thirdscore;
                            member1[0].RemainPoint = member1[0].RemainPoint + member.Thirdscore;
                            member1[0].ConsumeMoney = member1[0].ConsumeMoney - member.Thirdmoney;
                            member1[0].Overage = member1[0].Overage - member.Thirdmoney;
                            member1[0].TotalConsume = member1[0].TotalConsume + member.Thirdmoney;
                            bool a = BusinessFacade.UMemberBusiness.UpdateUMember(member1[0], member_Relate, member.HotelCode);
                            // In this method the ledger row is saved before the update result is
                            // checked. If the update failed, the throw below keeps Complete from
                            // running, so the enlisted writes are rolled back.
                            BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(new THUnitAccount
                            {
                                HotelCode = member.HotelCode,

                                CustomAcc = member1[0].AccNo,
                                CustomType = 2,
                                CardNo = member.CardNo,
                                BusinessType = Constants.YYXM12,
                                BusinessDetail = "第三方_收款_会员卡",
                                OrderNo = member.Thirdorder,
                                Time = DateTime.Now,
                                Money = member.Thirdmoney,
                                IsSettle = 1,
                                Source = member.Source,
                                ClassNo = classNo,
                            });

                            if (a)
                            {
                                // After a successful update, a member payment SMS message for the
                                // charged amount is queued through the CreateSmsQueue service.
                                // Only the batch path queues this message.
                                ICreateQueueServcie queueServcie = SpringContextHolder<ICreateQueueServcie>.GetObject("CreateSmsQueue");
                                queueServcie.CreateMemberPayQueue(member1[0], member.Thirdmoney.Value);
                                // Points are logged only for a positive Thirdscore. A failed log
                                // aborts the batch.
                                if (member.Thirdscore > 0 && member.Thirdscore != null)
                                {
                                    IMPointLogBusiness mPointLogBusiness = SpringContextHolder<IMPointLogBusiness>.GetObject("MPointLogBusiness");
                                    bool flag = mPointLogBusiness.SaveMPointLog(new TMPointLog
                                    {
                                        HotelCode = member.HotelCode,
                                        CardNumber = member1[0].CardNo,
                                        PointType = 3,
                                        Point = member.Thirdscore,
                                        Money = member.Thirdmoney,
                                        MemberId = member1[0].Id,
                                        OperateTime = DateTime.Now,
                                        Operator = member.Source,
                                        Remark = "第三方_消费_会员卡",
                                        RoomNo = member.Thirdorder
                                    });
                                    if (!flag)
                                    {
                                        throw new Exception(member.CardNo + Constants.ERROR0);
                                    }
                                }
                            }
                            else
                            {

                                throw new Exception(member.CardNo + Constants.ERROR0);
                            }

                        }
                        else
                        {
                            throw new Exception(member.CardNo + "该会员可消费余额不足");

                        }

                    }
                    else
                    {
                        // A password mismatch stops the batch with the card number and the
                        // wrong-password text.
                        throw new Exception(member.CardNo + "会员卡密码不对:");


                    }



                }

                // Reached only after every member went through. An empty list also commits and
                // returns SUCCESS.
                scope.Complete();
                return Constants.SUCCESS;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

        }
        /// <summary>
        /// Changes a member's state and remark, and optionally the card number and password,
        /// without a transaction. Returns SUCCESS, or throws with a message when the card is
        /// unknown, the old password is wrong or the update returns false.
        /// </summary>
        public string UpdateChangeMember_third(TUMember member, string newcardno, string remark, string newpassword)
        {
            try
            {
                string QlyHotelCode = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = member.HotelCode }).First().QlyHotelCode;
                var member1 = BusinessFacade.UMemberBusiness.SearchUMember(new TUMember { HotelCode = member.HotelCode, CardNo = member.CardNo });
                if (member1.Count() > 0)
                {
                    // MemberState and Remark are always overwritten from the input member.
                    member1[0].MemberState = member.MemberState;
                    member1[0].Remark = member.Remark;
                    // When a new card number is given, the remark argument replaces the Remark set
                    // just above. The separate remark parameter therefore only takes effect
                    // together with a card change.
                    if (!string.IsNullOrEmpty(newcardno))
                    {
                        member1[0].CardNo = newcardno;
                        member1[0].Remark = remark;
                    }
                    if (!string.IsNullOrEmpty(newpassword))
                    {
                        // The password changes if the supplied old password matches the stored one
                        // or the member has no stored password yet. Otherwise the method throws
                        // before anything is saved.
                        if (member1[0].Password == member.Password || string.IsNullOrEmpty(member1[0].Password))
                        {
                            member1[0].Password = newpassword;
                        }
                        else
                        {
                            throw new Exception("输入的会员卡密码不正确!");
                        }
                    }
                    if (BusinessFacade.UMemberBusiness.UpdateUMember(member1[0], QlyHotelCode, member.HotelCode))
                    {
                        return Constants.SUCCESS;
                    }
                    else
                    {
                        throw new Exception(Constants.ERROR0);
                    }
                }
                else
                {
                    throw new Exception("该会员卡号不存在");
                }


            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 存款
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public string SaveRefundHAccounts(THAccounts hAccounts)
        {

            try
            {
                // When the caller leaves HotelCode empty, it is filled from the current session
                // user before saving.
                if (string.IsNullOrEmpty(hAccounts.HotelCode))
                {
                    hAccounts.HotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                }
                // A false save becomes an exception carrying ERROR0 rather than a returned code.
                bool flag = BusinessFacade.HAccountsBusiness.SaveHAccounts(hAccounts);
                if (flag)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    throw new Exception(Constants.ERROR0);

                }

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }



        /// <summary>
        /// Same flow for a unit-account row. Here a whitespace-only HotelCode also counts as
        /// missing.
        /// </summary>
        public string SaveUnitRefundHAccounts(THUnitAccount hAccounts)
        {


            try
            {
                if (string.IsNullOrWhiteSpace(hAccounts.HotelCode))
                {
                    string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                    hAccounts.HotelCode = hotelCode;
                }


                // SaveHUnitAccount returns a long, which longtobool turns into the success flag.
                bool flag = BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(hAccounts).longtobool();
                if (flag)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    throw new Exception(Constants.ERROR0);

                }

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }



        /// <summary>
        /// Same steps as SaveRefundHAccounts: fill a missing hotel code, save, then return SUCCESS
        /// or throw ERROR0.
        /// </summary>
        public string SaveRefundHAccounts_F(THAccounts hAccounts)
        {

            try
            {
                if (string.IsNullOrEmpty(hAccounts.HotelCode))
                {
                    hAccounts.HotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                }
                bool flag = BusinessFacade.HAccountsBusiness.SaveHAccounts(hAccounts);
                if (flag)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    throw new Exception(Constants.ERROR0);

                }

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Posts a guest-account entry together with a linked entry chosen by BusinessType. The
        /// linked records are taken from hAccounts.HUnitAccount and hAccounts.HAccounts_paid, and
        /// both must be non-null because their HotelCode is set unconditionally.
        /// </summary>
        public string SaveGuaHAccounts(THAccounts hAccounts, THUnitAccount hUnitAccount1, THAccounts hAccounts_paid1)
        {
            try
            {
                // The resolved hotel code is copied to the main record and both linked records, so
                // all of them post to the same hotel.
                string hotelCode = hAccounts.HotelCode;
                if (string.IsNullOrEmpty(hotelCode))
                {
                    hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                }
                hAccounts.HotelCode = hotelCode;
                hAccounts.HUnitAccount.HotelCode = hotelCode;
                hAccounts.HAccounts_paid.HotelCode = hotelCode;
                // AccAttr is set to ZSX2 for every entry posted here.
                hAccounts.AccAttr = Constants.ZSX2;
                // flag stays false for any BusinessType other than YYXM3, YYXM4 and YYXM5. Those
                // types return ERROR0 without saving anything.
                bool flag = false;
                if (hAccounts.BusinessType.Equals(Constants.YYXM4) || hAccounts.BusinessType.Equals(Constants.YYXM3))
                {
                    // For YYXM3 and YYXM4 the guest entry is saved first, so its generated id can
                    // be stored in the unit row's Third field to link the two. The unit row is
                    // left unsettled (IsSettle = 0), and only the unit save decides flag.
                    long hAccountId = BusinessFacade.HAccountsBusiness.SaveHAccounts_id(hAccounts);
                    hAccounts.HUnitAccount.Third = hAccountId.ToString();
                    hAccounts.HUnitAccount.IsSettle = 0;
                    flag = BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(hAccounts.HUnitAccount).longtobool();


                    
                     
                }
                else if(hAccounts.BusinessType.Equals(Constants.YYXM5))
                {
                    // For YYXM5 each side's BusinessDetail names the other room. Example: room 101
                    // paid by room 205 gives 被205代付 on 101's entry and 给101代付 on 205's.
                    hAccounts.BusinessDetail= "被" + hAccounts.HAccounts_paid.RoomNo + "代付";
                    // This first save's result is not checked. Only the paying room's save sets
                    // flag.
                    BusinessFacade.HAccountsBusiness.SaveHAccounts(hAccounts);
                    
                    

                    hAccounts.HAccounts_paid.BusinessDetail = "给"+ hAccounts.RoomNo + "代付";
                    flag = BusinessFacade.HAccountsBusiness.SaveHAccounts(hAccounts.HAccounts_paid);
                }
                if (flag)
                {
                    // Only YYXM4 sends a notification. The protocol unit is found by ArchivesNo
                    // equal to the unit row's CustomAcc, and if it exists a queue entry is made
                    // with its Linkman, its Mobile as Tel and the amount cast to float.
                    if (hAccounts.BusinessType.Equals(Constants.YYXM4))
                    {
                        TUProtocolUnit tUProtocolUnit= BusinessFacade.UProtocolUnitBusiness.SearchUProtocolUnit(new TUProtocolUnit { ArchivesNo = hAccounts.HUnitAccount.CustomAcc }).FirstOrDefault();
                        ICreateQueueServcie queueServcie = SpringContextHolder<ICreateQueueServcie>.GetObject("CreateSmsQueue");
                        if (tUProtocolUnit != null) queueServcie.CreateUnitConQueue(new TUProtocolUnit
                        {
                            HotelCode= hotelCode,
                            Linkman= tUProtocolUnit.Linkman,
                            Tel= tUProtocolUnit.Mobile,
                            ArchivesNo= tUProtocolUnit.ArchivesNo

                        }, (float)hAccounts.Money);
                        
                    }
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;

                }

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }


        /// <summary>
        /// 存款
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public string SaveGuaFAccounts_third(THUnitAccount hAccounts)
        {


            try
            {
                if (string.IsNullOrEmpty(hAccounts.HotelCode))
                {
                    hAccounts.HotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                }
                bool flag = false;
                // The unit row is always saved unsettled (IsSettle = 0), overriding the caller's
                // value. Unlike the refund savers, a failed save here returns ERROR0 instead of
                // throwing.
                hAccounts.IsSettle = 0;
                flag = BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(hAccounts).longtobool();

                if (flag)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;

                }

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
    }
}
