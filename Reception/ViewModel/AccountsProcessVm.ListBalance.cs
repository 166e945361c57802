/*
 * Sums a list of account entries into per-category totals and returns them as an AccountStatistics
 * balance. Each entry that passes the group filter is routed by its _business_type code into one
 * or more running float? buckets, and each addition is followed by rounding to two decimals. After
 * the loop, the fee and consumption buckets form Zxf. The cash, bank card and member card buckets
 * plus qtsr form Zsk. The YW-JS-GZ-GRC and GZ-GFC buckets plus the third-party bucket form
 * OtherReceivables. Ye is charges plus other minus payments, so a positive Ye means more was
 * charged than received.
 */
using Common.ViewModelBase;
using Model.UserModels;
using Model.UserService;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Model.HotelModels;
using Model.HotelService;
using System.Windows;

namespace Reception.ViewModel
{
    public partial class AccountsProcessVm : BaseViewModel
    {
        /// <summary>
        /// 获取选中账项的余额
        /// </summary>
        /// <param name="accountsList">账项列表</param>
        public AccountStatistics GetSelectedAccountsBalance(List<Accounts> accountsList)
        {
            // Every bucket starts at 0 rather than null so the first addition has a value to add
            // to; an empty list therefore returns all four figures as zero.
            float? totalFf = 0f;

            //消费合计
            float? totalXf = 0f;

            //押金合计
            float? totalYj = 0f;

            float? crYsq = 0f;//记应收款
            float? crHydb = 0f;//会员担保账
            float? srJxj = 0f;//收入现金
            float? srYhk = 0f;//收入银行卡
            float? srHykCard = 0f;//会员卡

            //餐饮收入
            float? cysr = 0;
            //其他收款
            float? qtsr = 0;

            //代金卷
            float? djj = 0f;

            float? zp = 0f;

            //免单
            float? md = 0f;

            //赠送单位
            float? zsdw = 0f;

            //赠送总经
            float? zszj = 0f;

            //赠送个人入
            float? zsgr = 0f;

            //赠送个陈
            float? zscg = 0f;

            //赠送个房入
            float? zsfr = 0f;

            //赠送个房陈
            float? zsfc = 0f;

            //第三方
            float? third = 0f;

            //充值
            float? cz = 0f;

            // accountsList must not be null, because foreach over a null reference throws.
            foreach (var item in accountsList)
            {
                // An entry is skipped only when all three conditions hold: GroupMark is "2", _name
                // is not "团队总账务" and IsMalePay is "是". If any one of them fails, the entry is
                // counted.
                if (AccountsOrders.GroupMark != "2" || AccountsOrders._name == "团队总账务" || item.IsMalePay != "是")
                {
                    // _business_type must not be null. A null switch value matches no case and
                    // falls to default, where StartsWith would throw.
                    switch (item._business_type)
                    {
                        // All five YW-SR-FF codes go to totalFf, which is later added to totalXf
                        // to form Zxf.
                        case "YW-SR-FF-QRZ":
                        case "YW-SR-FF-BRZ":
                        case "YW-SR-FF-ZD":
                        case "YW-SR-FF-FFZK":
                        case "YW-SR-FF-JCF":
                            totalFf = totalFf + item._money;
                            // Rounding after each addition keeps the running float at two
                            // decimals, and Math.Round rounds halves to even by default. If the
                            // sum comes out null, the ?? 0f makes the bucket 0 instead of null.
                            // Every bucket below repeats this pattern.
                            totalFf = (float?)Math.Round((double)(totalFf ?? 0f), 2);
                            break;
                        case "YW-SR-XF-KFB":
                        case "YW-SR-XF-PC":
                        case "YW-SR-XF-HY":
                        case "YW-SR-XF-DH":
                        case "YW-SR-XF-KL":
                        case "YW-SR-XF-QT":
                            totalXf = totalXf + item._money;
                            totalXf = (float?)Math.Round((double)(totalXf ?? 0f), 2);
                            break;
                        // Catering is counted in cysr and also in totalXf, so it raises Zxf like
                        // any other consumption.
                        case "YW-SR-XF-CY":
                            cysr = cysr + item._money;
                            cysr = (float?)Math.Round((double)(cysr ?? 0f), 2);
                            totalXf = totalXf + item._money;
                            totalXf = (float?)Math.Round((double)(totalXf ?? 0f), 2);
                            break;
                        // Refunds subtract from the same cash and bank-card buckets that deposits
                        // and payments add to, so a 100 cash deposit refunded in full nets srJxj
                        // back to 0.
                        case "YW-JS-TK-XJ":
                            srJxj = srJxj - item._money;
                            srJxj = (float?)Math.Round((double)(srJxj ?? 0f), 2);
                            break;
                        case "YW-JS-TK-YHK":
                            srYhk = srYhk - item._money;
                            srYhk = (float?)Math.Round((double)(srYhk ?? 0f), 2);
                            break;
                        // A cash or bank-card deposit adds to totalYj and also to srJxj or srYhk,
                        // so it counts toward Zsk as money received.
                        case "YW-JS-YJ-XJ":
                            srJxj = srJxj + item._money;
                            srJxj = (float?)Math.Round((double)(srJxj ?? 0f), 2);
                            totalYj = totalYj + item._money;
                            totalYj = (float?)Math.Round((double)(totalYj ?? 0f), 2);
                            break;
                        case "YW-JS-YJ-YHK":
                            srYhk = srYhk + item._money;
                            srYhk = (float?)Math.Round((double)(srYhk ?? 0f), 2);
                            totalYj = totalYj + item._money;
                            totalYj = (float?)Math.Round((double)(totalYj ?? 0f), 2);
                            break;
                        // YSQ and HYDB deposits go to crYsq or crHydb and totalYj, none of which
                        // is summed into Zsk.
                        case "YW-JS-YJ-YSQ":
                            crYsq = crYsq + item._money;
                            crYsq = (float?)Math.Round((double)(crYsq ?? 0f), 2);
                            totalYj = totalYj + item._money;
                            totalYj = (float?)Math.Round((double)(totalYj ?? 0f), 2);
                            break;
                        case "YW-JS-YJ-HYDB":
                            crHydb = crHydb + item._money;
                            crHydb = (float?)Math.Round((double)(crHydb ?? 0f), 2);
                            totalYj = totalYj + item._money;
                            totalYj = (float?)Math.Round((double)(totalYj ?? 0f), 2);
                            break;
                        case "YW-JS-SK-XJ":
                            srJxj = srJxj + item._money;
                            srJxj = (float?)Math.Round((double)(srJxj ?? 0f), 2);
                            break;
                        case "YW-JS-SK-YHK":
                            srYhk = srYhk + item._money;
                            srYhk = (float?)Math.Round((double)(srYhk ?? 0f), 2);
                            break;
                        case "YW-JS-SK-HYK":
                            srHykCard = srHykCard + item._money;
                            srHykCard = (float?)Math.Round((double)(srHykCard ?? 0f), 2);
                            break;
                        // Each YW-JS-GZ code that also adds to qtsr raises Zsk on the payment
                        // side.
                        case "YW-JS-GZ-DW":
                            zsdw = zsdw + item._money;
                            zsdw = (float?)Math.Round((double)(zsdw ?? 0f), 2);
                            qtsr = qtsr + item._money;
                            qtsr = (float?)Math.Round((double)(qtsr ?? 0f), 2);
                            break;
                        case "YW-JS-GZ-ZJ":
                            zszj = zszj + item._money;
                            zszj = (float?)Math.Round((double)(zszj ?? 0f), 2);
                            qtsr = qtsr + item._money;
                            qtsr = (float?)Math.Round((double)(qtsr ?? 0f), 2);
                            break;
                        case "YW-JS-GZ-GRR":
                            zsgr = zsgr + item._money;
                            zsgr = (float?)Math.Round((double)(zsgr ?? 0f), 2);
                            qtsr = qtsr + item._money;
                            qtsr = (float?)Math.Round((double)(qtsr ?? 0f), 2);
                            break;
                        // GRC and GFC are kept out of qtsr; their buckets go into other at the end
                        // and so count on the charge side of the balance.
                        case "YW-JS-GZ-GRC":
                            zscg = zscg + item._money;
                            zscg = (float?)Math.Round((double)(zscg ?? 0f), 2);
                            break;
                        case "YW-JS-GZ-GFR":
                            zsfr = zsfr + item._money;
                            zsfr = (float?)Math.Round((double)(zsfr ?? 0f), 2);
                            qtsr = qtsr + item._money;
                            qtsr = (float?)Math.Round((double)(qtsr ?? 0f), 2);
                            break;
                        case "YW-JS-GZ-GFC":
                            zsfc = zsfc + item._money;
                            zsfc = (float?)Math.Round((double)(zsfc ?? 0f), 2);
                            break;
                        // Free-of-charge, zp and voucher amounts each keep their own bucket and
                        // also add to qtsr, so they reduce Ye like a payment.
                        case "YW-JS-MD":
                            md = md + item._money;
                            md = (float?)Math.Round((double)(md ?? 0f), 2);
                            qtsr = qtsr + item._money;
                            qtsr = (float?)Math.Round((double)(qtsr ?? 0f), 2);
                            break;
                        case "YW-JS-ZP":
                            zp = zp + item._money;
                            zp = (float?)Math.Round((double)(zp ?? 0f), 2);
                            qtsr = qtsr + item._money;
                            qtsr = (float?)Math.Round((double)(qtsr ?? 0f), 2);
                            break;
                        case "YW-JS-DJJ":
                            djj = djj + item._money;
                            djj = (float?)Math.Round((double)(djj ?? 0f), 2);
                            qtsr = qtsr + item._money;
                            qtsr = (float?)Math.Round((double)(qtsr ?? 0f), 2);
                            break;
                        // Third-party amounts skip qtsr and enter other, so they raise Ye.
                        case "YW-JS-GZ-THIRD":
                            third = third + item._money;
                            third = (float?)Math.Round((double)(third ?? 0f), 2);
                            break;
                        default:
                            // Codes not listed above: unlisted YW-JS-SK codes (anything but XJ,
                            // YHK or HYK) add to cz and qtsr, unlisted YW-JS-TK codes subtract
                            // from both, and all other codes add to both.
                            if (item._business_type.StartsWith("YW-JS-SK"))
                            {
                                cz = cz + item._money;
                                cz = (float?)Math.Round((double)(cz ?? 0f), 2);
                                qtsr = qtsr + item._money;
                                qtsr = (float?)Math.Round((double)(qtsr ?? 0f), 2);
                            }
                            else if (item._business_type.StartsWith("YW-JS-TK"))
                            {
                                // A refund under an unlisted TK code reverses the matching qtsr
                                // amount, so an unlisted SK of 80 followed by a TK of 80 leaves
                                // qtsr at 0.
                                cz = cz - item._money;
                                cz = (float?)Math.Round((double)(cz ?? 0f), 2);
                                qtsr = qtsr - item._money;
                                qtsr = (float?)Math.Round((double)(qtsr ?? 0f), 2);
                            }
                            else
                            {
                                // Any unrecognised code, including an unlisted YW-SR one, lands
                                // here and increases Zsk. A new charge code therefore needs its
                                // own case to be counted as a charge.
                                cz = cz + item._money;
                                cz = (float?)Math.Round((double)(cz ?? 0f), 2);
                                qtsr = qtsr + item._money;
                                qtsr = (float?)Math.Round((double)(qtsr ?? 0f), 2);
                            }
                            break;
                    }
                }
            }

            // Totals are rounded again after combining, since the sum of two rounded floats may
            // carry float error past two decimals.
            var zxf = totalXf + totalFf;
            zxf = (float?)Math.Round((double)(zxf ?? 0f), 2);
            // other holds the amounts that are neither charges in Zxf nor payments in Zsk but
            // still count against the balance.
            var other = zscg + zsfc + third;
            other = (float?)Math.Round((double)(other ?? 0f), 2);

            // zsk is every amount treated as received: cash and bank card net of refunds, member
            // card, and all qtsr entries.
            var zsk = srJxj + srYhk + srHykCard + qtsr;
            zsk = (float?)Math.Round((double)(zsk ?? 0f), 2);
            // Worked example: a fee of 300 (YW-SR-FF-QRZ), consumption of 50 (YW-SR-XF-PC) and a
            // cash deposit of 200 (YW-JS-YJ-XJ) give zxf 350, zsk 200, other 0, ye -150.
            var ye = zsk - zxf - other;
            ye = (float?)Math.Round((double)(ye ?? 0f), 2);
            // ye is never null after the rounding line, so .Value cannot throw. Negating it turns
            // the example's -150 into Ye = 150, meaning the amount still owed.
            return new AccountStatistics() { Zxf = zxf, Zsk = zsk, Ye = -ye.Value, OtherReceivables = other };
        }
    }
}
