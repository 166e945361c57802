/*
 * Loads the checked-in detail rows of one order in the background and lets the user pick a new
 * price plan, event and price for each row. It then writes the checked rows back as order updates
 * and records a price-change anomaly for each one that saves. The constructor starts a
 * BackgroundWorker that runs Refresh off the UI thread. Refresh builds one ProlongLivedModel per
 * row, runs ChangedCust and then NewAgreementAndPrice on it, and hands the results to the UI
 * through the dispatcher. SaveChangeRates checks each row's price against a floor computed by
 * GetStandPrice and its Get*RoomPrice helpers. ChangedCust writes guestCode and targetType, which
 * are shared by all rows, and GetEventList reads them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using Common.Event;
using Common.ViewModelBase;
using Telerik.Windows.Controls;
using Common;

using System.Collections.Concurrent;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.ServiceConnect;


namespace RoomManager.ViewModel
{
    //改价
    public class ChangeRatesViewModel : BaseViewModel, INotifyPropertyChanged
    {
        //传入的User
        public Model.HUser GetUser;

        //客人档案
        public string guestCode;
        /// <summary>
        /// ChangedCust overwrites guestCode and targetType for each row it processes, so after
        /// Refresh they hold the values of the last row with a member, unit or intermediary
        /// account. GetEventList reads them as they stand at the time it is called.
        /// </summary>
        public short targetType;

        #region 属性
        //订单明细集合
        private ObservableCollection<RoomManager.Bussiness.ProlongLivedModel> _uorderlist;
        /// <summary>
        /// The getter creates an empty collection on first read, so bindings and the Count checks
        /// in Refresh and SaveChangeRates never see null. SaveChangeRates walks this list and acts
        /// only on rows whose _IsChecked is true.
        /// </summary>
        public ObservableCollection<RoomManager.Bussiness.ProlongLivedModel> _uOrderList
        {
            get
            {
                if (_uorderlist == null) { _uorderlist = new ObservableCollection<RoomManager.Bussiness.ProlongLivedModel>(); }
                return _uorderlist;
            }
            set
            {
                _uorderlist = value;
                RaisePropertyChanged("_uOrderList");
            }
        }

        private RoomManager.Bussiness.ProlongLivedModel _selectuorderitem;
        /// <summary>
        /// Refresh sets this to the first row once loading has finished.
        /// </summary>
        public RoomManager.Bussiness.ProlongLivedModel _SelectUOrderItem
        {
            get
            {
                return _selectuorderitem;
            }
            set
            {
                _selectuorderitem = value;
                RaisePropertyChanged("_SelectUOrderItem");
            }
        }

        //异动类型集合
        private ObservableCollection<Model.RoomService.TRAnomaly> _anomalylist;
        public ObservableCollection<Model.RoomService.TRAnomaly> _AnomalyList
        {
            get
            {
                if (_anomalylist == null) { _anomalylist = new ObservableCollection<Model.RoomService.TRAnomaly>(); }
                return _anomalylist;
            }
            set
            {
                _anomalylist = value;
                RaisePropertyChanged("_AnomalyList");
            }
        }

        //选中的异动类型
        private Model.RoomService.TRAnomaly _selectanomalyitem;
        public Model.RoomService.TRAnomaly _SelectAnomalyItem
        {
            get
            {
                return _selectanomalyitem;
            }
            set
            {
                _selectanomalyitem = value;
                RaisePropertyChanged("_SelectAnomalyItem");
            }
        }

        //商务备注
        private ObservableCollection<Model.HotelService.THBusinessRemark> _businessremarklist;
        /// <summary>
        /// Filled by Refresh with the business remarks whose type is "YD-FJ", the same code the
        /// saved anomaly records use.
        /// </summary>
        public ObservableCollection<Model.HotelService.THBusinessRemark> _BusinessRemarkList
        {
            get
            {
                if (_businessremarklist == null) { _businessremarklist = new ObservableCollection<Model.HotelService.THBusinessRemark>(); }
                return _businessremarklist;
            }
            set
            {
                _businessremarklist = value;
                RaisePropertyChanged("_BusinessRemarkList");
            }
        }

        //选中的商务备注
        private string _selectremark;
        /// <summary>
        /// The text chosen here goes into the _remark of every anomaly record that SaveChangeRates
        /// writes. Refresh resets it to an empty string.
        /// </summary>
        public string _SelectRemark
        {
            get
            {
                return _selectremark;
            }
            set
            {
                _selectremark = value;
                RaisePropertyChanged("_SelectRemark");
            }
        }

        private Model.RoomMaxStateModel _maxstatemodel;
        /// <summary>
        /// The room-state entry passed to the constructor. Refresh reads its _order_no to look up
        /// the order's detail rows.
        /// </summary>
        public Model.RoomMaxStateModel _MaxStateModel
        {
            get
            {
                return _maxstatemodel;
            }
            set
            {
                _maxstatemodel = value;
                RaisePropertyChanged("_MaxStateModel");
            }
        }

        //标题
        private string _headertext;
        public string _HeaderText
        {
            get
            {
                return _headertext;
            }
            set
            {
                _headertext = value;
                RaisePropertyChanged("_HeaderText");
            }
        }
        //协议方案
        private ObservableCollection<string> _housePlanObc;

        /// <summary>
        /// Seeded lazily with three plan names in this order: FJFASK, FJFASGFJ, FJFAHDFJ.
        /// NewAgreementAndPrice reads this view-model list, not the row's own list, in the
        /// is_handprice == 2 case.
        /// </summary>
        public ObservableCollection<string> HousePlanObc
        {
            get
            {
                if (_housePlanObc == null)
                {
                    _housePlanObc = new ObservableCollection<string>();
                    _housePlanObc.Add(Common.Constants.FJFASK);
                    _housePlanObc.Add(Common.Constants.FJFASGFJ);
                    _housePlanObc.Add(Common.Constants.FJFAHDFJ);
                }
                return _housePlanObc;
            }
            set
            {
                _housePlanObc = value;
                RaisePropertyChanged("HousePlanObc");
            }
        }

      
        private string eventTitle;

        public string EventTitle
        {
            get { return eventTitle; }
            set
            {
                eventTitle = value;
                RaisePropertyChanged("EventTitle");
            }
        }

       
        #endregion

        /// <summary>
        /// 加载初始化
        /// </summary>
        /// <param name="_maxmodel">选择的房态</param>
        /// <param name="user"></param>
        public ChangeRatesViewModel(Model.RoomMaxStateModel _maxmodel, Model.HUser user)
        {
            //绑定传入参数
            this.GetUser = user;

          
            // The state model must be set before the worker starts, because Refresh reads
            // _MaxStateModel._order_no on the worker thread.
            _MaxStateModel = _maxmodel;
            
            // All the remote lookups in Refresh run on the worker thread, so the constructor
            // returns before the lists are filled.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += OnBackgroundWorker3DoWork;
            worker.RunWorkerCompleted += OnBackgroundWorker3RunWorkerCompleted;
            worker.RunWorkerAsync();
           
            
        }

        /// <summary>
        /// Only detaches both handlers so the worker no longer holds references to this view model.
        /// It does not read e.Error or e.Result.
        /// </summary>
        void OnBackgroundWorker3RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            worker.DoWork -= OnBackgroundWorker3DoWork;
            worker.RunWorkerCompleted -= OnBackgroundWorker3RunWorkerCompleted;

            
        }

        /// <summary>
        /// Runs on a thread-pool thread, so any UI-bound state Refresh changes must go through the
        /// dispatcher.
        /// </summary>
        void OnBackgroundWorker3DoWork(object sender, DoWorkEventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// 初始化列表
        /// </summary>
        private void Refresh()
        {

            // The remark list is fetched here on the worker thread and is only assigned to the
            // bound property inside the dispatcher call below.
            System.Collections.ObjectModel.ObservableCollection<Model.HotelService.THBusinessRemark> remarkList = Model.ServiceConnect.HotelConnect.SearchHBusinessRemark(new Model.HotelService.THBusinessRemark() { _busi_type = "YD-FJ" });

            //订单明细费用查询
            System.Collections.ObjectModel.ObservableCollection<Model.UserModels.OrderRelaModel> uOrders = Model.ServiceConnect.UserConnect.SearchAllOrderRela(new Model.UserService.TUOrder { _order_no = _MaxStateModel._order_no });

            // Only detail rows whose _in_state is "3" are kept; rows in any other state never
            // appear in the list and so can never be changed.
            IEnumerable<Model.UserModels.OrderRelaModel> orderList = uOrders.ToList().Where(x => x._in_state == "3" );

            ObservableCollection<RoomManager.Bussiness.ProlongLivedModel> orderModel = new ObservableCollection<RoomManager.Bussiness.ProlongLivedModel>();

            foreach (var item in orderList)
            {
                // Stamps the order number of the selected room state onto each row, so later code
                // can read it from the row itself.
                item._order_no = _MaxStateModel._order_no;
                RoomManager.Bussiness.ProlongLivedModel singleOrderModel = new RoomManager.Bussiness.ProlongLivedModel()
                {
                    _IsChecked = false,
                    _UOrderRela = item,

                };
                // The order of these calls matters. ChangedCust may replace the row's plan list
                // with three member entries, and NewAgreementAndPrice then picks plans from that
                // list by index.
                ChangedCust(singleOrderModel);
                NewAgreementAndPrice(item,singleOrderModel);
                orderModel.Add(singleOrderModel);
            }
            
            //刷新前台对象数据
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // This runs on the UI thread through Dispatcher.Invoke, because bound
                // ObservableCollections must be replaced on the thread that owns the view.
                _BusinessRemarkList = remarkList;
                _SelectRemark = string.Empty;
                _uOrderList = new ObservableCollection<RoomManager.Bussiness.ProlongLivedModel>();
                _uOrderList = orderModel;

                // With no rows left after filtering, nothing is selected and SaveChangeRates later
                // does nothing and returns true.
                if (_uOrderList.Count > 0)
                {
                    _SelectUOrderItem = _uOrderList[0];
                    // Only the first row starts checked. The others must be checked by the user
                    // before SaveChangeRates will save them.
                    _uOrderList[0]._IsChecked = true;
                }

            }));


        }

        /// <summary>
        /// Sets up a row's starting plan, event and price from its stored _is_handprice. For values
        /// 0 and 1 the old plan is picked from the row's list by index. For value 2 the third entry
        /// is used and the stored activity becomes the only event choice. Any other value leaves
        /// the row untouched. In every branch the new price starts equal to the stored _price.
        /// </summary>
        private void NewAgreementAndPrice(Model.UserModels.OrderRelaModel o, RoomManager.Bussiness.ProlongLivedModel model)
        {
            // Example: a member row whose list ChangedCust set to FJFAHY, FJFASGFJ, FJFAHDFJ, with
            // _is_handprice 1, gets FJFASGFJ as its old plan; with _is_handprice 0 it gets FJFAHY.
            if (o.UOrder._is_handprice == 1 || o.UOrder._is_handprice==0)
            {
                model._OldAgreement = o.UOrder._is_handprice==1 ?model.HousePlanObc[1] : model.HousePlanObc[0];
                model._OldEvent = "无";

                // Drops the third entry, so rows in this branch can only choose between the first
                // two plans. The old plan was read before the removal, so the indexes above still
                // point at the intended entries.
                model.HousePlanObc.RemoveAt(2);
                // First() throws if no entry equals the old plan, but the old plan was just taken
                // from this same list at index 0 or 1, and those survive the RemoveAt(2).
                model._NewAgreement = model.HousePlanObc.First(x => model._OldAgreement == x);
                model._NewPrice = Convert.ToDecimal(model._UOrderRela.UOrder._price);

                // An event with pattern id 5 and name "无" is added and selected. ChangeEventPrice
                // has no case for id 5, so it leaves the price unchanged for this choice.
                model.EventRoomPriceTypeList.Add(new Model.UserModels.EventRoomPriceType()
                {
                    Event_pattern_id = 5,
                    Event_name = "无"
                });
                model.SelectActivitytype = model.EventRoomPriceTypeList[0];
            }
            else if (o.UOrder._is_handprice == 2)
            {
                // The old plan is read from index 2 before RemoveAt(0), because the removal shifts
                // that entry down to index 1.
                model._OldAgreement = model.HousePlanObc[2];
                model._OldEvent = o.UOrder.event_name;
                model.HousePlanObc.RemoveAt(0);
                // The match is looked up in this view model's HousePlanObc, not in the row's own
                // list.
                model._NewAgreement = HousePlanObc.First(x => model._OldAgreement == x);
                model._NewPrice = Convert.ToDecimal(model._UOrderRela.UOrder._price);

                // The stored activity code and name become the row's only event choice, and that
                // choice is selected straight away.
                model.EventRoomPriceTypeList.Add(new Model.UserModels.EventRoomPriceType
                {
                   Event_code=o.UOrder._activity_code,
                    Event_name = o.UOrder.event_name
                });
                model.SelectActivitytype = model.EventRoomPriceTypeList[0];
            }
        }
        #region  协议价
        /// <summary>
        /// Rebuilds a row's event choices from the hotel's events for its room type. The query is
        /// limited to enabled events of type "2" that cover today.
        /// </summary>
        private void GetEventList(RoomManager.Bussiness.ProlongLivedModel model)
        {
           

            model.EventRoomPriceTypeList.Clear();
            Model.UserService.TUOrder userOrder = new Model.UserService.TUOrder();
           
                // The date window runs from today's midnight to one second before tomorrow's
                // midnight, so it covers exactly the current day.
                Model.HotelService.THEventMain thEventMain = new Model.HotelService.THEventMain
                {
                    _id = -4,
                    _start_date = DateTime.Now.Date,
                    _end_date = DateTime.Now.AddDays(1).Date.AddSeconds(-1),
                    _event_type = "2",
                    _is_enable = 1
                };

                // The guest filter uses the shared guestCode and targetType fields, not values
                // read from this row. They match the row only if ChangedCust last ran on it.
                Model.HotelService.THEventMainByRoomType model_THEventMainByRoomType = new Model.HotelService.THEventMainByRoomType()
                {
                    _market_type = model._UOrderRela.UOrder._market_type,
                    _archives_no = guestCode,
                     _room_type_code = model._UOrderRela.UOrder._room_type_code,
                     _standard_type =model._UOrderRela.UOrder._standard_type,
                    _target_type = targetType,
                    _thEventMain = thEventMain
                };
                //通过房类查询活动 
                var eventData = Model.ServiceConnect.HotelConnect.SearchTHEventMainList(model_THEventMainByRoomType).ToList();
                if (eventData.Any())
                {    
                    // Each event becomes an EventRoomPriceType tied to the row's room type code.
                    // Nothing is added when the query returns nothing, so the list stays empty
                    // after the Clear above.
                    eventData.ForEach(x => model.EventRoomPriceTypeList.Add(new Model.UserModels.EventRoomPriceType(x,model._UOrderRela.UOrder._room_type_code)));
                   
                }
            
        }

        /// <summary>
        /// Sets a row's new plan and price from its selected event's pattern id. The base price is
        /// the walk-in price of the row's room type from GetSkRoomPrice.
        /// </summary>
        private void ChangeEventPrice(RoomManager.Bussiness.ProlongLivedModel orderModel)
        {
            // The walk-in price is looked up before the switch, even for pattern ids that do not
            // use it.
            var standardPrice = GetSkRoomPrice(orderModel._UOrderRela.UOrder._room_type_code);
           
            if (orderModel != null && orderModel.SelectActivitytype != null)
            {
            // Pattern ids 1 to 4 all set the plan to FJFAHDFJ. Id 1 uses the event value as the
            // price. Id 2 multiplies the base by the value, so 300 × 0.8 = 240. Id 3 adds the
            // value, so 300 + 20 = 320. Id 4 subtracts it, so 300 − 20 = 280. Any other id, such
            // as the 5 used for "无", changes nothing.
            switch (orderModel.SelectActivitytype.Event_pattern_id)
            { 
                case 1:
                    orderModel._NewAgreement = Common.Constants.FJFAHDFJ;
                    orderModel._NewPrice = orderModel.SelectActivitytype.RoomPriceValue;
                    break;
                case 2:
                    orderModel._NewAgreement = Common.Constants.FJFAHDFJ;
                    orderModel._NewPrice = (decimal)standardPrice.Value*orderModel.SelectActivitytype.RoomPriceValue;
                   
                    break;
                case 3:
                    orderModel._NewAgreement = Common.Constants.FJFAHDFJ;
                    orderModel._NewPrice = (decimal)standardPrice.Value+orderModel.SelectActivitytype.RoomPriceValue;
                    break;
                case 4:
                    orderModel._NewAgreement = Common.Constants.FJFAHDFJ;
                    orderModel._NewPrice = (decimal)standardPrice.Value - orderModel.SelectActivitytype.RoomPriceValue;
                    break;
            }
            }
        }
        #endregion

        /// <summary>
        /// 保存改价
        /// </summary>
        /// <returns></returns>
        public bool SaveChangeRates()
        {
            // Rows are handled one by one. The first row that fails the price check or the update
            // makes the method return false at once. Rows saved before that failure stay saved,
            // and rows after it are not tried.
            if (_uOrderList.Count > 0)
            {
                foreach (var item in _uOrderList)
                {
                    Model.UserService.TUOrder singleOrder = new Model.UserService.TUOrder();
                    // Unchecked rows are skipped without any check or remote call.
                    if (item._IsChecked)
                    {
                        // Shows its own message box before returning false, so callers only need
                        // to act on the result.
                        if (!ChangePriceVerify(item, GetUser)) { return false; }
                        singleOrder._id = item._UOrderRela.UOrder._id; ;
                        singleOrder._order_no = item._UOrderRela.UOrder._order_no; ;
                        singleOrder._hotelcode = item._UOrderRela.UOrder._hotelcode; ;
                        singleOrder._name = item._UOrderRela.UOrder._name ;
                        singleOrder._spell = item._UOrderRela.UOrder._spell;
                        singleOrder._cred_type_code = item._UOrderRela.UOrder._cred_type_code ;
                        singleOrder._cred_no = item._UOrderRela.UOrder._cred_no;
                        singleOrder._email = item._UOrderRela.UOrder._email;
                        singleOrder._room_no = item._UOrderRela.UOrder._room_no;
                        singleOrder._room_code = item._UOrderRela.UOrder._room_code;
                        singleOrder._room_type_code = item._UOrderRela.UOrder._room_type_code;
                        singleOrder._standard_type = item._UOrderRela.UOrder._standard_type;
                        singleOrder._standard = item._UOrderRela.UOrder._standard ;
                        // Maps the chosen plan name back to the stored flag: FJFASGFJ becomes 1
                        // with no activity code, FJFAHDFJ becomes 2 with the selected event's
                        // code, and any other plan becomes 0. NewAgreementAndPrice reads the same
                        // flag when the rows are loaded.
                        if (item._NewAgreement.Equals(Common.Constants.FJFASGFJ))
                        {
                            singleOrder._is_handprice = 1;
                            singleOrder._activity_code = string.Empty;
                        }
                        else if (item._NewAgreement.Equals(Common.Constants.FJFAHDFJ))
                        {
                            singleOrder._is_handprice = 2;
                            singleOrder._activity_code = item.SelectActivitytype.Event_code;
                        }

                        else
                        {
                            singleOrder._is_handprice =0;
                            singleOrder._activity_code = string.Empty;
                        }
                        // The decimal price is narrowed to float for storage, so very fine
                        // fractions may not round-trip exactly.
                        singleOrder._price = (float)item._NewPrice;
                        singleOrder._market_type = item._UOrderRela.UOrder._market_type;
                        singleOrder._channel = item._UOrderRela.UOrder._channel;
                        singleOrder._check_in_time = item._UOrderRela.UOrder._check_in_time;
                        singleOrder._due_check_out_time = item._UOrderRela.UOrder._due_check_out_time;
                        singleOrder._days = item._UOrderRela.UOrder._days;
                        singleOrder._secrecy = item._UOrderRela.UOrder._secrecy;
                        singleOrder._address = item._UOrderRela.UOrder._address;
                        singleOrder._others = item._UOrderRela.UOrder._others;
                        singleOrder._call_level = item._UOrderRela.UOrder._call_level;
                        singleOrder._account_to = item._UOrderRela.UOrder._account_to ;
                        singleOrder._free_talk = item._UOrderRela.UOrder._free_talk;
                        singleOrder._create_time = item._UOrderRela.UOrder._create_time;
                        singleOrder._member_acc_no = item._UOrderRela.UOrder._member_acc_no;
                        singleOrder._unit_acc_no = item._UOrderRela.UOrder._unit_acc_no ;
                        singleOrder._in_class_no = item._UOrderRela.UOrder._in_class_no ;
                        singleOrder._in_creater = item._UOrderRela.UOrder._in_creater;
                        singleOrder._salesman = item._UOrderRela.UOrder._salesman ;
                        singleOrder._invoice_no = item._UOrderRela.UOrder._invoice_no;
                        singleOrder._park_no = item._UOrderRela.UOrder._park_no;
                        singleOrder._need_breakfast = item._UOrderRela.UOrder._need_breakfast;
                        singleOrder._breakfast = item._UOrderRela.UOrder._breakfast;
                        singleOrder._remark = item._UOrderRela.UOrder._remark;
                        singleOrder._guarantee_no = item._UOrderRela.UOrder._guarantee_no;
                        singleOrder._archives_no = item._UOrderRela.UOrder._archives_no;
                        singleOrder._medi_code = item._UOrderRela.UOrder._medi_code;
                        singleOrder._room_manage_state = item._UOrderRela.UOrder._room_manage_state;
                        singleOrder._room_manage_remark =item._UOrderRela.UOrder._room_manage_remark;
                        singleOrder._rela_code = item._UOrderRela.UOrder._rela_code;

                        float? old_Price = item._UOrderRela.UOrder._price; ;
                        int? old_is_Handprice = item._UOrderRela.UOrder._is_handprice;

                        // The order is sent as a newly built object, so the loaded row's UOrder
                        // keeps its old _price and _is_handprice. The anomaly record below relies
                        // on that to report the old values.
                        string result = UserConnect.UpdateorAddUOrder(singleOrder);
                        //更新并记录日志成功
                        if (result.Equals(Common.Constants.SUCCESS))
                        {
                            // The room-state refresh and the anomaly record happen only after the
                            // update reports Common.Constants.SUCCESS.
                            MessageEx.RefreshRoomStateEx(singleOrder._room_code);

                            //插入异动记录
                            RoomConnect.SaveRAnomaly(new Model.RoomService.TRAnomaly()
                            {
                                _anomalytypecode = "YD-FJ",
                                _roomcode = item._UOrderRela.UOrder._room_code,
                                _oldpriceplan = System.Convert.ToString(item._OldAgreement),
                                _oldprice = System.Convert.ToString(item._UOrderRela.UOrder._price),
                                _newpriceplan = System.Convert.ToString(item._NewAgreement),
                                _newprice = System.Convert.ToString((float)item._NewPrice),
                                _remark = _SelectRemark,
                                _employee = Common.User.GetUser()._name,
                                _oldroom = item._UOrderRela.UOrder._room_no,
                                _newroom = item._UOrderRela.UOrder._room_no,
                            });
                        }
                        else
                        {
                            // Any result other than SUCCESS stops the loop, and no anomaly record
                            // is written for this row.
                            return false;
                        }
                    }
                        

                }
            }
            // Also returned when the list is empty or no row is checked.
            return true;
        }


        #region 价格计算
        //判断价格是否有权限
        private bool ChangePriceVerify(RoomManager.Bussiness.ProlongLivedModel ord, Model.HotelService.THUser user)
        {
            // The user must have _allow_manual_price equal to 1. Null or any other value shows the
            // message and rejects the row before any price lookup is made.
            if (user._allow_manual_price == null || user._allow_manual_price != 1)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "当前用户有手工房价权限,但未设置打折下限" });
                return false;
            }
            // When the listed price lookup returns null, 0 is used instead, which makes the floor
            // 0.
            var standPrice = GetStandPrice(ord); float standardprice = standPrice != null ? standPrice.Value : 0.0F;
            // The floor is the listed price times a tenth of the user's discount lower limit. For
            // example, a listed price of 300 and a tenth of the limit equal to 0.8 give a floor of
            // 240.
            decimal validPrice = Convert.ToDecimal(standardprice * (user._discount_lower_limit / 10));
            // A price exactly equal to the floor passes; only a lower price is rejected, and the
            // message names the room number and the floor.
            if (ord._NewPrice < validPrice)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ord._UOrderRela.RoomNumber + "房间价格不能低于" + validPrice.ToString() });
                return false;
            }
            return true;
        }

        /// <summary>
        /// 挂牌价格
        /// </summary>
        /// <returns></returns>
        private float? GetStandPrice(Bussiness.ProlongLivedModel ord)
        {
            //设置默认值为散客house
            short _priceplan = Convert.ToInt16(ord._UOrderRela.UOrder._standard_type == null ? "1" : ord._UOrderRela.UOrder._standard_type.ToString());
            // The price plan comes from the order's _standard_type and is 1 when that is null.
            // Plan 1 picks the listed price of the guest's market type, plan 2 the hourly price,
            // plan 3 the special price, plan 4 zero, and any other plan the walk-in price.
            string roomTypeCode = ord._UOrderRela.UOrder._room_type_code;
            string standardCode = ord._UOrderRela.UOrder._standard;
            float? standardPrice = 0.0F;

            // "单位" uses the unit account number, "中介" the intermediary code, and "会员" the member
            // account number as the key for their plan-1 lookup. Any other market type, including
            // "散客", uses the walk-in price for plan 1. The method returns 0 unless some lookup
            // sets another value.
            switch (ord._UOrderRela.UOrder._market_type)
            {
                case "散客":
                    switch (_priceplan)
                    {
                        case 1:
                            standardPrice = GetSkRoomPrice(roomTypeCode);
                            break;
                        case 3:
                            standardPrice = GetSpecilRoomPrice(standardCode, roomTypeCode);
                            break;
                        case 2:
                            standardPrice = GetHourRoomPrice(standardCode, roomTypeCode);
                            break;
                        case 4:
                            standardPrice = 0.0F;
                            break;
                        default:
                            standardPrice = GetSkRoomPrice(roomTypeCode);
                            break;
                    }
                    break;
                case "单位":
                    string archivesNo = ord._UOrderRela.UOrder._unit_acc_no;
                    switch (_priceplan)
                    {
                        case 1:
                            standardPrice = GetUnitRoomPrice(archivesNo, roomTypeCode);
                            break;
                        case 3:
                            standardPrice = GetSpecilRoomPrice(standardCode, roomTypeCode);
                            break;
                        case 2:
                            standardPrice = GetHourRoomPrice(standardCode, roomTypeCode);
                            break;
                        case 4:
                            standardPrice = 0.0F;
                            break;
                        default:
                            standardPrice = GetSkRoomPrice(roomTypeCode);
                            break;
                    }
                    break;
                case "中介":
                    string mediCode = ord._UOrderRela.UOrder._medi_code;

                    switch (_priceplan)
                    {
                        case 1:
                            standardPrice = GetMediRoomPrice(mediCode, roomTypeCode);
                            break;
                        case 3:
                            standardPrice = GetSpecilRoomPrice(standardCode, roomTypeCode);
                            break;
                        case 2:
                            standardPrice = GetHourRoomPrice(standardCode, roomTypeCode);
                            break;
                        case 4:
                            standardPrice = 0.0F;
                            break;
                        default:
                            standardPrice = GetSkRoomPrice(roomTypeCode);
                            break;
                    }
                    break;
                case "会员":
                    string memberCode = ord._UOrderRela.UOrder._member_acc_no;
                    switch (_priceplan)
                    {
                        case 1:
                            standardPrice = GetVipRoomPrice(memberCode, roomTypeCode);
                            break;
                        case 3:
                            standardPrice = GetSpecilRoomPrice(standardCode, roomTypeCode);
                            break;
                        case 2:
                            standardPrice = GetHourRoomPrice(standardCode, roomTypeCode);
                            break;
                        case 4:
                            standardPrice = 0.0F;
                            break;
                        default:
                            standardPrice = GetSkRoomPrice(roomTypeCode);
                            break;
                    }
                    break;
                default:
                    switch (_priceplan)
                    {
                        case 1:
                            standardPrice = GetSkRoomPrice(roomTypeCode);
                            break;
                        case 3:
                            standardPrice = GetSpecilRoomPrice(standardCode, roomTypeCode);
                            break;
                        case 2:
                            standardPrice = GetHourRoomPrice(standardCode, roomTypeCode);
                            break;
                        case 4:
                            standardPrice = 0.0F;
                            break;
                        default:
                            standardPrice = GetSkRoomPrice(roomTypeCode);
                            break;
                    }
                    break;
            }
            return standardPrice;
        }
        /// <summary>
        /// 获取散客价格
        /// </summary>
        /// <param name="roomTypeCode">房类编码</param>
        private float? GetSkRoomPrice(string roomTypeCode)
        {
            // Starts at 0, which is the result if there is no default member type or no matching
            // price row and room type.
            float? standardPrice = 0.0F;
            // The walk-in price is the room price of the member type whose _system_default is "0";
            // only the first match is used.
            var defaultMemberType = Model.ServiceConnect.UserConnect.SearchUMemberType(new Model.UserService.TUMemberType() { _system_default = "0" }).FirstOrDefault();
            if (defaultMemberType != null)
            {
                // The room type's _individual_price is used only when a default member type exists
                // but has no price row for this room type.
                var room_price = Model.ServiceConnect.UserConnect.QueryURoomPrice(new Model.UserService.TURoomPrice { _type_code = defaultMemberType._type_code, _roomtype_code = roomTypeCode }).FirstOrDefault();

                if (room_price != null)
                {
                    standardPrice = room_price._discount_price;
                }
                else
                {
                    var room_type = Model.ServiceConnect.RoomConnect.SearchRRoomType(new Model.RoomService.TRRoomType { _room_type_code = roomTypeCode }).FirstOrDefault();
                    if (room_type != null)
                    {
                        standardPrice = room_type._individual_price;
                    }
                }
            }
            return standardPrice;
        }

        /// <summary>
        /// 获取特协价格
        /// </summary>
        /// <param name="standardCode">标准编码</param>
        /// <param name="roomTypeCode">房类编码</param>
        /// <returns></returns>
        private float? GetSpecilRoomPrice(string standardCode, string roomTypeCode)
        {
            // A special price row for this plan code and room type gives its _full_price. Without
            // one, the room type's _market_price is used, and 0 if the room type is also not
            // found.
            float? standardPrice = 0.0F;
            var special_room_price = Model.ServiceConnect.RoomConnect.SearchRSpecialRoomPrice(new Model.RoomService.TRSpecialRoomPrice { _plan_code = standardCode, _room_code = roomTypeCode }).FirstOrDefault();
            if (special_room_price != null)
            {
                standardPrice = special_room_price._full_price;
            }
            else
            {
                var room_type = Model.ServiceConnect.RoomConnect.SearchRRoomType(new Model.RoomService.TRRoomType { _room_type_code = roomTypeCode }).FirstOrDefault();
                if (room_type != null)
                {
                    standardPrice = room_type._market_price;
                }
            }
            return standardPrice;
        }

        /// <summary>
        /// 获取钟点房价格
        /// </summary>
        /// <param name="standardCode">标准编码</param>
        /// <param name="roomTypeCode">房类编码</param>
        /// <returns></returns>
        private float? GetHourRoomPrice(string standardCode, string roomTypeCode)
        {
            float? standardPrice = 0.0F;
            // An hourly price row for this code and room type gives its _price. Otherwise the room
            // type's _hours_price is used, and 0 if the room type is not found.
            var room_hour_price = Model.ServiceConnect.RoomConnect.SearchRHourRoomPrice(new Model.RoomService.TRHourRoomPrice { _z_code = standardCode, _room_code = roomTypeCode }).FirstOrDefault();
            if (room_hour_price != null)
            {
                standardPrice = room_hour_price._price;
            }
            else
            {
                var room_type = Model.ServiceConnect.RoomConnect.SearchRRoomType(new Model.RoomService.TRRoomType { _room_type_code = roomTypeCode }).FirstOrDefault();
                if (room_type != null)
                {
                    standardPrice = room_type._hours_price;
                }
            }
            return standardPrice;
        }

        /// <summary>
        /// 获取单位协议价格
        /// </summary>
        /// <param name="archivesNo">档案号</param>
        /// <param name="roomTypeCode">房类编码</param>
        /// <returns></returns>
        private float? GetUnitRoomPrice(string archivesNo, string roomTypeCode)
        {
            float? standardPrice = 0.0F;
            // A protocol price for this unit account and room type gives its _price. Otherwise the
            // room type's _agreement_price is used, and 0 if the room type is not found.
            var protocol_price = Model.ServiceConnect.UserConnect.SearchUProtocolPrice(new Model.UserService.TUProtocolPrice { _archives_no = archivesNo, _room_type_code = roomTypeCode }).FirstOrDefault();
            if (protocol_price != null)
            {
                standardPrice = protocol_price._price;
            }
            else
            {
                var room_type = Model.ServiceConnect.RoomConnect.SearchRRoomType(new Model.RoomService.TRRoomType { _room_type_code = roomTypeCode }).FirstOrDefault();
                if (room_type != null)
                {
                    standardPrice = room_type._agreement_price;
                }
            }
            return standardPrice;
        }

        /// <summary>
        /// 获取中介价格
        /// </summary>
        /// <param name="mediCode">中介编码</param>
        /// <param name="roomTypeCode">房类编码</param>
        /// <returns></returns>
        private float? GetMediRoomPrice(string mediCode, string roomTypeCode)
        {
            float? standardPrice = 0.0F;
            // The intermediary's rake-back row for this room type gives its _room_price. Otherwise
            // the room type's _mediation_price is used, and 0 if the room type is not found.
            var medi_rake_back = Model.ServiceConnect.UserConnect.SearchUMedRakeBack(new Model.UserService.TUMedRakeBack { _medi_code = mediCode, _room_type_code = roomTypeCode }).FirstOrDefault();
            if (medi_rake_back != null)
            {
                standardPrice = medi_rake_back._room_price;
            }
            else
            {
                var room_type = Model.ServiceConnect.RoomConnect.SearchRRoomType(new Model.RoomService.TRRoomType { _room_type_code = roomTypeCode }).FirstOrDefault();
                if (room_type != null)
                {
                    standardPrice = room_type._mediation_price;
                }
            }
            return standardPrice;
        }

        /// <summary>
        /// 获取会员价格
        /// </summary>
        /// <param name="memberTypeCode">会员类型编码</param>
        /// <param name="roomTypeCode">房类编码</param>
        /// <returns></returns>
        private float? GetVipRoomPrice(string memberTypeCode, string roomTypeCode)
        {
            float? standardPrice = 0.0F;
            // GetStandPrice passes the member account number here. A matching room price row gives
            // its _discount_price; otherwise the room type's _members_price is used, and 0 if the
            // room type is not found.
            var room_price = Model.ServiceConnect.UserConnect.QueryURoomPrice(new Model.UserService.TURoomPrice { _type_code = memberTypeCode, _roomtype_code = roomTypeCode }).FirstOrDefault();
            if (room_price != null)
            {
                standardPrice = room_price._discount_price;
            }
            else
            {
                var room_type = Model.ServiceConnect.RoomConnect.SearchRRoomType(new Model.RoomService.TRRoomType { _room_type_code = roomTypeCode }).FirstOrDefault();
                if (room_type != null)
                {
                    standardPrice = room_type._members_price;
                }
            }
            return standardPrice;
        }
        #endregion
        /// <summary>
        /// 选择帐务单位类型时变化档案证件号
        /// </summary>
        /// <param name="model"></param>
        public void ChangedCust(Bussiness.ProlongLivedModel model)
        {
            // Only the first non-blank account is used, in this order: member account, then unit
            // account, then intermediary code. When all three are blank, guestCode and targetType
            // keep whatever the previous row set.
            if (!string.IsNullOrWhiteSpace(model._UOrderRela.UOrder._member_acc_no))
            {
                // Only member rows have their plan list replaced, with FJFAHY, FJFASGFJ and
                // FJFAHDFJ in that order, and NewAgreementAndPrice then picks from these by index.
                guestCode = model._UOrderRela.UOrder._member_acc_no;
                targetType = 4;
                model.HousePlanObc.Clear();
                model.HousePlanObc.Add(Common.Constants.FJFAHY);
                model.HousePlanObc.Add(Common.Constants.FJFASGFJ);
                model.HousePlanObc.Add(Common.Constants.FJFAHDFJ);
                
            }
            else if (!string.IsNullOrWhiteSpace(model._UOrderRela.UOrder._unit_acc_no))
            {
                // Unit rows keep the plan list their ProlongLivedModel already has; only the
                // shared target fields change.
                guestCode = model._UOrderRela.UOrder._unit_acc_no;
                targetType = 5;
                
            }
            else if (!string.IsNullOrWhiteSpace(model._UOrderRela.UOrder._medi_code))
            {
                // Intermediary rows also keep their existing plan list.
                guestCode = model._UOrderRela.UOrder._medi_code;
                targetType = 6;
            }
        }
      

        #region 命令

        /// <summary>
        /// 选择协议方案命令
        /// </summary>
        public DelegateCommand<object> SelectHousePlanCommand
        {
            // A new command object is built on every read of this property.
            get { return new DelegateCommand<object>(ExecSelectHousePlanCommand, CanExecSelectHousePlanCommand); }
        }

        /// <summary>
        /// The parameter is turned into a room number string, and the first row with that room
        /// number is the one acted on.
        /// </summary>
        private void ExecSelectHousePlanCommand(object obj)
        {
            var roomnum = obj.ToString();
            //找到该对象
            var orderModel = _uOrderList.FirstOrDefault(x => x._UOrderRela.RoomNumber == roomnum);
            // Only a switch to FJFAHDFJ has an effect here; choosing any other plan leaves the row
            // as it is.
            if (orderModel._NewAgreement == Common.Constants.FJFAHDFJ)
            {
                orderModel._IsAlter = false;
                // The event choices are reset to the single activity already stored on the order,
                // not rebuilt from GetEventList, and _IsAlter is set to false.
                orderModel.EventRoomPriceTypeList = new ObservableCollection<Model.UserModels.EventRoomPriceType>()
                {
                   new Model.UserModels.EventRoomPriceType
                   {
                       Event_code=orderModel._UOrderRela.UOrder._activity_code,
                       Event_name=orderModel._UOrderRela.UOrder.event_name
                   }};
                orderModel.SelectActivitytype = orderModel.EventRoomPriceTypeList[0];
                // The new price goes back to the order's stored price, so choosing FJFAHDFJ here
                // undoes any price typed earlier.
                orderModel._NewPrice = Convert.ToDecimal(orderModel._UOrderRela.UOrder._price);
            }

        }

        private bool CanExecSelectHousePlanCommand(object obj)
        {
            // Always true, so the command can run whenever the view invokes it.
            return true;
        }

        #endregion
    }
}
