/*
 * Builds a shift report for one hotel and shift number by combining any stored shift record with
 * two aggregate queries over the accounts. SearchHShiftReport fills in the hotel code and writes
 * it back into the query object so both report queries use it. It copies the stored on-shift
 * balances, then maps the first row of each report into a THShift, one row into Acc* fields and
 * the other into Cash* fields. It derives subtotals from those fields and then splits the money
 * between what is handed in this shift and what is carried to the next shift. That split is done
 * twice, once into the Y-prefixed fields and once into the S-prefixed fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Service.Hotel;

namespace MELREVIO.Server.Service.Hotel.Impl
{
    public partial class HotelService : BaseService, IBankAccountService, IDeptService, IEmplService, IUserService, IUserHotelService,
        IPermissionService, IRoleService, IRolePermService, IUserRoleService, IHotelService, IHLinkService,
        IUpdateLogService, ISysConstantService, IThStandardService, IHAccounts, IHBusinessService, IHBusinessRemarkService,
        IHSettlementService, IHShiftService, IHModuleConstService, IHCheckinAnalysisByGuestService, IHUnitAccountService,
        IHXmlUpdownService, IGetServerTime, ISysHzService, IHBillNoMaintenanceService, IHBillRelatedService, IHPrintHistoryService, IHMessageService,
        IHInvoiceRecordsService, IHEventMainService, IHEventPointExchRoomLogService,IHGuestcontrolService, IHCheckinAnalysisByRoomtypeService
        ,IHCheckinAnalysisbyStandandServive,IHAccountBookService
    {
        #region 值班报告单 —— 查询

        /// <summary>
        /// 根据任意条件查询值班报告单
        /// </summary>
        /// <param name="hAccount">值班报告单实体类，承载查询参数</param>
        /// <returns>值班报告单实体类</returns>
        public THShift SearchHShiftReport(THAccounts hAccount)
        {
            // Every figure is written onto this single THShift; the later arithmetic reads fields
            // set by the earlier loops, so the order of the steps below matters.
            THShift result;
            try
            {
                result = new THShift();
                string hotelCode = hAccount.HotelCode;
                // A caller that sends no hotel code gets the current user's hotel. An empty string
                // is treated the same as null.
                if (string.IsNullOrEmpty(hAccount.HotelCode))
                {
                    hotelCode = Common.User.GetUser().HotelCode;
                }
                // The resolved code is written back into hAccount on purpose, because
                // Select_Acc_Report and Select_Cash_Report receive hAccount itself and need the
                // filled-in hotel code.
                hAccount.HotelCode = hotelCode;
                result.Hotelcode = hotelCode;
                result.No = hAccount.ClassNo;

                result.Creator = Common.User.GetUser().Name;

                //本账结余
                List<THShift> datas = BusinessDataAccessFacade.BusinessFacade.HShiftBusiness.SearchHShift(new THShift() { Hotelcode = hotelCode, No = hAccount.ClassNo }, null);
                // Only the first matching stored shift is used. If none exists, the on-shift
                // balances stay unset and the `?? 0` guards further down treat them as zero.
                THShift shift = datas.FirstOrDefault();
                if (shift != null)
                {
                    // These opening balances feed the carry-over calculations for both the Y and
                    // the S branches.
                    result.YOnshiftBank = shift.YOnshiftBank;
                    result.YOnshiftCash = shift.YOnshiftCash;
                    result.SOnshiftBank = shift.SOnshiftBank;
                    result.SOnshiftCash = shift.SOnshiftCash;
                }

                //增加报表-值班报告单 支付方式的分类
                IList<Hashtable> datasList = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.Select_Acc_Report(hAccount);
                // Both queries must return at least one row. Indexing [0] on an empty list throws,
                // and the catch block below turns that into a plain Exception.
                IList<Hashtable> datasList2 = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.Select_Cash_Report(hAccount);
                // Only the first row of the account report is read. Each key that matches a known
                // code sets one field, and unknown keys are skipped. Every value goes through
                // ToString and Convert.ToSingle, so it must be non-null and parse as a number in
                // the current culture, or the whole call fails.
                foreach (DictionaryEntry item in datasList[0])
                {
                    if (item.Key.Equals("qrz"))
                    {
                        result.AccFull = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("brz"))
                    {
                        result.AccHalf = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("zd"))
                    {
                        result.AccHour = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("ffzk"))
                    {
                        result.AccDiscount = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("jcf"))
                    {
                        result.AccBed = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("kfb"))
                    {
                        result.AccShop = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("pc"))
                    {
                        result.AccCompensation = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("hy"))
                    {
                        result.AccMeet = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("dh"))
                    {
                        result.AccPhone = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("cy"))
                    {
                        result.AccCy = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("kl"))
                    {
                        result.AccKl = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("qt"))
                    {
                        result.AccConsumpOther = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("zdy"))
                    {
                        result.AccOther = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("zp"))
                    {
                        result.AccCheck = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("djj"))
                    {
                        result.AccSecurities = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("hyk"))
                    {
                        result.AccMember = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("md"))
                    {
                        result.AccFree = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("zj"))
                    {
                        result.AccMedi = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("dw"))
                    {
                        result.AccUnit = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("grr"))
                    {
                        result.AccPaid = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("groups"))
                    {
                        result.AccGroup = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("thirdparty"))
                    {
                        result.AccThirdParty = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("hycz"))
                    {
                        result.AccMemberPay = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("hyczxj"))
                    {
                        // These three keys split the member recharge by how it was paid.
                        // MemberpayCash and MemberpayBank are read only from this first report,
                        // and the hand-in figures depend on them.
                        result.MemberpayCash = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("hyczyhk"))
                    {
                        result.MemberpayBank = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("hyczzs"))
                    {
                        result.MemberpayPresent = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("ysq"))
                    {
                        // The pre-authorization amount is stored for display only; none of the
                        // sums or the hand-in arithmetic below uses it.
                        result.PreAuthorization = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    //现金收和现金退和银行卡收和银行卡退  
                    if (item.Key.Equals("xjs"))
                    {
                        result.AccCashColl = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("xjt"))
                    {
                        result.AccCashOut = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("yhks"))
                    {
                        result.AccBankColl = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("yhkt"))
                    {
                        result.AccBankOut = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("alipay"))
                    {
                        result.AccAliPay = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("wxinpay"))
                    {
                        result.AccWxinPay = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                }
                // The net is collections minus refunds. For example, 1000 collected in cash and
                // 200 refunded gives AccCashSum = 800.
                result.AccCashSum = result.AccCashColl - result.AccCashOut;//现金收和现金退
                result.AccBankSum = result.AccBankColl - result.AccBankOut;//银行卡收和银行卡退
                // This sum adds four of the parsed amounts (AccUnit, AccMedi, AccPaid and
                // AccGroup) into one subtotal. The allocation below counts that subtotal as part
                // of unreckonSum.
                result.AccGuaSum = result.AccUnit + result.AccMedi + result.AccPaid + result.AccGroup;//挂账
                // These five parsed amounts form the room subtotal. Together with the consumption
                // subtotal on the next line, it makes up reckonCashSum.
                result.AccRoomSum = result.AccFull + result.AccHalf + result.AccHour + result.AccBed + result.AccDiscount;//房费
                result.AccShopSum = result.AccShop + result.AccCompensation + result.AccMeet + result.AccPhone + result.AccKl + result.AccConsumpOther + result.AccCy;//消费
                #region
                // The second report is parsed with the same key codes into Cash* fields. Unlike
                // the first loop, it does not read hyczxj, hyczyhk, hyczzs or ysq, so the
                // member-recharge split always comes from the account report.
                foreach (DictionaryEntry item in datasList2[0])
                {
                    if (item.Key.Equals("qrz"))
                    {
                        result.CashFull = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("brz"))
                    {
                        result.CashHalf = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("zd"))
                    {
                        result.CashHour = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("ffzk"))
                    {
                        result.CashDiscount = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("jcf"))
                    {
                        result.CashBed = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("kfb"))
                    {
                        result.CashShop = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("pc"))
                    {
                        result.CashCompensation = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("hy"))
                    {
                        result.CashMeet = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("dh"))
                    {
                        result.CashPhone = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("cy"))
                    {
                        result.CashCy = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("kl"))
                    {
                        result.CashKl = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("qt"))
                    {
                        result.CashConsumpOther = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("zdy"))
                    {
                        result.CashOther = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("zp"))
                    {
                        result.CashCheck = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("djj"))
                    {
                        result.CashSecurities = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("hyk"))
                    {
                        result.CashMember = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("md"))
                    {
                        result.CashFree = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("zj"))
                    {
                        result.CashMedi = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("dw"))
                    {
                        result.CashUnit = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("grr"))
                    {
                        result.CashPaid = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("groups"))
                    {
                        result.CashGroup = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("thirdparty"))
                    {
                        result.CashThirdParty = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("hycz"))
                    {
                        result.CashMemberPay = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("xjs"))
                    {
                        result.CashCashColl = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("xjt"))
                    {
                        result.CashCashOut = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("yhks"))
                    {
                        result.CashBankColl = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("yhkt"))
                    {
                        result.CashBankOut = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("alipay"))
                    {
                        result.CashAliPay = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                    if (item.Key.Equals("wxinpay"))
                    {
                        result.CashWxinPay = Convert.ToSingle(item.Value.ToString());
                        continue;
                    }
                }
                // These subtotals mirror the Acc* ones but are built from the second report's
                // fields. Only CashCashSum and CashBankSum are used afterwards, in the S-prefixed
                // hand-in figures.
                result.CashCashSum = result.CashCashColl - result.CashCashOut;//现金收和现金退
                result.CashBankSum = result.CashBankColl - result.CashBankOut;//银行卡收和银行卡退
                result.CashGuaSum = result.CashUnit + result.CashMedi + result.CashPaid + result.CashGroup;//挂账
                result.CashRoomSum = result.CashFull + result.CashHalf + result.CashHour + result.CashBed + result.CashDiscount;//房费
                result.CashShopSum = result.CashShop + result.CashCompensation + result.CashMeet + result.CashPhone + result.CashKl + result.CashConsumpOther + result.CashCy;//消费

                //缴款额=现金标准中的相关值+会员卡缴款
                result.HandinCash = result.AccCashSum + result.MemberpayCash;//现金缴款额
                // Hand-in adds the member recharge to the net. For example, AccCashSum 800 plus
                // MemberpayCash 50 gives HandinCash 850.
                result.HandinBank = result.AccBankSum + result.MemberpayBank;//银行缴款额
                #endregion
                // These locals are nullable, so any null operand makes a sum null. Any comparison
                // against a null then evaluates to false.
                float? reckonCashSum, unreckonSum, actualCashReckon;
                // The total to be reckoned is room plus consumption plus third-party, all taken
                // from the account report.
                reckonCashSum = result.AccRoomSum + result.AccShopSum + result.AccThirdParty;//房费 + 消费 + 第三方支付
                // unreckonSum adds eight parsed amounts, including the four-amount subtotal from
                // above. The allocation treats this total as not to be handed in, and subtracts it
                // from reckonCashSum on the next line.
                unreckonSum = result.AccMember + result.AccGuaSum + result.AccFree + result.AccSecurities + result.AccCheck + result.AccOther + result.AccAliPay + result.AccWxinPay;//会员 + 挂账 + 免单 + 押金转消费 + 支票 + 赠品 + 支付宝 + 微信
                // For example, reckonCashSum 1200 and unreckonSum 200 give actualCashReckon 1000.
                // This value is the amount left to distribute between hand-in and carry-over.
                actualCashReckon = reckonCashSum - unreckonSum;//实际有效额=合计 - 虚拟额
                // This branch runs when the reckonable total is at least the non-reckoned one, so
                // actualCashReckon is not negative. If either side is null, the comparison is
                // false and control falls to the else branch.
                if (reckonCashSum >= unreckonSum)
                {
                    // differenceSum is this shift's net bank plus the opening bank balance.
                    // differenceAccSum is the same for cash, and the comparison below tests
                    // whether the effective amount covers all of the bank money.
                    float? differenceSum = result.AccBankSum + (result.YOnshiftBank ?? 0);
                    float? differenceAccSum = result.AccCashSum + (result.YOnshiftCash ?? 0);
                    if (actualCashReckon >= differenceSum)
                    {
                        // When the effective amount covers the bank money, all bank money is
                        // handed in and the rest is handed in as cash. For example: actual 1000,
                        // differenceSum 400, differenceAccSum 750, member payments 0. Then
                        // YShiftBank = 400, YShiftCash = 600, YNextshiftCash = 750 − 600 = 150 and
                        // YNextshiftBank = 0.
                        result.YShiftBank = differenceSum + result.MemberpayBank;
                        result.YShiftCash = actualCashReckon - differenceSum + result.MemberpayCash;
                        result.YNextshiftCash = differenceAccSum + result.MemberpayCash - result.YShiftCash;
                        result.YNextshiftBank = 0;
                    }
                    else//如果小于本帐结余加上今日缴款，则将银行卡大于等于缴款值先做缴款
                    {
                        // When the effective amount is below the bank money, it is taken from bank
                        // only. Cash hand-in is just the member cash recharge, and all cash
                        // carries over. For example: actual 300, differenceSum 400, member
                        // payments 0. Then YShiftBank = 300, YNextshiftBank = 400 − 300 = 100,
                        // YShiftCash = 0 and YNextshiftCash = differenceAccSum.
                        result.YShiftCash = result.MemberpayCash;
                        result.YShiftBank = actualCashReckon + result.MemberpayBank;
                        result.YNextshiftCash = differenceAccSum;
                        result.YNextshiftBank = differenceSum + result.MemberpayBank - result.YShiftBank;
                    }
                }
                else
                {
                    // Here actualCashReckon is negative or null. A shortfall larger than the
                    // member bank recharge is taken out of the member cash recharge. For example:
                    // actual −100, MemberpayBank 30, MemberpayCash 50. The sum actual + bank is
                    // −70, so YShiftCash = 50 − 70 = −20.
                    result.YShiftCash = result.MemberpayCash + (actualCashReckon + result.MemberpayBank > 0 ? 0 : actualCashReckon + result.MemberpayBank);
                    // By precedence, `+` binds before `<=`, which binds before `?:`. So this reads
                    // as: if MemberpayBank + actual is at most zero, use 0, otherwise use that
                    // sum. In the example above, −70 gives YShiftBank = 0.
                    result.YShiftBank = result.MemberpayBank + actualCashReckon <= 0 ? 0 : result.MemberpayBank + actualCashReckon;
                    // Subtracting the negative actualCashReckon raises the cash carried forward.
                    // With opening cash 0, AccCashSum 800 and actual −100, YNextshiftCash is 900.
                    // Bank carry-over is simply opening bank plus net bank.
                    result.YNextshiftCash = (result.YOnshiftCash ?? 0) + result.AccCashSum - actualCashReckon;
                    result.YNextshiftBank = (result.YOnshiftBank ?? 0) + result.AccBankSum;
                }
                // The S-prefixed hand-in uses the second report's net cash and bank plus the
                // member recharge from the first report. It does not use the allocation above.
                result.SShiftCash = result.CashCashSum + result.MemberpayCash;
                result.SShiftBank = result.CashBankSum + result.MemberpayBank;
                // Carry-over here starts from the account report's net (AccCashSum and
                // AccBankSum), while the hand-in comes from the cash report. For example: opening
                // 100, AccCashSum 800, CashCashSum 600. The member recharge cancels out, so
                // SNextshiftCash = 100 + 800 − 600 = 300.
                result.SNextshiftCash = (result.SOnshiftCash ?? 0) + result.AccCashSum + result.MemberpayCash - result.SShiftCash;
                result.SNextshiftBank = (result.SOnshiftBank ?? 0) + result.AccBankSum + result.MemberpayBank - result.SShiftBank;
            }
            catch (Exception ex)
            {
                // Any failure in the steps above reaches the caller as a new plain Exception
                // carrying only the original message. That includes an empty report list, an
                // unparseable value and a failing lookup.
                throw new Exception(ex.Message);
            }

            // On success, the returned report holds the parsed amounts, all subtotals and both
            // sets of hand-in and carry-over figures.
            return result;
        }

        #endregion

    }
}
