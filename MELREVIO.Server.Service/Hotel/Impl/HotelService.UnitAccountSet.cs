/*
 * Settles a unit's intermediary account book and records a Qunar checkout. SaveUnitAccountSet
 * takes a batch of unit account entries. It saves each ordinary entry and, depending on its
 * business and customer type, draws down a medium's or protocol unit's balance or updates a
 * member's totals. It then re-reads every entry in the book and writes the net amount to the
 * account book, closing the book when flag is 1. QunarCheckOut checks out the orders behind a room
 * relation through QunarOrderCheckOut, then writes a check-in log entry whether the checkout
 * succeeded or not.
 */
namespace MELREVIO.Server.Service.Hotel.Impl
{
    using Core.Common.Utils;
    using Impl;
    using log4net;
    using Models.Hotel;
    using Models.User;
    using Models.Utils;
    using Server.Common;
    using Server.NewCommon;
    using Service.Common;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Net.Sockets;
    using System.ServiceModel;
    using System.ServiceModel.Activation;
    using User;

    public partial class HotelService : BaseService, IBankAccountService, IDeptService, IEmplService, IUserService, IUserHotelService, IPermissionService, IRoleService, IRolePermService, IUserRoleService, IHotelService, IHLinkService, IUpdateLogService, ISysConstantService, IThStandardService, IHAccounts, IHBusinessService, IHBusinessRemarkService, IHSettlementService, IHShiftService, IHModuleConstService, IHCheckinAnalysisByGuestService, IHUnitAccountService, IHXmlUpdownService, IGetServerTime, ISysHzService, IHBillNoMaintenanceService, IHBillRelatedService, IHPrintHistoryService, IHMessageService, IHInvoiceRecordsService, IHEventMainService, IHEventPointExchRoomLogService, IHGuestcontrolService, IHCheckinAnalysisByRoomtypeService, IHCheckinAnalysisbyStandandServive, IHAccountBookService
    {
        /// <summary>
        /// Saves the batch and settles its account book. flag 0 only updates the book's check
        /// amount; flag 1 also marks every ordinary entry settled and sets the book's State to "1".
        /// When the batch holds no ordinary entries, only flag 1 does anything: it settles what is
        /// already stored. Any failure is logged and rethrown as a new Exception carrying only the
        /// original message.
        /// </summary>
        public string SaveUnitAccountSet(IList<THUnitAccount> hAccounts, int flag)
        {
            // Holds the outcome of the most recent entry save, so after the loop it reflects only
            // the last entry processed.
            string str = "";
            string result = "";
            // The first entry with business type ZJJS and CreateType 1 is the anchor. Its
            // AccountBookCode, HotelCode and CustomAcc pick the stored entries and the account
            // book that get settled later. It is chosen before the try block and is not saved in
            // the loop.
            THUnitAccount account = hAccounts.ToList<THUnitAccount>().FirstOrDefault<THUnitAccount>(item => ((item.BusinessType != null) && item.BusinessType.Equals(Constants.ZJJS)) && ((item.CreateType != null) && (item.CreateType == 1)));
            try
            {
                float? nullable;
                // One timestamp is shared by every Time, SettleTime and account book update in
                // this call, so all rows settled together carry the same time.
                DateTime now = DateTime.Now;
                string hotelCode = Service.Common.User.GetUser().HotelCode;
                List<string> list = new List<string>();
                // Ordinary entries are those with a business type other than ZJJS. Entries with a
                // null BusinessType are in neither this list nor the anchor filter, so they are
                // ignored.
                List<THUnitAccount> accounts = hAccounts.ToList<THUnitAccount>().Where<THUnitAccount>(item => (item.BusinessType != null) && !item.BusinessType.Equals(Constants.ZJJS)).ToList<THUnitAccount>();
                if (accounts.Any<THUnitAccount>())
                {
                    foreach (THUnitAccount account2 in accounts)
                    {
                        // Entries that arrive without a hotel code are stamped with the current
                        // user's hotel, and later lookups use that code too.
                        if (string.IsNullOrWhiteSpace(account2.HotelCode))
                        {
                            account2.HotelCode = hotelCode;
                        }
                        short? red = account2.Red;
                        // A red (reversal) entry has its amount negated, so 200 becomes -200. It
                        // is saved through SaveUnitRichHAccounts, and continue skips the balance
                        // updates, the settle stamps and the id list below. str takes that call's
                        // return value.
                        if (red == 1)
                        {
                            account2.Money = account2.Money.HasValue ? new float?(-account2.Money.GetValueOrDefault()) : null;
                            str = this.SaveUnitRichHAccounts(account2, "", "");
                            continue;
                        }
                        // For advance-receipt settlement entries, CustomType 1 selects a medium
                        // and CustomType 0 selects a protocol unit. Both are matched by CustomAcc
                        // within the current hotel.
                        if ("YW-DWJS-YSK".Equals(account2.BusinessType))
                        {
                            red = account2.CustomType;
                            if (red == 1)
                            {
                                TUMedi medi = BusinessDataAccessFacade.BusinessFacade.UMediBusiness.SearchUMedi(new TUMedi { MediCode = account2.CustomAcc, HotelCode = hotelCode }).FirstOrDefault<TUMedi>();
                                if (medi != null)
                                {
                                    Hashtable hashtable = BusinessDataAccessFacade.BusinessFacade.UMediBusiness.QueryUMedi(new TUMedi { MediCode = account2.CustomAcc, CustomType = 1, HotelCode = hotelCode }).FirstOrDefault<Hashtable>();
                                    // Available prepaid equals yskxj + yskyhk + yskzp - jsysk,
                                    // read from the first aggregate row QueryUMedi returns for
                                    // this medium. For example, 1000 + 500 + 0 - 300 = 1200, so an
                                    // entry of 1500 is rejected and one of 1200 passes.
                                    decimal mediPrepaid = ((Convert.ToDecimal(hashtable["yskxj"]) + Convert.ToDecimal(hashtable["yskyhk"])) + Convert.ToDecimal(hashtable["yskzp"])) - Convert.ToDecimal(hashtable["jsysk"]);
                                    // The decimal total is cast to float before it is compared
                                    // with the entry amount. Money.Value throws if the entry has
                                    // no amount.
                                    if (((float) mediPrepaid) < account2.Money.Value)
                                    {
                                        // Throwing here aborts the whole batch through the catch
                                        // below. Entries and balances already saved earlier in the
                                        // loop are not rolled back by this method.
                                        throw new Exception(medi.MediName + "预收款额度不足！");
                                    }
                                    nullable = medi.Balance;
                                    float? money = account2.Money;
                                    // The new balance is the old balance minus the entry amount.
                                    // If either is null, the balance becomes null.
                                    float? nullable2 = (nullable.HasValue && money.HasValue) ? new float?(nullable.GetValueOrDefault() - money.GetValueOrDefault()) : null;
                                    medi.Balance = nullable2;
                                    BusinessDataAccessFacade.BusinessFacade.UMediBusiness.UpdateUMedi(medi);
                                }
                            }
                            else
                            {
                                red = account2.CustomType;
                                if (red == 0)
                                {
                                    TUProtocolUnit unit = BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.SearchUProtocolUnit(new TUProtocolUnit { ArchivesNo = account2.CustomAcc, HotelCode = hotelCode }).FirstOrDefault<TUProtocolUnit>();
                                    if (unit != null)
                                    {
                                        // The protocol unit's prepaid figure comes from the same
                                        // QueryUMedi aggregate, this time with CustomType 0, keyed
                                        // by the unit's archive number.
                                        Hashtable hashtable2 = BusinessDataAccessFacade.BusinessFacade.UMediBusiness.QueryUMedi(new TUMedi { MediCode = account2.CustomAcc, CustomType = 0, HotelCode = hotelCode }).FirstOrDefault<Hashtable>();
                                        // Uses the same formula as the medium case: three receipt
                                        // totals minus the settled advance total.
                                        decimal unitPrepaid = ((Convert.ToDecimal(hashtable2["yskxj"]) + Convert.ToDecimal(hashtable2["yskyhk"])) + Convert.ToDecimal(hashtable2["yskzp"])) - Convert.ToDecimal(hashtable2["jsysk"]);
                                        if (((float) unitPrepaid) < account2.Money.Value)
                                        {
                                            throw new Exception(unit.Name + "预收款额度不足！");
                                        }
                                        nullable = unit.Balance;
                                        float? unitMoney = account2.Money;
                                        float? unitBalance = (nullable.HasValue && unitMoney.HasValue) ? new float?(nullable.GetValueOrDefault() - unitMoney.GetValueOrDefault()) : null;
                                        unit.Balance = unitBalance;
                                        BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.UpdateUProtocolUnit(unit);
                                    }
                                }
                            }
                        }
                        // For YYXM12 entries, the member with account number CustomAcc must exist,
                        // because First throws otherwise. Its TotalConsume goes up by the amount,
                        // while Overage and ConsumeMoney both go down by it. Any null operand
                        // leaves that field null.
                        if (Constants.YYXM12.Equals(account2.BusinessType))
                        {
                            TUMember member = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember { AccNo = account2.CustomAcc }).First<TUMember>();
                            member.TotalConsume = ((member.TotalConsume == null) || (account2.Money == null)) ? null : new float?(member.TotalConsume.GetValueOrDefault() + account2.Money.GetValueOrDefault());

                            nullable = member.Overage;
                            float? nullable4 = account2.Money;
                            float? overage = (nullable.HasValue && nullable4.HasValue) ? new float?(nullable.GetValueOrDefault() - nullable4.GetValueOrDefault()) : null;
                            member.Overage = overage;

                            nullable = member.ConsumeMoney;
                            nullable4 = account2.Money;
                            float? consumeMoney = (nullable.HasValue && nullable4.HasValue) ? new float?(nullable.GetValueOrDefault() - nullable4.GetValueOrDefault()) : null;
                            member.ConsumeMoney = consumeMoney;
                            BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.UpdateUMember(member);
                        }
                        // Every non-red entry is saved already settled, and its Time and
                        // SettleTime equal the shared now.
                        account2.Time = new DateTime?(now);
                        account2.IsSettle = 1;
                        account2.SettleTime = new DateTime?(now);
                        long id = BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(account2);
                        // Utils.longtobool turns the returned id into the success flag. The id is
                        // collected whether or not the save succeeded.
                        bool saved = Utils.longtobool(id);
                        list.Add(id.ToString());
                        if (saved)
                        {
                            str = Constants.SUCCESS;
                        }
                        else
                        {
                            str = "失败！";
                        }
                    }
                    // Settlement continues only if the last entry processed reported SUCCESS;
                    // otherwise str is thrown as the error message.
                    if (str == Constants.SUCCESS)
                    {
                        // Re-reads every stored entry for the anchor's book, hotel and customer,
                        // so the totals include earlier entries as well as the ones just saved.
                        IList<THUnitAccount> list2 = BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.SearchHUnitAccount(new THUnitAccount { AccountBookCode = account.AccountBookCode, HotelCode = account.HotelCode, CustomAcc = account.CustomAcc });
                        IList<THAccountBook> list3 = this.SearchHAccountBook(new THAccountBook
                        {
                            AccountBookCode = account.AccountBookCode,
                            HotelCode = account.HotelCode,
                            ArchivesNo = account.CustomAcc
                        }, null).List;

                        // sumjs totals the ordinary entries and sumtk totals the anchor-type
                        // entries. These sums use lifted float? addition, so a single entry with
                        // null Money makes that whole sum null.
                        float? sumjs = 0f;
                        float? sumtk = 0f;
                        bool flag2 = false;
                        list2.ToList<THUnitAccount>().Where<THUnitAccount>(item => (item.BusinessType != null) && !item.BusinessType.Equals(Constants.ZJJS)).ToList<THUnitAccount>().ForEach(delegate (THUnitAccount item) {
                            float? current = sumjs;
                            float? nullable1 = item.Money;
                            sumjs = ((current.HasValue && nullable1.HasValue) ? new float?(current.GetValueOrDefault() + nullable1.GetValueOrDefault()) : null);
                        });
                        // Besides adding to sumtk, this pass marks each stored anchor-type entry
                        // settled. A failed update throws and stops the settlement.
                        list2.ToList<THUnitAccount>().Where<THUnitAccount>(item => ((item.BusinessType != null) && item.BusinessType.Equals(Constants.ZJJS)) && ((item.CreateType != null) && (item.CreateType == 1))).ToList<THUnitAccount>().ForEach(delegate (THUnitAccount item) {
                            float? current = sumtk;
                            float? nullable1 = item.Money;
                            sumtk = ((current.HasValue && nullable1.HasValue) ? new float?(current.GetValueOrDefault() + nullable1.GetValueOrDefault()) : null);
                            item.IsSettle = 1;
                            item.SettleTime = new DateTime?(now);
                            if (!BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.UpdateHUnitAccount(item))
                            {
                                throw new Exception("结算失败！");
                            }
                        });
                        // Collects the ordinary stored entries; only the flag 1 branch uses them,
                        // to mark them settled.
                        List<THUnitAccount> list4 = (from item in list2.ToList<THUnitAccount>()
                            where (item.BusinessType != null) && !item.BusinessType.Equals(Constants.ZJJS)
                            select item).ToList<THUnitAccount>();
                        // The book record is built fresh with only the fields to change. Its Id
                        // comes from the first book the search returned, and FirstOrDefault on an
                        // empty result makes that access throw.
                        if (flag == 0)
                        {
                            THAccountBook entity = new THAccountBook();
                            entity.Id = list3.FirstOrDefault<THAccountBook>().Id;
                            entity.AccountBookCode = account.AccountBookCode;

                            nullable = sumjs;
                            float? nullable5 = sumtk;
                            // CheckMoney is the ordinary total minus the anchor-type total. For
                            // example, 500 - 200 = 300; a null sum gives a null CheckMoney.
                            float? nullable6 = (nullable.HasValue && nullable5.HasValue) ? new float?(nullable.GetValueOrDefault() - nullable5.GetValueOrDefault()) : null;
                            entity.CheckMoney = nullable6;
                            entity.SettleTime = new DateTime?(now);
                            // The settling user is recorded by user id.
                            entity.SettleMen = Service.Common.User.GetUser().UserId.ToString();
                            flag2 = this.UpdateHAccountBook(entity);
                        }
                        else if (flag == 1)
                        {
                            // Closing the book (flag 1) first marks every stored ordinary entry
                            // settled, then sets State "1" along with CheckMoney.
                            foreach (THUnitAccount account8 in list4)
                            {
                                account8.IsSettle = 1;
                                account8.SettleTime = new DateTime?(now);
                                if (!BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.UpdateHUnitAccount(account8))
                                {
                                    throw new Exception("结算失败！");
                                }
                            }
                            THAccountBook book2 = new THAccountBook();
                            book2.Id = list3.FirstOrDefault<THAccountBook>().Id;
                            book2.AccountBookCode = account.AccountBookCode;
                            book2.State = "1";

                            nullable = sumjs;
                            float? nullable5 = sumtk;
                            float? nullable6 = (nullable.HasValue && nullable5.HasValue) ? new float?(nullable.GetValueOrDefault() - nullable5.GetValueOrDefault()) : null;
                            book2.CheckMoney = nullable6;
                            book2.SettleTime = new DateTime?(now);
                            book2.SettleMen = Service.Common.User.GetUser().UserId.ToString();
                            flag2 = this.UpdateHAccountBook(book2);
                        }
                        // result only reports the book update; the entry saves were already
                        // checked through str.
                        if (flag2)
                        {
                            result = Constants.SUCCESS;
                        }
                        else
                        {
                            result = "失败";
                        }
                    }
                    else
                    {
                        throw new Exception(str);
                    }
                }
                else if (flag == 1)
                {
                    IList<THUnitAccount> list5 = BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.SearchHUnitAccount(new THUnitAccount { AccountBookCode = account.AccountBookCode, HotelCode = account.HotelCode, CustomAcc = account.CustomAcc });
                    IList<THAccountBook> list6 = this.SearchHAccountBook(new THAccountBook
                    {
                        AccountBookCode = account.AccountBookCode,
                        HotelCode = account.HotelCode,
                        ArchivesNo = account.CustomAcc
                    }, null).List;

                    float? sumjs = 0f;
                    float? sumtk = 0f;
                    bool flag3 = false;
                    list5.ToList<THUnitAccount>().Where<THUnitAccount>(item => (item.BusinessType != null) && !item.BusinessType.Equals(Constants.ZJJS)).ToList<THUnitAccount>().ForEach(delegate (THUnitAccount item) {
                        // Unlike the branch above, a null Money counts as 0 here. Entries of 100,
                        // null and 50 give sumjs 150 rather than null.
                        sumjs = sumjs + (item.Money ?? (float)0);
                    });
                    list5.ToList<THUnitAccount>().Where<THUnitAccount>(item => ((item.BusinessType != null) && item.BusinessType.Equals(Constants.ZJJS)) && ((item.CreateType != null) && (item.CreateType == 1))).ToList<THUnitAccount>().ForEach(delegate (THUnitAccount item) {
                        sumtk = sumtk + (item.Money ?? (float)0);
                    });
                    List<THUnitAccount> list7 = (from item in list5.ToList<THUnitAccount>()
                        where (item.BusinessType != null) && !item.BusinessType.Equals(Constants.ZJJS)
                        select item).ToList<THUnitAccount>();
                    // Only ordinary entries are marked settled in this branch; stored anchor-type
                    // entries are summed but not updated.
                    foreach (THUnitAccount account13 in list7)
                    {
                        account13.IsSettle = 1;
                        account13.SettleTime = new DateTime?(now);
                        if (!BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.UpdateHUnitAccount(account13))
                        {
                            throw new Exception("结算失败！");
                        }
                    }
                    THAccountBook book3 = new THAccountBook();
                    // As above, the book Id comes from the first search result, and an empty
                    // result throws.
                    book3.Id = list6.FirstOrDefault<THAccountBook>().Id;
                    book3.AccountBookCode = account.AccountBookCode;
                    book3.State = "1";

                    nullable = sumjs;
                    float? nullable7 = sumtk;
                    // For example, sumjs 150 and sumtk 50 give CheckMoney 100.
                    float? nullable6 = (nullable.HasValue && nullable7.HasValue) ? new float?(nullable.GetValueOrDefault() - nullable7.GetValueOrDefault()) : null;
                    book3.CheckMoney = nullable6;
                    book3.SettleTime = new DateTime?(now);
                    book3.SettleMen = Service.Common.User.GetUser().UserId.ToString();
                    flag3 = this.UpdateHAccountBook(book3);
                    if (flag3)
                    {
                        result = Constants.SUCCESS;
                    }
                    else
                    {
                        result = "失败";
                    }
                }
                else
                {
                    throw new Exception("未新增账务！");
                }
            }
            catch (Exception exception)
            {
                this.log.Error("单位中介账务失败：", exception);
                // Rethrowing a new Exception keeps only the message for the caller; the full
                // exception is in the log written just before.
                throw new Exception(exception.Message);
            }
            return result;
        }

        /// <summary>
        /// Checks out the orders linked to a relation code and logs the attempt against the given
        /// order. The checkout outcome is returned unchanged, and a log row is written in both the
        /// success and the failure case.
        /// </summary>
        public string QunarCheckOut(TUOrderRela uOrderRela, TUOrder Order)
        {
            string hotelcode = null;

            // The relation's own hotel code wins, and the current user's hotel is used only when
            // it is empty. The hotel lookup just below must find a row, because First throws
            // otherwise.
            hotelcode = uOrderRela.Hotelcode;
            if (string.IsNullOrEmpty(uOrderRela.Hotelcode))
            {
                hotelcode = Service.Common.User.GetUser().HotelCode;
            }

            string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelcode }).First<THHotel>().QlyHotelCode;
            TUOrderRela entity = new TUOrderRela();
            entity.Hotelcode = hotelcode;
            entity.RelaCode = uOrderRela.RelaCode;
            string result = Constants.ERROR0;
            // For grouped rooms (GroupMark "1"), any relation under the same code that is still in
            // InState "3" blocks the checkout. The method then returns a message without checking
            // out or writing a log.
            if (uOrderRela.GroupMark == "1")
            {
                entity.InState = "3";
                List<TUOrderRela> list = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(entity);
                if (list.Count > 0)
                {
                    return "不是联房最后一间房间退房";
                }
                // Both branches pass every history order with this relation code, plus the first
                // reservation whose OrderNo equals the relation code, to QunarOrderCheckOut. First
                // throws if there is no such reservation.
                IList<TUHistoryOrder> aList = BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.SearchUHistoryOrder(new TUHistoryOrder { RelaCode = uOrderRela.RelaCode });
                result = this.QunarOrderCheckOut(aList, BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReservePage(new TUReserve { OrderNo = uOrderRela.RelaCode }, null).First<TUReserve>());
            }
            else
            {
                IList<TUHistoryOrder> others = BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.SearchUHistoryOrder(new TUHistoryOrder { RelaCode = uOrderRela.RelaCode });
                result = this.QunarOrderCheckOut(others, BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReservePage(new TUReserve { OrderNo = uOrderRela.RelaCode }, null).First<TUReserve>());
            }
            // The log records the order's room, order number, name and price with the current
            // user's IP and name. Only the detail text differs between the success and failure
            // entries.
            if (result == Constants.SUCCESS)
            {
                TUCheckInLog checkInLog = new TUCheckInLog();

                checkInLog.HotelCode = hotelcode;

                checkInLog.Ip = Service.Common.User.GetUser().Ip;
                checkInLog.Creater = Service.Common.User.GetUser().Name;
                checkInLog.RoomNo = Order.RoomNo;
                checkInLog.OrderNo = Order.OrderNo;
                checkInLog.Name = Order.Name;
                checkInLog.Price = Order.Price;
                checkInLog.BusinessType = Logtype.GetBusinesstype("退房日志", "OTA去哪儿退房");

                // Uses the relation's InvoicTime when it is set and the current time otherwise.
                checkInLog.BusinessDetail = "退房日志(OTA去哪儿退房/结账时间：" + (uOrderRela.InvoicTime ?? (object)DateTime.Now) + "/房间号:" + Order.RoomNo + "/金额：" + checkInLog.Price + ")";

                // Bigbusinesstype is the first two characters of the business type code, so a code
                // shorter than two characters makes Substring throw.
                checkInLog.Bigbusinesstype = checkInLog.BusinessType.Substring(0, 2);
                checkInLog.CreateTime = new DateTime?(DateTime.Now);
                BusinessDataAccessFacade.BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(checkInLog);
            }
            else
            {
                TUCheckInLog log2 = new TUCheckInLog();

                log2.HotelCode = hotelcode;

                log2.Ip = Service.Common.User.GetUser().Ip;
                log2.Creater = Service.Common.User.GetUser().Name;
                log2.RoomNo = Order.RoomNo;
                log2.OrderNo = Order.OrderNo;
                log2.Name = Order.Name;
                log2.Price = Order.Price;
                log2.BusinessType = Logtype.GetBusinesstype("退房日志", "OTA去哪儿退房");
                // The failure entry embeds the returned result text as the reason.
                log2.BusinessDetail = "退房日志(OTA去哪儿退房/接口调用失败,失败原因：" + result + "/房间号:" + Order.RoomNo + "/金额：" + log2.Price + ")";
                log2.Bigbusinesstype = log2.BusinessType.Substring(0, 2);
                log2.CreateTime = new DateTime?(DateTime.Now);
                BusinessDataAccessFacade.BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(log2);
            }
            // Returns the checkout result, which the log write does not alter.
            return result;
        }
    }
}
