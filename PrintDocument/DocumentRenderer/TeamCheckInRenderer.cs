/*
 * Fills a team check-in receipt from a CheckInPrintModel. Each service guide becomes a paragraph
 * in the "seviceGuides" section, and each room entry becomes a three-cell row (type, number,
 * count) in the "typeList" row group. The rows match the agreement check-in receipt apart from the
 * money column. Unlike the reservation receipt, it does not check for a null room list.
 */
using System;
using System.Windows.Documents;
using PrintDocument.PrintModel;

namespace PrintDocument.DocumentRenderer
{
    /// <summary>
    /// 团队入住回执单类
    /// </summary>
    public class TeamCheckInRenderer:IDocumentRenderer
    {

        /// <summary>
        /// 渲染单据
        /// </summary>
        /// <param name="doc">单据</param>
        /// <param name="data">单据属性</param>
        public void Render(FlowDocument doc, object data)
        {
            CheckInPrintModel checkInMod = data as CheckInPrintModel;
            Section sc = doc.FindName("seviceGuides") as Section;
            foreach (string temp in checkInMod.ServiceGuides)
            {
                Paragraph serviceGuidePara = new Paragraph(new Run(temp));
                sc.Blocks.Add(serviceGuidePara);
            }

            TableRowGroup typeList = doc.FindName("typeList") as TableRowGroup;
            // Rows are appended in the list's order, after any rows the template already holds.
            foreach (BillInfo Bil in checkInMod.RoomInfoList)
            {
                TableRow row = new TableRow();
                TableCell cell = new TableCell();
                cell = new TableCell(new Paragraph(new Run(Bil.RoomType)));
                row.Cells.Add(cell);
                cell = new TableCell(new Paragraph(new Run(Bil.RoomNo)));
                row.Cells.Add(cell);
                cell = new TableCell(new Paragraph(new Run(Bil.Count)));
                row.Cells.Add(cell);
                typeList.Rows.Add(row);
            }
        }
    }
}
