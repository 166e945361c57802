/*
 * Runs the booking window. It creates a new reservation, either blank or pre-filled with one empty
 * room, or loads an existing order for editing. The order header lives in _uReserve and each
 * booked room is one entry of _StandardDestineRoomList. The room-type availability rows in
 * DestinRoomLeft are kept in step with that list in both directions, through ResetLeftandRightList
 * and the datachange handler. A change of check-in type, customer, standard or dates reloads the
 * standards and departure through ResetCheckinStandAndOuttime, then runs ResetRoomEvent,
 * ResetRoomPrice and ResetHousePlan on each room, in that order. Saving validates the header and
 * rooms, sends new, changed and deleted room rows through UserConnect, and prints a booking slip
 * on success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Common.Command;
using Model;
using Model.UserService;
using Common;
using Common.CommonView;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.ObjectBuilder2;
using Model.UserModels;
using Common.ShowWindow;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using CheckIn;
using Model.HotelService;
using Common.ViewModelBase;
using Common.Utils;
using Model.ServiceConnect;
using PrintDocument;
using PrintDocument.PrintModel;
using System.Windows.Controls;
using Common.Event;
using Model.RoomService;
using Model.RoomModels;
using modelReserveWindow = DestineManagement.ChildWindow;
using System.Windows.Media.Animation;
using static Common.Session;
using System.Windows.Media.Media3D;

namespace DestineManagement.ViewModel
{
    /// <summary>
    /// Holds all state for one booking window. Both constructors subscribe
    /// _uReserve_PropertyChanged as their very last step. Because of that, the header values they
    /// write while building the booking do not start the date and day recalculation.
    /// </summary>
    public class DestineBussinessViewModel : BaseViewModel, System.ComponentModel.INotifyPropertyChanged
    {
        #region  变量


        /// <summary>
        /// 主单信息
        /// </summary>
        public DestineManagementBusModel DestineModel;
        /// <summary>
        /// Hotel code sent with the availability, standard, selection and save calls. The editing
        /// constructor receives it as a parameter. The empty-room constructor reads it from the
        /// logged-in user.
        /// </summary>
        private string HOTELCODE = "";
        /// <summary>
        /// Shared activity and price lookup. GetInUseEventMain is primed with the arrival time
        /// before activities or prices are queried per room, and it is primed again whenever the
        /// arrival time changes in _uReserve_PropertyChanged.
        /// </summary>
        CommEventMain commEventMain = new CommEventMain();

        private bool isAddFlag = false;/*是否为新增标签*/
        private DateTime intimestart = DateTime.Now;

        public DateTime InTimeStart 
        {
            get { return intimestart; }
            set 
            {
                intimestart = value;

                this.RaisePropertyChanged("InTimeStart"); 
            }
        }

        /// <summary>
        /// Guard against re-entry in _uReserve_PropertyChanged. When one case there rewrites
        /// another of _daynum, _out_time or _in_time, it sets this flag first. The nested
        /// notification then only clears the flag and returns, instead of recalculating a second
        /// time.
        /// </summary>
        private bool _isEditDay = false;



        /// <summary>
        /// 是否按标准入住
        /// </summary>
        private bool _isStardand = false;

        /// <summary>
        /// 是否0按标准入住1为自定义 true 为0 false 为1
        /// </summary>
        public bool IsStardand
        {
            get
            {
                return _isStardand;
            }
            set
            {
                _isStardand = value;

                this.RaisePropertyChanged("IsStardand");
            }
        }


        /// <summary>
        /// Backing field that the CustomerType getter fills directly on first use, so that first
        /// default raises no change notification.
        /// </summary>
        Model.UserModels.CustomerType _selecCustomerType = null;

        /// <summary>
        /// ChangedCust sets this to entry 1, 2 or 3 of CustomerType, matching customer type codes
        /// "1", "2" and "3".
        /// </summary>
        public Model.UserModels.CustomerType SelectCustomerType
        {
            get
            {
                return _selecCustomerType;
            }
            set
            {
                _selecCustomerType = value;
                this.RaisePropertyChanged("SelectCustomerType");
            }
        }


        #region 入住标准类型
        ObservableCollection<CustomerType> _customerTypeObc = null;

        /// <summary>
        /// Built lazily with four entries whose codes run "4", "1", "2", "3" in that order. This is
        /// why ChangedCust picks index 1 for code "1", index 2 for "2" and index 3 for "3". On
        /// creation the first entry becomes the selection through the backing field.
        /// </summary>
        public ObservableCollection<CustomerType> CustomerType
        {
            get
            {
                if (_customerTypeObc == null)
                {
                    _customerTypeObc = new ObservableCollection<CustomerType>();

                    _customerTypeObc.Add(new CustomerType { CustType = "4", CustName = Constants.KYSK });
                    _customerTypeObc.Add(new CustomerType { CustType = "1", CustName = Constants.KYHY });
                    _customerTypeObc.Add(new CustomerType { CustType = "2", CustName = Constants.KYDW });
                    _customerTypeObc.Add(new CustomerType { CustType = "3", CustName = Constants.KYZJ });
                    _selecCustomerType = _customerTypeObc[0];
                }
                return _customerTypeObc;
            }
            set
            {
                _customerTypeObc = value;
                this.RaisePropertyChanged("CustomerType");
            }
        }
        #endregion

        #region 入住标准
        private CheckInStandard _selectCheckInStandard = new CheckInStandard();

        /// <summary>
        /// The getter replaces null with an empty CheckInStandard, so callers such as
        /// ResetRoomPrice can read StandardCode without a null check. StandardDestineSave then
        /// rejects a blank StandardCode with a message.
        /// </summary>
        public CheckInStandard SelectCheckInStandard
        {
            get 
            {
                if (_selectCheckInStandard == null)
                {
                    _selectCheckInStandard = new CheckInStandard();
                }
                return _selectCheckInStandard;
            }
            set 
            {
                _selectCheckInStandard = value; 
                this.RaisePropertyChanged("SelectCheckInStandard");
            }
        }


        ObservableCollection<CheckInStandard> _checkInStandardObc = null;

        /// <summary>
        /// ResetCheckinStandAndOuttime clears and refills this list in place. The editing
        /// constructor instead replaces it with the loaded order's list. A new collection is
        /// created on first read when none is set.
        /// </summary>
        public ObservableCollection<CheckInStandard> CheckInStandardObc
        {
            get
            {
                return _checkInStandardObc ?? (_checkInStandardObc = new ObservableCollection<CheckInStandard>());
            }
            set
            {
                _checkInStandardObc = value;
                this.RaisePropertyChanged("CheckInStandardObc");
            }
        }
        #endregion

        #region 预订实体

        /// <summary>
        /// Backing field of the order header. Reads through _uReserve create an empty TUReserve on
        /// first use, so the header is never null when read through the property.
        /// </summary>
        Model.UserService.TUReserve _ureserve = null;
        /// <summary>
        /// 散客入住
        /// </summary>
        public TUReserve _uReserve
        {
            get
            {
                if (_ureserve == null)
                {
                    _ureserve = new TUReserve();
                }
                return _ureserve;
            }
            set
            {
                _ureserve = value;
                // An order loaded with zero days is shown as one day. A null day count stays null,
                // because the comparison with 0 is false for null.
                if (_ureserve._daynum == 0)
                {
                    _ureserve._daynum = 1;
                }
                this.RaisePropertyChanged("_uReserve");
            }
        }

        #endregion

        #region 按照标准预定

      

        /// <summary>
        /// One entry per booked room. The editing constructor splits stored rows with _amount above
        /// 1 into single entries, and SaveDestine writes every entry back with _amount 1.
        /// </summary>
        ObservableCollection<ResserveRoomModel> _standarddestineroomlist = null;
        /// <summary>
        /// 按照标准入住
        /// </summary>
        public ObservableCollection<ResserveRoomModel> _StandardDestineRoomList
        {
            get
            {
                if (_standarddestineroomlist == null)
                {
                    _standarddestineroomlist = new ObservableCollection<ResserveRoomModel>();

                }
                return _standarddestineroomlist;
            }
            set
            {
                _standarddestineroomlist = value;
                this.RaisePropertyChanged("_StandardDestineRoomList");
            }
        }

        #region 单个房间数据
        /// <summary>
        /// Getter never returns null; it creates an empty ResserveRoomModel on first read.
        /// </summary>
        ResserveRoomModel selectdestineroomlist = null;
        /// <summary>
        /// 选择内容
        /// </summary>
        public ResserveRoomModel SelectDestineRoomList
        {
            get
            {
                if (selectdestineroomlist == null)
                {
                    selectdestineroomlist = new ResserveRoomModel();
                }
                return selectdestineroomlist;
            }
            set
            {
                selectdestineroomlist = value;
                this.RaisePropertyChanged("SelectDestineRoomList");
            }
        }

        /// <summary>
        /// The rooms currently selected in the grid. Delete, auto-assign, batch room selection,
        /// card making and price change all act on it. datachange replaces it with a one-item list
        /// when it trims rooms of a type.
        /// </summary>
        ObservableCollection<ResserveRoomModel> selectdestineroomlists = null;
        /// <summary>
        /// 选择内容集合
        /// </summary>
        public ObservableCollection<ResserveRoomModel> SelectDestineRoomLists
        {
            get
            {
                if (selectdestineroomlists == null)
                {
                    selectdestineroomlists = new ObservableCollection<ResserveRoomModel>();
                }
                return selectdestineroomlists;
            }
            set
            {
                selectdestineroomlists = value;
                this.RaisePropertyChanged("SelectDestineRoomLists");
            }
        }
        /// <summary>
        /// 删除订房房间
        /// </summary>
        private ObservableCollection<ResserveRoomModel> _deleteStandardDestineRoomList = new ObservableCollection<ResserveRoomModel>();
        /// <summary>
        /// 按照标准入住
        /// </summary>
        public ObservableCollection<ResserveRoomModel> _DeleteStandardDestineRoomList
        {
            get
            {
                // Filled by DeleteStandarRoom with rooms that already carry a stored _id.
                // SaveDestine sends their ids and room codes as the deletion set.
                // StandardDestineSave subtracts this count from the loaded room count to see
                // whether any rooms remain.
                return _deleteStandardDestineRoomList;
            }
            set
            {
                _deleteStandardDestineRoomList = value;
                this.RaisePropertyChanged("_DeleteStandardDestineRoomList");
            }
        }
        /// <summary>
        /// Single grid selection; nothing else in this class reads it.
        /// </summary>
        ResserveRoomModel _selectstandarddestineitem;
        /// <summary>
        /// 按照标准入住角色选择
        /// </summary>
        public ResserveRoomModel _SelectStandardDestineItem
        {
            get { return _selectstandarddestineitem; }
            set { _selectstandarddestineitem = value; this.RaisePropertyChanged("_SelectStandardDestineItem"); }
        }

        #endregion
        #region 来源市场

        /// <summary>
        /// Built lazily with five entries, and the first becomes the selection through the backing
        /// field. ChangedCust selects index 3 for members, index 2 for units and index 4 for
        /// agencies. StandardDestineSave saves index 0 when no customer code is set.
        /// </summary>
        ObservableCollection<String> _marketTypelist = null;

        public ObservableCollection<String> MarketTypeList
        {
            get
            {
                if (_marketTypelist == null)
                {
                    _marketTypelist = new ObservableCollection<String>();
                    _marketTypelist.Add(Constants.SK);
                    _marketTypelist.Add(Constants.BRSK);
                    _marketTypelist.Add(Constants.DW);
                    _marketTypelist.Add(Constants.HY);
                    _marketTypelist.Add(Constants.RZSCFL3);

                    this._selectMarketType = _marketTypelist[0];
                }
                return _marketTypelist;
            }
            set
            {
                _marketTypelist = value;
                this.RaisePropertyChanged("MarketTypeList");
            }
        }
        #endregion


        #region 渠道
        /// <summary>
        /// Set to a fixed local-booking label for new orders, or copied from the loaded order.
        /// StandardDestineSave writes it to _channel.
        /// </summary>
        private string _Channel;
        public string Channel
        {
            get
            {
                return _Channel;
            }
            set
            {
                _Channel = value;
                this.RaisePropertyChanged("CheckInChannel");
            }
        }
        #endregion

        /// <summary>
        /// Market type shown for the order. It is restored from the loaded order's _market_type and
        /// saved only when a customer code is present.
        /// </summary>
        string _selectMarketType;

        public string SelectMarketType
        {
            get { return _selectMarketType; }
            set
            {
                _selectMarketType = value;
                this.RaisePropertyChanged("SelectMarketType");
            }
        }


        /// <summary>
        /// The getter creates a blank CheckInCustomer when the field is null. Clearing the customer
        /// by assigning null therefore leaves a blank customer with a null CustomerType.
        /// ResetRoomEvent, ResetRoomPrice and ResetHousePlan handle that through their default
        /// branches.
        /// </summary>
        CheckInCustomer _selectCustomer = null;
        /// <summary>
        /// 选中的客户
        /// </summary>
        public CheckInCustomer SelectCustomer
        {
            get
            {
                return _selectCustomer ?? (_selectCustomer = new CheckInCustomer());
            }
            set
            {
                _selectCustomer = value;
                this.RaisePropertyChanged("SelectCustomer");
            }
        }



        #region 按销售员
        /// <summary>
        /// Built lazily from fixed entries, with the first one selected through the backing field.
        /// ChangedCust overwrites the selected value with the user id of the salesman linked to the
        /// chosen customer.
        /// </summary>
        private ObservableCollection<string> _salesmanlist = null;
        /// <summary>
        /// 销售员集合
        /// </summary>
        public ObservableCollection<String> _SalesManList
        {
            get
            {
                if (_salesmanlist == null)
                {
                    _salesmanlist = new ObservableCollection<String>();
                    _salesmanlist.Add("张三");
                    _salesmanlist.Add("李四");
                    _salesmanlist.Add("王五");

                    _selectsalesmanitem = _salesmanlist[0];
                }
                return _salesmanlist;
            }
            set
            {
                _salesmanlist = value;
                this.RaisePropertyChanged("_salesmanlist");
            }
        }

        /// <summary>
        /// Saved as the order's _salesman. It holds either one of the list entries or a user id
        /// written by ChangedCust.
        /// </summary>
        private string _selectsalesmanitem;
        /// <summary>
        /// 选中的销售员集合
        /// </summary>
        public string _SelectSalesManItem
        {
            get
            {
                return _selectsalesmanitem;
            }
            set
            {
                _selectsalesmanitem = value;
                this.RaisePropertyChanged("_SelectSalesManItem");
            }
        }

        #endregion

        #region 添加房间
        /// <summary>
        /// Salesman record found by ChangedCust for the chosen customer. It is set to null when the
        /// linked record is blank or missing.
        /// </summary>
        THUser _thUser = new THUser();

        public THUser ThUser
        {
            get { return _thUser; }
            set
            {
                _thUser = value;
                this.RaisePropertyChanged("ThUser");
            }
        }
        /// <summary>
        /// Per room-type availability rows from UserConnect.SelectDestineRoomState. Index 0 is used
        /// as the totals row: ResetLeftandRightList and datachange add to DestinRoomLeft[0].
        /// Makeroomnum counts booked rooms of a type, Destinroomnum counts those with a room
        /// number, and StandardDestineSave checks Canroomnum as the ceiling.
        /// </summary>
        private ObservableCollection<DestineRoomState> destinroomleft = null;
        /// <summary>
        /// 订房统计左
        /// </summary>
        public ObservableCollection<DestineRoomState> DestinRoomLeft
        {
            get
            {
                if (destinroomleft == null)
                {
                    destinroomleft = new ObservableCollection<DestineRoomState>();
                }
                return destinroomleft;
            }
            set
            {
                destinroomleft = value;
                this.RaisePropertyChanged("DestinRoomLeft");
            }
        }

        private ObservableCollection<ResserveRoomModel> destinroomright = null;
        /// <summary>
        /// 订房统计右
        /// </summary>
        public ObservableCollection<ResserveRoomModel> DestinRoomRight
        {
            get
            {
                if (destinroomright == null)
                {
                    destinroomright = new ObservableCollection<ResserveRoomModel>();
                }
                return destinroomright;
            }
            set
            {
                destinroomright = value;
                this.RaisePropertyChanged("DestinRoomRight");
            }
        }

        /// <summary>
        /// Selected availability row; no other member of this class reads it.
        /// </summary>
        private DestineRoomState roomtypeitem = null;
        /// <summary>
        /// 左订房集合 
        /// </summary>
        public DestineRoomState RoomTypeItem
        {
            get
            {
                return roomtypeitem;
            }
            set
            {
                roomtypeitem = value;
                this.RaisePropertyChanged("RoomTypeItem");
            }
        }

        /// <summary>
        /// The setter raises a notification only when the value actually changes.
        /// </summary>
        private int setroomnum = 0;
        /// <summary>
        /// 手动设置的订房数量
        /// </summary>
        public int SetRoomNum
        {
            get
            {
                return setroomnum;
            }
            set
            {
                if (this.setroomnum != value)
                {
                    this.setroomnum = value;
                    this.RaisePropertyChanged("SetRoomNum");
                }

            }
        }
        #endregion

        /// <summary>
        /// Cleared by the editing constructor when the order's _order_source is not "0".
        /// </summary>
        private bool btnisenabled = true;

        public bool BtnIsEnabled
        {
            get
            {
                return btnisenabled;
            }
            set
            {
                btnisenabled = value;

                this.RaisePropertyChanged("BtnIsEnabled");
            }
        }

        /// <summary>
        /// Re-derived by ExecCheckInTypeChang: true for check-in types 1 and 3, false otherwise.
        /// The editing constructor also clears or sets it from room states, order source and
        /// standard type.
        /// </summary>
        private bool _isCreditCheckIn = true;

        /// <summary>
        /// 是否能为贷记入住
        /// </summary>
        public bool IsCreditCheckIn
        {
            get
            {
                return _isCreditCheckIn;
            }
            set
            {
                _isCreditCheckIn = value;
                this.RaisePropertyChanged("IsCreditCheckIn");
            }
        }
        #endregion

        #region 团体预订
        private bool _isChecked = false;
        /// <summary>
        /// Cleared when the loaded order has rooms in state "2" or "3", or when its source is not
        /// "0".
        /// </summary>
        private bool _isGroup = true;
        /// <summary>
        /// 是否能为团体操作
        /// </summary>
        public bool IsGroup
        {
            get
            {
                return _isGroup;
            }
            set
            {
                _isGroup = value;
                this.RaisePropertyChanged("IsGroup");
            }
        }

        /// <summary>
        /// Reading this property has side effects. Each read sets TeamVisiblity, and while
        /// unchecked each read also blanks _uReserve._groupname. Example: unchecked with a group
        /// name of "A"; after any read, by the binding or by StandardDestineSave, the group name is
        /// "". The setter only notifies, and the visibility follows on the next read.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                if (_isChecked)
                {
                    TeamVisiblity = "Visible";
                }
                else
                {
                    TeamVisiblity = "Collapsed";
                    _uReserve._groupname = "";
                }
                return _isChecked;
            }
            set
            {
                _isChecked = value;
                this.RaisePropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// Holds the visibility name as a string; only the IsChecked getter updates it.
        /// </summary>
        private string _TeamVisiblity = "Collapsed";

        public string TeamVisiblity
        {
            get { return _TeamVisiblity; }
            set
            {
                _TeamVisiblity = value;

                this.RaisePropertyChanged("TeamVisiblity");
            }
        }
        #endregion
        /// <summary>
        /// True while the room list or the counters are being changed from code. In that state
        /// datachange only adjusts the totals row and does not add or remove rooms. datachange
        /// resets it to false after each non-total Makeroomnum notification, so callers set it
        /// again before every counter change.
        /// </summary>
        private bool isRightDel = false;//true为右侧删除
        /// <summary>
        /// Cached so that MakeCardCommand returns the same instance each time. The other command
        /// properties create a new command on every read.
        /// </summary>
        private RelayCommand _makeCommand;

        private bool _isMainInfo = true;

        /// <summary>
        /// 是否有主单数据，有主单数据箱都不能修改带进来，没有可以修改
        /// </summary>
        public bool IsMainInfo
        {
            get { return _isMainInfo; }
            set
            {
                _isMainInfo = value;

                this.RaisePropertyChanged("IsMainInfo");
            }
        }
        /// <summary>
        /// ExecSave clears it before validating. Every failed check in StandardDestineSave and
        /// SaveDestine sets it back to true. A successful save leaves it false while the window
        /// closes.
        /// </summary>
        private bool isCanSave = true;

        public bool IsCanSave
        {
            get { return isCanSave; }
            set 
            { 
                isCanSave = value;

                this.RaisePropertyChanged("IsCanSave");
            }
        }

        /// <summary>
        /// Check-in type as an integer, saved as the order's _standard_type string. Type 2 derives
        /// departure from a length in hours and type 3 from a clock time. Type 1 and any other
        /// value fall into the default branches. It stays 0 for loaded orders whose _standard_type
        /// is not "1", "2" or "3".
        /// </summary>
        private int _CheckInType;

        public int CheckInType
        {
            get { return _CheckInType; }
            set { _CheckInType = value;
            this.RaisePropertyChanged("CheckInType");}
        }

        #region 标准预定构造

        /// <summary>
        /// 标准预定构造函数
        /// </summary>
        /// <param name="destinebusmodel">主model</param>
        /// <param name="hotelcode">酒店code</param>
        public DestineBussinessViewModel(DestineManagementBusModel destinebusmodel, string hotelcode)
        {
            #region 判断是新增还是修改
            // A null model means a new booking: default dates, availability for now to tomorrow,
            // type 1, then standards and departure from the server. Otherwise the loaded order's
            // header, standards, rooms, customer, activities and plans are restored without
            // recomputing prices.
            HOTELCODE = hotelcode;
            DateTime datetimenow = DateTime.Now;
            this.DestineModel = destinebusmodel;
            if (destinebusmodel == null)
            {
                // Availability is loaded for the same one-day window as the default arrival and
                // departure set below. No order number is passed, because there is no order yet.
                GetRoooms(datetimenow, datetimenow.AddDays(1), null);
                #region 基础数据初始化操作
                this.isAddFlag = true;
                _uReserve._in_time = System.DateTime.Now;//预抵
                _uReserve._out_time = System.DateTime.Now.AddDays(1);//预离
                // This 23:59 keep time is replaced by ResetKeepTime at the end of
                // ResetCheckinStandAndOuttime, but only when the server returns at least one
                // standard.
                _uReserve._keep_time = System.DateTime.Now.Date.AddHours(23).AddMinutes(59);//保留时间
                _uReserve._daynum = 1;//天数
                // CheckInType must be set before ResetCheckinStandAndOuttime, because that method
                // chooses its branches and departure rules by this value.
                this.CheckInType = 1;
                Channel ="本地预订";
                commEventMain.GetInUseEventMain(Convert.ToDateTime(_uReserve._in_time));
                ResetCheckinStandAndOuttime();
                #endregion

            }
            else
            {
                // Assigned through the setter, so a stored day count of 0 becomes 1. The handler
                // is not yet subscribed, so these writes trigger no recalculation.
                _uReserve = destinebusmodel._Reserve;
                System.DateTime? _keeptime = destinebusmodel._Reserve._keep_time;  //如果入住标准不是小时房，保留时间就是之前加载的时间
                this.CheckInStandardObc = destinebusmodel.CheckInStandardObc;   //入住标准集合
                // FirstOrDefault can yield null when the stored code is not in the list. The
                // getter of SelectCheckInStandard then substitutes an empty standard.
                this.SelectCheckInStandard = this.CheckInStandardObc.FirstOrDefault(ck => ck.StandardCode == _uReserve._standard); //加载的入住标准，再自行选择
                GetRoooms((DateTime)_uReserve._in_time, (DateTime)_uReserve._out_time, destinebusmodel._Reserve._order_no); //查询房态数据
                Channel = destinebusmodel._Reserve._channel;
                // Treated as a group order only when a group name exists and the order source is
                // "0". This makes IsChecked read true, which keeps the group name visible.
                if (!string.IsNullOrWhiteSpace(destinebusmodel._Reserve._groupname) && destinebusmodel._Reserve._order_source == "0")//团单
                {
                    IsChecked = true;
                    IsGroup = true;
                    _uReserve._groupname = destinebusmodel._Reserve._groupname;
                }
                // Only rows in state "0" are shown for editing. A stored row with _amount above 1
                // is expanded into that many entries. Example: _amount 3 gives the original plus
                // two copies with _id null, so SaveDestine writes the copies as new rows. The
                // copies are gathered first so the index loop runs only over the original rows.
                this._StandardDestineRoomList = destinebusmodel._ReserveRoomList.Where(x => x._ReserveRoom._state == "0").ToObservableCollection();
                List<ResserveRoomModel> _resserveRoomModels = new List<ResserveRoomModel>();//先把多的房间存在集合里，再添加
                for (int i = 0; i < this._StandardDestineRoomList.Count; i++)
                {
                    int? roomnumber = this._StandardDestineRoomList[i]._ReserveRoom._amount;
                    int? number = roomnumber - 1;//取出此房型的房间数量
                    if (roomnumber > 1 && roomnumber != null)
                    {
                        while (number > 0)//如果这种房型的房间数量大于1，则循环添加多余的房间
                        {
                            ResserveRoomModel resserveRoomModel = new ResserveRoomModel();
                            resserveRoomModel = this._StandardDestineRoomList[i].Copy();
                            resserveRoomModel._ReserveRoom._id = null;
                            _resserveRoomModels.Add(resserveRoomModel);
                            number = number - 1;
                        }
                    }
                }
                foreach (ResserveRoomModel item in _resserveRoomModels)
                {
                    this._StandardDestineRoomList.Add(item);
                }

                // Rows in state "2" or "3" block credit check-in and group editing. The group box
                // then just reflects whether the order has a group name.
                IEnumerable<ResserveRoomModel> enu = destinebusmodel._ReserveRoomList.Where(x => x._ReserveRoom._state == "2" || x._ReserveRoom._state == "3").ToObservableCollection();
                if (enu.ToObservableCollection().Count() > 0)
                {
                    IsCreditCheckIn = false;
                    if (string.IsNullOrWhiteSpace(destinebusmodel._Reserve._groupname))
                    {
                        IsChecked = false;

                    }
                    else
                    {
                        IsChecked = true;
                    }

                    IsGroup = false;
                }

                #region 判断预定来源，预订单状态
                // Orders from a source other than "0" get the button, credit check-in and group
                // editing disabled.
                if (_uReserve._order_source != "0")
                {
                    BtnIsEnabled = false;
                    IsCreditCheckIn = false;
                    IsGroup = false;
                }

                // For standard types "1", "2" and "3" the customer is rebuilt from the order's
                // market type label and the check-in type is restored. Any other value leaves the
                // customer blank and CheckInType at 0.
                switch (_uReserve._standard_type)
                {
                    case "1"://会员
                        this.SetSelectCustomer(destinebusmodel);
                        CheckInType = 1;
                        this._uReserve._keep_time = _keeptime;
                        IsCreditCheckIn = true;

                        break;
                    case "2"://单位
                        SetSelectCustomer(destinebusmodel);
                        CheckInType = 2;
                        IsCreditCheckIn = false;
                        break;
                    case "3"://中介
                        SetSelectCustomer(destinebusmodel);
                        CheckInType = 3;
                        IsCreditCheckIn = false;
                        break;
                    default:
                        break;
                }
                #endregion
                // ResetRoomPrice is not called for the loaded rooms, so their stored prices are
                // kept. Only the activity lists and price plans are rebuilt. A stored hand price
                // passes isFromGaiJia true, so its plan list is rebuilt even if its current plan
                // would otherwise skip it.
                SelectMarketType = destinebusmodel._Reserve._market_type;
                commEventMain.GetInUseEventMain(Convert.ToDateTime(_uReserve._in_time));
                foreach (var item in this._StandardDestineRoomList)//房型类型赋值，价格类型，用房类型
                {
                    ResetRoomEvent(item);
                    ResetHousePlan(item, item._ReserveRoom._is_handprice == 1);
                    // When the stored activity code is not among the activities found for the
                    // current customer and arrival date, it is fetched by code and appended. That
                    // way the selection still matches what was saved. If it cannot be found, the
                    // selection from ResetRoomEvent stays.
                    if (!string.IsNullOrEmpty(item._ReserveRoom._activity_code))
                    {
                        var ev = item.EventRoomPriceTypeList.FirstOrDefault(x => x.Event_code == item._ReserveRoom._activity_code);//判断该房型中的活动集合有无原来保存的活动
                        if (ev != null)
                        {
                            item.SelectActivitytype = ev;
                        }
                        else
                        {
                            var eventMain = commEventMain.GetEventMain(item._ReserveRoom._activity_code);//获取活动集合
                            if (eventMain != null)
                            {
                                EventRoomPriceType et = new EventRoomPriceType(eventMain, item._ReserveRoom._roomtype_code);
                                item.EventRoomPriceTypeList.Add(et);
                                item.SelectActivitytype = et;
                            }
                        }
                    }
                }
                // Rebuilds the availability counters from the expanded room list so the left table
                // matches the right.
                ResetLeftandRightList();    //房态左右数据

            }
            #endregion
            // Subscribed last, so every header write made above leaves the handler untouched.
            // Later edits of days, arrival or departure recalculate dependent values.
            _uReserve.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_uReserve_PropertyChanged);
        }

        #endregion

        #region 根据入住标准重置活动价格类型

        /// <summary>
        /// Rebuilds a room's activity list for the current customer. It is skipped when the room's
        /// plan is Constants.FJFASGFJ, unless the price-change path passes isFromGaiJia. Members
        /// query with counter type 4 and their member type, or the literal "targetcode" when that
        /// is null. Units use 5 and agencies 6, both with the customer code. Other customers use 0
        /// with the member-type value. Activities are used only for check-in type 1; otherwise, or
        /// when none are found, a single "无" entry with pattern id 5 is selected.
        /// </summary>
        private void ResetRoomEvent(ResserveRoomModel item, bool isFromGaiJia = false)
        {
            if (item._SelectHousePlan == Constants.FJFASGFJ && !isFromGaiJia)
            {
                return;
            }

            int countertypecode = 0;
            string customertypecode = SelectCustomer.MemberType;
            if (SelectCustomer.MemberType == null)
            {
                customertypecode = "targetcode";
            }
            switch (SelectCustomer.CustomerType)
            {
                case "1": //会员
                    countertypecode = 4;//取会员活动价格
                    break;
                case "2": //单位
                    countertypecode = 5;//取单位
                    customertypecode = SelectCustomer.CustomerCode;
                    break;
                case "3": //中介
                    countertypecode = 6;//取中介
                    customertypecode = SelectCustomer.CustomerCode;
                    break;
            }

            List<THEventMain> evetList = commEventMain.GetEventMain(item._ReserveRoom._roomtype_code, countertypecode.ToString(), customertypecode);
            if (evetList.Count > 0 && CheckInType == 1)
            {
                item.EventRoomPriceTypeList.Clear();
                foreach (THEventMain eventMain in evetList)
                {
                    EventRoomPriceType et = new EventRoomPriceType(eventMain, item._ReserveRoom._roomtype_code);
                    item.EventRoomPriceTypeList.Add(et);
                    // Assigned on every pass, so the first activity ends up selected.
                    item.SelectActivitytype = item.EventRoomPriceTypeList[0];
                }
            }
            else
            {
                item.EventRoomPriceTypeList.Clear();
                item.EventRoomPriceTypeList.Add(new EventRoomPriceType() { Event_pattern_id = 5, Event_name = "无" });
                item.SelectActivitytype = item.EventRoomPriceTypeList[0];
            }
        }

        /// <summary>
        /// Sets the room's price from commEventMain.GetRoomPrice. The inputs are room type,
        /// check-in type, customer type and code (member type for members), selected standard,
        /// selected activity and the logged-in user's hotel code. It reads
        /// SelectActivitytype.Event_code, so ResetRoomEvent must run first, as every caller does.
        /// Hand-priced rooms are skipped unless isFromGaiJia is true.
        /// </summary>
        private void ResetRoomPrice(ResserveRoomModel item, bool isFromGaiJia = false)
        {
            if (item._SelectHousePlan == Constants.FJFASGFJ && !isFromGaiJia)
            {
                return;
            }
            string customertypecode = "";
            switch (SelectCustomer.CustomerType)
            {
                case "1": //会员
                    customertypecode = SelectCustomer.MemberType;
                    break;
                case "2": //单位
                    customertypecode = SelectCustomer.CustomerCode;
                    break;
                case "3": //中介
                    customertypecode = SelectCustomer.CustomerCode;
                    break;
            }

            RoomPriceModelNew oldPrice = commEventMain.GetRoomPrice(item._ReserveRoom._roomtype_code, CheckInType, SelectCustomer.CustomerType, customertypecode, SelectCheckInStandard.StandardCode,
                    item.SelectActivitytype.Event_code, Common.User.GetUser()._hotel_code);
            item._ReserveRoom._price = (float)oldPrice.RoomPrice;
        }

        /// <summary>
        /// Rebuilds the two-entry plan list: a plan chosen by check-in type and, for type 1, by
        /// customer type, followed by Constants.FJFASGFJ. An activity other than "无" swaps the
        /// first entry for Constants.FJFAHDFJ. The final selection is entry 1 when _is_handprice is
        /// 1, else entry 0. Example: member, no activity, _is_handprice 0 gives Constants.FJFAHY.
        /// It reads SelectActivitytype, so it follows ResetRoomEvent.
        /// </summary>
        private void ResetHousePlan(ResserveRoomModel item, bool isFromGaiJia = false)
        {
            if (item._SelectHousePlan == Constants.FJFASGFJ && !isFromGaiJia)
            {
                return;
            }
            item.HousePlanObc.Clear();
            switch (CheckInType)
            {
                case 1:
                    {
                        switch (SelectCustomer.CustomerType)
                        {
                            case "1"://会员
                                {
                                    item.HousePlanObc.Add(Constants.FJFAHY);
                                    item.HousePlanObc.Add(Constants.FJFASGFJ);
                                    break;
                                }
                            case "2"://单位
                                {
                                    item.HousePlanObc.Add(Constants.FJFADW);
                                    item.HousePlanObc.Add(Constants.FJFASGFJ);
                                    break;
                                }
                            case "3"://中介
                                {
                                    item.HousePlanObc.Add(Constants.FJFAZJ);
                                    item.HousePlanObc.Add(Constants.FJFASGFJ);
                                    break;
                                }
                            default://非会员/单位/中介
                                {
                                    item.HousePlanObc.Add(Constants.FJFASK);
                                    item.HousePlanObc.Add(Constants.FJFASGFJ);
                                    break;
                                }
                        }
                        break;
                    }
                case 2:
                    {
                        item.HousePlanObc.Add(Constants.FJFAZD);
                        item.HousePlanObc.Add(Constants.FJFASGFJ);
                        break;
                    }
                case 3:
                    {
                        item.HousePlanObc.Add(Constants.FJFATS);
                        item.HousePlanObc.Add(Constants.FJFASGFJ);
                        break;
                    }
                default:
                    {
                        item.HousePlanObc.Add(Constants.FJFASK);
                        item.HousePlanObc.Add(Constants.FJFASGFJ);
                        break;
                    }
            }

            item._SelectHousePlan = item.HousePlanObc[0];
            if (item.SelectActivitytype.Event_name != "无")//如果有活动房价，手工房价方案就要固定为活动方案
            {
                item.HousePlanObc.Clear();
                item.HousePlanObc.Add(Constants.FJFAHDFJ);
                item.HousePlanObc.Add(Constants.FJFASGFJ);
                item._SelectHousePlan = item.HousePlanObc[0];
            }

            if (item._ReserveRoom._is_handprice == 1)
            {
                item._SelectHousePlan = item.HousePlanObc[1];
            }
            else
            {
                item._SelectHousePlan = item.HousePlanObc[0];
            }
        }

        #endregion

        /// <summary>
        /// 根据入住标准重置离开时间，根据入住类型查询入住标准
        /// </summary>
        private void ResetCheckinStandAndOuttime()
        {
            // Reloads the check-in standards for the current type and customer, then sets
            // departure and keep time from the first one. Only units and agencies put their
            // customer code into customercode, and a non-empty member type then overrides it. When
            // the server returns none, the list is left empty and the previous selection,
            // departure and keep time are kept.
            string custtype = "";
            string customercode = "";
            switch (CheckInType)
            {
                default:
                    {
                        switch (SelectCustomer.CustomerType)
                        {
                            case "1"://会员
                                {
                                    
                                    break;
                                }
                            case "2"://单位
                                {
                                    customercode = SelectCustomer.CustomerCode;
                                    break;
                                }
                            case "3"://中介
                                {
                                    customercode = SelectCustomer.CustomerCode;
                                    break;
                                }
                            default://非会员/单位/中介
                                {
                                    break;
                                }
                        }
                        break;
                    }
                case 2:
                    {
                        break;
                    }
                case 3:
                    {
                        break;
                    }
            }

            if(!string.IsNullOrEmpty(SelectCustomer.MemberType))
            {
                customercode = SelectCustomer.MemberType;
            }
            if (!string.IsNullOrEmpty(SelectCustomer.CustomerType))
            {
                custtype = SelectCustomer.CustomerType;
            }

            THStandard[] thstandards = HotelConnect.GetThStandard(HOTELCODE, CheckInType.ToString(), custtype, customercode);

            CheckInStandardObc.Clear();
            foreach (var c in thstandards.ToList())
            {
                CheckInStandard checkInStandard = new CheckInStandard();
                checkInStandard.StandardCode = c._standard_code;
                checkInStandard.StandardName = c._standard_name;
                checkInStandard.TimeLength = c._day_full_time == null ? null : c._day_full_time;
                switch (CheckInType)
                {
                    default:
                        // For type 1 and other default types, departure is the standard's own
                        // _out_time, or 24 hours after arrival when that is absent.
                        if (c._out_time != null)
                        {
                            checkInStandard.OutTime = c._out_time;
                        }
                        else
                        {
                            checkInStandard.OutTime = _uReserve._in_time.Value.AddHours(24);
                            
                        }
                        break;
                    case 2:
                        // For type 2, departure is arrival plus TimeLength hours, or plus 3 hours
                        // when there is no positive length. Example: arrival 14:00 with TimeLength
                        // 4 gives 18:00, and with no length gives 17:00.
                        if(checkInStandard.TimeLength>0 && checkInStandard.TimeLength != null)
                        {
                            checkInStandard.OutTime = _uReserve._in_time.Value.AddHours(Convert.ToDouble(checkInStandard.TimeLength));
                        }
                        else
                        {
                            checkInStandard.OutTime = _uReserve._in_time.Value.AddHours(3);
                        }
                        
                        break;
                    case 3:
                        // For type 3, only the clock time of the standard's _out_time is used. It
                        // is compared with the current time of day, not with the arrival time.
                        // Example: standard 12:00 and now 09:30 gives 12:00 on the arrival date;
                        // now 15:00 gives 12:00 the day after arrival. Without an _out_time,
                        // departure is 12:00 on the arrival date.
                        System.DateTime? outtime = c._out_time;
                        DateTime time = System.DateTime.Now;

                        string shortOutTime = string.Empty;
                        string shortInTime = string.Empty;
                        if (outtime.HasValue)
                        {
                            shortOutTime = outtime.Value.ToShortTimeString(); //取出稿期的时分秒，然后用当天的年月日拼接
                            shortInTime = time.ToShortTimeString();
                            if (DateTime.Compare(Convert.ToDateTime(shortInTime), Convert.ToDateTime(shortOutTime)) < 0)
                            {
                                checkInStandard.OutTime = Convert.ToDateTime(_uReserve._in_time.Value.ToShortDateString() + " " + shortOutTime);//如果预抵时间在此时间的之前
                            }
                            else
                            {
                                checkInStandard.OutTime = Convert.ToDateTime(_uReserve._in_time.Value.AddDays(1).ToShortDateString() + " " + shortOutTime);//如果预抵时间在此时间的之后
                            }
                        }
                        else
                        {
                            checkInStandard.OutTime = DateTime.Parse(_uReserve._in_time.Value.ToShortDateString() + " " + "12:00");
                        }

                        break;
                }
                CheckInStandardObc.Add(checkInStandard);
            }

            if (CheckInStandardObc.Count > 0)
            {
                SelectCheckInStandard = CheckInStandardObc[0];
                // Type 1 keeps the first standard's clock time but moves the date to arrival plus
                // the day count, with 0 treated as one day. Example: arrival day D, two days,
                // standard time 12:00 gives departure on D+2 at 12:00.
                if (CheckInType == 1)
                {
                    string endtime = CheckInStandardObc[0].OutTime.Value.ToShortTimeString();

                    if (_uReserve._daynum == 0)
                    {
                        _ureserve._out_time = Convert.ToDateTime(_uReserve._in_time.Value.AddDays(1).ToShortDateString() + " " + endtime);//预离时间
                    }
                    else
                    {
                        _ureserve._out_time = Convert.ToDateTime(_uReserve._in_time.Value.AddDays((double)_uReserve._daynum).ToShortDateString() + " " + endtime);//预离时间
                    }
                }
                else
                {
                    _uReserve._out_time = CheckInStandardObc[0].OutTime;
                }
                ResetKeepTime();
            }
        }

        /// <summary>
        /// 根据入住标准重置保留时间，根据入住类型
        /// </summary>
        private void ResetKeepTime()
        {
            // Types 2 and 3 keep the room until one second before departure. All other types keep
            // it until 23:59:59 on the arrival date. It needs arrival or departure to be set.
            // StandardDestineSave later rejects a keep time after departure.
            switch (CheckInType)
            {
                default:
                    {
                       _uReserve._keep_time= _uReserve._in_time.Value.Date.AddDays(1).AddSeconds(-1);//预离账期减去一秒钟
                        break;
                    }
                case 2:
                    {
                        _uReserve._keep_time = _uReserve._out_time.Value.AddSeconds(-1);
                        break;
                    }
                case 3:
                    {
                        _uReserve._keep_time = _uReserve._out_time.Value.AddSeconds(-1);
                        break;
                    }
            }
        }

        /// <summary>
        /// 设置界面选择客户信息,加载主单有协议单位或者机构信息是显示用
        /// </summary>
        /// <param name="destinebusmodel">主单信息</param>
        private void SetSelectCustomer(DestineManagementBusModel destinebusmodel)
        {
            // Restores the customer of a loaded order from its stored market type label, using the
            // matching member, unit or agency code. A member is shown as name, "/", member type
            // name and card number. For units and agencies the first query confirms the record
            // exists, and the second query by the same code fills the fields. When several records
            // match, the last one's values remain.
            if (!string.IsNullOrWhiteSpace(destinebusmodel._Reserve._market_type))
            {
                switch (destinebusmodel._Reserve._market_type)
                {
                    case "会员":
                        {
                            TUMember member = UserConnect.QueryUMember(new Model.UserService.TUMember { _acc_no = destinebusmodel._Reserve._menber_no }).FirstOrDefault();
                            if (member != null)
                            {
                                var membertype = UserConnect.SearchUMemberType(new TUMemberType()).FirstOrDefault(x => x._type_code == member._member_type);
                                SelectCustomer.CustormerName = member._name + "/" + membertype._type_name + member._card_no;
                                SelectCustomer.CustomerType = "1";
                                SelectCustomer.MemberType = membertype._type_code;
                                SelectCustomer.CustomerCode = member._acc_no;
                            }
                            break;
                        }
                    case "单位":
                        {
                            var protocolUnit = UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = destinebusmodel._Reserve._unit_acc_no }).FirstOrDefault();
                            if (protocolUnit != null)
                            {

                                ObservableCollection<Model.UserService.TUProtocolUnit> protocolUnits = UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = protocolUnit._archives_no });
                                foreach (TUProtocolUnit units in protocolUnits)
                                {
                                    SelectCustomer.CustomerType = "2";
                                    SelectCustomer.CustomerCode = units._archives_no;
                                    SelectCustomer.CustormerName = units._name;
                                    SelectCustomer.CustormerOther = units._link_man + "/" + units._mobile;
                                    SelectCustomer.StandardCode = units._standard;
                                    SelectCustomer.AttachAmount = units._attach_amount;
                                }
                            }
                            break;
                        }
                    case "中介":
                        {
                            var medi = UserConnect.SearchUMedi(new TUMedi { _medi_code = destinebusmodel._Reserve._medi_code }).FirstOrDefault();
                            if (medi != null)
                            {
                                ObservableCollection<TUMedi> _melist = UserConnect.SearchUMedi(new TUMedi { _medi_code = medi._medi_code });
                                foreach (TUMedi me in _melist)
                                {
                                    SelectCustomer.CustomerType = "3";
                                    SelectCustomer.CustomerCode = me._medi_code;
                                    SelectCustomer.CustormerName = me._medi_name;
                                    SelectCustomer.CustormerOther = me._medi_name;
                                    SelectCustomer.StandardCode = me._standard;
                                    SelectCustomer.AttachAmount = me._attach_amount;
                                }
                            }
                            break;
                        }

                }
            }

        }

        /// <summary>
        /// 选择客户
        /// </summary>
        /// <param name="obj"></param>
        public void BtnSelectCustormer_Click(object sender, RoutedEventArgs e)
        {
            // Opens the customer picker in single-selection mode for guest states 4, 2 and 3.
            // After the modal dialog closes, the last returned customer becomes SelectCustomer.
            // ChangedCust runs even when nothing was picked, which recomputes everything for the
            // current customer.
            SelectCustomer customerwindow = new SelectCustomer(new GuestState() { State = 4, SelectionMode = SelectionMode.Single, StateList = { 4, 2, 3 }, HotelCode =HOTELCODE});
            customerwindow.Owner = System.Windows.Application.Current.MainWindow;
            customerwindow.ShowDialog();
            if (customerwindow != null && customerwindow._Customer != null)//选择客户弹出旬成功
            {
                foreach (CheckInCustomer item in customerwindow._Customer)
                {
                    SelectCustomer = item;
                }
            }
            ChangedCust();
        }

        void selectVm_SelectCustormerSelect(object sender, EventArgs e)
        {
        }

        #region 空房预订

        /// <summary>
        /// 空房预订构造
        /// </summary>
        /// <param name="minmodel">空房对象</param>
        public DestineBussinessViewModel(RoomMinStateModel _minmodel)
        {
            // Builds a new booking pre-filled with one room from an empty-room tile. The room has
            // amount 1, the tile's room type, code and number, and the plan Constants.FJFASK. Its
            // room-type list holds every room type from the server. Unlike the blank path, prices
            // are computed here by ResetRoomPrice.
            HOTELCODE = Common.User.GetUser()._hotel_code;
            DateTime datetimenow = DateTime.Now;
            // Availability is queried for the window from now to one day later. The arrival set
            // below is midnight today.
            GetRoooms(datetimenow, datetimenow.AddDays(1),null);
            TUReserveRoom reserveRoom = new TUReserveRoom()//创建一个房间对象
            {
               _amount=1,
               _roomtype_code=_minmodel._room_type_code,
               _room_code=_minmodel._room_code
            };

            TRRoomType[] roomtype = RoomConnect.SearchRRoomType(new TRRoomType());
            ObservableCollection<TRRoomType> _roomtypelst = new ObservableCollection<TRRoomType>();
            _roomtypelst.Clear();
            foreach (TRRoomType type in roomtype)
            {
                _roomtypelst.Add(type);
            }
            #region 创建房间model
            ResserveRoomModel roommodel = new ResserveRoomModel()
            {
                _ReserveRoom = reserveRoom,
                _SelectHousePlan = Constants.FJFASK,
                _RoomNumber = _minmodel._room_no,
                _RoomTypeTitle = _minmodel._room_type_title,
                _rRoomTypeList = _roomtypelst
            };
            #endregion

            #region 初始化订单主单信息
            this.isAddFlag = true;
            // Arrival is midnight today and departure is midnight one day later. The keep time of
            // 23:59 is later replaced by ResetKeepTime when standards are found.
            _uReserve._in_time = DateTime.Now.Date;//预抵
            _uReserve._daynum = 1;//天数
            _uReserve._out_time = _uReserve._in_time.Value.AddDays(System.Convert.ToDouble(_uReserve._daynum)).Date;//预离
            _uReserve._keep_time = _uReserve._in_time.Value.AddHours(23).AddMinutes(59);//保留时间
            #endregion


            this._StandardDestineRoomList.Add(roommodel);//添加进列表
            CheckInType = 1;
            commEventMain.GetInUseEventMain(Convert.ToDateTime(_uReserve._in_time));
            ResetCheckinStandAndOuttime();

            foreach (ResserveRoomModel item in this._StandardDestineRoomList)
            {
                // Links the room to its TRRoomType by code. ResetLeftandRightList and the
                // selection commands read the type code from _SelectrRoomType.
                item._SelectrRoomType = item._rRoomTypeList.Where(rt => rt._room_type_code == item._ReserveRoom._roomtype_code).FirstOrDefault();
             
                ResetRoomEvent(item);
                ResetRoomPrice(item);
                ResetHousePlan(item);
            }
            ResetLeftandRightList();
            _uReserve.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_uReserve_PropertyChanged);
        }

        #endregion


        /// <summary>
        /// A new command is created on each read. It runs when the check-in type changes in the
        /// window.
        /// </summary>
        public DelegateCommand CheckInTypeChang
        {
            get
            {
                return new DelegateCommand(ExecCheckInTypeChang, CanExecCheckInTypeChang);
            }
        }

        private bool CanExecCheckInTypeChang()
        {
            return true;
        }

        private void ExecCheckInTypeChang()
        {
            // Credit check-in is allowed for types 1 and 3. Standards are reloaded before the
            // per-room resets because ResetRoomPrice reads the newly selected standard code.
            if (CheckInType == 1 || CheckInType == 3)
            {
                IsCreditCheckIn = true;
            }
            else
            {
                IsCreditCheckIn = false;
            }
            ResetCheckinStandAndOuttime();
            foreach (ResserveRoomModel item in this._StandardDestineRoomList)
            {
                ResetRoomEvent(item);
                ResetRoomPrice(item);
                ResetHousePlan(item);
            }
        }

        #region 批量选房

        /// <summary>
        /// 批量选房
        /// </summary>
        /// <param name="item">房型</param>
        /// <param name="_distineroomlist">房间list</param>
        public void BatchSelctRoomMethod(ResserveRoomModel item, ObservableCollection<ResserveRoomModel> _distineroomlist)
        {
            // Rejects selection once arrival plus one day has passed. Example: arrival yesterday
            // 10:00 and now 11:00 today is rejected; arrival yesterday 12:00 and now 11:00 today
            // is allowed. Orders with source "0" or null are limited to the chosen room type;
            // others may pick any type, with the type-filter box off.
            if (_uReserve._in_time.Value.AddDays(1) <= System.DateTime.Now)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "预抵时间超过一天不允许选房！" });
                return;
            }
            SelectRoomPar roomPar = new SelectRoomPar() //预定过来的排房
            {
                SelectBoxType = true,
                IsBook = true,
                BookTime = item._in_time,
                Days = _uReserve._daynum,
                SelectRoomType = "1",
                HotelCode = HOTELCODE
            };
            if (_uReserve._order_source == "0" || _uReserve._order_source == null)
            {
                roomPar.Roomtype_code = item._SelectrRoomType._room_type_code;
            }
            else
            {
                roomPar.Roomtype_code = null;
                roomPar.SelectBoxType = false;
            }
            CheckIn.ChildWindow.SelectRoom reservewindow = new CheckIn.ChildWindow.SelectRoom(roomPar); //选房
            (reservewindow.DataContext as CheckIn.ViewModel.SelectRoomViewModel).NeedCount = _distineroomlist.Count;
            reservewindow.Owner = Application.Current.MainWindow;
            reservewindow.ShowDialog();
            ObservableCollection<CheckIn.ViewModel.RoomClient> selectroomlist = (reservewindow.DataContext as CheckIn.ViewModel.SelectRoomViewModel).SelectRoomClientObc;//选择的房间集合
            // Strips the "(预离)" marker from each picked room number. Every pick also overwrites
            // the item's selected room-type code, so it ends with the type of the last pick.
            foreach (var roomclient in selectroomlist)
            {
                if (roomclient.Room._room_no.Contains("(预离)"))
                {
                    roomclient.Room._room_no = roomclient.Room._room_no.Replace("(预离)", "");
                }
                item._SelectrRoomType._room_type_code = roomclient.TRoomType._room_type_code;
            }
            if (selectroomlist != null && selectroomlist.Count > 0)
            {
                int selectedCount = selectroomlist.Count;
                int destineCount = _distineroomlist.Count;
                // When no more rooms are picked than rows selected, the first N rows get the N
                // picks. When more are picked, all selected rows are filled first. For source "0"
                // or null orders, answering "否" also adds copies of the first row for the surplus,
                // except for order type "8". Example: 2 rows and 4 picks give copies carrying
                // picks 2 and 3, with _id null.
                int ic = destineCount - selectedCount;
                if (ic >= 0)
                {
                    for (int i = 0; i < selectroomlist.Count; i++)
                    {
                        ReplaceRoomNoAndRoomType(_distineroomlist, selectroomlist, i);
                    }
                }
                else
                {
                    if (_uReserve._order_source == "0" || _uReserve._order_source == null)
                    {
                        bool? result = UMessageBox.Show(Constants.TOOLTIPTITLE, "排房量超出预订量，是否移除多余的房间？", "是", "否");
                        if (result == true)
                        {
                            for (int i = 0; i < _distineroomlist.Count; i++)
                            {
                                ReplaceRoomNoAndRoomType(_distineroomlist, selectroomlist, i);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < _distineroomlist.Count; i++)
                            {
                                ReplaceRoomNoAndRoomType(_distineroomlist, selectroomlist, i);
                            }
                            if (_uReserve._order_type == "8")//联房调整不需要添加房量
                            {
                                return;
                            }
                            int inew = -ic;
                            int irr = destineCount - 1;
                            for (int i = inew; i > 0; i--)
                            {
                                irr = irr + 1;
                                ResserveRoomModel model = _distineroomlist[0].Copy();
                                model._RoomNumber = selectroomlist[irr].Room._room_no;
                                model._ReserveRoom._id = null;
                                _StandardDestineRoomList.Add(model);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < _distineroomlist.Count; i++)
                        {
                            ReplaceRoomNoAndRoomType(_distineroomlist, selectroomlist, i);
                        }
                    }
                }
                ResetLeftandRightList();
            }
        }


        /// <summary>
        /// Source "0" or null orders only take the room number. Other orders also take the picked
        /// room's type title and type code. Index i must be valid in both lists.
        /// </summary>
        private void ReplaceRoomNoAndRoomType(ObservableCollection<ResserveRoomModel> _distineroomlist, ObservableCollection<CheckIn.ViewModel.RoomClient> selectroomlist, int i)
        {
            if (_uReserve._order_source == "0" || _uReserve._order_source == null)
            {
                _distineroomlist[i]._RoomNumber = selectroomlist[i].Room._room_no;
            }
            else
            {
                _distineroomlist[i]._RoomTypeTitle = selectroomlist[i].RoomType;
                _distineroomlist[i]._SelectrRoomType._room_type_code = selectroomlist[i].Room._room_type_code;
                _distineroomlist[i]._RoomNumber = selectroomlist[i].Room._room_no;
            }
        }



        /// <summary>
        /// A new command is created on each read; it takes an ignored parameter.
        /// </summary>
        public DelegateCommand<Object> BatchSelectRoom
        {
            get
            {
                return new DelegateCommand<Object>(ExecBachselectRoom);
            }
        }
        #endregion

        public Telerik.Windows.Controls.DelegateCommand CustormerClearCommand
        {
            get
            {
                return new Telerik.Windows.Controls.DelegateCommand(ExecCustormerClearCommand, CanExecCustormerClearCommand);
            }
        }
        private bool CanExecCustormerClearCommand(object obj)
        {
            return true;
        }
        /// <summary>
        /// 清空客户信息
        /// </summary>
        /// <param name="obj"></param>
        private void ExecCustormerClearCommand(object obj)
        {
            // Assigning null makes the getter create a blank customer. The per-room resets then
            // fall back to the default, non-customer plans and prices. Standards are reloaded
            // last, for the blank customer.
            SelectCustomer = null;
            foreach (ResserveRoomModel item in this._StandardDestineRoomList)
            {
                ResetRoomEvent(item);
                ResetRoomPrice(item);
                ResetHousePlan(item);
            }
            ResetCheckinStandAndOuttime();
        }

        public DelegateCommand SaveCommand
        {
            get
            {
                return new DelegateCommand(ExecSave, CanExec);
            }
        }

        private bool CanExec()
        {
            return true;
        }


        /// <summary>
        /// 保存预定信息
        /// </summary>
        private void ExecSave()
        {
            // Saving is disabled before validating. On success the message depends on whether an
            // order was loaded. MVVM Light's Messenger sends "Close" only to registered recipients
            // of type DestineBussinessWindow.
            IsCanSave = false;
            if (this.StandardDestineSave())
            {
                if (DestineModel != null)
                {
                    CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = "修改成功！" });
                }
                else
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "预订成功！" });
                }
                Messenger.Default.Send<string, modelReserveWindow.DestineBussinessWindow>("Close");

            }

        }


        public DelegateCommand DeleteCommand
        {
            get
            {
                return new DelegateCommand(ExecDelete, CanExecDelete);
            }
        }

        private bool CanExecDelete()
        {
            return true;
        }

        /// <summary>
        /// 删除房型
        /// </summary>
        private void ExecDelete()
        {
            // Needs a selection. After deletion the counters are rebuilt from the remaining rooms.
            if (this.SelectDestineRoomLists.Count <= 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "选中项不能为空！" });
                return;
            }
            DeleteStandarRoom(SelectDestineRoomLists);
            ResetLeftandRightList();
        }
        /// <summary>
        /// 删除按照标准入住方式房型
        /// </summary>
        /// <param name="selectroomlist">选中的房间</param>
        private void DeleteStandarRoom(ObservableCollection<ResserveRoomModel> selectroomlist)
        {
            // Runs as many passes as selectroomlist had entries at the start, and each pass acts
            // on selectroomlist[0]. Rooms with a stored _id are recorded for deletion on save.
            // Unsaved rooms are just dropped. isRightDel stays true while this runs.
            for (int i = selectroomlist.Count; i > 0; i--)
            {
                isRightDel = true;
                if (selectroomlist[0]._ReserveRoom._id != null) //不为空，代表数据存在于订单中
                {
                    _DeleteStandardDestineRoomList.Add(selectroomlist[0]);
                    _StandardDestineRoomList.Remove(selectroomlist[0]);
                }
                else
                {
                    _StandardDestineRoomList.Remove(selectroomlist[0]);
                }
            }
            isRightDel = false;
        }
        /// <summary>
        /// 删除房间
        /// </summary>
        private void RemoveRoomNo()
        {
            // Called after availability is reloaded for a new stay range, so every room's
            // assignment starts empty.
            foreach (var item in _StandardDestineRoomList)
            {
                item._RoomNumber = "";
            }
        }
        /// <summary>
        /// Rebuilds the counters from the room list. All rows are zeroed first. Each room then adds
        /// 1 to its type's row and to row 0, plus 1 to Destinroomnum when it has a room number.
        /// Example: two type-A rooms, one numbered, give A Makeroomnum 2 and Destinroomnum 1.
        /// isRightDel is set before each change because datachange resets it.
        /// </summary>
        private void ResetLeftandRightList()
        {
            foreach (var item in DestinRoomLeft)
            {
                this.isRightDel = true;
                item.Makeroomnum = 0;
                item.Destinroomnum = 0;
            }
            for (int i = 0; i < _StandardDestineRoomList.Count; i++)
            {
                this.isRightDel = true;
                var dest = DestinRoomLeft.FirstOrDefault(dest0 => dest0.Trroomtype._room_type_code == _StandardDestineRoomList[i]._SelectrRoomType._room_type_code);
                if (dest != null)
                {

                    dest.Makeroomnum += 1;
                    DestinRoomLeft[0].Makeroomnum += 1;
                    if (!string.IsNullOrEmpty(_StandardDestineRoomList[i]._RoomNumber))
                    {
                        dest.Destinroomnum += 1;
                        DestinRoomLeft[0].Destinroomnum += 1;
                    }
                }
            }
            this.isRightDel = false;
        }

        public DelegateCommand AutoSelectRoom
        {
            get
            {
                return new DelegateCommand(ExecAutoSelectRoom);
            }
        }

        /// <summary>
        /// Auto-assigns a room to each selected row from RoomConnect.FilterRoom for the stay
        /// window. A row gets the first room of its type whose number, with the "(预离)" marker
        /// removed, is not already taken in this pass. Numbers already on unselected rows are not
        /// excluded; the duplicate check on save reports such a clash. A row with no free room
        /// keeps its previous number.
        /// </summary>
        private void ExecAutoSelectRoom()
        {
            List<string> roomnumberslist = new List<string>();
            if (this.SelectDestineRoomLists.Count <= 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "选中项不能为空！" });
                return;
            }
            if (_uReserve._in_time.Value.AddDays(1) <= System.DateTime.Now)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "预抵时间超过一天不允许选房！" });
                return;
            }
            TRRoom[] tRRoom = RoomConnect.FilterRoom(Convert.ToDateTime(_uReserve._in_time), Convert.ToDateTime(_uReserve._out_time), new TRRoomType(), "1");
            foreach (ResserveRoomModel room in SelectDestineRoomLists)
            {
                List<TRRoom> roomnumberlist = tRRoom.ToList().Where(x => x._room_type_code == room._SelectrRoomType._room_type_code).ToList();
                string roomNo = "";
                foreach (TRRoom item in roomnumberlist)//选择出的一个房型的所有房间
                {
                    roomNo = item._room_no.Replace("(预离)", "");
                    string s = roomnumberslist.Find(x => x == roomNo);
                    if (s == null)
                    {
                        room._RoomNumber = item._room_no.Replace("(预离)", "");
                        roomnumberslist.Add(item._room_no.Replace("(预离)", ""));
                        break;
                    }
                }
            }
            ResetLeftandRightList();
        }


        #region 保存封装



        /// <summary>
        /// 散客保存
        /// </summary>
        /// <returns></returns>
        public bool StandardDestineSave()
        {
            // Validates in a fixed order and stops at the first failure. Each failure shows a
            // message and re-enables saving. On success it fills the header fields from the
            // view-model state and passes everything to SaveDestine.
            if (string.IsNullOrWhiteSpace(_uReserve._name))
            {

                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = "名称不能为空" });               
                IsCanSave = true;
                return false;
            }
            if (string.IsNullOrWhiteSpace(_uReserve._mobile))
            {
                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = "联系电话不能为空" });
                IsCanSave = true;
                return false;
            }
            // A null day count is rejected along with negative ones. Zero passes this check.
            if (_uReserve._daynum < 0 || _uReserve._daynum == null)
            {
                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = "天数不能小于零" });
                IsCanSave = true;
                return false;
            }
            if (IsChecked && string.IsNullOrWhiteSpace(_uReserve._groupname))
            {
                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = "团名不能为空" });
                IsCanSave = true;
                return false;
            }

            if (_uReserve._in_time == null)
            {
                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = "预抵时间不能为空" });
                IsCanSave = true;
                return false;
            }
            if (_uReserve._out_time == null)
            {
                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = "预离时间不能为空" });
                IsCanSave = true;
                return false;
            }

            // This applies when arrival is more than one day before today; yesterday still passes.
            // Such an order is saved only when a stored room was deleted and no new, id-less room
            // is present. Example: arrival three days ago with only a price change and no deletion
            // is rejected.
            if ((_uReserve._in_time.Value.Date - System.DateTime.Now.Date).Days < -1) 
            {
                bool flag = true;
                foreach (var item in _DeleteStandardDestineRoomList)
                {
                    if (item._ReserveRoom._id != null)
                    {
                        flag = false;
                        break;
                    }
                }
                if (!flag)
                {
                    foreach (var x in _StandardDestineRoomList)
                    {
                        if (x._ReserveRoom._id == null)
                        {
                            flag = true;
                            break;
                        }
                    }
                }
                if (flag)
                {
                    CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = "预抵时间不能跨天" });
                    IsCanSave = true;
                    return false;
                }
                
            }


            if (_uReserve._keep_time == null)
            {
                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = "保留时间不能为空" });
                IsCanSave = true;
                return false;
            }
            if (_uReserve._keep_time > _uReserve._out_time)
            {
                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = "保留时间不能大于预离时间" });
                IsCanSave = true;
                return false;
            }

            if (string.IsNullOrWhiteSpace(SelectCheckInStandard.StandardCode))
            {
                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = "入住标准不能为空，请选择" });
                IsCanSave = true;
                return false;
            }

            if (DestineModel != null)
            {
                // For an edited order, the count is stored rows minus deletions plus new rows.
                // Example: 3 stored rows, all 3 deleted and none added gives 0, which is rejected.
                int destiCount = DestineModel._ReserveRoomList.Count - _DeleteStandardDestineRoomList.Count + _StandardDestineRoomList.Where(x => x._ReserveRoom._id == null).Count();
                if (destiCount <= 0)
                {
                    CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = "请添加房型才能保存" });
                    IsCanSave = true;
                    return false;
                }
            }
            else
            {
                if (_StandardDestineRoomList.Count <= 0)
                {
                    CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = "请添加房型才能保存" });
                    IsCanSave = true;
                    return false;
                }
            }
            //判断房间有无重复
            List<string> roomnolist = new List<string>();
            foreach (ResserveRoomModel item in this._StandardDestineRoomList)
            {
                if (!string.IsNullOrEmpty(item._RoomNumber))
                {
                    // The lookup happens before the number is added, so the second occurrence of a
                    // number triggers the message naming it.
                    string s = roomnolist.FirstOrDefault(x => x == item._RoomNumber);
                    roomnolist.Add(item._RoomNumber);
                    if (s != null)
                    {
                        CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = s + "房号有重复！" });
                        IsCanSave = true;
                        return false;
                    }
                }
            }

            //判断房量是否超出实有房量
            foreach (DestineRoomState item in this.DestinRoomLeft)
            {
                // Counts the rooms of each type by _ReserveRoom._roomtype_code and rejects the
                // save when that count exceeds the row's Canroomnum.
                int count = this._StandardDestineRoomList.Where(x => x._ReserveRoom._roomtype_code == item.Trroomtype._room_type_code).Count();
                if (item.Canroomnum < count)
                {
                    CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = item.Roomtype + "房型数量不够！" });
                    IsCanSave = true;
                    return false;
                }
            }

            // model is the same object as _uReserve, so these writes also change the bound header.
            // None of the fields written here is handled by _uReserve_PropertyChanged.
            Model.UserService.TUReserve model = this._uReserve;
            model._state = "0";//此状态为预订状态

            model._standard_type = this.CheckInType.ToString();
            
            if (SelectCustomer.CustomerType!=null)
            {
                #region 根据类型初始化相应字段默认为空
                // Keeps exactly one of the member, unit or agency codes, according to the customer
                // type, and blanks the other two. With no customer type, all three are blank.
                if (SelectCustomer.CustomerType.Equals("1"))
                {
                    model._menber_no = SelectCustomer.CustomerCode;
                    model._unit_acc_no = "";
                    model._medi_code = "";
                }
                else if (SelectCustomer.CustomerType.Equals("2"))
                {
                    model._unit_acc_no = SelectCustomer.CustomerCode;
                    model._menber_no = "";
                    model._medi_code = "";
                }
                else if (SelectCustomer.CustomerType.Equals("3"))
                {
                    model._medi_code = SelectCustomer.CustomerCode;
                    model._menber_no = "";
                    model._unit_acc_no = "";
                }
                else
                {
                    model._menber_no = "";
                    model._unit_acc_no = "";
                    model._medi_code = "";
                }
                #endregion
            }
            else
            {
                model._menber_no = "";
                model._unit_acc_no = "";
                model._medi_code = "";
            }

            model._salesman = this._SelectSalesManItem;
            // Without a customer code, the order is saved with the first market type whatever is
            // selected.
            if (string.IsNullOrEmpty(SelectCustomer.CustomerCode))
            {
                model._market_type = this.MarketTypeList[0];
            }
            else
            {
                model._market_type = this.SelectMarketType;
            }
            model._channel = this.Channel;
            model._isgroup = !string.IsNullOrWhiteSpace(model._groupname) ? (short)1 : (short)0;
            // The getter of SelectCheckInStandard never yields null, so the selected standard's
            // code replaces the first list entry's code.
            model._standard = this.CheckInStandardObc[0].StandardCode;
            if (SelectCheckInStandard != null)
            {
                model._standard = this.SelectCheckInStandard.StandardCode;
            }

            // New orders, those without an _id, get a serial number from WareHouseConnect. Edited
            // orders keep their order number.
            if (model._id == null)
            {
                model._order_no = WareHouseConnect.GetSerialNo(Constants.YD);
            }
            else
            {
                model._order_no = this._uReserve._order_no;
            }
            model._hotelcode = HOTELCODE;
            return this.SaveDestine(model, _StandardDestineRoomList, _DeleteStandardDestineRoomList);

        }

        /// <summary>
        /// 预定保存方法
        /// </summary>
        /// <param name="model">预定订单</param>
        /// <param name="_distineroomlist">添加房间集合</param>
        /// <param name="_deleteroomlist">修改删除房间集合</param>
        public bool SaveDestine(Model.UserService.TUReserve model, ObservableCollection<ResserveRoomModel> _distineroomlist, ObservableCollection<ResserveRoomModel> _deleteroomlist)
        {
            //删除的房间
            ObservableCollection<TUReserveRoom> deleteObc = new ObservableCollection<TUReserveRoom>();
            // Deletion records carry only the stored _id and room code.
            if (_deleteroomlist.Count > 0)
            {
                foreach (ResserveRoomModel item in _deleteroomlist)
                {
                    TUReserveRoom reserveroom = new TUReserveRoom();
                    reserveroom._id = item._ReserveRoom._id;
                    reserveroom._room_code = item._ReserveRoom._room_code;
                    deleteObc.Add(reserveroom);
                }
            }
            ObservableCollection<TUReserveRoom> modelObc = new ObservableCollection<TUReserveRoom>();
            // Only rows in state "0", or with no state, are sent. The rest are not written. The
            // plan decides _is_handprice: Constants.FJFASGFJ gives 1, Constants.FJFAHDFJ gives 2,
            // anything else 0. Each row is written with amount 1, state "0" and the order number.
            // The room code is looked up by room number, and left empty when the row has no
            // number. The row's _price must be set.
            if (_distineroomlist.Count > 0)
            {
                TRRoom[] trlist = RoomConnect.SearchRRoom(new TRRoom());
                #region 赋相应的值
                foreach (ResserveRoomModel item in _distineroomlist)
                {
                    TUReserveRoom reserveroom = new TUReserveRoom();
                    if (item._ReserveRoom._state == "0" || item._ReserveRoom._state == null)//进房状态的房间不更改
                    {
                        reserveroom._id = item._ReserveRoom._id;
                        reserveroom._unit_acc_no = _selectCheckInStandard.StandardCode;
                        reserveroom._price = (float)item._ReserveRoom._price.Value;
                        reserveroom._roomtype_code = item._SelectrRoomType._room_type_code;
                        if (item._SelectHousePlan == Constants.FJFASGFJ)
                        {
                            reserveroom._is_handprice = 1;
                        }
                        else if (item._SelectHousePlan == Constants.FJFAHDFJ)
                        {
                            reserveroom._is_handprice = 2;
                        }
                        else
                        {
                            reserveroom._is_handprice = 0;
                        }
                        if (item.SelectActivitytype != null && !string.IsNullOrEmpty(item.SelectActivitytype.Event_code))
                        {
                            // The selected activity's code wins. A row without one keeps its
                            // stored activity code.
                            reserveroom._activity_code = item.SelectActivitytype.Event_code;
                        }
                        else
                        {
                            reserveroom._activity_code = item._ReserveRoom._activity_code;
                        }
                        reserveroom._remark = item._ReserveRoom._remark;
                        reserveroom._room_code = string.IsNullOrWhiteSpace(item._RoomNumber) ? string.Empty : trlist.FirstOrDefault(r => r._room_no == item._RoomNumber)._room_code;
                        reserveroom._amount = 1;
                        reserveroom._state = "0";
                        reserveroom._main_order_no = model._order_no;
                        reserveroom._hotelcode = HOTELCODE;
                        modelObc.Add(reserveroom);
                    }
                }
                #endregion
            }
            // Header, room rows and deletions are sent in one call. Only a result equal to
            // Constants.SUCCESS counts as saved.
            string result = UserConnect.UpdateorAddUReserve_new(model, modelObc.ToArray(), deleteObc.ToArray());
            if (result == Constants.SUCCESS) //保存成功
            {

                //推小票     
                DestinePrintModel ww = new DestinePrintModel();
                // Builds the booking slip. Every row in the list is printed as one room, whatever
                // its state.
                List<BillInfo> roomlist = new List<BillInfo>();

                ww.InvoiceName = "预订单";
                ww.HotelName = Common.User.GetHotel()._name;
                ww.PrintTime = DateTime.Now.ToString("yyyy-MM-d HH:mm");
                ww.InvoiceNo = SerialNoConnect.GetBillNo("YDD");

                ww.LogoSourceA4 = CommonFun.GetHotelLogo();
                ww.SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png";

                ww.LogoSource76 = CommonFun.GetHotelLogo();
                ww.QRSource76 = CommonFun.GetHotelQR();


                
                ww.OrderNo = model._order_no;
                // Service notes come from the Constants.PRINTKNOW system constant, split into
                // lines on CR and LF with empty lines dropped.
                ww.ServiceGuides = HotelConnect.SearchHSysConstant(new THSysConstant() { _code = Constants.PRINTKNOW }).FirstOrDefault()._first_value.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();

                ww.Cashier = Common.User.GetUser()._name;
                ww.Name = model._name;

                ww.Tel = model._mobile;
                ww.Arrival = model._in_time.ToString();
                ww.Departure = model._out_time.ToString();
                ww.DayNum = model._daynum.ToString();

                _distineroomlist.ToList().ForEach(a => {

                    BillInfo cardInfo = new BillInfo();
                    cardInfo.RoomNo = a._RoomNumber;
                    cardInfo.RoomType = a._RoomTypeTitle;
                    cardInfo.Count = "1";
                    roomlist.Add(cardInfo);
                });
                
                
                ww.RoomInfoList = roomlist;


                // The last argument to CommonPrint.Print is 1 when the logged-in user has no hotel
                // code, otherwise 0.
                if (string.IsNullOrEmpty(Common.User.GetUser()._hotel_code))
                {
                    CommonPrint.Print("YDD", new List<string>() { model._order_no }, false, ww, "0", 1);
                }
                else
                {
                    CommonPrint.Print("YDD", new List<string>() { model._order_no }, false, ww, "0", 0);
                }

                return true;
            }
            else
            {
                // A failed save only re-enables the save button; no message is shown here.
                IsCanSave = true;
                return false;
            }
        }
        #endregion

        #region 联房制卡
        public ICommand MakeCardCommand
        {
            get
            {

                return this._makeCommand ?? (this._makeCommand = new RelayCommand(param => MakeCardHandle()));
            }
        }

        /// <summary>
        /// Requires the Constants.TSQX0051 authority. For each selected row it finds the room by
        /// stored room code, or else by room number, and opens the door-lock UI in mode 2. Check-in
        /// is the row's arrival, taken from the header when empty. Checkout is that arrival plus
        /// the day count. A row without a number stops the loop with a message, after the earlier
        /// rows have been handled.
        /// </summary>
        public void MakeCardHandle()
        {
            if (!User.VerifyAuthority(Constants.TSQX0051))
            {
                return;
            }
            if (this.SelectDestineRoomLists.Count != 0)
            {
                foreach (ResserveRoomModel item in this.SelectDestineRoomLists)
                {

                    DoorLockModel lockModel = new DoorLockModel();
                    TRRoom[] roomArr = null;
                    if (item._ReserveRoom._room_code != null)
                    {
                        roomArr = RoomConnect.SearchRRoom(new TRRoom() { _room_code = item._ReserveRoom._room_code });
                    }
                    else
                    {
                        roomArr = RoomConnect.SearchRRoom(new TRRoom() { _room_no = item._RoomNumber });
                    }
                    lockModel.TrRoom = roomArr[0];
                    if (item._RoomNumber != null)
                    {
                        if (item._in_time == null)
                        {
                            item._in_time = this._uReserve._in_time;
                        }
                        lockModel.DueCheckOutTime = item._in_time.Value.AddDays(Convert.ToInt32(_uReserve._daynum));

                        lockModel.CheckInTime = item._in_time;
                        DoorLockProcess.ShowDoorLockUI(lockModel, 2);
                    }
                    else
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "请选择房间,再制卡！" });
                        return;
                    }                                      
                  
                }

            }
        }
        #endregion

        #region 更改房价commond
        public DelegateCommand ChangePriceCommand
        {
            get
            {
                return new DelegateCommand(ExecChangePriceCommand);
            }
        }

        /// <summary>
        /// 改价方法
        /// </summary>
        public void ExecChangePriceCommand()
        {
            // Needs a selection of a single room type and the Constants.TSQX0023 permission. The
            // dialog returns a price and a plan flag; nothing changes if the dialog was not saved.
            if (this.SelectDestineRoomLists.Count <= 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "请选房型之后更改房价！" });
                return;
            }
            string roomtypecode = this.SelectDestineRoomLists[0]._SelectrRoomType._room_type_code;
            foreach (ResserveRoomModel item in this.SelectDestineRoomLists)
            {
                if (item._SelectrRoomType._room_type_code != roomtypecode)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "改价只能选择相同房型的房间" });
                    return;
                }
            }
            if (User.VerifyRolePerm(Constants.TSQX0023))
            {
                ChangeRoomPrice win = new ChangeRoomPrice(0);
                win.Owner = Application.Current.MainWindow;
                win.ShowDialog();
                PriceVM vm = win.DataContext as PriceVM;
                if (!vm.Issave)
                {
                    return;
                }
                decimal inputprice = vm.Price;
                int flag = vm.RoomPricePlan;//改为0，改成房价方案，主要处理两点，1是改价后，如果再更改活动类型，则活动类型自动默认为无，且改价后，再修改活动，价格不变
                Model.HUser huser = Common.User.GetUser();
                float? lowtprice = 0;

                RoomPriceModelNew oldPrice = commEventMain.GetRoomPrice(SelectDestineRoomLists[0]._ReserveRoom._roomtype_code, CheckInType, SelectCustomer.CustomerType, SelectCustomer.CustomerCode, SelectCheckInStandard.StandardCode,
                        SelectDestineRoomLists[0].SelectActivitytype.Event_code, Common.User.GetUser()._hotel_code);
                lowtprice = (float)oldPrice.RoomPrice;
                // The floor is the currently computed price times the user's _discount_lower_limit
                // divided by 10. Example: price 300 and limit 8 give a floor of 240.
                decimal lowprice = System.Convert.ToDecimal(lowtprice * (huser._discount_lower_limit / 10));

                // Flag 1 applies a manual price at or above the floor. It selects the second plan
                // entry, sets _is_handprice to 1 and replaces the activity list with "无".
                if (flag == 1)
                {
                    if (inputprice < lowprice)
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "价格不能低于" + lowprice.ToString() });
                        return;
                    }
                    foreach (ResserveRoomModel item in this.SelectDestineRoomLists)
                    {
                        item._ReserveRoom._price = Convert.ToSingle(inputprice);
                        item._SelectHousePlan = item.HousePlanObc[1];//将房费方案设置为手工方案
                        item._ReserveRoom._is_handprice = 1;
                        item.EventRoomPriceTypeList.Clear();//手工价无活动价格
                        item.EventRoomPriceTypeList.Add(new EventRoomPriceType() { Event_pattern_id = 5, Event_name = "无" });
                        item.SelectActivitytype = item.EventRoomPriceTypeList[0];
                    }
                }
                else//当改为会员价格时
                {
                    // Any other flag drops the manual price. The resets then run with isFromGaiJia
                    // true so that rooms still on the hand plan are recalculated.
                    foreach (ResserveRoomModel item in this.SelectDestineRoomLists)
                    {
                        item._ReserveRoom._is_handprice = 0;

                        ResetRoomEvent(item, true);
                        ResetRoomPrice(item, true);
                        ResetHousePlan(item, true);
                    }
                }
            }
            else
            {

                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "当前用户没有手工房价权限" });
                return;
            }
        }

        #endregion



        #region 当客户发生改变执行
        /// <summary>
        /// 修改客户信息，改变市场类型
        /// </summary>
        public void ChangedCust()
        {
            // Aligns the customer type, market type and salesman with the chosen customer, then
            // recomputes room activities, prices and plans and reloads standards. A member with no
            // salesman clears it. A unit or agency whose linked user is not found also clears it.
            // A customer type other than "1" to "3" only triggers the recalculation.
            switch (SelectCustomer.CustomerType)
            {
                case "1"://会员
                    {
                        SelectCustomerType = CustomerType[1];
                        SelectMarketType = MarketTypeList[3];
                        var member = UserConnect.SearchUMember(new TUMember { _acc_no = SelectCustomer.CustomerCode });
                        if (member.Count > 0)
                        {
                            if (!string.IsNullOrWhiteSpace(member[0]._salesman))
                            {
                                ObservableCollection<THUser> hUser = WareHouseConnect.SearchHUser(new THUser() { _user_id = member[0]._salesman });
                                if (hUser.Count > 0)
                                {
                                    ThUser = hUser[0];
                                    _SelectSalesManItem = ThUser._user_id;
                                }
                            }
                            else
                            {
                                ThUser = null;
                                _SelectSalesManItem = string.Empty;
                            }
                        }
                        break;
                    }
                case "2"://单位
                    {
                        SelectCustomerType = CustomerType[2];
                        SelectMarketType = MarketTypeList[2];
                        ObservableCollection<TUProtocolUnit> unit = UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = SelectCustomer.CustomerCode });
                        if (unit.Count>0 && !string.IsNullOrWhiteSpace(unit[0]._user_id))
                        {
                            ObservableCollection<THUser> hUser = WareHouseConnect.SearchHUser(new THUser() { _user_id = unit[0]._user_id });
                            if (hUser.Count > 0)
                            {
                                ThUser = hUser[0];
                                _SelectSalesManItem = ThUser._user_id;
                            }
                            else
                            {
                                ThUser = null;
                                _SelectSalesManItem = string.Empty;
                            }
                        }
                        break;
                    }
                case "3": //中介
                    {
                        SelectCustomerType = CustomerType[3];
                        SelectMarketType = MarketTypeList[4];
                        ObservableCollection<TUMedi> me = UserConnect.SearchUMedi(new TUMedi { _medi_code = SelectCustomer.CustomerCode });
                        if (me.Count > 0 && !string.IsNullOrWhiteSpace(me[0]._user_id))
                        {
                            ObservableCollection<THUser> hUser = WareHouseConnect.SearchHUser(new THUser() { _user_id = me[0]._user_id });
                            if (hUser.Count > 0)
                            {
                                ThUser = hUser[0];
                                _SelectSalesManItem = ThUser._user_id;
                            }
                            else
                            {
                                ThUser = null;
                                _SelectSalesManItem = string.Empty;
                            }
                        }

                        break;
                    }
            }
            foreach (ResserveRoomModel item in this._StandardDestineRoomList)
            {
                ResetRoomEvent(item);
                ResetRoomPrice(item);
                ResetHousePlan(item);
            }
            ResetCheckinStandAndOuttime();
        }

        #endregion



        #region 查询房态
        /// <summary>
        /// 查询房态
        /// </summary>
        /// <param name="starttime">vip预抵时间</param>
        /// <param name="endtime">vip离开时间</param>
        public void GetRoooms(System.DateTime starttime, System.DateTime endtime, string orderno)
        {
            // Replaces the availability rows for the given stay and order, then subscribes
            // datachange to each new row so that count edits reach the room list.
            DestinRoomLeft = UserConnect.SelectDestineRoomState(starttime, endtime, orderno,HOTELCODE);
            DestinRoomLeft.ForEach(x => x.PropertyChanged += datachange);
        }
        #endregion

        #region 左边跳出数据
        /// <summary>
        /// 左边列表发送改变通知执行操作
        /// </summary>
        /// <param name="sender">发送信号</param>
        /// <param name="e">变更内容</param>
        private void datachange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Reacts only to Makeroomnum on a room-type row; the totals row named "全部房型" is
            // ignored. When the user edits a count, the difference from the rows of that type adds
            // new priced rows or removes the last rows. Example: 2 rows and a new value of 4 add 2
            // rows; a new value of 1 removes one. The totals row then moves by the same
            // difference.
            if (e.PropertyName == "Makeroomnum")
            {
                DestineRoomState drs = sender as DestineRoomState;
                if (drs.Roomtype == "全部房型")
                {
                    return;
                }
                IEnumerable<ResserveRoomModel> rightRooms = _StandardDestineRoomList.Where(x => x._SelectrRoomType._room_type_code == drs.Trroomtype._room_type_code);//右侧房间数量
                int changedCount = 0;
                if (isRightDel == false)
                {
                    changedCount = drs.Makeroomnum - rightRooms.Count();//变更差值
                    if (changedCount > 0)
                    {
                        for (int i = 0; i < changedCount; i++)
                        {
                            ResserveRoomModel reserveRoomModel = new ResserveRoomModel();
                            reserveRoomModel._RoomTypeTitle = drs.Roomtype;
                            reserveRoomModel._SelectrRoomType = new TRRoomType { _room_type_code = (drs.Trroomtype)._room_type_code, _room_type_title = (drs.Trroomtype)._room_type_title };
                            reserveRoomModel._ReserveRoom._roomtype_code = (drs.Trroomtype)._room_type_code;
                            ResetRoomEvent(reserveRoomModel);
                            ResetRoomPrice(reserveRoomModel);
                            ResetHousePlan(reserveRoomModel);
                            _StandardDestineRoomList.Add(reserveRoomModel);
                        }
                    }
                    else if (changedCount < 0)
                    {
                        for (int j = 0; j < -changedCount; j++)
                        {
                            // rightRooms is a deferred query, so LastOrDefault sees the list after
                            // each earlier removal and picks the current last room of the type.
                            SelectDestineRoomLists = new ObservableCollection<ResserveRoomModel>() { rightRooms.LastOrDefault() };
                            DeleteStandarRoom(SelectDestineRoomLists);
                        }
                    }
                }
                this.DestinRoomLeft[0].Makeroomnum += changedCount; //总房间数量计算赋值
            }
            isRightDel = false;
        }
        #endregion

        #region 标准列表发送响应操作


        /// <summary>
        /// 入住标准变更方法
        /// 入住标准对离店时间的影响
        /// 价格方案对房费的影响
        /// 客户信息对价格方案的影响
        /// </summary>
        /// <param name="item">入住标准实体</param>
        public void StandarSelectChang(CheckInStandard item)
        {
            // The standard's departure is applied only when it lies in the future. That write
            // reaches _uReserve_PropertyChanged, which recomputes the day count. Every room is
            // then recalculated, because the standard code feeds the price lookup.
            if (item != null)
            {
                if (item.OutTime != null)
                {
                    DateTime? _dateTime = item.OutTime;
                    if (_dateTime != null && _dateTime > System.DateTime.Now)
                    {
                        _uReserve._out_time = item.OutTime;
                        ResetKeepTime();
                    }
                }
            }

            //入住标准改变，对房价有影响
            foreach (var x in this._StandardDestineRoomList)
            {
                ResetRoomEvent(x);
                ResetRoomPrice(x);
                ResetHousePlan(x);
            }
        }
        /// <summary>
        /// 选择了价格方案（无/会员，单位等）
        /// </summary>
        /// <param name="item"></param>
        public void Btn_SelectEvent_Click(ResserveRoomModel item)
        {
            // Called after a room's activity changes; only its price is recomputed.
            ResetRoomPrice(item);
        }


        #endregion


        #region 执行命令
        /// <summary>
        /// 执行命令
        /// </summary>
        /// <param name="o"></param>
        private void ExecBachselectRoom(object o)
        {
            // Needs rooms, a selection and a single room type. The header arrival is copied to the
            // first selected row because BatchSelctRoomMethod uses that row's _in_time as the
            // booking time.
            if (this._StandardDestineRoomList.Count <= 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "请添房型！" });
                return;
            }
            if (this.SelectDestineRoomLists.Count <= 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "请选择房型！" });
                return;
            }
            ResserveRoomModel rm = this.SelectDestineRoomLists[0];
            bool result = false;
            foreach (ResserveRoomModel x in this.SelectDestineRoomLists)
            {
                if (x._SelectrRoomType._room_type_code != rm._SelectrRoomType._room_type_code)
                {
                    result = true;
                    break;
                }

            }
            if (result)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "批量选房只允许选择相同房型！" });
                return;
            }
            rm._in_time = this._uReserve._in_time;
            this.BatchSelctRoomMethod(rm, this.SelectDestineRoomLists);
        }

        #endregion

        #region 预定属性改变基本操作

        private void _uReserve_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {


            // Keeps days, arrival and departure consistent, using _isEditDay to swallow the
            // notification that its own write causes. When the whole-day span changes for check-in
            // type 1, availability is reloaded, room numbers are cleared and the counters are
            // rebuilt.
            switch (e.PropertyName)
            {
                case "_daynum":
                    if (_isEditDay)
                    {
                        this._isEditDay = false;
                        return;
                    }
                    this._isEditDay = true;
                    if (_uReserve._out_time != null)//修改天数，修改离店天数
                    {
                        // A day-count change keeps departure's clock time and moves its date to
                        // arrival plus the days. Example: arrival on day D, departure 12:00, days
                        // set to 3 gives 12:00 on D+3.
                        string time = _uReserve._out_time.Value.ToShortTimeString();
                        string date = _uReserve._in_time.Value.AddDays(System.Convert.ToDouble(_uReserve._daynum)).ToShortDateString();
                        System.DateTime? _outtime1 = _uReserve._out_time;
                        _uReserve._out_time = DateTime.Parse(date + " " + time);

                        if ((_outtime1.Value.Date - _uReserve._in_time.Value.Date).Days != _uReserve._daynum && CheckInType == 1)
                        {
                            GetRoooms(System.Convert.ToDateTime(_uReserve._in_time), System.Convert.ToDateTime(_uReserve._out_time), _uReserve._order_no);//查询房态
                            RemoveRoomNo();
                            ResetLeftandRightList();
                        }
                    }

                    break;
                case "_out_time":
                    {
                        if (this._isEditDay)
                        {
                            this._isEditDay = false;
                            return;
                        }

                        this._isEditDay = true;
                        // A departure change sets _daynum to the raw date difference, so a
                        // same-day departure stores 0. For the comparison with the old count, 0 is
                        // treated as 1, and a match clears the guard before the write.
                        int days = (this._uReserve._out_time.Value.Date - _uReserve._in_time.Value.Date).Days;
                        if (days == 0)
                        {
                            days = 1;
                        }
                        if (days == this._uReserve._daynum)
                        {
                            this._isEditDay = false;
                        }
                        int? olddays = _uReserve._daynum;

                        _uReserve._daynum = (this._uReserve._out_time.Value.Date - this._uReserve._in_time.Value.Date).Days;
                        if ((_uReserve._out_time.Value.Date - _uReserve._in_time.Value.Date).Days != olddays && CheckInType == 1)
                        {
                            GetRoooms(System.Convert.ToDateTime(_uReserve._in_time), System.Convert.ToDateTime(_uReserve._out_time), _uReserve._order_no);//查询房态
                            RemoveRoomNo();
                            ResetLeftandRightList();
                        }
                        break;
                    }
                case "_in_time":

                    // Runs before the guard check, so even a nested arrival notification moves the
                    // keep time. The keep time is placed on the new arrival date at its old clock
                    // time.
                    this._uReserve._keep_time = this._uReserve._in_time.GetValueOrDefault().Date.AddHours(_uReserve._keep_time.GetValueOrDefault().Hour).AddMinutes
                         (_uReserve._keep_time.GetValueOrDefault().Minute).AddSeconds(_uReserve._keep_time.GetValueOrDefault().Second);  //把预抵的年月日赋值给保留时间
                    if (this._isEditDay)
                    {
                        this._isEditDay = false;
                        return;
                    }
                    this._isEditDay = true;
                    System.DateTime? _outtime = this._uReserve._out_time;
                    if (_uReserve._out_time != null)   //修改预抵日期，修改离店日期
                    {
                        // Departure moves to the new arrival plus the current days, at its old
                        // clock time. Activities are then reloaded for the new arrival date and
                        // every room is recalculated.
                        string time = _uReserve._out_time.Value.ToShortTimeString();
                        string date = _uReserve._in_time.Value.AddDays(System.Convert.ToDouble(_uReserve._daynum)).ToShortDateString();
                        _uReserve._out_time = DateTime.Parse(date + " " + time);
                    }
                    if ((_outtime.Value.Date - _uReserve._in_time.Value.Date).Days != _uReserve._daynum && CheckInType == 1)
                    {
                        GetRoooms(System.Convert.ToDateTime(_uReserve._in_time), System.Convert.ToDateTime(_uReserve._out_time), _uReserve._order_no);//查询房态
                        RemoveRoomNo();
                        ResetLeftandRightList();
                    }
                    commEventMain.GetInUseEventMain(Convert.ToDateTime(_uReserve._in_time));
                    foreach (ResserveRoomModel item in this._StandardDestineRoomList)
                    {
                        ResetRoomEvent(item);
                        ResetRoomPrice(item);
                        ResetHousePlan(item);
                    }
                    break;
            }

        }
        #endregion

        #region 检验是否允许创建订单
        /// <summary>
        /// 检查是否可以预定
        /// </summary>
        /// <param name="model"></param>
        /// <param name="_distineroomlist"></param>
        /// <returns></returns>
        private bool CheckReserveExists(Model.UserService.TUReserve model, ObservableCollection<ResserveRoomModel> _distineroomlist)
        {
            // Returns true when a room of this booking is already held by another state-"0"
            // reservation during the stay. For each stay day it lists reservations arriving that
            // day and the state-"0" rows of model._order_no. A clash is a row with the same room
            // code but a different order number.
            bool flag = false;
            int rzday = model._daynum.GetValueOrDefault();  //预抵时候确定的入住天数
            DateTime rzcheckdt = model._in_time.GetValueOrDefault();  //预抵的年月日
            for (int i = 0; i < rzday; i++)  //循环入住的天数
            {
                ObservableCollection<TUReserve> reserveobc = UserConnect.SearchUReserve(new TUReserve() { _in_time1 = rzcheckdt.AddDays(i), _state = "0" });   //查询预订的单子，每个预抵时间单子的集合，预抵时间是用从预抵开始计算
                if (reserveobc.Count > 0)   //如果预抵里面有预定单"0"
                {
                    foreach (TUReserve item in reserveobc)
                    {
                        ObservableCollection<ResserveRoomModel> resserveroomobc = UserConnect.SearchUReserveRoom(new TUReserveRoom() { _main_order_no = model._order_no, _state = "0" });
                        if (resserveroomobc.Count > 0)
                        {
                            foreach (ResserveRoomModel resmodel in resserveroomobc)
                            {
                                if (!string.IsNullOrWhiteSpace(resmodel._ReserveRoom._room_code))
                                {
                                    List<ResserveRoomModel> resr = _distineroomlist.Where(x => x._ReserveRoom._room_code == resmodel._ReserveRoom._room_code && x._ReserveRoom._order_no != resmodel._ReserveRoom._order_no).ToList();
                                    if (resr.Count > 0)
                                    {
                                        flag = true;
                                    }
                                }

                            }
                        }
                    }

                }
            }
            return flag;
        }

        #endregion
    }
}
#endregion
