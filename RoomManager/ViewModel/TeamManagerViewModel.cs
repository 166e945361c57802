/*
 * Backs the team management screen. Refresh builds a TUTeam filter from the name, date range and
 * state picker, fetches one page of teams from the user service and wraps each result in a
 * TeamBusModel for _TeamList. RefreshTeamDetails fills one team's member orders, account entries,
 * standard names and house-plan options, using the three standard lists exposed as properties. The
 * export command reuses the filter kept in the team field by the latest Refresh. The two print
 * commands gather a team's account entries from several queries and pass a filled print model to
 * CommonPrint, and GetSelectedAccountsBalance supplies the totals for the summary bill.
 */
using Common;
using Common.Event;
using Common.Utils;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using PrintDocument;
using PrintDocument.PrintModel;
using RoomManager.Bussiness;
using RoomManager.View;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Model.RoomService;

using ServiceConnect = Model.ServiceConnect;
using Common.ViewModelBase;
namespace RoomManager.ViewModel
{
    /// <summary>
    /// View model bound by the team management view; its setters raise change notifications so the
    /// view updates when search fields, lists or the selection change.
    /// </summary>
    public class TeamManagerViewModel:BaseViewModel
    {
        private IUnityContainer _unity;
        private IRegionManager _region;
        /// <summary>
        /// Filter object from the most recent Refresh call. CreateExportDataSoure queries with this
        /// same object, so an export follows the last search rather than the current field values.
        /// </summary>
        private TUTeam team;
        private ObservableCollection<OrderRelaModel> u_relate;
        private TeamBusModel _teammodel;
        /// <summary>
        /// Sets the tab title and stores the container and region manager passed in.
        /// </summary>
        public TeamManagerViewModel(IUnityContainer unity, IRegionManager region)
            : base()
        {
            this.DisPlayName = "团队管理";
            this._unity = unity;
            this._region = region;
        }

        /// <summary>
        /// Loads page pageindex of size pagesize through AsyncLoadData. The first delegate builds
        /// the filter and runs the query; the second delegate is the completion step and clears
        /// IsBusy.
        /// </summary>
        public void Refresh(int pageindex,int pagesize)
        {
            // IsBusy stays true from here until the completion delegate runs.
            base.IsBusy = true;
            AsyncLoadData asyncLoadData = new AsyncLoadData();
            asyncLoadData.LoadData(
                ()=>
                {
                    // The list is emptied up front, so a search with no hits leaves an empty list
                    // rather than the previous page's teams.
                    _TeamList = new ObservableCollection<TeamBusModel>();
                    // _isgroup = 1 restricts the search to group records. The name and both dates
                    // come straight from the bound search fields and may be null.
                    team = new TUTeam() { _team_name = _TeamName, _in_time = _StratTime, _out_time = _EndTime,_isgroup = 1};
                    // A null selection or the first entry (TEAM) adds no state filter. Each of the
                    // other entries sets exactly one field: TEAM1 sets _in_state to "3", TEAM2
                    // sets _in_state to "4", and TEAM3 sets _invoic_state to "0".
                    if (_TeamStateItem!=null && !_TeamStateItem.Equals(Common.Constants.TEAM))
                    {
                        if (_TeamStateItem.Equals(Common.Constants.TEAM1))
                        {
                            team._in_state = "3";
                        }
                        else if (_TeamStateItem.Equals(Common.Constants.TEAM2))
                        {
                            team._in_state = "4";
                        }
                        else if (_TeamStateItem.Equals(Common.Constants.TEAM3))
                        {
                            team._invoic_state = "0";
                        }
                    }
                    // Page is replaced even when the result is empty, so the paging data in the
                    // view always matches this query.
                    this.Page = ServiceConnect.UserConnect.SearchUTeamPage(team,new PageUtil(){ _pageIndex = pageindex, _pagesize =pagesize});

                    if (this.Page.List.Count > 0)
                    {
                        ObservableCollection<TeamBusModel> viplist = new ObservableCollection<TeamBusModel>();
                        // Each returned team is wrapped in a TeamBusModel. The wrappers are built
                        // in a new collection that is assigned once, so the view gets a single
                        // change notification.
                        foreach (TUTeamModel tuTeam in Page.List)
                        {
                            TeamBusModel teammodel = new TeamBusModel()
                            {
                                _uTeam = tuTeam
                            };
                            viplist.Add(teammodel);
                        }
                        _TeamList = viplist;
                    }
                },
                ()=> { 
                    base.IsBusy = false;
                });
               
        }

        /// <summary>
        /// Reloads everything the detail pane shows for one team, keyed by the team's _rela_code.
        /// It changes the passed model in place and makes several service calls: relations,
        /// accounts, a settlement lookup per account, and standard lists.
        /// </summary>
        public void RefreshTeamDetails(TeamBusModel model)
        {
            // Clearing the old list first empties any view still bound to it before the reference
            // is replaced.
            if (model._OrderRela != null)
            {
                model._OrderRela.Clear();
            }
            model._OrderRela = ServiceConnect.UserConnect.QueryUOrderRelaPage(new TUOrderRela() { _rela_code = model._uTeam._rela_code },null).List;
            // Iterates over a ToList copy, so items can be removed from _OrderRela without
            // breaking the enumeration.
            model._OrderRela.ToList().ForEach(item =>
            {
                if (item._main_mark == "1" || item._invoic_state =="2" )//移除主单和已退房订单
                {
                    model._OrderRela.Remove(item);
                }
            });

            // Actouns is cleared and refilled instead of replaced, so bindings to the same
            // collection stay live.
            model.Actouns.Clear();
            THAccounts accounts = new THAccounts();
            accounts._rela_code = model._uTeam._rela_code;
            // Each entry's _business_type code is overwritten with the name of its settlement
            // record. First throws when the settlement lookup returns nothing, so every account
            // code must have a settlement record.
            foreach (Accounts account in ServiceConnect.HotelConnect.SearchHAccountsAndBalance(accounts,"#").List)
            {
                account._business_type = ServiceConnect.HotelConnect.SearchHSettlement(new THSettlement() { _code = account._business_type }).First()._name;
                model.Actouns.Add(account);
            }
            // For each remaining order, the standard name is looked up with the team's _standard
            // code in the list that matches the order's _standard_type: type one uses normal, type
            // two hourly, and type three preferential standards. When nothing matches,
            // StandardName keeps its previous value. The loop variable hides the u_relate field of
            // the same name.
            foreach (OrderRelaModel u_relate in model._OrderRela)
            {
                if (u_relate.UOrder._standard_type == (short)OrderStandardType.OrderStandardTypeOne)
                {
                    var r = NormalStandardObc.FirstOrDefault(n => n.StandardCode == model._uTeam._standard);
                    if (r!=null)
                    {
                        u_relate.UOrder.StandardName = r.StandardName;
                    }
                  
                }
                else if (u_relate.UOrder._standard_type == (short)OrderStandardType.OrderStandardTypeTwo)
                {
                    // HourStandardObc queries the room service again on every read, so each hourly
                    // order in this loop triggers a fresh lookup. PreferentialStandardObc below
                    // behaves the same way.
                    var h = HourStandardObc.FirstOrDefault(p => p.StandardCode == model._uTeam._standard);
                    if (h != null)
                    {
                        u_relate.UOrder.StandardName = h.StandardName;
                    }
                   
                }
                else if (u_relate.UOrder._standard_type == (short)OrderStandardType.OrderStandardTypeThree)
                {
                    var f = PreferentialStandardObc.FirstOrDefault(h => h.StandardCode == model._uTeam._standard);
                    if (f != null)
                    {
                        u_relate.UOrder.StandardName = f.StandardName;
                    }
                  
                }
                // House-plan options depend on which account the order carries. The checks run in
                // priority order: member account, then unit account, then _medi_code. An order
                // with both a member and a unit account gets the member options. Each branch
                // offers its own plan plus FJFASGFJ.
                if (!string.IsNullOrWhiteSpace(u_relate.UOrder._member_acc_no))
                {
                    u_relate.HousePlanObc.Clear();
                    u_relate.HousePlanObc.Add(Common.Constants.FJFAHY);
                    u_relate.HousePlanObc.Add(Common.Constants.FJFASGFJ);
                    // An _is_handprice of 1 selects the last option, FJFASGFJ. Any other value,
                    // including 0, selects the account-specific plan.
                    u_relate.SelectHousePlan = u_relate.UOrder._is_handprice == 1 ? u_relate.HousePlanObc.Last() : u_relate.HousePlanObc.First();
                    // continue skips the remaining account checks and the default branch at the
                    // end of the loop.
                    continue;
                }
                if (!string.IsNullOrWhiteSpace(u_relate.UOrder._unit_acc_no))
                {
                    u_relate.HousePlanObc.Clear();
                    u_relate.HousePlanObc.Add(Common.Constants.FJFADW);
                    u_relate.HousePlanObc.Add(Common.Constants.FJFASGFJ);
                    u_relate.SelectHousePlan = u_relate.UOrder._is_handprice == 1 ? u_relate.HousePlanObc.Last() : u_relate.HousePlanObc.First();
                    continue;
                }
                if (!string.IsNullOrWhiteSpace(u_relate.UOrder._medi_code))
                {
                    u_relate.HousePlanObc.Clear();
                    u_relate.HousePlanObc.Add(Common.Constants.FJFAZJ);
                    u_relate.HousePlanObc.Add(Common.Constants.FJFASGFJ);
                    u_relate.SelectHousePlan = u_relate.UOrder._is_handprice == 1 ? u_relate.HousePlanObc.Last() : u_relate.HousePlanObc.First();
                    continue;
                }
                // Orders with none of the three account fields fall through to FJFASK plus
                // FJFASGFJ, chosen by _is_handprice as above.
                u_relate.HousePlanObc.Clear();
                u_relate.HousePlanObc.Add(Common.Constants.FJFASK);
                u_relate.HousePlanObc.Add(Common.Constants.FJFASGFJ);
                u_relate.SelectHousePlan = u_relate.UOrder._is_handprice == 1 ? u_relate.HousePlanObc.Last() : u_relate.HousePlanObc.First();
            }
            // The team-level code uses "1" for normal, "2" for preferential and "3" for hourly,
            // which is a different order from the order-level enum above. This step only sets a
            // flag to true and never clears one, and any other value leaves all three flags as
            // they were.
            if (model._uTeam._standard_type.Equals("1"))
            {
                model.NormalStandard = true;
            }
            else if (model._uTeam._standard_type.Equals("2"))
            {
                model.PreferentialStandard = true;
            }
            else if (model._uTeam._standard_type.Equals("3"))
            {
                model.HourStandard = true;
            }
            model.SelectMarketType = model._uTeam._market_type;
           
        }
        #region 属性
        /// <summary>
        /// Lower bound of the search, copied into the filter's _in_time by Refresh.
        /// </summary>
        private DateTime? _starttime;
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? _StratTime
        {
            get { return _starttime; }
            set { _starttime = value; 
            base.RaisePropertyChanged("_StratTime");
            }
        }

        /// <summary>
        /// Upper bound of the search, copied into the filter's _out_time by Refresh.
        /// </summary>
        private DateTime? _endtime;
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? _EndTime
        {
            get { return _endtime; }
            set { _endtime = value; 
            base.RaisePropertyChanged("_EndTime");
            }
        }

        /// <summary>
        /// Team name text, copied into the filter's _team_name by Refresh.
        /// </summary>
        private string _teamname;
        /// <summary>
        /// 团队名称
        /// </summary>
        public string _TeamName
        {
            get { return _teamname; }
            set { _teamname = value; 
             base.RaisePropertyChanged("_TeamName");
            }
        }

        private ObservableCollection<TeamBusModel> _teamlist;
        /// <summary>
        /// 查询团队
        /// </summary>
        public ObservableCollection<TeamBusModel> _TeamList
        {
            // Creates an empty list on first read, so bindings never see null before a search
            // runs.
            get
            {
                if (_teamlist == null)
                {
                    _teamlist = new ObservableCollection<TeamBusModel>();
                }
                return _teamlist;
            }
            set { _teamlist = value; 
            base.RaisePropertyChanged("_TeamList");
            }
        }

        private DataPage<TUTeamModel> _page;
        /// <summary>
        /// 分页数据
        /// </summary>
        public DataPage<TUTeamModel> Page
        {
            // Creates an empty DataPage on first read, so the view can bind to paging data before
            // the first search.
            get { return _page??(_page = new DataPage<TUTeamModel>()); }
            set { _page = value;
            base.RaisePropertyChanged("Page");
            }
        }

        /// <summary>
        /// The team that both print commands act on. When it is null they show a prompt and return
        /// without printing.
        /// </summary>
        private TeamBusModel _selectteamitem;
        /// <summary>
        /// 客户选中项
        /// </summary>
        public TeamBusModel _SelectTeamItem
        {
            get { return _selectteamitem; }
            set { _selectteamitem = value; 
            base.RaisePropertyChanged("_SelectTeamItem");
            }
        }

        private ObservableCollection<string> _teamstatelist;
        /// <summary>
        /// 团队状态
        /// </summary>
        public ObservableCollection<string> _TeamStateList
        {
            // The list is built once with four state labels. Every read of this getter also resets
            // _TeamStateItem to the first label (TEAM, meaning no state filter), so rebinding the
            // list resets the picker.
            get
            {
                if (_teamstatelist == null)
                {
                    _teamstatelist = new ObservableCollection<string>();
                    _teamstatelist.Add(Common.Constants.TEAM);
                    _teamstatelist.Add(Common.Constants.TEAM1);
                    _teamstatelist.Add(Common.Constants.TEAM2);
                    _teamstatelist.Add(Common.Constants.TEAM3);
                }
                _TeamStateItem = _teamstatelist.First();
                return _teamstatelist;
            }
            set { _teamstatelist = value; 
            this.RaisePropertyChanged("_TeamStateList");
            }
        }

        private string _teamstateitem;
        /// <summary>
        /// 团队状态选择项
        /// </summary>
        public string _TeamStateItem
        {
            // Compared by value against the TEAM constants in Refresh; null is treated like TEAM.
            get { return _teamstateitem; }
            set { _teamstateitem = value;
            base.RaisePropertyChanged("_TeamStateItem");
            }
        }

        private bool _checkinteam;
        /// <summary>
        /// 入团状态
        /// </summary>
        public bool _CkeckInTeam
        {
            get { return _checkinteam; }
            set { _checkinteam = value;
            base.RaisePropertyChanged("_InTeam");
            }
        }

        private bool _checkoutteam;
        /// <summary>
        /// 退团状态
        /// </summary>
        public bool _CheckOutTeam
        {
            get { return _checkoutteam; }
            set { _checkoutteam = value;
            base.RaisePropertyChanged("_CheckOutTeam");
            }
        }

        private bool _pendingteam;
        /// <summary>
        /// 未入住状态
        /// </summary>
        public bool _PendingTeam
        {
            get { return _pendingteam; }
            set { _pendingteam = value;
            base.RaisePropertyChanged("_PendingTeam");
            }
        }

        private ObservableCollection<CheckInStandard> _normalstandardobc;
        /// <summary>
        /// 普通标准
        /// </summary>
        public ObservableCollection<CheckInStandard> NormalStandardObc
        {
            // Loaded from the hotel service on first read and then cached. An empty THStandard
            // filter is passed, so the list holds whatever the service returns with no criteria.
            // Each entry keeps OutTime.
            get
            {
                if (_normalstandardobc==null)
                {
                    _normalstandardobc = new ObservableCollection<CheckInStandard>();
                    var normallist = ServiceConnect.HotelConnect.SearchHStandard(new THStandard());
                    foreach (var tStandard in normallist)
                    {
                        CheckInStandard standard = new CheckInStandard()
                        {
                            StandardCode = tStandard._standard_code,
                            StandardName = tStandard._standard_name,
                            OutTime =tStandard._out_time
                        };
                        _normalstandardobc.Add(standard);
                    }
                }
                return _normalstandardobc;
            }
            set
            {
                _normalstandardobc = value;
                this.RaisePropertyChanged("NormalStandardObc");
            }
        }

        private ObservableCollection<CheckInStandard> _preferentialstandardobc;
        /// <summary>
        /// 特殊标准
        /// </summary>
        public ObservableCollection<CheckInStandard> PreferentialStandardObc 
        {
            // Unlike NormalStandardObc, this getter discards the backing collection and queries
            // the room service on every read, so a value given to the setter is replaced on the
            // next read.
            get
            {
                _preferentialstandardobc = new ObservableCollection<CheckInStandard>();
                var preferentiallist = ServiceConnect.RoomConnect.SearchRSpecialRoom(new TRSpecialRoom());
                foreach (var tStandard in preferentiallist)
                {
                    CheckInStandard standard = new CheckInStandard()
                    {
                        StandardCode = tStandard._plan_code,
                        StandardName = tStandard._planname,
                        OutTime = tStandard._out_time
                    };
                    _preferentialstandardobc.Add(standard);
                }
                return _preferentialstandardobc;
            }
            set
            {
                _preferentialstandardobc = value;
                this.RaisePropertyChanged("PreferentialStandardObc");
            }
        }

        private ObservableCollection<CheckInStandard> _hourstandardobc;
        /// <summary>
        /// 钟点标准
        /// </summary>
        public ObservableCollection<CheckInStandard> HourStandardObc
        {
            // Also rebuilt from the hourly-room service on every read. Hourly entries carry
            // TimeLength instead of OutTime.
            get
            {
                _hourstandardobc = new ObservableCollection<CheckInStandard>();
                var hourlist = ServiceConnect.RoomConnect.SearchRHourRoom(new TRHourRoom());
                foreach (var tStandard in hourlist)
                {
                    CheckInStandard standard = new CheckInStandard()
                    {
                        StandardCode = tStandard._z_code,
                        StandardName = tStandard._z_name,
                        TimeLength = tStandard._time_length
                    };
                    _hourstandardobc.Add(standard);
                }
                return _hourstandardobc;
            }
            set
            {
                _hourstandardobc = value;
                this.RaisePropertyChanged("HourStandardObc");
            }
        }
        #endregion
        /// <summary>
        /// 导出EXCEL命令绑定属性
        /// </summary>
        public DelegateCommand<object> ExportCommand
        {
            // Each read creates a new command instance. CanExecExport always returns true, so
            // export is always enabled.
            get { return new DelegateCommand<object>(ExecExport, CanExecExport); }
        }

        private bool CanExecExport(object o)
        {
            return true;
        }

        private void ExecExport(object o)
        {
            ExportData();
        }

        /// <summary>
        /// 导出数据
        /// </summary>
        private void ExportData()
        {
            ExportToExcelByNPOI<TeamBusModel, List<TeamBusModel>> exportObj =
              new ExportToExcelByNPOI<TeamBusModel, List<TeamBusModel>>();
            // The export runs only when SetSavePath returns true; otherwise the method ends
            // without querying.
            bool boolean = exportObj.SetSavePath("团队管理");

            if (boolean)
            {
                //执行导出并传入转换函数
                exportObj.dataToExport = CreateExportDataSoure();

                // CreateDic maps property paths on TeamBusModel to column headings, and
                // GenerateExcel receives DataTransformFunc to convert each value.
                exportObj.customExportData = CreateDic();
                exportObj.GenerateExcel(DataTransformFunc);
            }

        }

        /// <summary>
        /// Returns each value unchanged and ignores the name argument, so cells show the raw
        /// property values.
        /// </summary>
        private object DataTransformFunc(string name, object value)
        {
            object obj = null;
            obj = value;

            return obj;
        }

        private Dictionary<string, string> CreateDic()
        {
            // Keys are dotted property paths under _uTeam, and values are the column headings
            // written for them.
            Dictionary<string, string> dic = new Dictionary<string, string>()
            {
                {"_uTeam._team_name","团名"},
                {"_uTeam._in_time","入住时间"},
                {"_uTeam._out_time","退团时间"},
                {"_uTeam._market_type","客户"},
                {"_uTeam.male_name","公付"},
             };

            return dic;
        }

        /// <summary>
        /// Re-runs the last Refresh filter with no paging object instead of exporting only the
        /// displayed page, and wraps each team as Refresh does. An empty result yields an empty
        /// list.
        /// </summary>
        private List<TeamBusModel> CreateExportDataSoure()
        {
            List<TUTeamModel> teamlist = ServiceConnect.UserConnect.SearchUTeamPage(team, null).List.ToList();
            List<TeamBusModel> list = new List<TeamBusModel>();
            if (teamlist.Count > 0)
            {
                foreach (TUTeamModel tuTeam in teamlist)
                {
                    TeamBusModel teammodel = new TeamBusModel()
                    {
                        _uTeam = tuTeam
                    };
                    list.Add(teammodel);
                }
            }

            return list;
        }
        public DelegateCommand BillPrintCommand
        {
            // Each read creates a new command bound to the current _SelectTeamItem at execution
            // time.
            get { return new DelegateCommand(ExecBillPrint, CanExecBillPrint); }
        }

        private void ExecBillPrint()
        {
            PrintMXZD(_SelectTeamItem);
        }

        private bool CanExecBillPrint()
        {
            return true;
        }
        /// <summary>
        /// Prints the detailed bill for one team. It gathers the team's account entries from
        /// several queries, computes consumption and receipt totals, turns the remaining entries
        /// into BillInfo rows, fills a DetailBillPrintModel, and calls CommonPrint with the ids of
        /// the printed entries.
        /// </summary>
        private static void PrintMXZD(TeamBusModel teamBus)
        {
            if (teamBus == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "未选中团队,请先选中要打印的团队!" });
                return;
            }
            THHotel hotelInfo = Common.User.GetHotel();
            HUser user = Common.User.GetUser();
            List<BillInfo> bill = new List<BillInfo>();
            List<string> ids = new List<string>();
            // Finds the team's own relation record by using its _rela_code as an order number. Its
            // creation and check-out times drive the arrival, departure and day count below, so
            // this record is expected to exist.
            TUOrderRela uorderrela = ServiceConnect.UserConnect.SearchUOrderRela(new TUOrderRela() {  _order_no =teamBus._uTeam._rela_code }).FirstOrDefault();
            string t_teamname = null;
            string publicname = null;
            TUTeamModel u_team = teamBus._uTeam;
            t_teamname = u_team._team_name;
            // The payer record's name is printed as the public payer and also used, as pulbicway,
            // to decide which member-order entries are added.
            var maleList = ServiceConnect.UserConnect.SearchUMaleModel(new TUMaleModel() {  _code = u_team._male_code });
            if (maleList.Count>0)
            {
                publicname = maleList.FirstOrDefault()._name;
            }

            // Team-level entries are fetched by custom account number and team number. The
            // following filter removes the GFC and GFR shared-room codes and the DJ-YSQ, DJ-YHK
            // and DJ-XJ codes.
            var accounts = ServiceConnect.HotelConnect.SearchHAccountsAndBalance(new THAccounts() { _custom_acc_no = string.IsNullOrWhiteSpace(teamBus._uTeam._rela_code)? null:teamBus._uTeam._rela_code, _no_for_team = teamBus._uTeam._rela_code }, "#").List;
            List<Accounts> accountList = accounts.Where(x => x._business_type != "YW-JS-GZ-GFC").Where(y => y._business_type != "YW-JS-GZ-GFR" && y._business_type != "YW-JS-DJ-YSQ" && y._business_type != "YW-JS-DJ-YHK" && y._business_type != "YW-JS-DJ-XJ").ToList(); ;
            // pulbicway repeats publicname: the first payer's name, or null when no payer was
            // found.
            string pulbicway = maleList.Count > 0 ? maleList.First()._name : null;//付款方
            
            //订单号
            var orders = ServiceConnect.UserConnect.SearchUOrder(new TUOrder() { _rela_code = teamBus._uTeam._rela_code });
            if (orders.Count > 0)
            {
                orders.ToList().ForEach(item =>
                {
                                                // With payer "仅房费" only the room-fee (YW-SR-FF)
                                                // entries of each order are added. With "房费+消费" all
                                                // of the order's entries are added. Any other payer
                                                // adds nothing per order.
                                                if ("仅房费".Equals(pulbicway))
                                                {
                                                    accountList.AddRange(
                                                        ServiceConnect.HotelConnect.SearchHAccountsAndBalance(new THAccounts() { _no = item._order_no }, "#").List.ToList().Where(cc => cc._business_type.Contains("YW-SR-FF")).ToList());
                                                    return;
                                                }

                    if ("房费+消费".Equals(pulbicway))
                    {
                        accountList.AddRange(ServiceConnect.HotelConnect.SearchHAccountsAndBalance(new THAccounts() { _no = item._order_no }, "#").List.ToList());
                        return;
                    }

                });
            }
           //收款退款账户
            TUOrderRela rela = new TUOrderRela();
            rela._rela_code = teamBus._uTeam._rela_code;
            var orderRela = ServiceConnect.UserConnect.SearchUOrderRela(rela);
            // All entries of each relation with _invoic_state "2" are added as well.
            orderRela.Where(cc=> cc._invoic_state == "2").ToList().ForEach(item =>
            {
                accountList.AddRange(ServiceConnect.HotelConnect.SearchHAccountsAndBalance(new THAccounts() { _no = item._order_no }, "#").List.ToList());
            });
            string roomListStr = null;
            float? totalConsumeAmount = 0;
            float? sk = 0;
            // Grouping by _room_no yields each room once. Blank numbers are skipped and the rest
            // are joined with a trailing space; for example, entries for rooms 101, 101 and 102
            // give "101 102 ".
            var roomNoList = accountList.GroupBy(x => x._room_no).Select(g => new { roomNo = g.Key, count = g.Count() }).ToList();
            roomNoList.ForEach(y =>
            {
                if (!string.IsNullOrWhiteSpace(y.roomNo))
                {
                    roomListStr = roomListStr + y.roomNo + " ";
                }
            });
            // These totals are taken before the red-entry filter below, so removed entries still
            // count. Every YW-SR code adds to consumption. Once any amount is null, the nullable
            // running sum stays null.
            accountList.ForEach(x =>
            {
                if (x._business_type.StartsWith("YW-SR"))
                {
                    totalConsumeAmount = totalConsumeAmount + x._money;
                }

                // Receipts include every code containing YW-JS except HYDB, YJ-YSQ and GZ-THIRD.
                if (x._business_type.Contains("YW-JS") && !"YW-JS-YJ-HYDB".Equals(x._business_type)&& !"YW-JS-YJ-YSQ".Equals(x._business_type)&& !"YW-JS-GZ-THIRD".Equals(x._business_type))
                {
                    sk = sk + x._money;
                }
                // A refund code also passes the YW-JS test above, so its amount is added once and
                // then subtracted twice. A refund of 50 changes sk by +50 and then -100, a net
                // change of -50.
                if (x._business_type.Contains("YW-JS-TK"))
                {
                    sk = sk - x._money * 2;
                }
            });


            // A team whose consumption totals exactly zero prints nothing. A null total still goes
            // on to print.
            if (totalConsumeAmount == 0 && totalConsumeAmount !=null)
            {
                return;
            }
            // When the PCTDY constant exists and its first value is "0", entries with _red equal
            // to 1 are dropped from the printed rows.
            THSysConstant pctdy = ServiceConnect.HotelConnect.SearchHSysConstant(new THSysConstant() { _code = Constants.PCTDY }).FirstOrDefault();
            if (pctdy != null && pctdy._first_value == "0")
            {
                accountList = accountList.Where(a => a._red != 1 || a._red == null).ToList();
            }
            accountList.ForEach(a =>
            {
             

                // Entries whose BusinessName is "团队支付" are left out of both the rows and the id
                // list. Each printed row's id is recorded in the same order. _consume_time must
                // have a value for every printed entry.
                if (a.BusinessName != "团队支付")
                {
                    BillInfo billInfo = new BillInfo()
                    {
                        BusinessDetails = a._business_detail,
                        BusinessItem = a.BusinessName,
                        Count = a._num.ToString(),
                        Money = a._money.ToString(),
                        Operator = a._creater,
                        RoomNo = a._room_no,
                        Time = a._consume_time.Value.ToString(),
                    };
                    bill.Add(billInfo);
                    ids.Add(a._id.ToString());
                }
            });
           
            //表头内容赋值
            DetailBillPrintModel gzdyModel = new DetailBillPrintModel();
            // The invoice number comes from SerialNoConnect with the MXZD prefix, images come from
            // CommonFun, and hotel details come from the logged-in hotel.
            gzdyModel.InvoiceName = "团队明细账单";
            gzdyModel.HotelName = hotelInfo._name;
            gzdyModel.PrintTime = System.DateTime.Now.ToString();
            gzdyModel.InvoiceNo = SerialNoConnect.GetBillNo("MXZD");
            gzdyModel.LogoSourceA4 = CommonFun.GetHotelLogo();
            gzdyModel.SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png";
            gzdyModel.LogoSource76 = CommonFun.GetHotelLogo();
            gzdyModel.QRSource76 = CommonFun.GetHotelQR();
            gzdyModel.TeamName = t_teamname;
            gzdyModel.PublicPay = publicname;
            gzdyModel.RoomNo = roomListStr;
            gzdyModel.OrderProperty = "团队:" + u_team._rela_code;
            // Arrival is formatted to the minute. Departure stays null until the relation has an
            // _invoic_time.
            gzdyModel.Arrival = uorderrela._create_time.Value.ToString("yyyy-MM-dd HH:mm");
            gzdyModel.Departure = uorderrela._invoic_time.HasValue? uorderrela._invoic_time.Value.ToString("yyyy-MM-dd HH:mm"):null;

            // Price holds a day count from the creation date to the check-out date, or to today
            // while not checked out, and zero is shown as "1". A relation created on one day and
            // checked out three days later gives "3"; a same-day stay gives "1".
            gzdyModel.Price = ((uorderrela._invoic_time.HasValue? uorderrela._invoic_time.Value.Date :DateTime.Now.Date) - uorderrela._create_time.Value.Date).TotalDays.ToString() == "0"? "1" : ((uorderrela._invoic_time.HasValue ? uorderrela._invoic_time.Value.Date : DateTime.Now.Date) - uorderrela._create_time.Value.Date).TotalDays.ToString();
            gzdyModel.BillInfoList = bill;
            gzdyModel.BillNo = u_team._rela_code;
            gzdyModel.TotalConsumption = totalConsumeAmount.ToString();
            gzdyModel.TotalReceipts = sk.ToString();
            gzdyModel.Cashier = user._name;
            gzdyModel.BookTel = hotelInfo._reserve_tel;
            gzdyModel.Address = hotelInfo._address;
            // The template key, the printed entry ids and the filled model go to CommonPrint
            // together.
            CommonPrint.Print("TEAMMXZD", ids, false, gzdyModel, "0", 0);
        }
        public DelegateCommand HZBillPrintCommand
        {
            // Each read creates a new command that prints the summary bill for the current
            // selection.
            get { return new DelegateCommand(ExecHZBillPrint, CanExecHZBillPrint); }
        }

        private void ExecHZBillPrint()
        {
            PrintHZZD(_SelectTeamItem);
        }

        private bool CanExecHZBillPrint()
        {
            return true;
        }
        /// <summary>
        /// Prints the summary bill. It gathers entries the same way as PrintMXZD, but it also
        /// counts rooms from the team's relations, takes totals from GetSelectedAccountsBalance,
        /// and collapses entries into one row per day and business item.
        /// </summary>
        private static void PrintHZZD(TeamBusModel teamBus)
        {
            if (teamBus == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "未选中团队,请先选中要打印的团队!" });
                return;
            }
            THHotel hotelInfo = Common.User.GetHotel();
            HUser user = Common.User.GetUser();

            // Relation found by using the team code as an order number, as in PrintMXZD. Its times
            // fill arrival and departure and are read with .Value, so the record must exist.
            TUOrderRela orderRela = ServiceConnect.UserConnect.SearchUOrderRela(new TUOrderRela() { _order_no = teamBus._uTeam._rela_code }).FirstOrDefault();
            List<BillInfo> billInfoList = new List<BillInfo>();//汇总后的账目列表
            List<BillInfo> midBillInfoList = new List<BillInfo>();//汇总前的账目列表
            List<string> relatedNoList = new List<string>();//流水信息
            THAccounts accounts = new THAccounts();
            string orderSource = null;//订单类型
            string invoiceName = "汇总账单";//账单名称
            string roomNoList = null;//房号显示列表
            float roommoney = 0;//房费金额
            int roomCount = 0;//房间数量
            float Xjtk = 0;//现金退款金额
                
            // tuteam is dereferenced for _male_code below, so the team record must exist.
            TUTeam tuteam = ServiceConnect.UserConnect.SearchUTeam(new TUTeam() { _rela_code = teamBus._uTeam._rela_code }).FirstOrDefault();
            accounts._rela_code = teamBus._uTeam._rela_code;
            invoiceName = "团队汇总账单";
            List<TUOrderRela> relas = ServiceConnect.UserConnect.SearchUOrderRela(new TUOrderRela() { _rela_code = teamBus._uTeam._rela_code }).ToList();

            // Counts rooms and collects their numbers, skipping the main order. A relation with
            // in_state "3" reads its room from the current order table. Any other relation counts
            // only when it is not checked out (invoic_state not "2"), its in_state is "4" and its
            // _main_mark is empty; its room is read from history orders.
            foreach (TUOrderRela rela in relas)
            {
                if (rela._main_mark != "1")
                {
                    //主单不计入
                    if (rela._in_state == "3")
                    {
                        //查订单表 将房号累加
                        string roomnum = ServiceConnect.UserConnect.SearchUOrder(new TUOrder() { _order_no = rela._order_no }).First()._room_no;

                        // Each number is prefixed with a space, so the list starts with one; for
                        // example, rooms 101 and 102 give " 101 102".
                        roomNoList = roomNoList + " " + roomnum;
                        roomCount++;
                    }
                    else
                    {
                        if (rela._invoic_state != "2")
                        {
                            if (rela._in_state == "4" && string.IsNullOrEmpty(rela._main_mark))
                            {
                                string roomnum = ServiceConnect.UserConnect.SearchUHistoryOrder(new TUHistoryOrder() { _checkinno = rela._order_no }).First()._roomno;//查历史房间表
                                roomNoList = roomNoList + " " + roomnum;
                                roomCount++;
                            }

                        }
                    }
                }
            }
            //查询账户信息
            var accounts1 = ServiceConnect.HotelConnect.SearchHAccountsAndBalance(new THAccounts() { _custom_acc_no = string.IsNullOrWhiteSpace(teamBus._uTeam._rela_code) ? null : teamBus._uTeam._rela_code, _no_for_team = teamBus._uTeam._rela_code }, "#").List;
            List<Accounts> accountList = accounts1.Where(x => x._business_type != "YW-JS-GZ-GFC")
                .Where(y => y._business_type != "YW-JS-GZ-GFR" && y._business_type != "YW-JS-DJ-YSQ" && y._business_type != "YW-JS-DJ-YHK" && y._business_type != "YW-JS-DJ-XJ").ToList();
            // Payer name, or null when the team has no matching payer record, in which case no
            // member-order entries are added.
            string pulbicway = ServiceConnect.UserConnect.SearchUMaleModel(new TUMaleModel() { _code = tuteam._male_code }).Select(x => x._name).FirstOrDefault();//付款方
            //订单号
            var orders = ServiceConnect.UserConnect.SearchUOrder(new TUOrder() { _rela_code = teamBus._uTeam._rela_code });
            if (orders.Count > 0)
            {
                // Adds member-order entries by payer in the same way as PrintMXZD.
                orders.ToList().ForEach(item =>
                {
                    if ("仅房费".Equals(pulbicway))
                    {
                        accountList.AddRange(
                            ServiceConnect.HotelConnect.SearchHAccountsAndBalance(new THAccounts() { _no = item._order_no }, "#").List.ToList().Where(cc => cc._business_type.Contains("YW-SR-FF")).ToList());
                        return;
                    }

                    if ("房费+消费".Equals(pulbicway))
                    {
                        accountList.AddRange(ServiceConnect.HotelConnect.SearchHAccountsAndBalance(new THAccounts() { _no = item._order_no }, "#").List.ToList());
                        return;
                    }

                });
            }
            //收款退款账户
            TUOrderRela rela1 = new TUOrderRela();
            rela1._rela_code = teamBus._uTeam._rela_code;
            var orderRela1 = ServiceConnect.UserConnect.SearchUOrderRela(rela1);
            orderRela1.Where(cc => cc._invoic_state == "2").ToList().ForEach(item =>
            {
                accountList.AddRange(ServiceConnect.HotelConnect.SearchHAccountsAndBalance(new THAccounts() { _no = item._order_no }, "#").List.ToList());
            });
            // Statistics are computed on the full list before the red-entry filter, so removed
            // entries still count in these totals.
            AccountStatistics statistics = GetSelectedAccountsBalance(accountList);
            float? zxf = statistics.Zxf;
            float? zsk = statistics.Zsk;
            string businessname = null;//业务项目
            THSysConstant pctdy = ServiceConnect.HotelConnect.SearchHSysConstant(new THSysConstant() { _code = Constants.PCTDY }).FirstOrDefault();
            if (pctdy != null && pctdy._first_value == "0")
            {
                accountList = accountList.Where(a => a._red != 1 || a._red == null).ToList();
            }

            // Every remaining entry yields a row. Room-fee codes become "房费" and are also summed
            // into roommoney, consumption codes become "商品", and all others use their
            // BusinessName. YW-JS-TK-XJ amounts also go into Xjtk. These .Value reads need _money
            // and _consume_time to be set.
            accountList.ForEach(a =>
            {
                if (a._business_type.Contains("YW-SR-FF"))
                {
                    businessname = "房费";
                    roommoney += a._money.Value;
                }
                if (a._business_type.Contains("YW-SR-XF"))
                {
                    businessname = "商品";
                }
                if (a._business_type == "YW-JS-TK-XJ")
                {
                    Xjtk += a._money.Value;
                }
                if (!a._business_type.Contains("YW-SR-FF") && !a._business_type.Contains("YW-SR-XF"))
                {
                    businessname = a.BusinessName;
                }
                BillInfo billInfo = new BillInfo()
                {
                    BusinessItem = businessname,
                    Count = a._num.ToString(),
                    Payment = a._money,
                    Time = a._consume_time.Value.ToString("yyyy-MM-dd"),
                };
                midBillInfoList.Add(billInfo);
                relatedNoList.Add(a._id.ToString());
            });
            // Rows with the same day and item are merged. Two room-fee rows of 100 and 120 on one
            // day become one row with Count "2" and Payment 220. Sum skips null payments.
            List<BillInfo> list = midBillInfoList.GroupBy(x => new { x.Time, x.BusinessItem }).Select(h => new BillInfo()
            {
                BusinessItem = h.Key.BusinessItem,
                Count = h.Count().ToString(),
                Time = h.Key.Time,
                Payment = h.Sum(l => l.Payment),
            }).ToList();
            list.ForEach(a => billInfoList.Add(a));

            //表头内容赋值
            TeamSummarizingPrintModel gzdyModel = new TeamSummarizingPrintModel();
            gzdyModel.InvoiceName = invoiceName;
            gzdyModel.HotelName = hotelInfo._name;
            gzdyModel.PrintTime = System.DateTime.Now.ToString();
            gzdyModel.InvoiceNo = SerialNoConnect.GetBillNo("MXZD");
            gzdyModel.LogoSourceA4 = CommonFun.GetHotelLogo();
            gzdyModel.SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png";
            gzdyModel.LogoSource76 = CommonFun.GetHotelLogo();
            gzdyModel.QRSource76 = CommonFun.GetHotelQR();
            // Looks up the team and its payer again; First throws if the team is missing.
            gzdyModel.PublicPay = ServiceConnect.UserConnect.SearchUMaleModel(new TUMaleModel() { _code = ServiceConnect.UserConnect.SearchUTeam(new TUTeam() { _rela_code = teamBus._uTeam._rela_code }).First()._male_code }).Select(x => x._name).FirstOrDefault();
            gzdyModel.TeamName = teamBus._uTeam._team_name;
            gzdyModel.Arrival = orderRela._create_time.Value.ToString("yyyy-MM-dd HH:mm");
            gzdyModel.Departure = orderRela._invoic_time.HasValue ? orderRela._invoic_time.Value.ToString("yyyy-MM-dd HH:mm") : null;
            gzdyModel.ConsumeList = billInfoList;
            gzdyModel.BillNo = teamBus._uTeam._rela_code;
            gzdyModel.RoomMoney = roommoney.ToString();
            // Deposit shows the deposit total. GuaMoney adds the medical and unit charge totals
            // and rounds to two decimals; for example, 100.5 and 20.25 give 120.75.
            gzdyModel.Deposit = statistics.ExistDeposit.ToString();
            // The cash refund total is shown both here and in OutMoney below.
            gzdyModel.Invoice = Xjtk.ToString();
            gzdyModel.GuaMoney = Math.Round(Convert.ToDecimal(statistics.Medi + statistics.Unit), 2).ToString();
            //其他信息
            gzdyModel.BookTel = hotelInfo._reserve_tel;
            gzdyModel.Address = hotelInfo._address;
            gzdyModel.Cashier = user._name;
            gzdyModel.OrderSocuce = orderSource;
            gzdyModel.RoomCount = roomCount.ToString();//房间数量
            gzdyModel.TotalConsumption = zxf.ToString();
            // zsk always has a value, because roundSum never returns null.
            gzdyModel.TotalReceipts = zsk.Value.ToString();
            gzdyModel.RoomNoList = roomNoList;
            // OtherMoney is the consumption total without room fees.
            gzdyModel.OtherMoney = statistics.Sp.ToString();
            gzdyModel.OutMoney = Xjtk.ToString();
            CommonPrint.Print("TEAMHZZD", relatedNoList, false, gzdyModel, "0", 0);
        }
        /// <summary>
        /// 计算账户余额 类目
        /// </summary>
        /// <param name="accountsList"></param>
        /// <returns></returns>
        public static AccountStatistics GetSelectedAccountsBalance(List<Accounts> accountsList)
        {
            //累加并保留两位小数,结果为空时记为0
            Func<float?, float?, float?> roundSum = (total, money) => (float)Math.Round((double)((total + money) ?? 0f), 2);
            //房费
            float? roomFeeAmount = 0;
            //消费
            float? consumeAmount = 0;
            float? cateringAmount = 0;
            //现金，银行卡，银商签，会员
            float? cashsetlAmount = 0;
            float? bankacsetlAmount = 0;
            //押金
            float? existDepositAmount = 0;
            float? unionsetlAmount = 0;
            float? memberDepositAmount = 0;
            float? memsetlAmount = 0;
            //挂账
            float? unitrcptAmount = 0;
            float? medircptAmount = 0;
            float? otherSettlementAmount = 0;
            float? personalTransferAmount = 0;
            float? accreceAmount = 0;
            float? fullBillAmount = 0;
            float? chequeAmount = 0;
            float? voucherAmount = 0;
            float? wxzfbAmount = 0;
            float? sharedRoomInAmount = 0;
            float? sharedRoomOutAmount = 0;
            float? thirdSettlementAmount = 0;
            var businessItem = null as string;
            accountsList.ForEach(a =>
            {
                businessItem = a._business_type;
                switch (businessItem)
                {
                    // These five room-fee codes count only as room fees. Consumption and room fees
                    // are combined at the end.
                    case "YW-SR-FF-QRZ":
                    case "YW-SR-FF-BRZ":
                    case "YW-SR-FF-ZD":
                    case "YW-SR-FF-FFZK":
                    case "YW-SR-FF-JCF":
                        roomFeeAmount = roundSum(roomFeeAmount, a._money);
                        break;
                    case "YW-SR-XF-KFB":
                    case "YW-SR-XF-PC":
                    case "YW-SR-XF-HY":
                    case "YW-SR-XF-DH":
                    case "YW-SR-XF-KL":
                    case "YW-SR-XF-QT":
                        consumeAmount = roundSum(consumeAmount, a._money);
                        break;
                    // Catering counts both in its own total and in consumption.
                    case "YW-SR-XF-CY"://餐饮
                        cateringAmount = roundSum(cateringAmount, a._money);
                        consumeAmount = roundSum(consumeAmount, a._money);
                        break;
                    // Cash and bank-card refunds reduce the same totals that deposits and receipts
                    // of those kinds raise. A 300 cash deposit followed by a 100 cash refund
                    // leaves cashsetlAmount at 200.
                    case "YW-JS-TK-XJ"://退款现金
                        cashsetlAmount = roundSum(cashsetlAmount, -a._money);
                        break;
                    case "YW-JS-TK-YHK"://退款银行卡
                        bankacsetlAmount = roundSum(bankacsetlAmount, -a._money);
                        break;
                    // Deposits count both toward their payment method and toward
                    // existDepositAmount. Union and member deposits only reach totals that are not
                    // part of receipts.
                    case "YW-JS-YJ-XJ"://押金现金
                        cashsetlAmount = roundSum(cashsetlAmount, a._money);
                        existDepositAmount = roundSum(existDepositAmount, a._money);
                        break;
                    case "YW-JS-YJ-YHK"://押金银行卡
                        bankacsetlAmount = roundSum(bankacsetlAmount, a._money);
                        existDepositAmount = roundSum(existDepositAmount, a._money);
                        break;
                    case "YW-JS-YJ-YSQ"://押金银商签
                        unionsetlAmount = roundSum(unionsetlAmount, a._money);
                        existDepositAmount = roundSum(existDepositAmount, a._money);
                        break;
                    case "YW-JS-YJ-HYDB"://押金会员
                        memberDepositAmount = roundSum(memberDepositAmount, a._money);
                        existDepositAmount = roundSum(existDepositAmount, a._money);
                        break;
                    case "YW-JS-SK-XJ"://收款现金
                        cashsetlAmount = roundSum(cashsetlAmount, a._money);
                        break;
                    case "YW-JS-SK-YHK"://收款银行卡
                        bankacsetlAmount = roundSum(bankacsetlAmount, a._money);
                        break;
                    case "YW-JS-SK-HYK"://收款会员卡
                        memsetlAmount = roundSum(memsetlAmount, a._money);
                        break;
                    // Unit, medical, GRR, GFR, MD, ZP and DJJ amounts each keep their own total
                    // and also feed otherSettlementAmount, which is part of receipts.
                    case "YW-JS-GZ-DW"://单位挂账
                        unitrcptAmount = roundSum(unitrcptAmount, a._money);
                        otherSettlementAmount = roundSum(otherSettlementAmount, a._money);
                        break;
                    case "YW-JS-GZ-ZJ"://医保挂账
                        medircptAmount = roundSum(medircptAmount, a._money);
                        otherSettlementAmount = roundSum(otherSettlementAmount, a._money);
                        break;
                    case "YW-JS-GZ-GRR":
                        accreceAmount = roundSum(accreceAmount, a._money);
                        otherSettlementAmount = roundSum(otherSettlementAmount, a._money);
                        break;
                    // GRC, GFC and THIRD amounts are not counted as receipts; they end up in
                    // otherReceivables instead.
                    case "YW-JS-GZ-GRC":
                        personalTransferAmount = roundSum(personalTransferAmount, a._money);
                        break;
                    case "YW-JS-GZ-GFR"://共房账
                        sharedRoomInAmount = roundSum(sharedRoomInAmount, a._money);
                        otherSettlementAmount = roundSum(otherSettlementAmount, a._money);
                        break;
                    case "YW-JS-GZ-GFC":
                        sharedRoomOutAmount = roundSum(sharedRoomOutAmount, a._money);
                        break;
                    case "YW-JS-MD":
                        fullBillAmount = roundSum(fullBillAmount, a._money);
                        otherSettlementAmount = roundSum(otherSettlementAmount, a._money);
                        break;
                    case "YW-JS-ZP":
                        chequeAmount = roundSum(chequeAmount, a._money);
                        otherSettlementAmount = roundSum(otherSettlementAmount, a._money);
                        break;
                    case "YW-JS-DJJ":
                        voucherAmount = roundSum(voucherAmount, a._money);
                        otherSettlementAmount = roundSum(otherSettlementAmount, a._money);
                        break;
                    case "YW-JS-GZ-THIRD"://第三方挂账
                        thirdSettlementAmount = roundSum(thirdSettlementAmount, a._money);
                        break;
                    // Any code not listed above lands here, whatever its prefix. YW-JS-TK codes
                    // subtract from both wxzfb and other settlement, and everything else adds to
                    // both. An unlisted SK code of 80 followed by an unlisted TK code of 30 leaves
                    // 50 in each.
                    default:
                        if (a._business_type.StartsWith("YW-JS-SK"))
                        {
                            wxzfbAmount = roundSum(wxzfbAmount, a._money);
                            otherSettlementAmount = roundSum(otherSettlementAmount, a._money);
                        }
                        else if (a._business_type.StartsWith("YW-JS-TK"))
                        {
                            wxzfbAmount = roundSum(wxzfbAmount, -a._money);
                            otherSettlementAmount = roundSum(otherSettlementAmount, -a._money);
                        }
                        else
                        {
                            wxzfbAmount = roundSum(wxzfbAmount, a._money);
                            otherSettlementAmount = roundSum(otherSettlementAmount, a._money);
                        }
                        break;
                }
            });
            // Total consumption is room fees plus consumption, including catering.
            float? zxf = roundSum(consumeAmount, roomFeeAmount);
            // Other receivables are personal transfers plus shared-room transfers out plus
            // third-party charges.
            float? otherReceivables = roundSum(personalTransferAmount + sharedRoomOutAmount, thirdSettlementAmount);
            // Total receipts are cash, bank card, member card and other settlements. The union and
            // member deposit totals are not included.
            float? zsk = roundSum(cashsetlAmount + bankacsetlAmount + memsetlAmount, otherSettlementAmount);
            // The balance is receipts minus consumption minus other receivables, and Ye stores its
            // negation. With 300 of consumption, 500 received in cash and nothing else, the
            // balance is 200 and Ye is -200.
            float? balance = roundSum(zsk - zxf, -otherReceivables);
            return new AccountStatistics()
            {
                Ff = roomFeeAmount,
                Sp = consumeAmount,
                Medi = medircptAmount,
                Unit = unitrcptAmount,
                ExistDeposit = existDepositAmount,
                Zxf = zxf,
                Zsk = zsk,
                Ye = -balance.Value,
                    OtherReceivables = otherReceivables
            };
        }
    }
}
