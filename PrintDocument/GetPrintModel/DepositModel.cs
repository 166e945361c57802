/*
 * Builds the data for a printed deposit slip from one account record. The constructor fills the
 * shared header: slip name, hotel name, print time, a bill number requested from
 * SerialNoConnect.GetBillNo with the "YJD" prefix string, logos, a QR image and the opening image.
 * GetPrintModel(long?) then looks up the account and loads the service guide lines. It fills
 * guest, price and date fields from a team record when the account has no room number, and from
 * the order record when it does. GetInStandard turns a standard type and code into a display name.
 * The method returns the model it filled, or null after showing a message when no account matches.
 */
using Common;
using Common.Event;
using Model.HotelModels;
using Model.HotelService;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserService;
using PrintDocument.PrintModel;
using System;
using System.Linq;

namespace PrintDocument.GetPrintModel
{
    public class DepositModel
    {
        /// <summary>
        /// This is the only model the object fills. Each call to GetPrintModel(long?) writes into
        /// this instance and returns it. Header values set by the constructor are shared across
        /// calls, and fields written by one call stay until a later call overwrites them.
        /// </summary>
        private DepositPrintModel printModel = new DepositPrintModel();

        public DepositModel()
        {
            printModel.InvoiceName = "押金单";                                  //发票名称
            printModel.HotelName = User.GetHotel()._name;                          //酒店名称
            // The print time is taken when the object is built, not when GetPrintModel runs, and
            // it is precise only to the minute.
            printModel.PrintTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm");      //打印时间
            printModel.InvoiceNo = SerialNoConnect.GetBillNo("YJD");             //发票号
            printModel.LogoSourceA4 = CommonFun.GetHotelLogo();
            printModel.SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png";
            printModel.LogoSource76 = CommonFun.GetHotelLogo();
            printModel.QRSource76 = CommonFun.GetHotelQR();
        }

        /// <summary>
        /// Looks up accounts using the given id as the _id filter and keeps only the first match.
        /// </summary>
        public DepositPrintModel GetPrintModel(long? accountId)
        {
            THAccounts acc = HotelConnect.SearchHAccounts(new THAccounts { _id = accountId }).FirstOrDefault();
            if (acc != null)
            {
                // The guide text is split on either a CR or an LF character, not on the
                // two-character pair. RemoveEmptyEntries drops the empty piece between them, so
                // "A\r\nB\r\n" yields exactly the two entries "A" and "B".
                printModel.ServiceGuides = HotelConnect.SearchHSysConstant(new THSysConstant { _code = Constants.PRINTKNOW }).FirstOrDefault()._first_value
                                                .Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
                // An account whose room number is null, empty or whitespace is read through the
                // team whose relation code equals the account number. Any other account is read
                // through the order with that order number.
                if (string.IsNullOrWhiteSpace(acc._room_no))
                {
                    TUTeam team = UserConnect.SearchUTeam(new TUTeam { _rela_code = acc._no }).FirstOrDefault();
                    // This goes through DepositPrintModel's own Deposit setter, so a money value
                    // of 500 arrives as "500" and gets the MoneyToString text appended.
                    printModel.Deposit = acc._money.ToString();
                    // The market type decides which of Customer, Company, Mediation or the
                    // membership fields gets filled. Any other value fills none of them. On this
                    // team path the team's unit account number is the search key for both the
                    // protocol unit and the intermediary lookups.
                    switch (team._market_type)
                    {
                        case "散客":
                            printModel.Customer = team._team_name;
                            break;
                        case "单位":
                            printModel.Company = UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = team._unit_acc_no }).FirstOrDefault()._name;
                            break;
                        case "中介":
                            printModel.Mediation = UserConnect.SearchUMedi(new TUMedi { _medi_code = team._unit_acc_no }).FirstOrDefault()._medi_name;
                            break;
                        // The member is found by the team's member number, and the card type name
                        // by the member's type code. The CardType and AvailablePoints setters add
                        // their labels, so 120 remaining points prints as "可用积分:120".
                        case "会员":
                            TUMember member = UserConnect.SearchUMember(new TUMember { _acc_no = team._menber_no }).FirstOrDefault();
                            printModel.CardID = member._card_no;
                            printModel.CardType = UserConnect.SearchUMemberType(new TUMemberType { _type_code = member._member_type }).FirstOrDefault()._type_name;
                            printModel.AvailablePoints = member._remain_point.ToString();
                            break;
                    }
                    printModel.ClientName = team._team_name;
                    // The team's standard type string is passed unchanged, so only "1", "2" or "3"
                    // produce a name.
                    printModel.InStandard = GetInStandard(team._standard_type, team._standard, team._hotelcode);
                    printModel.OrderNo = acc._no;
                    // The cashier is whatever User.GetUser returns, cast to THUser.
                    printModel.Cashier = ((THUser)User.GetUser())._name;
                    printModel.Arrival = team._in_time.Value.ToString("yyyy-MM-dd HH:mm");
                    // Departure uses DateTime's default ToString for the current culture, while
                    // Arrival uses the "yyyy-MM-dd HH:mm" pattern.
                    printModel.Departure = team._out_time.Value.ToString();
                    printModel.Remark = acc._remark;
                }
                else
                {
                    // Both the relation row and the order are found by the account number. The
                    // relation's in-state later decides where Departure comes from.
                    TUOrderRela rela = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = acc._no }).FirstOrDefault();
                    TUOrder order = UserConnect.SearchUOrder(new TUOrder { _order_no = acc._no }).FirstOrDefault();
                    printModel.Deposit = acc._money.ToString();
                    printModel.Address = order._address;
                    switch (order._market_type)
                    {
                        case "散客":
                            printModel.Customer = order._name;
                            break;
                        case "单位":
                            printModel.Company = UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = order._unit_acc_no }).FirstOrDefault()._name;
                            break;
                        case "中介":
                            printModel.Mediation = UserConnect.SearchUMedi(new TUMedi { _medi_code = order._medi_code }).FirstOrDefault()._medi_name;
                            break;
                        case "会员":
                            TUMember member = UserConnect.SearchUMember(new TUMember { _acc_no = order._member_acc_no }).FirstOrDefault();
                            printModel.CardID = member._card_no;
                            printModel.CardType = UserConnect.SearchUMemberType(new TUMemberType { _type_code = member._member_type }).FirstOrDefault()._type_name;
                            printModel.AvailablePoints = member._remain_point.ToString();
                            break;
                    }
                    printModel.ClientName = order._name;
                    printModel.IdNo = order._cred_no;
                    // The order's standard type is converted to text so it can match the "1", "2"
                    // or "3" cases in GetInStandard.
                    printModel.InStandard = GetInStandard(order._standard_type.ToString(), order._standard, order._hotelcode);
                    printModel.OrderNo = acc._no;
                    printModel.Price = order._price.ToString();
                    printModel.RoomNo = order._room_no;
                    printModel.RoomType = RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = order._room_type_code }).FirstOrDefault()._room_type_title;
                    printModel.Cashier = ((THUser)User.GetUser())._name;
                    // The phone number comes from the guest record that matches both the order's
                    // name and its certificate number.
                    printModel.ClientTel = UserConnect.SearchUGuest(new TUGuest { _name = order._name,_cert_no=order._cred_no }).FirstOrDefault()._mobile;
                    printModel.Arrival = order._check_in_time.Value.ToString("yyyy-MM-dd HH:mm");
                    // When the relation's in-state is "3", the order's due check-out time is
                    // printed. In every other state the out time comes from the history order
                    // whose check-in number equals the account number.
                    printModel.Departure = rela._in_state == "3" ? order._due_check_out_time.Value.ToString("yyyy-MM-dd HH:mm")
                                                                : UserConnect.SearchUHistoryOrder(new TUHistoryOrder { _checkinno = acc._no }).FirstOrDefault()._out_time.Value.ToString("yyyy-MM-dd HH:mm");
                    printModel.Remark = acc._remark;
                }
            }
            else
            {
                // When no account matches, a message is shown with a null sender and the caller
                // gets null, so the caller must check the result before printing.
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = "该条押金账务不存在"
                });
                return null;
            }
            return printModel;
        }

        /// <summary>
        /// Returns the display name of a standard, hour-room or plan record found by code plus
        /// hotel code. For example, type "3" with code C searches special rooms by plan code C and
        /// returns _planname. Any other type, including null, skips every lookup and returns null.
        /// </summary>
        private string GetInStandard(string standardType, string standardCode, string hotelCode)
        {
            string inStandard = null;
            switch (standardType)
            {
                case "1":  //标准房
                    THStandard standard = HotelConnect.SearchHStandard(new THStandard { _standard_code = standardCode, _hotel_code = hotelCode }).FirstOrDefault();
                    inStandard = standard._standard_name;
                    break;
                case "2":  //钟点房
                    TRHourRoom hourRoom = RoomConnect.SearchRHourRoom(new TRHourRoom { _z_code = standardCode, _hotel_code = hotelCode }).FirstOrDefault();
                    inStandard = hourRoom._z_name;
                    break;
                case "3":  //计划房
                    TRSpecialRoom specialRoom = RoomConnect.SearchRSpecialRoom(new TRSpecialRoom { _plan_code = standardCode, _hotel_code = hotelCode }).FirstOrDefault();
                    inStandard = specialRoom._planname;
                    break;
            }
            return inStandard;
        }

        /// <summary>
        /// This overload ignores acc and returns a new, empty DepositPrintModel, leaving the
        /// instance filled by the other overload untouched.
        /// </summary>
        public DepositPrintModel GetPrintModel(Accounts acc)
        {
            return new DepositPrintModel();
        }
    }
}
