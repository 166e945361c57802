/*
 * Fills a goods-in receipt from a GoodsInPrintModel by appending one row per goods entry to the
 * row group named "goodslist". Each row holds name, quantity, purchase price and total price. The
 * numeric fields are turned into text with ToString, so their format follows the current culture.
 */
using PrintDocument.PrintModel;
using System.Windows.Documents;

namespace PrintDocument.DocumentRenderer
{
    /// <summary>
    /// 商品入库回执单类
    /// </summary>
    public class GoodsInRenderer:IDocumentRenderer
    {
        /// <summary>
        /// 渲染单据
        /// </summary>
        /// <param name="doc">单据</param>
        /// <param name="data">单据属性</param>
        public void Render(FlowDocument doc, object data)
        {
            GoodsInPrintModel goodsIn = data as GoodsInPrintModel;
            TableRowGroup goodsList = doc.FindName("goodslist") as TableRowGroup;
            // If GoodsList is null, no rows are added and the method simply returns.
            if (goodsIn.GoodsList != null)
            {
                foreach (BillInfo Bil in goodsIn.GoodsList)
                {
                    TableRow row = new TableRow();
                    TableCell cell = new TableCell();
                    cell = new TableCell(new Paragraph(new Run(Bil.GoodsName)));
                    row.Cells.Add(cell);
                    cell = new TableCell(new Paragraph(new Run(Bil.GoodsCount.ToString())));
                    row.Cells.Add(cell);
                    cell = new TableCell(new Paragraph(new Run(Bil.InPrice.ToString())));
                    row.Cells.Add(cell);
                    cell = new TableCell(new Paragraph(new Run(Bil.TotalPrice.ToString())));
                    row.Cells.Add(cell);
                    goodsList.Rows.Add(row);
                }
            }
        }
    }
}
