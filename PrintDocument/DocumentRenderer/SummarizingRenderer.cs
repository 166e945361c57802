/*
 * Fills a team checkout receipt from a TeamSummarizingPrintModel. It appends one row per
 * consumption entry to the "billList" row group, with cells for time, business item, count and
 * payment. How the time cell is written depends on each entry's PrintFormat.
 */
using System;
using System.Windows.Documents;
using PrintDocument.PrintModel;

namespace PrintDocument.DocumentRenderer
{
    /// <summary>
    /// 团队结账回执单类
    /// </summary>
    public class SummarizingRenderer : IDocumentRenderer
    {
        /// <summary>
        /// 渲染单据
        /// </summary>
        /// <param name="doc">单据</param>
        /// <param name="data">单据属性</param>
        /// 
        public void Render(FlowDocument doc, object data)
        {
            TeamSummarizingPrintModel sumMod = data as TeamSummarizingPrintModel;
            TableRowGroup billList = doc.FindName("billList") as TableRowGroup;
            foreach (BillInfo Bil in sumMod.ConsumeList)
            {
                TableRow row = new TableRow();
                TableCell cell = new TableCell();
                //统一账单时间的格式2011-09-27 08:42 改为 09-27 08:42
                if (!string.IsNullOrWhiteSpace(Bil.Time))
                {
                    // For PrintFormat "76", "76_L" or "76_R", Substring(5, 5) keeps characters
                    // 5–9. For "2011-09-27 08:42" that gives "09-27", without the hour. Any other
                    // format shows the full time text.
                    if (Bil.PrintFormat.Equals("76") || Bil.PrintFormat.Equals("76_L") || Bil.PrintFormat.Equals("76_R"))
                    {
                        cell = new TableCell(new Paragraph(new Run(Bil.Time.Substring(5, 5))));
                        row.Cells.Add(cell);
                    }
                    else
                    {
                        cell = new TableCell(new Paragraph(new Run(Bil.Time)));
                        row.Cells.Add(cell);
                    }

                }
                cell = new TableCell(new Paragraph(new Run(Bil.BusinessItem)));
                row.Cells.Add(cell);

                cell = new TableCell(new Paragraph(new Run(Bil.Count)));
                row.Cells.Add(cell);

                cell = new TableCell(new Paragraph(new Run(Bil.Payment.ToString())));
                row.Cells.Add(cell);
                billList.Rows.Add(row);
            }
        }
    }
}
