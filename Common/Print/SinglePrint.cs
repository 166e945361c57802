/*
 * Prints guest check-in and membership forms from an XML layout whose file path the caller puts in
 * Path. PrintCheckInA4 and PrintAddMember rebuild the shared static Dic from the given objects'
 * public properties by reflection, each value as a string, then call PrintStart, which sends a
 * fresh PrintDocument straight to the default printer. The page handler adds date, hotel, operator
 * and hotel web address entries, loads the template from Path and draws Constant and Variable text
 * and dotted Line nodes in Y order. Path must be set before either print method runs.
 */
using System;
using System.Collections.Generic;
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

namespace Common.Print
{
    public class SinglePrint
    {
        /// <summary>
        /// Static and replaced by each print method, so it holds only the data for the most recent
        /// form.
        /// </summary>
        public static Dictionary<string, string> Dic;
        public static string Path;
        private static PrintDocument prdoc;

        public static void PrintCheckInA4(TUGuest tuGuest, Model.RoomService.TRRoom[] trRooms)
        {
            Dic = new Dictionary<string, string>();
            Type type = tuGuest.GetType();
            PropertyInfo[] properties = type.GetProperties();
            foreach (PropertyInfo property in properties)
            {
                // Null property values become empty strings, so every entry is a non-null string.
                var object_value = property.GetValue(tuGuest, null) ?? "";
                if (property.Name.Equals("_sex"))
                {
                    // Sex codes map to display text: 2 gives XBV, 1 gives XBN, and anything else
                    // gives XBWZ.
                    if (object_value.Equals(2))
                        object_value = Constants.XBV;
                    else if (object_value.Equals(1))
                        object_value = Constants.XBN;
                    else
                        object_value = Constants.XBWZ;
                }
                // Only the first value for a name is kept, so guest properties take precedence
                // over order properties with the same name that are added later.
                if (!Dic.ContainsKey(property.Name))
                    Dic.Add(property.Name, object_value.ToString());
            }


            // Room numbers are joined with no separator: rooms "101" and "102" give "101102". An
            // empty room array leaves roomno unset, and trRooms[0] below then throws.
            foreach (Model.RoomService.TRRoom room in trRooms)
            {
                if (Dic.ContainsKey("roomno"))
                {
                    Dic["roomno"] = Dic["roomno"] + room._room_no;
                }
                else
                {
                    Dic.Add("roomno", room._room_no);
                }
            }
            // Orders are looked up by the first room's _room_code, passed as the order's _room_no;
            // only the first order found contributes values.
            var tUOrders = UserConnect.SearchUOrder(new TUOrder { _room_no = trRooms[0]._room_code });
            if (tUOrders.Any())
            {
                var order = tUOrders[0];
                Type order_type = order.GetType();
                PropertyInfo[] order_properties = order_type.GetProperties();
                foreach (PropertyInfo order_property in order_properties)
                {
                    var order_value = order_property.GetValue(order, null) ?? "";
                    if (!Dic.ContainsKey(order_property.Name))
                        Dic.Add(order_property.Name, order_value.ToString());
                }
                // cardid and unitName are filled only when the order refers to a member or a
                // protocol unit, and only from the first match.
                if (!string.IsNullOrEmpty(order._member_acc_no))
                {
                    var tUMembers = UserConnect.SearchUMember(new TUMember { _acc_no = order._member_acc_no });
                    if (tUMembers.Any())
                    {
                        var tuMember = tUMembers[0];
                        if (!Dic.ContainsKey("cardid"))
                            Dic.Add("cardid", tuMember._card_no);
                    }
                }
                if (!string.IsNullOrEmpty(order._unit_acc_no))
                {
                    var tUProtocolUnits = UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = order._unit_acc_no });
                    if (tUProtocolUnits.Any())
                    {
                        var tuProtocolUnit = tUProtocolUnits[0];
                        if (!Dic.ContainsKey("unitName"))
                            Dic.Add("unitName", tuProtocolUnit._name);
                    }
                }
            }
           
            PrintStart();
        }

        public static void PrintAddMember(TUMember tuMember, TUGuest tuGuest, TUMemberType tuMemberType)
        {
            Dic = new Dictionary<string, string>();
            Type type = tuMember.GetType();
            PropertyInfo[] properties = type.GetProperties();
            foreach (PropertyInfo property in properties)
            {
                var object_value = property.GetValue(tuMember, null) ?? "";
                // The member's _name is skipped, so the _name entry comes from the guest
                // properties added next.
                if (!Dic.ContainsKey(property.Name) && property.Name != "_name")
                    Dic.Add(property.Name, object_value.ToString());
            }

            Type guest_type = tuGuest.GetType();
            PropertyInfo[] guest_properties = guest_type.GetProperties();
            foreach (PropertyInfo guest_property in guest_properties)
            {
                var guest_value = guest_property.GetValue(tuGuest, null) ?? "";
                if (guest_property.Name.Equals("_sex"))
                {
                    if (guest_value.Equals(2))
                        guest_value = Constants.XBV;
                    else if (guest_value.Equals(1))
                        guest_value = Constants.XBN;
                    else
                        guest_value = Constants.XBWZ;
                }
                if (!Dic.ContainsKey(guest_property.Name))
                    Dic.Add(guest_property.Name, guest_value.ToString());
            }

          
            Type member_type_type = tuMemberType.GetType();
            PropertyInfo[] member_type_properties = member_type_type.GetProperties();
            foreach (PropertyInfo member_type_property in member_type_properties)
            {
                var member_type_value = member_type_property.GetValue(tuMemberType, null) ?? "";
                // Member-type properties fill only the names that neither the member nor the guest
                // already supplied.
                if (!Dic.ContainsKey(member_type_property.Name))
                    Dic.Add(member_type_property.Name, member_type_value.ToString());
            }

            PrintStart();
        }

        /// <summary>
        /// Prints directly without preview; the handler attached here reads the static Dic and
        /// Path.
        /// </summary>
        public static void PrintStart()
        {
            prdoc = new PrintDocument();
            prdoc.PrinterSettings.PrintToFile = false;
            prdoc.DefaultPageSettings.Landscape = false;
            prdoc.PrintPage += prdoc_PrintPage;
            prdoc.Print();
            return;
        }
        static void prdoc_PrintPage(object sender, PrintPageEventArgs ev)
        {
            // These keys are added rather than assigned, so Dic must not already contain them when
            // the page is drawn.
            Dic.Add("dateNow", DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
            Dic.Add("hotelName",User.GetHotel()._name);
            Dic.Add("OpName", User.GetUser()._name);
            Dic.Add("know", User.GetHotel()._web_addr);
            XmlDocument doc = new XmlDocument();
            // The template is reloaded from Path each time a page is drawn.
            doc.Load(Path);
            XmlElement Element = doc.DocumentElement;
            var loopstart = Element.SelectSingleNode("LoopStart");
            //重新定位的Y值
            Point point = new Point(0, 0);
            // LoopStart only supplies a reference Y here; its children are not drawn, and nodes
            // other than Constant, Variable and Line are ignored.
            if (loopstart != null)
                point.Y = Convert.ToInt32(loopstart.Attributes["Y"].Value);
            //新增 每行的Y加的值
            Point newpoint = new Point(0, 0);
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
                            val = Dic[key];
                        }
                    }
                    Font font = new Font("宋体", Convert.ToInt32(child.Attributes["FontSize"].Value), child.Attributes["Bold"].Value.Equals("0") ? FontStyle.Regular : FontStyle.Bold);
                    Brush brush = new SolidBrush(Color.Black);
                    Point point1 = new Point(Convert.ToInt32(child.Attributes["X"].Value), Convert.ToInt32(child.Attributes["Y"].Value));
                    if (point.Y != 0)
                    {
                        if (point1.Y > point.Y)
                        {
                            point1.Y = point1.Y+newpoint.Y;
                        }
                    }
                    // Text is drawn at its point without width limiting or wrapping; a missing Dic
                    // key prints an empty string.
                    ev.Graphics.DrawString(val, font, brush, point1);
                }
                else if (child.Name.Equals("Line"))
                {
                    Pen p = new Pen(Color.Black, 2);
                    // Lines in this form are always dotted, whatever the template's attributes
                    // say.
                    p.DashStyle = DashStyle.Dot;
                    if (Convert.ToInt32(child.Attributes["Y"].Value) > point.Y)
                    {
                        var y=Convert.ToInt32(child.Attributes["Y"].Value)+newpoint.Y;
                        PointF pf = new PointF(Convert.ToInt32(child.Attributes["X"].Value), y);
                        PointF pf1 = new PointF(Convert.ToInt32(child.Attributes["X2"].Value), y);
                        ev.Graphics.DrawLine(p,pf,pf1);
                    }
                    else
                    {
                        PointF pf = new PointF(Convert.ToInt32(child.Attributes["X"].Value), Convert.ToInt32(child.Attributes["Y"].Value));
                        PointF pf1 = new PointF(Convert.ToInt32(child.Attributes["X2"].Value), Convert.ToInt32(child.Attributes["Y"].Value));
                        ev.Graphics.DrawLine(p, pf, pf1);
                    }
                }
            }
        }
    }
}
