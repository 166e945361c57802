 /*
  * Handles XML requests from an authorized third party against a hotel's rooms and reservations:
  * binding a room to a reservation sub-order, checking a guest into a room under a reservation,
  * and listing a hotel's special and hourly price plans. Each public method reads its input,
  * checks fields one by one and looks up records through BusinessDataAccessFacade, throwing an
  * Exception at the first failed check. A catch at the end of each method turns that message into
  * a failure response instead of propagating it. setReserveroom answers with a serialized Context
  * object, while the other methods build their XML by string concatenation. Before any write, the
  * caller's key is checked with IsThirdSource.
  */
 using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.ServiceModel;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Response;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Common;
using MELREVIO.Server.Service.Room;
using MELREVIO.Server.Service.User;
using MELREVIO.Server.Service.Hotel;
using MELREVIO.Server.Service.MsgPush;
using MELREVIO.Server.NewCommon;

using System.Xml;
using System.Xml.Serialization;
using System.IO;
using Constants = MELREVIO.Server.Common.Constants;
using static MsgPush.Contract.Enums;

using MELREVIO.Server.NewModel.WeiWang.Base;
using MELREVIO.Server.NewModel.WeiWang.Request;
using MELREVIO.Server.NewModel.WeiWang.Response;
namespace MELREVIO.Server.Service.Common
{
    public partial class ThirdpartyService:BaseService,IThirdpartyService
    {
        /// <summary>
        /// Deserializes a request, requires hotelcode, roomno, an authorized key, orderno and
        /// mainorderno, and then binds the room to the sub-order. It finds the room's type, takes
        /// the main reservation's in and out times, and asks FilterRoom_third which rooms of that
        /// type are free in that window. The requested room number must be among them, and the
        /// sub-order must exist under the main order for this hotel. Only then does
        /// UpdateUReserveRoom run. The reply uses result "0" for success and "1" for any failure.
        /// </summary>
        public string setReserveroom(string message)
        {
            string result = string.Empty;
            // Response object filled on both the success and failure paths and serialized once at
            // the end.
            Context sc = new Context();
            
            try
            {
                // Malformed XML makes Deserialize throw, and a missing reserveRoom element makes
                // the first field access throw. The catch below turns both into result "1".
                XmlSerializer xmlser = new XmlSerializer(typeof(request));
                StringReader sr = new StringReader(message);
                request uarg = (request)xmlser.Deserialize(sr);
                if (string.IsNullOrEmpty(uarg.reserveRoom.hotelcode))
                    throw new Exception("酒店代码不能为空:必填！");

                if (string.IsNullOrEmpty(uarg.reserveRoom.roomno))
                    throw new Exception("房间号不能为空：必填！");

                if (string.IsNullOrEmpty(uarg.reserveRoom.key))
                    throw new Exception("授权码不能为空:必填！");
                // The key is only checked once it is known to be non-empty, so an empty key
                // reports the required-field message rather than the unauthorized one.
                if (!IsThirdSource(uarg.reserveRoom.key))
                    throw new Exception("该第三方未授权请咨询授权");

                if (string.IsNullOrEmpty(uarg.reserveRoom.orderno))
                    throw new Exception("订单号不能为空：必填！");


                if (string.IsNullOrEmpty(uarg.reserveRoom.mainorderno))
                    throw new Exception("预订主订单号不能为空:必填！");

                // A missing flag is treated as "0", which selects the specified-room branch below.
                if (string.IsNullOrEmpty(uarg.reserveRoom.flag))
                    uarg.reserveRoom.flag = "0";

                // Only the first matching room row is used: its RoomTypeCode drives the
                // availability filter, and later its RoomCode and lock parameters go into the
                // update and the reply.
                List<TRRoom> listroom = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { HotelCode = uarg.reserveRoom.hotelcode,RoomNo=uarg.reserveRoom.roomno});
                string roomtypecode = string.Empty;
                if (listroom.Count > 0)
                    roomtypecode=listroom.First<TRRoom>().RoomTypeCode;//检测酒店是否有该房型
                else
                    throw new Exception("当前宾馆没有该房型!");

                // Main reservation found by hotel and mainorderno; its first row supplies the date
                // window, the stored OrderNo and the returned out time.
                List<TUReserve> listtures = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve() { Hotelcode = uarg.reserveRoom.hotelcode, OrderNo = uarg.reserveRoom.mainorderno });
               
                if (listtures.Count<=0)
                    throw new Exception("当前宾馆没有该订单!");

                // A null InTime or OutTime falls back to the current time. Otherwise the value
                // goes through ToString and DateTime.Parse, so it must format and parse in the
                // same culture.
                DateTime datin = listtures.First<TUReserve>().InTime == null ? DateTime.Now : DateTime.Parse(listtures.First<TUReserve>().InTime.ToString());
                DateTime datout = listtures.First<TUReserve>().OutTime == null ? DateTime.Now : DateTime.Parse(listtures.First<TUReserve>().OutTime.ToString());
                //筛选有效房间并进行返回
                IRRoomService roomservice = SpringContextHolder<IRRoomService>.GetObject("RoomService");
                TRRoomType type = new TRRoomType();
                type.HotelCode = uarg.reserveRoom.hotelcode;
                type.RoomTypeCode = roomtypecode;
                // Returns rooms of this hotel and room type that FilterRoom_third considers free
                // between datin and datout; the requested room number must be in this list.
                List<TRRoom> listhave = roomservice.FilterRoom_third(datin, datout, type,uarg.reserveRoom.hotelcode);

                //获取排房的房间
                if (listhave.Where<TRRoom>(p => p.RoomNo == uarg.reserveRoom.roomno).Count() <= 0)
                    throw new Exception("当前房间不是有效的房间，请重选!");

                
                // MainOrderNo is taken from the stored reservation row, not directly from the
                // request field.
                TUReserveRoom reserveroom = new TUReserveRoom();
                reserveroom.MainOrderNo = listtures.First<TUReserve>().OrderNo;
                reserveroom.Hotelcode = uarg.reserveRoom.hotelcode;
                reserveroom.OrderNo = uarg.reserveRoom.orderno;

                //判断订单是否属于该宾馆
                IList<Hashtable> listres = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.SearchUReserveRoom(new TUReserveRoom() { MainOrderNo = listtures.First<TUReserve>().OrderNo, Hotelcode = uarg.reserveRoom.hotelcode,OrderNo=uarg.reserveRoom.orderno });

                // listres holds the sub-order rows matching main order, hotel and order number. An
                // empty list means the sub-order is not under this reservation, and its first row
                // later supplies the returned price.
                if (listres.Count() <= 0)
                    throw new Exception("当前订单不属于该宾馆，请仔细检查!");

                // First throws if the hotel code has no THHotel row; the catch reports that as a
                // failure. The QlyHotelCode goes to the update together with the plain hotel code.
                string qlyhotecode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = uarg.reserveRoom.hotelcode }).First<THHotel>().QlyHotelCode;
                bool isdel = false;

                // Both branches call the same update. The only difference is RoomCode: the
                // looked-up room's code for flag "0", and null for any other flag value.
                if (uarg.reserveRoom.flag == "0")//指定在售房
                {
                    reserveroom.RoomCode = listroom.First<TRRoom>().RoomCode;
                    isdel = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.UpdateUReserveRoom(reserveroom, qlyhotecode, uarg.reserveRoom.hotelcode);
                }
                else//自动排房
                {
                    reserveroom.RoomCode = null;
                    isdel = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.UpdateUReserveRoom(reserveroom, qlyhotecode, uarg.reserveRoom.hotelcode);
                }

                // isdel is the update's boolean result; false is turned into an exception so the
                // reply carries result "1".
                if (isdel)
                {
                   

                    // "0" here and "1" in the catch are the only result codes this method
                    // produces.
                    sc.result = "0";
                    sc.resMessage = "成功";
                    sc.Body = new Body();
                   
                    sc.Body.queryReserveRoomResp=new queryReserveRoomResp();
                    sc.Body.queryReserveRoomResp.orderno = reserveroom.OrderNo;
                    sc.Body.queryReserveRoomResp.outtime = listtures.First<TUReserve>().OutTime.ToString();
                    // The price comes from the stored sub-order row's "price" column, not from the
                    // request.
                    sc.Body.queryReserveRoomResp.price = listres.First<Hashtable>()["price"].ToString();
                    sc.Body.queryReserveRoomResp.roomtype = type.RoomTypeCode;
                    sc.Body.queryReserveRoomResp.lockparams = new lockparams();
                    // The five lock parameters are copied from the first matched room row, in
                    // order, into params1 to params5.
                    sc.Body.queryReserveRoomResp.lockparams.params1 = listroom.First<TRRoom>().LockParametero;
                    sc.Body.queryReserveRoomResp.lockparams.params2 = listroom.First<TRRoom>().LockParametert;
                    sc.Body.queryReserveRoomResp.lockparams.params3 = listroom.First<TRRoom>().LockParameters;
                    sc.Body.queryReserveRoomResp.lockparams.params4 = listroom.First<TRRoom>().LockParameterf;
                    sc.Body.queryReserveRoomResp.lockparams.params5 = listroom.First<TRRoom>().LockParameterv;
                   
                }
                else
                {
                    throw new Exception("预订排房保存失败");
                }

            
            }
            catch (Exception e)
            {
                // The exception message is appended after a fixed failure prefix, so validation
                // texts thrown above reach the caller as-is.
                sc.result = "1";
                sc.resMessage = "操作失败：" + e.Message;
            }
            // Serialization sits outside the try, so it runs for both success and failure replies.
            result = SerialZe(typeof(Context), sc);
            return result;
        }

        /// <summary>
        /// Reads a flat XML record, checks the hotel, key, guest identity, room, standard,
        /// reservation and price plan, and builds a guest, an order and a check-in entry. If
        /// teamname is set it also builds a team, then saves everything with SaveCheckInNew_Third.
        /// On success it pushes a room-state refresh and returns an OK document listing order
        /// number, out time and room number. Any failure yields an ERR document with the message.
        /// </summary>
        public string reserveCheckInRoom(string message)
        {
            string result = string.Empty;
            try
            {
            DataSet dsData = new DataSet();
            StringReader stream = new StringReader(message);
            XmlTextReader reader = new XmlTextReader(stream);
            // With XmlResolver set to null, the reader does not fetch external resources such as
            // DTDs or entities referenced by the incoming document.
            reader.XmlResolver = null;
            dsData.ReadXml(reader);
            // Every field comes from row 0 of table SUVERL. A missing table, an empty table or a
            // missing column throws, and the catch turns it into an ERR reply. Null cell values
            // become empty strings through ToString, so the required-field checks below see them
            // as empty.
            string hotelcode = dsData.Tables["SUVERL"].Rows[0]["hotel_code"].ToString().Trim();
            string name = dsData.Tables["SUVERL"].Rows[0]["name"].ToString().Trim();
            string mobile = dsData.Tables["SUVERL"].Rows[0]["mobile"].ToString().Trim();
            string credtype = dsData.Tables["SUVERL"].Rows[0]["credtype"].ToString().Trim();
            string credno = dsData.Tables["SUVERL"].Rows[0]["credno"].ToString().Trim();
            string paid = dsData.Tables["SUVERL"].Rows[0]["paid"].ToString().Trim();
            string free_mobile = dsData.Tables["SUVERL"].Rows[0]["free_mobile"].ToString().Trim();
            string room_no = dsData.Tables["SUVERL"].Rows[0]["room_no"].ToString().Trim();
            string standard = dsData.Tables["SUVERL"].Rows[0]["standard"].ToString().Trim();
            string projcetcode = dsData.Tables["SUVERL"].Rows[0]["roomproject"].ToString().Trim();
            string roomprice = dsData.Tables["SUVERL"].Rows[0]["room_price"].ToString().Trim();
            string breakfastcont = dsData.Tables["SUVERL"].Rows[0]["breakfastcont"].ToString().Trim();
            string outtime = dsData.Tables["SUVERL"].Rows[0]["out_time"].ToString().Trim();
            string breakfast = dsData.Tables["SUVERL"].Rows[0]["breakfast"].ToString().Trim();
            string checkinmode = dsData.Tables["SUVERL"].Rows[0]["checkinmode"].ToString().Trim();
            string marktype = dsData.Tables["SUVERL"].Rows[0]["marktype"].ToString().Trim();
            string isecredit = dsData.Tables["SUVERL"].Rows[0]["isecredit"].ToString().Trim();
            string thirdkey = dsData.Tables["SUVERL"].Rows[0]["key"].ToString().Trim();
            string reserveno = dsData.Tables["SUVERL"].Rows[0]["reserveno"].ToString().Trim();
            string sex = dsData.Tables["SUVERL"].Rows[0]["sex"].ToString().Trim();
            string age = dsData.Tables["SUVERL"].Rows[0]["bornin"].ToString().Trim();
            string email = dsData.Tables["SUVERL"].Rows[0]["email"].ToString().Trim();
            string native = dsData.Tables["SUVERL"].Rows[0]["native"].ToString().Trim();
            string weixin = dsData.Tables["SUVERL"].Rows[0]["weixin"].ToString().Trim();
            string qq = dsData.Tables["SUVERL"].Rows[0]["qq"].ToString().Trim();
            string  nationality = dsData.Tables["SUVERL"].Rows[0]["nationality"].ToString().Trim();
            string hoppy = dsData.Tables["SUVERL"].Rows[0]["hoppy"].ToString().Trim();
            string company = dsData.Tables["SUVERL"].Rows[0]["company"].ToString().Trim();
            string address = dsData.Tables["SUVERL"].Rows[0]["address"].ToString().Trim();
            string palte = dsData.Tables["SUVERL"].Rows[0]["plate"].ToString().Trim();
            string teamname = dsData.Tables["SUVERL"].Rows[0]["teamname"].ToString().Trim();


            string roomtype=string.Empty;
            string roomcode=string.Empty;
            // Starts at "1" and is written into StandardType at order build time, but that value
            // is later replaced by pricetype.
            string standardtype = "1";//默认金额收款
            // Price plan kind: stays "1" when the plan code matches only a member type, becomes
            // "3" for a special-room plan and "2" for an hourly plan. The hourly check runs last,
            // so a code found in both special and hourly tables ends as "2".
            string pricetype = "1";
                #region 合法性判断
                if (string.IsNullOrEmpty(hotelcode))
                    throw new Exception("宾馆代码不能为空:必填！");
                // Hotel existence is checked through QueryHHotel_qly with a Hashtable whose key is
                // "HotelCode".
                Hashtable has = new Hashtable();
                has.Add("HotelCode", hotelcode);
                IList<Hashtable> hashotel = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.QueryHHotel_qly(has);
                if (hashotel.Count<=0)
                    throw new Exception("宾馆代码错误请核查！");
                if (string.IsNullOrEmpty(thirdkey))
                    throw new Exception("授权代码不能为空,必填！");
                if(!IsThirdSource(thirdkey))
                    throw new Exception("该第三方未授权请咨询授权");
                if (string.IsNullOrEmpty(name))
                    throw new Exception("姓名不能为空:必填！");
                if (string.IsNullOrEmpty(credtype))
                    throw new Exception("证件类型不能为空:必填！");
               // credtype must be a certificate type that IsExistCertype accepts.
               bool  isexists = BusinessDataAccessFacade.BusinessFacade.UCheckInLogBusiness.IsExistCertype(credtype);
               if (!isexists)
                   throw new Exception("该证件类型系统不支持：系统只支持0：身份证(代码0)；1：驾驶证(代码1)；2：军工官证(代码2)3：护照(代码3)");
                if (string.IsNullOrEmpty(credno))
                    throw new Exception("身份证号码不能为空:必填！");
                // Only type "0" has a length rule. For example, a 15-character number with
                // credtype "0" is rejected, while any non-empty number passes for other types.
                if (credtype == "0" && credno.Length != 18)
                    throw new Exception("身份证的长度必须为18位");//验证身份证的合法性
                if (string.IsNullOrEmpty(room_no))
                    throw new Exception("房间号不能为空:必填！");
               // The first matching room row supplies both the room type code used for pricing and
               // the room code used for the order and the room-state push.
               List<TRRoom> listroom= BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom(){HotelCode=hotelcode,RoomNo=room_no});
               if (listroom.Count == 0)
                   throw new Exception("该宾馆不存在该房间号:请核实!");
               roomtype = listroom.First<TRRoom>().RoomTypeCode;
               roomcode = listroom.First<TRRoom>().RoomCode;
               if (string.IsNullOrEmpty(standard))
                   throw new Exception("入住标准不能为空:必填！");
               // The standard code must exist for this hotel, not just anywhere.
               List<THStandard>  standarside = BusinessDataAccessFacade.BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard() { HotelCode = hotelcode, StandardCode = standard });
               if (standarside.Count == 0)
                   throw new Exception("该入住标准不属于你选择的宾馆:请核实！");
               // Because reserveno is required here, the later tests of reserveno for emptiness
               // always take the reservation path.
               if (string.IsNullOrEmpty(reserveno))
                   throw new Exception("预订订单号不能为空:必填!");
               if (string.IsNullOrEmpty(projcetcode))
                   throw new Exception("房价方案不能为空:必填！");
               //查询房价方案是否存在
               //房价方案
               TUMemberType membertype=new TUMemberType();//房价方案和这个宾馆的模型
               // The plan code is looked up in three places: member types (together with the
               // standard), special rooms and hourly rooms. It is accepted if any of the three has
               // a match.
               List<TUMemberType>  listtype = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType(){HotelCode=hotelcode,TypeCode=projcetcode,CheckinStandard=standard},string.Empty);
               List<TRSpecialRoom>  specialtype = BusinessDataAccessFacade.BusinessFacade.RSpecialRoomBusiness.SearchRSpecialRoom(new TRSpecialRoom() { HotelCode = hotelcode, PlanCode = projcetcode });
               List<TRHourRoom> hourtype = BusinessDataAccessFacade.BusinessFacade.RHourRoomBusiness.SearchRHourRoom(new TRHourRoom() { HotelCode = hotelcode, ZCode = projcetcode });
               if ((listtype.Count != 0) || (specialtype.Count != 0)||(hourtype.Count!=0))
               {
                  
                   if (specialtype.Count != 0)
                       pricetype = "3";
                   if (hourtype.Count != 0)
                       pricetype = "2";
                   // A price is looked up only when the request gives none. The lookups run
                   // member, then special, then hourly, each overwriting roomprice. For example, a
                   // code matching both a member type and an hourly plan ends with the hourly
                   // Price. First throws if the matching price table has no row for this room
                   // type.
                   if (string.IsNullOrEmpty(roomprice))
                   {
                       if (listtype.Count != 0)
                           roomprice = BusinessDataAccessFacade.BusinessFacade.URoomPriceBusiness.SearchURoomPrice(new TURoomPrice() { HotelCode = hotelcode, TypeCode = projcetcode, RoomtypeCode = roomtype },string.Empty).First().DiscountPrice.ToString();
                       if(specialtype.Count!=0)
                       {
                           roomprice = BusinessDataAccessFacade.BusinessFacade.RSpecialRoomPriceBusiness.SearchRSpecialRoomPrice(new TRSpecialRoomPrice() { HotelCode = hotelcode, PlanCode = projcetcode,RoomCode=roomtype }).First().FullPrice.ToString();
                           pricetype = "3";
                       }

                       if (hourtype.Count != 0)
                       {
                           roomprice = BusinessDataAccessFacade.BusinessFacade.RHourRoomPriceBusiness.SearchRHourRoomPrice(new TRHourRoomPrice() { HotelCode = hotelcode, RoomCode = roomtype, ZCode = projcetcode }).First().Price.ToString();
                           pricetype = "2";
                       }
                       
                   }
               }
               else 
                   throw new Exception("该宾馆没有该房价方案请核实！");
               // Both source and check-in mode must be present even though the price lookup above
               // has already run.
               if (string.IsNullOrEmpty(marktype))
                   throw new Exception("客源不能为空:必填！");
               if (string.IsNullOrEmpty(checkinmode))
                   throw new Exception("入住方式不能为空:必填！");
                #endregion
              
                

               // The guest's name is converted to a spelling string stored on the guest record as
               // Spell.
               GetPingyin pinyin = new GetPingyin();
               string spell = pinyin.Convert(name, false);
               // sex is not checked above, so an empty or non-numeric value makes short.Parse
               // throw and the reply becomes ERR.
               TUGuest user = new TUGuest() { CertNo = credno, Name = name, Mobile = mobile, Sex = short.Parse(sex), Spell = spell,CertType=credtype };

               TUOrder userorder = new TUOrder();
               // A fixed remark string marks orders created through this method.
               userorder.Remark = "ZIZHUJI";
               userorder.Channel = marktype;
               userorder.CredTypeCode = credtype;
               // roomprice is either the request value or the looked-up price; a non-numeric value
               // fails here. outtime below must likewise parse as a date.
               userorder.Price = float.Parse(roomprice);
               userorder.CheckInTime = System.DateTime.Now;
               userorder.DueCheckOutTime = DateTime.Parse(outtime);
               // Days, NeedBreakfast and AccountTo are fixed at 1 whatever the request's breakfast
               // fields say.
               userorder.Days = 1;
               userorder.RoomCode = roomcode;
               userorder.RoomNo = room_no;
               userorder.RoomTypeCode = roomtype;
               userorder.StandardType = short.Parse(standardtype);
               userorder.MarketType = marktype;
               userorder.NeedBreakfast = 1;
               userorder.AccountTo = 1;
               userorder.Standard = standard;
               userorder.Hotelcode = hotelcode;
               

               TUReserve userreserve = new TUReserve();
               List<TUReserveRoom> listreserveroom = new List<TUReserveRoom>();
               
               if (!string.IsNullOrEmpty(reserveno))
               {
                   // First throws when no reservation matches this order number and hotel, giving
                   // an ERR reply.
                   userreserve = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve() { OrderNo = reserveno, Hotelcode = hotelcode }).First<TUReserve>();
                   IList<Hashtable> listroo = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.SearchUReserveRoom(new TUReserveRoom() { MainOrderNo = reserveno, Hotelcode = hotelcode });
                   // Each reservation-room row is copied field by field into a TUReserveRoom.
                   // Numeric columns go through int.Parse or float.Parse, so a null or malformed
                   // value in any of them stops the check-in.
                   foreach (Hashtable tali in listroo)
                   {
                       TUReserveRoom rers = new TUReserveRoom();
                       rers.Hotelcode = tali["hotelcode"].ToString();
                       rers.IsHandPrice = int.Parse(tali["is_handprice"].ToString());
                       rers.MainOrderNo = tali["main_order_no"].ToString();
                       rers.OrderNo = tali["order_no"].ToString();
                       rers.Price = float.Parse(tali["price"].ToString());
                       rers.RoomCode = tali["room_code"].ToString();
                       rers.RoomtypeCode = tali["roomtype_code"].ToString();
                       rers.State = tali["state"].ToString();
                       rers.UnitAccNo = tali["unit_acc_no"].ToString();
                       // A null create_time falls back to the current time instead of failing.
                       rers.CreateTime = DateTime.Parse(tali["create_time"] != null ? tali["create_time"].ToString() : System.DateTime.Now.ToString());
                       rers.Amount = int.Parse(tali["amount"].ToString());
                       listreserveroom.Add(rers);
                   }
               }

                // Room descriptor for the check-in entry, carrying the code, number and type
                // resolved above.
                TRRoom uTrRoom = new TRRoom();
                uTrRoom.RoomCode = roomcode;
                uTrRoom.RoomNo = room_no;
                uTrRoom.RoomTypeCode = roomtype;

                List<TRRoom> listTRroom = new List<TRRoom>();
                listTRroom.Add(uTrRoom);

                TUCheckIn ucls = new TUCheckIn();
         
                ucls.TuGest = user;
                ucls.TuOrder = userorder;
                // This replaces the "1" set from standardtype with the plan kind worked out during
                // the price lookup.
                userorder.StandardType = short.Parse(pricetype);
                ucls.TrRoom = uTrRoom;
                List<TUCheckIn> listtucheckin = new List<TUCheckIn>();
                listtucheckin.Add(ucls);

                TUTeam tuTeam = null;
                string teamid = string.Empty;
                // A team is built only when teamname is given. Its MaleCode is the first
                // TUMaleModel code for the hotel, and First throws if the hotel has none.
                if (!string.IsNullOrEmpty(teamname))
                {
                    tuTeam = new TUTeam();
                    tuTeam.Name = teamname;
                    teamid = BusinessDataAccessFacade.BusinessFacade.UMaleModelBusiness.SearchUMaleModel(new TUMaleModel { Hotelcode = hotelcode }).First<TUMaleModel>().Code;
                    tuTeam.MaleCode = teamid;
                }

               

                // The check-in service is resolved by the name "UserService" from
                // SpringContextHolder.
                ICheckInService uservice = SpringContextHolder<ICheckInService>.GetObject("UserService");
                result = string.Empty;
                // Having a team selects the create-team check-in type; otherwise the named
                // check-in type is used. The reservation and its room list are passed only when
                // reserveno is non-empty.
                if (tuTeam != null)
                    result = uservice.SaveCheckInNew_Third(CheckIntype.CHECKIN_CHECKINCREATETEAM, reserveno != null && reserveno != "" ? userreserve : null, tuTeam, reserveno != null && reserveno != "" ? listreserveroom : null, listtucheckin, hotelcode).Result;
                else
                    result = uservice.SaveCheckInNew_Third(CheckIntype.CHECKIN_CHECKIN_HASNAME, reserveno != null && reserveno != "" ? userreserve : null, tuTeam, reserveno != null && reserveno != "" ? listreserveroom : null, listtucheckin, hotelcode).Result;
                // Only Constants.SUCCESS counts as success. Any other returned string is rethrown
                // as the exception message, so it appears in the ERR reply.
                if (result == Constants.SUCCESS)
                {
                    // Room-state refresh message is pushed for this room code and hotel after a
                    // successful save.
                    ChannelManager.Instance.PushBusinessMsg("第三方", MsgType.ROOMSTATE, roomcode, "刷新房态",hotelcode);

                   
                    string sendstr = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";

                    sendstr += "<Context><Msg ID=\"OK\">成功</Msg><Body>";
                    foreach (var test in listtucheckin)
                    {
                        // OrderNo is read from the order after the save call; this method never
                        // sets it before. DueCheckOutTime is written with the default DateTime
                        // formatting.
                        sendstr += "<Order_no>" + test.TuOrder.OrderNo + "</Order_no><outtime>" + test.TuOrder.DueCheckOutTime + "</outtime><roomno>" + test.TuOrder.RoomNo + "</roomno>";
                    }
                    sendstr += "</Body></Context>";
                    result = sendstr;
                }
                else
                {
                    throw new Exception(result);
                }

            }
            catch (Exception e)
            {
                // Failure reply: the exception message is placed inside the Msg element as-is.
                result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
                result += "<Context><Msg ID=\"ERR\">失败:" + e.Message + "</Msg>";
                result += "</Context>";
            }
            return result;
        }

        /// <summary>
        /// Lists the hotel's special-room plans as SUVERL elements with plan_code and plan_name. A
        /// hotel with no plans gets an OK reply with an empty Body, and an empty hotel code gets an
        /// ERR reply.
        /// </summary>
        public string GetSpacialPlanpriceCode(string hotelcode)
        {
            string result = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(hotelcode))
                    throw new Exception("酒店代码不能为空:必填！");
                List<TRSpecialRoom> listsp = BusinessDataAccessFacade.BusinessFacade.RSpecialRoomBusiness.SearchRSpecialRoom(new TRSpecialRoom() { HotelCode = hotelcode });
                result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                result += "<Msg ID=\"OK\">成功</Msg>";
                result += "<Body>";
                foreach (var test in listsp)
                {
                    result += "<SUVERL>";
                    result += "<plan_code>" + test.PlanCode + "</plan_code>";
                    result += "<plan_name>" + test.Planname + "</plan_name>";
                    result += "</SUVERL>";
                }
                result += "</Body>";
                result += "</Context>";
            }
            catch (Exception e)
            {
                result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
                result += "<Context><Msg ID=\"ERR\">失败:" + e.Message + "</Msg>";
                result += "</Context>";
            }
            return result;
        }

        /// <summary>
        /// Same layout as the special-plan listing but built from hourly-room plans, using ZCode as
        /// plan_code and ZName as plan_name. These codes are what reserveCheckInRoom recognizes as
        /// hourly plans.
        /// </summary>
        public string GetZcodePlanPriceCode(string hotelcode)
        {
            string result = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(hotelcode))
                    throw new Exception("酒店代码不能为空:必填！");
                List<TRHourRoom> listsp = BusinessDataAccessFacade.BusinessFacade.RHourRoomBusiness.SearchRHourRoom(new TRHourRoom() { HotelCode = hotelcode });
                result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                result += "<Msg ID=\"OK\">成功</Msg>";
                result += "<Body>";
                foreach (var test in listsp)
                {
                    result += "<SUVERL>";
                    result += "<plan_code>" + test.ZCode + "</plan_code>";
                    result += "<plan_name>" + test.ZName + "</plan_name>";
                    result += "</SUVERL>";
                }
                result += "</Body>";
                result += "</Context>";
            }
            catch (Exception e)
            {
                result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
                result += "<Context><Msg ID=\"ERR\">失败:" + e.Message + "</Msg>";
                result += "</Context>";
            }
            return result;
        }

        /// <summary>
        /// Maps room flags to a single descriptive label. The checks run road, window, quiet,
        /// smokeless, and each match overwrites the result, so only the last matching label
        /// survives. For example, Window 1 and Smokeless 1 returns the smokeless label. Road is
        /// matched on 0, the others on 1, and a room with no matching flag gives an empty string.
        /// </summary>
        private string GetEnvironmentByRoom(TRRoom code)
        {
            string result = string.Empty;
            if (code.Road == 0 && code.Road != null)
            {
                result = "不靠马路";
            }
            if (code.Window == 1 && code.Window!=null)
            {
                result = "有窗";
            }
            if (code.Quiet == 1&&code.Quiet!=null)
            {
                result = "安静";
            }
            if (code.Smokeless == 1&&code.Smokeless!=null)
            {
                result = "无烟房";
            }

            return result;
             
        }
        
    }

    
}
