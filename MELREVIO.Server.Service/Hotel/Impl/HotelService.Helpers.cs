/*
 * Helpers behind the hotel service cover several jobs. They reverse points and agent charges after
 * an order rollback, and move a room to its occupied state. They reschedule the order's
 * auto-charging job from its price standard. They store and read binary attachments. Attachments
 * use a link row, keyed by table name, object id and attribute, that points at a separate blob
 * row. Saving order properties flows into the standard-based rescheduling: SaveOrderProperty calls
 * AlterToNormalStandard, which uses GetLatestFullDayAccountEndTime to find where the last full-day
 * room charge ended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Business.Hotel;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Service.Common;
using System.ServiceModel;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Service.AutoCharging;
using MELREVIO.Server.Service.Room;
using Constants = MELREVIO.Server.Common.Constants;

namespace MELREVIO.Server.Service.Hotel.Impl
{
    /// <summary>
    /// 酒店服务
    /// </summary>
    public partial class HotelService : BaseService, IBankAccountService, IDeptService, IEmplService, IUserService, IUserHotelService,
            IPermissionService, IRoleService, IRolePermService, IUserRoleService, IHotelService, IHLinkService, IUpdateLogService,
            ISysConstantService, IThStandardService, IHAccounts, IHBusinessService, IHBusinessRemarkService, IHSettlementService, 
            IHShiftService, IHModuleConstService, IHCheckinAnalysisByGuestService, IHUnitAccountService, IHXmlUpdownService, 
            IGetServerTime, ISysHzService, IHBillNoMaintenanceService, IHBillRelatedService, IHPrintHistoryService, IHMessageService, 
            IHInvoiceRecordsService, IHEventMainService, IHEventPointExchRoomLogService, IHGuestcontrolService, IHCheckinAnalysisByRoomtypeService,
            IHCheckinAnalysisbyStandandServive, IHAccountBookService
    {
       #region "辅助方法模块"
        /// <summary>
        /// Runs only when a member matches the account number, and always uses the first match. The
        /// point change is built from the order's points-payment entries minus its recharge
        /// entries. Each sum is converted to float first.
        /// </summary>
        private void ThirdMemberAfterRollBack(string memberAccNo, string orderNo)
        {
            List<TUMember> mberList = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember { AccNo = memberAccNo });
            if (mberList.Count > 0)
            {
                Double thirdMemberPoint = 0;
                Double scoreAbject = 0;

                List<THAccounts> bedRechargeList = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts { CustomAccNo = memberAccNo, No = orderNo, BusinessType = "YW-JS-SK-HYK" });//原订单充值账目
                List<THAccounts> sczfConsumeList = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts { CustomAccNo = memberAccNo, No = orderNo, BusinessType = "YW-JS-SK-JFZF" });//原订单积分支付账目

                if (bedRechargeList.Count > 0)
                {
                    foreach (THAccounts itme_t in bedRechargeList)
                    {
                        thirdMemberPoint += Convert.ToSingle(itme_t.Money);
                    }
                }
                if (sczfConsumeList.Count > 0)
                {
                    foreach (THAccounts itme_s in sczfConsumeList)
                    {
                        thirdMemberPoint += Convert.ToSingle(itme_s.Money);
                    }
                }

                // Points paid are weighted by 100 and recharges by 5. For example, points payments
                // of 10 and 20 with a recharge of 100 give 30*100 - 100*5 = 2500.
                scoreAbject = sczfConsumeList.Sum(x => Convert.ToSingle(x.Money)) * 100.0f - bedRechargeList.Sum(x => Convert.ToSingle(x.Money)) * 5.0f;

                // The change is keyed by the order number wrapped in the "bljd"/"wz" affixes. It
                // is applied to the first member's card under the 记录 point type.
                ChangeMemberPoint("bljd" + orderNo + "wz", mberList[0].CardNo, Convert.ToSingle(scoreAbject), BigMemberTypeByIntegal.Type.记录);
            }
        }
        /// <summary>
        /// Writes a reversing entry for the agent's unit-account charge on this order. Only the
        /// first matching "YW-DWJS-FY" entry is reversed, and nothing is written when none exists.
        /// </summary>
        private void ModifyMediAfterRollBack(string mediCode, string orderNo)
        {
            List<THUnitAccount> medilist = BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.SearchHUnitAccount(new THUnitAccount { CustomAcc = mediCode, OrderNo = orderNo, BusinessType = "YW-DWJS-FY" });
            if (medilist.Count > 0)
            {
                // The copy keeps hotel, account, type, class and settle flag. It marks itself with
                // Red = 1 and points back through RichId to the original Id.
                THUnitAccount medi = new THUnitAccount
                {
                    HotelCode = medilist[0].HotelCode,
                    CustomAcc = medilist[0].CustomAcc,
                    CustomType = medilist[0].CustomType,
                    BusinessType = medilist[0].BusinessType,
                    BusinessDetail = "冲调-" + medilist[0].BusinessDetail,
                    Money = (float)(0 - Math.Abs(Convert.ToDecimal(medilist[0].Money))),
                    OrderNo = medilist[0].OrderNo,
                    Time = DateTime.Now,
                    ClassNo = medilist[0].ClassNo,
                    Red = 1,
                    RichId = medilist[0].Id,
                    IsSettle = medilist[0].IsSettle
                };
                BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(medi);
            }
        }
        /// <summary>
        /// Moves a room from VD to OD, or from VC to OC. It returns true only when the room service
        /// reports Constants.SUCCESS. A missing room or any other state leaves success empty and
        /// returns false.
        /// </summary>
        private bool AlterRoomState(string roomCode)
        {
            bool isSuccess = false;
            IRRoomService roomService = SpringContextHolder<IRRoomService>.GetObject("RoomService");
            string success = "";
            List<TRRoom> listRoom = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom { RoomCode = roomCode });
            if (listRoom.Count > 0)
            {
                if (listRoom.First().RoomStateCode == Constants.VD)
                {
                    success = roomService.UpdateRRoom_code(new TRRoom { RoomCode = roomCode, RoomStateCode = Constants.OD });
                }
                else if (listRoom.First().RoomStateCode == Constants.VC)
                {
                    // Unlike the VD branch, this changes the loaded room object itself and hands
                    // it to MakeCleanRoom.
                    listRoom.First().RoomStateCode = Constants.OC;
                    success = roomService.MakeCleanRoom(listRoom.First(), "");
                }
                if (success.Equals(Constants.SUCCESS))
                {
                    isSuccess = true;
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// Removes any job registered under the order number before scheduling the post-rollback
        /// job.
        /// </summary>
        private void AddJobAfterRollBackCheckOut(TUOrder order)
        {
            IAutoChargingService autoService = SpringContextHolder<IAutoChargingService>.GetObject("AutoChargingService");
            autoService.DelJob(order.OrderNo);
            autoService.AddJobAfterRoolBack(order);
        }

        /// <summary>
        /// Resolves the order's price standard through its market type. 散客 uses the hotel's default
        /// member type (SystemDefault "0"). 中介 uses the agent's standard and 单位 the protocol
        /// unit's. 会员 uses the member's type. Any other market type returns an empty THStandard,
        /// and a lookup with no match in the standard table returns null.
        /// </summary>
        private THStandard GetNormalStandard(TUOrder order)
        {
            THStandard standard = new THStandard();
            switch (order.MarketType)
            {
                case "散客":
                    // Each branch reads a field of a FirstOrDefault result, so it relies on the
                    // member type, agent, unit or member record existing.
                    TUMemberType memeberType = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType { SystemDefault = "0", HotelCode = order.Hotelcode }, null).FirstOrDefault();
                    standard = BusinessDataAccessFacade.BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard { StandardCode = memeberType.CheckinStandard, HotelCode = order.Hotelcode }).FirstOrDefault();
                    break;
                case "中介":
                    TUMedi medi = BusinessDataAccessFacade.BusinessFacade.UMediBusiness.SearchUMedi(new TUMedi { MediCode = order.MediCode, HotelCode = order.Hotelcode }).FirstOrDefault();
                    standard = BusinessDataAccessFacade.BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard { StandardCode = medi.Standard, HotelCode = order.Hotelcode }).FirstOrDefault();
                    break;
                case "单位":
                    TUProtocolUnit unit = BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.SearchUProtocolUnit(new TUProtocolUnit { ArchivesNo = order.UnitAccNo, HotelCode = order.Hotelcode }).FirstOrDefault();
                    standard = BusinessDataAccessFacade.BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard { StandardCode = unit.Standard, HotelCode = order.Hotelcode }).FirstOrDefault();
                    break;
                case "会员":
                    TUMember mber = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember { AccNo = order.MemberAccNo, HotelCode = order.Hotelcode }).FirstOrDefault();
                    TUMemberType memberType = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType { TypeCode = mber.MemberType, HotelCode = order.Hotelcode }, null).FirstOrDefault();
                    standard = BusinessDataAccessFacade.BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard { StandardCode = memberType.CheckinStandard, HotelCode = order.Hotelcode }).FirstOrDefault();
                    break;
                default:
                    break;
            }
            return standard;
        }

        /// <summary>
        /// OutRoomModel "1" returns OutTime on the day after the start date: a 22:30 start with
        /// OutTime 12:00 ends at 12:00 the next day. Models "2" and "3" add 24 hours. Any other
        /// model returns default(DateTime).
        /// </summary>
        private DateTime SetEndTime_Normal(THStandard standard, DateTime startTime)
        {
            DateTime endTime = new DateTime();
            switch (standard.OutRoomModel)
            {
                case "1":
                    endTime = startTime.Date.AddDays(1).AddHours(standard.OutTime.Value.Hour).AddMinutes(standard.OutTime.Value.Minute); break;
                case "2":
                    endTime = startTime.AddHours(24); break;
                case "3":
                    endTime = startTime.AddHours(24); break;
                default:
                    break;
            }
            return endTime;
        }

        /// <summary>
        /// There are four cases. An existing link with data overwrites the blob in place. An
        /// existing link with null data deletes the blob and then the link. No link with data
        /// creates a blob, then a link. No link with null data returns false.
        /// </summary>
        public bool SaveBlobFile(string tableName, long objectId, string attribute, byte[] stream)
        {
            bool isSuccess = false;
            List<THObjBlob> objBlobs = BusinessDataAccessFacade.BusinessFacade.HObjBlobBusiness.SearchHObjBlob(new THObjBlob
            {
                TableName = tableName,
                Attr = attribute,
                ObjectId = objectId
            });
            
            if (objBlobs.Count > 0)
            {
                if (stream!=null)
                {
                    isSuccess = BusinessDataAccessFacade.BusinessFacade.HBlobBusiness.UpdateHBlob(new THBlob
                    {
                        Id = objBlobs.First().BlobId,
                        BigBlob = stream,
                        CreateTime = DateTime.Now
                    });
                }
                else
                {
                    // The link is removed only after the blob delete succeeds. A failed blob
                    // delete throws instead of returning false.
                    isSuccess = BusinessDataAccessFacade.BusinessFacade.HBlobBusiness.DeleteHBlob(new THBlob { Id = objBlobs.First().BlobId });
                    if (isSuccess)
                    {
                        isSuccess = BusinessDataAccessFacade.BusinessFacade.HObjBlobBusiness.DeleteHObjBlob(new THObjBlob { Id = objBlobs.First().Id });
                    }
                    else
                    {
                        throw new Exception();
                    }
                }
            }
            else
            {
                if (stream!=null)
                {
                    long blobId = BusinessDataAccessFacade.BusinessFacade.HBlobBusiness.SaveHBlob(new THBlob
                    {
                        BigBlob=stream,
                        CreateTime=DateTime.Now
                    });
                    // SaveHBlob's id is treated as valid only when greater than -1. Otherwise no
                    // link is written and the result stays false.
                    if (blobId>-1)
                    {
                        isSuccess = BusinessDataAccessFacade.BusinessFacade.HObjBlobBusiness.SaveHObjBlob(new THObjBlob
                        {
                            TableName=tableName,
                            Attr=attribute,
                            ObjectId=objectId,
                            BlobId=blobId
                        });
                    }
                }
            }

            return isSuccess;
        }
        /// <summary>
        /// Returns null when no link exists or the linked blob row is missing. Only the first link
        /// and first blob are read.
        /// </summary>
        public byte[] SearchBlobFile(string tableName,long objectId,string attribute)
        {
            byte[] buffer = null;
            List<THObjBlob> objBlobs = BusinessDataAccessFacade.BusinessFacade.HObjBlobBusiness.SearchHObjBlob(new THObjBlob 
            { 
                TableName=tableName,
                ObjectId=objectId, 
                Attr=attribute
            });
            if (objBlobs.Count>0)
            {
                List<THBlob> blobs = BusinessDataAccessFacade.BusinessFacade.HBlobBusiness.SearchHBlob(new THBlob { Id = objBlobs.First().BlobId });
                if (blobs.Count>0)
                {
                    buffer = blobs.First().BigBlob;
                }
            }
            return buffer;
        }
        public bool SaveOrderProperty(TUOrder order,string standardType)
        {
            // The hotel code comes from the current user. First() throws if no hotel row matches
            // it.
            string hoteCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
            string qlyHotel = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hoteCode }).First().QlyHotelCode;
            bool flag = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.UpdateUOrder(order, qlyHotel, hoteCode);
            if (flag)
            {
                // Runs only after a successful update. The room goes into the session list.
                // Standard type "1" also reschedules auto-charging from the order's standard.
                SessionEx.AddRoomListToSeeion(order.RoomCode);
                if (standardType=="1")
                {
                    AlterToNormalStandard(order.Standard,hoteCode, order.OrderNo);
                }
            }
            return flag;
        }
        /// <summary>
        /// Computes when the next full-day room charge falls due and replaces the order's charging
        /// job with one at that time.
        /// </summary>
        private void AlterToNormalStandard(string standardCode, string hotelCode, string orderNo)
        {
            // Serves only as a length template for a room-charge detail: a start time, '-', an end
            // time and a two-character suffix, 31 characters in all.
            string businessDetailDemo = "15/07/20 14:21-15/07/21 14:01房费";
            int businessDetailDemoLength = businessDetailDemo.Length;
            char splitChar = '-';
            IAutoChargingService chargingService = SpringContextHolder<IAutoChargingService>.GetObject("AutoChargingService");
            THStandard standard = BusinessDataAccessFacade.BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard
            {
                StandardCode = standardCode,
                HotelCode = hotelCode
            }).FirstOrDefault();
            TUOrder order = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder { OrderNo = orderNo, Hotelcode = hotelCode }).FirstOrDefault();
            List<THAccounts> houseRechargeAccountList = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts { No = order.OrderNo, HotelCode = order.Hotelcode, BusinessType = Constants.YYXM17 });
            // Keeps only charge details that have at least template length and a '-' at index 14,
            // right after the 14-character start time.
            List<THAccounts> accountList = houseRechargeAccountList.Where<THAccounts>(x => x.BusinessDetail.Length >= businessDetailDemoLength && x.BusinessDetail.Substring(14, 1).Equals("-")).ToList();
            DateTime endTime = new DateTime();
            if (accountList.Count == 0)
            {
                // With no such charge yet, the due time is check-in plus DayFullTime minutes:
                // check-in 14:00 and 1440 minutes give 14:00 the next day.
                endTime = order.CheckInTime.Value.AddMinutes(standard.DayFullTime.Value);
            }
            else
            {
                DateTime latestFullDayAccountEndTime = GetLatestFullDayAccountEndTime(accountList);
                switch (standard.FullModel)
                {
                    // Mode "1" uses FullTime on the date of the last charge's end: an end at 14:01
                    // with FullTime 12:00 gives 12:00 that same day. Mode "2" adds FullLength
                    // minutes (0 if unset). Other modes leave default(DateTime).
                    case "1": endTime = latestFullDayAccountEndTime.Date.AddHours(standard.FullTime.Value.Hour).AddMinutes(standard.FullTime.Value.Minute); break;
                    case "2": endTime = latestFullDayAccountEndTime.AddMinutes(standard.FullLength ?? 0); break;
                    default: break;
                }
            }
            // Deleting first leaves one job per order number. The new job runs at endTime with
            // type "1".
            chargingService.DelJob(orderNo);
            chargingService.AddJob(order, endTime, "1");
        }
        /// <summary>
        /// 查询发票
        /// </summary>
        public List<System.Collections.Hashtable> SelectInvoicedDetailAccounts(THAccounts hAccounts)
        {
            // Fills an empty hotel code from the current user. This writes into the caller's
            // object before querying.
            if (string.IsNullOrEmpty(hAccounts.HotelCode))
            {
                hAccounts.HotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
            }
            return BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SelectInvoicedDetailAccounts(hAccounts);
        }

        /// <summary>
        /// 查询发票(总)
        /// </summary>
        public List<System.Collections.Hashtable> SelectInvoicedSummaryAccounts(THAccounts hAccounts)
        {
            // Fills an empty hotel code from the current user. This writes into the caller's
            // object.
            if (string.IsNullOrEmpty(hAccounts.HotelCode))
            {
                hAccounts.HotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
            }
            return BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SelectInvoicedSummaryAccounts(hAccounts);
        }

        /// <summary>
        /// Takes the charge with the highest Id rather than the latest time. From its detail, it
        /// reads the first 14 characters after the first '-' as the end time. Convert.ToDateTime
        /// parses it with the current culture.
        /// </summary>
        private DateTime GetLatestFullDayAccountEndTime(List<THAccounts> accountList)
        {
            char splitChar = '-';
            int fullTimeDemoLength = "15/07/20 14:21".Length;
            THAccounts account = accountList.OrderByDescending<THAccounts, long?>(x => x.Id).FirstOrDefault();
            string[] arrTime = account.BusinessDetail.Split(splitChar);
            return Convert.ToDateTime(arrTime[1].Substring(0, fullTimeDemoLength));
        }
        #endregion
    }
}
