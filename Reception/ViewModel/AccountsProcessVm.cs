/*
 * Backs a reception billing screen for one room state. It loads the orders that share a relation
 * code into a list, picks the current one, and starts checkout once the bill is reported settled.
 * The constructor stores the relation code and order number from the room model. Refresh then
 * builds the list, with summary rows first, and ShowImage loads the guest photo for the chosen
 * order. HandleNM reacts to a settled or unsettled status string by checking out rooms or the
 * team, or by calling Refresh again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using Common;
using Common.Control;
using Common.Event;
using Common.ViewModelBase;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;

namespace Reception.ViewModel
{
    public partial class AccountsProcessVm : BaseViewModel
    {
        #region ==================== 传入参数   ====================
        /// <summary>
        /// Relation code copied from the room model; every order, relation and team lookup in this
        /// class filters on it.
        /// </summary>
        private string reCode;
        /// <summary>
        /// Order number from the room model, kept as the selection target for Refresh's first load.
        /// </summary>
        private string selectedOrderNo;
        /// <summary>
        /// Reloaded by each Refresh from the first order relation found for reCode, and decides
        /// which summary rows lead the list.
        /// </summary>
        private string groupMark;       // '1'独立散客有团队账 '2'团队下的房间账'3'独立散客无团队
        #endregion

        #region ==================== 账务信息     属性 ====================

        private string _BusyContent = Constants.TOOLTIPSLEEP;

        /// <summary>
        /// 选中的房间账务信息
        /// </summary>
        private AccountsOrder selectedItemDg;

        private TeamInfo _TeamInfo;

        private bool _IsVisibleofIsMalePay;

        private bool _IsBusy;

        /// <summary>
        /// 房间账务信息列表
        /// </summary>
        private ObservableCollection<AccountsOrder> _accountsOrdersList;

        /// <summary>
        /// 当前账务主单信息
        /// </summary>
        private AccountsOrder _accountsOrders;

        private bool _IsAllChecked;

        #endregion

        #region ==================== 账务详细信息 属性 ====================

        /// <summary>
        /// 当前账务明细信息
        /// </summary>        
        private ObservableCollection<Accounts> _SelectedAccountsItems = new ObservableCollection<Model.HotelModels.Accounts>();

        private ObservableCollection<Model.AutoChargingService.TUOrder> _tuOrdersList;

        private ObservableCollection<Model.HotelModels.Accounts> _thAccounts;

        private Model.HotelModels.Accounts _selectAccounts;

        private ObservableCollection<Model.HotelModels.Accounts> _thAccountsYe;

        private RoomMaxStateModel _maxstatemodel;

        private Model.HotelService.THAccounts _addHAccounts;

        private BitmapImage guestImage;

        private string _RoomPriceTip;

        private string _RoomPriceInfo;

        private Visibility _YsqVisibility;

        /// <summary>
        /// Starts collapsed; Refresh makes it visible only when groupMark is "2".
        /// </summary>
        private Visibility _GfeVisibility = Visibility.Collapsed;

        private float? removeMoney = 0f;
        #endregion

        /// <summary>
        /// The order of steps matters: reCode and selectedOrderNo must be set before Refresh, which
        /// queries by reCode and may fall back to selectedOrderNo, and ShowImage runs last on
        /// whatever order Refresh selected.
        /// </summary>
        public AccountsProcessVm(RoomMaxStateModel maxmodel)
        {
            MaxStateModel = maxmodel;
            AccountsOrders = null;
            AccountsOrdersList.Clear();
            reCode = maxmodel._rela_code;
            selectedOrderNo = maxmodel._order_no;
            Refresh();
            ShowImage(AccountsOrders);
        }

        /// <summary>
        /// 初始化当前选中账务信息
        /// </summary>
        private void ShowImage(AccountsOrder item)
        {
            //判断选中的账务条目的订单是否为空
            if (!String.IsNullOrWhiteSpace(item._order_no))
            {
                //判断当前客人是否为宾客变1介绍人
                if (item._account_to != null)
                {
                    // The photo is fetched only for orders with a nonblank order number and a set
                    // _account_to; the guest is found by the order's archive number, and the first
                    // match's id keys the blob lookup.
                    ObservableCollection<TUGuest> tuGuests = UserConnect.SearchUGuest(
                        new TUGuest { _archives_no = item._archives_no }); //宾客2介绍人同步
                    if (tuGuests.Count > 0)
                    {
                        byte[] guest = HotelConnect.SearchBlobFile("t_u_guest",
                            tuGuests.First()._id.Value, "宾客相片");
                        if (guest != null)
                        {
                            // Rewound to the start so the image decoder reads the whole byte
                            // array.
                            var memStream = new System.IO.MemoryStream(guest);
                            memStream.Seek(0, System.IO.SeekOrigin.Begin);
                            // Dispatcher.Invoke runs the delegate synchronously on the UI thread,
                            // where the BitmapImage is created and assigned, so this has finished
                            // before memStream is closed below.
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                var imgsource = new BitmapImage();
                                imgsource.BeginInit();
                                imgsource.StreamSource = System.ObjectExtensions.Copy(memStream);
                                imgsource.EndInit();
                                GuestImage = imgsource;
                            }));
                            memStream.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks out a batch of rooms. Entries whose Ff is zero or negative are dropped unless the
        /// user holds authority TSQX0021, and rooms not in ROOM_CHK_OK state are skipped when the
        /// housekeeping setting is on.
        /// </summary>
        private void HandleNMT(List<CheckOutRoomModel> obj)
        {
            int sumZero = obj.Where(cc => cc.AccOrder.Ff <= 0 && cc.AccOrder.Ff != null).Count();
            if (sumZero > 0)
            {
                if (!User.VerifyAuthority(Constants.TSQX0021))
                {
                    for (int i = 0; i < obj.Count; i++)
                    {
                        if (obj[i].AccOrder.Ff <= 0 && obj[i].AccOrder.Ff != null)
                        {
                            // Stepping i back after RemoveAt stops the element that slid into
                            // position i from being skipped; removing index 2 of 5 moves the old
                            // index 3 to 2, which the next pass then checks.
                            obj.RemoveAt(i); --i;
                        }
                    }
                }
            }
            // Records whether any room was skipped, so a single warning is shown after the loop
            // instead of one per room.
            var isRedAlarm = false;

            foreach (var cc in obj)
            {
                var trRoom = RoomConnect.SearchRRoom(new TRRoom()
                {
                    _room_code = cc.AccOrder._room_code,
                    _hotel_code = User.GetHotel()._hotel_code
                }).FirstOrDefault();

                // With the housekeeping check enabled, only rooms whose service state is
                // ROOM_CHK_OK are checked out; the rest are skipped while the loop goes on with
                // the other rooms.
                if (HousekeepSetControl.SearchHouseSet() && trRoom._room_service_state_code != "ROOM_CHK_OK")
                {
                    isRedAlarm = true;
                    continue;
                }
                CheckOut(cc.AccOrder, false);
            }

            if (isRedAlarm)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                {
                    Message = "非OK状态房间,不允许退房!"
                });
            }
        }

        /// <summary>
        /// 后台数据状态判断
        /// </summary>
        /// <param name="obj"></param>
        public void HandleNM(string obj)
        {
            // Only the two listed status strings are acted on; any other value does nothing. A
            // settled bill branches on the current order's GroupMark, and an unsettled one just
            // reloads the accounts.
            switch (obj)
            {
                case "账务已平":
                    {
                        #region 团队单
                        // 团队单退房时全走该逻辑入口                      
                        if (AccountsOrders.GroupMark == "2")
                        {
                            // 查询订单下的团队独立散客个数                           
                            var livingRelas = UserConnect.SearchUOrderRela(new TUOrderRela { _rela_code = reCode, _in_state = "3" });
                            // Exactly one relation still in state 3 means the whole team is
                            // checked out; otherwise only the current order is.
                            if (livingRelas.Count == 1)
                            {
                                CheckOutTeam();
                            }
                            else
                            {
                                CheckOut(null, false);
                            }
                        }
                        #endregion

                        #region 独立散客处理
                        // 独立散客处理
                        else if (AccountsOrders.GroupMark == "1")
                        {
                            var GroupCheckOuts = UserConnect.SearchUOrderRela(new TUOrderRela { _rela_code = reCode, _in_state = "3" });
                            // With more than one relation still in state 3, nothing is checked out
                            // here.
                            if (GroupCheckOuts.Count == 1) // 剩最后一个站住的
                            {
                                CheckOut(null, false);
                            }
                        }
                        #endregion

                        #region 独立散客  无团队 直接退房时
                        else
                        {
                            // Any other GroupMark, including null, checks out the current order
                            // directly.
                            CheckOut(null, false);
                        }
                        #endregion
                    }
                    break;
                case "账务未平":
                    Refresh();
                    break;
            }
        }


        /// <summary>
        /// 账务信息刷新
        /// </summary>
        public void Refresh()
        {
            try
            {
                // orderNo is the order to reselect after the reload; selectedOrderNo replaces it
                // when the current order has neither an order number nor a name.
                string orderNo = AccountsOrders._order_no;
                if (orderNo == null && AccountsOrders._name == null)
                {
                    orderNo = selectedOrderNo;
                }
                ObservableCollection<AccountsOrder> accOrders = new ObservableCollection<AccountsOrder>();
                // The group mark comes from the first relation row for reCode and picks which
                // summary rows lead the list.
                groupMark = UserConnect.SearchUOrderRela(new TUOrderRela { _rela_code = reCode }).FirstOrDefault()._group_mark;

                switch (groupMark)
                {
                    #region 团队,直到退完

                    // Group mark 1 gets one summary row with no order number, so it sits at index
                    // 0 ahead of the room orders.
                    case "1":
                        {
                            accOrders.Add(new AccountsOrder
                            {
                                _room_no = "",
                                _name = "全部订单",
                                RelaCode = reCode,
                                GroupMark = "1"
                            });
                            break;
                        }

                    #endregion

                    #region 团队

                    // Group mark 2 loads the team and fills the team panel and visibility flags.
                    // It then adds the summary row and a team master row whose order number is the
                    // relation code itself, so indices 0 and 1 hold these two rows.
                    case "2":
                        {
                            var team = UserConnect.SearchUTeam(new TUTeam { _rela_code = reCode }).FirstOrDefault();
                            InitTeamInfo(team);
                            GfeVisibility = Visibility.Visible;
                            YsqVisibility = Visibility.Collapsed;
                            IsVisibleofIsMalePay = true;
                            accOrders.Add(new AccountsOrder
                            {
                                _room_no = "",
                                _name = "全部订单",
                                RelaCode = reCode,
                                GroupMark = "2"
                            });
                            // The intermediary, unit and member name fields are looked up only
                            // when the team's market type matches KYZJ, KYDW or KYHY respectively;
                            // otherwise they stay null.
                            var order = new AccountsOrder
                            {
                                _order_no = reCode,
                                _room_no = "",
                                _name = "团队总账务",
                                RelaCode = reCode,
                                CustomAccNo = reCode,
                                GroupMark = "2",
                                GroupName = team._team_name,
                                NoforTeam = team._rela_code,
                                MaleCode = team._male_code,
                                _hotelcode = team._hotelcode,
                                _member_acc_no = team._menber_no,
                                _check_in_time = team._in_time,
                                _due_check_out_time = team._out_time,
                                _unit_acc_no = team._unit_acc_no,
                                _medi_code = team._unit_acc_no,
                                _market_type = team._market_type,
                                MediName = team._market_type == Constants.KYZJ ? UserConnect.SearchUMedi(new TUMedi { _medi_code = team._unit_acc_no }).FirstOrDefault()._medi_name : null,
                                Uname = team._market_type == Constants.KYDW ? UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = team._unit_acc_no }).FirstOrDefault()._name : null,
                                CardNo = team._market_type == Constants.KYHY ? UserConnect.SearchUMember(new TUMember { _acc_no = team._menber_no }).FirstOrDefault()._card_no : null,
                                MainMark = "1"
                            };
                            // The standard name comes from one of three tables chosen by
                            // _standard_type 1, 2 or 3; any other type leaves StandardName unset.
                            switch (team._standard_type)
                            {
                                case "1":
                                    order.StandardName = HotelConnect.SearchHStandard(new THStandard { _standard_code = team._standard })
                                                        .FirstOrDefault()._standard_name;
                                    break;

                                case "2":
                                    order.StandardName = RoomConnect.SearchRHourRoom(new TRHourRoom { _z_code = team._standard })
                                                        .FirstOrDefault()._z_name;
                                    break;

                                case "3":
                                    order.StandardName = RoomConnect.SearchRSpecialRoom(new TRSpecialRoom { _plan_code = team._standard })
                                                        .FirstOrDefault()._planname;
                                    break;
                            }
                            accOrders.Add(order);
                            break;
                        }

                    #endregion
                }
                TUOrder query = new TUOrder();
                query._rela_code = reCode;
                // Room orders for the relation are appended sorted by room number, after any
                // summary rows.
                var orderTOs = (from x in (UserConnect.QueryUOrder(query))
                                orderby x._room_no
                                select x);
                if (orderTOs.Count() > 0)
                {
                    foreach (var item in orderTOs)
                    {
                        accOrders.Add(item);
                    }
                }

                // IsOut and the current row's index are captured before AccountsOrdersList is
                // replaced, because that position is needed to reselect a row afterwards.
                bool IsOut = AccountsOrders.IsOut;
                int index = AccountsOrdersList.IndexOf(AccountsOrders);
                AccountsOrdersList.Clear();
                AccountsOrdersList = accOrders;

                if (groupMark == "1")
                {
                    // 账单界面退房
                    if (IsOut)
                    {
                        // After a checkout the same position is reselected, stepping back one when
                        // it now falls past the end; with index 4 and a reloaded list of 4 rows,
                        // row 3 is chosen.
                        var ind = index >= accOrders.Count ? index - 1 : index;
                        AccountsOrders = accOrders[ind];
                    }
                    else
                    {
                        // Otherwise the row matching orderNo is selected, and for group mark 1 its
                        // balances are computed from all accounts under the relation.
                        AccountsOrders = accOrders.FirstOrDefault(o => o._order_no == orderNo);
                        LoadingAllianceAccounts(AccountsOrders);
                    }
                }
                else if (groupMark == "2")
                {
                    // 账单界面退房
                    if (IsOut)
                    {
                        var ind = index >= accOrders.Count ? index - 1 : index;
                        AccountsOrders = accOrders[ind];
                    }
                    else
                    {
                        AccountsOrders = accOrders.FirstOrDefault(o => o._order_no == orderNo);
                    }
                }
                else
                {
                    // Without a group mark of 1 or 2, the first room order is selected.
                    AccountsOrders = accOrders.FirstOrDefault();
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Computes balances for the row at index 1, the first row after the summary row, querying
        /// accounts by its relation code and room number; the list needs at least two rows.
        /// </summary>
        private void LoadingAllianceFirstRoomAccounts()
        {
            AccountsOrder allianceOrder = AccountsOrdersList[1];
            BalanceMode<Accounts> accounts = new BalanceMode<Accounts>();
            //查询单个账务信息
            accounts = HotelConnect.SearchHAccountsAndBalance(
                new THAccounts
                {
                    _rela_code = allianceOrder.RelaCode,
                    _no = allianceOrder._room_no
                }, "#");
            //目前有错风险，不能单单匹配房号，如果查询相联房间，则不影响
            SetAccountOrderComputeData(accounts, allianceOrder);
        }

        /// <summary>
        /// Queries every account under the relation code carried by the first row, with no room
        /// filter, and stores the computed balances on ao rather than on that first row.
        /// </summary>
        private void LoadingAllianceAccounts(AccountsOrder ao)
        {
            AccountsOrder allianceOrder = AccountsOrdersList.FirstOrDefault();
            BalanceMode<Accounts> accounts = new BalanceMode<Accounts>();
            //查询单个账务信息
            accounts = HotelConnect.SearchHAccountsAndBalance(
                new THAccounts
                {
                    _rela_code = allianceOrder.RelaCode,
                }, "#");

            //目前有错风险，不能单单匹配房号，如果查询相联房间，则不影响
            SetAccountOrderComputeData(accounts, ao);
        }

        /// <summary>
        /// 初始化团进信息
        /// </summary>
        /// <param name="teamInfo"></param>
        private void InitTeamInfo(TUTeam teamInfo)
        {
            // Builds a TeamInfo from the team record and assigns it through TeamInformation;
            // Channel takes the market type, while CustomerSource is mapped from _channel.
            TeamInfo teamContent = new TeamInfo();
            teamContent.TeamName = teamInfo._team_name;
            // The payment mode name is looked up by the team's male code, and the first match is
            // used.
            teamContent.MalePayType = UserConnect.SearchUMaleModel(new TUMaleModel { _code = teamInfo._male_code })
                .FirstOrDefault()._name;
            teamContent.Customer = GetCustomer(teamInfo);
            teamContent.CustomerSource = GetCustomerSource(teamInfo);
            teamContent.Channel = teamInfo._market_type;
            teamContent.MaleCode = teamInfo._male_code;
            TeamInformation = teamContent;
        }

        /// <summary>
        /// Maps _channel codes 1 to 4 to the source constants; any other code returns an empty
        /// string.
        /// </summary>
        private string GetCustomerSource(TUTeam teamInfo)
        {
            string channel = string.Empty;
            switch (teamInfo._channel)
            {
                case "1":
                    channel = Constants.KYHY;
                    break;
                case "2":
                    channel = Constants.KYDW;
                    break;
                case "3":
                    channel = Constants.KYZJ;
                    break;
                case "4":
                    channel = Constants.KYSK;
                    break;
            }
            return channel;
        }

        /// <summary>
        /// Produces the market type, a space, then the matching member, unit or intermediary name.
        /// 散客 returns the type alone, and any unlisted type returns an empty string.
        /// </summary>
        private string GetCustomer(TUTeam teamInfo)
        {
            string channel = string.Empty;
            switch (teamInfo._market_type)
            {
                case "会员":
                    channel = teamInfo._market_type + " " +
                              UserConnect.SearchUMember(new TUMember { _acc_no = teamInfo._menber_no })
                                  .FirstOrDefault()._name;
                    break;
                case "单位":
                    channel = teamInfo._market_type + " " +
                              UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = teamInfo._unit_acc_no })
                                  .FirstOrDefault()._name;
                    break;
                case "中介":
                    channel = teamInfo._market_type + " " +
                              UserConnect.SearchUMedi(new TUMedi { _medi_code = teamInfo._unit_acc_no })
                                  .FirstOrDefault()._medi_name;
                    break;
                case "散客":
                    channel = teamInfo._market_type;
                    break;
            }
            return channel;
        }
    }
}
