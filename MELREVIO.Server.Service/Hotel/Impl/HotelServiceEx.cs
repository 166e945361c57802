/*
 * Runs database backups into a local folder that keeps only a few recent files, writes the
 * checkout log entry, and reverses a completed checkout for the current user's hotel. OutBackUps
 * decides whether the database is on this machine by comparing DB.config with the first IPv4
 * address in ipadrlist and with hostname. If so, DeleteFile prunes D:\backup before the backup
 * runs. RoolBackCheckOut restores the order from its history record, resets the room relations,
 * room state and ledger flags, and then calls ModifyMemberMoneyAfterRollBack, which in turn calls
 * ModifyMemberPointAfterRollBack for each account in the relation. The hotel code and operator
 * come from User.GetUser(), so the rollback methods need a logged-in user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Net;
using System.ServiceModel;
using System.Xml;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Common;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Models.User;
using log4net;
using MELREVIO.Server.Models.Member;


using MELREVIO.Server.NewModel.ThirdMember;
namespace MELREVIO.Server.Service.Hotel.Impl
{
    /// <summary>
    /// Service Central Axis for Service, Include Interface and it's implments.
    /// </summary>
    public partial class HotelService : BaseService
                                      , IBankAccountService
                                      , IDeptService
                                      , IEmplService
                                      , IUserService
                                      , IUserHotelService
                                      , IPermissionService
                                      , IRoleService
                                      , IRolePermService
                                      , IUserRoleService
                                      , IHotelService
                                      , IHLinkService
                                      , IUpdateLogService
                                      , ISysConstantService
                                      , IThStandardService
                                      , IHAccounts
                                      , IHBusinessService
                                      , IHBusinessRemarkService
                                      ,IHSettlementService
                                      ,IHShiftService
                                      ,IHModuleConstService
                                      ,IHCheckinAnalysisByGuestService
                                      ,IHUnitAccountService
                                      ,IHXmlUpdownService
                                      ,IGetServerTime
                                      ,ISysHzService
                                     ,IHBillNoMaintenanceService
                                      , IHBillRelatedService
                                      , IHPrintHistoryService
                                      , IHMessageService
                                      , IHInvoiceRecordsService
                                      , IHEventMainService
                                      , IHEventPointExchRoomLogService
                                      , IHGuestcontrolService
                                      , IHCheckinAnalysisByRoomtypeService
                                      , IHCheckinAnalysisbyStandandServive
                                      , IHAccountBookService
    {
        /// <summary>
        /// 数据备份
        /// </summary>
        /// <param name="baks">路径</param>
        /// <returns>yes or no</returns>
        public bool OutBackUps(MELREVIO.Server.Models.Hotel.BackUpdata baks)
        {
            // Ends up holding the first IPv4 address in ipadrlist, or stays empty if the list has
            // no IPv4 entry.
            string TcpIp = string.Empty;
            foreach (IPAddress ip in ipadrlist)
            {
                // Only InterNetwork (IPv4) addresses are kept, so an IPv6 address is never
                // compared with the database settings.
                if (ip.AddressFamily==AddressFamily.InterNetwork)
                {
                    TcpIp = ip.ToString();
                    break;
                }
            }
               // DB.config is read from the application's base directory, not from the current
               // working directory.
               string DBpath = AppDomain.CurrentDomain.BaseDirectory + "\\" + @"DB.config";
               log.Info("数据库备份----" + DBpath+"----"+TcpIp.ToString()+"----"+hostname);
               XmlDocument xmlDoc = ConfigUtil.Load(DBpath);
               // Flattens the config XML into a key/value Hashtable, and the checks below read the
               // "datasource" entry from it. That key must be present, because ToString() is
               // called on its value directly.
               System.Collections.Hashtable DBmsg = ConfigUtil.GetKeyValueByXmlDoc(xmlDoc);
               string backpath = baks.Bkpath;
                bool bk = true;
                if (DBmsg.ContainsValue(TcpIp.ToString()) || DBmsg["datasource"].ToString() == "localhost" || DBmsg["datasource"].ToString() == "." || DBmsg["datasource"].ToString() == "127.0.0.1" || DBmsg["datasource"].ToString().Contains(hostname))
                {
                    // Without a D: drive the local folder cannot be used, so the backup falls back
                    // to the parameterless overload.
                    if (System.IO.Directory.Exists("D:\\"))
                    {
                        // The folder is created first because DeleteFile lists D:\backup\ and
                        // would fail on a missing directory.
                        if (!System.IO.Directory.Exists("D:\\backup"))
                        {

                            System.IO.Directory.CreateDirectory("D:\\backup");
                            // Pruning runs before the new backup is written, so the fresh file is
                            // never a deletion candidate in this call.
                            DeleteFile();
                            bk = BusinessFacade.HSysHzBusiness.BackUp(baks);
                        }
                        else
                        {
                            // Same order as the branch above: prune old files, then back up with
                            // the caller's settings.
                            DeleteFile();
                            bk = BusinessFacade.HSysHzBusiness.BackUp(baks);
                        }
                    }
                    else
                    {
                        // The database is local but there is no D: drive, so the overload that
                        // takes no BackUpdata is used.
                        bk = BusinessFacade.HSysHzBusiness.BackUp();
                    }
                }
                else
                {
                    // The database is on another machine, so no local pruning is done and the
                    // parameterless backup runs.
                    bk = BusinessFacade.HSysHzBusiness.BackUp();
                }
                // Returns whatever the chosen BackUp overload reported, true by default only if no
                // branch runs, which cannot happen here.
                return bk;

        }
        /// <summary>
        /// 账务日志
        /// </summary>
        /// <param name="Order"></param>
        public void SaveBusiness(TUOrder Order,string hotelCode)
        {
            // Builds one checkout log row for the given order; the guest name comes from the
            // order's history record, not from the order itself.
            TUCheckInLog order = new TUCheckInLog();
            order.HotelCode = hotelCode;
            // When a user session exists, its IP and name are logged; otherwise both fields get
            // the fixed self-service label.
            if (MELREVIO.Server.Service.Common.User.GetUser() != null)
            {
                order.Ip = MELREVIO.Server.Service.Common.User.GetUser().Ip;
                order.Creater = MELREVIO.Server.Service.Common.User.GetUser().Name;
            }
            else
            {
                order.Ip = "自助机";
                order.Creater = "自助机";
            }
            order.RoomNo = Order.RoomNo;
            order.OrderNo = Order.OrderNo;
            // Takes the first history order matching the hotel and order number. First() throws if
            // the history record has not been written yet, so this must run after the order has
            // moved to history.
            order.Name = BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.SearchUHistoryOrder(new TUHistoryOrder
            {
                Hotelcode = hotelCode,
                CheckInno = Order.OrderNo
            }).First().Name;
            order.Price = Order.Price;
            // The business type comes from Logtype for the checkout category; its first two
            // characters become Bigbusinesstype below.
            order.BusinessType = Logtype.GetBusinesstype("退房日志", "结账退房");
            order.BusinessDetail = @"退房日志(结账退房/结账时间：" + DateTime.Now + @"/房间号:" + Order.RoomNo + @"/金额：" + order.Price + @")";
            // Assumes the business type code is at least two characters long; a shorter value
            // makes Substring throw.
            order.Bigbusinesstype = order.BusinessType.Substring(0, 2);
            order.CreateTime = DateTime.Now;
            // Persists the log row; nothing is returned to the caller.
            BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(order);

        }
        // Keeps the four newest files in D:\backup\ once there are more than five. For example, 7
        // files leaves the 4 newest after indexes 4–6 are deleted. With exactly 5 files, nothing
        // is removed.
        public void DeleteFile()
        {
            string dir = "D:\\backup\\";
            // Throws if the folder is missing, which is why OutBackUps creates it before calling
            // here.
            string[] files = System.IO.Directory.GetFiles(dir);
               
             // With five or fewer files the folder is left untouched, so it can hold six files
             // after the next backup.
             if(files.Length > 5)
             {
                 //按照时间的先后顺序排列
                 for (int m = 1; m < files.Length; m++)
                     for (int i = 0; i <= files.Length - m - 1; i++)
                     {
                         // Bubble sort by creation time, newest first: an older file is swapped
                         // toward the end, so after the passes index 0 is the newest.
                         if (System.IO.File.GetCreationTime(files[i]) < System.IO.File.GetCreationTime(files[i + 1]))
                         {
                             string temp = files[i];
                             files[i] = files[i + 1];
                             files[i + 1] = temp;
                         }
                     }
                 // Starting at index 4 keeps indexes 0–3, the four newest files, and deletes
                 // everything older.
                 for (int n = 4; n < files.Length; n++)
                 {
                     System.IO.File.Delete(files[n]);
                 }
             }
             
         }
        /// <summary>
        /// 撤销退房：收到账退回、还原订单等
        /// </summary>
        /// <param name="orderRela">订单关系</param>
        /// <param name="order">订单信息</param>
        /// <param name="groupMark">结算模式  0：客清   1：全清</param>
        /// <returns>true/false</returns>
        public bool RoolBackCheckOut(string orderRela, TUOrder order, string groupMark)
        {
            // Stays false when no history order is found or the credit settlement cancel fails.
            // Otherwise it holds the result of the last operation assigned to it.
            bool flag = false;
            // Requires a logged-in user; GetUser() is dereferenced without a null check.
            string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
            // Looks up the hotel's QlyHotelCode, which the history delete and order save below
            // take together with the hotel code. First() throws if the hotel record is missing.
            string queryHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel {
                HotelCode = hotelCode
            }).First().QlyHotelCode;

            //被撤销的历史订单
            var laterHistoryOrder = BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.SearchUHistoryOrder(new TUHistoryOrder
            {
                CheckInno = order.OrderNo
            }); 

            // No history record means the order was never checked out (or was already restored),
            // so the method returns false without changing anything.
            if (laterHistoryOrder.Count > 0)
            {
                try
                {
                    //还原帐户余额
                    if (order.OrderType == "6")
                    {
                        // For order type "6" the third-party credit settlement is cancelled first.
                        // ThirdOrderNo must parse as a long, and a non-SUCCESS answer aborts
                        // before any local data is touched.
                        string canselVal = CreditCheckInSettleCancel(long.Parse(order.ThirdOrderNo), "撤销退房");
                        if (canselVal != Constants.SUCCESS)
                        {
                            return flag;
                        }
                    }
                    
                    // The credit limit stored at checkout is copied back onto the order before it
                    // is saved again, so the restored order keeps the checkout-time value.
                    order.RoomCreditLimit = laterHistoryOrder.First().RoomCreditLimit;
                    //删除历史单
                    flag = BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.DeleteUHistoryOrder(new TUHistoryOrder
                    {
                        Id = laterHistoryOrder.First().Id
                    }, queryHotelCode, hotelCode);
                    
                    // The order is saved back only if the history delete succeeded, which avoids
                    // having the same order both in history and active.
                    if (flag)
                    {
                        //还原订单
                        flag = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SaveUOrder(order, queryHotelCode, hotelCode);

                        // The relation, room and ledger steps run only after the order itself was
                        // restored.
                        if (flag)
                        {
                            //订单关系集合
                            var orderRelas = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(new TUOrderRela
                            {
                                RelaCode = orderRela
                            });

                            // The relation row for this specific order inside the group. It is
                            // used by the "1" and default branches, which read its InvoicState and
                            // Id without a null check.
                            var currOrderRelas = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(new TUOrderRela
                            {
                                RelaCode = orderRela,
                                OrderNo = order.OrderNo
                            }).FirstOrDefault();
                            
                            // With no relation rows for the code, the method returns the
                            // SaveUOrder result and room state and ledger flags are left as they
                            // are.
                            if (orderRelas.Count > 0)
                            {
                                switch (groupMark)
                                {
                                    // groupMark "1": only this order's relation returns to InState
                                    // "3", but every relation in the group has its invoice state
                                    // reset to "1" with invoice time, shift and creator cleared.
                                    case "1":
                                        //历史订单
                                        foreach (var item in orderRelas)
                                        {
                                            // In this loop flag is overwritten by each update, so
                                            // a failed update is masked by the next one.
                                            if (item.OrderNo == order.OrderNo)
                                            {
                                                //更新为退房状态
                                                flag = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.UpdateUOrderRela(new TUOrderRela {
                                                    Id = item.Id,
                                                    InState = "3"
                                                });
                                            }
                                            
                                            //2016.5.25 结算模式为全清的时候则房间关系开票状态为未开发票
                                            flag = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.UpdateUOrderRela(new TUOrderRela
                                            {
                                                Id = item.Id,
                                                InvoicState = "1",
                                                InvoicTime = null,
                                                InvoicShift = null,
                                                InvoicCreater = null
                                            });
                                        }

                                        //还原房态
                                        flag = AlterRoomState(order.RoomCode);

                                        //置日志为可用
                                        var log1 = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts
                                        {
                                            BusinessDetaillike = "自动计费",
                                            No = order.OrderNo
                                        });

                                        // Only the first auto-billing ledger entry for the order
                                        // has Flag set back to "1"; any other matches are left
                                        // unchanged.
                                        if (log1.Count > 0)
                                        {
                                            log1.First().Flag = "1";
                                            SaveRichHAccounts(log1.First(), "", "");
                                        }

                                        // Re-creates whatever follow-up job the order needs after
                                        // rollback; it runs in all three branches after the room
                                        // state is restored.
                                        AddJobAfterRollBackCheckOut(order);

                                        //更新会员余额
                                        if (currOrderRelas.InvoicState == "3")
                                        {
                                            // currOrderRelas was read before the updates above,
                                            // which pass new objects, so this tests the invoice
                                            // state the relation had before the rollback. "3"
                                            // triggers the member balance recalculation; otherwise
                                            // a non-blank MediCode is handled instead.
                                            ModifyMemberMoneyAfterRollBack(order.OrderNo);
                                        }
                                        else if (!string.IsNullOrWhiteSpace(order.MediCode))
                                        {
                                            ModifyMediAfterRollBack(order.MediCode, order.OrderNo);
                                        }
                                        break;
                                    // groupMark "2": only relation rows whose OrderNo matches this
                                    // order or equals the relation code itself are reset to
                                    // InState "3" with a cleared invoice. Other rooms in the group
                                    // keep their invoice state.
                                    case "2":
                                        //历史订单
                                        foreach (var item in orderRelas.AsEnumerable())
                                        {
                                            //主房间
                                            if (item.OrderNo == order.OrderNo || item.OrderNo == orderRela)
                                            {
                                                //更新为退房状态2016.5.25 结算模式为全清的时候则房间关系开票状态为未开发票
                                                flag = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.UpdateUOrderRela(new TUOrderRela {
                                                    Id = item.Id,
                                                    InState = "3",
                                                    InvoicState = "1",
                                                    InvoicTime = null,
                                                    InvoicShift = null,
                                                    InvoicCreater = null
                                                });
                                            }
                                        }

                                        //还原房态
                                        flag = AlterRoomState(order.RoomCode);

                                        //置日志为可用
                                        var log2 = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts
                                        {
                                            BusinessDetaillike = "自动计费",
                                            No = order.OrderNo
                                        });

                                        // Re-enables the first auto-billing entry for this order,
                                        // as in branch "1".
                                        if (log2.Count > 0)
                                        {
                                            log2.First().Flag = "1";
                                            SaveRichHAccounts(log2.First(), "", "");
                                        }

                                        //还原团队转账账务
                                        var transferIn = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts
                                        {
                                            BusinessType = "YW-JS-GZ-GFR",
                                            No = order.OrderNo
                                        });

                                        // Restores the first team transfer-in entry
                                        // ("YW-JS-GZ-GFR") posted on this order, saved through the
                                        // team-specific save method.
                                        if (transferIn.Count > 0)
                                        {
                                            transferIn.First().Flag = "1";
                                            SaveRichTeamHAccounts(transferIn.First(), "", "");
                                        }

                                        // The matching transfer-out entry is filed under the
                                        // relation code, with this order number in CustomAccNo, so
                                        // both fields are needed to find it.
                                        var transferOut = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts
                                        {
                                            BusinessType = "YW-JS-GZ-GFC",
                                            No = orderRela,
                                            CustomAccNo = order.OrderNo
                                        });

                                        // Only the first matching transfer-out is re-enabled,
                                        // mirroring the transfer-in step.
                                        if (transferOut.Count > 0)
                                        {
                                            transferOut.First().Flag = "1";
                                            SaveRichTeamHAccounts(transferOut.First(), "", "");
                                        }

                                        // Branch "2" does no member balance or points
                                        // recalculation.
                                        AddJobAfterRollBackCheckOut(order);
                                        break;
                                    // Any other groupMark: only this order's relation row is
                                    // reset. The order's reservation row, room state, ledger flags
                                    // and member or third-party balances are restored as well.
                                    default:
                                        #region 团做2.0
                                        //融合团结算改变结算子账状态
                                        if (order.OrderType == "6")
                                        {
                                            #region 处理支付宝预授权修改占用的预付款金额
                                            // For order type "6", the first "YW-JS-SK-AliCreditIn"
                                            // ledger entry on the order is re-enabled so the
                                            // pre-authorised prepayment is counted again.
                                            var CreditIn = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts
                                            {
                                                BusinessType = "YW-JS-SK-AliCreditIn",
                                                No = order.OrderNo
                                            });

                                            // Nothing is done when no credit-in entry exists, such
                                            // as an order without that pre-authorisation.
                                            if (CreditIn.Count > 0)
                                            {
                                                CreditIn.First().Flag = "1";
                                                SaveRichHAccounts(CreditIn.First(), "", "");
                                            }
                                            #endregion
                                        }
                                        #endregion

                                        //更新为退房状态
                                        flag = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.UpdateUOrderRela(new TUOrderRela
                                        {
                                            Id = currOrderRelas.Id,
                                            InState = "3",
                                            InvoicState = "1",
                                            InvoicTime = null,
                                            InvoicShift = null,
                                            InvoicCreater = null
                                        });

                                        //还原预订房间状态
                                        var reserveRooms = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.QueryUReserveRoomJob(new TUReserveRoom
                                        {
                                            OrderNo = order.OrderNo
                                        });

                                        // Only the first reservation row returned for the order is
                                        // set back to State "2"; orders without a reservation skip
                                        // this step.
                                        if (reserveRooms.Count > 0)
                                        {
                                            BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.UpdateUReserveRoom(new TUReserveRoom
                                            {
                                                Id = reserveRooms.First().Id,
                                                State = "2"
                                            });
                                        }

                                        //还原房态
                                        flag = AlterRoomState(order.RoomCode);

                                        //置日志为可用
                                        var log3 = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts
                                        {
                                            BusinessDetaillike = "自动计费",
                                            No = order.OrderNo
                                        });

                                        // Same first-entry-only re-enable of the auto-billing
                                        // ledger entry as in the other branches.
                                        if (log3.Count > 0)
                                        {
                                            log3.First().Flag = "1";
                                            SaveRichHAccounts(log3.First(), "", "");
                                        }

                                        // Runs before the member and third-party balance updates
                                        // below.
                                        AddJobAfterRollBackCheckOut(order);

                                        //更新会员余额
                                        if (currOrderRelas.InvoicState == "3")
                                        {
                                            ModifyMemberMoneyAfterRollBack(order.OrderNo);
                                        }

                                        // Unlike branch "1", the member money update above does
                                        // not exclude the checks below, so an order can get both a
                                        // member recalculation and a third-party or MediCode
                                        // update.
                                        if (IsSetThirdMember())
                                        {
                                            // With a third-party member setup, an order carrying a
                                            // member account number goes through the third-party
                                            // rollback path. The MediCode path is used only when
                                            // there is no member account number.
                                            if (!string.IsNullOrWhiteSpace(order.MemberAccNo))
                                            {
                                                var members = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember
                                                {
                                                    AccNo = order.MemberAccNo
                                                });

                                                // If the account number matches no member, neither
                                                // the third-party nor the MediCode update runs.
                                                if (members.Count > 0)
                                                {
                                                    // The third-party rollback runs only when a card is
                                                    // found for the first matching member's CardNo.
                                                    var memberCard = GetMemCardByBigMember(members[0].CardNo);
                                                    if (memberCard != null)
                                                    {
                                                        ThirdMemberAfterRollBack(order.MemberAccNo, order.OrderNo);
                                                    }
                                                }
                                            }
                                            else if (!string.IsNullOrWhiteSpace(order.MediCode))
                                            {
                                                // Reached only when the order has no member account
                                                // number but has a MediCode.
                                                ModifyMediAfterRollBack(order.MediCode, order.OrderNo);
                                            }
                                        }
                                        else if (!string.IsNullOrWhiteSpace(order.MediCode))
                                        {
                                            // Without a third-party member setup, only the
                                            // MediCode path applies.
                                            ModifyMediAfterRollBack(order.MediCode, order.OrderNo);
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure is rethrown as a plain Exception holding just the original
                    // message, so callers get neither the original exception type nor an inner
                    // exception. Steps completed before the failure are not undone here.
                    throw new Exception(ex.Message);
                }
            }

            // When relation rows exist, the returned value is the AlterRoomState result, since
            // that is the last assignment to flag in every branch.
            return flag;
        }

        /// <summary>
        /// 撤销退房修改会员金额
        /// </summary>
        /// <param name="orderNo">订单号</param>
        private void ModifyMemberMoneyAfterRollBack(string orderNo)
        {
            // Requires a logged-in user; its hotel code restricts every lookup below.
            string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;

            //订单关系集合
            var orderRelas = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(new TUOrderRela
            {
                Hotelcode = hotelCode,
                OrderNo = orderNo
            });

            // Relation code and group mode are taken from the first relation row for the order;
            // with no row, the method does nothing.
            if (orderRelas.Count > 0)
            {
                //关系编码
                string relaCode = orderRelas.FirstOrDefault().RelaCode,
                       //分享类型
                       groupMark = orderRelas.FirstOrDefault().GroupMark;

                //账务集合
                var accounts = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts {
                    HotelCode = hotelCode,
                    RelaCode = relaCode
                });

                if (accounts.Count > 0)
                {
                    #region 拿出会员账户
                    // Collects the distinct member accounts that took part in the relation's
                    // ledger through member-card deposit ("YW-JS-YJ-HYDB") or card payment
                    // ("YW-JS-SK-HYK") entries.
                    var cardNos = (from i in accounts
                                   where i.BusinessType == "YW-JS-YJ-HYDB"
                                      || i.BusinessType == "YW-JS-SK-HYK"
                                   group i by i.CustomAccNo
                                       into g
                                   select new
                                   {
                                       memberAccount = g.Key //会员账号
                                   }).ToList();
                    #endregion

                    List<THAccounts> freezeAccounts = new List<THAccounts>();
                    List<THAccounts> consumeAccounts = new List<THAccounts>();

                    // Each member account is recalculated on its own from the freeze and consume
                    // entries found for it.
                    foreach (var cardNo in cardNos)
                    {
                        // Nullable floats: if any ledger entry has a null Money, the sum becomes
                        // null and stays null.
                        float? freezMoney = 0;   //账户冻结金额
                        float? consumeMoney = 0; //账户消费金额

                        // Clears the previous account's lists; the switch below replaces them with
                        // fresh search results anyway.
                        freezeAccounts.Clear();
                        consumeAccounts.Clear();

                        #region 区分客清模式
                        // The mode decides the scope: "1" sums entries across the whole relation
                        // code, any other mode sums only entries posted on this order number.
                        switch (groupMark)
                        {
                            #region 客清模式
                            // Freeze entries use business type YYXM15 and consume entries YYXM12,
                            // both filtered by member account and relation code.
                            case "1":
                                //查找当前会员账户存在的所有发生在当前订单中的冻结金额账务
                                var freezeAccountsNoHive = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts
                                {
                                    HotelCode = hotelCode,
                                    CustomAccNo = cardNo.memberAccount,
                                    RelaCode = relaCode,
                                    BusinessType = MELREVIO.Server.Common.Constants.YYXM15
                                });

                                //查找当前会员账户存在的所有发生在当前订单中的实消金额账务
                                var consumeAccountsNoHive = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts
                                {
                                    HotelCode = hotelCode,
                                    CustomAccNo = cardNo.memberAccount,
                                    RelaCode = relaCode,
                                    BusinessType = MELREVIO.Server.Common.Constants.YYXM12
                                });

                                freezeAccounts = freezeAccountsNoHive;
                                consumeAccounts = consumeAccountsNoHive;
                                break;
                            #endregion

                            #region 团清模式
                            // Same two business types as above, but filtered by this order number
                            // instead of the relation code.
                            default:
                                var freezeAccountsNoHives = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts {
                                    HotelCode = hotelCode,
                                    CustomAccNo = cardNo.memberAccount,
                                    No = orderNo,
                                    BusinessType =MELREVIO.Server.Common.Constants.YYXM15
                                });

                                var consumeAccountsNoHives = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts {
                                    HotelCode = hotelCode,
                                    CustomAccNo = cardNo.memberAccount,
                                    No = orderNo,
                                    BusinessType = Constants.YYXM12
                                });

                                freezeAccounts = freezeAccountsNoHives;
                                consumeAccounts = consumeAccountsNoHives;
                                break;
                            #endregion
                        }
                        #endregion

                        #region 计算冻结金额
                        // Adds up the money of all freeze entries for this account.
                        if (freezeAccounts.Count > 0)
                        {
                            foreach (var freezeAccount in freezeAccounts)
                            {
                                freezMoney += freezeAccount.Money;
                            }
                        }
                        #endregion

                        #region 计算消费金额
                        // Adds up the money of all consume entries for this account.
                        if (consumeAccounts.Count > 0)
                        {
                            foreach (var consumeAccount in consumeAccounts)
                            {
                                consumeMoney += consumeAccount.Money;
                            }
                        }
                        #endregion

                        //客单的会员账户余额计算
                        var tu=new TUMember();
                        tu.AccNo=cardNo.memberAccount;
                        // Only the first member returned for the account number is updated; an
                        // unknown account is skipped.
                        var userTUMembers = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(tu);

                        if (userTUMembers.Count > 0)
                        {
                            // freezeMoney11 is the freeze amount not yet used by consumption. With
                            // a null sum it is null, and the comparison below is false.
                            float? freezeMoney11 = freezMoney - consumeMoney,
                                   freezeMoney12 = 0,
                                   consumeMoney11 = 0;

                            #region 计算冻结金额和消费金额
                            // Example: freeze 500, consume 300 gives 200. With FreezeMoney 100 the
                            // new freeze is 300, and with TotalMoney 1000 and TotalConsume 400,
                            // ConsumeMoney becomes 1000 − 400 − 300 = 300.
                            if (freezeMoney11 > 0)
                            {
                                freezeMoney12 = userTUMembers.FirstOrDefault().FreezeMoney + freezeMoney11;
                                // ConsumeMoney is always derived as TotalMoney − TotalConsume −
                                // the new freeze amount, whichever branch runs.
                                consumeMoney11 = userTUMembers.FirstOrDefault().TotalMoney - userTUMembers.FirstOrDefault().TotalConsume - freezeMoney12;
                            }
                            else
                            {
                                // When consumption equals or exceeds the freeze amount (for
                                // example 300 vs 300), FreezeMoney is kept and only ConsumeMoney
                                // is recomputed: 1000 − 400 − 100 = 500.
                                freezeMoney12 = userTUMembers.FirstOrDefault().FreezeMoney;
                                consumeMoney11 = userTUMembers.FirstOrDefault().TotalMoney - userTUMembers.FirstOrDefault().TotalConsume - freezeMoney12;
                            }
                            #endregion

                            //更新会员
                            BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.UpdateUMember(new TUMember
                            {
                                Id = userTUMembers.FirstOrDefault().Id,
                                FreezeMoney = freezeMoney12,
                                ConsumeMoney = consumeMoney11
                            });
                        }
                    }

                    #region 取出账务中的会员账号
                    // Unlike the member-card list above, this groups every ledger entry of the
                    // relation by account, whatever its business type.
                    var thirdRight = (from i in accounts
                                      group i by i.CustomAccNo into g
                                      select new {
                                          memberAccount = g.Key
                                      }).ToList();
                    #endregion
                    
                    foreach (var right in thirdRight)
                    {
                        // Entries with a null or blank account number have no member to adjust and
                        // are skipped.
                        if (!string.IsNullOrWhiteSpace(right.memberAccount))
                        {
                            // Points are reversed for the order number passed in, not for the
                            // whole relation.
                            ModifyMemberPointAfterRollBack(right.memberAccount, orderNo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 客清退房时先回退之前消费获得的积分
        /// </summary>
        /// <param name="memberAccNo">会员账号</param>
        /// <param name="orderNo">退房单号（撤销退房）</param>
        private void ModifyMemberPointAfterRollBack(string memberAccNo, string orderNo)
        {
            // Only the first member with this account number is used; an unknown account leaves
            // points unchanged.
            var memberlist = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember { AccNo = memberAccNo });
            int? totalPoint, remainPoint;
            if (memberlist.Count > 0)
            {
                totalPoint = 0;
                remainPoint = 0;
                //退房增加积分记录
                var pointlog = BusinessDataAccessFacade.BusinessFacade.MPointLogBusiness.SearchMPointLog(new TMPointLog { MemberId = memberlist[0].Id, OrderNo = orderNo });
                // Only the first point log for this member and order is reversed. Without such a
                // log, no entry is written and the totals stay the same.
                if (pointlog.Count > 0)
                {
                    //回退积分
                    var point = (int?) Math.Abs(Convert.ToDecimal(pointlog[0].Point));
                    // The reversing log copies every field of the original, including its
                    // OperateTime, but stores the negated points and a rollback remark.
                    TMPointLog log = new TMPointLog()
                    {
                        HotelCode = pointlog[0].HotelCode,
                        MemberId = pointlog[0].MemberId,
                        CardNumber=pointlog[0].CardNumber,
                        RoomNo= pointlog[0].RoomNo,
                        CheckInTime= pointlog[0].CheckInTime,
                        CheckOutTime= pointlog[0].CheckOutTime,
                        PricePlanCode= pointlog[0].PricePlanCode,
                        Price= pointlog[0].Price,
                        Point = -point,
                        Operator = pointlog[0].Operator,
                        Remark = "撤销退房扣除会员积分",
                        OperateTime = pointlog[0].OperateTime,
                        PointType = pointlog[0].PointType,
                        Money = pointlog[0].Money,
                        OrderNo = pointlog[0].OrderNo
                    };
                    //更新会员总积分和可用积分
                    totalPoint = memberlist[0].TotalScore - point;
                    // Example: a logged Point of 50 with TotalScore 800 and TotalExchange 200
                    // gives total 750 and available 750 − 200 = 550.
                    remainPoint = totalPoint - memberlist[0].TotalExchange;
                    // The reversing log is written before the member totals are updated.
                    BusinessDataAccessFacade.BusinessFacade.MPointLogBusiness.SaveMPointLog(log);
                    // Only TotalScore and RemainPoint are passed in the update; no other member
                    // field is set.
                    BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.UpdateUMember(new TUMember { Id = memberlist[0].Id, TotalScore = totalPoint, RemainPoint = remainPoint });
                }
            }
        }
    }
}
