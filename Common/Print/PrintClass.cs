/*
 * Prints a receipt or report from an XML layout template in the Print folder under the
 * application's start-up path, optionally through a print-preview dialog. ConvertToDic loads the
 * template into static fields and fills Dic with values for each Variable node, taken from the
 * given models by reflection, then starts printing at once. The PrintPage handler orders the
 * template's top-level nodes by Y and draws Constant text, Variable values from Dic, Line nodes
 * and a LoopStart block that prints one row per item in List. The static row index and flag hold
 * pagination state between pages of an A4 print. IsPrint reads system constants to decide whether
 * and how printing should happen.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Xml;
using Model;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserService;
using Common.ShowWindow;
using System.Windows.Forms;

namespace Common.Print
{
    public class PrintClass
    {
        /// <summary>
        /// Static, so every instance prints from whichever template ConvertToDic loaded most
        /// recently; the page handler reads Element, not a per-instance copy.
        /// </summary>
        private static XmlDocument doc = new XmlDocument();
        private static XmlElement Element;
        /// <summary>
        /// Keys are the template's Variable Value strings; the page handler draws Convert.ToString
        /// of the matching value, or an empty string when a key is missing.
        /// </summary>
        public Dictionary<string, object> Dic = new Dictionary<string, object>();
        /// <summary>
        /// Source of the LoopStart rows; the caller must fill it before ConvertToDic, because that
        /// call prints immediately.
        /// </summary>
        public  ObservableCollection<object> List = new ObservableCollection<object>();
        private static PrintDocument prdoc;
        private string Paper = string.Empty;
        /// <summary>
        /// Index into List of the first row still to print; set when an A4 page fills up and read
        /// as the loop start on the next page.
        /// </summary>
        private static int fenyerow = 0;
        /// <summary>
        /// True while a continuation page is being drawn; it suppresses the top-level Constant,
        /// Variable and Line nodes until a row fits on the page again.
        /// </summary>
        private static bool isfenyeflag = false;
        private static int linefeed = 0;
        /// <summary>
        /// Prefills fixed keys from the current user and hotel. ConvertToDic adds a model property
        /// only when its key is absent, so these entries are never replaced by properties of the
        /// same name.
        /// </summary>
        public PrintClass()
        {
            Dic.Add("_print_time", DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
            Dic.Add("_hotel_name", User.GetHotel()._name);
            Dic.Add("_employee", User.GetUser()._name);
            Dic.Add("know", GetKnow());
            Dic.Add("_hotel_tel", User.GetHotel()._tel);
            Dic.Add("_hotel_address", User.GetHotel()._address);
        }
        /// <summary>
        /// Returns the first value of the first system constant with the PRINTKNOW code, or an
        /// empty string when none exists.
        /// </summary>
        private string GetKnow()
        {
            var systemConstants = HotelConnect.SearchHSysConstant(new THSysConstant { _code = Constants.PRINTKNOW });
            if (systemConstants.Any())
            {
                var systemConstant = systemConstants[0];
                return systemConstant._first_value;
            }
            return "";
        }
        #region 打印Dic封装        
        /// <summary>
        /// The template file name is relative to the Print folder. When several models carry a
        /// matching property, the first model in modelist supplies the value, because later matches
        /// find the key already present.
        /// </summary>
        public void ConvertToDic(string XmlName, string _title, List<object> modelist)
        {
            // A blank name returns without loading a template or printing anything.
            if(string.IsNullOrWhiteSpace(XmlName))
            {
                return;
            }
            doc.Load(Application.StartupPath + "\\Print\\" + XmlName);
            Element = doc.DocumentElement;
            foreach (XmlNode child in Element.ChildNodes)
            {
                if (child.Name.Equals("Variable"))
                {
                    // _title is added directly from the argument rather than from any model.
                    if(child.Attributes["Value"].Value.Equals("_title"))
                    {
                        Dic.Add(child.Attributes["Value"].Value, _title);
                    }
                    foreach (var model in modelist)
                    {
                        foreach (PropertyInfo p in model.GetType().GetProperties())
                        {
                            // A dotted Value such as "TRRoom._room_no" names a type and a
                            // property; a plain Value names only a property, which any model may
                            // supply.
                            string[] child_value = child.Attributes["Value"].Value.Split('.');
                            if (child_value.Count() > 1)
                            {
                                // The type part is compared against each dot-separated segment of
                                // the model's full type name, so "TRRoom" matches
                                // Model.RoomService.TRRoom, and the property part must equal the
                                // property name exactly.
                                if (model.GetType().ToString().Split('.').Contains(child_value[0]) && child_value[1].Equals(p.Name))
                                {
                                    var value = p.GetValue(model, null);
                                    var dic_item = Dic.FirstOrDefault(d => d.Key.Equals(child.Attributes["Value"].Value));
                                    // FirstOrDefault on a dictionary returns a default pair with a
                                    // null Key when nothing matches, so a blank Key here means the
                                    // entry is not yet present.
                                    if (string.IsNullOrWhiteSpace(dic_item.Key))
                                    {
                                        Dic.Add(child.Attributes["Value"].Value, value);
                                    }
                                }
                            }
                            else
                            {
                                if (child.Attributes["Value"].Value.Equals(p.Name))
                                {
                                    if (string.IsNullOrWhiteSpace(Dic.FirstOrDefault(d => d.Key.Equals(child.Attributes["Value"].Value)).Key))
                                    {
                                        object value = p.GetValue(model, null);
                                        // Maps the stored sex code to display text: 1 gives XBN, 2
                                        // gives XBV, and any other value gives XBWZ.
                                        if (p.Name.Equals("_sex"))
                                        {
                                            if (value.Equals(1))
                                                value = Constants.XBN;
                                            else if (value.Equals(2))
                                                value = Constants.XBV;
                                            else
                                                value = Constants.XBWZ;
                                        }
                                        else if (p.Name.Equals("_createtime"))
                                        {
                                            // Creation times are reformatted to minute precision,
                                            // matching the _print_time format.
                                            value = Convert.ToDateTime(value).ToString("yyyy-MM-dd HH:mm");
                                        }
                                        Dic.Add(child.Attributes["Value"].Value, value);
                                    }
                                }
                            }

                        }
                    }

                }
            }
            // Printing starts here, so Dic and List must be complete before this call returns
            // control to the template loop.
            PrintStart();
        }
        #endregion

        #region LoopPrint方法
        /// <summary>
        /// 根据类对象打印
        /// </summary>
        private void PrintStart()
        {
            // A new document is created for each print, and handlers are attached only to it, so
            // earlier documents keep no listeners.
            prdoc = new PrintDocument();
            prdoc.PrinterSettings.PrintToFile = false;
            prdoc.DefaultPageSettings.Landscape = false;
            // Resets the pagination state at the start of every print job, including the run that
            // a preview dialog triggers, so each job begins at row 0 with headers drawn.
            prdoc.BeginPrint += (s, e) => { fenyerow = 0; isfenyeflag = false; };
            prdoc.PrintPage += printDocument_PrintPage;
            // First throws when no PRINTYL constant exists, so the system must define one for
            // printing to work.
            var systemConstant = HotelConnect.SearchHSysConstant(new THSysConstant { _code = Constants.PRINTYL }).First();
            // When the constant equals PRINTYLTRUE, the job is shown in a modal preview dialog,
            // and printing from there is left to the user; otherwise it goes straight to the
            // default printer.
            if (systemConstant._first_value.Equals(Constants.PRINTYLTRUE))
            {
                PrintPreviewDialog dialog = new PrintPreviewDialog()
                {
                    Document = prdoc,
                    Width = 500,
                    Height = 800,
                };
                dialog.ShowDialog();
                return;
            }
            prdoc.Print();
            return;
        }
        /// <summary>
        /// 打印方法
        /// </summary>
        private  void printDocument_PrintPage(object sender, PrintPageEventArgs ev)
        {
            //是否A4纸张
            bool isA4 = Element.Attributes["Paper"].Value.Equals("A4");
            //行间距
            int padding = 0;
            // Row height is 15 for A4 templates and 14 for all others; it advances every loop row
            // and every wrapped line.
            padding += Element.Attributes["Paper"].Value.Equals("A4") ? 15 : 14;
            var loopstart = Element.SelectSingleNode("LoopStart");
            System.Windows.Rect rect = new System.Windows.Rect();
            // The LoopStart bounds are used only for Bottom, which repositions content below the
            // loop on continuation pages.
            if (loopstart != null)
                rect = new System.Windows.Rect(Convert.ToInt32(loopstart.Attributes["X"].Value), Convert.ToInt32(loopstart.Attributes["Y"].Value), Convert.ToDouble(loopstart.Attributes["Width"].Value), Convert.ToDouble(loopstart.Attributes["Height"].Value));
            //重新定位的Y值
            Point point = new Point(0, 0);
            // A non-zero point.Y marks the LoopStart position; nodes whose Y lies below it are
            // pushed down by the height the rows have taken.
            if (loopstart != null)
                point.Y = Convert.ToInt32(loopstart.Attributes["Y"].Value);
            //新增 每行的Y加的值
            Point newpoint = new Point(0, 0);
            // Every top-level node needs a numeric Y attribute. Drawing in Y order ensures that
            // nodes below LoopStart are drawn after newpoint.Y has grown by the printed rows'
            // height.
            var xmlNodes = from node in Element.ChildNodes.Cast<XmlNode>()
                           orderby Convert.ToInt32(node.Attributes["Y"].Value)
                           select node;
            foreach (var child in xmlNodes)
            {
                if (child.Name.Equals("Constant") || child.Name.Equals("Variable"))
                {
                    string val = string.Empty;
                    if (child.Name.Equals("Constant"))
                        val = child.Attributes["Value"].Value;
                    else
                    {
                        string key = child.Attributes["Value"].Value;
                        if (Dic.ContainsKey(key))
                        {
                            val = Convert.ToString(Dic[key]);
                        }
                    }
                    Font font = new Font("宋体", Convert.ToInt32(child.Attributes["FontSize"].Value), child.Attributes["Bold"].Value.Equals("0") ? FontStyle.Regular : FontStyle.Bold);
                    Brush brush = new SolidBrush(Color.Black);
                    Point point1 = new Point(Convert.ToInt32(child.Attributes["X"].Value), Convert.ToInt32(child.Attributes["Y"].Value));
                    // For example, with LoopStart at Y 200, three rows of padding 15 and no
                    // wrapping, newpoint.Y is 45, so a footer at Y 300 is drawn at 345; nodes
                    // above 200 stay in place.
                    if (point.Y != 0)
                    {
                        if (point1.Y > point.Y)
                        {
                            point1.Y = point1.Y+newpoint.Y;
                        }
                    }
                    if (!isfenyeflag)
                    {
                        if (fenyerow != 0 && point.Y != 0 && point1.Y > point.Y)
                        {
                            // On a later page of a paginated job, a node below the loop is instead
                            // placed at newpoint.Y + (its Y − rect.Bottom) + 36, relative to this
                            // page's rows rather than to the template position.
                            point1.Y = newpoint.Y + Convert.ToInt32(Convert.ToDouble(child.Attributes["Y"].Value) - rect.Bottom) + 36;
                        }
                        SizeF sizeF = ev.Graphics.MeasureString(val, font);
                        // Text at least as wide as the node's Width is drawn into a rectangle of
                        // that width, so it breaks there instead of running past the column.
                        if(sizeF.Width>=Convert.ToDouble(child.Attributes["Width"].Value))
                        {

                            var rect1 = new RectangleF(point1.X, point1.Y, (int)Convert.ToDouble(child.Attributes["Width"].Value), 0);
                            ev.Graphics.DrawString(val, font, brush, rect1);
                        }
                        else
                            ev.Graphics.DrawString(val, font, brush, point1);
                    }
                }
                // LoopStart is handled after the text check, so its own Y attribute only sets the
                // header row position.
                if (child.Name.Equals("LoopStart"))
                {
                    Brush brush1 = new SolidBrush(Color.Black);
                    Point point1 = new Point();
                    // Continuation pages draw the header at Y 20, at the top of the page, instead
                    // of at the template position.
                    if (!isfenyeflag)
                    {
                        point1.Y = Convert.ToInt32(child.Attributes["Y"].Value);
                    }
                    else
                    {
                        point1.Y = 20;
                    }
                    int wrappedHeight = 0;
                    // The LoopStart's Constant children form the column header line; its Variable
                    // children are the per-row columns.
                    foreach (XmlNode child_child in child.ChildNodes)
                    {
                        if (child_child.Name.Equals("Constant"))
                        {
                            Font font = new Font("宋体", Convert.ToInt32(child_child.Attributes["FontSize"].Value), child_child.Attributes["Bold"].Value.Equals("0") ? FontStyle.Regular : FontStyle.Bold);
                            Point child_child_point = new Point(Convert.ToInt32(child_child.Attributes["X"].Value), point1.Y);
                            ev.Graphics.DrawString(child_child.Attributes["Value"].Value, font, brush1, child_child_point);
                        }
                    }
                    // Starts at fenyerow, so a continuation page resumes with the row that did not
                    // fit on the previous page.
                    for (int i = fenyerow; i < List.Count(); i++)
                    {
                        newpoint.Y = newpoint.Y + padding;
                        point.Y  = Convert.ToInt32(child.Attributes["Y"].Value);
                        point1.Y = point1.Y + padding;
                        if (isA4)
                        {
                            // Only A4 templates paginate. Once a row would start at or beyond Y
                            // 1100, the handler records that row, requests another page and stops;
                            // non-A4 templates never set HasMorePages, so they print on one page.
                            if (point1.Y >= 1100)
                            {
                                ev.HasMorePages = true;
                                isfenyeflag = true;
                                fenyerow = i;
                                break;
                            }
                            else
                            {
                                ev.HasMorePages = false;
                                isfenyeflag = false;
                            }
                        }
                  
                        // Each Variable child's X sets the column, and all columns share the row's
                        // point1.Y.
                        foreach (XmlNode child_child in child.ChildNodes)
                        {
                            if (child_child.Name.Equals("Variable"))
                            {
                                point1.X = Convert.ToInt32(child_child.Attributes["X"].Value);
                                Font font = new Font("宋体", Convert.ToInt32(child_child.Attributes["FontSize"].Value), child_child.Attributes["Bold"].Value.Equals("0") ? FontStyle.Regular : FontStyle.Bold);

                                // Looks up the row object's property by the exact Value name; the
                                // column's text is that property's value.
                                PropertyInfo p = List[i].GetType().GetProperties().FirstOrDefault(l => l.Name == child_child.Attributes["Value"].Value);
                                object value = p.GetValue(List[i], null);
                                SizeF sizeF = ev.Graphics.MeasureString(Convert.ToString(value),font);

                                // Over-wide values are split into fixed-length chunks of Width/13
                                // characters. For example, Width 130 gives 10 characters per line,
                                // and a 25-character value gives length = ceil(2.5) − 1 = 2,
                                // drawing substrings (0,10), (10,10) and (20,5) on three lines,
                                // with wrappedHeight growing by padding each time.
                                if (sizeF.Width >= Convert.ToDouble(child_child.Attributes["Width"].Value))
                                {
                                    int start = 0;
                                    //单行文字数量
                                    int count = Convert.ToInt32(Convert.ToDouble(child_child.Attributes["Width"].Value) / 13);
                                    //文字字符长换行数量
                                    int length = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value.ToString().Length) / Convert.ToDouble(count)))-1;
                                    Point p1=new Point(Convert.ToInt32(child_child.Attributes["X"].Value),point1.Y);
                                    for (int j = 0; j <= length; j++)
                                    {
                                        wrappedHeight += padding;
                                        if (j != 0)
                                        {
                                            start += count;
                                            p1.Y = p1.Y + padding;
                                        }
                                        string valueNew = string.Empty;
                                        //如果不是最后一行
                                        if (j != length)
                                        {
                                            valueNew = value.ToString().Substring(start, count);
                                        }
                                        else
                                        {
                                            // The last chunk takes whatever remains; when the
                                            // value length is an exact multiple of count, the
                                            // remainder equals count, so the final line is still
                                            // full.
                                            if (value.ToString().Length - (length * count) != 0)
                                            {
                                                valueNew = value.ToString().Substring(start, Convert.ToInt32(value.ToString().Length - (length * count)));
                                            }
                                        }
                                        if (!string.IsNullOrWhiteSpace(valueNew))
                                        {
                                            ev.Graphics.DrawString(valueNew, font, brush1, p1);
                                        }
                                    }
                                }
                                else
                                {
                                    ev.Graphics.DrawString(Convert.ToString(value), font, brush1, point1);

                                }
                            }
                        }
                        // Wrapped lines beyond the first push the row position and the shift for
                        // later nodes down: three lines of padding 15 add 45 − 15 = 30.
                        if (wrappedHeight != 0)
                        {
                            point1.Y =point1.Y + wrappedHeight - padding;
                            newpoint.Y = newpoint.Y + wrappedHeight - padding;
                            wrappedHeight = 0;
                        }
                    }
                }
                // Lines are always black and 2 units wide; Double2 "0" gives a solid line, and any
                // other value gives a dotted one.
                if (child.Name.Equals("Line"))
                {
                    Pen p = new Pen(Color.Black, 2);
                    p.DashStyle = child.Attributes["Double2"].Value.Equals("0") ? DashStyle.Solid : DashStyle.Dot;
                    int y = Convert.ToInt32(child.Attributes["Y"].Value);
                    // Lines below LoopStart shift by the accumulated row height, in the same way
                    // as text nodes.
                    if(point.Y != 0 && Convert.ToInt32(child.Attributes["Y"].Value)> point.Y)
                    {
                        y += newpoint.Y;
                    }
                    PointF pf = new PointF(Convert.ToInt32(child.Attributes["X"].Value), y);
                    PointF pf1 = new PointF(Convert.ToInt32(child.Attributes["X2"].Value), y);
                    // Lines are skipped on continuation pages, unless a row fitted first and
                    // cleared the flag.
                    if (!isfenyeflag)
                    {
                        ev.Graphics.DrawLine(p, pf, pf1);
                    }
                }

            }
        }
        #endregion
        ///<param name="printType">定义打印类型 空值:默认打印 非空值：单独打印</param>
        public string IsPrint(string printType = null)
        {
            // Without a print type, the user is asked for confirmation; a null or negative answer
            // returns NOPRINT, and otherwise the PRINTTYPE constant's first value is returned, or
            // an empty string if none exists.
            if (string.IsNullOrEmpty(printType))
            {
                bool? tipflag = UMessageBox.Show(Constants.TOOLTIPTITLE, Constants.ISTIP);
                if (!tipflag.GetValueOrDefault() || !tipflag.HasValue)
                    return Constants.NOPRINT;
                var tHSysConstants = HotelConnect.SearchHSysConstant(new THSysConstant { _code = Constants.PRINTTYPE });
                if (tHSysConstants.Any())
                {
                    var systemConstant = tHSysConstants[0];
                    return systemConstant._first_value;
                }
                return "";

            }
            else
            {
                // With a print type, the constant of that code acts as a switch: only a first
                // value of "1" leads on to the PRINTTYPE value, and every other case returns an
                // empty string.
                var tHSysConstants = HotelConnect.SearchHSysConstant(new THSysConstant { _code = printType });
                if (tHSysConstants.Any())
                {
                    var systemConstant = tHSysConstants[0];
                    if (systemConstant._first_value == "1")
                    {
                        var systemConstant1 = HotelConnect.SearchHSysConstant(new THSysConstant { _code = Constants.PRINTTYPE });
                        if (systemConstant1.Any())
                        {
                            var systemconstant = systemConstant1[0];
                            return systemconstant._first_value;
                        }
                    }
                }
                return "";
            }
            
        }
    }
}
