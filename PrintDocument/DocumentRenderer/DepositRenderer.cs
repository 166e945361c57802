/*
 * Fills a deposit receipt from a DepositPrintModel, branching on the customized list type. With no
 * customized type, service guides go into the "seviceGuides" section: merged into one paragraph
 * cut to 250 characters for the "A4 1/3" size, or one paragraph per guide otherwise. "PrintTY" and
 * "ZDY_MC" both take the first space-separated token of Deposit as Money and pass it with the
 * model to CommonFuncs.GetNumInMoney. "PrintTY" also splits the print time into year, month and
 * day. Neither of these two branches touches the document.
 */
using System;
using System.Windows.Documents;
using PrintDocument.PrintModel;
using Common;
namespace PrintDocument.DocumentRenderer
{
    /// <summary>
    /// 押金打印类
    /// </summary>
    public class DepositRenderer:IDocumentRenderer
    {
        /// <summary>
        /// 渲染单据
        /// </summary>
        /// <param name="doc">单据</param>
        /// <param name="data">单据属性</param>
        public void Render(FlowDocument doc, object data)
        {
           DepositPrintModel checkInMod = data as DepositPrintModel;
           string localSettingListType = Common.LocalConfigProperties.GetLocalSettingCustomizedListType(); 
            #region 控制服务指南的字数
            Section sc = doc.FindName("seviceGuides") as Section;
            // Cap for the merged guide text, 50 characters lower than the check-in receipt's 300.
            int limitLength = 250;
            int len = 0;
            string serviceGuidesTemp = null;
            string result = null;
            string sizeType = Common.LocalConfigProperties.GetLocalSettingListType();
            #endregion

            #region 默认
            if (string.IsNullOrWhiteSpace(localSettingListType))
            {
                if (sizeType == "A4 1/3")
                {

                    // Uses the same running-length cut as the check-in receipt. With guides of
                    // 100, 100 and 80 characters, len reaches 280, so result becomes the first 250
                    // characters of the joined text.
                    foreach (string temp in checkInMod.ServiceGuides)
                    {
                        len += temp.Length;
                        serviceGuidesTemp += temp;
                        result = serviceGuidesTemp;
                        if (len > limitLength)
                        {
                            result = serviceGuidesTemp.Substring(0, limitLength);
                        }
                    }
                    Paragraph serviceGuidePara = new Paragraph(new Run(result));
                    sc.Blocks.Add(serviceGuidePara);
                    return;
                }
                else
                {
                    foreach (string temp in checkInMod.ServiceGuides)
                    {
                        Paragraph serviceGuidePara = new Paragraph(new Run(temp));
                        sc.Blocks.Add(serviceGuidePara);
                    }
                }
            }
            #endregion
            else
            {
                #region 天津
                if (!string.IsNullOrWhiteSpace(localSettingListType) && "PrintTY".Equals(localSettingListType))
                {
                    // PrintTime is read by fixed positions and must follow a "yyyy-MM-dd" layout:
                    // characters 0–3 give the year, 5–6 the month and 8–9 the day. A string
                    // shorter than 10 characters makes Substring throw.
                    checkInMod.Year = checkInMod.PrintTime.Substring(0, 4);
                    checkInMod.Month = checkInMod.PrintTime.Substring(5, 2);
                    checkInMod.Day = checkInMod.PrintTime.Substring(8, 2);
                    // Only the part of Deposit before the first space is kept; for example, "500
                    // 元" gives "500". That same token fills both ZDYDeposit and Money.
                    string[] deposit = checkInMod.Deposit.Split(' ');
                    checkInMod.ZDYDeposit = deposit[0];
                    string[] money = checkInMod.Deposit.Split(' ');
                    checkInMod.Money = Convert.ToString(money[0]);

                    CommonFuncs.GetNumInMoney(Convert.ToString(checkInMod.Money), checkInMod);
                }
                #endregion
                #region 郑州
                else if (!string.IsNullOrWhiteSpace(localSettingListType) && "ZDY_MC".Equals(localSettingListType))
                {
                    // The "ZDY_MC" branch sets Money the same way as "PrintTY" but leaves Year,
                    // Month and Day unset.
                    string[] money = checkInMod.Deposit.Split(' ');
                    checkInMod.Money = Convert.ToString(money[0]);
                    CommonFuncs.GetNumInMoney(Convert.ToString(checkInMod.Money), checkInMod);
             }
                #endregion
            }
        }
    }
}
