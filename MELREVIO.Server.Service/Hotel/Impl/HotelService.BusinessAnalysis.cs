/*
 * Serves the business-analysis part of the hotel service: the daily revenue summary, business
 * remarks, check-in analysis records grouped by guest, room type and rate standard, account
 * transaction reports, and settlement methods. Each method passes its entity to the matching
 * object on BusinessDataAccessFacade.BusinessFacade and returns the result in the service
 * contract's form. Boolean outcomes become Constants.SUCCESS or Constants.ERROR0, while lists and
 * hashtables pass through as received. Several methods first set the entity's hotel code from
 * Common.User.GetUser(): some always, some only when the caller left it blank, and some never.
 * Every method except SaveHCheckinAnalysisByRoomtype catches failures and rethrows a new Exception
 * that carries only the original message. The settlement methods add their own rules: a method
 * still used by accounts cannot be deleted, and a new one is rejected when its name already exists
 * in the hotel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Common;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Models;
using System.ServiceModel;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Business;

namespace MELREVIO.Server.Service.Hotel.Impl
{
    /// <summary>
    /// 酒店服务实现类
    /// </summary>
    public partial class HotelService : BaseService, IBankAccountService, IDeptService, IEmplService, IUserService,
        IUserHotelService, IPermissionService, IRoleService, IRolePermService, IUserRoleService, IHotelService,
        IHLinkService, IUpdateLogService, ISysConstantService, IThStandardService,
        IHAccounts, IHBusinessService, IHBusinessRemarkService, IHSettlementService, IHShiftService, IHModuleConstService,
        IHCheckinAnalysisByGuestService, IHUnitAccountService, IHXmlUpdownService, IGetServerTime, ISysHzService,
        IHBillNoMaintenanceService, IHBillRelatedService, IHPrintHistoryService, IHMessageService, IHInvoiceRecordsService,
        IHEventMainService, IHEventPointExchRoomLogService, IHGuestcontrolService, IHCheckinAnalysisByRoomtypeService,
        IHCheckinAnalysisbyStandandServive, IHAccountBookService
    {
        /// <summary>
        /// 查询日营收情况
        /// </summary>
        /// <returns></returns>
        public THSumBusiness QuerySumBusiness(THBusiness hBusiness)
        {
            // Builds the day's revenue summary from the first row that the report query returns.
            // Each recognised column is copied into the matching float property of data. The
            // object is returned even if no column matched.
            THSumBusiness data = new THSumBusiness();
            try
            {
                // Only a null or empty hotel code is replaced, so a caller may pass another
                // hotel's code and it is used as given. IsNullOrEmpty does not treat a code of
                // spaces as blank, so such a code is also sent on unchanged.
                if (string.IsNullOrEmpty(hBusiness.HotelCode))
                {
                    // The code is written into the request object itself, and that object is what
                    // the report query receives on the next line.
                    hBusiness.HotelCode = Common.User.GetUser().HotelCode;
                }
                // Only htList[0] is read, and further rows are ignored. An empty list makes the
                // index throw, and the catch below turns that into a general Exception. No empty
                // summary is returned in that case.
                IList<Hashtable> htList = BusinessDataAccessFacade.BusinessFacade.HBusinessBusiness.QuerySumBusinessReport(hBusiness);
                // A Hashtable is enumerated in no fixed order. That does not matter here, because
                // each key sets a different property. Keys are compared with Equals against string
                // literals, so matching is exact and case-sensitive. A key spelled FULL_ROOM_FEE
                // would match nothing, and its property would keep the value THSumBusiness starts
                // with.
                foreach (DictionaryEntry de in htList[0])
                {
                    if (de.Key.Equals("full_room_fee"))
                    {
                        // A null value maps to 0. Any other value is turned into text and parsed
                        // back as a float under the current culture. For example, a decimal 128.50
                        // becomes "128.50" and then 128.5f. A float holds about seven significant
                        // digits, so a total of 1234567.89 ends up stored as 1234567.875.
                        data.FullRoomFee = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("half_room_fee"))
                    {
                        // The room-fee columns (full, half, hour, discount, extra) each fill their
                        // own property. No total is computed here, so any sum must come from the
                        // report itself or from the caller.
                        data.HalfRoomFee = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("hour_room_fee"))
                    {
                        data.HourRoomFee = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("discount_room_fee"))
                    {
                        data.DiscountRoomFee = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("extra_room_fee"))
                    {
                        data.ExtraRoomFee = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("minbar_fee"))
                    {
                        // The consumption columns from here to others_fee use the same
                        // null-to-zero conversion. A value that is not numeric text throws a
                        // FormatException inside ToSingle.
                        data.MinbarFee = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("catering_fee"))
                    {
                        data.CateringFee = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("bathroom_fee"))
                    {
                        data.BathroomFee = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("damages_fee"))
                    {
                        data.DamagesFee = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("meeting_fee"))
                    {
                        data.MeetingFee = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("tel_fee"))
                    {
                        data.TelFee = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("others_fee"))
                    {
                        data.OthersFee = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("rich_fee"))
                    {
                        // rich_fee is matched like the other _fee columns and stored in RichFee.
                        data.RichFee = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if(de.Key.Equals("stage_cash"))
                    {
                        // The stage_ columns each go to their own property. A new stage_ column in
                        // the report is silently ignored until both a branch here and a
                        // THSumBusiness property are added.
                        data.StageCash = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if(de.Key.Equals("stage_card"))
                    {
                        data.StageCard = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if(de.Key.Equals("stage_cheque"))
                    {
                        data.StageCheque = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("stage_member_card"))
                    {
                        data.StageMemberCard = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("stage_ledge"))
                    {
                        data.StageLedge = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("stage_free"))
                    {
                        data.StageFree = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("stage_voucher"))
                    {
                        data.StageVoucher = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("stage_others"))
                    {
                        data.StageOthers = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("stage_old_balance"))
                    {
                        data.StageOldBalance = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("member_cash"))
                    {
                        // The member_ columns are read from the same single row as the stage
                        // totals. Nothing here reconciles member amounts against stage amounts.
                        data.MemberCash = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("member_card"))
                    {
                        data.MemberCard = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("member_present"))
                    {
                        data.MemberPresent = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("member_count"))
                    {
                        // member_count is a count but goes through the same float conversion as
                        // the money columns, so a count of 25 arrives as 25.0f.
                        data.MemberCount = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("unit_medi_cash"))
                    {
                        // The unit_medi_ and turn_receivables_ columns are copied unchanged. The
                        // method applies no sign or rounding rule of its own.
                        data.UnitMediCash = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("unit_medi_card"))
                    {
                        data.UnitMediCard = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("unit_medi_cheque"))
                    {
                        data.UnitMediCheque = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("turn_receivables_unit"))
                    {
                        data.TurnReceivablesUnit = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("turn_receivables_medi"))
                    {
                        data.TurnReceivablesMedi = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("receivable_recovery_cash"))
                    {
                        data.ReceivableRecoveryCash = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("receivable_recovery_card"))
                    {
                        data.ReceivableRecoveryCard = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("receivable_recovery_cheque"))
                    {
                        data.ReceivableRecoveryCheque = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("receivable_recovery_advance"))
                    {
                        data.ReceivableRecoveryAdvance = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("receivable_recovery_zdy"))
                    {
                        // The last three receivable_recovery_ keys do not mirror their property
                        // names. zdy fills ReceivableRecoveryZDY, alipay fills
                        // ReceivableRecoveryAli, and wxin fills ReceivableRecoveryWeChat. Renaming
                        // either side must keep this pairing.
                        data.ReceivableRecoveryZDY = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("receivable_recovery_alipay"))
                    {
                        data.ReceivableRecoveryAli = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("receivable_recovery_wxin"))
                    {
                        data.ReceivableRecoveryWeChat = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("all_room_total"))
                    {
                        // Room counts (all, repair, available, team, private) are parsed as floats
                        // too, so 120 rooms arrive as 120.0f. Callers that need integers must
                        // convert them back.
                        data.AllRoomTotal = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("repair_room_total"))
                    {
                        data.RepairRoomTotal = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("available_room_total"))
                    {
                        data.AvailableRoomTotal = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("team_room_total"))
                    {
                        data.TeamRoomTotal = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("private_room_total"))
                    {
                        data.PrivateRoomTotal = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("commission"))
                    {
                        data.Commission = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("third"))
                    {
                        // The key third fills ThirdConsume. It does not follow the pattern of the
                        // other names, so a search for the property name will not find its column.
                        data.ThirdConsume = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("ali_pay"))
                    {
                        // ali_pay and wechat_pay are separate from receivable_recovery_alipay and
                        // receivable_recovery_wxin above. Both pairs come from the same row but
                        // land in different properties.
                        data.AliPay = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("wechat_pay"))
                    {
                        data.WeChatPay = de.Value == null ? 0 : Convert.ToSingle(de.Value.ToString());
                    }
                }
                // Returned once every entry has been visited. Columns missing from the row are not
                // forced to 0; their properties keep their starting values.
                return data;
            }
            catch (Exception ex)
            {
                // This also covers a FormatException from ToSingle and the index error on an empty
                // result. Callers see only the message text, under the type Exception, whatever
                // the cause.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 查询全部年份
        /// </summary>
        /// <returns></returns>
        public IList<Hashtable> SelectAllYear()
        {
            try
            {
                // No hotel code or other filter is applied. Whatever year rows the business layer
                // returns are passed through as hashtables.
                return BusinessDataAccessFacade.BusinessFacade.HBusinessBusiness.SelectAllYear();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 查询全部月份
        /// </summary>
        /// <returns></returns>
        public IList<Hashtable> SelectAllMonth()
        {
            try
            {
                // Like SelectAllYear, this applies no hotel scoping, and the month rows are
                // returned exactly as the business layer produced them.
                return BusinessDataAccessFacade.BusinessFacade.HBusinessBusiness.SelectAllMonth();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// 查询获取营业备注
        /// </summary>
        /// <param name="hBusinessRemark">实体类</param>
        /// <returns>获取所需信息</returns>
        public List<THBusinessRemark> SearchHBusinessRemark(THBusinessRemark hBusinessRemark)
        {
            try
            {
                // The hotel code is always overwritten with the user's hotel. Unlike
                // QuerySumBusiness, a caller cannot choose another hotel's remarks here.
                string hotelCode = Common.User.GetUser().HotelCode;
                hBusinessRemark.HotelCode = hotelCode;
                List<THBusinessRemark> list = BusinessDataAccessFacade.BusinessFacade.HBusinessRemarkBusiness.SearchHBusinessRemark(hBusinessRemark);
                // A null list from the business layer reaches the caller as null, and an empty
                // list as empty, so callers must handle both.
                if (list != null)
                {
                    return list;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 查询获取营业备注
        /// </summary>
        /// <param name="hBusinessRemark">实体类</param>
        /// <returns>获取所需信息</returns>
        public IList<Hashtable> QueryHBusinessRemark(THBusinessRemark hBusinessRemark)
        {
            try
            {
                // Same hotel scoping as SearchHBusinessRemark, but the result is raw hashtable
                // rows rather than THBusinessRemark entities.
                string hotelCode = Common.User.GetUser().HotelCode;
                hBusinessRemark.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.HBusinessRemarkBusiness.QueryHBusinessRemark(hBusinessRemark);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 删除方法
        /// </summary>
        /// <param name="hBusinessRemark">实体类</param>
        /// <returns>删除回执信息</returns>
        public string DeleteHBusinessRemark(THBusinessRemark hBusinessRemark)
        {
            try
            {
                // No hotel code is applied, and the entity is passed on exactly as received. The
                // business layer's own matching decides which rows are removed.
                bool t = BusinessDataAccessFacade.BusinessFacade.HBusinessRemarkBusiness.DeleteHBusinessRemark(hBusinessRemark);
                if (t)
                {
                    // Status mapping shared by the write methods: true from the business layer
                    // gives Constants.SUCCESS and false gives Constants.ERROR0. An exception never
                    // yields ERROR0; it is rethrown instead.
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 修改方法
        /// </summary>
        /// <param name="hBusinessRemark">实体类</param>
        /// <returns>修改回执信息</returns>
        public string UpdateHBusinessRemark(THBusinessRemark hBusinessRemark)
        {
            try
            {
                // As with delete, HotelCode is not set, so the entity must already carry whatever
                // keys the update relies on.
                bool t = BusinessDataAccessFacade.BusinessFacade.HBusinessRemarkBusiness.UpdateHBusinessRemark(hBusinessRemark);
                if (t)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 添加方法
        /// </summary>
        /// <param name="hBusinessRemark">实体类</param>
        /// <returns>添加回执信息</returns>
        public string SaveHBusinessRemark(THBusinessRemark hBusinessRemark)
        {
            try
            {
                // Saving also leaves HotelCode as the caller set it. If the caller left it empty,
                // nothing here fills it in.
                bool t = BusinessDataAccessFacade.BusinessFacade.HBusinessRemarkBusiness.SaveHBusinessRemark(hBusinessRemark);
                if (t)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 查询住客分析流水
        /// </summary>
        public List<THCheckinAnalysisByGuest> SearchHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis)
        {
            try
            {
                // This check uses IsNullOrWhiteSpace, so a code made only of spaces is also
                // replaced by the user's hotel. A non-blank code from the caller is kept.
                if (string.IsNullOrWhiteSpace(analysis.HotelCode))
                {
                    string hotelCode = Common.User.GetUser().HotelCode;
                    analysis.HotelCode = hotelCode;
                }
                // The filled-in entity serves as the search filter, and its result is returned
                // unchanged, null included.
                List<THCheckinAnalysisByGuest> list = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByGuestBusiness.SearchHCheckinAnalysisByGuest(analysis);
                if (list != null)
                {
                    return list;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 删除方法
        /// </summary>
        public string DeleteHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis)
        {
            try
            {
                // Deletes whatever the entity identifies, with no hotel code added. The by-date
                // variant below calls a separate business-layer delete.
                bool t = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByGuestBusiness.DeleteHCheckinAnalysisByGuest(analysis);
                if (t)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 根据营业日删除方法
        /// </summary>
        public string DeleteHCheckinAnalysisByBusinessDate(THCheckinAnalysisByGuest analysis)
        {
            try
            {
                // Calls the business-date delete on the same business object. Which rows match is
                // decided there from the fields set on analysis.
                bool t = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByGuestBusiness.DeleteHCheckinAnalysisByBusinessDate(analysis);
                if (t)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 修改方法
        /// </summary>
        public string UpdateHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis)
        {
            try
            {
                // The update passes the entity through unchanged, and only the boolean outcome is
                // reported back.
                bool t = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByGuestBusiness.UpdateHCheckinAnalysisByGuest(analysis);
                if (t)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 添加方法
        /// </summary>
        public string SaveHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis)
        {
            try
            {
                // The entity is saved as received. A blank HotelCode stays blank, unlike in the
                // search above.
                bool t = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByGuestBusiness.SaveHCheckinAnalysisByGuest(analysis);
                if (t)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 查询值搜索
        /// </summary>
        public List<THCheckinAnalysisByRoomtype> SearchHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis)
        {
            try
            {
                // Same blank-code rule as the guest search: null, empty and whitespace-only codes
                // are all replaced.
                if (string.IsNullOrWhiteSpace(analysis.HotelCode))
                {
                    string hotelCode = Common.User.GetUser().HotelCode;
                    analysis.HotelCode = hotelCode;
                }
                List<THCheckinAnalysisByRoomtype> list = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByRoomtypeBusiness.SearchHCheckinAnalysisByRoomtype(analysis);
                if (list != null)
                {
                    return list;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 修改方法
        /// </summary>
        public string UpdateHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis)
        {
            try
            {
                // The room-type update follows the guest version: the entity goes in unchanged and
                // the result becomes a status string.
                bool t = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByRoomtypeBusiness.UpdateHCheckinAnalysisByRoomtype(analysis);
                if (t)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 添加方法
        /// </summary>
        public string SaveHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis)
        {
            // There is no try/catch here. Any exception from the business layer reaches the caller
            // with its original type and stack trace, whereas the sibling methods wrap failures in
            // a new Exception.
            bool t = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByRoomtypeBusiness.SaveHCheckinAnalysisByRoomtype(analysis);
            if (t)
            {
                return Constants.SUCCESS;
            }
            else
            {
                return Constants.ERROR0;
            }
        }

        /// <summary>
        /// 删除方法
        /// </summary>
        public string DeleteHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis)
        {
            try
            {
                // Deletes by the entity's own fields. The by-date delete that follows uses a
                // different business-layer method.
                bool t = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByRoomtypeBusiness.DeleteHCheckinAnalysisByRoomtype(analysis);
                if (t)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 根据营业日删除方法
        /// </summary>
        public string DeleteHCheckinAnalysisByRoomtypeByBusinessDate(THCheckinAnalysisByRoomtype analysis)
        {
            try
            {
                // The business-layer method name matches this service method's name. In the guest
                // and standard groups, the by-date names differ between the two layers.
                bool t = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByRoomtypeBusiness.DeleteHCheckinAnalysisByRoomtypeByBusinessDate(analysis);
                if (t)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 标准费用值搜索
        /// </summary>
        public List<THCheckinAnalysisByStandand> SearchHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis)
        {
            try
            {
                // No hotel code is filled in before this search, unlike the guest and room-type
                // searches. The result depends entirely on the filters the caller set on analysis.
                List<THCheckinAnalysisByStandand> list = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByStandandBusiness.SearchHCheckinAnalysisByStandand(analysis);
                if (list != null)
                {
                    return list;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 客房价格分析表
        /// </summary>
        public List<Hashtable> QueryAnalysisByGuestRpt(THAccounts thaccounts)
        {
            try
            {
                // The THAccounts filter goes straight to the business layer with no hotel code
                // added, so scoping comes only from what the caller supplied.
                List<Hashtable> list = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.QueryAnalysisByGuestRpt(thaccounts);
                if (list != null)
                {
                    return list;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 会员交易分析报表
        /// </summary>
        public List<Hashtable> QueryAnalysisByMemberRpt(THAccounts thaccounts)
        {
            try
            {
                // The member report uses the same pass-through as the room price report, and a
                // null result comes back as null.
                List<Hashtable> list = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.QueryAnalysisByMemberRpt(thaccounts);
                if (list != null)
                {
                    return list;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 协议公司交易分析报表
        /// </summary>
        public List<Hashtable> QueryAnalysisByMediRpt(THAccounts thaccounts)
        {
            try
            {
                // The agreement-company report is built the same way, from the filter fields on
                // thaccounts.
                List<Hashtable> list = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.QueryAnalysisByMediRpt(thaccounts);
                if (list != null)
                {
                    return list;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 单位账交易分析报表
        /// </summary>
        public List<Hashtable> QueryAnalysisByUnitRpt(THAccounts thaccounts)
        {
            try
            {
                // The unit account report also adds no scoping of its own, and its hashtable rows
                // are returned as produced.
                List<Hashtable> list = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.QueryAnalysisByUnitRpt(thaccounts);
                if (list != null)
                {
                    return list;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// 删除方法
        /// </summary>
        public string DeleteHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis)
        {
            try
            {
                // The entity reaches the standard-group delete unchanged, and the boolean outcome
                // becomes the status string.
                bool t = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByStandandBusiness.DeleteHCheckinAnalysisByStandand(analysis);
                if (t)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 根据营业日删除方法
        /// </summary>
        public string DeleteHCheckinAnalysisByBusinessDateStandand(THCheckinAnalysisByStandand analysis)
        {
            try
            {
                // This service method calls DeleteHCheckinAnalysisByBusinessDate on the standard
                // business object. The names differ between the two layers, so trace by the called
                // name.
                bool t = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByStandandBusiness.DeleteHCheckinAnalysisByBusinessDate(analysis);
                if (t)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 修改方法
        /// </summary>
        public string UpdateHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis)
        {
            try
            {
                // The update passes analysis through unchanged, with no hotel code added.
                bool t = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByStandandBusiness.UpdateHCheckinAnalysisByStandand(analysis);
                if (t)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 添加方法
        /// </summary>
        public string SaveHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis)
        {
            try
            {
                // Saves the standard-group entity as received, with the same status mapping as the
                // other writes.
                bool t = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByStandandBusiness.SaveHCheckinAnalysisByStandand(analysis);
                if (t)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="hSettlement">实体类</param>
        /// <returns>结算方式列表</returns>
        public List<THSettlement> SearchHSettlement(THSettlement hSettlement)
        {
            try
            {
                // Always scoped to the user's hotel, overriding any code the caller supplied.
                string hotelCode = Common.User.GetUser().HotelCode;
                hSettlement.HotelCode = hotelCode;
                List<THSettlement> list = BusinessDataAccessFacade.BusinessFacade.HSettlementBusiness.SearchHSettlement(hSettlement);
                // Null and empty results are passed back as they are.
                if (list != null)
                {
                    return list;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 动态展示方法
        /// </summary>
        /// <param name="hSettlement">实体类</param>
        /// <returns>所需数据信息</returns>
        public IList<Hashtable> QueryHSettlement(THSettlement hSettlement)
        {
            try
            {
                // Same overriding scope as SearchHSettlement, but this returns raw hashtable rows.
                string hotelCode = Common.User.GetUser().HotelCode;
                hSettlement.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.HSettlementBusiness.QueryHSettlement(hSettlement);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 删除方法
        /// </summary>
        /// <param name="hSettlement">实体类</param>
        /// <returns>回执信息</returns>
        public string DeleteHSettlement(THSettlement hSettlement)
        {
            try
            {
                // The hotel code is set before the guard, so the account check and the delete are
                // both limited to the user's hotel.
                string hotelCode = Common.User.GetUser().HotelCode;
                hSettlement.HotelCode = hotelCode;
                // The settlement code becomes the BusinessType filter, so any account recorded
                // with this settlement method counts as a use.
                THAccounts tHAccounts = new THAccounts
                {
                    HotelCode = hotelCode,
                    BusinessType = hSettlement.Code
                };
                List<THAccounts> thAccounts = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(tHAccounts);
                // Any matching account blocks the delete and returns Constants.ERROR2, and the
                // settlement row is left in place.
                if (thAccounts.Count > 0)
                {
                    return Constants.ERROR2;
                }
                // Reached only when no account in the hotel uses this code. A false result from
                // the business layer becomes ERROR0.
                bool t = BusinessDataAccessFacade.BusinessFacade.HSettlementBusiness.DeleteHSettlement(hSettlement);
                if (t)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 修改和添加的方法
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>回执信息</returns>
        public string UpdateorAddHSettlement(THSettlement obj)
        {
            try
            {
                // Forces the user's hotel onto the incoming object before either branch, so every
                // lookup and write uses it.
                string hotelCode = Common.User.GetUser().HotelCode;
                obj.HotelCode = hotelCode;
                //进行判断
                bool flag = false;
                List<THSettlement> list = null;
                // A supplied Id chooses the upsert path. The code looks up that Id within the
                // hotel, updates the row if found, and otherwise saves the object as sent, Id
                // included. For example, Id 7 with no row in this hotel leads to SaveHSettlement
                // with Id 7.
                if (obj.Id != null)
                {
                    //进行查询
                    THSettlement thSettlement = new THSettlement
                    {
                        Id = obj.Id,
                        HotelCode = obj.HotelCode,
                    };
                    // The lookup uses a new entity carrying only Id and HotelCode. That way other
                    // fields on obj, such as a changed Name, do not narrow the search.
                    list = BusinessDataAccessFacade.BusinessFacade.HSettlementBusiness.SearchHSettlement(thSettlement);
                    if (list != null && list.Count > 0)
                    {
                        //进行修改
                        flag = BusinessDataAccessFacade.BusinessFacade.HSettlementBusiness.UpdateHSettlement(obj);
                    }
                    else
                    {
                        //进行添加
                        flag = BusinessDataAccessFacade.BusinessFacade.HSettlementBusiness.SaveHSettlement(obj);
                    }
                }
                else
                {
                    //进行查询
                    THSettlement thSettlement = new THSettlement
                    {
                        HotelCode = hotelCode,
                        Name = obj.Name
                    };
                    // Without an Id the object is treated as new, and the code first looks up its
                    // Name within the hotel.
                    list = BusinessDataAccessFacade.BusinessFacade.HSettlementBusiness.SearchHSettlement(thSettlement);
                    // An existing settlement with the same name rejects the insert with
                    // Constants.ERROR2. The Id branch above does no name check at all.
                    if (list.Count > 0)
                    {
                        return Constants.ERROR2;
                    }
                    //添加
                    if (string.IsNullOrEmpty(obj.Code))
                    {
                        // An empty Code is filled from the serial number generator, using the key
                        // passed here. A Code supplied by the caller is kept as is.
                        obj.Code = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo("UZFFS");
                    }
                    flag = BusinessDataAccessFacade.BusinessFacade.HSettlementBusiness.SaveHSettlement(obj);
                }
                // flag is true only when the chosen update or save reported success. The ERROR2
                // return in the branch above exits before reaching this point.
                if (flag)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="hAccounts">传输实体类</param>
        /// <returns>返回所需担保金</returns>
        public float SelectGuaranteeMoney(THAccounts hAccounts)
        {
            try
            {
                // Overwrites HotelCode with the user's hotel, then returns the float that the
                // business layer computes from the other fields on hAccounts. Nothing here handles
                // an empty result; the returned amount is passed on as is.
                string hotelCode = Common.User.GetUser().HotelCode;
                hAccounts.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SelectGuaranteeMoney(hAccounts);
            }
            catch (Exception ex)
            {
                // A failure surfaces as an Exception rather than as an amount, so a caller never
                // reads an error as a zero guarantee.
                throw new Exception(ex.Message);
            }
        }
    }
}
