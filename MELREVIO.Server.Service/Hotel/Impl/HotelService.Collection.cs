/*
 * Books a collection to the hotel accounts and, for member-card payment, deducts the amount from
 * the member's balance in the same call.
 */
using System;
using System.Linq;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Service.Hotel.Impl
{
    public partial class HotelService
    {
        /// <summary>
        /// 收款入账；以会员卡（ZFFS-HYK）支付时从会员余额中扣除并累计消费
        /// </summary>
        public string SaveCollectionHAccounts(THAccounts hAccounts, TUMember uMember)
        {
            try
            {
                // A missing hotel code defaults to the logged-in operator's hotel before anything
                // is saved.
                if (string.IsNullOrEmpty(hAccounts.HotelCode))
                {
                    hAccounts.HotelCode = Common.User.GetUser().HotelCode;
                }
                TUMember member = null;
                // Member handling applies only to the member-card payment method and only when at
                // least one of Id, CardNo or AccNo is given; otherwise member stays null and only
                // the account row is saved.
                if (MELREVIO.Server.Common.Constants.ZFFS4.Equals(hAccounts.PaymentMethod) && uMember != null && (uMember.Id != null || !string.IsNullOrEmpty(uMember.CardNo) || !string.IsNullOrEmpty(uMember.AccNo)))
                {
                    member = BusinessFacade.UMemberBusiness.SearchUMember(new TUMember { Id = uMember.Id, CardNo = uMember.CardNo, AccNo = uMember.AccNo }).FirstOrDefault();
                    if (member == null)
                    {
                        throw new Exception(MELREVIO.Server.Common.Constants.GETMEMBERERROR);
                    }
                    float money = hAccounts.Money ?? 0;
                    // Balance plus overdraft limit must cover the amount; for example, overage
                    // 100, overdraft 50 and money 120 pass (150 ≥ 120) and leave overage at -20.
                    if ((member.Overage ?? 0) + (member.OverdrawAmount ?? 0) < money)
                    {
                        throw new Exception(MELREVIO.Server.Common.Constants.YEZT3);
                    }
                    member.Overage = (member.Overage ?? 0) - money;
                    // ConsumeMoney falls by the amount while TotalConsume rises by it.
                    member.ConsumeMoney = (member.ConsumeMoney ?? 0) - money;
                    member.TotalConsume = (member.TotalConsume ?? 0) + money;
                    member.LastModTime = DateTime.Now;
                }
                // The account is saved before the member update so that its id can be stored in
                // the unit account's Third field.
                long hAccountId = BusinessFacade.HAccountsBusiness.SaveHAccounts_id(hAccounts);
                if (hAccountId <= 0)
                {
                    throw new Exception(MELREVIO.Server.Common.Constants.ERROR0);
                }
                if (member != null && !BusinessFacade.UMemberBusiness.UpdateUMember(member))
                {
                    throw new Exception(MELREVIO.Server.Common.Constants.UPDATEMEMBERERROR);
                }
                if (member != null)
                {
                    //会员卡账目，冲调时按 Third（账务 id）找回
                    BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(new THUnitAccount { HotelCode = hAccounts.HotelCode, CustomAcc = member.AccNo, CustomType = 2, CardNo = member.CardNo, BusinessType = hAccounts.BusinessType, BusinessDetail = hAccounts.BusinessDetail, OrderNo = hAccounts.No, Money = hAccounts.Money, ClassNo = hAccounts.ClassNo, Time = DateTime.Now, Third = hAccountId.ToString(), IsSettle = 0, Creater = hAccounts.Creater });
                }
                return MELREVIO.Server.Common.Constants.SUCCESS;
            }
            catch (Exception e)
            {
                // Callers receive a new plain Exception that carries only the original message.
                throw new Exception(e.Message);
            }
        }
    }
}
