/*
 * Turns exchange XML into hotel reservation records. Each input has a swaps root, and its child
 * swap elements are handled in document order. GetDownXml is the request/response entry point. It
 * reads each YD_PF or YD_DD swap into a room or order entity and hands it to a service. It then
 * returns a msg envelope that echoes the Serialnumber attribute. LongPollingAction takes a second
 * format. It flattens every swap into a Hashtable keyed by each child's title attribute. It pairs
 * guest-order tables with their room tables and passes them to builders that set the listed model
 * properties to null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Xml;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Service.User;

using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Service.Hotel;

namespace MELREVIO.Server.Service.Common
{
    public class DataDownLink
    {
        #region 数据交换下层接口
        /// <summary>
        /// 数据交换下层接口入口
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public string GetDownXml(string xml)
        {
            // Parsing the request with LoadXml means malformed XML throws before any swap is
            // processed. A missing swaps element or Serialnumber attribute also fails here, with a
            // null reference.
            XmlDocument xmlDoc = new XmlDocument(); 
            string resultXml = string.Empty; ;
            xmlDoc.LoadXml(xml);
            string serialnumber = xmlDoc.SelectSingleNode("//swaps").Attributes["Serialnumber"].Value.ToString();
            XmlNodeList nodes1 = xmlDoc.SelectSingleNode("//swaps").ChildNodes;
            // Each handled swap overwrites result, so the final envelope carries the outcome of
            // the last handled swap. If no swap is named YD_PF or YD_DD, it carries an empty
            // string.
            string result = string.Empty;
            foreach (XmlNode node in nodes1)
            {
                string swapsname = node.Attributes["name"].Value.ToString();
                // Only YD_PF and YD_DD are acted on. Any other swap name is skipped without an
                // error, but every child must still have a name attribute.
                if (swapsname.Equals("YD_PF"))
                {
                    XmlNodeList nodes = node.ChildNodes;
                    //预订排房下层驱动
                    result = ReserveRoom(nodes);
                    // A non-success result stops the loop and returns at once. Swaps already
                    // handled stay applied, and later swaps are never read. For example, with
                    // YD_PF then YD_DD, a failing YD_PF means the order swap is never touched.
                    if (!Constants.SUCCESS.Equals(result))
                    {
                        // The message is built by plain string concatenation. The serial number
                        // and service text are inserted without XML escaping.
                        return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><msg Serialnumber=\"" + serialnumber + "\">预订排房操作" + result + "</msg>";
                    }
                }
                else if (swapsname.Equals("YD_DD"))
                {
                    XmlNodeList nodes = node.ChildNodes;
                    //预订订单下层驱动
                    result = ReserveOrder(nodes);
                    if (!Constants.SUCCESS.Equals(result))
                    {
                        return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><msg Serialnumber=\"" + serialnumber + "\">预订订单操作" + result + "</msg>";
                    }
                }
            }
            // This point is reached only when every handled swap returned Constants.SUCCESS.
            // Result therefore equals SUCCESS or, when nothing matched, is empty.
            resultXml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
            resultXml = resultXml + "<msg Serialnumber=\"" + serialnumber + "\">" + result + "</msg>";
            return resultXml;
        }

        /// <summary>
        /// 预订排房下层驱动
        /// </summary>
        /// <param name="u_nodes"></param>
        /// <returns></returns>
        private string ReserveRoom(XmlNodeList u_nodes)
        {
            string result = string.Empty;
            // The service is fetched through SpringContextHolder under the name UserService on
            // every call.
            IUReserveRoomService uURserver = SpringContextHolder<IUReserveRoomService>.GetObject("UserService");
            TUReserveRoom entity = new TUReserveRoom();
            foreach (XmlNode node in u_nodes)
            {
                // Each child must contain a field element carrying a mapping attribute, or this
                // line throws. When two children share a mapping, the later value overwrites the
                // earlier one.
                string mapping = node.SelectSingleNode("field").Attributes["mapping"].Value.ToString();
                switch (mapping)
                {
                    // The key oreder_no is matched as spelled here, so a sender using any other
                    // spelling leaves OrderNo unset.
                    case "oreder_no":
                        entity.OrderNo =node.SelectSingleNode("field").InnerText;
                        break;
                    case "roomtype_code":
                        entity.RoomtypeCode = node.SelectSingleNode("field").InnerText;
                        break;
                    case "amount":
                        // The int.Parse, float.Parse and DateTime.Parse calls throw on text that
                        // does not parse, and that exception leaves GetDownXml without a msg
                        // reply. DateTime.Parse and float.Parse follow the current culture.
                        entity.Amount = int.Parse(node.SelectSingleNode("field").InnerText);
                        break;
                    case "unit_acc_no":
                        entity.UnitAccNo = node.SelectSingleNode("field").InnerText;
                        break;
                    case "room_code":
                        entity.RoomCode = node.SelectSingleNode("field").InnerText;
                        break;
                    case "status":
                        entity.State = node.SelectSingleNode("field").InnerText;
                        break;
                    case "hotelcode":
                        entity.Hotelcode= node.SelectSingleNode("field").InnerText;
                        break;
                    case "is_handprice":
                        entity.IsHandPrice = int.Parse(node.SelectSingleNode("field").InnerText);
                        break;
                    case "remark":
                        entity.Remark = node.SelectSingleNode("field").InnerText;
                        break;
                    case "create_time":
                        entity.CreateTime = DateTime.Parse(node.SelectSingleNode("field").InnerText);
                        break;
                    case "price":
                        entity.Price = float.Parse(node.SelectSingleNode("field").InnerText);
                        break;
                }
            }
            // Properties whose mapping never appeared keep the values given by the TUReserveRoom
            // constructor.
            result = uURserver.UpdateorAddUReserveRoom(entity);

            return result;
        }


        /// <summary>
        /// 预订订单下层驱动
        /// </summary>
        /// <param name="u_nodes"></param>
        /// <returns></returns>
        private string ReserveOrder(XmlNodeList u_nodes)
        {
            string result = string.Empty;
            IUReserveService uURserver = SpringContextHolder<IUReserveService>.GetObject("UserService");
            TUReserve entity = new TUReserve();
            foreach (XmlNode node in u_nodes)
            {
                // Unknown mapping names fall through the switch without effect. Only the keys
                // listed below change the entity.
                string mapping = node.SelectSingleNode("field").Attributes["mapping"].Value.ToString();
                switch (mapping)
                {
                    case "oreder_no":
                        entity.OrderNo = node.SelectSingleNode("field").InnerText;
                        break;
                    case "name":
                        entity.Name = node.SelectSingleNode("field").InnerText;
                        break;
                    case "cred_no":
                        entity.CredNo = node.SelectSingleNode("field").InnerText;
                        break;
                    case "mobile":
                        entity.Mobile = node.SelectSingleNode("field").InnerText;
                        break;
                    case "groupname":
                        entity.Groupname = node.SelectSingleNode("field").InnerText;
                        break;
                    case "menber_no":
                        entity.MenberNo = node.SelectSingleNode("field").InnerText;
                        break;
                    case "in_time":
                        entity.InTime = DateTime.Parse(node.SelectSingleNode("field").InnerText);
                        break;
                    case "out_time":
                        entity.OutTime = DateTime.Parse(node.SelectSingleNode("field").InnerText);
                        break;
                    case "daynum":
                        entity.Daynum = int.Parse(node.SelectSingleNode("field").InnerText);
                        break;
                    case "channel":
                        entity.Channel = node.SelectSingleNode("field").InnerText;
                        break;
                    case "market_type":
                        entity.MarketType = node.SelectSingleNode("field").InnerText;
                        break;
                    case "state":
                        entity.State = node.SelectSingleNode("field").InnerText;
                        break;
                    case "create_time":
                        entity.CreateTime = DateTime.Parse(node.SelectSingleNode("field").InnerText);
                        break;
                    case "creater":
                        entity.Creater = node.SelectSingleNode("field").InnerText;
                        break;
                    case "hotelcode":
                        entity.Hotelcode = node.SelectSingleNode("field").InnerText;
                        break;
                    case "salesman":
                        entity.Salesman = node.SelectSingleNode("field").InnerText;
                        break;
                    case "unit_acc_no":
                        entity.UnitAccNo = node.SelectSingleNode("field").InnerText;
                        break;
                    case "isgroup":
                        // Isgroup is parsed as a short, so a value outside the short range throws
                        // OverflowException.
                        entity.Isgroup = short.Parse(node.SelectSingleNode("field").InnerText);
                        break;
                    case "standard_type":
                        entity.StandardType = node.SelectSingleNode("field").InnerText;
                        break;
                    case "standard":
                        entity.Standard = node.SelectSingleNode("field").InnerText;
                        break;
                    case "remark":
                        entity.Remark = node.SelectSingleNode("field").InnerText;
                        break;
                    case "keep_time":
                        entity.KeepTime = DateTime.Parse(node.SelectSingleNode("field").InnerText);
                        break;
                    case "activity_code":
                        entity.ActivityCode = node.SelectSingleNode("field").InnerText;
                        break;
                }
            }
            // The result string goes back unchanged to GetDownXml, which decides from it whether
            // to stop.
            result = uURserver.UpdateorAddUReserve_wd(entity); 
            return result;
        }
        #endregion

         /// <summary>
        /// 解析三大字段内容
        /// </summary>
        /// <param name="xml">xml</param>
        /// <returns></returns>
        /// 0 预订单 1 会员 2 主档(顾客) 3 排房(客房)
        private static Hashtable[] ResolveXml(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            var root = doc.SelectSingleNode("//swaps");
            if (root.HasChildNodes)
            {
                var i = root.ChildNodes.Count;
                var list = new Hashtable[i];
                var index = 0;
                foreach (XmlNode swap in root.ChildNodes)
                {
                    var hashtable = new Hashtable();
                    // A child titled swap_type would overwrite this entry, because both use the
                    // same key.
                    hashtable["swap_type"] = swap.Attributes["name"].Value.ToString();
                    foreach (XmlNode node in swap.ChildNodes)
                    {
                        // Every child must have a title attribute. Repeated titles keep the last
                        // InnerText.
                        var title = node.Attributes["title"].Value.ToString();
                        hashtable[title] = node.InnerText;
                    }
                    list[index++] = hashtable;
                }
                return list;
                    }
            return null;
                }

        #region IMortise
        public void LongPollingAction(string xml)
        {
            // Null, empty or whitespace input returns before parsing, so nothing is dispatched.
            if (String.IsNullOrWhiteSpace(xml)) return;//防止xml为空导致程序出错
            var hts = ResolveXml(xml);
            string swap_type;
            // Tables are visited in order, and each one is acted on only by its own swap_type.
            for (int i = 0; i < hts.Count(); i++)
            {
                swap_type = hts[i]["swap_type"].ToString();
                switch (swap_type)
                {
                    case "OrderGuestInfo":
                        {
                            // Room tables are matched over the whole array, both before and after
                            // the current entry, by equal melrevio_orderNumber. For example, with
                            // [OrderGuestInfo#1, OrderInfo#1, OrderInfo#2], order 1 gets one room.
                            // Every OrderInfo table checked, and the guest table itself, must
                            // carry melrevio_orderNumber. A missing key gives a null entry whose
                            // ToString call throws.
                            var rooms = hts.Where(x => x["swap_type"].ToString() == "OrderInfo" && x["melrevio_orderNumber"].ToString() == hts[i]["melrevio_orderNumber"].ToString()).ToArray();
                            Reserve(hts[i], rooms);
                        } break;
                    case "MemberInfo_New":
                        {
                            Vip(hts[i]);
                        } break;
                    // Tables of any other type are skipped. OrderInfo tables are reached only
                    // through the lookup above.
                    default: continue;
                }
            }
        }

        /// <summary>
        /// Creates a fresh member and guest pair for one MemberInfo_New table and hands both, with
        /// the table, to VipModelCtor.
        /// </summary>
        private void Vip(Hashtable ht)
        {
            var member = new TUMember();
            var guest = new TUGuest();
            VipModelCtor(ht, member, guest);//规定系统字段赋值

        }

        /// <summary>
        /// Sets each listed property of the member and of the guest to null. Properties of the two
        /// models that are not listed here keep whatever value they already had.
        /// </summary>
        private static void VipModelCtor(Hashtable ht, TUMember _member, TUGuest _guest)
        {
            _member.ArchivesNo = null;
            _member.AccNo = null;
            _member.CardNo = null;
            _member.CardSerialNo = null;
            _member.Password = null;
            _member.TotalScore = null;
            _member.TotalConsume = null;
            _member.TotalExchange = null;
            _member.TotalRecharge = null;
            _member.TotalMoney = null;
            _member.MemberType = null;
            _member.MemberState = null;
            _member.Tel = null;
            _member.Source = null;
            _member.Weixin = null;
            _member.OpenId = null;
            _member.Overage = null;
            _member.Present = null;
            _member.InvalidDate = null;
            _member.GrantDate = null;
            _member.Salesman = null;
            _member.LastModTime = null;
            _member.RemainPoint = null;
            _member.FreezeMoney = null;
            _member.ConsumeMoney = null;
            _member.OverdrawAmount = null;
            _member.IntrArchNo = null;
            _member.HotelCode = null;
            _member.Remark = null;
            _member.CreateTime = null;
            _guest.ArchivesNo = null;
            _guest.Name = null;
            _guest.Spell = null;
            _guest.CertType = null;
            _guest.CertNo = null;
            _guest.Nationality = null;
            _guest.Sex = null;
            _guest.Birthday = null;
            _guest.Mobile = null;
            _guest.Email = null;
            _guest.Qq = null;
            _guest.Weixin = null;
            _guest.Creater = null;
            _guest.CreateTime = null;
            _guest.Regions = null;
            _guest.Address = null;
            _guest.Hobby = null;
            _guest.Company = null;
            _guest.CarNo = null;
            _guest.Need = null;
            _guest.Black = null;
            _guest.BlackReason = null;
            _guest.BlackTime = null;
            _guest.BlackCreater = null;
            _guest.Remark = null;

        }

        /// <summary>
        /// Creates an empty order and room list for one OrderGuestInfo table and passes them, with
        /// the matched room tables, to ReserveModelCtor.
        /// </summary>
        private void Reserve(Hashtable reserve, Hashtable[] rooms)
        {
            var _reserve = new TUReserve();
            var _reserve_rooms = new List<TUReserveRoom>();
            ReserveModelCtor(reserve, rooms, _reserve, _reserve_rooms);//规定系统字段赋值

        }

        /// <summary>
        /// Sets each listed order property to null. It then appends exactly one TUReserveRoom,
        /// whose listed properties are also null, to the supplied list, so the caller's list grows
        /// by one per call.
        /// </summary>
        private void ReserveModelCtor(Hashtable reserve, Hashtable[] rooms, TUReserve _reserve, List<TUReserveRoom> _reserve_rooms)
        {
            _reserve.OrderNo = null;
            _reserve.Name = null;
            _reserve.CredNo = null;
            _reserve.Mobile = null;
            _reserve.Groupname = null;
            _reserve.MenberNo = null;
            _reserve.InTime = null;
            _reserve.OutTime = null;
            _reserve.Daynum = null;
            _reserve.Channel = null;
            _reserve.MarketType = null;
            _reserve.State = null;
            _reserve.CreateTime = null;
            _reserve.Creater = null;
            _reserve.Hotelcode = null;
            _reserve.Salesman = null;
            _reserve.UnitAccNo = null;
            _reserve.MediCode = null;
            _reserve.Isgroup = null;
            _reserve.StandardType = null;
            _reserve.Standard = null;
            _reserve.Remark = null;
            _reserve.KeepTime = null;
            _reserve.ActivityCode = null;
            // The room is built locally, and the list passed in is the only reference kept to it
            // after the method returns.
            var room = new TUReserveRoom();
            room.OrderNo = null;
            room.RoomtypeCode = null;
            room.Amount = null;
            room.UnitAccNo = null;
            room.Price = null;
            room.RoomCode = null;
            room.Remark = null;
            room.CreateTime = null;
            room.Hotelcode = null;
            room.State = null;
            room.IsHandPrice = null;
            room.MainOrderNo = null;
            _reserve_rooms.Add(room);
        }

        #endregion
    }
}
