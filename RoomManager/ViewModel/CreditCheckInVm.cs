/*
 * Creates or cancels a credit check-in for one room order. The constructor looks up the order by
 * the number in the room-state model. It fills the bindable room and guest fields, picks the
 * button label from the order type, and builds the guest and reservation objects that later calls
 * reuse. DealwithOrder then branches on that label: cancelling calls the remote cancel service,
 * while creating runs a qualification check and then HandleCreditCheckIn. Failed service calls
 * show the result and save a check-in log, refusals only show a message, and each success sets
 * IsOk to true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Model;
using System.Windows.Forms;
using Model.UserService;
using Microsoft.Practices.Prism.Commands;
using Common.ViewModelBase;

namespace RoomManager.ViewModel
{
    public class CreditCheckInVm : BaseViewModel
    {
        /// <summary>
        /// Filled only by the constructor and read by DealwithOrder; they stay null when no order
        /// matches.
        /// </summary>
        TUOrder order;
        TUGuest tuGuest;
        TUReserve tuReserve;
        /// <summary>
        /// Only the first order matching the number is used. If none match, every field stays null,
        /// BtnContent stays null, and DealwithOrder later matches neither label and does nothing.
        /// </summary>
        public CreditCheckInVm(RoomMaxStateModel _maxmodel)
        {
            ObservableCollection<TUOrder> tuOrders = Model.ServiceConnect.UserConnect.SearchUOrder(new TUOrder { _order_no = _maxmodel._order_no });
            if (tuOrders.Count > 0)
            {
                this.order = tuOrders.First();
                this.RoomNo = tuOrders.First()._room_no;
                this.RoomType = _maxmodel._room_type_title;
                this.GuestName = tuOrders.First()._name;
                this.GuestCredNo = tuOrders.First()._cred_no;
                // The label doubles as the mode switch that DealwithOrder tests, so order type "6"
                // yields the cancel label and any other type yields the create label.
                if (tuOrders.First()._order_type == "6")
                {
                    this.BtnContent = "取消信用住";
                }
                else
                {
                    this.BtnContent = "创建信用住";
                }
                // The name, credential number, source, type and third-party number are copied from
                // the order once here; later changes to the order are not reflected in these two
                // objects.
                this.tuGuest = new TUGuest() { _name = this.order._name, _cert_no = this.order._cred_no };
                this.tuReserve = new TUReserve() { _order_source = this.order._order_source, _order_type = this.order._order_type,_third_order_no=this.order._third_order_no };
            }

        }

        private string _btnContent;
        public string BtnContent
        {
            get { return _btnContent; }
            set
            {
                _btnContent = value;
                this.RaisePropertyChanged("BtnContent");
            }
        }
        private string _roomNo;
        public string RoomNo
        {
            get { return _roomNo; }
            set
            {
                _roomNo = value;
                this.RaisePropertyChanged("RoomNo");
            }
        }
        private string _roomType;
        public string RoomType
        {
            get { return _roomType; }
            set
            {
                _roomType = value;
                this.RaisePropertyChanged("RoomType");
            }
        }
        private string _guestName;
        public string GuestName
        {
            get { return _guestName; }
            set
            {
                _guestName = value;
                this.RaisePropertyChanged("GuestName");
            }
        }
        private string _guestCredNo;
        public string GuestCredNo
        {
            get { return _guestCredNo; }
            set
            {
                _guestCredNo = value;
                this.RaisePropertyChanged("GuestCredNo");
            }
        }
        /// <summary>
        /// Starts false and is only set to true, by DealwithOrder after a successful cancel or
        /// create; failures leave it as it was.
        /// </summary>
        private bool _isOk;

        public bool IsOk
        {
            get { return _isOk; }
            set { _isOk = value;
            this.RaisePropertyChanged("IsOk");
            }
        }
        /// <summary>
        /// Acts on the order according to BtnContent and reports the outcome through IsOk and
        /// message boxes rather than a return value. Every branch ends in an early return, so no
        /// two paths run in one call.
        /// </summary>
        public void DealwithOrder()
        {
            // Cancel is attempted only when the order number differs from the third-party number.
            // With the cancel label and equal numbers, the create test below is also false, so the
            // method does nothing.
            if (this.BtnContent == "取消信用住" && this.order._order_no != this.order._third_order_no)
            {
                // The third-party number must be a valid 64-bit integer string; otherwise
                // Int64.Parse throws and the exception leaves this method.
                long thirdOrderNo = Int64.Parse(order._third_order_no);
                string result = Model.ServiceConnect.UserConnect.CreditCheckInCancel(thirdOrderNo);
                // Here success must equal the constant exactly, unlike the create paths, which
                // accept any result that starts with it.
                if (result == Common.Constants.SUCCESS)
                {
                    this.IsOk = true;
                    // Only _id and _order_type are set on the object passed to UpdateUOrder, and
                    // its return value is not read.
                    Model.ServiceConnect.UserConnect.UpdateUOrder(new TUOrder() { _id = this.order._id, _order_type = "5" });
                    return;
                }
                else
                {
                    // On a failed cancel the service text is shown first; then a log entry records
                    // the user, their IP, the room, the order and the price.
                    Common.Event.CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = result });
                    TUCheckInLog tuCheckInLog = new TUCheckInLog();
                    tuCheckInLog._hotel_code = this.order._hotelcode;
                    tuCheckInLog._ip = Common.User.GetUser()._ip;
                    tuCheckInLog._name = Common.User.GetUser()._name;
                    tuCheckInLog._room_no = this.order._room_no;
                    tuCheckInLog._order_no = this.order._order_no;
                    tuCheckInLog._price = this.order._price;
                    tuCheckInLog._business_type = "Y3-0";
                    tuCheckInLog._business_detail = "订单异动日志/取消信用住订单失败/" + "房间号:" + tuCheckInLog._room_no + "/金额：" + tuCheckInLog._price + ")";
                    tuCheckInLog._bigbusiness_type = "Y3";
                    tuCheckInLog._create_time = DateTime.Now;
                    Model.ServiceConnect.UserConnect.SaveUCheckInLog(tuCheckInLog);
                    return ;
                }
            }
            // On the create path, an order already of type "6" goes straight to
            // HandleCreditCheckIn, and any other type must first pass CheckQualification.
            if (this.BtnContent == "创建信用住")
            {
                string ret = null;
                if (this.tuReserve._order_type == "6")
                {
                    string result = Model.ServiceConnect.UserConnect.HandleCreditCheckIn(this.order, this.tuReserve, this.tuGuest);
                    // StartsWith treats any result that begins with the success constant as
                    // success, so the service may append text after it.
                    if (!result.StartsWith(Common.Constants.SUCCESS))
                    {
                        TUCheckInLog tuCheckInLog = new TUCheckInLog();
                        tuCheckInLog._hotel_code = this.order._hotelcode;
                        tuCheckInLog._ip = Common.User.GetUser()._ip;
                        tuCheckInLog._name = Common.User.GetUser()._name;
                        tuCheckInLog._room_no = this.order._room_no;
                        tuCheckInLog._order_no = this.order._order_no;
                        tuCheckInLog._price = this.order._price;
                        tuCheckInLog._business_type = "Y3-0";
                        tuCheckInLog._bigbusiness_type = "Y3";
                        tuCheckInLog._create_time = DateTime.Now;
                        tuCheckInLog._business_detail = "订单异动日志(更新信用住订单已入住状态失败:" + "/房间号:" + tuCheckInLog._room_no + "/入住时间：" + order._check_in_time + ")";
                        Model.ServiceConnect.UserConnect.SaveUCheckInLog(tuCheckInLog);
                        Common.Event.CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = result });
                        return;
                    }
                    else
                    {
                        this.IsOk = true;
                        return;
                    }
                }
                // CheckQualification answers with the success constant, "1", "0" or other text,
                // and each answer gets its own branch below.
                ret=Model.ServiceConnect.UserConnect.CheckQualification(this.order, this.tuGuest);
                if (ret == Common.Constants.SUCCESS)
                {
                    string result = Model.ServiceConnect.UserConnect.HandleCreditCheckIn(this.order, this.tuReserve, this.tuGuest);
                    if (!result.StartsWith(Common.Constants.SUCCESS))
                    {
                        TUCheckInLog tuCheckInLog = new TUCheckInLog();
                        tuCheckInLog._hotel_code = this.order._hotelcode;
                        tuCheckInLog._ip = Common.User.GetUser()._ip;
                        tuCheckInLog._name = Common.User.GetUser()._name;
                        tuCheckInLog._room_no = this.order._room_no;
                        tuCheckInLog._order_no = this.order._order_no;
                        tuCheckInLog._price = this.order._price;
                        tuCheckInLog._business_type = "Y3-0";
                        tuCheckInLog._bigbusiness_type = "Y3";
                        tuCheckInLog._create_time = DateTime.Now;
                        tuCheckInLog._business_detail = "订单异动日志(创建信用住订单失败:" + "/房间号:" + tuCheckInLog._room_no + "/入住时间：" + order._check_in_time + ")";
                        Model.ServiceConnect.UserConnect.SaveUCheckInLog(tuCheckInLog);
                        Common.Event.CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = result });
                        return;
                    }
                    else
                    {
                        this.IsOk = true;
                        return;
                    }
                }
                else
                {
                    // A "1" answer asks the operator to confirm. If they decline or close the box,
                    // nothing is created, logged or shown.
                    if (ret == "1")
                    {
                        bool? boolresult = Common.ShowWindow.UMessageBox.Show(Common.Constants.TOOLTIPTITLE, "该用户可享受信用住服务免押金、免排队、免查房、秒退房,是否使用信用住?");
                        // Show returns a nullable bool, and GetValueOrDefault already yields false
                        // for null, so only an explicit true continues.
                        if (boolresult.GetValueOrDefault() && boolresult.HasValue)
                        {
                            string result = Model.ServiceConnect.UserConnect.HandleCreditCheckIn(this.order,this.tuReserve, this.tuGuest);
                            if (!result.StartsWith(Common.Constants.SUCCESS))
                            {
                                TUCheckInLog tuCheckInLog = new TUCheckInLog();
                                tuCheckInLog._hotel_code = this.order._hotelcode;
                                tuCheckInLog._ip = Common.User.GetUser()._ip;
                                tuCheckInLog._name = Common.User.GetUser()._name;
                                tuCheckInLog._room_no = this.order._room_no;
                                tuCheckInLog._order_no = this.order._order_no;
                                tuCheckInLog._price = this.order._price;
                                tuCheckInLog._business_type = "Y3-0";
                                tuCheckInLog._bigbusiness_type = "Y3";
                                tuCheckInLog._create_time = DateTime.Now;
                                tuCheckInLog._business_detail = "订单异动日志(创建信用住订单失败:" + "/房间号:" + tuCheckInLog._room_no + "/入住时间：" + order._check_in_time + ")";
                                Model.ServiceConnect.UserConnect.SaveUCheckInLog(tuCheckInLog);
                                Common.Event.CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = result });
                                return;
                            }
                            else
                            {
                                this.IsOk = true;
                                return;
                            }
                        }
                    }
                    else if(ret=="0")
                    {
                        // A "0" answer only shows a fixed message and writes no log entry.
                        Common.Event.CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = "该用户无信用住资格,请检查" });
                    }
                    else
                    {
                        // Any other answer is treated as error text and shown unchanged.
                        Common.Event.CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = ret });
                    }
                }
            }
        }

    }
}
