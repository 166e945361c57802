/*
 * Builds the report catalogue for the reception report centre. A fixed list of 45 report entries
 * is created once, split into one bound collection per report type plus a common-report
 * collection, and kept whole for searching. Construction runs Init, which settles the hotel the
 * reports are for: a user with a hotel code is pinned to it, and a user without one gets the first
 * hotel HotelConnect returns and can switch through the SelectHotel dialog; a code settled either
 * way is written to CommonEnums.ReportHotelCode. ExecQuery searches the full list by name or code
 * fragment, recolours matches and toggles the visibility properties of the result panel. Clicking
 * an entry sends its name through the MVVM Light Messenger, tagged with a handler token chosen
 * from the navigation module currently checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model.HotelService;
using Common.ViewModelBase;
using Common;
using Common.CommonViewModel;
using Common.CommonView;
using Telerik.Windows.Controls;
using System.Collections.ObjectModel;
using Model.HotelModels;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.Docking;
using Common.Utils;
using System.Windows.Ink;
using Model.ServiceConnect;
using GalaSoft.MvvmLight.Messaging;

namespace Reception.ViewModel
{
    /// <summary>
    /// Bound properties notify through RaisePropertyChanged inherited from BaseViewModel;
    /// DataSource is the exception and raises nothing.
    /// </summary>
    public class ReportCenterVM : BaseViewModel
    {
        #region 变量
        /// <summary>
        /// Unity container kept for OpenReport, which resolves the current navigation module list
        /// from it by name.
        /// </summary>
        private IUnityContainer _container;
        private IRegionManager _regionManager;

        #endregion

        #region 返回报表文件描述
        /// <summary>
        /// Geometry string assigned as PathData to every entry in GetDataSource, so all entries
        /// carry the same shape and ExecQuery varies only their PathFillBrush.
        /// </summary>
        private string data = "M40,17.895C40,19.058,39.132,20,38.062,20H1.938C0.868,20,0,19.058,0,17.895V2.105C0,0.942,0.868,0,1.938,0 h36.123C39.132,0,40,0.942,40,2.105V17.895z";  
        #endregion

        /// <summary>
        /// Both injected services are stored before Init runs; Init itself uses neither, only
        /// OpenReport later reads the container.
        /// </summary>
        public ReportCenterVM(IUnityContainer container, IRegionManager regionManager)
        {
            _container = container;
            _regionManager = regionManager;
            Init();
        }
        /// <summary>
        /// Settles the report hotel, then loads the catalogue. The hotel branch also decides the
        /// hotel-picker link: it is collapsed for a user bound to a hotel and visible for a user
        /// without one.
        /// </summary>
        private void Init()
        {
            #region 显示当前的酒店情况
            // The logged-in user decides which branch runs, so this must be called after login has
            // set User.
            THUser user = User.GetUser();
            // Criteria object with no properties set, passed as is to SearchHHotelList; only the
            // first hotel returned is used.
            THHotel t = new THHotel()
            {

            };
            // A null or empty hotel code on the user selects the picker branch.
            if (string.IsNullOrEmpty(user._hotel_code))
            {
                IsLinkVisibility = Visibility.Visible;
                // FirstOrDefault yields null when the search returns no hotels, which the guard
                // below handles.
                THHotel entity = HotelConnect.SearchHHotelList(t).FirstOrDefault();
                // If no hotel comes back, HotelCode and HotelName stay null and
                // CommonEnums.ReportHotelCode is not written here. Assigning through the HotelCode
                // property rather than its field also copies the code into
                // CommonEnums.ReportHotelCode via the setter.
                if (entity != null && this.HotelCode == null)
                {
                    HotelCode = entity._hotel_code;
                    HotelName = entity._name;
                }
            }
            else
            {
                IsLinkVisibility = Visibility.Collapsed;
                // Written straight to the shared static instead of through HotelCode, so in this
                // branch HotelCode and HotelName stay null and anything bound to them shows no
                // hotel.
                CommonEnums.ReportHotelCode = user._hotel_code;
            }
            #endregion

            // The catalogue does not depend on the hotel: GetDataSource builds the same 45 entries
            // whichever branch ran above.
            LoadReportList();
        }

        /// <summary>
        /// Builds the catalogue once and fans it out: DataSource keeps the full list for searching,
        /// and each per-type property gets its own filtered collection whose setter raises change
        /// notification so bound lists refresh.
        /// </summary>
        private void LoadReportList()
        {
            // One list feeds every filter below, so DataSource and the type lists hold the same
            // ReportModel objects.
            List<ReportModel> current = GetDataSource();
            // DataSource raises no change notification; that is enough here because only ExecQuery
            // reads it.
            DataSource = current; 
            // Common overlaps with the type lists: A001 is Common and Business, so it lands in
            // both CommonRptList and BusinessRptList. With the current data this holds 18 entries:
            // A001-A006, B001-B004, C011-C016 and D001-D002.
            CommonRptList = GetCommonRptList(current);
            // Every entry has exactly one RptType, so the nine type lists split the 45 entries
            // without overlap: Business 6, Shift 4, Analysis 17, Seal 2, Account 5, Member 2, Medi
            // 3, Unit 4, GOODS 2.
            BusinessRptList = GetBusinessRptList(current);
            ShiftRptList = GetShiftRptList(current);
            AnalysisRptList = GetAnalysisRptList(current);
            SealRptList = GetSealRptList(current);
            AccountRptList = GetAccountRptList(current);
            MemberRptList = GetMemberRptList(current);
            MediRptList = GetMediRptList(current);
            UnitRptList = GetUnitRptList(current);
            GoodsRptList = GetGoodsRptList(current);
        }

        /// <summary>
        /// Each per-type filter below has the same shape: a Where on one RptType value, turned into
        /// a new ObservableCollection so it can be assigned to its bound property and replace the
        /// previous instance.
        /// </summary>
        private ObservableCollection<ReportModel> GetGoodsRptList(List<ReportModel> source)
        {
            return source.Where(x => x.RptType == RptType.GOODS).ToObservableCollection();
        }

        private ObservableCollection<ReportModel> GetUnitRptList(List<ReportModel> source)
        {
            return source.Where(x => x.RptType == RptType.Unit).ToObservableCollection();
        }

        private ObservableCollection<ReportModel> GetMediRptList(List<ReportModel> source)
        {
            return source.Where(x => x.RptType == RptType.Medi).ToObservableCollection();
        }

        private ObservableCollection<ReportModel> GetMemberRptList(List<ReportModel> source)
        {
            return source.Where(x => x.RptType == RptType.Member).ToObservableCollection();
        }

        private ObservableCollection<ReportModel> GetAccountRptList(List<ReportModel> source)
        {
            return source.Where(x => x.RptType == RptType.Account).ToObservableCollection();
        }

        private ObservableCollection<ReportModel> GetSealRptList(List<ReportModel> source)
        {
            return source.Where(x => x.RptType == RptType.Seal).ToObservableCollection();
        }

        private ObservableCollection<ReportModel> GetAnalysisRptList(List<ReportModel> source)
        {
            return source.Where(x => x.RptType == RptType.Analysis).ToObservableCollection();
        }

        private ObservableCollection<ReportModel> GetShiftRptList(List<ReportModel> source)
        {
            return source.Where(x => x.RptType == RptType.Shift).ToObservableCollection();
        }

        private ObservableCollection<ReportModel> GetBusinessRptList(List<ReportModel> source)
        {
            return source.Where(x => x.RptType == RptType.Business).ToObservableCollection();
        }

        /// <summary>
        /// Filters by RptCategory instead of RptType and takes both Common and Group. No entry in
        /// GetDataSource uses Group, so today only Common entries match; a Group entry added later
        /// would appear here as well.
        /// </summary>
        private ObservableCollection<ReportModel> GetCommonRptList(List<ReportModel> source)
        {
            return source.Where(x => x.RptCategory == RptCategory.Common || x.RptCategory == RptCategory.Group).ToObservableCollection();
        }

        /// <summary>
        /// Returns a new list on every call, so separate calls never share ReportModel instances.
        /// Codes use one letter per type (A Business, B Shift, C Analysis, D Seal, E Account, F
        /// Member, G Medi, H Unit, I GOODS) plus a three-digit counter. ExecQuery matches
        /// upper-cased input against these codes, so they must stay upper case. Category is set per
        /// entry and does not follow the letter: C011-C016 are Common while the other C codes are
        /// Store.
        /// </summary>
        private List<ReportModel> GetDataSource()
        {
            return new List<ReportModel>()
            {
                #region 酒店公共
                new ReportModel {
                    // RdlxName and RptDesc are null on every entry; OpenReport sends RptName, not
                    // RptCode or RdlxName, so the name is what identifies a report when it is
                    // opened.
                    RptCategory = RptCategory.Common,
                    RptType = RptType.Business,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "A001",
                    RptName = "营业日报",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Common,
                    RptType = RptType.Business,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "A002",
                    RptName = "营业月报",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Common,
                    RptType = RptType.Business,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "A003",
                    RptName = "营业时间段报表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Common,
                    RptType = RptType.Business,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "A004",
                    RptName = "经理日报",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Common,
                    RptType = RptType.Business,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "A005",
                    RptName = "现金流明细表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Common,
                    RptType = RptType.Business,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "A006",
                    RptName = "营业年报",
                    PathData = data
                },

                new ReportModel {
                    RptCategory = RptCategory.Common,
                    RptType = RptType.Shift,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "B001",
                    RptName = "交班明细表(已结-按项目)",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Common,
                    RptType = RptType.Shift,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "B002",
                    RptName = "交班明细表(已结-按订单)",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Common,
                    RptType = RptType.Shift,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "B003",
                    RptName = "交班明细表(发生-按项目)",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Common,
                    RptType = RptType.Shift,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "B004",
                    RptName = "交班明细表(发生-按订单)",
                    PathData = data
                },

                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Analysis,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "C001",
                    RptName = "房扫业绩明细表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Analysis,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "C002",
                    RptName = "房扫业绩汇总表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Analysis,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "C003",
                    RptName = "销售员-会员业绩明细表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Analysis,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "C004",
                    RptName = "销售员-会员业绩汇总表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Analysis,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "C005",
                    RptName = "销售员-单位业绩明细表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Analysis,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "C006",
                    RptName = "销售员-单位业绩汇总表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Analysis,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "C007",
                    RptName = "销售员-中介业绩明细表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Analysis,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "C008",
                    RptName = "销售员-中介业绩汇总表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Analysis,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "C009",
                    RptName = "前台业绩明细表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Analysis,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "C010",
                    RptName = "前台业绩汇总表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Common,
                    RptType = RptType.Analysis,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "C011",
                    RptName = "入住分析表(按客源)",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Common,
                    RptType = RptType.Analysis,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "C012",
                    RptName = "入住分析表(按房型)",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Common,
                    RptType = RptType.Analysis,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "C013",
                    RptName = "入住分析表(按入住标准)",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Common,
                    RptType = RptType.Analysis,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "C014",
                    RptName = "会员入住分析表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Common,
                    RptType = RptType.Analysis,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "C015",
                    RptName = "单位入住分析表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Common,
                    RptType = RptType.Analysis,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "C016",
                    RptName = "中介入住分析表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Analysis,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "C017",
                    RptName = "销售员业绩汇总表",
                    PathData = data
                },

                new ReportModel {
                    RptCategory = RptCategory.Common,
                    RptType = RptType.Seal,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "D001",
                    RptName = "异动报表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Common,
                    RptType = RptType.Seal,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "D002",
                    RptName = "冲调报表",
                    PathData = data
                },

                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Account,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "E001",
                    RptName = "结账汇总表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Account,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "E002",
                    RptName = "结账汇总表-自定义类明细",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Account,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "E003",
                    RptName = "结账明细表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Account,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "E004",
                    RptName = "应收日报",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Account,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "E005",
                    RptName = "前台结算明细表",
                    PathData = data
                },

                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Member,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "F001",
                    RptName = "会员消费排行表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Member,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "F002",
                    RptName = "会员结算月报",
                    PathData = data
                },

                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Medi,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "G001",
                    RptName = "中介消费汇总表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Medi,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "G002",
                    RptName = "中介挂账汇总表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Medi,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "G003",
                    RptName = "中介挂账明细表",
                    PathData = data
                },

                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Unit,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "H001",
                    RptName = "单位消费汇总表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Unit,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "H002",
                    RptName = "单位挂账汇总表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Unit,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "H003",
                    RptName = "单位挂账明细表",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.Unit,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "H004",
                    RptName = "单位业绩汇总表",
                    PathData = data
                },

                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.GOODS,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "I001",
                    RptName = "商品销售汇总",
                    PathData = data
                },
                new ReportModel {
                    RptCategory = RptCategory.Store,
                    RptType = RptType.GOODS,
                    RdlxName = null,
                    RptDesc = null,
                    RptCode = "I002",
                    RptName = "商品销售明细",
                    PathData = data
                },
                #endregion
            };
        }
        #region 属性绑定
        /// <summary>
        /// Full catalogue searched by ExecQuery; starts empty and is filled once by LoadReportList.
        /// </summary>
        private List<ReportModel> _DataSource = new List<ReportModel>();
        public List<ReportModel> DataSource
        {
            get { return _DataSource; }
            set { _DataSource = value; }
        }
        /// <summary>
        /// Starts empty. ExecQuery first clears this instance and then replaces it with a new
        /// collection, so a binding must follow the property rather than hold on to the first
        /// collection.
        /// </summary>
        private ObservableCollection<ReportModel> _SearchResultList = new ObservableCollection<ReportModel>();
        public ObservableCollection<ReportModel> SearchResultList
        {
            get { return _SearchResultList; }
            set
            {
                _SearchResultList = value;
                RaisePropertyChanged("SearchResultList");
            }
        }

        private ObservableCollection<ReportModel> _CommonRptList = new ObservableCollection<ReportModel>();
        public ObservableCollection<ReportModel> CommonRptList
        {
            get { return _CommonRptList; }
            set
            {
                _CommonRptList = value;
                RaisePropertyChanged("CommonRptList");
            }
        }

        private ObservableCollection<ReportModel> _BusinessRptList = new ObservableCollection<ReportModel>();
        public ObservableCollection<ReportModel> BusinessRptList
        {
            get { return _BusinessRptList; }
            set
            {
                _BusinessRptList = value;
                RaisePropertyChanged("BusinessRptList");
            }
        }

        private ObservableCollection<ReportModel> _ShiftRptList = new ObservableCollection<ReportModel>();
        public ObservableCollection<ReportModel> ShiftRptList
        {
            get { return _ShiftRptList; }
            set
            {
                _ShiftRptList = value;
                RaisePropertyChanged("ShiftRptList ");
            }
        }

        private ObservableCollection<ReportModel> _AnalysisRptList = new ObservableCollection<ReportModel>();
        public ObservableCollection<ReportModel> AnalysisRptList
        {
            get { return _AnalysisRptList; }
            set
            {
                _AnalysisRptList = value;
                RaisePropertyChanged("AnalysisRptList");
            }
        }

        private ObservableCollection<ReportModel> _SealRptList = new ObservableCollection<ReportModel>();
        public ObservableCollection<ReportModel> SealRptList
        {
            get { return _SealRptList; }
            set
            {
                _SealRptList = value;
                RaisePropertyChanged("SealRptList");
            }
        }

        private ObservableCollection<ReportModel> _AccountRptList = new ObservableCollection<ReportModel>();
        public ObservableCollection<ReportModel> AccountRptList
        {
            get { return _AccountRptList; }
            set
            {
                _AccountRptList = value;
                RaisePropertyChanged("AccountRptList");
            }
        }

        private ObservableCollection<ReportModel> _MemberRptList = new ObservableCollection<ReportModel>();
        public ObservableCollection<ReportModel> MemberRptList
        {
            get { return _MemberRptList; }
            set
            {
                _MemberRptList = value;
                RaisePropertyChanged("MemberRptList");
            }
        }

        private ObservableCollection<ReportModel> _MediRptListt = new ObservableCollection<ReportModel>();
        public ObservableCollection<ReportModel> MediRptList
        {
            get { return _MediRptListt; }
            set
            {
                _MediRptListt = value;
                RaisePropertyChanged("MediRptList");
            }
        }

        private ObservableCollection<ReportModel> _UnitRptList = new ObservableCollection<ReportModel>();
        public ObservableCollection<ReportModel> UnitRptList
        {
            get { return _UnitRptList; }
            set
            {
                _UnitRptList = value;
                RaisePropertyChanged("UnitRptList");
            }
        }

        private ObservableCollection<ReportModel> _GoodsRptList = new ObservableCollection<ReportModel>();
        public ObservableCollection<ReportModel> GoodsRptList
        {
            get { return _GoodsRptList; }
            set
            {
                _GoodsRptList = value;
                RaisePropertyChanged("GoodsRptList");
            }
        }




        /// <summary>
        /// Search text typed by the user; ExecQuery trims and upper-cases it before matching, and a
        /// null, empty or whitespace value hides the result panel.
        /// </summary>
        private string _ReportNameCondition;
        public string ReportNameCondition
        {
            get { return _ReportNameCondition; }
            set
            {
                _ReportNameCondition = value;
                RaisePropertyChanged("ReportNameCondition");
            }
        }

        /// <summary>
        /// Code of the hotel the reports run for; set by Init when the user has no hotel code, and
        /// by ExecSelectHotel.
        /// </summary>
        private string _HotelCode;
        public string HotelCode
        {
            get { return _HotelCode; }
            set
            {
                _HotelCode = value;
                RaisePropertyChanged("HotelCode");
                // Every assignment, null included, mirrors the code into the static
                // CommonEnums.ReportHotelCode, so the chosen hotel is shared with anything that
                // reads that static.
                CommonEnums.ReportHotelCode = _HotelCode;
            }
        }

        private string _HotelName;
        public string HotelName
        {
            get { return _HotelName; }
            set
            {
                _HotelName = value;
                RaisePropertyChanged("HotelName");
            }
        }

        /// <summary>
        /// Collapsed by default; Init sets it explicitly in both of its branches.
        /// </summary>
        private Visibility _IsLinkVisibility = Visibility.Collapsed;
        public Visibility IsLinkVisibility
        {
            get { return _IsLinkVisibility; }
            set
            {
                _IsLinkVisibility = value;
                RaisePropertyChanged("IsLinkVisibility");
            }
        }

        private ReportModel _SelectedReportItem;
        public  ReportModel SelectedReportItem
        {
            get { return _SelectedReportItem; }
            set
            {
                _SelectedReportItem = value;
                RaisePropertyChanged("SelectedReportItem");
            }
        }

        /// <summary>
        /// ResultVisibility and NoResultVisibility are always set as an opposite pair by ExecQuery
        /// after a non-blank search: one shows the matches, the other the no-result state.
        /// </summary>
        private Visibility _ResultVisibility = Visibility.Collapsed;
        public Visibility ResultVisibility
        {
            get { return _ResultVisibility; }
            set
            {
                _ResultVisibility = value;
                RaisePropertyChanged("ResultVisibility");
            }
        }

        private Visibility _NoResultVisibility = Visibility.Collapsed;
        public Visibility NoResultVisibility
        {
            get { return _NoResultVisibility; }
            set
            {
                _NoResultVisibility = value;
                RaisePropertyChanged("NoResultVisibility");
            }
        }

        /// <summary>
        /// Shows or hides the whole search panel; only a blank search collapses it again.
        /// </summary>
        private Visibility _ResultPanelVisibility = Visibility.Collapsed;
        public Visibility ResultPanelVisibility
        {
            get { return _ResultPanelVisibility; }
            set
            {
                _ResultPanelVisibility = value;
                RaisePropertyChanged("ResultPanelVisibility");
            }
        }
       #endregion

        #region 命令
       /// <summary>
       /// Each read builds a new DelegateCommand; CanExecSelectHotel always returns true, so the
       /// command is never disabled.
       /// </summary>
       public Microsoft.Practices.Prism.Commands.DelegateCommand SelectHotelCommand
        {
            get { return new Microsoft.Practices.Prism.Commands.DelegateCommand(ExecSelectHotel, CanExecSelectHotel); }
        }

       /// <summary>
       /// Lets the user pick another hotel; the choice only takes effect when the dialog leaves a
       /// hotel with a non-null code in its view model.
       /// </summary>
       private void ExecSelectHotel()
       {
            SelectHotel selectHotelWin = new SelectHotel();
            // ShowDialog blocks until the picker closes, so the DataContext read below sees the
            // final selection.
            selectHotelWin.ShowDialog();

            if (selectHotelWin != null)
            {
                // The dialog's view model is read through DataContext; any other type yields null
                // and nothing changes.
                var vm = selectHotelWin.DataContext as SelectHotelVm;

                // Only a non-null hotel code is applied; otherwise HotelCode, HotelName and
                // CommonEnums.ReportHotelCode keep their current values.
                if (vm != null && vm.SelectHotel._hotel_code != null)
                {
                    HotelCode = vm.SelectHotel._hotel_code;
                    HotelName = vm.SelectHotel._name;
                }
            }
       }
       private bool CanExecSelectHotel()
       {
           return true;
       }

       /// <summary>
       /// Each read builds a new DelegateCommand bound to ExecQuery; CanExecQuery always returns
       /// true.
       /// </summary>
       public Microsoft.Practices.Prism.Commands.DelegateCommand QueryCommand
        {
            get { return new Microsoft.Practices.Prism.Commands.DelegateCommand(ExecQuery, CanExecQuery); }
        }

        

       /// <summary>
       /// Searches DataSource in order: restore the brush of the previous matches, clear them, show
       /// the panel, then either hide it again for blank input or filter, colour the new matches
       /// green and pick between the result and no-result views.
       /// </summary>
       private void ExecQuery()
       {
           // Previous matches were taken from DataSource, so their brush is restored to #006EB4
           // before Clear drops them; without this, earlier matches would keep the green set below
           // in later searches.
           SearchResultList.ToList().ForEach(x =>
           {
               x.PathFillBrush = new SolidColorBrush((Color)(ColorConverter.ConvertFromString("#006EB4")));
           });
           // Clears the current collection in place, so a bound list empties even when the method
           // returns early below.
           SearchResultList.Clear();
           // Shown first and hidden again only for blank input, so every non-blank search ends
           // with the panel visible.
           ResultPanelVisibility = Visibility.Visible;
           if (string.IsNullOrWhiteSpace(ReportNameCondition))
           {
               ResultPanelVisibility = Visibility.Collapsed;
               return;
           }

           // Matches RptName or RptCode with ordinal, case-sensitive Contains. Upper-casing the
           // trimmed input lets lower-case code searches hit: " b00 " becomes "B00" and matches
           // B001-B004. ToUpper leaves Chinese text unchanged, so a name fragment such as 交班
           // matches the same four shift reports.
           List<ReportModel> list = DataSource.Where(x => x.RptName.Contains(ReportNameCondition.Trim().ToUpper()) || x.RptCode.Contains(ReportNameCondition.Trim().ToUpper())).ToList();
           // Green fill marks the matches; the reset at the top of the next search undoes it.
           list.ForEach(x =>
           {
               x.PathFillBrush = new SolidColorBrush(Colors.Green);
           });
           // Replaces the collection instance and raises SearchResultList, so bindings move to the
           // new list.
           SearchResultList = list.ToObservableCollection<ReportModel>();
           // Zero matches shows the no-result state; ResultPanelVisibility stays Visible so that
           // state is on screen.
           if (SearchResultList == null || SearchResultList.Count == 0)
           {
               ResultVisibility = Visibility.Collapsed;
               NoResultVisibility = Visibility.Visible;
               return;
           }
           // At least one match: show the result list and hide the no-result state.
           ResultVisibility = Visibility.Visible;
           NoResultVisibility = Visibility.Collapsed;
       }
       private bool CanExecQuery()
       {
           return true;
       }

        /// <summary>
        /// Each read builds a new DelegateCommand that receives the clicked item as an untyped
        /// parameter.
        /// </summary>
        public DelegateCommand<object> ClickReportItemCommand
        {
            get { return new DelegateCommand<object>(ExecClickReportItem, CanExecClickReportItem); }
        }

        /// <summary>
        /// Casts the command parameter back to ReportModel and opens the report by that item's
        /// name.
        /// </summary>
        private void ExecClickReportItem(object o)
        {
            ReportModel item = o as ReportModel;
            // The report is opened by display name, so RptName is what the message receiver gets.
            OpenReport(item.RptName);
        }

        /// <summary>
        /// Picks the message token from the navigation module currently checked. Constants.QTYY,
        /// Constants.CWGL, Constants.YXGL, Constants.FWGL and the literal 报表中心 each map to their
        /// own AddTabItemHandle token; a module name matching none of them sends nothing.
        /// </summary>
        private void OpenReport(string reportName)
        {
            // Resolved from the container as a named registration under Constants.CURRENT_MODULE,
            // so the list shared by the navigation code is read here, not a new one.
            ObservableCollection<NavigtionHeaderModel> navModelList = _container.Resolve<ObservableCollection<NavigtionHeaderModel>>(Constants.CURRENT_MODULE);
            // The first entry with IsCheck set decides the target module.
            NavigtionHeaderModel navModel = navModelList.FirstOrDefault(x => x.IsCheck);
            // The constant is put first in Equals, so a null ModelName fails the comparison
            // instead of throwing.
            if (Constants.QTYY.Equals(navModel.ModelName))
            {
                OpenTabItem(reportName, "AddTabItemHandleQT");
            }

            else if (Constants.CWGL.Equals(navModel.ModelName))
            {
                OpenTabItem(reportName, "AddTabItemHandleFinance");
            }
            else if (Constants.YXGL.Equals(navModel.ModelName))
            {
                OpenTabItem(reportName, "AddTabItemHandleMarket");
            }
            else if (Constants.FWGL.Equals(navModel.ModelName))
            {
                OpenTabItem(reportName, "AddTabItemHandleRooms");
            }
            else if ("报表中心".Equals(navModel.ModelName))
            {
                // This module name is a literal rather than a Constants member, so ModelName must
                // equal this exact string.
                OpenTabItem(reportName, "AddTabItemHandleReport");
            }
        }

        /// <summary>
        /// Wraps the report name as the message Content and the token as its Notification string;
        /// MVVM Light hands it to recipients registered for NotificationMessage&lt;string&gt;, and
        /// the Notification string is what lets a recipient tell which tab handler the message
        /// targets.
        /// </summary>
        void OpenTabItem(string reportName, string cmdString)
        {
            Messenger.Default.Send(new NotificationMessage<string>(reportName, cmdString));
        }



       /// <summary>
       /// Always true, so clicks on report items are never blocked by CanExecute.
       /// </summary>
       private bool CanExecClickReportItem(object o)
       {
           return true;
       }

        #endregion
    }
}
