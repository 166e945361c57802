/*
 * Fills a detail-bill flow document. Render first writes the computed balance back onto the print
 * model, then finds the row group named "billList" and appends a table row for each bill entry
 * whose format it recognizes. When the locally configured customized list type is non-blank and
 * its folder holds a DetailBillDoc or TeamDetailBillDoc XAML resource, one of three custom layouts
 * builds the row. Otherwise each entry's own PrintFormat picks one of five standard layouts. Every
 * row method builds plain text cells in a fixed column order and adds the finished row at the end.
 */
using System;

using System.Linq;
using System.Windows;
using System.Windows.Documents;

namespace PrintDocument.DocumentRenderer
{
    public class DetailBillRenderer : IDocumentRenderer
    {

        #region 判断在本地资源文件中是否包含与参数名称相同的xaml文件

        /// <summary>
        /// Probes a relative pack URI by asking Application.GetResourceStream for it. The result is
        /// true whenever that call returns without throwing, and false when it throws any
        /// exception, so a malformed path also gives false.
        /// </summary>
        private bool IsContainsResource(string path)
        {
            bool flag = false;

            try
            {
                // The returned stream is not kept; the call serves only as an existence probe.
                Application.GetResourceStream(new Uri(path, UriKind.Relative));
                flag = true;
            }
            catch (Exception)
            {
                flag = false;
            }

            return flag;
        }

        #endregion

        #region 判断客户自定义打印格式
        /// <summary>
        /// 判断打印文件是否包含客户自定义文件
        /// </summary>
        /// <param name="customedPrintFormat">客户自定义打印格式</param>
        /// <returns></returns>
        private bool IsContainsCustomBill(string customedPrintFormat)
        {
            string detailBillDoc = "DetailBillDoc";
            string teamDetailbillDoc = "TeamDetailBillDoc";

            // For example, with customedPrintFormat "PrintTY" the two probed paths are
            // "/PrintDocument;component/Document/PrintTY/DetailBillDoc.xaml" and
            // "/PrintDocument;component/Document/PrintTY/TeamDetailBillDoc.xaml".
            string xamlPathNormalBillDoc = "/PrintDocument;component/Document/" + customedPrintFormat + "/"
                + detailBillDoc + ".xaml";
            string xamlPathTeamDetailbillDoc = "/PrintDocument;component/Document/" + customedPrintFormat + "/"
                + teamDetailbillDoc + ".xaml";
            // Either file is enough to treat the folder as a custom format.
            if (IsContainsResource(xamlPathNormalBillDoc) || IsContainsResource(xamlPathTeamDetailbillDoc))
            {
                return true;
            }
            return false;
        }


        #endregion


        /// <summary>
        /// Expects data to be a DetailBillPrintModel and doc to contain an element named "billList"
        /// that is a TableRowGroup. Both are obtained with as-casts, so a mismatch yields null
        /// rather than a cast exception.
        /// </summary>
        public void Render(System.Windows.Documents.FlowDocument doc, object data)
        {
            //客户自定义打印格式
            string customizedListType = Common.LocalConfigProperties.GetLocalSettingCustomizedListType();
            
            PrintModel.DetailBillPrintModel detail = data as PrintModel.DetailBillPrintModel;

            detail.Balance = (Convert.ToDouble(detail.TotalReceipts) - Convert.ToDouble(detail.TotalConsumption) - Convert.ToDouble(detail.OtherTotal)).ToString();


            // FindName searches the document's name scope, so the XAML template loaded into doc
            // decides whether this element exists.
            TableRowGroup rowGrop = doc.FindName("billList") as TableRowGroup;

            // The custom-format decision depends only on the configuration and the resources, not
            // on the entry, so every entry takes the same branch. The resource probe is still
            // repeated on each pass.
            foreach (PrintModel.BillInfo item in detail.BillInfoList)
            {
                //若存在自定义格式 && 是自定义文件，按照自定义方式打印
                if (!string.IsNullOrWhiteSpace(customizedListType) && IsContainsCustomBill(customizedListType))
                {
                    // Only PrintTY, PrintQY and PrintFQ have layouts here. Any other custom type
                    // whose folder passes the resource check adds no row for the entry, because
                    // the continue below also skips the standard formats.
                    switch (customizedListType)
                    {
                        case "PrintTY":
                            RenderPrintTY(rowGrop, item);
                            break;
                        case "PrintQY":
                            RenderPrintQY(rowGrop, item);
                            break;
                        case "PrintFQ":
                            RenderPrintFQ(rowGrop, item);
                            break;
                    }
                    // Skips the standard-format switch so that an entry handled as custom is never
                    // added a second time.
                    continue;
                }

                //非自定义打印文件
                switch (item.PrintFormat)
                {
                    // Each entry's own PrintFormat chooses the layout, so entries in one bill may
                    // use different layouts. String cases are matched ordinally and
                    // case-sensitively, and an unmatched format adds no row.
                    case "One_ThirdA4":
                        RenderOne_ThirdA4(rowGrop, item);
                        break;
                    case "HalfA4":
                        RenderHalfA4(rowGrop, item);
                        break;
                    case "76_R":
                        Render76_R(rowGrop, item);
                        break;
                    case "76_L":
                        Render76_L(rowGrop, item);
                        break;
                    case "76":
                        Render76(rowGrop, item);
                        break;
                }


            }

        }

        /// <summary>
        /// 自定义格式（PrintTY）打印文件
        /// </summary>
        /// <param name="rowGrop"></param>
        /// <param name="item"></param>
        private static void RenderPrintTY(TableRowGroup rowGrop, PrintModel.BillInfo item)
        {
            TableRow row = new TableRow();
            TableCell cell = new TableCell();

            // Four columns: room number, business item, details and amount.
            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.RoomNo)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.BusinessItem)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.BusinessDetails)));
            row.Cells.Add(cell);

            // Only this layout prefixes the amount with the "￥" sign. A null Money still yields
            // the bare sign, because string concatenation treats null as empty.
            string itemMoney = "￥" + item.Money;
            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(itemMoney)));
            row.Cells.Add(cell);

            rowGrop.Rows.Add(row);
        
        }
        /// <summary>
        /// 自定义格式（PrintQY）打印文件
        /// </summary>
        /// <param name="rowGrop"></param>
        /// <param name="item"></param>
        private static void RenderPrintQY(TableRowGroup rowGrop, PrintModel.BillInfo item)
        {
            TableRow row = new TableRow();
            TableCell cell = new TableCell();

            // Seven columns in the same order as the One_ThirdA4 and HalfA4 layouts: time, room,
            // item, details, count, amount and operator.
            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Time)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.RoomNo)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.BusinessItem)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.BusinessDetails)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Count)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Money)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Operator)));
            row.Cells.Add(cell);

            rowGrop.Rows.Add(row);
        }

        /// <summary>
        /// 自定义格式（PrintFQ）打印文件
        /// </summary>
        /// <param name="rowGrop"></param>
        /// <param name="item"></param>
        private static void RenderPrintFQ(TableRowGroup rowGrop, PrintModel.BillInfo item)
        {
            TableRow row = new TableRow();
            TableCell cell = new TableCell();
            
            // Four columns: time, details, amount and item. Here the details column comes before
            // the item column.
            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Time)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.BusinessDetails)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Money)));
            // Only the amount cell is centred. TextAlignment set on the cell applies to the
            // paragraph it contains.
            cell.TextAlignment = TextAlignment.Center;
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.BusinessItem)));
            row.Cells.Add(cell);

            rowGrop.Rows.Add(row);
        }

        /// <summary>
        /// Seven-column row: time in full, room, business item, details, count, amount and
        /// operator.
        /// </summary>
        private static void RenderOne_ThirdA4(TableRowGroup rowGrop, PrintModel.BillInfo item)
        {
            TableRow row = new TableRow();
            TableCell cell = new TableCell();

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Time)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.RoomNo)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.BusinessItem)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.BusinessDetails)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Count)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Money)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Operator)));
            row.Cells.Add(cell);

            rowGrop.Rows.Add(row);
        }

        /// <summary>
        /// Produces the same columns in the same order as RenderOne_ThirdA4.
        /// </summary>
        private static void RenderHalfA4(TableRowGroup rowGrop, PrintModel.BillInfo item)
        {
            TableRow row = new TableRow();
            TableCell cell = new TableCell();

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Time)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.RoomNo)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.BusinessItem)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.BusinessDetails)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Count)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Money)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Operator)));
            row.Cells.Add(cell);

            rowGrop.Rows.Add(row);
        }


        /// <summary>
        /// Five-column row for the 76 layouts: short time, item or detail text, room, count and
        /// amount.
        /// </summary>
        private static void Render76_R(TableRowGroup rowGrop, PrintModel.BillInfo item)
        {
            TableRow row = new TableRow();
            TableCell cell = new TableCell();

            // Substring(5, 5) keeps the characters at indices 5 to 9. For a value shaped like
            // "yyyy-MM-dd HH:mm" this is the "MM-dd" part. Time must be at least 10 characters
            // long, or Substring throws ArgumentOutOfRangeException.
            string Time = item.Time.Substring(5, 5);
            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(Time)));
            row.Cells.Add(cell);

            // For these seven categories the detail text is printed in place of the category name,
            // and any other item prints its category. Equals compares ordinally, so the text must
            // match exactly.
            if (item.BusinessItem.Equals("客房吧")
            || item.BusinessItem.Equals("赔偿")
            || item.BusinessItem.Equals("会议")
            || item.BusinessItem.Equals("电话")
            || item.BusinessItem.Equals("餐饮")
            || item.BusinessItem.Equals("康乐")
            || item.BusinessItem.Equals("其他商品消费"))
            {
                cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.BusinessDetails)));
            }
            else
            {
                cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.BusinessItem)));
            }
            row.Cells.Add(cell);

            // Room, count and amount follow, giving five cells in total.
            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.RoomNo)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Count)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Money)));
            row.Cells.Add(cell);

            rowGrop.Rows.Add(row);
        }


        /// <summary>
        /// Builds exactly the same cells as Render76_R, including the shortened time and the
        /// category-to-detail substitution.
        /// </summary>
        private static void Render76_L(TableRowGroup rowGrop, PrintModel.BillInfo item)
        {
            TableRow row = new TableRow();
            TableCell cell = new TableCell();
            // The same rule as in Render76_R applies: Time needs at least 10 characters.
            string Time = item.Time.Substring(5, 5);
            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(Time)));
            row.Cells.Add(cell);

            if (item.BusinessItem.Equals("客房吧")
            || item.BusinessItem.Equals("赔偿")
            || item.BusinessItem.Equals("会议")
            || item.BusinessItem.Equals("电话")
            || item.BusinessItem.Equals("餐饮")
            || item.BusinessItem.Equals("康乐")
            || item.BusinessItem.Equals("其他商品消费"))
            {
                cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.BusinessDetails)));
            }
            else
            {
                cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.BusinessItem)));
            }
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.RoomNo)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Count)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Money)));
            row.Cells.Add(cell);

            rowGrop.Rows.Add(row);
        }


        /// <summary>
        /// Builds exactly the same cells as Render76_R and Render76_L.
        /// </summary>
        private static void Render76(TableRowGroup rowGrop, PrintModel.BillInfo item)
        {
            TableRow row = new TableRow();
            TableCell cell = new TableCell();

            // Keeps indices 5 to 9 of Time, so the same length rule applies.
            string Time = item.Time.Substring(5, 5);
            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(Time)));
            row.Cells.Add(cell);

            // Uses the same seven-category list as the other 76 layouts. Any change here has to be
            // repeated in all three methods to keep them consistent.
            if (item.BusinessItem.Equals("客房吧")
            || item.BusinessItem.Equals("赔偿")
            || item.BusinessItem.Equals("会议")
            || item.BusinessItem.Equals("电话")
            || item.BusinessItem.Equals("餐饮")
            || item.BusinessItem.Equals("康乐")
            || item.BusinessItem.Equals("其他商品消费"))
            {
                cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.BusinessDetails)));
            }
            else
            {
                cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.BusinessItem)));
            }
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.RoomNo)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Count)));
            row.Cells.Add(cell);

            cell = new TableCell(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(item.Money)));
            row.Cells.Add(cell);

            rowGrop.Rows.Add(row);
        }
    }
}
