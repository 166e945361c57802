/*
 * Closes a hotel's current shift and opens the next one. It reads the open shift's opening
 * balances and two report rows, one for accounts and one for cash, and maps their keys onto a
 * THShift. It then works out subtotals, the amounts handed in and the balances carried forward.
 * Only after the closed shift is updated does it save a new shift that starts with those carried
 * balances. Next it may back-fill business reports for skipped days when the T_HTIME constant is
 * "25:00", and it queues one upload record per old shift row when the hotel has a QlyHotelCode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using MELREVIO.Server.Common;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Service.BusinessReport;
using MELREVIO.Server.Service.Common;
using log4net;
using MELREVIO.Server.Core.Common;
using Constants = MELREVIO.Server.Common.Constants;


namespace MELREVIO.Server.Service.Hotel.Impl
{
    public partial class HotelService : BaseService, IBankAccountService, IDeptService, IEmplService, IUserService, IUserHotelService,
        IPermissionService, IRoleService, IRolePermService, IUserRoleService, IHotelService, IHLinkService, IUpdateLogService, ISysConstantService,
        IThStandardService, IHAccounts, IHBusinessService, IHBusinessRemarkService, IHSettlementService, IHShiftService, IHModuleConstService,
        IHCheckinAnalysisByGuestService, IHUnitAccountService, IHXmlUpdownService, IGetServerTime, ISysHzService, IHBillNoMaintenanceService,
        IHBillRelatedService, IHPrintHistoryService, IHMessageService, IHInvoiceRecordsService, IHEventMainService, IHEventPointExchRoomLogService,
        IHGuestcontrolService, IHCheckinAnalysisByRoomtypeService, IHCheckinAnalysisbyStandandServive, IHAccountBookService
    {

        #region 保存交班报表

        /// <summary>
        /// hAccount supplies ClassNo (the shift being closed), Model and an optional HotelCode, and
        /// is passed unchanged to both report queries. The method writes the resolved hotel code
        /// back into hAccount.HotelCode, so the caller's object is changed.
        /// </summary>
        public string SaveHShiftReport(THAccounts hAccount)
        {
            try
            {
                THShift shift = new THShift();
                string hotelCode = hAccount.HotelCode;
                // An empty or null hotel code falls back to the hotel of the logged-in user.
                if (string.IsNullOrEmpty(hAccount.HotelCode))
                {
                    hotelCode = Common.User.GetUser().HotelCode;
                }
                // Writing the code back means the two report queries below filter on the same
                // hotel as the shift lookup.
                hAccount.HotelCode = hotelCode;
                shift.Hotelcode = hotelCode;
                shift.No = hAccount.ClassNo;
                // The closing record gets the current time as its end time, Whether = 1 and the
                // logged-in user's name. The new shift below is created with Whether = 0.
                shift.Endtime = System.DateTime.Now;
                shift.Whether = 1;
                shift.Creator = Common.User.GetUser().Name;
                // The opening balances of the shift being closed come from the first record that
                // matches this hotel and class number. The same list is reused at the end to build
                // the upload records.
                List<THShift> list = BusinessDataAccessFacade.BusinessFacade.HShiftBusiness.SearchHShift(new THShift() { Hotelcode = hotelCode, No = hAccount.ClassNo }, null);
                shift.YOnshiftBank = list.FirstOrDefault().YOnshiftBank;
                shift.YOnshiftCash = list.FirstOrDefault().YOnshiftCash;
                shift.SOnshiftBank = list.FirstOrDefault().SOnshiftBank;
                shift.SOnshiftCash = list.FirstOrDefault().SOnshiftCash;

                // Only the first row of each report is read. The account report fills the Acc*
                // fields, the member stored-value fields and PreAuthorization. The cash report
                // fills the Cash* fields.
                IList<Hashtable> t_f_account = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.Select_Acc_Report(hAccount);
                IList<Hashtable> t_cash = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.Select_Cash_Report(hAccount);
                // Each column key is matched by exact string comparison. Keys not listed here are
                // ignored, and a listed key that is absent leaves its property at its default.
                // Each value goes through ToString and then Convert.ToSingle, so a value that is
                // not numeric throws, and the catch at the bottom rethrows it.
                foreach (DictionaryEntry de in t_f_account[0])
                {
                    if (de.Key.Equals("qrz"))
                    {
                        shift.AccFull = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("brz"))
                    {
                        shift.AccHalf = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("zd"))
                    {
                        shift.AccHour = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("ffzk"))
                    {
                        shift.AccDiscount = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("jcf"))
                    {
                        shift.AccBed = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("kfb"))
                    {
                        shift.AccShop = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("pc"))
                    {
                        shift.AccCompensation = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("hy"))
                    {
                        shift.AccMeet = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("dh"))
                    {
                        shift.AccPhone = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("cy"))
                    {
                        shift.AccCy = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("kl"))
                    {
                        shift.AccKl = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("qt"))
                    {
                        shift.AccConsumpOther = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("zdy"))
                    {
                        shift.AccOther = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("zp"))
                    {
                        shift.AccCheck = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("djj"))
                    {
                        shift.AccSecurities = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("hyk"))
                    {
                        shift.AccMember = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("md"))
                    {
                        shift.AccFree = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("zj"))
                    {
                        shift.AccMedi = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("dw"))
                    {
                        shift.AccUnit = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("grr"))
                    {
                        shift.AccPaid = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("groups"))
                    {
                        shift.AccGroup = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("thirdparty"))
                    {
                        shift.AccThirdParty = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("hycz"))
                    {
                        shift.AccMemberPay = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("hyczxj"))//会员储值表信息
                    {
                        shift.MemberpayCash = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("hyczyhk"))
                    {
                        shift.MemberpayBank = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("hyczzs"))
                    {
                        shift.MemberpayPresent = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("ysq"))
                    {
                        shift.PreAuthorization = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("xjs"))
                    {
                        shift.AccCashColl = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("xjt"))
                    {
                        shift.AccCashOut = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("yhks"))
                    {
                        shift.AccBankColl = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("yhkt"))
                    {
                        shift.AccBankOut = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("wxinpay"))
                    {
                        shift.AccWxinPay = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("alipay"))
                    {
                        shift.AccAliPay = Convert.ToSingle(de.Value.ToString());
                    }
                }
                //合计数据
                shift.AccCashSum = shift.AccCashColl - shift.AccCashOut;
                // Net bank is collected minus refunded, the same way net cash is formed just
                // above. The guarantee sum adds AccUnit, AccMedi, AccPaid and AccGroup. The room
                // sum adds full day, half day, hourly, extra bed and discount. The shop sum adds
                // seven consumption items.
                shift.AccBankSum = shift.AccBankColl - shift.AccBankOut;
                shift.AccGuaSum = (shift.AccUnit + shift.AccMedi) + shift.AccPaid + shift.AccGroup;
                shift.AccRoomSum = shift.AccFull + shift.AccHalf + shift.AccHour + shift.AccBed + shift.AccDiscount;

                shift.AccShopSum = shift.AccShop + shift.AccCompensation + shift.AccMeet + shift.AccPhone + shift.AccKl + shift.AccConsumpOther + shift.AccCy;

                // Same key mapping as the account loop, but it writes into the Cash* fields and
                // has no member stored-value or pre-authorization keys.
                foreach (DictionaryEntry de in t_cash[0])
                {
                    if (de.Key.Equals("qrz"))
                    {
                        shift.CashFull = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("brz"))
                    {
                        shift.CashHalf = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("zd"))
                    {
                        shift.CashHour = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("ffzk"))
                    {
                        shift.CashDiscount = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("jcf"))
                    {
                        shift.CashBed = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("kfb"))
                    {
                        shift.CashShop = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("pc"))
                    {
                        shift.CashCompensation = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("hy"))
                    {
                        shift.CashMeet = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("dh"))
                    {
                        shift.CashPhone = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("cy"))
                    {
                        shift.CashCy = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("kl"))
                    {
                        shift.CashKl = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("qt"))
                    {
                        shift.CashConsumpOther = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("zdy"))
                    {
                        shift.CashOther = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("zp"))
                    {
                        shift.CashCheck = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("djj"))
                    {
                        shift.CashSecurities = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("hyk"))
                    {
                        shift.CashMember = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("md"))
                    {
                        shift.CashFree = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("zj"))
                    {
                        shift.CashMedi = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("dw"))
                    {
                        shift.CashUnit = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("grr"))
                    {
                        shift.CashPaid = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("groups"))
                    {
                        shift.CashGroup = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("thirdparty"))
                    {
                        shift.CashThirdParty = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("hycz"))
                    {
                        shift.CashMemberPay = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("xjs"))
                    {
                        shift.CashCashColl = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("xjt"))
                    {
                        shift.CashCashOut = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("yhks"))
                    {
                        shift.CashBankColl = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("yhkt"))
                    {
                        shift.CashBankOut = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("alipay"))
                    {
                        shift.CashAliPay = Convert.ToSingle(de.Value.ToString());
                    }
                    else if (de.Key.Equals("wxinpay"))
                    {
                        shift.CashWxinPay = Convert.ToSingle(de.Value.ToString());
                    }
                }
                // The cash-side subtotals use the same formulas as the account-side ones, field
                // for field.
                shift.CashCashSum = shift.CashCashColl - shift.CashCashOut;
                shift.CashBankSum = shift.CashBankColl - shift.CashBankOut;
                shift.CashGuaSum = (shift.CashUnit + shift.CashMedi) + shift.CashPaid + shift.CashGroup;
                shift.CashRoomSum = shift.CashFull + shift.CashHalf + shift.CashHour + shift.CashBed + shift.CashDiscount;
                shift.CashShopSum = shift.CashShop + shift.CashCompensation + shift.CashMeet + shift.CashPhone + shift.CashKl + shift.CashConsumpOther + shift.CashCy;

                shift.HandinCash = shift.AccCashSum + shift.MemberpayCash;    //会员储值是不交款的，所以交班报表中要加上
                shift.HandinBank = shift.AccBankSum + shift.MemberpayBank;//会员储值是不交款的，所以交班报表中要加上

                // TotalOutPay is everything charged (room, shop, third party). TotalPerceive is
                // everything settled by means other than cash or bank card (member card,
                // guarantee, free, securities, check, other, Alipay, WeChat).
                float? TotalOutPay = shift.AccRoomSum + shift.AccShopSum + shift.AccThirdParty;
                float? TotalPerceive = shift.AccMember + shift.AccGuaSum + shift.AccFree + shift.AccSecurities + shift.AccCheck
                                    + shift.AccOther + shift.AccAliPay + shift.AccWxinPay;
                // leftmoney is the part of the charges still to be covered by cash or bank. For
                // example, charges of 1000 with 600 settled otherwise leave 500. A negative value
                // means more was settled than charged.
                float? leftmoney = TotalOutPay - TotalPerceive;

                // leftmoney is a float?, so if any operand of these sums is null the comparison is
                // false and the else branch runs.
                if (TotalOutPay >= TotalPerceive)
                {
                    // The bank and cash available at hand-over are this shift's net takings plus
                    // the opening balance, with a missing opening balance counted as 0.
                    float? onshiftbank = shift.AccBankSum + (shift.YOnshiftBank ?? 0f);
                    float? onshiftcash = shift.AccCashSum + (shift.YOnshiftCash ?? 0f);

                    // If the outstanding amount covers all available bank money, all bank money is
                    // handed in and the remainder is handed in as cash. Example: leftmoney 500,
                    // AccBankSum 200, YOnshiftBank 100, so onshiftbank is 300. With AccCashSum
                    // 400, YOnshiftCash 50 and member pay 0, YShiftBank = 300, YShiftCash = 200,
                    // YNextshiftCash = 450 − 200 = 250 and YNextshiftBank = 0.
                    if (leftmoney >= onshiftbank)
                    {
                        shift.YShiftBank = onshiftbank + shift.MemberpayBank;
                        shift.YShiftCash = leftmoney - onshiftbank + shift.MemberpayCash;
                        shift.YNextshiftCash = onshiftcash + shift.MemberpayCash - shift.YShiftCash;
                        shift.YNextshiftBank = 0;
                    }
                    else
                    {
                        // Here the outstanding amount is smaller than the available bank money, so
                        // it is handed in by bank only, and cash hand-in is just the member
                        // stored-value cash. Example: leftmoney 100, onshiftbank 300, member pay 0
                        // gives YShiftBank 100 and YNextshiftBank 200. All available cash carries
                        // over.
                        shift.YShiftCash = shift.MemberpayCash;
                        shift.YShiftBank = leftmoney + shift.MemberpayBank;
                        shift.YNextshiftCash = onshiftcash;
                        shift.YNextshiftBank = onshiftbank + shift.MemberpayBank - shift.YShiftBank;
                    }
                }
                else
                {
                    // Overpayment case (leftmoney negative). Example: leftmoney −80 and
                    // MemberpayBank 30 give a sum of −50, which is not above 0. So YShiftCash =
                    // MemberpayCash − 50, and YShiftBank (next line) is 0. If the sum were
                    // positive, cash would get only MemberpayCash and bank would get the positive
                    // sum.
                    shift.YShiftCash = shift.MemberpayCash + (leftmoney + shift.MemberpayBank > 0 ? 0f : leftmoney + shift.MemberpayBank);
                    shift.YShiftBank = shift.MemberpayBank + leftmoney <= 0 ? 0f : shift.MemberpayBank + leftmoney;
                    // Subtracting a negative leftmoney makes the next shift's cash larger by the
                    // overpaid amount. Bank carries over in full with nothing handed in.
                    shift.YNextshiftCash = (shift.YOnshiftCash ?? 0f) + shift.AccCashSum - leftmoney;
                    shift.YNextshiftBank = (shift.YOnshiftBank ?? 0f) + shift.AccBankSum;
                }

                // The S-side hand-in amounts come straight from the cash report's net cash and
                // bank plus member stored value, without the leftmoney split used for the Y side.
                shift.SShiftCash = shift.CashCashSum + shift.MemberpayCash;
                shift.SShiftBank = shift.CashBankSum + shift.MemberpayBank;

                // Example: SOnshiftCash 100, AccCashSum 400, MemberpayCash 50, CashCashSum 300.
                // SShiftCash is 350, so SNextshiftCash = 100 + 400 + 50 − 350 = 200.
                shift.SNextshiftCash = (shift.SOnshiftCash ?? 0f) + shift.AccCashSum + shift.MemberpayCash - shift.SShiftCash;
                shift.SNextshiftBank = (shift.SOnshiftBank ?? 0f) + shift.AccBankSum + shift.MemberpayBank - shift.SShiftBank;

                // The next shift is opened only if the update of the closing shift reports
                // success. Otherwise ERRORSHIFT0 is thrown, and no new shift, report or upload is
                // created.
                bool flag = BusinessDataAccessFacade.BusinessFacade.HShiftBusiness.UpdateHShift(shift);
                if (flag)
                {
                    THShift model = new THShift();
                    // The new shift takes a fresh serial number from the BC sequence. Its opening
                    // balances are the closing shift's carried-forward values, which links
                    // consecutive shifts.
                    string no = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo(Constants.BC);
                    model.No = no;
                    model.Whether = 0;
                    model.Hotelcode = hotelCode;
                    model.YOnshiftCash = shift.YNextshiftCash;
                    model.YOnshiftBank = shift.YNextshiftBank;
                    model.SOnshiftCash = shift.SNextshiftCash;
                    model.SOnshiftBank = shift.SNextshiftBank;
                    model.Starttime = System.DateTime.Now;

                    //保存班次
                    if (BusinessDataAccessFacade.BusinessFacade.HShiftBusiness.SaveHShift(model))
                    {
                        //时间日切点设置
                        List<THSysConstant> sysc = BusinessDataAccessFacade.BusinessFacade.HSysConstantBusiness.SearchHSysConstant(new THSysConstant { HotelCode = hotelCode, Code = "T_HTIME" });
                        // With no T_HTIME row the value is "0". That never equals "25:00", so the
                        // report back-fill below is skipped.
                        string time = sysc.Count > 0 ? sysc[0].FirstValue : "0";
                        //根据时间日设置判断当时操作日是否可以执行夜审，默认日切点为25-如果是25则允许
                        if (time == "25:00")
                        {
                            // beginTime is today's midnight, so yesterday is the previous calendar
                            // date with no time part. This is the last business date the back-fill
                            // aims to reach.
                            DateTime beginTime = DateTime.Now.Date;
                            DateTime EndTime = DateTime.Now;
                            DateTime yesterday = beginTime.AddDays(-1); //昨日
                            BusinessDataAccessFacade.BusinessFacade.HBusinessBusiness.SearchHBusiness(new THBusiness { HotelCode = hotelCode, BusinessDate = yesterday });
                            // All business records of the hotel, newest business date first.
                            // Element 0 is the latest day that already has a report.
                            List<THBusiness> get = BusinessDataAccessFacade.BusinessFacade.HBusinessBusiness.SearchHBusiness(new THBusiness { HotelCode = hotelCode });
                            List<THBusiness> ghb = get.OrderByDescending(x => x.BusinessDate).ToList();
                            // The report generator is resolved by name from the Spring context
                            // before the branch, because both branches use it.
                            var gbf = SpringContextHolder<IGenerateBusinessReptSer>.GetObject("GenerateBusinessReptSer");
                            if (ghb.Count > 0)     //不为空执行
                            {
                                // The back-fill windows are anchored on the latest record's end
                                // time. endDate is that record's calendar day at the current hour,
                                // minute and second. Example: last end on day D at 21:00 and now
                                // 22:15:30 give lastDate D 21:00 and endDate D 22:15:30.
                                System.DateTime lastDate = ghb[0].BusinessEndDatetime.Value; //开始日期
                                var startDate = lastDate.Date;
                                startDate = startDate.AddHours(EndTime.Hour);
                                startDate = startDate.AddMinutes(EndTime.Minute);
                                var endDate = startDate.AddSeconds(EndTime.Second);
                                // Number of missing business days. If the latest business date is
                                // three days before today, yesterday minus it is 2, so two windows
                                // are generated. A span of 0 or less generates nothing.
                                int span = (yesterday - ghb[0].BusinessDate.Value).Days;
                                if (span >= 1)
                                {
                                    for (int i = 1; i <= span; i++)
                                    {
                                        // The first window starts at the exact end time of the
                                        // last report and runs to endDate plus one day. Each later
                                        // window i runs from endDate + (i−1) days to endDate + i
                                        // days. So with endDate D 22:15:30, window 2 is D+1
                                        // 22:15:30 to D+2 22:15:30, continuing directly from
                                        // window 1.
                                        if (i == 1)
                                        {
                                            //此处为第一次开班时，获取前一次夜审的日期进行补漏，夜审时间是
                                            //31日22点开班，那么历史档会计日应该是30日22点至31日22点的。
                                            gbf.ProcessData(lastDate, endDate.AddDays(1), hotelCode);
                                            gbf.MakeAnalysisByGuestData(lastDate, endDate.AddDays(1), hotelCode);
                                            gbf.MakeAnalysisByStandandData(lastDate, endDate.AddDays(1), hotelCode);
                                        }
                                        else
                                        {
                                            // For each window, ProcessData, the by-guest analysis
                                            // and the by-standard analysis run in that order with
                                            // the same bounds and hotel code.
                                            var StarDate = endDate.AddDays(i - 1);
                                            var endTmpDate = StarDate.AddDays(1);
                                            gbf.ProcessData(StarDate, endTmpDate, hotelCode); //这里面的日期是business因为业务操作日
                                            gbf.MakeAnalysisByGuestData(StarDate, endTmpDate, hotelCode);
                                            gbf.MakeAnalysisByStandandData(StarDate, endTmpDate, hotelCode);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A hotel with no business records at all gets reports generated
                                // from shift data rather than by date windows.
                                gbf.GenerateBusinessReptByShift(hotelCode);
                            }
                        }

                        //根据酒店千里眼参数判断是否要远程传输
                        string qlyhotelcode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).First().QlyHotelCode;
                        // Upload records are created only when the hotel's first matching THHotel
                        // has a non-empty QlyHotelCode. First() throws if no hotel row matches,
                        // and the catch below rethrows that.
                        if (!string.IsNullOrEmpty(qlyhotelcode))
                        {
                            // The records come from the shift rows found before closing (matched
                            // by hotel code and the closed ClassNo), not from the newly opened
                            // shift. Each uses the HShiftReport type, flag "1", the row's Id and
                            // hAccount.Model.
                            foreach (THShift sf in list)
                            {
                                THXmlUpdown hd = new THXmlUpdown { Hotelcode = hotelCode, QlyHotelcode = qlyhotelcode };
                                SaveHXmlUpdown(hd, Bussinesstype.BusinessType.HShiftReport,
                                              "1", sf.Id.ToString(), hAccount.Model, string.Empty, string.Empty);
                            }
                        }

                        // SUCCESS is returned only after the update, the new-shift save, any
                        // report back-fill and the upload queueing have all completed without an
                        // exception.
                        return Constants.SUCCESS;
                    }
                    else
                    {
                        throw new Exception(Constants.ERRORSHIFT0);
                    }
                }
                else
                {
                    throw new Exception(Constants.ERRORSHIFT0);
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the ERRORSHIFT0 branches, reaches the caller as a plain
                // Exception that carries only the message text.
                throw new Exception(ex.Message);
            }
        }
        #endregion



    }
}
