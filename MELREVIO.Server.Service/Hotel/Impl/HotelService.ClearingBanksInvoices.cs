/*
 * Settles unit ledgers and forwards bank-account, invoice-record and department requests to the
 * business facade. AccountsClear nets the pending lines into a new account book. Inside one
 * TransactionScope it then does three things: it checks and deducts prepayment balances, adjusts
 * member balances, and saves each settlement line against the book before marking every pending
 * line settled. AccountsClear_Third repeats that line work without a book and returns failure text
 * instead of throwing. The remaining methods stamp the current user's hotel code onto the entity
 * or query before delegating, so results and writes stay within that hotel.
 */
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Common;
using MELREVIO.Server.Service.Common;
using System.ServiceModel;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Business;
using System.Collections;
using System.Data.SqlClient;
using System;
using System.Transactions;
namespace MELREVIO.Server.Service.Hotel.Impl
{
    public partial class HotelService
    {
        #region 统一结算

        /// <summary>
        /// 统一结算
        /// </summary>
        /// <param name="pendingAccountsList">待结算列表</param>
        /// <param name="settlementAccountsList">结算列表</param>
        public string AccountsClear(List<THUnitAccount> pendingAccountsList, List<THUnitAccount> settlementAccountsList)
        {
            // Stays empty until every write below has succeeded; it is only filled just before
            // scope.Complete.
            string result = string.Empty;
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                string accountbookCode = string.Empty;
                DateTime time = DateTime.Now;
                List<string> resultList = new List<string>();
                // The accumulator is nullable because DebitPrice and CreditPrice are nullable, and
                // lifted arithmetic carries a null through the whole sum.
                float? guaMoney = 0;


                // Net pending balance: each line adds debit minus credit. For example, lines (500
                // debit, 0 credit) and (0 debit, 200 credit) give 300.
                pendingAccountsList.ForEach(ac =>
                    {
                        guaMoney += (ac.DebitPrice - ac.CreditPrice);
                    }
                    );


                THAccountBook accountBook = new THAccountBook();
                // The book code is a fresh serial number from the serial-number business for this
                // prefix. It is drawn before the transaction starts.
                string accountBookCode = BusinessFacade.SerialNoBusiness.GetSerialNo("ZT");
                accountBook.AccountBookCode = accountBookCode;

                // The first pending line supplies the archive number, hotel code and customer type
                // for the whole book. An empty pending list makes First throw before anything is
                // written.
                accountBook.ArchivesNo = pendingAccountsList.First().CustomAcc;

                // GuaMoeny and CheckMoney both take the net pending amount. Convert.ToSingle
                // receives the nullable sum as an object, so a null total becomes 0.
                accountBook.GuaMoeny = System.Convert.ToSingle(guaMoney);
                accountBook.CheckMoney = accountBook.GuaMoeny;
                accountBook.HotelCode = pendingAccountsList.First().HotelCode;
                accountBook.State = "1";
                accountBook.Creater = Common.User.GetUser().UserId.ToString();
                accountBook.SettleMen = accountBook.Creater;
                accountBook.CreateTime = DateTime.Now;
                accountBook.SettleTime = accountBook.CreateTime;
                // The book's CustomeType inverts the first pending line's CustomType: 0 becomes 1,
                // and any other value becomes 0.
                accountBook.CustomeType = pendingAccountsList.First().CustomType == (short)0 ? 1 : 0;
                // Type 1 names the book after the protocol unit found by archive number; otherwise
                // the agency record found by MediCode supplies the name. Either name is followed
                // by "_" and a yyMMddHHmmss stamp of the current time.
                if (accountBook.CustomeType == 1)
                {
                    accountBook.AccountBookName = BusinessFacade.UProtocolUnitBusiness.SearchUProtocolUnit(new TUProtocolUnit { HotelCode = accountBook.HotelCode, ArchivesNo = accountBook.ArchivesNo }).FirstOrDefault().Name + "_" + DateTime.Now.ToString("yyMMddHHmmss");
                }
                else
                {
                    accountBook.AccountBookName = BusinessFacade.UMediBusiness.SearchUMedi(new TUMedi { HotelCode = accountBook.HotelCode, MediCode = accountBook.ArchivesNo }).FirstOrDefault().MediName + "_" + DateTime.Now.ToString("yyMMddHHmmss");
                }


                // Every facade write below runs inside this ambient transaction. Any exception
                // leaves Complete uncalled, so disposing the scope rolls back everything,
                // including the book insert.
                using (TransactionScope scope = new TransactionScope())
                {
                bool resultSavaAccountBook = this.InsertHAccountBook(accountBook);
                if (!resultSavaAccountBook)
                {
                    throw new Exception("结算失败！");
                }

                // The book code written onto each line comes from this unpaged re-read by archive
                // number, taking its first row, not from accountBookCode directly.
                var page = SearchHAccountBook(new THAccountBook() { ArchivesNo = pendingAccountsList.First().CustomAcc }, null);
                var accountbook = page.List.FirstOrDefault();

                foreach (THUnitAccount unitaccount in settlementAccountsList)
                {
                    // Prepayment settlement lines. CustomType 1 checks an agency record and
                    // CustomType 0 checks a protocol unit. For any other type, or when the lookup
                    // finds nothing, the check is skipped and the line is still saved.
                    if (unitaccount.BusinessType.Equals("YW-DWJS-YSK"))
                    {
                        if (unitaccount.CustomType == 1)
                        {
                            var medi = BusinessFacade.UMediBusiness.SearchUMedi(new TUMedi { MediCode = unitaccount.CustomAcc, HotelCode = hotelCode }).FirstOrDefault();
                            if (medi != null)
                            {
                                // Available prepayment is yskxj + yskyhk + yskzp − jsysk from the
                                // first row QueryUMedi returns. For example, 1000 + 500 + 0 − 300
                                // = 1200.
                                var spaScanAmount = BusinessFacade.UMediBusiness.QueryUMedi(new TUMedi { MediCode = unitaccount.CustomAcc, CustomType = (short)1, HotelCode = hotelCode }).FirstOrDefault();
                                decimal mediAmount = Convert.ToDecimal(spaScanAmount["yskxj"]) + Convert.ToDecimal(spaScanAmount["yskyhk"]) + Convert.ToDecimal(spaScanAmount["yskzp"]) - Convert.ToDecimal(spaScanAmount["jsysk"]);
                                // The comparison is done in float. With 1200 available, a 1500
                                // line throws and rolls back the whole settlement, while a 1000
                                // line passes. Money.Value throws if Money is null.
                                if ((float)mediAmount < unitaccount.Money.Value)
                                {
                                    throw new Exception(medi.MediName + "预收款额度不足！");
                                }
                                else
                                {
                                    // Nullable subtraction: a 1000 line lowers a 1200 balance to
                                    // 200. A null on either side leaves Balance null.
                                    medi.Balance = medi.Balance - unitaccount.Money;
                                    BusinessFacade.UMediBusiness.UpdateUMedi(medi);
                                }

                            }
                        }
                        else if (unitaccount.CustomType == 0)
                        {
                            var mediProtocol = BusinessFacade.UProtocolUnitBusiness.SearchUProtocolUnit(new TUProtocolUnit { ArchivesNo = unitaccount.CustomAcc, HotelCode = hotelCode }).FirstOrDefault();
                            if (mediProtocol != null)
                            {
                                // The protocol-unit branch reads the same four QueryUMedi fields
                                // with CustomType 0 and applies the same shortfall rule.
                                var spaScanAmount = BusinessFacade.UMediBusiness.QueryUMedi(new TUMedi { MediCode = unitaccount.CustomAcc, CustomType = (short)0, HotelCode = hotelCode }).FirstOrDefault();
                                System.Decimal mediAmount = Convert.ToDecimal(spaScanAmount["yskxj"]) + Convert.ToDecimal(spaScanAmount["yskyhk"]) + Convert.ToDecimal(spaScanAmount["yskzp"]) - Convert.ToDecimal(spaScanAmount["jsysk"]);
                                if ((float)mediAmount < unitaccount.Money.Value)
                                {
                                    throw new Exception(mediProtocol.Name + "预收款额度不足！");
                                }
                                // Reached only when the check passed, because the throw above
                                // leaves the loop.
                                mediProtocol.Balance = mediProtocol.Balance - unitaccount.Money;

                                BusinessFacade.UProtocolUnitBusiness.UpdateUProtocolUnit(mediProtocol);
                            }
                        }

                    }
                    // Member stored-value lines. The member is found by account number alone, and
                    // First throws if there is none. Money is added to TotalConsume and taken from
                    // Overage and ConsumeMoney.
                    if (unitaccount.BusinessType.Equals(Constants.YYXM12))
                    {
                        TUMember umember = BusinessFacade.UMemberBusiness.SearchUMember(new TUMember { AccNo = unitaccount.CustomAcc }).First();
                        umember.TotalConsume = umember.TotalConsume + unitaccount.Money;
                        umember.Overage = umember.Overage - unitaccount.Money;
                        umember.ConsumeMoney = umember.ConsumeMoney - unitaccount.Money;
                        BusinessFacade.UMemberBusiness.UpdateUMember(umember);
                    }
                    // Every settlement line shares one timestamp and is stamped as settled, with
                    // the current hotel and the book's code, before it is saved.
                    unitaccount.Time = time;
                    unitaccount.IsSettle = 1;
                    unitaccount.SettleTime = time;
                    unitaccount.HotelCode = hotelCode;
                    unitaccount.AccountBookCode = accountbook.AccountBookCode;

                    // The facade returns a number that is both recorded for the result text and
                    // tested. A value of -1 or below aborts and rolls back the whole settlement.
                    var res = BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(unitaccount);
                    resultList.Add(res.ToString());

                    if (res <= -1)
                    {
                        throw new Exception("结算失败！");
                    }
                }


                // Pending lines are closed with the same settle time and book code as the
                // settlement lines. A false update aborts and rolls back.
                foreach (THUnitAccount pendingAccount in pendingAccountsList)
                {
                    pendingAccount.IsSettle = 1;
                    pendingAccount.SettleTime = time;
                    pendingAccount.AccountBookCode = accountbook.AccountBookCode;
                    bool resultUpdateHUnitAccount = BusinessFacade.HUnitAccountBusiness.UpdateHUnitAccount(pendingAccount);
                    if (!resultUpdateHUnitAccount)
                    {
                        throw new Exception("结算失败！");
                    }
                }


                // Result text is Constants.SUCCESS followed by the saved values, comma-joined. For
                // example, saves returning 41 and 42 end the text with "41,42".
                result = Constants.SUCCESS + "！结算方式Id," + string.Join(",", resultList.ToArray());
                scope.Complete();
                }
            }
            catch (Exception ex)
            {
                // The scope has already been disposed by this point, so the caller receives the
                // failure with none of this call's writes kept.
                throw ex;
            }
            return result;
        }
        /// <summary>
        /// Same settlement pass as AccountsClear, with four differences: no account book is
        /// created, member lines get no balance change, the hotel code comes from the first pending
        /// line, and lines keep their own HotelCode and AccountBookCode. A shortfall or failed
        /// write returns its message. Leaving the using block by return disposes the scope without
        /// Complete, so the writes already made roll back.
        /// </summary>
        public string AccountsClear_Third(List<THUnitAccount> pendingAccountsList, List<THUnitAccount> settlementAccountsList)
        {
            string result = string.Empty;
            try
            {
                // An empty pending list makes First throw before the transaction starts.
                string hotelCode = pendingAccountsList.First().HotelCode;
                string accountbookCode = string.Empty;
                DateTime time = DateTime.Now;

                using (TransactionScope scope = new TransactionScope())
                {
                foreach (THUnitAccount unitaccount in settlementAccountsList)
                {
                    if (unitaccount.BusinessType.Equals("YW-DWJS-YSK"))
                    {
                        if (unitaccount.CustomType == 1)
                        {
                            var medi = BusinessFacade.UMediBusiness.SearchUMedi(new TUMedi { MediCode = unitaccount.CustomAcc, HotelCode = hotelCode }).FirstOrDefault();
                            if (medi != null)
                            {
                                var spaScanAmount = BusinessFacade.UMediBusiness.QueryUMedi(new TUMedi { MediCode = unitaccount.CustomAcc, CustomType = (short)1, HotelCode = hotelCode }).FirstOrDefault();
                                decimal mediAmount = Convert.ToDecimal(spaScanAmount["yskxj"]) + Convert.ToDecimal(spaScanAmount["yskyhk"]) + Convert.ToDecimal(spaScanAmount["yskzp"]) - Convert.ToDecimal(spaScanAmount["jsysk"]);
                                // With 800 available and a 900 line, this returns the shortfall
                                // text, and any earlier balance updates in this call roll back.
                                if ((float)mediAmount < unitaccount.Money.Value)
                                {
                                    result = medi.MediName + "预收款额度不足！";
                                    return result;
                                }
                                else
                                {
                                    medi.Balance = medi.Balance - unitaccount.Money;
                                    BusinessFacade.UMediBusiness.UpdateUMedi(medi);
                                }

                            }
                        }
                        else if (unitaccount.CustomType == 0)
                        {
                            var mediProtocol = BusinessFacade.UProtocolUnitBusiness.SearchUProtocolUnit(new TUProtocolUnit { ArchivesNo = unitaccount.CustomAcc, HotelCode = hotelCode }).FirstOrDefault();
                            if (mediProtocol != null)
                            {
                                var spaScanAmount = BusinessFacade.UMediBusiness.QueryUMedi(new TUMedi { MediCode = unitaccount.CustomAcc, CustomType = (short)0, HotelCode = hotelCode }).FirstOrDefault();
                                System.Decimal mediAmount = Convert.ToDecimal(spaScanAmount["yskxj"]) + Convert.ToDecimal(spaScanAmount["yskyhk"]) + Convert.ToDecimal(spaScanAmount["yskzp"]) - Convert.ToDecimal(spaScanAmount["jsysk"]);
                                if ((float)mediAmount < unitaccount.Money.Value)
                                {
                                    result = mediProtocol.Name + "预收款额度不足！";
                                    return result;
                                }
                                mediProtocol.Balance = mediProtocol.Balance - unitaccount.Money;

                                BusinessFacade.UProtocolUnitBusiness.UpdateUProtocolUnit(mediProtocol);
                            }
                        }

                    }

                    unitaccount.Time = time;
                    unitaccount.IsSettle = 1;
                    unitaccount.SettleTime = time;


                    // A save result of -1 or below returns the failure text instead of throwing.
                    var res = BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(unitaccount);

                    if (res <= -1)
                    {
                        result = "结算失败！";
                        return result;
                    }
                }


                foreach (THUnitAccount pendingAccount in pendingAccountsList)
                {
                    pendingAccount.IsSettle = 1;
                    pendingAccount.SettleTime = time;

                    bool resultUpdateHUnitAccount = BusinessFacade.HUnitAccountBusiness.UpdateHUnitAccount(pendingAccount);
                    if (!resultUpdateHUnitAccount)
                    {
                        result = "结算失败！";
                        return result;
                    }
                }


                // Constants.SUCCESS is set only after all lines are saved and updated, immediately
                // before Complete.
                result = Constants.SUCCESS;
                scope.Complete();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        #endregion





        #region  银行账户/发票种类
        /// <summary>
        /// 根据条件查询银行账户
        /// </summary>
        /// <param name="hBankAccount">THBankAccount实体</param>
        /// <returns>银行账户列表</returns>
        public List<THBankAccount> SearchHBankAccount(THBankAccount hBankAccount)
        {
            try
            {
                // The caller's HotelCode is overwritten, so searches never cross into another
                // hotel.
                string hotelCode = Common.User.GetUser().HotelCode;
                hBankAccount.HotelCode = hotelCode;
                return BusinessFacade.BankAccountBusiness.SearchHBankAccount(hBankAccount);
            }
            catch (Exception ex)
            {
                // Only the message survives; the original exception type and inner exception are
                // not passed on.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 增加银行账户
        /// </summary>
        /// <param name="hBankAccount">THBankAccount实体</param>
        /// <returns>增加银行账户是否成功</returns>
        public bool SaveHBankAccount(THBankAccount hBankAccount, TWUnitAccount wUnitAccount)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                hBankAccount.HotelCode = hotelCode;
                // The unit-account row is saved first, outside any transaction. Only the
                // bank-account save decides the returned flag.
                var returnValue = BusinessDataAccessFacade.BusinessFacade.WUnitAccountBusiness.SaveWUnitAccount(wUnitAccount);
                return BusinessFacade.BankAccountBusiness.SaveHBankAccount(hBankAccount);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// 修改银行账户
        /// </summary>
        /// <param name="hBankAccount">THBankAccount实体</param>
        /// <returns>修改银行账户是否成功</returns>
        public bool UpdateHBankAccount(THBankAccount hBankAccount, TWUnitAccount wUnitAccount)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                // The bank account is updated under the current hotel's code.
                hBankAccount.HotelCode = hotelCode;
                return BusinessFacade.BankAccountBusiness.UpdateHBankAccount(hBankAccount);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 删除银行账户
        /// </summary>
        /// <param name="hBankAccount">THBankAccount实体</param>
        /// <returns>删除银行账户是否成功</returns>
        public bool DeleteHBankAccount(THBankAccount hBankAccount)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                hBankAccount.HotelCode = hotelCode;
                // The matching unit-account row is keyed by the bank account's Bankcode and
                // deleted before the bank account itself.
                TWUnitAccount wUnitAccount = new TWUnitAccount();
                wUnitAccount.Code = hBankAccount.Bankcode;
                BusinessDataAccessFacade.BusinessFacade.WUnitAccountBusiness.DeleteWUnitAccount(wUnitAccount);
                return BusinessFacade.BankAccountBusiness.DeleteHBankAccount(hBankAccount);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }


        /// <summary>
        /// 根据Id修改或者添加银行账户
        /// </summary>
        /// <param name="hBankAccount">THBankAccount实体</param>
        /// <returns>修改或者添加银行账户是否成功</returns>
        public string UpdateorAddHBankAccount(THBankAccount hBankAccount, TWUnitAccount wUnitAccount)
        {
            try
            {
                string hotelcode = Common.User.GetUser().HotelCode;
                hBankAccount.HotelCode = hotelcode;
                hBankAccount.Creater = Common.User.GetUser().UserId;

                wUnitAccount.Creater = Common.User.GetUser().UserId;
                wUnitAccount.HotelCode = hotelcode;

                bool flag = false;

                // A non-null Id that finds a row by Id alone is updated. A non-null Id with no
                // match, or a null Id, is inserted instead.
                if (hBankAccount.Id != null)
                {
                    THBankAccount tHBankAccount = new THBankAccount();
                    tHBankAccount.Id = hBankAccount.Id;

                    List<THBankAccount> tHBankAccountList = BusinessFacade.BankAccountBusiness.SearchHBankAccount(tHBankAccount);

                    if (tHBankAccountList != null && tHBankAccountList.Count > 0)
                    {
                        flag = BusinessFacade.BankAccountBusiness.UpdateHBankAccount(hBankAccount);
                    }
                    else
                    {
                        flag = BusinessFacade.BankAccountBusiness.SaveHBankAccount(hBankAccount);
                    }

                }
                else
                {
                    flag = BusinessFacade.BankAccountBusiness.SaveHBankAccount(hBankAccount);
                }

                // The flag is reported as the strings "1" for success and "0" for failure, not as
                // a bool.
                if (flag)
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// 添加发票记录
        /// </summary>
        /// <param name="hInvoiceRecords">THInvoiceRecords实体</param>
        /// <returns>添加发票记录成功</returns>
        public bool SaveHInvoiceRecords(THInvoiceRecords hInvoiceRecords)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                hInvoiceRecords.HotelCode = hotelCode;
                // Saves the invoice record under the current hotel's code.
                return BusinessFacade.HInvoiceRecordsBusiness.SaveHInvoiceRecords(hInvoiceRecords);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 查询发票记录
        /// </summary>
        /// <param name="thInvoiceRecords">THInvoiceRecords实体</param>
        /// <param name="pageUtil">PageUtil实体</param>
        /// <returns>发票记录集合</returns>
        public Page<THInvoiceRecords> SearchHInvoiceRecords(THInvoiceRecords thInvoiceRecords, PageUtil pageUtil)
        {
            try
            {
                Page<THInvoiceRecords> page = new Page<THInvoiceRecords>();
                string hotelCode = Common.User.GetUser().HotelCode;

                thInvoiceRecords.HotelCode = hotelCode;

                // With a PageUtil, this query returns one page, and the total count comes from a
                // second, unpaged run of the same filter. With null, every match is returned and
                // page.pageUtil stays null.
                page.List = BusinessFacade.HInvoiceRecordsBusiness.SearchHInvoiceRecords(thInvoiceRecords, pageUtil);
                if (pageUtil != null)
                {
                    pageUtil.setTotalCount(BusinessFacade.HInvoiceRecordsBusiness.SearchHInvoiceRecords(thInvoiceRecords, null).Count);
                }
                page.pageUtil = pageUtil;
                return page;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// 删除发票记录
        /// </summary>
        /// <param name="hInvoiceRecords">THInvoiceRecords实体</param>
        /// <returns>删除发票记录是否成功</returns>
        public bool DeleteHInvoiceRecords(THInvoiceRecords hInvoiceRecords)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                hInvoiceRecords.HotelCode = hotelCode;
                return BusinessFacade.HInvoiceRecordsBusiness.DeleteHInvoiceRecords(hInvoiceRecords); ;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }


        }

        /// <summary>
        /// Totals invoice amount and tax over every matching record in the current hotel, counting
        /// a null value as 0. An empty result gives 0 for both keys. For example, amounts 100 and
        /// 250 with taxes 6 and null give 350 and 6.
        /// </summary>
        public Hashtable GetHInvoiecAggregated(THInvoiceRecords thInvoiceRecords)
        {
            Hashtable ht = new Hashtable();
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                thInvoiceRecords.HotelCode = hotelCode;
                var rsult = BusinessFacade.HInvoiceRecordsBusiness.SearchHInvoiceRecords(thInvoiceRecords, null);
                decimal sumAmount = rsult.Sum(cc => Convert.ToDecimal(cc.InvoiceAmount ?? 0));
                decimal sumUserBalance = rsult.Sum(cc => Convert.ToDecimal(cc.InvoiceTax ?? 0));
                ht.Add("SumInvoiceAmount", sumAmount);
                ht.Add("SumInvoiceTax", sumUserBalance);
                return ht;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// 查询银行账户明细
        /// </summary>
        /// <param name="hBankAccount">THBankAccount实体</param>
        /// <returns>Hashtable集合</returns>
        public IList<Hashtable> QueryHBankAccount(THBankAccount hBankAccount)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;

                hBankAccount.HotelCode = hotelCode;

                // Returns the facade's Hashtable rows unchanged after scoping the filter to the
                // current hotel.
                IList<Hashtable> resultList = BusinessFacade.BankAccountBusiness.QueryHBankAccount(hBankAccount);

                return resultList;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        #endregion


        #region 公共方法

        public List<THDept> SearchHDept(THDept hDept)
        {
            try
            {
                // Only non-group departments (IsGroupDept null or 0) are limited to the current
                // hotel; group departments are searched across hotels.
                if ((hDept.IsGroupDept == null || hDept.IsGroupDept == 0))
                {
                    string hotelCode = Common.User.GetUser().HotelCode;
                    hDept.HotelCode = hotelCode;
                }
                return BusinessFacade.HDeptBusiness.SearchHDept(hDept);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }


        }
        #endregion



    }
}
