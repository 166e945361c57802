/*
 * Totals the money on the currently selected account entries by their business-type code and
 * returns a balance summary, and records which order the user picked. GetSelectedAccountsBalance
 * reads SelectedAccountsItems and AccountsOrders from the view model and sorts each entry's amount
 * into running totals by its code. It then combines those totals into charges, money received,
 * amounts treated as other receivables, and the remaining balance.
 */
using Model.HotelModels;
using Common.ViewModelBase;
using Model.UserModels;

namespace Reception.ViewModel
{
    public partial class AccountsProcessVm : BaseViewModel
    {
        /// <summary>
        /// Works only on the selected entries, not the whole order. Each selected entry adds to or
        /// subtracts from one or more totals chosen by its _business_type. The result comes
        /// entirely from these totals, so adding a new code means placing it in the right switch
        /// case.
        /// </summary>
        public AccountStatistics GetSelectedAccountsBalance()
        {
            float? totalFf = 0f, totalXf = 0f, cysr = 0f, srJxj = 0f, srYhk = 0f, totalYj = 0f, crYsq = 0f, crHydb = 0f, srHykCard = 0f,
                zsdw = 0f, qtsr = 0f, zszj = 0f, third = 0f, zsgr = 0f, zscg = 0f, zsfr = 0f, zsfc = 0f, djj = 0f, md = 0f, zp = 0f, cz = 0f;

            foreach (Accounts ta in SelectedAccountsItems)
            {
                // An entry is skipped only when all three hold: GroupMark is "2", the order name
                // is not "团队总账务", and the entry's IsMalePay is "是".
                if (!(AccountsOrders.GroupMark == "2" && AccountsOrders._name != "团队总账务" && ta.IsMalePay == "是"))
                {
                    switch(ta._business_type)
                    {
                        case "YW-SR-FF-QRZ":
                        case "YW-SR-FF-BRZ":
                        case "YW-SR-FF-ZD":
                        case "YW-SR-FF-FFZK":
                        case "YW-SR-FF-JCF":
                            // Room charge codes (FF) all add to totalFf, which becomes part of the
                            // charges total.
                            totalFf = totalFf + ta._money ?? 0;
                            break;

                        case "YW-SR-XF-KFB":
                        case "YW-SR-XF-PC":
                        case "YW-SR-XF-HY":
                        case "YW-SR-XF-DH":
                        case "YW-SR-XF-KL":
                        case "YW-SR-XF-QT":
                            totalXf = totalXf + ta._money ?? 0;
                            break;

                        // The CY consumption code is added to both cysr and totalXf, so it counts
                        // once toward charges.
                        case "YW-SR-XF-CY":
                            cysr = cysr + ta._money ?? 0;
                            totalXf = totalXf + ta._money ?? 0;
                            break;

                        // Refunds (TK) reduce the cash or bank-card received totals by their
                        // amount.
                        case "YW-JS-TK-XJ":
                            srJxj = srJxj - ta._money ?? 0;
                            break;
                        case "YW-JS-TK-YHK":
                            srYhk = srYhk - ta._money ?? 0;
                            break;

                        // Cash and bank-card deposits raise the received totals as well as
                        // totalYj, so they count as money received.
                        case "YW-JS-YJ-XJ":
                            srJxj = srJxj + ta._money ?? 0;
                            totalYj = totalYj + ta._money ?? 0;
                            break;
                        case "YW-JS-YJ-YHK":
                            srYhk = srYhk + ta._money ?? 0;
                            totalYj = totalYj + ta._money ?? 0;
                            break;
                        case "YW-JS-YJ-YSQ":
                            crYsq = crYsq + ta._money ?? 0;
                            totalYj = totalYj + ta._money ?? 0;
                            break;
                        case "YW-JS-YJ-HYDB":
                            crHydb = crHydb + ta._money ?? 0;
                            totalYj = totalYj + ta._money ?? 0;
                            break;

                        // Only the cash, bank-card and HYK collection codes have their own cases.
                        // Any other SK code is handled in the default branch.
                        case "YW-JS-SK-XJ":
                            srJxj = srJxj + ta._money ?? 0;
                            break;
                        case "YW-JS-SK-YHK":
                            srYhk = srYhk + ta._money ?? 0;
                            break;
                        case "YW-JS-SK-HYK":
                            srHykCard = srHykCard + ta._money ?? 0;
                            break;

                        // These settlement codes add to qtsr, so they count as money received.
                        case "YW-JS-GZ-DW":
                            zsdw = zsdw + ta._money ?? 0;
                            qtsr = qtsr + ta._money ?? 0;
                            break;
                        case "YW-JS-GZ-ZJ":
                            zszj = zszj + ta._money ?? 0;
                            qtsr = qtsr + ta._money ?? 0;
                            break;
                        case "YW-JS-GZ-GRR":
                            zsgr = zsgr + ta._money ?? 0;
                            qtsr = qtsr + ta._money ?? 0;
                            break;
                        // GRC and GFC go only to zscg and zsfc, which are summed into other, not
                        // into received money.
                        case "YW-JS-GZ-GRC":
                            zscg = zscg + ta._money ?? 0;
                            break;
                        case "YW-JS-GZ-GFR":
                            zsfr = zsfr + ta._money ?? 0;
                            qtsr = qtsr + ta._money ?? 0;
                            break;
                        case "YW-JS-GZ-GFC":
                            zsfc = zsfc + ta._money ?? 0;
                            break;
                        case "YW-JS-MD":
                            md = md + ta._money ?? 0;
                            qtsr = qtsr + ta._money ?? 0;
                            break;
                        case "YW-JS-ZP":
                            zp = zp + ta._money ?? 0;
                            qtsr = qtsr + ta._money ?? 0;
                            break;
                        case "YW-JS-DJJ":
                            djj = djj + ta._money ?? 0;
                            qtsr = qtsr + ta._money ?? 0;
                            break;
                        // THIRD also feeds only other.
                        case "YW-JS-GZ-THIRD":
                            third = third + ta._money ?? 0;
                            break;
                        // Any other code starting with YW-JS-SK adds to cz and qtsr, and any other
                        // code starting with YW-JS-TK subtracts. Every remaining code leaves all
                        // totals unchanged.
                        default:
                            //其他收款
                            if (ta._business_type .StartsWith("YW-JS-SK"))
                            {
                                cz = cz + ta._money ?? 0;
                                qtsr = qtsr + ta._money ?? 0;
                            }
                            //退款
                            else if(ta._business_type .StartsWith("YW-JS-TK"))
                            {
                                cz = cz - ta._money ?? 0;
                                qtsr = qtsr - ta._money ?? 0;
                            }
                            break;
                    }
                }
            }

            // Worked example: FF-QRZ 300, XF-CY 50 and YJ-XJ 500 give zxf = 350 and zsk = 500.
            var zxf = totalXf + totalFf;//应收
            var other = zscg + zsfc + third;
            var zsk = srJxj + srYhk + srHykCard + qtsr;//实收
            var zskLessZxf = zsk - zxf;
            // The balance is received money minus charges minus other. In the example, other is 0,
            // so ye = 500 - 350 - 0 = 150.
            var ye = zskLessZxf - other;
            return new AccountStatistics
            {
                Zxf = zxf == null ? 0 : zxf,//消费
                Zsk = zsk == null ? 0 : zsk,//收款
                Ye = -ye.Value,
                OtherReceivables = other
            };
        }

        /// <summary>
        /// Stores the chosen order in selectedItemDg, passes it to ShowImage, and then sets IsBusy
        /// to true.
        /// </summary>
        public void QueryBySelectOrder(AccountsOrder itemDg)
        {
            selectedItemDg = itemDg;
            ShowImage(itemDg);
            IsBusy = true;
        }
    }
}
