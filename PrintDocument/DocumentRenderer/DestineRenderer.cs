/*
 * Fills a reservation receipt from a DestinePrintModel. Each service-guide string becomes a
 * paragraph in the "seviceGuides" section, and each room entry becomes a three-cell row (room
 * type, room number, count) in the "typeList" row group. Unlike the agreement check-in receipt,
 * the rows have no money column.
 */
using PrintDocument.PrintModel;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Media.TextFormatting;
namespace PrintDocument.DocumentRenderer
{
    /// <summary>
    /// 预订回执单类
    /// </summary>
    public class DestineRenderer : IDocumentRenderer
    {
        /// <summary>
        /// 渲染单据
        /// </summary>
        /// <param name="doc">单据</param>
        /// <param name="data">单据属性</param>
        public void Render(FlowDocument doc, object data)
        {
            DestinePrintModel dest = data as DestinePrintModel;
            Section sc = doc.FindName("seviceGuides") as Section;
            foreach (string temp in dest.ServiceGuides)
            {
                Paragraph serviceGuidePara = new Paragraph(new Run(temp));
                sc.Blocks.Add(serviceGuidePara);
            }

            TableRowGroup typeList = doc.FindName("typeList") as TableRowGroup;

            // If RoomInfoList is null, the table keeps only the rows the template already has,
            // while the service guides above are still written.
            if (dest.RoomInfoList != null)
            {
                foreach (BillInfo Bil in dest.RoomInfoList)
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
}
