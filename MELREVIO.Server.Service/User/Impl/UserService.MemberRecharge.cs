/*
 * Registers, edits, tops up and re-cards hotel members, and keeps each member linked to a guest
 * record through a shared ArchivesNo. Each method resolves a hotel code, looks up the hotel's
 * QlyHotelCode and passes both to every member save or update. The recharge methods first raise
 * the stored balances, then write one ledger entry for the paid amount and, when a gift is given,
 * a second entry with the same OrderNo. New members and recharges then queue an SMS through the
 * "CreateSmsQueue" object from the Spring container. Every failure surfaces as a plain Exception
 * whose message is one of the Server.Common.Constants texts or the inner exception's message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using MELREVIO.Server.Common;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Member;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Service.Sms;

namespace MELREVIO.Server.Service.User.Impl
{
    /// <summary>
    ///     UserService 的摘要说明
    /// </summary>
    public partial class UserService : BaseService, IUUserService, IURoomPriceService, IUMemberTypeService, IUOrderService,
        IUPayMethodService, IUCheckInLogService, IUMemberService, IUGuestService,
        IUTeamService, IUOrderRelaService, IUnitMediService, ICheckInService, IUReserveService, IUReserveRoomService, IUMaleModelService, IUProjectRelaService,
        IUMalePayService, IUTogtherService, IUMedRakeBackService, IUHistoryOrderService, IUProtocolPriceService, ISetLinkService, IUBreakfastVoucherService, IUGuestsGoodsManagementService
    {
        /// <summary>
        /// 保存会员和客户
        /// </summary>
        /// <param name="tuMember"></param>
        /// <param name="tuGuest"></param>
        /// <returns></returns>
        public long SaveUMemberAndUGuest(TUMember tuMember, TUGuest tuGuest)
        {
            // The hotel code comes from the current user, and GetUser() is dereferenced directly
            // here. UpdateUMemberAndUGuest, by contrast, falls back to the member's own HotelCode
            // when there is no user.
            var hotelCode = Common.User.GetUser().HotelCode;
            // First() throws InvalidOperationException when no hotel matches the code. This call
            // sits outside the try block, so that error is not rewrapped.
            var qlyHotelCode =
                BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel {HotelCode = hotelCode})
                    .First()
                    .QlyHotelCode;
            // The caller's member object is stamped with the hotel code before validation runs, so
            // the change remains even if a check below throws.
            tuMember.HotelCode = hotelCode;
            var returnNo = -1L;
            // Guest name, guest CertNo and member CardNo are required. Each missing field throws
            // its own constant message before any lookup is made.
            if (string.IsNullOrWhiteSpace(tuGuest.Name))
            {
                throw new Exception(Server.Common.Constants.GUESTNAMENOTNULL);
            }
            if (string.IsNullOrWhiteSpace(tuGuest.CertNo))
            {
                throw new Exception(Server.Common.Constants.GUESTCERTIDNOTNULL);
            }
            if (string.IsNullOrWhiteSpace(tuMember.CardNo))
            {
                throw new Exception(Server.Common.Constants.CARDNONOTNULL);
            }
            try
            {
                // A guest is identified by the Name plus CertNo pair. Whether a match exists
                // decides between creating a new guest and reusing the stored one.
                var getGuestsLst =
                    BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchUGuest(new TUGuest
                    {
                        Name = tuGuest.Name,
                        CertNo = tuGuest.CertNo
                    });
                if (!getGuestsLst.Any())
                {
                    try
                    {
                        // A new guest gets its archive number from the UGUEST serial sequence. Any
                        // error from the generator is reported as GETGUESTERROR.
                        tuGuest.ArchivesNo =
                            BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo(
                                Core.Common.Constants.UGUEST);
                    }
                    catch (Exception)
                    {
                        throw new Exception(Server.Common.Constants.GETGUESTERROR);
                    }

                    var saveGuestReturn = -1L;
                    try
                    {
                        saveGuestReturn = BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SaveUGuest(tuGuest);
                    }
                    catch (Exception)
                    {
                        throw new Exception(Server.Common.Constants.SAVEGUESTERROR);
                    }
                    // A save result above -1 counts as success, so 0 is accepted. SaveUGuest is
                    // held to a stricter test (> 0) in UpdateUMemberAndUGuest.
                    if (saveGuestReturn > -1)
                    {
                        // In this branch the new guest has already been saved when the card check
                        // runs. CARDNOALREADY is thrown if any member already holds this CardNo.
                        var getTuMemberList =
                            BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember
                            {
                                CardNo = tuMember.CardNo
                            });
                        if (
                            getTuMemberList.Any())
                        {
                            throw new Exception(Server.Common.Constants.CARDNOALREADY);
                        }
                        // The member gets a fresh account number from the HYA sequence. It is tied
                        // to the guest through ArchivesNo and saved with MemberState 1.
                        tuMember.AccNo = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness
                            .GetSerialNo(Core.Common.Constants.HYA);
                        tuMember.ArchivesNo = tuGuest.ArchivesNo;
                        tuMember.MemberState = 1;
                        // GrantDate is set to the current time only when the caller left it null.
                        // A date supplied by the caller is kept.
                        if (!tuMember.GrantDate.HasValue)
                        {
                            tuMember.GrantDate = DateTime.Now;
                        }
                        var save = -1L;

                        try
                        {
                            // The value returned by SaveUMember becomes the method's result.
                            // Failures throw instead of returning, so -1 never reaches the caller.
                            save = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SaveUMember(tuMember, qlyHotelCode, hotelCode);
                            returnNo = save;
                        }
                        catch (Exception)
                        {
                            throw new Exception(Server.Common.Constants.SAVEMEMBERERROR);
                        }
                        // A save that returns -1 or less without throwing is also treated as
                        // failure.
                        if (save <= -1)
                        {
                            throw new Exception(Server.Common.Constants.SAVEMEMBERERROR);
                        }
                    }
                    else
                    {
                        throw new Exception(Server.Common.Constants.SAVEGUESTERROR);
                    }
                }
                else
                {
                    // An existing guest is reused and no guest is saved. The duplicate-card check
                    // is the same one the new-guest branch uses.
                    var getTuMemberList =
                            BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember
                            {
                                CardNo = tuMember.CardNo
                            });
                    if (
                        getTuMemberList.Any())
                    {
                        throw new Exception(Server.Common.Constants.CARDNOALREADY);
                    }
                    tuMember.AccNo = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness
                        .GetSerialNo(Core.Common.Constants.HYA);
                    // When several guests share the name and CertNo, the first one returned
                    // supplies the archive number and phone.
                    tuMember.ArchivesNo = getGuestsLst[0].ArchivesNo;
                    tuMember.MemberState = 1;
                    // Only in this branch is the member's Tel overwritten, using the stored
                    // guest's Mobile. Any Tel the caller sent is replaced.
                    tuMember.Tel = getGuestsLst[0].Mobile;
                    if (!tuMember.GrantDate.HasValue)
                    {
                        tuMember.GrantDate = DateTime.Now;
                    }
                    var save = -1L;

                    try
                    {
                        save = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SaveUMember(tuMember, qlyHotelCode, hotelCode);
                        returnNo = save;
                    }
                    catch (Exception)
                    {
                        throw new Exception(Server.Common.Constants.SAVEMEMBERERROR);
                    }
                    if (save <= -1)
                    {
                        throw new Exception(Server.Common.Constants.SAVEMEMBERERROR);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception, including the specific constant messages above, is rewrapped
                // into a new Exception carrying only the message. The original type and stack
                // trace are dropped.
                throw new Exception(ex.Message);
            }
            // The SMS queue is requested only after the member save has succeeded. If queueing
            // fails, its exception propagates even though the records are already stored.
            var createSmsQueue = SpringContextHolder<ICreateQueueServcie>.GetObject("CreateSmsQueue");
            createSmsQueue.CreateAddMemberQueue(tuMember, tuGuest);
            return returnNo;
        }
        /// <summary>
        /// 修改会员和客户
        /// </summary>
        /// <param name="tuMember"></param>
        /// <param name="tuGuest"></param>
        /// <returns></returns>
        public string UpdateUMemberAndUGuest(TUMember tuMember, TUGuest tuGuest)
        {
            try
            {
                // The hotel code defaults to the member's own HotelCode. It is replaced by the
                // logged-in user's hotel when a user is present.
                var hotelCode = tuMember.HotelCode;
                if (Common.User.GetUser() != null)
                {
                    hotelCode = Common.User.GetUser().HotelCode;
                }
                var qlyHotelCode =
                    BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel
                    {
                        HotelCode = hotelCode
                    }).First().QlyHotelCode;
                List<TUGuest> guestList;
                try
                {
                    // The guest is looked up by Id. The code proceeds only when exactly one record
                    // matches, and otherwise throws GETGUESTERROR.
                    guestList = BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchUGuest(new TUGuest
                    {
                        Id = tuGuest.Id
                    });
                }
                catch (Exception)
                {
                    throw new Exception(Server.Common.Constants.GETGUESTERROR);
                }
                if (guestList.Any() && guestList.Count == 1)
                {
                    var isSuccess = false;
                    try
                    {
                        var dbGuest = guestList.First();
                        // If the name or CertNo changed, a new guest record with a new archive
                        // number is saved, and the stored row is not updated. For example, a
                        // corrected CertNo produces a new ArchivesNo, and the member is repointed
                        // to it below.
                        if (dbGuest.Name != tuGuest.Name || dbGuest.CertNo != tuGuest.CertNo)
                        {
                            try
                            {
                                tuGuest.ArchivesNo =
                                    BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo(
                                        Core.Common.Constants.UGUEST);
                            }
                            catch (Exception)
                            {
                                throw new Exception(Server.Common.Constants.GETGUESTERROR);
                            }
                            // Here SaveUGuest must return a value above 0 to count as success.
                            isSuccess = BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SaveUGuest(tuGuest) > 0;
                        }
                        else
                        {
                            // When the identity is unchanged, the stored archive number is kept
                            // and the existing guest row is updated in place.
                            tuGuest.ArchivesNo = guestList.First().ArchivesNo;
                            isSuccess = BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.UpdateUGuest(tuGuest);
                        }

                    }
                    catch (Exception)
                    {
                        // Any failure in this block is reported as UPDATEGUESTERROR, including the
                        // GETGUESTERROR thrown by the serial-number catch above.
                        throw new Exception(Server.Common.Constants.UPDATEGUESTERROR);
                    }
                    if (isSuccess)
                    {
                        List<TUMember> memberList;
                        try
                        {
                            // The member is fetched by Id only to confirm that exactly one record
                            // exists. The update below writes the caller's object, not the fetched
                            // one.
                            memberList =
                                BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember
                                {
                                    Id = tuMember.Id
                                });
                        }
                        catch (Exception)
                        {
                            throw new Exception(Server.Common.Constants.GETMEMBERERROR);
                        }
                        if (memberList.Any() && memberList.Count == 1)
                        {
                            var updateMember = false;
                            try
                            {
                                // The member follows the guest's archive number. That is a new
                                // number when the name or CertNo changed, otherwise the stored
                                // one.
                                tuMember.ArchivesNo = tuGuest.ArchivesNo;
                                // A null or empty OpenId is replaced with a single space before
                                // the update, so the stored OpenId is never written as empty by
                                // this method.
                                if (string.IsNullOrEmpty(tuMember.OpenId))
                                {
                                    tuMember.OpenId = " ";
                                }
                                updateMember =
                                    BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.UpdateUMember(tuMember,
                                        qlyHotelCode,
                                        hotelCode);
                            }
                            catch (Exception)
                            {
                                throw new Exception(Server.Common.Constants.UPDATEMEMBERERROR);
                            }
                            // UpdateUMember returning false without throwing is also reported as
                            // UPDATEMEMBERERROR.
                            if (!updateMember)
                            {
                                throw new Exception(Server.Common.Constants.UPDATEMEMBERERROR);
                            }
                        }
                        else
                        {
                            throw new Exception(Server.Common.Constants.GETMEMBERERROR);
                        }
                    }
                    else
                    {
                        throw new Exception(Server.Common.Constants.UPDATEGUESTERROR);
                    }
                }
                else
                {
                    throw new Exception(Server.Common.Constants.GETGUESTERROR);
                }

            }
            catch (Exception ex)
            {
                // All failures reach the caller as a plain Exception with the inner message only.
                throw new Exception(ex.Message);
            }
            // SUCCESS is the only value ever returned. Every failure path throws instead.
            return Server.Common.Constants.SUCCESS;
        }
        /// <summary>
        /// 会员充值
        /// </summary>
        /// <param name="member"></param>
        /// <param name="rechargeMoney"></param>
        /// <param name="giftMoney"></param>
        /// <param name="isMoneyOrCard"></param>
        /// <returns></returns>
        public List<long> SaveRecharge(TUMember member, float rechargeMoney, float giftMoney, bool isMoneyOrCard)
        {
            // Both ids start at -1. returnGiftNo stays -1 when no gift entry is written.
            var returnChargeNo = -1L;
            var returnGiftNo = -1L;
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                string userId = Common.User.GetUser().UserId;
                var qlyHotelCode =
                    BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel
                    {
                        HotelCode = hotelCode
                    }).First().QlyHotelCode;
                // The shift is searched with Whether = 0, and the first result's No is stamped as
                // ClassNo on both ledger entries. If the list is empty, shift[0] throws
                // ArgumentOutOfRangeException, which the outer catch rewraps.
                THShift cond = new THShift();
                cond.Hotelcode = hotelCode;
                cond.Whether = 0;
                List<THShift> shift = BusinessDataAccessFacade.BusinessFacade.HShiftBusiness.SearchHShift(cond, null);
                string classNo = shift[0].No;
                List<TUMember> getMemberList;
                try
                {
                    // The member is looked up by Id. Exactly one match is required, and otherwise
                    // GETGUESTERROR is thrown.
                    getMemberList =
                        BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember
                        {
                            Id = member.Id
                        });
                }
                catch (Exception)
                {
                    throw new Exception(Server.Common.Constants.GETMEMBERERROR);
                }
                if (getMemberList.Any() && getMemberList.Count == 1)
                {
                    var isSuccess = false;
                    try
                    {
                        var dbMember = getMemberList.First();
                        // New totals are built from the stored values, not from the caller's
                        // figures. For example, stored TotalRecharge 500, Present 50 and Overage
                        // 300 with a recharge of 200 and a gift of 20 give 700, 70 and 520;
                        // TotalMoney and ConsumeMoney also rise by 220.
                        member.TotalRecharge = dbMember.TotalRecharge + rechargeMoney;
                        member.Present = dbMember.Present + giftMoney;
                        var m = giftMoney + rechargeMoney;
                        member.TotalMoney = dbMember.TotalMoney + m;
                        member.ConsumeMoney = dbMember.ConsumeMoney + m;
                        member.Overage = dbMember.Overage + m;
                        // AccNo is taken from the stored record so the ledger entries carry the
                        // stored account. All other fields of the caller's object are written as
                        // supplied.
                        member.AccNo = getMemberList.First().AccNo;
                        isSuccess =
                            BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.UpdateUMember(member,
                                qlyHotelCode,
                                hotelCode);
                    }
                    catch (Exception)
                    {
                        // A failure while updating the member balances is reported with the
                        // UPDATEGUESTERROR constant.
                        throw new Exception(Server.Common.Constants.UPDATEGUESTERROR);
                    }
                    if (isSuccess)
                    {
                        try
                        {
                            // One CZRELA serial number serves as the OrderNo of both the recharge
                            // entry and the gift entry, so the two entries share it.
                            var serialNo =
                                BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo(Core.Common.Constants.CZRELA);
                            #region 充值流水
                            var unitAccount = new THUnitAccount();
                            unitAccount.HotelCode = hotelCode;
                            unitAccount.Time = DateTime.Now;
                            unitAccount.CustomType = 2;
                            unitAccount.CustomAcc = member.AccNo;
                            unitAccount.CardNo = member.CardNo;
                            unitAccount.OrderNo = serialNo;
                            unitAccount.ClassNo = classNo;
                            // isMoneyOrCard picks the business type of the recharge entry: true
                            // selects YWCZ/DYWCZ and false selects YWCZSRYHK/YHKCZ. The gift entry
                            // always uses YWCZZS/DYWCZZS.
                            if (isMoneyOrCard)
                            {
                                unitAccount.BusinessType = Server.Common.Constants.YWCZ;
                                unitAccount.BusinessDetail = Server.Common.Constants.DYWCZ;
                            }
                            else
                            {
                                unitAccount.BusinessType = Server.Common.Constants.YWCZSRYHK;
                                unitAccount.BusinessDetail = Server.Common.Constants.YHKCZ;
                            }
                            unitAccount.Creater = userId;
                            // The recharge entry records only the paid amount. The gift is never
                            // included here and gets its own entry.
                            unitAccount.Money = rechargeMoney;
                            try
                            {
                                returnChargeNo = BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(unitAccount);
                                // A non-throwing result of -1 or less is turned into ERROR0, then
                                // rewrapped by the surrounding catch blocks with the message kept.
                                if (returnChargeNo <= -1L)
                                {
                                    throw new Exception(Server.Common.Constants.ERROR0);
                                }
                            }
                            catch (Exception ex)
                            {
                                throw new Exception(ex.Message);
                            }
                            #endregion
                            #region 赠送金额
                            // A gift entry is written only for a positive giftMoney. With zero,
                            // the totals above still add 0, no second entry is written and
                            // returnGiftNo stays -1.
                            if (giftMoney > 0)
                            {
                                var unitAccount1 = new THUnitAccount();
                                unitAccount1.HotelCode = hotelCode;
                                unitAccount1.Time = DateTime.Now;
                                unitAccount1.CustomType = 2;
                                unitAccount1.CustomAcc = member.AccNo;
                                unitAccount1.CardNo = member.CardNo;
                                unitAccount1.BusinessType = Server.Common.Constants.YWCZZS;
                                unitAccount1.BusinessDetail = Server.Common.Constants.DYWCZZS;
                                unitAccount1.Creater = userId;
                                unitAccount1.Money = giftMoney;
                                unitAccount1.OrderNo = serialNo;
                                unitAccount1.ClassNo = classNo;
                                try
                                {
                                    returnGiftNo = BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(unitAccount1);
                                    if (returnGiftNo <= -1L)
                                    {
                                        throw new Exception(Server.Common.Constants.ERROR0);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception(ex.Message);
                                }
                            }
                            #endregion

                        }
                        catch (Exception ex)
                        {
                            throw new Exception(ex.Message);
                        }
                    }
                    else
                    {
                        throw new Exception(Server.Common.Constants.UPDATEGUESTERROR);
                    }
                }
                else
                {
                    throw new Exception(Server.Common.Constants.GETGUESTERROR);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            // The guest for the SMS is found by the caller's member ArchivesNo, which this method
            // never refreshes from the stored record. If no guest matches, no SMS is queued.
            var getGuestLst =
                    BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchUGuest(new TUGuest
                    {
                        ArchivesNo=member.ArchivesNo
                    });
            if (getGuestLst.Any())
            {
                var createSmsQueue = SpringContextHolder<ICreateQueueServcie>.GetObject("CreateSmsQueue");
                createSmsQueue.CreateMemberRecQueue(member, getGuestLst[0], rechargeMoney, giftMoney);
                  }
            // The result always has two items: index 0 is the recharge entry id and index 1 is the
            // gift entry id, or -1.
            return new List<long> { returnChargeNo, returnGiftNo };
        }

        /// <summary>
        /// 会员充值(第三方
        /// </summary>
        /// <param name="member"></param>
        /// <param name="rechargeMoney"></param>
        /// <param name="giftMoney"></param>
        /// <param name="isMoneyOrCard"></param>
        /// <returns></returns>
        public List<long> SaveRecharge_ThirdParty(TUMember member, float rechargeMoney, float giftMoney, bool isMoneyOrCard)
        {
            var returnChargeNo = -1L;
            var returnGiftNo = -1L;
            // The hotel comes from the member argument, not the current user, so no user context
            // is read. First() runs outside the try block and throws unwrapped when the hotel is
            // missing.
            string hotelCode = member.HotelCode;
            THHotel currendHotel = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel
            {
                HotelCode = hotelCode
            }).First();
            try
            {
                var qlyHotelCode = currendHotel.QlyHotelCode;
                THShift cond = new THShift();
                cond.Hotelcode = hotelCode;
                cond.Whether = 0;
                List<THShift> shift = BusinessDataAccessFacade.BusinessFacade.HShiftBusiness.SearchHShift(cond, null);
                string classNo = shift[0].No;
                List<TUMember> getMemberList;
                try
                {
                    // This variant finds the member by CardNo instead of Id, and requires exactly
                    // one match.
                    getMemberList =
                        BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember
                        {
                            CardNo = member.CardNo
                        });
                }
                catch (Exception)
                {
                    throw new Exception(Server.Common.Constants.GETMEMBERERROR);
                }
                if (getMemberList.Any() && getMemberList.Count == 1)
                {
                    var isSuccess = false;
                    try
                    {
                        // The balances are raised on the stored record itself, using the same
                        // arithmetic as SaveRecharge. Only Remark is copied over from the caller's
                        // object.
                        getMemberList[0].TotalRecharge = getMemberList[0].TotalRecharge + rechargeMoney;
                        getMemberList[0].Present = getMemberList[0].Present + giftMoney;
                        var m = giftMoney + rechargeMoney;
                        getMemberList[0].TotalMoney = getMemberList[0].TotalMoney + m;
                        getMemberList[0].ConsumeMoney = getMemberList[0].ConsumeMoney + m;
                        getMemberList[0].Overage = getMemberList[0].Overage + m;
                        getMemberList[0].Remark = member.Remark;
                        // member now points to the stored record. The AccNo, CardNo and ArchivesNo
                        // used below for the ledger and the SMS come from the database, not from
                        // the caller.
                        member = getMemberList[0];
                        isSuccess =
                            BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.UpdateUMember(getMemberList[0],
                                qlyHotelCode,
                                hotelCode);
                    }
                    catch (Exception)
                    {
                        throw new Exception(Server.Common.Constants.UPDATEGUESTERROR);
                    }
                    if (!isSuccess)
                    {
                        throw new Exception(Server.Common.Constants.UPDATEGUESTERROR);
                    }
                }
                else
                {
                    throw new Exception(Server.Common.Constants.GETGUESTERROR);
                }
                #region 充值流水
                // Ledger entries are written only after the member update succeeded, because every
                // failure above throws before reaching here.
                var serialNo =
                                        BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo(Core.Common.Constants.CZRELA);
                var unitAccount = new THUnitAccount();
                unitAccount.HotelCode = hotelCode;
                unitAccount.Time = DateTime.Now;
                unitAccount.CustomType = 2;
                unitAccount.CustomAcc = member.AccNo;
                unitAccount.CardNo = member.CardNo;
                unitAccount.OrderNo = serialNo;
                unitAccount.ClassNo = classNo;
                if (isMoneyOrCard)
                {
                    unitAccount.BusinessType = Server.Common.Constants.YWCZ;
                    unitAccount.BusinessDetail = Server.Common.Constants.DYWCZ;
                }
                else
                {
                    unitAccount.BusinessType = Server.Common.Constants.YWCZSRYHK;
                    unitAccount.BusinessDetail = Server.Common.Constants.YHKCZ;
                }
                unitAccount.Money = rechargeMoney;
                // The creator of both entries is the Remark passed in by the caller, not a user
                // id.
                unitAccount.Creater = member.Remark;
                try
                {
                    returnChargeNo = BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(unitAccount);
                    if (returnChargeNo <= -1L)
                    {
                        throw new Exception(Server.Common.Constants.ERROR0);
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
                #endregion
                #region 赠送金额
                if (giftMoney > 0)
                {
                    var unitAccount1 = new THUnitAccount();
                    unitAccount1.HotelCode = hotelCode;
                    unitAccount1.Time = DateTime.Now;
                    unitAccount1.CustomType = 2;
                    unitAccount1.Creater = member.Remark;
                    unitAccount1.CustomAcc = member.AccNo;
                    unitAccount1.CardNo = member.CardNo;
                    unitAccount1.BusinessType = Server.Common.Constants.YWCZZS;
                    unitAccount1.BusinessDetail = Server.Common.Constants.DYWCZZS;
                    unitAccount1.Money = giftMoney;
                    unitAccount1.OrderNo = serialNo;
                    unitAccount1.ClassNo = classNo;
                    try
                    {
                        returnGiftNo = BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(unitAccount1);
                        if (returnGiftNo <= -1L)
                        {
                            throw new Exception(Server.Common.Constants.ERROR0);
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(ex.Message);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            // ArchivesNo here is the stored member's value, because member was reassigned to the
            // stored record above.
            var getGuestLst =
                        BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchUGuest(new TUGuest
                        {
                            ArchivesNo = member.ArchivesNo
                        });
            if (getGuestLst.Any())
            {
                var createSmsQueue = SpringContextHolder<ICreateQueueServcie>.GetObject("CreateSmsQueue");
                // The third-party SMS call also receives the hotel record loaded at the start.
                createSmsQueue.CreateMemberRecQueue_Third(member, getGuestLst[0], rechargeMoney, giftMoney, currendHotel);
            }
            return new List<long> { returnChargeNo, returnGiftNo };
        }

        /// <summary>
        /// 会员换卡逻辑
        /// </summary>
        /// <param name="member"></param>
        /// <param name="newCardNo"></param>
        /// <param name="remark"></param>
        /// <returns></returns>
        public string UpdateChangedCard(TUMember member, string newCardNo, string remark)
        {
            try
            {
                // oldCardNo is read from the caller's member object, not from the stored record
                // found below.
                var oldCardNo = string.Empty;
                var hotelCode = Common.User.GetUser().HotelCode;
                // The operator's name from the current user is written to the change log.
                var operatorName = Common.User.GetUser().Name;
                var qlyHotelCode =
                    BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel
                    {
                        HotelCode = hotelCode
                    }).First().QlyHotelCode;
                try
                {
                    List<TUMember> memberList;
                    try
                    {
                        memberList =
                            BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember
                            {
                                Id = member.Id
                            });
                    }
                    catch (Exception)
                    {
                        throw new Exception(Server.Common.Constants.GETMEMBERERROR);
                    }
                    // The stored member is only checked for existence. It must match the Id
                    // exactly once, and otherwise GETGUESTERROR is thrown.
                    if (memberList.Any() && memberList.Count == 1)
                    {
                        var updateMember = false;
                        try
                        {
                            oldCardNo = member.CardNo;
                            // The caller's object is mutated and written in full, so every field
                            // it carries is stored along with the new CardNo.
                            member.CardNo = newCardNo;

                            updateMember =
                                BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.UpdateUMember(member,
                                    qlyHotelCode,
                                    hotelCode);
                        }
                        catch (Exception)
                        {
                            // A failure while updating the member during the card change is
                            // reported with the UPDATEGUESTERROR constant.
                            throw new Exception(Server.Common.Constants.UPDATEGUESTERROR);
                        }
                        if (!updateMember)
                        {
                            throw new Exception(Server.Common.Constants.UPDATEGUESTERROR);
                        }
                    }
                    else
                    {
                        throw new Exception(Server.Common.Constants.GETGUESTERROR);
                    }
                    // The change log is written only after the member update succeeded. It records
                    // the old and new card numbers, the member Id, the operator, the current time
                    // and the remark.
                    var changeCard = new TMChangeCardLog();
                    changeCard.HotelCode = hotelCode;
                    changeCard.Operator = operatorName;
                    changeCard.MemberId = member.Id;
                    changeCard.OldCardNo = oldCardNo;
                    changeCard.NewCardNo = newCardNo;
                    changeCard.ChangeTime = DateTime.Now;
                    changeCard.Remark = remark;
                    var isSuccess = BusinessDataAccessFacade.BusinessFacade.TmChangeCardLogBusiness.SaveTMChangeCardLog(changeCard);
                    if (!isSuccess)
                    {
                        // A failed log insert throws INSERTCHANGEDERROR after the member already
                        // has the new CardNo.
                        throw new Exception(Server.Common.Constants.INSERTCHANGEDERROR);
                    }
                }
                catch (Exception ex)
                {
                    // Two nested catch blocks each rewrap the exception, and only the message
                    // survives both.
                    throw new Exception(ex.Message);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            // SUCCESS is the only returned value. Any failure throws instead.
            return Server.Common.Constants.SUCCESS;
        }
    }
}
