/*
 * Fills a walk-in check-in receipt, choosing its behaviour from two local settings: the customized
 * list type and the list size type. With no customized type, service guides go into the
 * "seviceGuides" section. For the "A4 1/3" size they are merged into one paragraph cut to 300
 * characters; otherwise each guide gets its own paragraph. "PrintQY" always writes one paragraph
 * per guide. "ZDY_LZC" adds nothing to the document and instead writes deposit, room money, total
 * and companion names back into the model.
 */
using System;
using System.Windows.Documents;
using PrintDocument.PrintModel;
using System.Collections.ObjectModel;
namespace PrintDocument.DocumentRenderer
{
    /// <summary>
    /// 散客入住回执单类
    /// </summary>
    public class CheckInRenderer:IDocumentRenderer
    {
        /// <summary>
        /// 渲染单据
        /// </summary>
        /// <param name="doc">单据</param>
        /// <param name="data">单据属性</param>
        public void Render(FlowDocument doc, object data)
        {
            string localSettingListType = Common.LocalConfigProperties.GetLocalSettingCustomizedListType(); 
            CheckInPrintModel checkInMod = data as CheckInPrintModel;
            #region 控制服务指南的字数

            // Character cap for the merged service-guide text on the "A4 1/3" size; len holds the
            // running character count of all guides read so far.
            int limitLength = 300;
            int len = 0;
            string serviceGuidesTemp = null;
            string result = null;
            string sizeType = Common.LocalConfigProperties.GetLocalSettingListType();

            #endregion

            if (string.IsNullOrWhiteSpace(localSettingListType))
            {
                Section sc = doc.FindName("seviceGuides") as Section;
                if (sizeType == "A4 1/3")
                {

                    // Guides are joined with no separator. Once the running length passes 300,
                    // result becomes the first 300 characters of the joined text. For example,
                    // guides of 200 and 150 characters give len 350, so the first 300 characters
                    // are kept.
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
                    // Leaves the method so that no other branch adds service-guide paragraphs
                    // after the merged one.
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
           

            #region  杭州
            else if (!string.IsNullOrWhiteSpace(localSettingListType) && "PrintQY".Equals(localSettingListType))
            {
                // The "PrintQY" layout writes every guide as a separate paragraph, with no length
                // cap.
                Section sc = doc.FindName("seviceGuides") as Section;
                foreach (string temp in checkInMod.ServiceGuides)
                {
                    Paragraph serviceGuidePara = new Paragraph(new Run(temp));
                    sc.Blocks.Add(serviceGuidePara);
                }
            }
            #endregion
            #region 郑州
            else if (!string.IsNullOrWhiteSpace(localSettingListType) && "ZDY_LZC".Equals(localSettingListType))
            {
                int price =Convert.ToInt32(checkInMod.Price);
                    // The deposit is fixed at 100 and stored as the text GetCnString returns for
                    // "100". The same 100 is added into TotalMoney below.
                    checkInMod.Deposit = Common.MoneyToString.GetCnString("100");
                    DateTime dep = DateTime.Parse(checkInMod.Departure);
                    // Nights are counted from calendar dates only, so the time of day of arrival
                    // and departure is ignored, and a same-day stay counts as one night. For
                    // example, price 200, arriving on the 1st and leaving on the 3rd, gives 2
                    // nights, Money "¥400元" and TotalMoney "¥500元".
                    var days = dep.Date - DateTime.Parse(checkInMod.Arrival).Date;
                    int num = Convert.ToInt32(days.Days);
                    if (num == 0)
                        num = 1;
                    int money = Convert.ToInt32(price) * num;
                    checkInMod.Money = "¥" + money.ToString() + "元";
                    checkInMod.TotalMoney = "¥" + Convert.ToString(100 + money) + "元";
                    // Companion guests are looked up using the order number as the check-in
                    // number. If any are found, Together is rebuilt as their names, each followed
                    // by a space. If none are found, Together keeps its earlier value.
                    ObservableCollection<Model.UserService.TUTogether> togetherModList = Model.ServiceConnect.UserConnect.SearchUTogether(new Model.UserService.TUTogether { _checkinno = checkInMod.OrderNo });
                    if (togetherModList.Count > 0)
                    {
                        // Cleared first so the model's previous Together text is not left in front
                        // of the companion names.
                        checkInMod.Together = null;
                            for (int i = 0; i < togetherModList.Count; i++)
                            {
                                checkInMod.Together = checkInMod.Together + togetherModList[i]._name + " ";
                            }
                    }
                
            }
            #endregion

        }
    }
}
