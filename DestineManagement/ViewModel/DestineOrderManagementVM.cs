/*
 * Drives a reservation-order management screen. It builds the filter choices (arrival period,
 * order state, booking channel), runs a paged order query through UserConnect on an AsyncLoadData
 * worker, and turns each returned order and its room rows into a DestineManagementBusModel whose
 * button flags are set by Buttonconstraint. Each row action first loads customer and rate-plan
 * data with GetReserveRoomListNew and refuses work on orders the server already holds as
 * cancelled. It then opens a dialog or calls the server, and re-runs the query. The last criteria
 * are kept in U_Reserve and the _select* fields, and _flag and _count decide which selection
 * changes actually re-query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;

using Microsoft.Practices.Prism.Commands;

using Model.UserService;
using Model.UserModels;
using Model.HotelService;
using Model.RoomService;

using Common;
using Common.ViewModelBase;
using Common.Command;

using GalaSoft.MvvmLight.Messaging;

using Common.Event;

using DestineManagement.ChildWindow;
using System.Windows.Input;
using Model.ServiceConnect;
using Common.ShowWindow;
using ReserveRoom = Model.UserService.TUReserveRoom;
using Telerik.Windows.Controls;
using Common.Utils;
using Reception.Bussiness;
using Common.CommonView;
using Common.CommonViewModel;

using ServiceConnect = Model.ServiceConnect;
namespace DestineManagement.ViewModel
{
    /// <summary>
    /// Every bindable property below raises PropertyChanged through RaisePropertyChanged with its
    /// own name as a string literal, so renaming a property means changing that string as well.
    /// </summary>
    public class DestineOrderManagementVM : BaseViewModel, INotifyPropertyChanged
    {

        #region 公共参数和字段设定
        /// <summary>
        /// Starts as an empty THHotel, which is why the constructor checks for a blank code before
        /// looking the hotel up; the Hotel property reads and writes this field.
        /// </summary>
        THHotel hotel = new THHotel();

        string isShowHotel = "Hidden";
        string _isremark = "更多>>";

        /// <summary>
        /// Set true by a Selected* setter when the view writes null (the setter then restores the
        /// previous choice). It is cleared by any non-null selection and at the start of every
        /// query's worker. While it is true, the three selection-change handlers do nothing, so
        /// restoring a value does not trigger another query.
        /// </summary>
        private bool _flag;
        /// <summary>
        /// Criteria object of the most recent query, stored by SelectReseveOrderList.
        /// CreateExportDataSoure sends it again without paging to fetch every matching order for
        /// export. It stays null until the first query's worker has run.
        /// </summary>
        private TUReserve U_Reserve;
        /// <summary>
        /// These RelayCommand fields back the lazily created commands below, each built on first
        /// get and then reused; the DelegateCommand properties further down build a new instance on
        /// every get instead.
        /// </summary>
        private RelayCommand _emptyCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _selectDestineTypeCommand;
        private RelayCommand _selectCheckStateCommand;
        private RelayCommand _selectReserveIntimeCommand;
        private RelayCommand _addCommand;
        #endregion
        #region 构造方法
        /// <summary>
        /// Resolves the working hotel first, then builds the filter lists and runs the first query,
        /// then subscribes to refresh notifications; the hotel must come first because the query
        /// copies Hotel._hotel_code into its criteria.
        /// </summary>
        public DestineOrderManagementVM()
        {
            #region 根据当前登陆者的饭店编码查询饭店信息且完成初始化
            if (string.IsNullOrWhiteSpace(Hotel._hotel_code))
            {
                THHotel search = new THHotel();
                // When the logged-in user has no hotel code, the search object goes out with its
                // code unset and whatever hotel comes back first is used.
                string hotelcode = Common.User.GetUser()._hotel_code;
                if (!string.IsNullOrWhiteSpace(hotelcode))
                {
                    search._hotel_code = hotelcode;
                }
                THHotel hotel = HotelConnect.SearchHHotelList(search).FirstOrDefault();
                // If the lookup returns nothing, Hotel stays the empty default and later queries
                // send its blank code.
                if (hotel != null)
                {
                    Hotel = hotel;
                }
            }

            #endregion
            Refresh();

            // Any NotificationMessage whose text is exactly "刷新订单管理" re-runs the query on the
            // first page in advanced mode, keeping the current filter choices; the registration is
            // tied to this instance through Messenger.Default.
            Messenger.Default.Register<NotificationMessage>(this, pm =>
            {
                if (pm.Notification == "刷新订单管理")
                {
                    SelectReseveOrderList(SelectedReserveIntime, SelectedCheckState, SelectedDestineType, true, Constants.PageIndex, Constants.Pagesize);
                }
            });

        }

        /// <summary>
        /// 查看预订单
        /// </summary>
        /// <param name="intime"></param>
        /// <param name="state"></param>
        /// <param name="method"></param>
        public void SelectReseveOrderList(ReserveIntime intime, ReserveState state, ReserveMethod method, bool ishighseach, int pageindex, int pagesize)
        {
            // IsBusy is raised before the worker starts and cleared only in the completion
            // callback passed as LoadData's second argument, so the busy indicator spans the whole
            // query and list rebuild.
            IsBusy = true;
            var loaddata = new AsyncLoadData();
            loaddata.LoadData(() =>
            {
                // Each query clears _flag and records the filters it ran with; the Selected*
                // setters fall back to these recorded values whenever the view later writes null.
                _flag = false;
                _selectintime = intime;
                _selectstate = state;
                _selectmethod = method;

                // Times returns "start" and "end" for the chosen arrival period, for example today
                // 00:00:00 through 23:59:59 for a period without a week case; these form the
                // default arrival window.
                Hashtable u_hastable = Times(intime);
                DateTime start = Convert.ToDateTime(u_hastable["start"]);
                DateTime end = Convert.ToDateTime(u_hastable["end"]);


                // Local object that shadows the U_Reserve field; once filled it is copied into the
                // field further down for later export.
                TUReserve U_Reserve = new TUReserve()
                {
                    _in_time = start,
                    _in_time1 = end,

                };
                // The channel label is turned into source and type codes with an empty ordertype,
                // so YDBD, YDWX and YDGW give "" as type and the first "all" entry gives "" for
                // both. Example: YDXCYF gives source "2" and type "1".
                Hashtable u_hastable_type = GetReserveType(method, string.Empty);
                string ordersource = u_hastable_type["ordersource"] != null ? u_hastable_type["ordersource"].ToString() : null;
                string ordertype = u_hastable_type["ordertype"] != null ? u_hastable_type["ordertype"].ToString() : null;
                // GetReserveState gives "" for the "all" entry and otherwise one of "0", "1", "3",
                // "4" or "5".
                string order_state = GetReserveState(state);
                U_Reserve._order_source = ordersource;
                U_Reserve._order_type = ordertype;
                U_Reserve._state = order_state;

                U_Reserve._hotelcode = Hotel._hotel_code;
                //查询
                if (ishighseach)
                {
                    // Advanced mode: blank date pickers are filled from the preset period so the
                    // screen shows the range in use. The two dates and the typed name, mobile,
                    // group and batch values then replace the preset window in the criteria.
                    if (InBeginTime == null)
                    {
                        InBeginTime = start;
                    }
                    if (InEndTime == null)
                    {
                        InEndTime = end;
                    }
                    
                    U_Reserve._in_time = InBeginTime;
                    U_Reserve._in_time1 = InEndTime;
                    U_Reserve._name = DestinePerson;
                    U_Reserve._mobile = Mobile;
                    U_Reserve._groupname = GropName;
                    U_Reserve._batch_no = BatchNum;
                }
                else
                {
                    // Simple mode wipes the advanced fields on screen, so a later advanced search
                    // refills the dates from whatever period is then selected.
                    InBeginTime = null;
                    InEndTime = null;
                    DestinePerson = null;
                    Mobile = null;
                    GropName = null;
                    BatchNum = null;
                }
                // The server call fills dics with room-row dictionaries, which are matched to
                // orders below by their "main_order_no" key.
                Dictionary<object, object>[] dics = null;
                this.U_Reserve = U_Reserve;
                // Page index and size come from the caller: the first-page constants for new
                // searches, or Page.PageUtil._pageIndex when a row action reloads the current
                // page.
                Page = UserConnect.QueryUReservePage(U_Reserve
                      , new PageUtil()
                      {
                          _pageIndex = pageindex,
                          _pagesize = pagesize,

                      }, ref dics);
                // Page.List holds the orders of the requested page; Page itself is also kept so
                // row actions can read its PageUtil later.
                ObservableCollection<DestineManagementBusModel> temp = Page.List;
                // The bound list is emptied at once but the rows are built into a separate
                // collection that replaces it at the end, so rows are never added one by one to
                // the bound instance.
                ReserveBusList.Clear();
                ObservableCollection<DestineManagementBusModel> busList = new ObservableCollection<DestineManagementBusModel>();
                foreach (DestineManagementBusModel item in temp)
                {
                    // Each order gets a new row model that keeps the server's _Reserve object but
                    // carries its own room list, counts and button flags.
                    DestineManagementBusModel p = new DestineManagementBusModel();
                    var listdics = dics.Where(p1 => p1["main_order_no"].ToString() == item._Reserve._order_no);
                    var reserveroom = SelectDestineRoom(listdics);
                    p._Reserve = item._Reserve;

                    // The displayed order number is the third-party order number when one exists,
                    // otherwise the internal order number.
                    p._Reserve._displayorder = item._Reserve._order_no;
                    if (!string.IsNullOrEmpty(item._Reserve._third_order_no))
                    {
                        p._Reserve._displayorder = item._Reserve._third_order_no;
                    }

                    // The total is the sum of each room row's _amount (null counts as 0), while
                    // the assigned count is the number of rows with a room code. Example: rows
                    // with amounts 2 and 1, only the first with a room code, show "1/3".
                    int u_totalcount = 0;
                    reserveroom.ToList().ForEach(p1 => u_totalcount += p1._ReserveRoom._amount ?? 0);

                    // _IsTownHouse is Constants.TRUE whenever the order has at least one room row,
                    // otherwise Constants.FALSE.
                    p._IsTownHouse = reserveroom.Count > 0 ? Constants.TRUE : Constants.FALSE;

                    p._ReserveRoomList = reserveroom;

                    p.Reservation = item.Reservation;
                    int assignedCount = p._ReserveRoomList.Where(p1 => !string.IsNullOrEmpty(p1._ReserveRoom._room_code)).Count();
                    p._StrDestineRoomCount = assignedCount.ToString() + "/" + u_totalcount.ToString();

                    // Button flags are computed only after the room list is attached, because
                    // Buttonconstraint inspects each room row's state.
                    Buttonconstraint(p);


                    busList.Add(p);

                }

                ReserveBusList = busList;
            }, () =>
            {
                IsBusy = false;
            });

        }

        /// <summary>
        /// 查询订单预订的房型
        /// </summary>
        /// <param name="u_hastable"></param>
        /// <returns></returns>
        public ObservableCollection<ResserveRoomModel> SelectDestineRoom(IEnumerable<Dictionary<object, object>> u_hastable)
        {
            // Builds one ResserveRoomModel per dictionary by key name; unknown keys are ignored
            // and null string values become "". The numeric and date casts are unboxing casts, so
            // the stored value must be exactly long, int, float or DateTime (or null for the
            // nullable ones). On a mismatch the exception is caught and its message written to the
            // console, and the rows finished before it are returned without the failing one.
            ObservableCollection<ResserveRoomModel> u_resroom = new ObservableCollection<ResserveRoomModel>();
            try
            {
                ResserveRoomModel rr = null;
                foreach (Dictionary<object, object> item2 in u_hastable)
                {
                    rr = new ResserveRoomModel();
                    foreach (KeyValuePair<object, object> k in item2)
                    {
                        // "main_order_no" is written twice, to _rela_code and to the room row.
                        // "roomtype_code" also creates _SelectrRoomType holding only that code.
                        if (k.Key.ToString() == "id") { rr._ReserveRoom._id = (long)k.Value; }
                        else if (k.Key.ToString() == "order_no") { rr._ReserveRoom._order_no = k.Value == null ? "" : k.Value.ToString(); }
                        else if (k.Key.ToString() == "room_no") { rr._RoomNumber = k.Value == null ? "" : k.Value.ToString(); }
                        else if (k.Key.ToString() == "room_type_title") { rr._RoomTypeTitle = k.Value == null ? "" : k.Value.ToString(); }
                        else if (k.Key.ToString() == "roomtype_code") { rr._ReserveRoom._roomtype_code = k.Value == null ? "" : k.Value.ToString(); rr._SelectrRoomType = new TRRoomType { _room_type_code = rr._ReserveRoom._roomtype_code }; }
                        else if (k.Key.ToString() == "amount") { rr._ReserveRoom._amount = (int?)k.Value; }
                        else if (k.Key.ToString() == "unit_acc_no") { rr._ReserveRoom._unit_acc_no = k.Value == null ? "" : k.Value.ToString(); }
                        else if (k.Key.ToString() == "price") { rr._ReserveRoom._price = (float?)k.Value; }
                        else if (k.Key.ToString() == "room_code") { rr._ReserveRoom._room_code = k.Value == null ? "" : k.Value.ToString(); }
                        else if (k.Key.ToString() == "remark") { rr._ReserveRoom._remark = k.Value == null ? "" : k.Value.ToString(); }
                        else if (k.Key.ToString() == "create_time") { rr._ReserveRoom._create_time = (DateTime?)k.Value; }
                        else if (k.Key.ToString() == "state") { rr._ReserveRoom._state = k.Value == null ? "" : k.Value.ToString(); }
                        else if (k.Key.ToString() == "hotelcode") { rr._ReserveRoom._hotelcode = k.Value == null ? "" : k.Value.ToString(); }
                        else if (k.Key.ToString() == "in_time") { rr._in_time = k.Value != null ? (DateTime?)k.Value : default(DateTime?); }
                        else if (k.Key.ToString() == "out_time") { rr._out_time = k.Value != null ? (DateTime?)k.Value : default(DateTime?); }
                        else if (k.Key.ToString() == "main_order_no") { rr._rela_code = k.Value == null ? "" : k.Value.ToString(); rr._ReserveRoom._main_order_no = k.Value == null ? "" : k.Value.ToString(); }
                        else if (k.Key.ToString() == "is_handprice") { rr._ReserveRoom._is_handprice = (int?)k.Value; }
                        else if (k.Key.ToString() == "activity_code") { rr._ReserveRoom._activity_code = k.Value == null ? "" : k.Value.ToString(); }
                        else if (k.Key.ToString() == "event_name") { rr._ReserveRoom._event_name = k.Value == null ? "" : k.Value.ToString(); }
                    }
                    u_resroom.Add(rr);
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
            return u_resroom;
        }

        /// <summary>
        /// 刷新函数
        /// </summary>
        public void Refresh()
        {
            #region 预计入住时间
            // All three lists are rebuilt from scratch on each call. The defaults are then
            // selected: Orderdate16 for the period, which has no week case in Times and so gives
            // today's range; ZSXN1 for the state, which maps to code "0"; and Orderdate7 for the
            // channel, which maps to empty codes.
            ReserveIntimeList.Clear();
            ReserveIntimeList.Add(new ReserveIntime()
            {
                ReserveDate = Constants.Orderdate15,
                
            });
            ReserveIntimeList.Add(new ReserveIntime()
            {
                ReserveDate = Constants.Orderdate16,
            });
            ReserveIntimeList.Add(new ReserveIntime()
            {
                ReserveDate = Constants.Orderdate13,
            });
            ReserveIntimeList.Add(new ReserveIntime()
            {
                ReserveDate = Constants.Orderdate14,
            });
            SelectedReserveIntime = ReserveIntimeList.FirstOrDefault(p => p.ReserveDate == Constants.Orderdate16);

            #endregion
            #region 状态
            CheckStateList.Clear();
            // Orderdate7 leads both the state and the channel lists and is their "all" entry,
            // mapped to empty codes by GetReserveState and GetReserveType.
            CheckStateList.Add(new ReserveState()
            {
                State = Constants.Orderdate7,
            });
            CheckStateList.Add(new ReserveState()
            {
                State = Constants.ZSXN1,
            });
            CheckStateList.Add(new ReserveState()
            {
                State = Constants.ZSXN0,
            });
            CheckStateList.Add(new ReserveState()
            {
                State = Constants.ZSXN6,
            });
            CheckStateList.Add(new ReserveState()
            {
                State = Constants.ZSXN7,
            });
            CheckStateList.Add(new ReserveState()
            {
                State = Constants.ZSXN8,
            });
            SelectedCheckState = CheckStateList.FirstOrDefault(p => p.State == Constants.ZSXN1);
            #endregion
            #region 预订类型
            // This list and GetReserveType differ: YDXCSZ has a mapping there but no entry here,
            // so it is only reached when an order's own _order_method is passed in.
            DestineTypeList.Clear();
            DestineTypeList.Add(new ReserveMethod()
            {
                OrderSource = Constants.Orderdate7,
            });
            DestineTypeList.Add(new ReserveMethod()
            {
                OrderSource = Constants.YDBD,
            });
            DestineTypeList.Add(new ReserveMethod()
            {
                OrderSource = Constants.YDWX,

            });
            DestineTypeList.Add(new ReserveMethod()
            {
                OrderSource = Constants.YDAL,

            });
            DestineTypeList.Add(new ReserveMethod()
            {
                OrderSource = Constants.YDQNEYF
            });
            DestineTypeList.Add(new ReserveMethod()
            {
                OrderSource = Constants.YDQNEXF
            });
            DestineTypeList.Add(new ReserveMethod()
            {
                OrderSource = Constants.YDYNXF
            });
            DestineTypeList.Add(new ReserveMethod()
            {
                OrderSource = Constants.YDYNYF
            });
            DestineTypeList.Add(new ReserveMethod()
            {
                OrderSource = Constants.YDXCXF
            });
            DestineTypeList.Add(new ReserveMethod()
            {
                OrderSource = Constants.YDXCYF
            });
            DestineTypeList.Add(new ReserveMethod()
            {
                OrderSource = Constants.YDGW
            });
            SelectedDestineType = DestineTypeList.FirstOrDefault(p => p.OrderSource == Constants.Orderdate7);
            #endregion

            // The first query runs in simple mode on the first page, which also clears any
            // advanced fields on screen.
            SelectReseveOrderList(SelectedReserveIntime, SelectedCheckState, SelectedDestineType, false, Constants.PageIndex, Constants.Pagesize);

        }

        /// <summary>
        /// Applies flag rules in sequence, and each later rule overrides what earlier ones set, so
        /// reordering the blocks changes results; flags no rule touches keep the row model's
        /// existing values. Example: a normal order ("0") of type "6" ends with Alter and NoShow on
        /// and DJ, Confirm and CancelRecover off. It then also loses NoShow and DJ if any room row
        /// is in state "2" or "3".
        /// </summary>
        public void Buttonconstraint(DestineManagementBusModel destine)
        {
            // An empty group name is shown as "个人"; the modify, confirm and NoShow actions turn
            // that placeholder back into null on the object they pass to their windows.
            if (string.IsNullOrEmpty(destine._Reserve._groupname))
            {
                destine._Reserve._groupname = "个人";
            }
            else
            {
                destine._Reserve._groupname = destine._Reserve._groupname;
            }
            
            if (destine._Reserve._state == "1")
            {
                //取消
                destine.IsAlter = false;
                destine.IsDJ = false;
                destine.IsNoShow = false;
                destine.IsConfirm = false;
            }

            if (destine._Reserve._state == "0")
            {
                //正常
                destine.IsAlter = true;
                destine.IsDJ = true;
                destine.IsNoShow = true;
            }

            if (destine._Reserve._state == "3")
            {
                //NoShow的状态
                destine.IsAlter = false;
                destine.IsDJ = false;
                destine.IsNoShow = false;
                destine.IsCancelRecoverBtn = false;
                destine.IsConfirm = false;
            }
            // The order's stored method text is mapped back to a source code. GetReserveType
            // always stores a string, possibly empty, under "ordersource", so ToString here never
            // sees null.
            Hashtable h = GetReserveType(new ReserveMethod() { OrderSource = destine._Reserve._order_method }, destine._Reserve._order_type);
            string ordersourcestr = h["ordersource"].ToString();

            // Orders of type "6" or "7", and any order with a non-zero Reservation, lose recover
            // and confirm. For types "6"/"7" that are still normal, check-in (DJ) is also turned
            // off and NoShow is forced on.
            if(destine._Reserve._order_type == "6" ||destine.Reservation != 0||destine._Reserve._order_type =="7")
            {
                destine.IsCancelRecoverBtn = false;
                destine.IsConfirm = false;
                if (destine._Reserve._order_type == "6" || destine._Reserve._order_type == "7")
                {
                    if(destine._Reserve._state =="0")
                    {
                        destine.IsDJ = false;
                        if (!destine.IsNoShow)
                        {
                            destine.IsNoShow = true;
                        }
                    }
                    
                    
                }
            }
            // Source "4" orders lose NoShow and recover here, and none of the later rules turns
            // either back on.
            if(ordersourcestr.Equals("4"))
            {
                destine.IsNoShow = false;
                destine.IsCancelRecoverBtn = false;
            }
            // States "4" and "5" are checked after the type rules and override them: a pending
            // order shows only Confirm, and a rejected one has all five flags off.
            if (destine._Reserve._state == "4")
            {
                //待确认的状态
                destine.IsAlter = false;
                destine.IsDJ = false;
                destine.IsNoShow = false;
                destine.IsCancelRecoverBtn = false;
                destine.IsConfirm = true;
            }
            if (destine._Reserve._state == "5")
            {
                //拒单的状态
                destine.IsAlter = false;
                destine.IsDJ = false;
                destine.IsNoShow = false;
                destine.IsCancelRecoverBtn = false;
                destine.IsConfirm = false;
            }
            // For sources "2" and "3", a cancelled order also loses recover, so it cannot be
            // restored from this row.
            if (ordersourcestr.Equals("2") || ordersourcestr.Equals("3"))
            {
                //携程艺龙订单
                if (destine._Reserve._state == "1")
                {
                    destine.IsCancelRecoverBtn = false;
                }
            }

            // Room-state rules apply only to normal orders. When every room row is "2", or every
            // one is "3", modify and confirm are hidden; when any row is in that state, NoShow,
            // check-in, confirm and recover are hidden. An empty room list counts as "every row",
            // since 0 equals 0, so a normal order without rooms loses modify and confirm.
            if (destine._ReserveRoomList.Where(p => p._ReserveRoom._state == "2").Count() == destine._ReserveRoomList.Count() && destine._Reserve._state == "0")
            {
                destine.IsAlter = false;
                destine.IsConfirm = false;

            }
            if (destine._ReserveRoomList.Where(p => p._ReserveRoom._state == "2").Count() > 0 && destine._Reserve._state == "0")
            {
                destine.IsNoShow = false;
                destine.IsDJ = false;
                destine.IsConfirm = false;
                destine.IsCancelRecoverBtn = false;

            }
            if (destine._ReserveRoomList.Where(p => p._ReserveRoom._state == "3").Count() == destine._ReserveRoomList.Count() && destine._Reserve._state == "0")
            {
                destine.IsAlter = false;
                destine.IsConfirm = false;
            }
            if (destine._ReserveRoomList.Where(p => p._ReserveRoom._state == "3").Count() > 0 && destine._Reserve._state == "0")
            {
                destine.IsNoShow = false;
                destine.IsDJ = false;
                destine.IsConfirm = false;
                destine.IsCancelRecoverBtn = false;
            }

        }

        /// <summary>
        /// 根据饭店编码和订单状态查询预订单信息
        /// </summary>
        public void GetReserveRoomList(DestineManagementBusModel item)
        {
            // The customer comes from the first non-blank of member number, unit account and
            // intermediary code, giving type "1", "2" or "3". Each lookup takes First, so the
            // referenced record must exist (a member also in the usable state) or an exception is
            // thrown.
            if (!string.IsNullOrWhiteSpace(item._Reserve._menber_no))
            {
                item._SelectCustomer.CustomerType = "1";
                item._SelectCustomer.CustomerCode = item._Reserve._menber_no;
                var member = UserConnect.QueryUMember(new TUMember()
                    {
                        _acc_no = item._Reserve._menber_no,
                        _member_state = (short)UMemberType.CAN_USE
                    }).First();
                var type = UserConnect.SearchUMemberType(new TUMemberType()
                {
                    _type_code = member._member_type
                }).First();
                string temp = string.Empty;
                // The label is the member name followed by the type name and card number in
                // parentheses, or just the card number when the type name is blank; e.g. name N,
                // type T, card 9 gives "N(T9)".
                if (!string.IsNullOrWhiteSpace(type._type_name))
                {
                    temp = "(" + type._type_name + member._card_no + ")";
                }
                else
                {
                    temp = "(" + member._card_no + ")";
                }
                item._SelectCustomer.CustormerName = member._name + temp;
            }
            //单位账户
            else if (!string.IsNullOrWhiteSpace(item._Reserve._unit_acc_no))
            {
                item._SelectCustomer.CustomerType = "2";
                item._SelectCustomer.CustomerCode = item._Reserve._unit_acc_no;
                item._SelectCustomer.CustormerName = UserConnect.SearchUProtocolUnit(new TUProtocolUnit()
                {
                    _archives_no = item._Reserve._unit_acc_no
                }).First()._name;
            }
            //中介
            else if (!string.IsNullOrWhiteSpace(item._Reserve._medi_code))
            {
                item._SelectCustomer.CustomerType = "3";
                item._SelectCustomer.CustomerCode = item._Reserve._medi_code;
                item._SelectCustomer.CustormerName = UserConnect.SearchUMedi(new TUMedi() { _medi_code = item._Reserve._medi_code }).First()._medi_name;
            }
            //根据入住标准查询
            if (item._Reserve._standard_type.Equals("1"))
            {//普通房价计划
                // Standard types "1", "2" and "3" read the plain, special-room and hour-room plan
                // tables. The first match fills _SelectStandard and every match becomes a
                // CheckInStandard choice. _standard_type must not be null, since Equals is called
                // on it.
                item.NormalStandard = true;
                var standards = HotelConnect.SearchHStandard(new THStandard() { _standard_code = item._Reserve._standard });
                if (standards.Any())
                {
                    item._SelectStandard.StandardCode = standards.First()._standard_code;
                    item._SelectStandard.StandardName = standards.First()._standard_name;
                }
                item.CheckInStandardObc.Clear();
                foreach (THStandard standard in standards)
                {
                    CheckInStandard checkInStandard = new CheckInStandard()
                    {
                        StandardCode = standard._standard_code,
                        StandardName = standard._standard_name,
                        OutTime = standard._out_time
                    };
                    item.CheckInStandardObc.Add(checkInStandard);
                }
            }
            else if (item._Reserve._standard_type.Equals("2"))
            {//钟点房价计划
                item.HourStandard = true;
                var specialRooms = RoomConnect.SearchRSpecialRoom(new TRSpecialRoom() { _plan_code = item._Reserve._standard });

                if (specialRooms.Any())
                {
                    item._SelectStandard.StandardCode = specialRooms.First()._plan_code;
                    item._SelectStandard.StandardName = specialRooms.First()._planname;
                }
                item.CheckInStandardObc.Clear();
                foreach (TRSpecialRoom specialRoom in specialRooms)
                {
                    CheckInStandard checkInStandard = new CheckInStandard()
                    {
                        StandardCode = specialRoom._plan_code,
                        StandardName = specialRoom._planname,
                        OutTime = specialRoom._out_time
                    };
                    item.CheckInStandardObc.Add(checkInStandard);
                }
            }
            else if (item._Reserve._standard_type.Equals("3"))
            {//促销房价
                item.PreferentialStandard = true;
                var hourRooms = RoomConnect.SearchRHourRoom(new TRHourRoom() { _z_code = item._Reserve._standard });

                if (hourRooms.Any())
                {
                    item._SelectStandard.StandardCode = hourRooms.First()._z_code;
                    item._SelectStandard.StandardName = hourRooms.First()._z_name;
                }
                item.CheckInStandardObc.Clear();
                foreach (TRHourRoom hourRoom in hourRooms)
                {
                    CheckInStandard checkInStandard = new CheckInStandard()
                    {
                        StandardCode = hourRoom._z_code,
                        StandardName = hourRoom._z_name,
                        OutTime = hourRoom._end_time
                    };
                    item.CheckInStandardObc.Add(checkInStandard);
                }
            }

            //单个房价计划
            foreach (var resroom in item._ReserveRoomList)
            {
                // Per room, _is_handprice 1 means plan FJFASGFJ with no activity. A value of 2
                // means FJFAHDFJ with the activity name looked up by code, left unchanged when not
                // found. Any other value gives FJFASK.
                if (resroom._ReserveRoom._is_handprice == 1)
                {
                    resroom._SelectHousePlan = Constants.FJFASGFJ;
                    resroom.SelectActivitytype.Event_name = "无";
                }
                else if (resroom._ReserveRoom._is_handprice == 2)
                {
                    resroom._SelectHousePlan = Constants.FJFAHDFJ;
                    
                    THEventMain even = HotelConnect.SearchTHEventMain(new THEventMain
                        {
                            _event_code = resroom._ReserveRoom._activity_code
                        }).FirstOrDefault();
                    if(even != null)
                    {
                        resroom.SelectActivitytype.Event_name = even._event_name;
                    }
                }
                else
                {
                    resroom._SelectHousePlan = Constants.FJFASK;
                    resroom.SelectActivitytype.Event_name = "无";
                }
            }
        }

        /// <summary>
        /// 根据饭店编码和订单状态查询预订单信息
        /// </summary>
        /// <param name="item"></param>
        public void GetReserveRoomListNew(DestineManagementBusModel item)
        {
            // One server call returns the resolved customer and a list of standard rows. Each row
            // sets its NormalStandard, HourStandard or PreferentialStandard flag and adds a
            // choice, so _SelectStandard ends up holding the last row. The flags are only ever set
            // to true here.
            SelectReserveRoom ReserveRoom = UserConnect.GetRerserveRoomInfo(item._Reserve);
            item._SelectCustomer.CustomerType = ReserveRoom.CustomerType;
            item._SelectCustomer.CustormerName = ReserveRoom.CustormerName;
            item._SelectCustomer.CustomerCode = ReserveRoom.CustomerCode;
            item.CheckInStandardObc.Clear();
            foreach (Dictionary<object, object> role in ReserveRoom.StandRoomlist)
            {
                if (role["method"].ToString() == Constants.RZBZLX1)
                {
                    item.NormalStandard = true;
                }
                if (role["method"].ToString() == Constants.RZBZLX2)
                {
                    item.HourStandard = true;
                }
                if (role["method"].ToString() == Constants.RZBZLX3)
                {
                    item.PreferentialStandard = true;
                }
                item._SelectStandard.StandardCode = role["standard_code"].ToString();
                item._SelectStandard.StandardName = role["standard_name"].ToString();
                // Each standard row must carry "method", "standard_code", "standard_name" and
                // "out_time" keys; the dictionary indexer throws when one is missing.
                CheckInStandard checkInStandard = new CheckInStandard()
                {
                    StandardCode = role["standard_code"].ToString(),
                    StandardName = role["standard_name"].ToString(),
                    OutTime = Convert.ToDateTime(role["out_time"])
                };
                item.CheckInStandardObc.Add(checkInStandard);
            }
            // _standard_type is parsed as an int. A null string gives 0, which GetRoomPricePlan
            // sends to its default case; non-numeric text throws FormatException.
            string roomPricePlan = GetRoomPricePlan(item._Reserve._market_type, Convert.ToInt32(item._Reserve._standard_type));
            //单个房价计划
            foreach (var resroom in item._ReserveRoomList)
            {
                // Unlike GetReserveRoomList, activity rooms take their code and name straight from
                // the room row without a lookup, and ordinary rooms get the market- and
                // type-dependent plan computed above.
                if (resroom._ReserveRoom._is_handprice == 1)
                {
                    resroom._SelectHousePlan = Constants.FJFASGFJ;
                    resroom.SelectActivitytype.Event_name = "无";
                }
                else if (resroom._ReserveRoom._is_handprice == 2)
                {
                    resroom._SelectHousePlan = Constants.FJFAHDFJ;
                    resroom.SelectActivitytype.Event_code = resroom._ReserveRoom._activity_code;
                    resroom.SelectActivitytype.Event_name = resroom._ReserveRoom._event_name;
                }
                else
                {
                    resroom._SelectHousePlan = roomPricePlan;
                    resroom.SelectActivitytype.Event_name = "无";
                }
            }

        }

        /// <summary>
        /// Chooses the price-plan constant from the market text and check-in type. Types 2, 3 and 4
        /// give FJFAZD, FJFATS and FJFAMF in every market. Type 1 gives the market's own plan: 散客
        /// FJFASK, 单位 FJFADW, 中介 FJFAZJ, 会员 FJFAHY, anything else FJFASK. Any other type gives
        /// FJFASK. Example: ("单位", 1) returns FJFADW, ("会员", 0) returns FJFASK.
        /// </summary>
        private string GetRoomPricePlan(string markeType, int checkinType)
        {
            string roomType = Constants.FJFASK;
            switch (markeType)
            {
                case "散客":
                    switch (checkinType)
                    {
                        case 1:
                            roomType = Constants.FJFASK;
                            break;
                        case 3:
                            roomType = Constants.FJFATS;
                            break;
                        case 2:
                            roomType = Constants.FJFAZD;
                            break;
                        case 4:
                            roomType = Constants.FJFAMF;
                            break;
                        default:
                            roomType = Constants.FJFASK;
                            break;
                    }
                    break;
                case "单位":
                    switch (checkinType)
                    {
                        case 1:
                            roomType = Constants.FJFADW;
                            break;
                        case 3:
                            roomType = Constants.FJFATS;
                            break;
                        case 2:
                            roomType = Constants.FJFAZD;
                            break;
                        case 4:
                            roomType = Constants.FJFAMF;
                            break;
                        default:
                            roomType = Constants.FJFASK;
                            break;
                    }
                    break;
                case "中介":
                    switch (checkinType)
                    {
                        case 1:
                            roomType = Constants.FJFAZJ;
                            break;
                        case 3:
                            roomType = Constants.FJFATS;
                            break;
                        case 2:
                            roomType = Constants.FJFAZD;
                            break;
                        case 4:
                            roomType = Constants.FJFAMF;
                            break;
                        default:
                            roomType = Constants.FJFASK;
                            break;
                    }
                    break;
                case "会员":
                    switch (checkinType)
                    {
                        case 1:
                            roomType = Constants.FJFAHY;
                            break;
                        case 3:
                            roomType = Constants.FJFATS;
                            break;
                        case 2:
                            roomType = Constants.FJFAZD;
                            break;
                        case 4:
                            roomType = Constants.FJFAMF;
                            break;
                        default:
                            roomType = Constants.FJFASK;
                            break;
                    }
                    break;
                default:
                    switch (checkinType)
                    {
                        case 1:
                            roomType = Constants.FJFASK;
                            break;
                        case 3:
                            roomType = Constants.FJFATS;
                            break;
                        case 2:
                            roomType = Constants.FJFAZD;
                            break;
                        case 4:
                            roomType = Constants.FJFAMF;
                            break;
                        default:
                            roomType = Constants.FJFASK;
                            break;
                    }
                    break;
            }
            
            return roomType;
        }

        /// <summary>
        /// 判断订单是否超时取消
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AtuoCancle(DestineManagementBusModel model)
        {
            // Asks the server whether this order number exists with state "1"; any match means the
            // order is already cancelled there, and the calling actions then stop with a message.
            // Any exception gives false, so a failed check lets the action go on.
            try
            {
                bool isBool = false;
                TUReserve reserveQuery = new TUReserve()
                {
                    _order_no = model._Reserve._order_no,
                    _state = "1",
                };
                if (UserConnect.SearchUReserve(reserveQuery).Count() > 0)
                {
                    isBool = true;
                }
                return isBool;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
        /// <summary>
        /// 查询预订单列表
        /// </summary>
        public ICommand SearchCommand
        {
            get
            {
                // Search runs in advanced mode from the first page with the current filter
                // choices.
                return _searchCommand ?? (_searchCommand = new RelayCommand(p =>
                {
                    SearchRerserve();
                }));
            }
        }

        /// <summary>
        /// 高级查询预订单
        /// </summary>
        public void SearchRerserve()
        {
            SelectReseveOrderList(SelectedReserveIntime, SelectedCheckState, SelectedDestineType
                 , true, Constants.PageIndex, Constants.Pagesize);
        }

        /// <summary>
        /// 清空按钮
        /// </summary>
        public ICommand EmptyCommand
        {
            get
            {
                return _emptyCommand ?? (_emptyCommand = new RelayCommand(param => EmptyCom()));
            }
        }

        private void EmptyCom()
        {
            // The advanced fields are cleared before the simple-mode query, which clears them
            // again inside its worker.
            InBeginTime = null;
            InEndTime = null;
            DestinePerson = null;
            Mobile = null;
            GropName = null;
            BatchNum = null;

            SelectReseveOrderList(SelectedReserveIntime, SelectedCheckState, SelectedDestineType
                 , false, Constants.PageIndex, Constants.Pagesize);
        }

        /// <summary>
        /// 预订类型选择事件
        /// </summary>
        public ICommand SelectDestineTypeCommand
        {
            get
            {
                return _selectDestineTypeCommand ?? (_selectDestineTypeCommand = new RelayCommand(p => { SelectDestineTypeChange(); }));
            }
        }

        /// <summary>
        /// Counts selection-change events across handlers, and only SelectDestineTypeChange lets it
        /// reach 3, after which that handler re-queries on every call. SelectReserveIntimeChange
        /// moves it from 0 to 1 and from 2 to 3. SelectCheckStateChange skips its query while it is
        /// 1.
        /// </summary>
        private int _count = 0;
        /// <summary>
        /// 预订类型选择改变事件
        /// </summary>
        public void SelectDestineTypeChange()
        {
            // Nothing happens while _flag is set or the channel text is null. Each call before
            // _count reaches 3 only advances it by one without querying. Once it is held at 3,
            // every call queries in simple mode from page one. Other handlers also advance _count,
            // so fewer channel changes may be needed before queries start.
            if (SelectedDestineType.OrderSource != null && !_flag)
            {
                if (_count == 0)
                {
                    _count++;
                }
                else if (_count == 1)
                {
                    _count++;
                }
                else if (_count == 2)
                {
                    _count++;
                }
                else if (_count == 3)
                {
                    _count = 3;
                    SelectReseveOrderList(SelectedReserveIntime, SelectedCheckState, SelectedDestineType
               , false, Constants.PageIndex, Constants.Pagesize);
                }
            }
        }

        /// <summary>
        /// 状态选择事件
        /// </summary>
        public ICommand SelectCheckStateCommand
        {
            get
            {
                return _selectCheckStateCommand ?? (_selectCheckStateCommand = new RelayCommand(p => { SelectCheckStateChange(); }));
            }
        }

        /// <summary>
        /// 状态选择改变事件
        /// </summary>
        public void SelectCheckStateChange()
        {
            // Skipped while _count is exactly 1; otherwise every non-null state change re-queries
            // in simple mode from page one.
            if (SelectedCheckState.State != null && !_flag)
            {
                if (_count == 1)
                {
                    return;
                }
                else
                {
                    SelectReseveOrderList(SelectedReserveIntime, SelectedCheckState, SelectedDestineType
              , false, Constants.PageIndex, Constants.Pagesize);
                }
            }

        }

        /// <summary>
        /// 预计入住时间选择
        /// </summary>
        public ICommand SelectReserveIntimeCommand
        {
            get
            {
                return _selectReserveIntimeCommand ?? (_selectReserveIntimeCommand = new RelayCommand(p => { SelectReserveIntimeChange(); }));
            }
        }

        /// <summary>
        /// 预计入住时间改变选择事件
        /// </summary>
        public void SelectReserveIntimeChange()
        {
            // At _count 0 it becomes 1 and the query still runs. At 2 it becomes 3 and the query
            // is skipped, and at 1 or 3 the query just runs. Example from a fresh instance: a
            // period change queries and sets 1, then a state change is skipped.
            if (SelectedReserveIntime.ReserveDate != null && !_flag)
            {
                if (_count == 0)
                {
                    _count++;
                }

                if (_count == 2)
                {
                    _count++;
                    return;
                }
                SelectReseveOrderList(SelectedReserveIntime, SelectedCheckState, SelectedDestineType
                     , false, Constants.PageIndex, Constants.Pagesize);
            }

        }

        /// <summary>
        /// 预订
        /// </summary>
        public ICommand AddCommand
        {
            get
            {

                return _addCommand ?? (_addCommand = new RelayCommand(param => AddCom()));
            }
        }

        private void AddCom()
        {
            // A null model opens the booking window for a new order, and the selected-item
            // property is cleared to match. After the modal window closes, the list reloads from
            // page one in simple mode.
            _SelectReserveBusItem = null;
            DestineBussinessWindow dr = new DestineBussinessWindow(_SelectReserveBusItem, Hotel._hotel_code)
            {
                Owner = System.Windows.Application.Current.MainWindow,
                Header = "预订",
            };
            dr.ShowDialog();
            SelectReseveOrderList(SelectedReserveIntime, SelectedCheckState, SelectedDestineType
                       , false, Constants.PageIndex, Constants.Pagesize);
        }

        /// <summary>
        /// 预订挂账
        /// </summary>
        public ICommand CreditLimitCommand
        {
            get
            {
                // A new DelegateCommand is built on every get, and the grid row arrives as the
                // command parameter.
                return new DelegateCommand<DestineManagementBusModel>(p => { ShowCridit(p); });
            }
        }

        /// <summary>
        /// 挂账按钮
        /// </summary>
        /// <param name="model"></param>
        public void ShowCridit(DestineManagementBusModel model)
        {
            // Customer and plan data are loaded onto the row before the cancelled check, so the
            // deposit window gets a filled model. Both outcomes reload the current page in
            // advanced mode, keeping the user's page.
            GetReserveRoomListNew(model);

            if (AtuoCancle(model))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "操作失败,该订单已经自动取消" });
                SelectReseveOrderList(SelectedReserveIntime, SelectedCheckState, SelectedDestineType, true, Page.PageUtil._pageIndex, Constants.Pagesize);
            }
            else
            {
                DepositManagement deposit = new DepositManagement(model);
                deposit.ShowDialog();
                SelectReseveOrderList(SelectedReserveIntime, SelectedCheckState, SelectedDestineType, true, Page.PageUtil._pageIndex, Constants.Pagesize);
            }
        }

        /// <summary>
        /// 预订详情按钮
        /// </summary>
        public ICommand ReservDetailCommand
        {
            get
            {
                return new DelegateCommand<DestineManagementBusModel>(p => { ReservDetail(p); });
            }
        }

        public void ReservDetail(DestineManagementBusModel model)
        {
            // The detail view only loads the row's data and shows the dialog; no reload follows.
            GetReserveRoomListNew(model);
            ReservDetail reservDetail = new ReservDetail(model);
            reservDetail.ShowDialog();
        }

        /// <summary>
        /// 修改按钮
        /// </summary>
        public ICommand ModifyCommand
        {
            get
            {
                return new DelegateCommand<DestineManagementBusModel>(p => { ShowModifyCommand(p); });
            }
        }

        /// <summary>
        /// 修改弹出按钮
        /// </summary>
        /// <param name="modle"></param>
        public void ShowModifyCommand(DestineManagementBusModel modle)
        {
            GetReserveRoomListNew(modle);
            if (AtuoCancle(modle))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "操作失败,该订单已经自动取消" });
                SelectReseveOrderList(SelectedReserveIntime, SelectedCheckState, SelectedDestineType, true, Page.PageUtil._pageIndex, Constants.Pagesize);
            }
            else
            {
                // The window receives the result of Copy, whose source and type codes are
                // recomputed from _order_method. The "个人" placeholder is cleared on that result.
                // Equals relies on _groupname being non-null, which Buttonconstraint guarantees
                // for listed rows.
                DestineManagementBusModel model = modle.Copy();
                Hashtable u_hastable_type = GetReserveType(new ReserveMethod { OrderSource = modle._Reserve._order_method }, modle._Reserve._order_type);
                string ordersource = u_hastable_type["ordersource"] != null ? u_hastable_type["ordersource"].ToString() : null;
                string ordertype = u_hastable_type["ordertype"] != null ? u_hastable_type["ordertype"].ToString() : null;
                model._Reserve._order_type = ordertype;
                model._Reserve._order_source = ordersource;

                if (modle._Reserve._groupname.Equals("个人"))
                {
                    model._Reserve._groupname = null;
                }
                DestineBussinessWindow dr = new DestineBussinessWindow(model, Hotel._hotel_code)
                {
                    Owner = System.Windows.Application.Current.MainWindow,
                    Header = "预订",
                };
                dr.ShowDialog();
                SelectReseveOrderList(SelectedReserveIntime, SelectedCheckState, SelectedDestineType
                    , true, Page.PageUtil._pageIndex, Constants.Pagesize);
            }
        }

        /// <summary>
        /// 预订单确认按钮
        /// </summary>
        public ICommand ConfirmCommand
        {
            get
            {
                return new DelegateCommand<DestineManagementBusModel>(p => { ShowConfirmCommand(p); });
            }
        }

        /// <summary>
        /// 弹出确认按钮
        /// </summary>
        /// <param name="model"></param>
        public void ShowConfirmCommand(DestineManagementBusModel model)
        {
            GetReserveRoomListNew(model);
            if (AtuoCancle(model))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "操作失败,该订单已经自动取消" });
                SelectReseveOrderList(SelectedReserveIntime, SelectedCheckState, SelectedDestineType, true, Page.PageUtil._pageIndex, Constants.Pagesize);
            }
            else
            {
                DestineManagementBusModel model1 = model.Copy();
                Hashtable u_hastable_type = GetReserveType(new ReserveMethod { OrderSource = model._Reserve._order_method }, model._Reserve._order_type);
                string ordersource = u_hastable_type["ordersource"] != null ? u_hastable_type["ordersource"].ToString() : null;
                string ordertype = u_hastable_type["ordertype"] != null ? u_hastable_type["ordertype"].ToString() : null;
                model1._Reserve._order_type = ordertype;
                model1._Reserve._order_source = ordersource;
                if (model._Reserve._groupname.Equals("个人"))
                {
                    model1._Reserve._groupname = null;
                }
                // Source "4" opens ConfirmQunarOrder with the prepared copy. Sources "2" and "3"
                // ask for confirmation, then send the original order to ZhongHuiOrderAuditing with
                // "14" and DAIQUEREN. Other sources only reload.
                if (model._Reserve._order_source == "4")
                {
                    ConfirmQunarOrder confirmorder = new ConfirmQunarOrder(model1);
                    confirmorder.ShowDialog();
                }
                else if (model._Reserve._order_source == "2" || model._Reserve._order_source == "3")
                {
                    string ordersourcestr = model._Reserve._order_source == "3" ? "艺龙" : "携程";
                    if (UMessageBox.Show(Constants.TOOLTIPTITLE, "该订单为" + ordersourcestr + "订单,确定要接单吗?") != true)
                    {
                        return;
                    }
                    // ZhongHuiOrderAuditing gets the raw _ReserveRoom object of every room row
                    // plus an empty TUOrder list.
                    List<ReserveRoom> reserveroom = new List<ReserveRoom>();
                    foreach (ResserveRoomModel item in model._ReserveRoomList)
                    {
                        reserveroom.Add(item._ReserveRoom);
                    }
                    string result = UserConnect.ZhongHuiOrderAuditing(new List<TUOrder>(), model._Reserve, reserveroom, "14", Orderstatus.DAIQUEREN);

                    // Only the exact text "Success" counts as success; any other result is shown
                    // after the failure text and ends the method without reloading.
                    if (result.Equals("Success"))
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "订单操作成功" });
                    }
                    else
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "订单操作失败," + result });
                        return;
                    }
                }

                // The reload runs after the source "4" dialog, for other sources, and after a
                // successful channel confirmation; a declined prompt returns before it.
                SelectReseveOrderList(SelectedReserveIntime, SelectedCheckState, SelectedDestineType, true, Page.PageUtil._pageIndex, Constants.Pagesize);
                
            }
            
        }

        /// <summary>
        /// NoShow按钮
        /// </summary>
        public ICommand NoShowCommand
        {
            get
            {
                return new DelegateCommand<DestineManagementBusModel>(p => { ShowNowShowCommand(p); });
            }
        }

        /// <summary>
        /// 弹出NoShow按钮
        /// </summary>
        /// <param name="model"></param>
        public void ShowNowShowCommand(DestineManagementBusModel model)
        {
            GetReserveRoomListNew(model);

            if (AtuoCancle(model))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "操作失败,该订单已经自动取消" });
                SelectReseveOrderList(SelectedReserveIntime, SelectedCheckState, SelectedDestineType, true, Page.PageUtil._pageIndex, Constants.Pagesize);
            }
            else
            {
                // model1 refers to the same object as model; nothing is copied here.
                DestineManagementBusModel model1 = model;
                //线上信用住订单无担保时不允许NoShow
                if (model1._Reserve._order_type == "6" && (model1._Reserve._guarantee_amount == null || model1._Reserve._guarantee_amount == 0))
                {
                    // Type "6" orders with a null or zero guarantee amount cannot be marked
                    // NoShow.
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "该线上信用住订单为无担保订单,不允许NoShow!" });
                    return;
                }
                //信用立即确认住宿超过申请NoShow时间自动扣除担保费
                if (model1._Reserve._order_type == "6" && model1._Reserve._last_arrival_datetime != null && model1._Reserve._guarantee_amount != null)
                {
                    // When the order is type "6" with both latest arrival and guarantee set, the
                    // else branches below are skipped. The server NoShow runs only if the latest
                    // arrival date is before today and the user accepts the guarantee amount.
                    // Otherwise no server call is made and the method goes straight to the
                    // room-state refresh and reload.
                    if (model1._Reserve._last_arrival_datetime.Value.Date < DateTime.Now.Date)
                    {
                        if (UMessageBox.Show(Constants.TOOLTIPTITLE, "该订单为线上信用住订单,担保费:" + model1._Reserve._guarantee_amount + "元,确定要NoShow吗?") != true)
                        {
                            return;
                        }
                        var result = HotelConnect.SaveNoShowAliCreditOrder(model1._Reserve._order_no);
                        if (result == Constants.SUCCESS)
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "线上信用住订单NoShow操作成功" });
                        }
                        else
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "操作失败,请检查" });
                            return;
                        }
                    }
                }
                else if (model._Reserve._order_source == "2" || model._Reserve._order_source == "3")
                {
                    // Type "7" orders from these channels go to ZhongHuiOrderAuditing with "4" and
                    // no status. All others from these channels use "14" with NOSHOW.
                    string ordersourcestr = model._Reserve._order_source == "3" ? "艺龙" : "携程";
                    if (UMessageBox.Show(Constants.TOOLTIPTITLE, "该订单为" + ordersourcestr + "订单,确定要NoShow吗?") != true)
                    {
                        return;
                    }
                    List<TUReserveRoom> reserveroom = new List<TUReserveRoom>();
                    foreach (ResserveRoomModel item in model._ReserveRoomList)
                    {
                        reserveroom.Add(item._ReserveRoom);
                    }
                    string result = string.Empty;
                    if (model._Reserve._order_type == "7")
                    {//信用产品取消
                        result = UserConnect.ZhongHuiOrderAuditing(new List<TUOrder>(), model._Reserve, reserveroom, "4");
                    }
                    else
                    {
                        result = UserConnect.ZhongHuiOrderAuditing(new List<TUOrder>(), model._Reserve, reserveroom, "14", Orderstatus.NOSHOW);
                    }

                    if (result.Equals("Success"))
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "订单操作成功" });
                    }
                    else
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "订单操作失败," + result + "" });
                        return;
                    }
                }
                else
                {
                    // Every remaining order opens the NoShow window on a Copy with recomputed
                    // source and type codes and the "个人" placeholder removed.
                    DestineManagementBusModel model2 = model.Copy();
                    Hashtable u_hastable_type = GetReserveType(new ReserveMethod() { OrderSource = model._Reserve._order_method }, model._Reserve._order_type);
                    string ordersource = u_hastable_type["ordersource"] != null ? u_hastable_type["ordersource"].ToString() : null;
                    string ordertype = u_hastable_type["ordertype"] != null ? u_hastable_type["ordertype"].ToString() : null;
                    model2._Reserve._order_type = ordertype;
                    model2._Reserve._order_source = ordersource;
                    if (model._Reserve._groupname.Equals("个人"))
                    {
                        model2._Reserve._groupname = null;
                    }
                    NoShow noshow = new NoShow(model2);
                    noshow.ShowDialog();
                }
                
                //单间选中刷新房态图
                List<string> lstRmCode = model._ReserveRoomList.Where(cc => !string.IsNullOrEmpty(cc._ReserveRoom._room_code)).Select(cc => { return cc._ReserveRoom._room_code; }).ToList();
                // The room codes of assigned rows go to MessageEx.RefreshRoomStateEx. This runs
                // after every path that did not return early, including a closed NoShow window and
                // the type "6" case where no call was made.
                if (lstRmCode.Count() > 0)
                {
                    MessageEx.RefreshRoomStateEx(lstRmCode);
                }
                SelectReseveOrderList(SelectedReserveIntime, SelectedCheckState, SelectedDestineType
                    , true, Page.PageUtil._pageIndex, Constants.Pagesize);
            }
        }

        /// <summary>
        /// 预订取消按钮
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return new DelegateCommand<DestineManagementBusModel>(p =>
                {
                    // The cancel button toggles: an order in state YDZT0 goes to CanCelDestine
                    // with YDZT1, and any other state goes with YDZT0 to be recovered.
                    if (p._Reserve._state.Equals(Constants.YDZT0))
                    {
                        CanCelDestine(p, Constants.YDZT1);
                    }
                    else
                    {
                        CanCelDestine(p, Constants.YDZT0);
                    }
                });
            }
        }

        /// <summary>
        /// 取消预订
        /// </summary>
        /// <param name="destine"></param>
        /// <param name="RZZT"></param>
        public void CanCelDestine(DestineManagementBusModel destine, string RZZT)
        {
            // The cancelled check applies only when RZZT is the literal "1"; recovering skips it.
            // For "1" on sources "2"/"3", the channel is notified first after a confirmation
            // prompt, and a failure stops before the local update.
            if (AtuoCancle(destine) && RZZT == "1")
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "操作失败,该订单已经自动取消" });
                SelectReseveOrderList(SelectedReserveIntime, SelectedCheckState, SelectedDestineType, true, Page.PageUtil._pageIndex, Constants.Pagesize);
            }
            else
            {

                if (RZZT == "1")
                {
                    if (destine._Reserve._order_source == "2" || destine._Reserve._order_source == "3")
                    {
                        //携程和艺龙订单预订取消处理
                        string ordersourcestr = destine._Reserve._order_source == "3" ? "艺龙" : "携程";


                        if (Common.ShowWindow.UMessageBox.Show(Common.Constants.TOOLTIPTITLE, "该订单为" + ordersourcestr + "订单,确定要取消吗?") != true)
                        {
                            return;
                        }
                        List<ReserveRoom> reserveroom = new List<ReserveRoom>();
                        foreach (ResserveRoomModel item in destine._ReserveRoomList)
                        {
                            reserveroom.Add(item._ReserveRoom);
                        }
                        string result = UserConnect.ZhongHuiOrderAuditing(new List<TUOrder>(), destine._Reserve, reserveroom, "14", Orderstatus.CANCLE);

                        if (result.Equals("Success"))
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "订单操作成功" });
                        }
                        else
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "订单操作失败," + result + "" });
                            return;
                        }
                    }
                }
                // IsBtnCancelEnable is held false around the synchronous UpdateCancelReserve call,
                // and the text the server returns is shown as the message whatever it says.
                IsBtnCancelEnable = false;

                string result2 = UserConnect.UpdateCancelReserve(destine._Reserve._order_no, RZZT);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = result2 });
                IsBtnCancelEnable = true;
                SelectReseveOrderList(SelectedReserveIntime, SelectedCheckState, SelectedDestineType, true, Page.PageUtil._pageIndex, Constants.Pagesize);

                // Buttonconstraint re-runs on the row object passed in, while the reload above
                // builds new row objects of its own.
                Buttonconstraint(destine);
            }
        }

        /// <summary>
        /// 获取预计入住时间范围
        /// </summary>
        /// <param name="intime"></param>
        /// <returns></returns>
        private Hashtable Times(ReserveIntime intime)
        {
            // start is now minus its hours, minutes and seconds (today's date plus leftover
            // milliseconds), and end is 24 hours later minus one second; this range stays for any
            // period without a week case. Week cases use Monday-based weeks and end at midnight of
            // their Sunday. Example: last week runs from the Monday seven days before this week's
            // Monday to the Sunday just before it.
            DateTime start = DateTime.Now.AddHours(-DateTime.Now.Hour).AddMinutes(-DateTime.Now.Minute).AddSeconds(-DateTime.Now.Second);
            DateTime end = start.AddHours(24).AddSeconds(-1);

            Hashtable u_hastable = new Hashtable();
            if (intime.ReserveDate == Constants.Orderdate15)
            {//上周
                start = GetThisWeekStartTime().AddDays(-7);
                end = GetThisWeekStartTime().AddDays(-1);
            }
            else if (intime.ReserveDate == Constants.Orderdate13)
            {//本周
                start = GetThisWeekStartTime();
                end = GetThisWeekEndTime();
            }
            else if (intime.ReserveDate == Constants.Orderdate14)
            {//下周
                start = GetThisWeekEndTime().AddDays(1);
                end = GetThisWeekEndTime().AddDays(7);
            }

            u_hastable.Add("start", start);
            u_hastable.Add("end", end);
            return u_hastable;
        }

        /// <summary>
        /// 得到本周的结束日期 
        /// </summary>
        /// <returns></returns>
        private DateTime GetThisWeekEndTime()
        {
            DateTime result;
            DateTime now = DateTime.Now.Date;
            // DayOfWeek numbers Sunday as 0, so it becomes 7 to keep weeks Monday to Sunday; a
            // Wednesday (3) gives an end 4 days ahead, while a Sunday (7) gives today.
            int num = (int)now.DayOfWeek;
            if (num == 0)
            {
                num = 7;
            }
            result = now.AddDays(7 - num);
            return result;
        }

        /// <summary>
        /// 得到本周的开始日期 
        /// </summary>
        /// <returns></returns>
        private DateTime GetThisWeekStartTime()
        {
            DateTime result;
            DateTime now = DateTime.Now.Date;
            // Same Sunday-as-7 rule with a 1 - num day offset: Wednesday (3) goes back two days
            // and Sunday (7) back six, both landing on Monday.
            int num = (int)now.DayOfWeek;
            if (num == 0)
            {
                num = 7;
            }
            result = now.AddDays(1 - num);
            return result;
        }

        /// <summary>
        /// Maps the state label to the order-state code; any label other than the five listed, such
        /// as the "all" entry Orderdate7, gives an empty string.
        /// </summary>
        private string GetReserveState(ReserveState state)
        {
            string s = string.Empty;
            if (Constants.ZSXN1 == state.State)
            {
                s = "0";
            }
            else if (Constants.ZSXN0 == state.State)
            {
                s = "1";
            }
            else if (Constants.ZSXN6 == state.State)
            {
                s = "3";
            }
            else if (Constants.ZSXN7 == state.State)
            {
                s = "4";
            }
            else if (Constants.ZSXN8 == state.State)
            {
                s = "5";
            }
            return s;
        }

        /// <summary>
        /// Returns a Hashtable holding "ordersource" and "ordertype" for a channel label. YDBD,
        /// YDWX and YDGW keep the passed ordertype, which may be null; the others fix it, e.g.
        /// YDQNEXF gives "4"/"5" and YDAL gives "6"/"6". An unmatched label gives empty strings for
        /// both.
        /// </summary>
        private Hashtable GetReserveType(ReserveMethod methods, string ordertype)
        {
            Hashtable h = new Hashtable();
            string ordersource = string.Empty;
            string order_type = string.Empty;

            if (methods.OrderSource == Constants.YDBD)
            {
                ordersource = "0";
                order_type = ordertype;
            }
            else if (methods.OrderSource == Constants.YDWX)
            {
                ordersource = "1";
                order_type = ordertype;
            }
            else if (methods.OrderSource == Constants.YDAL)
            {
                ordersource = "6";
                order_type = "6";
            }
            else if (methods.OrderSource == Constants.YDQNEYF)
            {
                ordersource = "4";
                order_type = "1";
            }
            else if (methods.OrderSource == Constants.YDQNEXF)
            {
                ordersource = "4";
                order_type = "5";
            }
            else if (methods.OrderSource == Constants.YDYNXF)
            {
                ordersource = "3";
                order_type = "5";
            }
            else if (methods.OrderSource == Constants.YDYNYF)
            {
                ordersource = "3";
                order_type = "1";
            }
            else if (methods.OrderSource == Constants.YDXCXF)
            {
                ordersource = "2";
                order_type = "5";
            }
            else if (methods.OrderSource == Constants.YDXCYF)
            {
                ordersource = "2";
                order_type = "1";
            }
            else if (methods.OrderSource == Constants.YDXCSZ)
            {
                ordersource = "2";
                order_type = "7";
            }
            else if (methods.OrderSource == Constants.YDGW)
            {
                ordersource = "7";
                order_type = ordertype;
            }
            h.Add("ordersource", ordersource);
            h.Add("ordertype", order_type);
            return h;
        }

        #region 属性

        //预订页面显示的时间列表数据源--在视图中数据源是从这个属性获取的
        private ObservableCollection<ReserveIntime> _reserveIntimeList;
        public ObservableCollection<ReserveIntime> ReserveIntimeList
        {
            get
            {
                // Created on first read, so Refresh can Clear and Add without a null check.
                return _reserveIntimeList ?? (_reserveIntimeList = new ObservableCollection<ReserveIntime>());
            }
            set
            {
                _reserveIntimeList = value;
                this.RaisePropertyChanged("ReserveIntimeList");
            }
        }

        //预订页面在视图中选中的预订时间下拉列表项--在视图中时间的选中项数据确切定义的是在这个属性
        private ReserveIntime _selectedReserveIntime;
        public ReserveIntime SelectedReserveIntime
        {
            // Never returns null: an empty ReserveIntime is created on first read. Writing null
            // sets _flag and substitutes the period last used by a query, so the change handlers
            // ignore that write; any non-null write clears _flag.
            get { return _selectedReserveIntime ?? (_selectedReserveIntime = new ReserveIntime()); }
            set
            {
                if (value == null)
                {
                    _flag = true;
                    value = _selectintime;
                }
                else
                {
                    _flag = false;
                }
                _selectedReserveIntime = value;
                this.RaisePropertyChanged("SelectedReserveIntime");
            }

        }
        /// <summary>
        /// _selectintime, _selectstate and _selectmethod are written only inside
        /// SelectReseveOrderList's worker and read only by the Selected* setters.
        /// </summary>
        private ReserveIntime _selectintime;
        //--

        //预订页面显示的销售/在住/取消下拉列表项数据源--在视图中预数据源是从这个属性获取的
        private ObservableCollection<ReserveState> _checkStateList;
        public ObservableCollection<ReserveState> CheckStateList
        {
            get
            {
                return _checkStateList ?? (_checkStateList = new ObservableCollection<ReserveState>());
            }
            set
            {
                _checkStateList = value;
                this.RaisePropertyChanged("CheckStateList");
            }
        }

        //预订页面在视图中选中的销售/在住/取消下拉列表项--在视图中销售/在住/取消下拉列表项的选中项数据确切定义的是在这个属性
        private ReserveState _selectedCheckState;
        public ReserveState SelectedCheckState
        {
            // Same null-write rule as SelectedReserveIntime, falling back to the state last used
            // by a query.
            get { return _selectedCheckState ?? (_selectedCheckState = new ReserveState()); }
            set
            {
                if (value == null)
                {
                    _flag = true;
                    value = _selectstate;
                }
                else
                {
                    _flag = false;
                }
                _selectedCheckState = value;
                this.RaisePropertyChanged("SelectedCheckState");
            }

        }
        private ReserveState _selectstate;
        //--

        //预订页面显示的预订方式下拉列表项数据源--在视图中预订方式的数据源是从这个属性获取的
        private ObservableCollection<ReserveMethod> _destineTypeList;
        public ObservableCollection<ReserveMethod> DestineTypeList
        {
            get
            {
                return _destineTypeList ?? (_destineTypeList = new ObservableCollection<ReserveMethod>());
            }
            set
            {
                _destineTypeList = value;
                this.RaisePropertyChanged("DestineTypeList");
            }
        }
        //预订页面在视图中选中的预订方式下拉列表项--在视图中预订方式下拉列表项的选中项数据确切定义的是在这个属性
        private ReserveMethod _selectedDestineType;
        public ReserveMethod SelectedDestineType
        {
            // Same null-write rule, falling back to the channel last used by a query.
            get { return _selectedDestineType ?? (_selectedDestineType = new ReserveMethod()); }
            set
            {
                if (value == null)
                {
                    _flag = true;
                    value = _selectmethod;
                }
                else
                {
                    _flag = false;
                }
                _selectedDestineType = value;
                this.RaisePropertyChanged("SelectedDestineType");
            }

        }

        private ReserveMethod _selectmethod;

        //饭店名称
        public THHotel Hotel
        {
            get
            {
                return hotel;
            }
            set
            {
                // Changing Hotel changes the hotel code the next query sends; the constructor and
                // the hotel picker set it.
                hotel = value;
                RaisePropertyChanged("Hotel");
            }
        }

        public string IsShowHotel
        {
            get
            {
                return isShowHotel;
            }
            set
            {
                isShowHotel = value;
                RaisePropertyChanged("IsShowHotel");
            }
        }

        public string IsRemark
        {
            get
            {
                return _isremark;
            }
            set
            {
                _isremark = value;
                this.RaisePropertyChanged("IsRemark");
            }
        }
        private bool _isDestine;
        public bool IsDestine
        {
            get
            {
                return _isDestine;
            }
            set
            {
                _isDestine = value;
                this.RaisePropertyChanged("IsDestine");
            }
        }
        #region 高级查询选择字段
        /// <summary>
        /// Advanced search fields: they enter the criteria only in advanced mode and are cleared in
        /// simple mode, and empty dates are replaced by the preset period.
        /// </summary>
        private DateTime? _InBeginTime;
        public DateTime? InBeginTime
        {
            get { return _InBeginTime; }
            set
            {
                _InBeginTime = value;
                this.RaisePropertyChanged("InBeginTime");
            }
        }
        private DateTime? _InEndTime;
        public DateTime? InEndTime
        {
            get { return _InEndTime; }
            set
            {
                _InEndTime = value;
                this.RaisePropertyChanged("InEndTime");
            }
        }
        private string _DestinePerson;
        public string DestinePerson
        {
            get { return _DestinePerson; }
            set
            {
                _DestinePerson = value;
                this.RaisePropertyChanged("DestinePerson");
            }
        }
        private string _Mobile;
        public string Mobile
        {
            get { return _Mobile; }
            set
            {
                _Mobile = value;
                this.RaisePropertyChanged("Mobile");
            }
        }
        private string _GropName;
        public string GropName
        {
            get { return _GropName; }
            set
            {
                _GropName = value;
                this.RaisePropertyChanged("GropName");
            }
        }
        private string _BatchNum;
        public string BatchNum
        {
            get { return _BatchNum; }
            set
            {
                _BatchNum = value;
                this.RaisePropertyChanged("BatchNum");
            }
        }
        #endregion

        private ObservableCollection<DestineManagementBusModel> _reservebuslist;
        public ObservableCollection<DestineManagementBusModel> ReserveBusList
        {
            get
            {
                //用于绑定RADGRIDVIEW
                return _reservebuslist ?? (_reservebuslist = new ObservableCollection<DestineManagementBusModel>());
            }
            set
            {
                // Each query replaces the whole collection, so bindings must follow
                // PropertyChanged rather than hold on to the old instance.
                _reservebuslist = value;
                this.RaisePropertyChanged("ReserveBusList");
            }
        }

        private ObservableCollection<ResserveRoomModel> _reserveroomlist;
        public ObservableCollection<ResserveRoomModel> ReserveRoomList
        {
            get
            {
                return _reserveroomlist ?? (_reserveroomlist = new ObservableCollection<ResserveRoomModel>());
            }
            set
            {
                _reserveroomlist = value;
                this.RaisePropertyChanged("ReserveRoomList");
            }
        }

        private DestineManagementBusModel _selectreservebusitem;
        /// <summary>
        /// AddCom sets this to null before a new booking, and QueryInfo writes the loaded log list
        /// onto it, so it must hold a row when the log tab loads.
        /// </summary>
        public DestineManagementBusModel _SelectReserveBusItem
        {
            get
            {
                return _selectreservebusitem;
            }
            set
            {
                _selectreservebusitem = value;
                this.RaisePropertyChanged("_SelectReserveBusItem");
            }
        }
        #endregion

        private DataPage<DestineManagementBusModel> _page;

        /// <summary>
        /// 分页属性
        /// </summary>
        public DataPage<DestineManagementBusModel> Page
        {
            get
            {
                // Replaced by each query's result; row actions read Page.PageUtil._pageIndex to
                // reload the same page afterwards.
                return _page ?? (_page = new DataPage<DestineManagementBusModel>());
            }
            set
            {
                _page = value;
                this.RaisePropertyChanged("Page");
            }

        }

        private DataPage<TUReserve> _checkpage;

        /// <summary>
        /// 分页属性
        /// </summary>
        public DataPage<TUReserve> CheckPage
        {
            get
            {
                return _checkpage ?? (_checkpage = new DataPage<TUReserve>());
            }
            set
            {
                _checkpage = value;
                this.RaisePropertyChanged("CheckPage");
            }

        }

        /// <summary>
        /// 预订导出命令
        /// </summary>
        public DelegateCommand<object> ExportCommand
        {
            get
            {
                // A new command is built on every get, and CanExecExport always allows it.
                return new DelegateCommand<object>(ExecExport, CanExecExport);
            }
        }
        /// <summary>
        /// 执行预订导出命令
        /// </summary>
        /// <param name="o"></param>
        private void ExecExport(object o)
        {
            this.ExportData();
        }
        /// <summary>
        /// SetSavePath with "预定查询" reports whether a save path was chosen, and only then is data
        /// fetched and the workbook written. CreateDic supplies the property paths and headers, and
        /// DataTransformFunc converts each value.
        /// </summary>
        private void ExportData()
        {
            ExportToExcelByNPOI<DestineManagementBusModel, List<DestineManagementBusModel>> excelExport = new ExportToExcelByNPOI<DestineManagementBusModel, List<DestineManagementBusModel>>();
            bool isSettedPath = excelExport.SetSavePath("预定查询");
            if (isSettedPath)
            {
                excelExport.dataToExport = this.CreateExportDataSoure();
                excelExport.customExportData = this.CreateDic();
                excelExport.GenerateExcel(DataTransformFunc);
            }
        }

        /// <summary>
        /// Only "_Reserve._state" values are translated, and each must be a string or null for the
        /// cast: "0" 正常, "1" 取消, "3" NOSHOW, "4" 待确认, "5" 拒单. Other state codes export as null;
        /// every other column passes through unchanged.
        /// </summary>
        private object DataTransformFunc(string name, object value)
        {
            object exportValue = null;
            switch (name)
            {
                case "_Reserve._state":
                    if ((string)value == "0") { exportValue = "正常"; }
                    else if ((string)value == "1") { exportValue = "取消"; }
                    else if ((string)value == "3") { exportValue = "NOSHOW"; }
                    else if ((string)value == "5") { exportValue = "拒单"; }
                    else if ((string)value == "4") { exportValue = "待确认"; }

                    break;
                default:
                    exportValue = value;
                    break;
            }
            return exportValue;
        }

        private Dictionary<string, string> CreateDic()
        {
            // Pairs each exported property path on DestineManagementBusModel with its column
            // header.
            Dictionary<string, string> dic = new Dictionary<string, string>
            {
                { "_Reserve._name","预订人"},
                { "_Reserve._order_method","预订方式"},
                { "_Reserve._mobile","手机号码"},
                { "_Reserve._create_time","预订时间"},
                { "_Reserve._in_time","预抵时间"},
                { "_Reserve._daynum","天数"},
                { "_StrDestineRoomCount","间数"},
                { "Reservation","预订金"},
                { "_Reserve._state","状态"},
                { "_Reserve._groupname","团队"},
                { "_Reserve._cred_no","证件号"},
                { "_Reserve._order_no","预订单号"},
                { "_Reserve._batch_no","批次号"},
            };
            return dic;
        }


        /// <summary>
        /// Fetches every order matching the last query's U_Reserve with null paging, then queries
        /// the room rows again with one call per order. The count here is assigned rows over row
        /// count, not a sum of _amount as in the grid. Example: one row of amount 2 with a room
        /// code exports "1/1" where the grid shows "1/2".
        /// </summary>
        private List<DestineManagementBusModel> CreateExportDataSoure()
        {
            List<DestineManagementBusModel> exportDataSoure = new List<DestineManagementBusModel>();
            // A null DateTime? gives "" from ToString, so this test is true when any advanced text
            // or date is set; either way the steps that follow are the same.
            if ((!string.IsNullOrEmpty(BatchNum) || !string.IsNullOrEmpty(GropName) || !string.IsNullOrEmpty(Mobile) || !string.IsNullOrEmpty(DestinePerson)) || (!string.IsNullOrEmpty(InEndTime.ToString()) || !string.IsNullOrEmpty(InBeginTime.ToString())))
            {
                Dictionary<object, object>[] alldics = null;
                var all = UserConnect.QueryUReservePage(U_Reserve, null, ref alldics);
                for (int i = 0; i < all.List.Count(); i++)
                {
                    DestineManagementBusModel model = new DestineManagementBusModel();
                    DestineManagementBusModel p = new DestineManagementBusModel();

                    model = all.List[i];
                    
                    int u_totalcount = 0;
                    int assignedCount = 0;
                    
                    var reserveroom = UserConnect.SearchUReserveRoom(new ReserveRoom()
                    {
                        _main_order_no=model._Reserve._order_no
                    });
                    u_totalcount = reserveroom.Count();
                    assignedCount = reserveroom.Where(p1 => !string.IsNullOrEmpty(p1._ReserveRoom._room_code)).Count();
                    p._StrDestineRoomCount = assignedCount.ToString() + "/" + u_totalcount.ToString();
                    model._StrDestineRoomCount = p._StrDestineRoomCount;
                    exportDataSoure.Add(model);
                }
            }
            else
            {
                Dictionary<object, object>[] dics = null;
                var temp = UserConnect.QueryUReservePage(U_Reserve, null, ref dics);
                for (int i = 0; i < temp.List.Count(); i++)
                {
                    DestineManagementBusModel model = new DestineManagementBusModel();
                    DestineManagementBusModel p = new DestineManagementBusModel();
                    model = temp.List[i];
                    int u_totalcount = 0;
                    int assignedCount = 0;
                    var reserveroom = UserConnect.SearchUReserveRoom(new ReserveRoom()
                    {
                        _main_order_no = model._Reserve._order_no
                    });
                    u_totalcount = reserveroom.Count();
                    assignedCount = reserveroom.Where(p1 => !string.IsNullOrEmpty(p1._ReserveRoom._room_code)).Count();
                    p._StrDestineRoomCount = assignedCount.ToString() + "/" + u_totalcount.ToString();
                    model._StrDestineRoomCount = p._StrDestineRoomCount;
                    exportDataSoure.Add(model);
                }
            }
            return exportDataSoure;
        }
        private bool CanExecExport(object o)
        {
            return true;
        }
        /// <summary>
        /// 预订饭店选择按钮
        /// </summary>
        public DelegateCommand<object> SelectHotelCommand
        {
            get
            {
                return new DelegateCommand<object>(ExecSelectHotelCommand, CanExecSelectHotelCommand);
            }
        }
        private bool CanExecSelectHotelCommand(object arg)
        {
            return true;
        }
        /// <summary>
        /// The picker's view model is read back after the modal dialog closes. A null hotel code
        /// keeps the current Hotel, and the list reloads from page one in advanced mode either way.
        /// </summary>
        private void ExecSelectHotelCommand(object obj)
        {
            SelectHotel selectHotel = new SelectHotel();
            selectHotel.ShowDialog();
            SelectHotelVm selectHotelVm = selectHotel.DataContext as SelectHotelVm;
            if (selectHotelVm.SelectHotel._hotel_code != null)
            {
                this.Hotel = selectHotelVm.SelectHotel;
            }
            SelectReseveOrderList(SelectedReserveIntime, SelectedCheckState, SelectedDestineType, true, Constants.PageIndex, Constants.Pagesize);
        }

        /// <summary>
        /// 加载关联信息订单
        /// </summary>
        /// <param name="index"></param>
        /// <param name="itemOrderRela"></param>
        public void QueryInfo(int index, DestineManagementBusModel itemOrderRela)
        {
            // Index 0 loads customer and plan data onto the row. Index 1 fetches the order's
            // check-in log, relabels each entry's business type, copies the creator into _name,
            // and stores the list on _SelectReserveBusItem rather than on itemOrderRela. Other
            // index values do nothing.
            OrderRelaModel orderrela = new OrderRelaModel();
            

            switch (index)
            {
                case 0:
                    #region 预订信息
                    GetReserveRoomListNew(itemOrderRela);
                    #endregion
                    break;
                case 1:
                    #region  日志操作
                    ObservableCollection<TUCheckInLog> checklog = new ObservableCollection<TUCheckInLog>();
                    TUCheckInLog checkInLog = new TUCheckInLog();
                    checkInLog._order_no = itemOrderRela._Reserve._order_no;
                    // The log query object carries only the order number.
                    var result1 = UserConnect.SearchUCheckInLog(checkInLog, null);
                    foreach (var item in result1.List)
                    {
                        TUCheckInLog temp = new TUCheckInLog();
                        temp._business_type = GetBusinesstypeByChinesse(item._business_type);
                        temp._business_detail = item._business_detail;
                        temp._create_time = item._create_time;
                        temp._name = item._creater;
                        temp._id = item._id;
                        temp._ip = item._ip;
                        temp._isChanged = item._isChanged;
                        temp._isDeleted = item._isDeleted;
                        temp._price = item._price;
                        orderrela.TuCheckInLogList.Add(temp);
                        checklog.Add(temp);
                    }
                    _SelectReserveBusItem._CheckInLogList = checklog;
                    #endregion
                    break;
            }
        }

        private bool isbtncancelenable;
        public bool IsBtnCancelEnable
        {
            get
            {
                return isbtncancelenable;
            }
            set
            {
                isbtncancelenable = value;
                this.RaisePropertyChanged("IsBtnCancelEnable");
            }
        }


        private ObservableCollection<TUCheckInLog> _checkinlog;

        public ObservableCollection<TUCheckInLog> CheckInLogList
        {
            get
            {
                if (_checkinlog == null)
                {
                    _checkinlog = new ObservableCollection<TUCheckInLog>();
                }
                return _checkinlog;
            }
            set
            {
                _checkinlog = value;
                this.RaisePropertyChanged("CheckInLogList");
            }
        }

        /// <summary>
        /// Maps a log code such as "Y3-2" to the text of a Constants member, grouped by prefix: Y1
        /// YdddLog, Y2 Rzddlog, Y3 OrderYdLog, Y4 ZwLog, Y5 TfLog, Y6 Other. Example: "Y3-2" gives
        /// OrderYdLog.YDYJGG2's text. Unknown codes give default(Constants.YdddLog).ToString().
        /// </summary>
        public string GetBusinesstypeByChinesse(string smallbusinesstype)
        {
            string str = string.Empty;
            switch (smallbusinesstype)
            {
                case "Y1-1":
                    str = Constants.YdddLog.ZJYD1.ToString();
                    break;
                case "Y1-2":
                    str = Constants.YdddLog.GXXX2.ToString();
                    break;
                case "Y1-3":
                    str = Constants.YdddLog.HFSRRZ3.ToString();
                    break;
                case "Y1-4":
                    str = Constants.YdddLog.XGYD4.ToString();
                    break;
                case "Y1-5":
                    str = Constants.YdddLog.QXYD5.ToString();
                    break;
                case "Y1-6":
                    str = Constants.YdddLog.SHJL6.ToString();
                    break;
                case "Y1-7":
                    str = Constants.YdddLog.BSZSRZ7.ToString();
                    break;
                case "Y2-0":
                    str = Constants.Rzddlog.YDRZ0.ToString();
                    break;
                case "Y2-1":
                    str = Constants.Rzddlog.ZJDYD1.ToString();
                    break;
                case "Y2-2":
                    str = Constants.Rzddlog.QXRZ2.ToString();
                    break;
                case "Y3-0":
                    str = Constants.OrderYdLog.RZ0.ToString();
                    break;
                case "Y3-1":
                    str = Constants.OrderYdLog.XGYD1.ToString();
                    break;
                case "Y3-2":
                    str = Constants.OrderYdLog.YDYJGG2.ToString();
                    break;
                case "Y3-3":
                    str = Constants.OrderYdLog.GGJY3.ToString();
                    break;
                case "Y3-4":
                    str = Constants.OrderYdLog.YDYJXCBG4.ToString();
                    break;
                case "Y3-5":
                    str = Constants.OrderYdLog.IBE5.ToString();
                    break;
                case "Y3-6":
                    str = Constants.OrderYdLog.YDYJTSBG6.ToString();
                    break;
                case "Y3-7":
                    str = Constants.OrderYdLog.RZBG7.ToString();
                    break;
                case "Y3-8":
                    str = Constants.OrderYdLog.QXRZ8.ToString();
                    break;
                case "Y3-9":
                    str = Constants.OrderYdLog.CZQRSY9.ToString();
                    break;
                case "Y3-10":
                    str = Constants.OrderYdLog.CZQRSYZJ10.ToString();
                    break;
                case "Y4-0":
                    str = Constants.ZwLog.SP0.ToString();
                    break;
                case "Y4-1":
                    str = Constants.ZwLog.QX1.ToString();
                    break;
                case "Y5-0":
                    str = Constants.TfLog.TF0.ToString();
                    break;
                case "Y5-1":
                    str = Constants.TfLog.QXTF1.ToString();
                    break;
                case "Y6-0":
                    str = Constants.Other.WFZXYD1.ToString();
                    break;
                case "Y6-1":
                    str = Constants.Other.IBEWFZXRZ2.ToString();
                    break;
                case "Y6-2":
                    str = Constants.Other.BSZRZ3.ToString();
                    break;
                case "Y6-3":
                    str = Constants.Other.MYSLR4.ToString();
                    break;
                default:
                    str = default(Constants.YdddLog).ToString();
                    break;
            }
            return str;
        }

    }
}
