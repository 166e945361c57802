using Model.HotelModels;
using Common.ViewModelBase;
using Model.UserModels;

namespace Reception.ViewModel
{
    public partial class AccountsProcessVm : BaseViewModel
    {
        public AccountStatistics GetSelectedAccoutsBalance()
        {
            float? ss1 = 0f, ss2 = 0f, ss3 = 0f, ss5 = 0f, ss6 = 0f, ss7 = 0f, ss9 = 0f, ss10 = 0f, ss11 = 0f,
                ss12 = 0f, ss13 = 0f, ss14 = 0f, ss15 = 0f, ss16 = 0f, ss17 = 0f, ss18 = 0f, ss19 = 0f, ss20 = 0f, ss21 = 0f, ss22 = 0f, ss24 = 0f;

            foreach (Accounts ta in SelectedAccountsItems)
            {
                if (!(AccountsOrders.GroupMark == "2" && AccountsOrders._name != "团队总账务" && ta.IsMalePay == "是"))
                {
                    switch(ta._business_type)
                    {
                        case "YW-SR-FF-QRZ":
                        case "YW-SR-FF-BRZ":
                        case "YW-SR-FF-ZD":
                        case "YW-SR-FF-FFZK":
                        case "YW-SR-FF-JCF":
                            ss1 = ss1 + ta._money ?? 0;
                            break;

                        case "YW-SR-XF-KFB":
                        case "YW-SR-XF-PC":
                        case "YW-SR-XF-HY":
                        case "YW-SR-XF-DH":
                        case "YW-SR-XF-KL":
                        case "YW-SR-XF-QT":
                            ss2 = ss2 + ta._money ?? 0;
                            break;

                        case "YW-SR-XF-CY":
                            ss3 = ss3 + ta._money ?? 0;
                            ss2 = ss2 + ta._money ?? 0;
                            break;

                        case "YW-JS-TK-XJ":
                            ss5 = ss5 - ta._money ?? 0;
                            break;
                        case "YW-JS-TK-YHK":
                            ss6 = ss6 - ta._money ?? 0;
                            break;

                        case "YW-JS-YJ-XJ":
                            ss5 = ss5 + ta._money ?? 0;
                            ss7 = ss7 + ta._money ?? 0;
                            break;
                        case "YW-JS-YJ-YHK":
                            ss6 = ss6 + ta._money ?? 0;
                            ss7 = ss7 + ta._money ?? 0;
                            break;
                        case "YW-JS-YJ-YSQ":
                            ss9 = ss9 + ta._money ?? 0;
                            ss7 = ss7 + ta._money ?? 0;
                            break;
                        case "YW-JS-YJ-HYDB":
                            ss10 = ss10 + ta._money ?? 0;
                            ss7 = ss7 + ta._money ?? 0;
                            break;

                        case "YW-JS-SK-XJ":
                            ss5 = ss5 + ta._money ?? 0;
                            break;
                        case "YW-JS-SK-YHK":
                            ss6 = ss6 + ta._money ?? 0;
                            break;
                        case "YW-JS-SK-HYK":
                            ss11 = ss11 + ta._money ?? 0;
                            break;

                        case "YW-JS-GZ-DW":
                            ss12 = ss12 + ta._money ?? 0;
                            ss13 = ss13 + ta._money ?? 0;
                            break;
                        case "YW-JS-GZ-ZJ":
                            ss14 = ss14 + ta._money ?? 0;
                            ss13 = ss13 + ta._money ?? 0;
                            break;
                        case "YW-JS-GZ-GRR":
                            ss16 = ss16 + ta._money ?? 0;
                            ss13 = ss13 + ta._money ?? 0;
                            break;
                        case "YW-JS-GZ-GRC":
                            ss17 = ss17 + ta._money ?? 0;
                            break;
                        case "YW-JS-GZ-GFR":
                            ss18 = ss18 + ta._money ?? 0;
                            ss13 = ss13 + ta._money ?? 0;
                            break;
                        case "YW-JS-GZ-GFC":
                            ss19 = ss19 + ta._money ?? 0;
                            break;
                        case "YW-JS-MD":
                            ss21 = ss21 + ta._money ?? 0;
                            ss13 = ss13 + ta._money ?? 0;
                            break;
                        case "YW-JS-ZP":
                            ss22 = ss22 + ta._money ?? 0;
                            ss13 = ss13 + ta._money ?? 0;
                            break;
                        case "YW-JS-DJJ":
                            ss20 = ss20 + ta._money ?? 0;
                            ss13 = ss13 + ta._money ?? 0;
                            break;
                        case "YW-JS-GZ-THIRD":
                            ss15 = ss15 + ta._money ?? 0;
                            break;
                        default:
                            //其他收款
                            if (ta._business_type .StartsWith("YW-JS-SK"))
                            {
                                ss24 = ss24 + ta._money ?? 0;
                                ss13 = ss13 + ta._money ?? 0;
                            }
                            //退款
                            else if(ta._business_type .StartsWith("YW-JS-TK"))
                            {
                                ss24 = ss24 - ta._money ?? 0;
                                ss13 = ss13 - ta._money ?? 0;
                            }
                            break;
                    }
                }
            }

            var ss1_to_ss2 = ss2 + ss1;//应收
            var ss15_ss17_ss19 = ss17 + ss19 + ss15;
            var ss5_ss6_ss11_ss13 = ss5 + ss6 + ss11 + ss13;//实收
            var minustoalermon = ss5_ss6_ss11_ss13 - ss1_to_ss2;
            var dlp = minustoalermon - ss15_ss17_ss19;
            var result = new AccountStatistics
            {
                Zxf = ss1_to_ss2 == null ? 0 : ss1_to_ss2,//消费
                Zsk = ss5_ss6_ss11_ss13 == null ? 0 : ss5_ss6_ss11_ss13,//收款
                Ye = -dlp.Value,
                OtherReceivables = ss15_ss17_ss19
            };
            return result;
        }

        public void QueryBySelectOrder(AccountsOrder itemDg)
        {
            selectedItemDg = itemDg;
            ShowImage(itemDg);
            IsBusy = true;
        }
    }
}
