/*
 * Answers four read-only queries from outside callers: room states, reservations, room types and
 * room prices of a hotel. Each method reads the request into a DataSet, takes trimmed fields from
 * the first SUVERL row and requires hotel_code and key. It then checks the key with IsThirdSource,
 * runs one business query, and writes one SUVERL element per result inside a Context reply with
 * Msg ID OK. Any exception, including the validation ones, yields a Context with Msg ID ERR and
 * the exception's message. Free-text values are escaped with XmlEscapeMemberValue, and
 * GetStateByRoom also merges reservation data into the room states it reports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using System.Xml;
using MELREVIO.Server.Models.User;
using System.Data;
using System.IO;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Business.Hotel;
using MELREVIO.Server.Common;
using log4net;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Business.Room;
using MELREVIO.Server.Business.User;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Service.Common
{
    public partial class ThirdpartyService : BaseService, IThirdpartyService
    {

        /// <summary>
        /// 获取房间状态
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public string GetStateByRoom(string message)
        {
            // Holds the reply text on both the success and the error path, and is returned once
            // after the try/catch.
            string errorMessage;
            try
            {
                DataSet ds = new DataSet();
                StringReader strReader = new StringReader(message);
                XmlTextReader xmlReader = new XmlTextReader(strReader);
                // With no resolver set, external DTDs or entities named in the message are not
                // fetched while the request is read.
                xmlReader.XmlResolver = null;
                ds.ReadXml(xmlReader);
                // Values are trimmed, so a field made only of spaces counts as empty in the checks
                // below. room_no, building and floor are optional filters passed to the room
                // search as given.
                string hotelCode = ds.Tables["SUVERL"].Rows[0]["hotel_code"].ToString().Trim();
                string roomNo = ds.Tables["SUVERL"].Rows[0]["room_no"].ToString().Trim();
                string building = ds.Tables["SUVERL"].Rows[0]["building"].ToString().Trim();
                string floor = ds.Tables["SUVERL"].Rows[0]["floor"].ToString().Trim();
                string key = ds.Tables["SUVERL"].Rows[0]["key"].ToString().Trim();
                // Checks run in this order: hotel code present, key present, key authorized. The
                // first failure decides the message.
                if (string.IsNullOrEmpty(hotelCode))
                {
                    throw new Exception("宾馆代码,不能为空！");
                }
                if (string.IsNullOrEmpty(key))
                {
                    throw new Exception("来源不能为空:必填！");
                }
                if (!this.IsThirdSource(key))
                {
                    throw new Exception("该第三方未授权请咨询授权");
                }
                IRRoomBusiness roomBusiness = SpringContextHolder<IRRoomBusiness>.GetObject("RRoomBusiness");
                // The reservations returned for the hotel are indexed by room_code. The
                // ContainsKey check keeps the first row per room and skips later ones, since
                // Hashtable.Add would throw on a duplicate key; for example, two rows with the
                // same room code leave one entry.
                IList<Hashtable> uReserveRoomList = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.SearchUReserveRoom_day(new TUReserveRoom { Hotelcode = hotelCode });
                Hashtable hashTable = new Hashtable();
                foreach (Hashtable uReserveRoom in uReserveRoomList)
                {
                    if (!hashTable.ContainsKey(uReserveRoom["room_code"]))
                    {
                        hashTable.Add(uReserveRoom["room_code"], uReserveRoom);
                    }
                }


                // Rooms are searched by hotel, room number, building and floor. The reservation
                // index is built before this so each room can be checked against it in the loop.
                List<TRRoom> roomList = roomBusiness.SearchRRoom(new TRRoom { HotelCode = hotelCode, RoomNo = roomNo,Building=building,Floor=floor});
                errorMessage = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                errorMessage += "<Msg ID=\"OK\">成功</Msg>";
                errorMessage += "<Body>";
                foreach (TRRoom info in roomList)
                {
                    // A room whose RoomCode is a key of the index is reported with state YD
                    // instead of its stored state. The lookup uses object equality, so it only
                    // matches when RoomCode and the stored room_code values have the same type as
                    // well as the same value.
                    if (hashTable.ContainsKey(info.RoomCode))
                    {
                        // Only the object being written out changes here; nothing in this method
                        // saves it.
                        info.RoomStateCode = "YD";
                    }
                    errorMessage += "<SUVERL><hotel_code>" + info.HotelCode + "</hotel_code>";
                    errorMessage += "<room_code>" + info.RoomCode + "</room_code>";
                    errorMessage += "<room_no>" + XmlEscapeMemberValue(info.RoomNo) + "</room_no>";
                    errorMessage += "<building>" + XmlEscapeMemberValue(info.Building) + "</building>";
                    errorMessage += "<floor>" + XmlEscapeMemberValue(info.Floor) + "</floor>";
                    errorMessage += "<room_type_code>" + info.RoomTypeCode + "</room_type_code>";
                    errorMessage += "<room_state_code>" + info.RoomStateCode + "</room_state_code>";
                    errorMessage += "<outside_line>" + XmlEscapeMemberValue(info.OutsideLine) + "</outside_line>";
                    errorMessage += "<publish>" + info.Publish + "</publish>";
                    errorMessage += "<toward>" + XmlEscapeMemberValue(info.Toward) + "</toward>";
                    // road, window, quiet and smokeless all carry the value of
                    // GetEnvironmentByRoom for this room, computed separately for each tag.
                    errorMessage += "<road>" + this.GetEnvironmentByRoom(info) + "</road>";
                    errorMessage += "<window>" + this.GetEnvironmentByRoom(info) + "</window>";
                    errorMessage += "<quiet>" + this.GetEnvironmentByRoom(info) + "</quiet>";
                    errorMessage += "<smokeless>" + this.GetEnvironmentByRoom(info) + "</smokeless>";
                    errorMessage += "<creater>" + XmlEscapeMemberValue(info.Creater) + "</creater>";
                    errorMessage += "<create_time>" + info.CreateTime + "</create_time>";
                    errorMessage += "<last_time>" + info.LastTime + "</last_time>";
                    errorMessage += "<remark>" + XmlEscapeMemberValue(info.Remark) + "</remark>";
                    errorMessage += "<lock_info>" + XmlEscapeMemberValue(info.LockInfo) + "</lock_info>";
                    errorMessage += "<door_lock_build>" + XmlEscapeMemberValue(info.DoorLockBuild) + "</door_lock_build>";
                    errorMessage += "<door_lock_num>" + XmlEscapeMemberValue(info.DoorLockNum) + "</door_lock_num>";
                    errorMessage += "<door_lock_floor>" + XmlEscapeMemberValue(info.DoorLockFloor) + "</door_lock_floor>";
                    errorMessage += "<guest_num>" + info.GuestNum + "</guest_num>";
                    errorMessage += "<card_num>" + info.CardNum + "</card_num>";
                    errorMessage += "<lock_parametero>" + XmlEscapeMemberValue(info.LockParametero) + "</lock_parametero>";
                    errorMessage += "<lock_parametert>" + XmlEscapeMemberValue(info.LockParametert) + "</lock_parametert>";
                    errorMessage += "<lock_parameters>" + XmlEscapeMemberValue(info.LockParameters) + "</lock_parameters>";
                    errorMessage += "<lock_parameterf>" + XmlEscapeMemberValue(info.LockParameterf) + "</lock_parameterf>";
                    errorMessage += "<lock_parameterv>" + XmlEscapeMemberValue(info.LockParameterv) + "</lock_parameterv>";
                    errorMessage += "<interface_code>" + info.InterfaceCode + "</interface_code>";
                    // The open tag takes its value from ReverseOpen.
                    errorMessage += "<open>" + info.ReverseOpen + "</open>";
                    errorMessage += "<lock_room>" + info.LockRoom + "</lock_room>";
                    errorMessage += "</SUVERL>";
                }
                // An empty room list still gives an OK reply with an empty Body.
                errorMessage += "</Body></Context>";
            }
            catch (Exception err)
            {
                // The error reply has no Body, and err.Message follows the failure prefix.
                errorMessage = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                errorMessage += "<Msg ID=\"ERR\">失败:" + err.Message + "</Msg>";
                errorMessage += "</Context>";

            }
            return errorMessage;
        }
        /// <summary>
        /// 获取预订信息
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public string GetReserve(string message)
        {
            string errorMessage;
            try
            {
                DataSet ds = new DataSet();
                StringReader strReader = new StringReader(message);
                XmlTextReader xmlReader = new XmlTextReader(strReader);
                xmlReader.XmlResolver = null;
                ds.ReadXml(xmlReader);
                // mobile is read from a column named Mobile with a capital M, unlike the other
                // lower-case names. All eight columns must exist in the first SUVERL row.
                string hotelCode = ds.Tables["SUVERL"].Rows[0]["hotel_code"].ToString().Trim();
                string orderNo = ds.Tables["SUVERL"].Rows[0]["order_no"].ToString().Trim();
                string inTime = ds.Tables["SUVERL"].Rows[0]["in_time"].ToString().Trim();
                string credNo = ds.Tables["SUVERL"].Rows[0]["cred_no"].ToString().Trim();
                string key = ds.Tables["SUVERL"].Rows[0]["key"].ToString().Trim();
                string orderType = ds.Tables["SUVERL"].Rows[0]["order_type"].ToString().Trim();
                string orderSource = ds.Tables["SUVERL"].Rows[0]["order_source"].ToString().Trim();
                string mobile = ds.Tables["SUVERL"].Rows[0]["Mobile"].ToString().Trim();
                // Fields are required in this order: hotel code, key, key authorization, then
                // in_time.
                if (string.IsNullOrEmpty(hotelCode))
                {
                    throw new Exception("酒店代码不能为空,必填！");
                }
                if (string.IsNullOrEmpty(key))
                {
                    throw new Exception("第三方授权码不能为空:必填！");
                }
                if (!this.IsThirdSource(key))
                {
                    throw new Exception("该第三方未授权请咨询授权");
                }
                if (string.IsNullOrEmpty(inTime))
                {
                    throw new Exception("预订时间不能为空:必填");
                }
                // in_time is parsed with DateTime.Parse under the server's culture, so text that
                // cannot be read as a date throws and ends in the ERR reply.
                DateTime inDateTime = DateTime.Parse(inTime);
                // Empty order_no, cred_no, order_type, order_source and Mobile values are passed
                // to SelectReserveByReserveRoom as they are, and the parsed date goes into
                // InTime1.
                TUReserve tUReserve = new TUReserve { Hotelcode = hotelCode, OrderNo = orderNo, CredNo = credNo, OrderType = orderType, OrderSource = orderSource, InTime1 = inDateTime, Mobile = mobile };
                IList<Hashtable> reserveList = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SelectReserveByReserveRoom(tUReserve);
                // This reply's declaration writes the encoding as lower-case utf-8, while the
                // error reply below and the other methods write UTF-8.
                errorMessage = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><Context><Msg ID=\"OK\">成功</Msg>";
                errorMessage += "<Body>";
                // Each row becomes one SUVERL element with a fixed tag order. A missing key gives
                // null, which concatenates as an empty element. The name, credential number,
                // mobile, group name, creator, salesman, remark, third-party order number, room
                // type title and room number are escaped.
                foreach (Hashtable reserve in reserveList)
                {
                    errorMessage += "<SUVERL>";
                    errorMessage += "<order_no>" + reserve["order_no"] + "</order_no>";
                    errorMessage += "<name>" + XmlEscapeMemberValue(reserve["name"]) + "</name>";
                    errorMessage += "<cred_no>" + XmlEscapeMemberValue(reserve["cred_no"]) + "</cred_no>";
                    errorMessage += "<mobile>" + XmlEscapeMemberValue(reserve["mobile"]) + "</mobile>";
                    errorMessage += "<groupname>" + XmlEscapeMemberValue(reserve["groupname"]) + "</groupname>";
                    errorMessage += "<menber_no>" + reserve["menber_no"] + "</menber_no>";
                    errorMessage += "<in_time>" + reserve["in_time"] + "</in_time>";
                    errorMessage += "<out_time>" + reserve["out_time"] + "</out_time>";
                    errorMessage += "<daynum>" + reserve["daynum"] + "</daynum>";
                    errorMessage += "<channel>" + reserve["channel"] + "</channel>";
                    errorMessage += "<market_type>" + reserve["market_type"] + "</market_type>";
                    errorMessage += "<state>" + reserve["state"] + "</state>";
                    errorMessage += "<create_time>" + reserve["create_time"] + "</create_time>";
                    errorMessage += "<creater>" + XmlEscapeMemberValue(reserve["creater"]) + "</creater>";
                    errorMessage += "<hotelcode>" + reserve["hotelcode"] + "</hotelcode>";
                    errorMessage += "<salesman>" + XmlEscapeMemberValue(reserve["salesman"]) + "</salesman>";
                    errorMessage += "<unit_acc_no>" + reserve["unit_acc_no"] + "</unit_acc_no>";
                    errorMessage += "<isgroup>" + reserve["isgroup"] + "</isgroup>";
                    errorMessage += "<standard_type>" + reserve["standard_type"] + "</standard_type>";
                    errorMessage += "<standard>" + reserve["standard"] + "</standard>";
                    errorMessage += "<remark>" + XmlEscapeMemberValue(reserve["remark"]) + "</remark>";
                    errorMessage += "<keep_time>" + reserve["keep_time"] + "</keep_time>";
                    errorMessage += "<activity_code>" + reserve["activity_code"] + "</activity_code>";
                    errorMessage += "<medi_code>" + reserve["medi_code"] + "</medi_code>";
                    errorMessage += "<credit_limit>" + reserve["credit_limit"] + "</credit_limit>";
                    errorMessage += "<order_source>" + reserve["order_source"] + "</order_source>";                                                
                    errorMessage += "<order_type>" + reserve["order_type"] + "</order_type>";                                                
                    errorMessage += "<third_order_no>" + XmlEscapeMemberValue(reserve["third_order_no"]) + "</third_order_no>";                                                
                    errorMessage += "<room_credit_limit>" + reserve["room_credit_limit"] + "</room_credit_limit>";                                                
                    errorMessage += "<guarantee_type>" + reserve["guarantee_type"] + "</guarantee_type>";                                                
                    errorMessage += "<guarantee_amount>" + reserve["guarantee_amount"] + "</guarantee_amount>";                                                
                    errorMessage += "<room_type_title>" + XmlEscapeMemberValue(reserve["room_type_title"]) + "</room_type_title>";                                                
                    errorMessage += "<price>" + reserve["price"] + "</price>";          
                    errorMessage += "<room_no>" + XmlEscapeMemberValue(reserve["room_no"]) + "</room_no>";        
                    errorMessage += "<room_code>" + reserve["room_code"] + "</room_code>";        
                    errorMessage += "<roomtype_code>" + reserve["roomtype_code"] + "</roomtype_code>";        
                    errorMessage += "<reserveorder>" + reserve["reserveorder"] + "</reserveorder>";   
                    errorMessage += "</SUVERL>";
                }
                errorMessage += "</Body></Context>";

            }
            catch (Exception err)
            {
                errorMessage = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                errorMessage += "<Msg ID=\"ERR\">失败:" + err.Message + "</Msg>";
                errorMessage += "</Context>";

            }
            return errorMessage;
        }
        /// <summary>
        /// 获取房型信息
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public string GetRoomType(string message)
        {
            string errorMessage;
            try
            {
                DataSet ds = new DataSet();
                StringReader strReader = new StringReader(message);
                XmlTextReader xmlReader = new XmlTextReader(strReader);
                xmlReader.XmlResolver = null;
                ds.ReadXml(xmlReader);
                // room_type_title and room_type_code are optional filters. hotel_code and key are
                // required, in that order, before the key is authorized.
                string hotelCode = ds.Tables["SUVERL"].Rows[0]["hotel_code"].ToString().Trim();
                string roomTypeTitle = ds.Tables["SUVERL"].Rows[0]["room_type_title"].ToString().Trim();
                string roomTypeCode = ds.Tables["SUVERL"].Rows[0]["room_type_code"].ToString().Trim();
                string key = ds.Tables["SUVERL"].Rows[0]["key"].ToString().Trim();
                if (string.IsNullOrEmpty(hotelCode))
                {
                    throw new Exception("宾馆代码不能为空！");
                }
                if (string.IsNullOrEmpty(key))
                {
                    throw new Exception("来源不能为空:必填！");
                }
                if (!this.IsThirdSource(key))
                {
                    throw new Exception("该第三方未授权请咨询授权");
                }

                // The room type business object is resolved by name from the Spring container on
                // each call and searches room types by hotel, code and title.
                IRRoomTypeBusiness uReserveBusiness = SpringContextHolder<IRRoomTypeBusiness>.GetObject("RRoomTypeBusiness");
                List<TRRoomType> roomTypeList = uReserveBusiness.SearchRRoomType(new TRRoomType { HotelCode = hotelCode, RoomTypeCode = roomTypeCode, RoomTypeTitle = roomTypeTitle });
                errorMessage = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                errorMessage += "<Msg ID=\"OK\">成功</Msg>";
                errorMessage += "<Body>";
                // Each room type becomes one SUVERL element. The title, information and remark are
                // escaped; prices and counts use their default string form, so null values become
                // empty elements.
                foreach (TRRoomType info in roomTypeList)
                {
                    errorMessage += "<SUVERL><hotel_code>" + info.HotelCode + "</hotel_code>";
                    errorMessage += "<room_type_code>" + info.RoomTypeCode + "</room_type_code>";
                    errorMessage += "<room_type_title>" + XmlEscapeMemberValue(info.RoomTypeTitle) + "</room_type_title>";
                    errorMessage += "<market_price>" + info.MarketPrice + "</market_price>";
                    errorMessage += "<individual_price>" + info.IndividualPrice + "</individual_price>";
                    errorMessage += "<agreement_price>" + info.AgreementPrice + "</agreement_price>";
                    errorMessage += "<members_price>" + info.MembersPrice + "</members_price>";
                    errorMessage += "<mediation_price>" + info.MediationPrice + "</mediation_price>";
                    errorMessage += "<over_reserve_num>" + info.OverReserveNum + "</over_reserve_num>";
                    errorMessage += "<check_in_num>" + info.CheckInNum + "</check_in_num>";
                    errorMessage += "<information>" + XmlEscapeMemberValue(info.Information) + "</information>";
                    errorMessage += "<reservation>" + info.Reservation + "</reservation>";
                    errorMessage += "<first_deposit>" + info.FirstDeposit + "</first_deposit>";
                    errorMessage += "<next_deposit>" + info.NextDeposit + "</next_deposit>";
                    errorMessage += "<hours_price>" + info.HoursPrice + "</hours_price>";
                    errorMessage += "<remark>" + XmlEscapeMemberValue(info.Remark) + "</remark>";
                    errorMessage += "</SUVERL>";
                }
                // When no room types are found, the reply is still OK with an empty Body.
                errorMessage += "</Body></Context>";

            }
            catch (Exception err)
            {
                errorMessage = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                errorMessage += "<Msg ID=\"ERR\">失败:" + err.Message + "</Msg>";
                errorMessage += "</Context>";

            }


            return errorMessage;
        }
        /// <summary>
        /// 获取房价
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public string GetRoomPrice(string message)
        {
            string errorMessage;
            try
            {
                DataSet ds = new DataSet();
                StringReader strReader = new StringReader(message);
                XmlTextReader xmlReader = new XmlTextReader(strReader);
                xmlReader.XmlResolver = null;
                ds.ReadXml(xmlReader);
                // type_code and roomtype_code narrow the price search and may be empty; hotel_code
                // and key are required.
                string hotelCode = ds.Tables["SUVERL"].Rows[0]["hotel_code"].ToString().Trim();
                string typeCode = ds.Tables["SUVERL"].Rows[0]["type_code"].ToString().Trim();
                string roomtypeCode = ds.Tables["SUVERL"].Rows[0]["roomtype_code"].ToString().Trim();
                string key = ds.Tables["SUVERL"].Rows[0]["key"].ToString().Trim();
                if (string.IsNullOrEmpty(hotelCode))
                {
                    throw new Exception("酒店代码不能为空,必填！");
                }
                if (string.IsNullOrEmpty(key))
                {
                    throw new Exception("授权代码不能为空,必填！");
                }
                if (!this.IsThirdSource(key))
                {
                    throw new Exception("该第三方未授权请咨询授权");
                }
                // Prices come back as Hashtable rows from QueryURoomPrice, filtered by hotel, type
                // code and room type code.
                IList<Hashtable> roomPriceList = BusinessDataAccessFacade.BusinessFacade.URoomPriceBusiness.QueryURoomPrice(new TURoomPrice { HotelCode = hotelCode, TypeCode = typeCode, RoomtypeCode = roomtypeCode });
                errorMessage = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                errorMessage += "<Msg ID=\"OK\">成功</Msg>";
                errorMessage += "<Body>";
                // Each row becomes one SUVERL element. Keys missing from a row give empty
                // elements, and only remark is escaped.
                foreach (Hashtable roomPrice in roomPriceList)
                {
                    errorMessage += "<SUVERL>";
                    errorMessage += "<type_code>" + roomPrice["type_code"] + "</type_code>";
                    errorMessage += "<roomtype_code>" + roomPrice["roomtype_code"] + "</roomtype_code>";
                    errorMessage += "<discount_price>" + roomPrice["discount_price"] + "</discount_price>";
                    errorMessage += "<breakfast_num>" + roomPrice["breakfast_num"] + "</breakfast_num>";
                    errorMessage += "<first_deposit>" + roomPrice["first_deposit"] + "</first_deposit>";
                    errorMessage += "<next_deposit>" + roomPrice["next_deposit"] + "</next_deposit>";
                    errorMessage += "<start_price>" + roomPrice["start_price"] + "</start_price>";
                    errorMessage += "<add_unit_time_price>" + roomPrice["add_unit_time_price"] + "</add_unit_time_price>";
                    errorMessage += "<add_top_money>" + roomPrice["add_top_money"] + "</add_top_money>";
                    errorMessage += "<last_mod_time>" + roomPrice["last_mod_time"] + "</last_mod_time>";
                    errorMessage += "<remark>" + XmlEscapeMemberValue(roomPrice["remark"]) + "</remark>";
                    errorMessage += "<hotel_code>" + roomPrice["hotel_code"] + "</hotel_code>";
                    errorMessage += "</SUVERL>";
                }
                errorMessage += "</Body></Context>";
            }
            catch (Exception err)
            {
                errorMessage = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                errorMessage += "<Msg ID=\"ERR\">失败:" + err.Message + "</Msg>";
                errorMessage += "</Context>";

            }


            return errorMessage;
        }
    }
}
