/*
 * Regenerates, updates and deletes shift records for a hotel, and passes each changed row to
 * SaveHXmlUpdown when the hotel has a QlyHotelCode. SaveAgainShiftReports loads the shift's
 * opening balances and pulls two report summaries, one from Select_Acc_Report and one from
 * Select_Cash_Report. GetzjType flattens the first row of each summary into a table of floats
 * keyed by the same short codes. The method then derives category totals and hand-over and
 * carry-over amounts, writes the current shift, and writes the next shift with those carry-over
 * amounts as its opening balances. UpdateHShift and DeleteHShift stamp the logged-in user's hotel
 * code onto the record before writing, and every failure is rethrown as a plain Exception holding
 * only the message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Web;
using System.ServiceModel;
using MELREVIO.Server.Common;

using log4net;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.DataAccess.Hotel;
using MELREVIO.Server.Service.Hotel;
using MELREVIO.Server.Models;
namespace MELREVIO.Server.Service.Hotel.Impl
{
    public partial class HotelService : BaseService,
                  IBankAccountService,
                  IDeptService,
                  IEmplService,
                  IUserService,
                  IUserHotelService,
                  IPermissionService,
                  IRoleService,
                  IRolePermService,
                  IUserRoleService,
                  IHotelService,
                  IHLinkService,
                  IUpdateLogService,
                  ISysConstantService,
                  IThStandardService,
                  IHAccounts,
                  IHBusinessService,
                  IHBusinessRemarkService,
                  IHSettlementService,
                  IHShiftService,
                  IHModuleConstService,
                  IHCheckinAnalysisByGuestService,
                  IHUnitAccountService,
                  IHXmlUpdownService,
                  IGetServerTime,
                  ISysHzService,
                  IHBillNoMaintenanceService,
                  IHBillRelatedService,
                  IHPrintHistoryService,
                  IHMessageService,
                  IHInvoiceRecordsService,
                  IHEventMainService,
                  IHEventPointExchRoomLogService,
                  IHGuestcontrolService,
                  IHCheckinAnalysisByRoomtypeService,
                  IHCheckinAnalysisbyStandandServive,
                  IHAccountBookService
    {

        #region 交班管理
        /// <summary>
        /// 重新生成交班报表
        /// </summary>
        public string SaveAgainShiftReports(THAccounts hAccount, DateTime starttime, DateTime endtime, short wherther, string nextno)
        {
            // Every step below, including the repository lookups and the key reads from the report
            // tables, runs inside this try, so any failure ends up in the catch that logs and
            // rethrows.
            try
            {
                // A new THShift is filled field by field rather than editing the loaded row;
                // UpdateHShift(model) writes the values set here.
                THShift model = new THShift();
                string HotelCode = hAccount.HotelCode;
                // The caller's hotel code wins; only when it is null or empty does the logged-in
                // user's hotel code fill in.
                if (string.IsNullOrEmpty(hAccount.HotelCode))
                {
                    HotelCode = Common.User.GetUser().HotelCode;
                }
                // The resolved code is written back onto hAccount so that Select_Acc_Report and
                // Select_Cash_Report below receive the same hotel as the shift row.
                hAccount.HotelCode = HotelCode;
                model.Hotelcode = HotelCode;
                // The shift being regenerated is identified by hotel code plus hAccount.ClassNo,
                // and the same pair is the search filter for the opening balances.
                model.No = hAccount.ClassNo;
                model.Starttime = starttime;
                model.Endtime = endtime;
                model.Whether = wherther;
                #region 交班信息汇总
                //原交班数据查询
                List<THShift> yshift = BusinessFacade.HShiftBusiness.SearchHShift(new THShift { Hotelcode = HotelCode, No = hAccount.ClassNo }, null);
                // A shift row for this hotel and class number must already exist: FirstOrDefault
                // returns null on an empty result and the property read then throws. The four
                // opening balances (Y and S, bank and cash) come from that first match.
                model.YOnshiftBank = Convert.ToSingle((yshift).FirstOrDefault().YOnshiftBank);
                model.YOnshiftCash = Convert.ToSingle((yshift).FirstOrDefault().YOnshiftCash);
                model.SOnshiftBank = Convert.ToSingle((yshift).FirstOrDefault().SOnshiftBank);
                model.SOnshiftCash = Convert.ToSingle((yshift).FirstOrDefault().SOnshiftCash);
                //交班报表中与会计相符的分类统计
                IList<Hashtable> cashreportlist = BusinessFacade.HAccountsBusiness.Select_Acc_Report(hAccount);
                //交班报表中与出纳相符的分类统计
                IList<Hashtable> cashreportgrouplist = BusinessFacade.HAccountsBusiness.Select_Cash_Report(hAccount);


                //统计当前交格明细
                Hashtable cashreporttype = GetzjType(cashreportlist);
                #region 交班报表相应信息保存
                // Each key read here must be present in the first row of the accounting summary; a
                // missing key yields null, and the ToString call throws. Values were stored as
                // floats by GetzjType and are parsed back from their text.
                model.AccFull = float.Parse(cashreporttype["qrz"].ToString());
                model.AccHalf = float.Parse(cashreporttype["brz"].ToString());
                model.AccHour = float.Parse(cashreporttype["zd"].ToString());
                model.AccDiscount = float.Parse(cashreporttype["ffzk"].ToString());
                model.AccBed = float.Parse(cashreporttype["jcf"].ToString());
                model.AccShop = float.Parse(cashreporttype["kfb"].ToString());
                model.AccCompensation = float.Parse(cashreporttype["pc"].ToString());
                model.AccMeet = float.Parse(cashreporttype["hy"].ToString());
                model.AccPhone = float.Parse(cashreporttype["dh"].ToString());
                model.AccCy = float.Parse(cashreporttype["cy"].ToString());
                model.AccKl = float.Parse(cashreporttype["kl"].ToString());
                model.AccConsumpOther = float.Parse(cashreporttype["qt"].ToString());
                model.AccOther = float.Parse(cashreporttype["zdy"].ToString());
                model.AccCheck = float.Parse(cashreporttype["zp"].ToString());
                model.AccSecurities = float.Parse(cashreporttype["djj"].ToString());
                model.AccMember = float.Parse(cashreporttype["hyk"].ToString());
                model.AccFree = float.Parse(cashreporttype["md"].ToString());
                model.AccUnit = float.Parse(cashreporttype["dw"].ToString());
                model.AccMedi = float.Parse(cashreporttype["zj"].ToString());
                model.AccPaid = float.Parse(cashreporttype["grr"].ToString());
                model.AccMemberPay = float.Parse(cashreporttype["hycz"].ToString());
                model.AccCashColl = float.Parse(cashreporttype["xjs"].ToString());
                model.AccCashOut = float.Parse(cashreporttype["xjt"].ToString());
                model.AccBankColl = float.Parse(cashreporttype["yhks"].ToString());
                model.AccBankOut = float.Parse(cashreporttype["yhkt"].ToString());
                // The member top-up split (hyczxj, hyczyhk, hyczzs) and ysq are read only from the
                // accounting summary, and the cashier block below has no counterpart for them.
                model.MemberpayCash = Convert.ToSingle(cashreporttype["hyczxj"]);
                model.MemberpayBank = Convert.ToSingle(cashreporttype["hyczyhk"]);
                model.MemberpayPresent = Convert.ToSingle(cashreporttype["hyczzs"]);
                model.PreAuthorization = Convert.ToSingle(cashreporttype["ysq"]);
                model.AccGroup = Convert.ToSingle(cashreporttype["groups"]);
                model.AccThirdParty = Convert.ToSingle(cashreporttype["thirdparty"]);
                model.AccWxinPay = float.Parse(cashreporttype["wxinpay"].ToString());
                model.AccAliPay = float.Parse(cashreporttype["alipay"].ToString());
                // Net cash is collections minus refunds, e.g. xjs 300 and xjt 50 give AccCashSum
                // 250; AccBankSum follows the same rule for yhks and yhkt.
                model.AccCashSum = Convert.ToSingle(model.AccCashColl) - Convert.ToSingle(model.AccCashOut);
                model.AccBankSum = Convert.ToSingle(model.AccBankColl) - Convert.ToSingle(model.AccBankOut);
                // AccGuaSum adds AccUnit, AccMedi, AccPaid and AccGroup. AccRoomSum adds the five
                // room items, and AccShopSum adds the seven consumption items; these three sums
                // feed the income and payout figures further down.
                model.AccGuaSum = Convert.ToSingle(model.AccUnit) + Convert.ToSingle(model.AccMedi) + Convert.ToSingle(model.AccPaid) + Convert.ToSingle(model.AccGroup);
                model.AccRoomSum = Convert.ToSingle(model.AccFull) + Convert.ToSingle(model.AccHalf) + Convert.ToSingle(model.AccHour) + Convert.ToSingle(model.AccBed) + Convert.ToSingle(model.AccDiscount);
                model.AccShopSum = Convert.ToSingle(model.AccShop) + Convert.ToSingle(model.AccCompensation) + Convert.ToSingle(model.AccMeet) + Convert.ToSingle(model.AccPhone) + Convert.ToSingle(model.AccKl) + Convert.ToSingle(model.AccConsumpOther) + Convert.ToSingle(model.AccCy);
                #endregion
                // The cashier summary goes through the same mapping, so it must carry the same
                // keys as the accounting summary except the member top-up and ysq ones.
                Hashtable cashtype = GetzjType(cashreportgrouplist);
                #region 交班表出纳交班统计
                // Mirrors the accounting block field for field with the cashier values; the Cash
                // totals feed only the S hand-over amounts below.
                model.CashFull = float.Parse(cashtype["qrz"].ToString());
                model.CashHalf = float.Parse(cashtype["brz"].ToString());
                model.CashHour = float.Parse(cashtype["zd"].ToString());
                model.CashDiscount = float.Parse(cashtype["ffzk"].ToString());
                model.CashBed = float.Parse(cashtype["jcf"].ToString());
                model.CashShop = float.Parse(cashtype["kfb"].ToString());
                model.CashCompensation = float.Parse(cashtype["pc"].ToString());
                model.CashMeet = float.Parse(cashtype["hy"].ToString());
                model.CashPhone = float.Parse(cashtype["dh"].ToString());
                model.CashCy = float.Parse(cashtype["cy"].ToString());
                model.CashKl = float.Parse(cashtype["kl"].ToString());
                model.CashConsumpOther = float.Parse(cashtype["qt"].ToString());
                model.CashOther = float.Parse(cashtype["zdy"].ToString());
                model.CashCheck = float.Parse(cashtype["zp"].ToString());
                model.CashSecurities = float.Parse(cashtype["djj"].ToString());
                model.CashMember = float.Parse(cashtype["hyk"].ToString());
                model.CashFree = float.Parse(cashtype["md"].ToString());
                model.CashUnit = float.Parse(cashtype["dw"].ToString());
                model.CashMedi = float.Parse(cashtype["zj"].ToString());
                model.CashPaid = float.Parse(cashtype["grr"].ToString());
                model.CashMemberPay = float.Parse(cashtype["hycz"].ToString());
                model.CashCashColl = float.Parse(cashtype["xjs"].ToString());
                model.CashCashOut = float.Parse(cashtype["xjt"].ToString());
                model.CashBankColl = float.Parse(cashtype["yhks"].ToString());
                model.CashBankOut = float.Parse(cashtype["yhkt"].ToString());
                model.CashAliPay = float.Parse(cashtype["alipay"].ToString());
                model.CashWxinPay = float.Parse(cashtype["wxinpay"].ToString());
                model.CashGroup = Convert.ToSingle(cashtype["groups"]);
                model.CashThirdParty = Convert.ToSingle(cashtype["thirdparty"]);
                // Same formulas as the accounting totals: net cash, net bank, AccGuaSum-style
                // guarantee sum, room sum and shop sum, computed from the Cash fields.
                model.CashCashSum = Convert.ToSingle(model.CashCashColl) - Convert.ToSingle(model.CashCashOut);
                model.CashBankSum = Convert.ToSingle(model.CashBankColl) - Convert.ToSingle(model.CashBankOut);
                model.CashGuaSum = Convert.ToSingle(model.CashUnit) + Convert.ToSingle(model.CashMedi) + Convert.ToSingle(model.CashPaid) + Convert.ToSingle(model.CashGroup);
                model.CashRoomSum = Convert.ToSingle(model.CashFull) + Convert.ToSingle(model.CashHalf) + Convert.ToSingle(model.CashHour) + Convert.ToSingle(model.CashBed) + Convert.ToSingle(model.CashDiscount);
                model.CashShopSum = Convert.ToSingle(model.CashShop) + Convert.ToSingle(model.CashCompensation) + Convert.ToSingle(model.CashMeet) + Convert.ToSingle(model.CashPhone) + Convert.ToSingle(model.CashKl) + Convert.ToSingle(model.CashConsumpOther) + Convert.ToSingle(model.CashCy);
                #endregion
                //计算实际交现金和交银行数额
                model.HandinCash = Convert.ToSingle(model.AccCashSum) + Convert.ToSingle(model.MemberpayCash);
                // HandinBank, like HandinCash just above, is the accounting net amount plus the
                // matching member top-up amount, e.g. AccBankSum 150 plus MemberpayBank 10 gives
                // 160.
                model.HandinBank = Convert.ToSingle(model.AccBankSum) + Convert.ToSingle(model.MemberpayBank);
                //计算实际本班收入
                float zshouru = Convert.ToSingle(model.AccRoomSum) + Convert.ToSingle(model.AccShopSum) + Convert.ToSingle(model.AccThirdParty);
                //出纳实际支出算法
                float zchu = Convert.ToSingle(model.AccMember) + Convert.ToSingle(model.AccGuaSum) + Convert.ToSingle(model.AccFree) + Convert.ToSingle(model.AccSecurities) + Convert.ToSingle(model.AccCheck) + Convert.ToSingle(model.AccOther) + Convert.ToSingle(model.AccAliPay) + Convert.ToSingle(model.AccWxinPay);
                //本次交班现金+银行+会员卡充值
                float jiaobi = Convert.ToSingle(zshouru) - Convert.ToSingle(zchu);
                // Income zshouru is room sum plus shop sum plus AccThirdParty. Payout zchu adds
                // member card, guarantee, free, securities, cheque, other, Alipay and WeChat
                // amounts, and jiaobi is income minus payout. The branch depends on whether jiaobi
                // is negative.
                if (zshouru >= zchu)
                {
                    //本班银行
                    float bbyhk = Convert.ToSingle(model.AccBankSum) + Convert.ToSingle(model.YOnshiftBank);
                    //本班现金
                    float bbxj = Convert.ToSingle(model.AccCashSum) + Convert.ToSingle(model.YOnshiftCash);
                    //交班现金+银行+会员现金（余现金+会员卡充值）
                    if (jiaobi >= bbyhk)
                    {
                        // Taken when jiaobi covers this shift's bank amount bbyhk. Trace: jiaobi
                        // 400, AccBankSum 150 and YOnshiftBank 50 give bbyhk 200, so YShiftBank is
                        // 200 plus MemberpayBank 10, giving 210.
                        model.YShiftBank = Convert.ToSingle(bbyhk) + Convert.ToSingle(model.MemberpayBank);
                        // The part of jiaobi not handed in as bank is handed in as cash. With
                        // jiaobi 400, MemberpayCash 30 and bbyhk 200, YShiftCash is 230.
                        model.YShiftCash = Convert.ToSingle(jiaobi) + Convert.ToSingle(model.MemberpayCash) - Convert.ToSingle(bbyhk);
                        // Cash left for the next shift is this shift's cash plus member cash minus
                        // cash handed in. AccCashSum 300 plus YOnshiftCash 20 gives bbxj 320, then
                        // 320 + 30 - 230 = 120.
                        model.YNextshiftCash = Convert.ToSingle(bbxj) + Convert.ToSingle(model.MemberpayCash) - Convert.ToSingle(model.YShiftCash);
                        // All bank money has been handed in on this path, so nothing carries to
                        // the next shift.
                        model.YNextshiftBank = (float)0.00;
                    }
                    else
                    {
                        // Taken when jiaobi is below bbyhk. Cash hand-over is only the member cash
                        // top-up, and jiaobi is handed in as bank instead.
                        model.YShiftCash = Convert.ToSingle(model.MemberpayCash);
                        // With jiaobi 100 and MemberpayBank 10, YShiftBank is 110.
                        model.YShiftBank = Convert.ToSingle(jiaobi) + Convert.ToSingle(model.MemberpayBank);
                        // All of this shift's cash bbxj stays for the next shift.
                        model.YNextshiftCash = Convert.ToSingle(bbxj);
                        // The bank not handed in carries over. With bbyhk 200, MemberpayBank 10
                        // and YShiftBank 110, YNextshiftBank is 100.
                        model.YNextshiftBank = Convert.ToSingle(bbyhk) + Convert.ToSingle(model.MemberpayBank) - Convert.ToSingle(model.YShiftBank);
                    }
                }
                else
                {
                    // Payout exceeds income, so jiaobi is negative. When jiaobi plus MemberpayBank
                    // is still zero or below, the shortfall is taken from cash. Example: jiaobi
                    // -50 and MemberpayBank 10 give -40, so YShiftCash is MemberpayCash minus 40.
                    // With MemberpayBank 60 the sum is 10, and YShiftCash stays at MemberpayCash.
                    model.YShiftCash = Convert.ToSingle(model.MemberpayCash + ((jiaobi + model.MemberpayBank > 0) ? 0 : jiaobi + model.MemberpayBank));
                    // Bank hand-over is jiaobi plus MemberpayBank when that sum is positive and
                    // zero otherwise, so it never goes negative.
                    model.YShiftBank = ((Convert.ToSingle(model.MemberpayBank) + jiaobi) > 0 ? Convert.ToSingle(model.MemberpayBank) + jiaobi : 0);
                    // Subtracting the negative jiaobi raises the cash carried over. YOnshiftCash
                    // 20, AccCashSum 300 and jiaobi -50 give 370.
                    model.YNextshiftCash = Convert.ToSingle(model.YOnshiftCash) + Convert.ToSingle(model.AccCashSum) - Convert.ToSingle(jiaobi);
                    // Bank carry-over here is opening bank plus net bank, with no member amount
                    // included.
                    model.YNextshiftBank = Convert.ToSingle(model.YOnshiftBank) + Convert.ToSingle(model.AccBankSum);
                }
                // The S hand-over amounts use the cashier net sums plus the member top-ups and do
                // not depend on the income and payout branch above.
                model.SShiftCash = Convert.ToSingle(model.CashCashSum) + Convert.ToSingle(model.MemberpayCash);
                model.SShiftBank = Convert.ToSingle(model.CashBankSum) + Convert.ToSingle(model.MemberpayBank);
                // The S carry-over starts from the S opening balance and adds the accounting net
                // amount AccCashSum, not CashCashSum, plus member cash. It then subtracts
                // SShiftCash. Example: SOnshiftCash 20, AccCashSum 300, MemberpayCash 30 and
                // SShiftCash 280 give 70.
                model.SNextshiftCash = Convert.ToSingle(model.SOnshiftCash) + Convert.ToSingle(model.AccCashSum) + Convert.ToSingle(model.MemberpayCash) - Convert.ToSingle(model.SShiftCash);
                model.SNextshiftBank = Convert.ToSingle(model.SOnshiftBank) + Convert.ToSingle(model.AccBankSum) + Convert.ToSingle(model.MemberpayBank) - Convert.ToSingle(model.SShiftBank);
                #endregion
                // The current shift is written first; the result of this call is not checked.
                BusinessFacade.HShiftBusiness.UpdateHShift(model);
                // The next shift is identified by the caller's nextno and receives only the hotel
                // code and the four opening balances taken from this shift's carry-over amounts.
                THShift model2 = new THShift();
                model2.No = nextno;
                model2.Hotelcode = HotelCode;
                model2.YOnshiftCash = Convert.ToSingle(model.YNextshiftCash);
                model2.YOnshiftBank = Convert.ToSingle(model.YNextshiftBank);
                model2.SOnshiftCash = Convert.ToSingle(model.SNextshiftCash);
                model2.SOnshiftBank = Convert.ToSingle(model.SNextshiftBank);
                // Only the result of this second update decides whether SUCCESS or ERROR0 is
                // returned.
                bool result = BusinessFacade.HShiftBusiness.UpdateHShift(model2);
                #region 交班平台数据传送
                // Platform records are created only after both updates; a failure below still
                // raises an exception even though both shift rows were already written.
                if (result)
                {
                    // The hotel row must exist, because First() throws on an empty result; its
                    // QlyHotelCode decides whether anything is passed on.
                    string qlyhotelcode = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = HotelCode }).First().QlyHotelCode;
                    if (!string.IsNullOrEmpty(qlyhotelcode))
                    {
                        // The freshly written current shift is the search filter, so one
                        // SaveHXmlUpdown call is made per matching row; the next-shift row written
                        // as model2 is not passed on here.
                        List<THShift> shiftlist = BusinessFacade.HShiftBusiness.SearchHShift(model, null);
                        foreach (var item in shiftlist)
                        {
                            THXmlUpdown shiftup = new THXmlUpdown();
                            shiftup.Hotelcode = HotelCode;
                            shiftup.QlyHotelcode = qlyhotelcode;
                            // Each call gets its own THXmlUpdown with the hotel and platform
                            // codes, the shift row's Id as text, operation code "3" and
                            // hAccount.Model.
                            SaveHXmlUpdown(shiftup, Bussinesstype.BusinessType.交班管理, "3", item.Id.ToString(), hAccount.Model, string.Empty, string.Empty);
                        }
                    }
                    // SUCCESS is returned whether or not the hotel has a platform code.
                    return Constants.SUCCESS;
                }
                #endregion
                // Reached only when the next-shift update reports failure.
                return Constants.ERROR0;
            }
            catch (Exception ex)
            {
                // The full exception, with its stack trace, is logged here before being replaced.
                log.Error("重新生成交班数据异常:" + ex.ToString());
                // Only the message survives in the rethrown exception, so callers see a plain
                // Exception type.
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// 交班统计获取对应的值
        /// </summary>
        private Hashtable GetzjType(IList<Hashtable> cashreportgrouplist)
        {
            // Builds a new table holding only the recognised keys, each value converted to float.
            Hashtable cashreporttype = new Hashtable();
            // Only the first row of the list is read; an empty list makes the indexer throw
            // ArgumentOutOfRangeException, which the caller's catch handles. Keys not matched by
            // any branch are skipped.
            foreach (DictionaryEntry item in cashreportgrouplist[0])
            {
                // Keys are compared with Equals, so an exact, case-sensitive match on a string key
                // is needed. A row's keys are unique, so each Add below runs at most once and
                // cannot collide.
                if (item.Key.Equals("qrz"))
                {
                    // The value goes through ToString before conversion, so a null value throws,
                    // and a value whose text is not a number throws FormatException.
                    cashreporttype.Add("qrz", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("brz"))
                {
                    cashreporttype.Add("brz", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("zd"))
                {
                    cashreporttype.Add("zd", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("ffzk"))
                {
                    cashreporttype.Add("ffzk", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("jcf"))
                {
                    cashreporttype.Add("jcf", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("kfb"))
                {
                    cashreporttype.Add("kfb", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("pc"))
                {
                    cashreporttype.Add("pc", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("hy"))
                {
                    cashreporttype.Add("hy", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("dh"))
                {
                    cashreporttype.Add("dh", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("cy"))
                {
                    cashreporttype.Add("cy", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("kl"))
                {
                    cashreporttype.Add("kl", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("qt"))
                {
                    cashreporttype.Add("qt", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("zdy"))
                {
                    cashreporttype.Add("zdy", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("zp"))
                {
                    cashreporttype.Add("zp", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("djj"))
                {
                    cashreporttype.Add("djj", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("hyk"))
                {
                    cashreporttype.Add("hyk", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("md"))
                {
                    cashreporttype.Add("md", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("zj"))
                {
                    cashreporttype.Add("zj", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("dw"))
                {
                    cashreporttype.Add("dw", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("grr"))
                {
                    cashreporttype.Add("grr", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("hycz"))
                {
                    cashreporttype.Add("hycz", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("xjs"))
                {
                    cashreporttype.Add("xjs", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("xjt"))
                {
                    cashreporttype.Add("xjt", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("yhks"))
                {
                    cashreporttype.Add("yhks", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("yhkt"))
                {
                    cashreporttype.Add("yhkt", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("groups"))
                {
                    cashreporttype.Add("groups", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("thirdparty"))
                {
                    cashreporttype.Add("thirdparty", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("hyczxj"))
                {
                    cashreporttype.Add("hyczxj", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("hyczyhk"))
                {
                    cashreporttype.Add("hyczyhk", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("hyczzs"))
                {
                    cashreporttype.Add("hyczzs", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("ysq"))
                {
                    cashreporttype.Add("ysq", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("alipay"))
                {
                    cashreporttype.Add("alipay", Convert.ToSingle(item.Value.ToString()));
                }
                else if (item.Key.Equals("wxinpay"))
                {
                    cashreporttype.Add("wxinpay", Convert.ToSingle(item.Value.ToString()));
                }
            }
            // The caller expects every key it reads to be present; a key absent from the first row
            // is simply not added.
            return cashreporttype;
        }

        /// <summary>
        /// 修改交班信息
        /// </summary>
        public string UpdateHShift(THShift hShift)
        {
            // No logging happens in this method; failures only surface through the rethrown
            // exception.
            try
            {
                // Unlike SaveAgainShiftReports, the logged-in user's hotel code always overwrites
                // whatever code the caller set.
                string hotelcode = Common.User.GetUser().HotelCode;
                hShift.Hotelcode = hotelcode;
                // The update result gates both the platform step and the returned status.
                bool result = BusinessFacade.HShiftBusiness.UpdateHShift(hShift);
                #region 交班平台数据传送
                if (result)
                {
                    // The hotel lookup happens only after a successful update, so a missing hotel
                    // row throws after the change is already written.
                    string qlyhotelcode = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelcode }).First().QlyHotelCode;
                    // One THXmlUpdown instance is built and reused for every call in the loop
                    // below.
                    THXmlUpdown shiftup = new THXmlUpdown();
                    shiftup.Hotelcode = hotelcode;
                    shiftup.QlyHotelcode = qlyhotelcode;
                    if (!string.IsNullOrEmpty(qlyhotelcode))
                    {
                        // The caller's record, now stamped with the hotel code, is the search
                        // filter, so every matching row is passed on.
                        List<THShift> shiftlist = BusinessFacade.HShiftBusiness.SearchHShift(hShift, null);
                        foreach (var item in shiftlist)
                        {
                            // Uses the same operation code "3" as the regeneration path, but with
                            // empty strings where that path passes hAccount.Model.
                            SaveHXmlUpdown(shiftup, Bussinesstype.BusinessType.交班管理, "3", item.Id.ToString(), string.Empty, string.Empty, string.Empty);
                        }
                    }
                    // SUCCESS does not depend on whether any platform records were created.
                    return Constants.SUCCESS;
                }
                #endregion
                // Returned only when the repository reports the update failed.
                return Constants.ERROR0;
            }
            catch (Exception ex)
            {
                // Only the message is kept, and nothing is logged here.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 删除交班信息
        /// </summary>
        public string DeleteHShift(THShift hShift)
        {
            try
            {
                // The hotel code is stamped before the search so that the lookup and the delete
                // are both limited to the user's hotel.
                string hotelcode = Common.User.GetUser().HotelCode;
                hShift.Hotelcode = hotelcode;
                // The hotel row must exist, because First() throws before anything is deleted.
                string qlyhotelcode = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelcode }).First().QlyHotelCode;
                THXmlUpdown shiftup = new THXmlUpdown();
                shiftup.Hotelcode = hotelcode;
                shiftup.QlyHotelcode = qlyhotelcode;
                if (!string.IsNullOrEmpty(qlyhotelcode))
                {
                    // Rows are looked up while they still exist, so their Ids can be recorded
                    // before the delete removes them.
                    List<THShift> shiftlist = BusinessFacade.HShiftBusiness.SearchHShift(hShift, null);
                    foreach (var item in shiftlist)
                    {
                        // Operation code "2" is used for deletions, and a record is made for each
                        // matching row even if the delete below later fails.
                        SaveHXmlUpdown(shiftup, Bussinesstype.BusinessType.交班管理, "2", item.Id.ToString(), string.Empty, string.Empty, string.Empty);
                    }
                }
                // The delete uses the same filter as the search above, so the recorded Ids match
                // the rows it targets.
                bool result = BusinessFacade.HShiftBusiness.DeleteHShift(hShift);
                // The status reflects only the delete result, not the platform records made before
                // it.
                if (result)
                {
                    return Constants.SUCCESS;
                }
                else
                    return Constants.ERROR0;
            }
            catch (Exception ex)
            {
                // Like UpdateHShift, this method keeps only the message and logs nothing.
                throw new Exception(ex.Message);
            }
        }
        #endregion
    }
}
