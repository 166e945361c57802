/*
 * Lists a team's consumption entries in the document's "billList" row group. Each ConsumeList
 * entry becomes a four-column row of time, business item, count and payment. The time is shortened
 * for entries whose PrintFormat is one of the 76 formats. Rows are appended in list order after
 * any rows the template already contains.
 */
using System;

using System.Linq;
using System.Windows.Documents;

namespace PrintDocument.DocumentRenderer
{
    public class TeamSummarizingRenderer : IDocumentRenderer
    {
        public void Render(System.Windows.Documents.FlowDocument doc, object data)
        {
            // Expects data to be a TeamSummarizingPrintModel and doc to contain a TableRowGroup
            // named "billList".
            PrintModel.TeamSummarizingPrintModel summarizing = data as PrintModel.TeamSummarizingPrintModel;
            TableRowGroup rowGrop = doc.FindName("billList") as TableRowGroup;


            TableRow row;
            TableCell cell;
            foreach (PrintModel.BillInfo item in summarizing.ConsumeList)
            {
                row = new TableRow();
                cell = new TableCell();

                // The 76, 76_L and 76_R formats keep only indices 5 to 9 of Time, matching the
                // detail bill's 76 layouts, so Time needs at least 10 characters. Every other
                // format prints Time unchanged. PrintFormat must be non-null, because Equals is
                // called on it.
                if (item.PrintFormat.Equals("76") || item.PrintFormat.Equals("76_L") || item.PrintFormat.Equals("76_R"))
                {
                    cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Time.Substring(5, 5))));
                    row.Cells.Add(cell);
                }
                else
                {
                    cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Time)));
                    row.Cells.Add(cell);
                }

                cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.BusinessItem)));
                row.Cells.Add(cell);

                cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Count)));
                row.Cells.Add(cell);

                // Payment is turned into text with ToString, so this column shows the value in its
                // default, culture-dependent form.
                cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Payment.ToString())));
                row.Cells.Add(cell);

                rowGrop.Rows.Add(row);

            }
            
        }
    }
}
