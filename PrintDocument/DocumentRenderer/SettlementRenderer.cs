/*
 * Fills an individual checkout receipt from a SettlementPrintModel. It appends one row per bill
 * entry to the "billList" row group, with cells for time, business item, count and payment. Rows
 * are added in the list's order, after any rows the template already holds.
 */
using System;
using PrintDocument.PrintModel;
using System.Windows.Documents;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows;
namespace PrintDocument.DocumentRenderer
{
    /// <summary>
    /// 人员结账回执单类
    /// </summary>
    public class SettlementRenderer : IDocumentRenderer
    {
        /// <summary>
        /// 渲染单据
        /// </summary>
        /// <param name="doc">单据</param>
        /// <param name="data">单据属性</param>
        /// 
        public void Render(FlowDocument doc, object data)
        {
            string t = Common.LocalConfigProperties.GetLocalSettingCustomizedListType();
            //结账回执单信息实体
            SettlementPrintModel setMod = data as SettlementPrintModel;
            TableRowGroup billList = doc.FindName("billList") as TableRowGroup;

            foreach (BillInfo Bil in setMod.BillInfoList)
            {
                TableRow row = new TableRow();
                TableCell cell = new TableCell();
                // Keeps characters 5–9 of the time, so "2011-09-27 08:42" becomes "09-27" and the
                // time of day is dropped. Every entry needs a Time of at least 10 characters, or
                // Substring throws.
                string time = Bil.Time.Substring(5, 5);
                cell = new TableCell(new Paragraph(new Run(time)));
                row.Cells.Add(cell);

                cell = new TableCell(new Paragraph(new Run(Bil.BusinessItem)));
                row.Cells.Add(cell);

                cell = new TableCell(new Paragraph(new Run(Bil.Count)));
                row.Cells.Add(cell);

                // Payment is converted with ToString, so its format follows the current culture.
                cell = new TableCell(new Paragraph(new Run(Bil.Payment.ToString())));
                row.Cells.Add(cell);
                billList.Rows.Add(row);
            }
        }
    }
}
