/*
 * Backs a team booking form. It holds the team record (_uTeam), its contacts and accounts, and the
 * option lists and selections the view binds to. Setting one of the three rate-kind flags reloads
 * CheckInStandardObc from a hotel or room service lookup. It then reselects the entry whose code
 * equals the team's stored _standard, so _uTeam must be assigned before any flag is set or any
 * lazily built list is first read. MarketType and HousePlanObc build their fixed option lists on
 * first read and seed their selections there, and _OrderBelongs derives its text from the team's
 * member and unit account numbers.
 */
using Common;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.RoomService;
using Model.UserModels;
using Model.UserService;
using System.Collections.ObjectModel;
using System.Linq;


using ServiceConnect = Model.ServiceConnect;
namespace RoomManager.Bussiness 
{
    public class TeamBusModel:ModelsBase
    {
        //普通标准房
        private bool _normalStandard = true;

        /// <summary>
        /// Unlike the other two flags, this setter reloads the standard rate list whether the new
        /// value is true or false, and it does not clear the other flags.
        /// </summary>
        public bool NormalStandard
        {
            get { return _normalStandard; }
            set
            {
                _normalStandard = value;
                RaisePropertyChanged("NormalStandard");

                // Cleared before refilling so entries from the previous rate kind never mix with
                // the new ones.
                CheckInStandardObc.Clear();
                var dtNormal = ServiceConnect.HotelConnect.SearchHStandard(new THStandard());

                foreach (THStandard item in dtNormal)
                {
                    CheckInStandard standardModel = new CheckInStandard()
                    {
                        StandardCode = item._standard_code,
                        StandardName = item._standard_name,
                        OutTime = item._out_time
                    };
                    CheckInStandardObc.Add(standardModel);
                }

                // Reselects only when the lookup returned rows. FirstOrDefault yields null when no
                // code matches _tuteam._standard, and the SelectCheckInStandard getter then
                // returns a fresh empty CheckInStandard instead of null.
                if (CheckInStandardObc.Count > 0)
                {
                    SelectCheckInStandard = (from s in CheckInStandardObc
                                             where s.StandardCode == _tuteam._standard
                                             select s).FirstOrDefault();
                }

            }
        }
        //特惠房
        private bool _preferentialStandard;

        public bool PreferentialStandard
        {
            get { return _preferentialStandard; }
            set
            {
                _preferentialStandard = value;
                RaisePropertyChanged("PreferentialStandard");
                // The list is reloaded only when the flag turns on; setting it to false just
                // stores the value and leaves the current list in place.
                if (PreferentialStandard)
                {
                    // Writes the other flags' backing fields directly, bypassing their setters, so
                    // their lists are not reloaded and no change notification is raised for them.
                    _normalStandard = false;
                    _hourStandard = false;

                    CheckInStandardObc.Clear();
                    var dtPF = ServiceConnect.RoomConnect.SearchRSpecialRoom(new TRSpecialRoom());

                    foreach (TRSpecialRoom item in dtPF)
                    {
                        // Special-offer plans map their plan code and plan name onto the shared
                        // CheckInStandard shape and fill OutTime as standard rates do.
                        CheckInStandard standardModel = new CheckInStandard()
                        {
                            StandardCode = item._plan_code,
                            StandardName = item._planname,
                            OutTime = item._out_time
                        };
                        CheckInStandardObc.Add(standardModel);
                    }
                    if (CheckInStandardObc.Count > 0)
                    {
                        SelectCheckInStandard = (from s in CheckInStandardObc
                                                 where s.StandardCode == _tuteam._standard
                                                 select s).FirstOrDefault();
                    }
                }
            }
        }
        //钟点房
        private bool _hourStandard;

        public bool HourStandard
        {
            get { return _hourStandard; }
            set {
                _hourStandard = value;
                RaisePropertyChanged("HourStandard");

                if (HourStandard)
                {
                    _normalStandard = false;
                    _preferentialStandard = false;

                    CheckInStandardObc.Clear();
                    var dt = ServiceConnect.RoomConnect.SearchRHourRoom(new TRHourRoom());

                    foreach (TRHourRoom item in dt)
                    {
                        // Hourly rooms fill TimeLength instead of OutTime, so OutTime keeps its
                        // default for entries loaded here.
                        CheckInStandard standardModel = new CheckInStandard()
                        {
                            StandardCode = item._z_code,
                            StandardName = item._z_name,
                            TimeLength = item._time_length
                        };
                        CheckInStandardObc.Add(standardModel);
                    }

                    if (CheckInStandardObc.Count > 0)
                    {
                        SelectCheckInStandard = (from s in CheckInStandardObc
                                                 where s.StandardCode == _tuteam._standard
                                                 select s).FirstOrDefault();
                    }

                }
            }
        }
        //市场类型
        private ObservableCollection<string> _marketType;
        public ObservableCollection<string> MarketType
        {
            get
            {
                // Built once, on first read; later reads return the same collection.
                if (_marketType == null)
                {
                    _marketType = new ObservableCollection<string>();

                    _marketType.Add(Constants.SK);
                    _marketType.Add(Constants.BRSK);
                    _marketType.Add(Constants.DW);
                    _marketType.Add(Constants.HY);
                    _marketType.Add(Constants.RZSCFL3);

                    // Seeds the selection straight into the backing field, so no SelectMarketType
                    // notification fires. The query reads MarketType again, but the field is
                    // already assigned, so that inner read returns at once without rebuilding. If
                    // the team's market type is not one of the five entries, the selection is
                    // null.
                    _selectMarketType = (from m in MarketType
                                         where m == _tuteam._market_type
                                         select m).FirstOrDefault();
                }
                return _marketType;
            }
            set
            {
                _marketType = value;
                RaisePropertyChanged("MarketType");
            }
        }

        private string _selectMarketType;

        public string SelectMarketType
        {
            get { return _selectMarketType; }
            set
            {
                _selectMarketType = value;
                RaisePropertyChanged("SelectMarketType");
            }

        }      

        //选中的价格选单
        private CheckInStandard _selectCheckInStandard;

        public CheckInStandard SelectCheckInStandard
        {
            // Never returns null: a missing selection is replaced by a new empty CheckInStandard,
            // which the getter also stores.
            get { return _selectCheckInStandard ?? (_selectCheckInStandard = new CheckInStandard()); }
            set
            {
                _selectCheckInStandard = value;
                RaisePropertyChanged("SelectCheckInStandard");
            }
        }
        private string _fullprice;
        public string FullPrice
        {
            get { return _fullprice; }
            set
            { 
                _fullprice = value; 
                RaisePropertyChanged("FullPrice");
            
            }
        }
        //订单类型
        private string _orderbelongs;
        public string _OrderBelongs
        {
            get
            {
                // A member number takes precedence over a unit account number; for example, with
                // both filled the result is "会员". When both are blank, the last stored value is
                // returned, whether it was set through the setter or derived on an earlier read.
                if (!string.IsNullOrWhiteSpace(_tuteam._menber_no))
                {
                    _orderbelongs = "会员";
                }
                else if (!string.IsNullOrWhiteSpace(_tuteam._unit_acc_no))
                {
                    _orderbelongs = "协议单位";
                }

                return _orderbelongs;
            }
            set
            {
                _orderbelongs = value;
                RaisePropertyChanged("_OrderBelongs");
            }
           
        }



        private ObservableCollection<string> _housePlanObc;

        public ObservableCollection<string> HousePlanObc
        {
            get {

                if (_housePlanObc == null)
                {
                    _housePlanObc = new ObservableCollection<string>();
                    _housePlanObc.Add(Constants.FJFASK);
                    _housePlanObc.Add(Constants.FJFASGFJ);
                    
                   
                }
                // Runs on every read, not only on creation. Each read resets the selection to the
                // first plan and overwrites any choice made through SelectHousePlan, without
                // raising a change notification.
                if (_housePlanObc.Count > 0)
                {
                    _selectHousePlan = _housePlanObc[0];
                }

               return _housePlanObc; }
            set
            {
                _housePlanObc = value;
                RaisePropertyChanged("HousePlanObc");
            
            
            }
        }
        private string _selectHousePlan;

        public string SelectHousePlan
        {
            get { return _selectHousePlan; }
            set { _selectHousePlan = value; 
            RaisePropertyChanged("SelectHousePlan");
            }
        }
        //房价计划
        private ObservableCollection<CheckInStandard> _checkInStandardObc;
        /// <summary>
        /// 房价计划选单
        /// </summary>
        public ObservableCollection<CheckInStandard> CheckInStandardObc
        {
            // Created lazily so the rate-flag setters can clear and fill it without a null check.
            get { return _checkInStandardObc ?? (_checkInStandardObc = new ObservableCollection<CheckInStandard>()); }
            set
            {
                _checkInStandardObc = value;
                RaisePropertyChanged("CheckInStandardObc");
            }
        }

        //单位信息
        private TUTeamModel _tuteam;

        public TUTeamModel _uTeam
        {
            get { return _tuteam; }
            set { _tuteam = value;
            RaisePropertyChanged("_uTeam");
            }
        }
        //订单联系人
        private ObservableCollection<OrderRelaModel> _orderrela;

        public ObservableCollection<OrderRelaModel> _OrderRela
        {
            // Unlike Actouns, this collection is not created on demand and stays null until
            // assigned.
            get { return _orderrela; }
            set { _orderrela = value;
            RaisePropertyChanged("_OrderRela");
            }
        }
        private ObservableCollection<Accounts> _accounts;
        public ObservableCollection<Accounts> Actouns
        {
            get
            {
                // Created on first read so bindings always see a collection.
                if (_accounts == null)
                {
                    _accounts = new ObservableCollection<Accounts>();
                }
                return _accounts;
            }
            set { _accounts = value;
            RaisePropertyChanged("Actouns");
            }
        }



    }
}
