/*
 * Drives a paged search of intermediary account entries with settled and unsettled totals, and
 * exports the search result to Excel. Refresh runs on a background loader. It rebuilds the shared
 * paramDic from the filter properties and lets CalcBuydate add a creation-time range from the
 * selected preset. It then queries one page and requests the totals with the same dictionary.
 * IsBusy is set before loading and cleared in the completion callback. The export reads paramDic
 * as the last Refresh left it, so it uses the filters of the most recent search, not the current
 * field values.
 */
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Common;
using Common.Utils;
using Common.ViewModelBase;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using System.Linq;
using Constants = Common.Constants;

namespace CustomerManagement.ViewModel
{
    public class IntermediaryAccountQueryViewModel : BaseViewModel, INotifyPropertyChanged
    {
        private IUnityContainer _unity;
        private IRegionManager _region;
        /// <summary>
        /// Filter set shared by Refresh, the totals query and the export; every Refresh replaces it
        /// with a new dictionary.
        /// </summary>
        private Dictionary<object, object> paramDic;
        private DataPage<UnitAccountQueryModel> _page;
        private DateTime? orderstartime;
        private DateTime? orderendtime;
        private ObservableCollection<TUMedi> medilist;
        private TUMedi mediitem;
        private ObservableCollection<UnitAccountQueryModel> unaccountlist;
        private UnitAccountQueryModel unaccountitem;
        private string roomno;
        private string ordername;
        private ObservableCollection<OrderInquiryDate> orderdateList;
        private OrderInquiryDate selectOrderDate;
        private DateTime? _begindatetime;
        private DateTime? _enddatetime;
        private ObservableCollection<string> auditlist;
        private string audititem;
        private decimal? _sumSettle;
        private decimal? _sumNotSettle;
        /// <summary>
        /// 分页对象
        /// </summary>
        public DataPage<UnitAccountQueryModel> Page
        {
            // Created on first read, so bindings get a page object before the first query returns.
            get { return _page ?? (_page = new DataPage<UnitAccountQueryModel>()); }
            set
            {
                _page = value;
                RaisePropertyChanged("Page");
            }
        }
        /// <summary>
        /// 订单开始日期
        /// </summary>
        public DateTime? _OrderStartTime
        {
            get
            {
                return orderstartime;
            }
            set
            {
                orderstartime = value;
                RaisePropertyChanged("_OrderStartTime");
            }
        }
        /// <summary>
        /// 订单结束日期
        /// </summary>
        public DateTime? _OrderEndTime
        {
            get
            {
                return orderendtime;
            }
            set
            {
                orderendtime = value;
                RaisePropertyChanged("_OrderEndTime");
            }
        }
        /// <summary>
        /// 中介列表
        /// </summary>
        public ObservableCollection<TUMedi> _MediList
        {
            get
            {
                // Loaded from the user service on first read with an empty filter object; later
                // reads reuse the loaded list.
                if (medilist == null)
                {
                    medilist = new ObservableCollection<TUMedi>();
                    medilist = UserConnect.SearchUMedi(new TUMedi());
                }
                return medilist;
            }
            set
            {
                medilist = value;
                RaisePropertyChanged("_MediList");
            }
        }
        /// <summary>
        /// 中介信息
        /// </summary>
        public TUMedi _MediItem
        {
            get
            {
                return mediitem;
            }
            set
            {
                mediitem = value;
                RaisePropertyChanged("_MediItem");
            }
        }
        /// <summary>
        /// 单位账务列表
        /// </summary>
        public ObservableCollection<UnitAccountQueryModel> _UnitAccountList
        {
            get
            {
                if (unaccountlist == null)
                {
                    unaccountlist = new ObservableCollection<UnitAccountQueryModel>();
                }
                return unaccountlist;
            }
            set
            {
                unaccountlist = value;
                RaisePropertyChanged("_UnitAccountList");
            }
        }
        /// <summary>
        /// 单位账务信息
        /// </summary>
        public UnitAccountQueryModel _UnitAccountItem
        {
            get
            {
                return unaccountitem;
            }
            set
            {
                unaccountitem = value;
                RaisePropertyChanged("_UnitAccountItem");
            }
        }
        /// <summary>
        /// 房间号
        /// </summary>
        public string _RoomNo
        {
            get
            {
                return roomno;
            }
            set
            {
                roomno = value;
                RaisePropertyChanged("_RoomNo");
            }
        }
        /// <summary>
        /// 订单姓名
        /// </summary>
        public string _OrderName
        {
            get
            {
                return ordername;
            }
            set
            {
                ordername = value;
                RaisePropertyChanged("_OrderName");
            }
        }
        /// <summary>
        /// 订单日期列表
        /// </summary>
        public ObservableCollection<OrderInquiryDate> _OrderDateList
        {
            get
            {
                // Built once, with Orderdate7 first. CalcBuydate has no branch for Orderdate7, so
                // choosing it adds no creation-time range.
                if (orderdateList == null)
                {
                    orderdateList = new ObservableCollection<OrderInquiryDate>();
                    orderdateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate7 });
                    orderdateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate1 });
                    orderdateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate2 });
                    orderdateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate3 });
                    orderdateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate4 });
                    orderdateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate5 });
                    orderdateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate6 });
                }
                return orderdateList;
            }
            set
            {
                orderdateList = value;
                RaisePropertyChanged("_OrderDateList");
            }
        }
        /// <summary>
        /// 选中订单日期信息
        /// </summary>
        public OrderInquiryDate _SelectOrderDate
        {
            get
            {
                // Defaults to index 1, which is Orderdate1, so a fresh search covers from midnight
                // today up to the current moment.
                return selectOrderDate ?? (selectOrderDate = _OrderDateList[1]);
            }
            set
            {
                selectOrderDate = value;
                RaisePropertyChanged("_SelectOrderDate");
            }
        }
        /// <summary>
        /// 自定义开始日期
        /// </summary>
        public DateTime? BeginDateTime
        {
            get
            {
                return _begindatetime;
            }
            set
            {
                _begindatetime = value;
                RaisePropertyChanged("BeginDateTime");
            }
        }
        /// <summary>
        /// 自定义结束日期
        /// </summary>
        public DateTime? EndDateTime
        {
            get
            {
                return _enddatetime;
            }
            set
            {
                _enddatetime = value;
                RaisePropertyChanged("EndDateTime");
            }
        }
        /// <summary>
        /// 结账状态列表
        /// </summary>
        public ObservableCollection<string> _AuditList
        {
            get
            {
                if (auditlist == null)
                {
                    auditlist = new ObservableCollection<string>();
                    auditlist.Add(Constants.SettleState1);
                    auditlist.Add(Constants.SettleState2);
                    auditlist.Add(Constants.SettleState3);
                }
                return auditlist;
            }
            set
            {
                auditlist = value;
                RaisePropertyChanged("_AuditList");
            }
        }
        /// <summary>
        /// 选中结账状态信息
        /// </summary>
        public string _AuditItem
        {
            get
            {
                // Defaults to the first settle state, which adds no IsSettle filter in Refresh.
                return audititem ?? (audititem = _AuditList.First());
            }
            set
            {
                audititem = value;
                RaisePropertyChanged("_AuditItem");
            }
        }
        /// <summary>
        /// 已结状态的合计数
        /// </summary>
        public decimal? SumSettle
        {
            // Reads as 0 when no total has been set, so the bound field never shows empty.
            get { return _sumSettle ?? 0; }
            set
            {
                _sumSettle = value;
                RaisePropertyChanged("SumSettle");
            }
        }
        /// <summary>
        /// 未结状态的合计数
        /// </summary>
        public decimal? SumNotSettle
        {
            get { return _sumNotSettle ?? 0; }
            set
            {
                _sumNotSettle = value;
                RaisePropertyChanged("SumNotSettle");
            }
        }
        /// <summary>
        /// 导出
        /// </summary>
        public DelegateCommand<object> ExportCommand
        {
            get
            {
                // A new command object is returned on each read, and it is always executable.
                return new DelegateCommand<object>(ExecExport, CanExecExport);
            }
        }

        public IntermediaryAccountQueryViewModel(IUnityContainer unity, IRegionManager region)
        {
            DisPlayName = "中介账务查询";
            _unity = unity;
            _region = region;
            // The first page loads at construction with the default date preset and settle state.
            Refresh(Constants.PageIndex, Constants.Pagesize);
        }
        public void Refresh(int pageindex, int pagesize)
        {
            IsBusy = true;
            var load = new AsyncLoadData();
            load.LoadData(() =>
            {
                // Clearing the bound list empties the grid while the query runs; the page's list
                // replaces it afterwards.
                _UnitAccountList.Clear();
                paramDic = new Dictionary<object, object>();
                // Every query is limited to this business type. The other keys are added only for
                // filters that have values.
                paramDic.Add("BusinessType", "YW-JS-GZ-ZJ");
                // Must run before the custom dates below, because those replace the range keys it
                // adds.
                CalcBuydate();

                // SettleState2 maps to IsSettle 0 and SettleState3 to 1. The first state sends no
                // flag, so entries of both kinds are returned.
                if (_AuditItem.Equals(Constants.SettleState2))
                {
                    paramDic.Add("IsSettle", "0");
                }
                else if (_AuditItem.Equals(Constants.SettleState3))
                {
                    paramDic.Add("IsSettle", "1");
                }
                if (_OrderStartTime.HasValue)
                {
                    paramDic.Add("OrderStartTime", _OrderStartTime);
                }
                if (_OrderEndTime.HasValue)
                {
                    paramDic.Add("OrderEndTime", _OrderEndTime);
                }
                if (_MediItem != null)
                {
                    // The intermediary filter uses the intermediary's code as the account key.
                    paramDic.Add("CustomAcc", _MediItem._medi_code);
                }
                if (!string.IsNullOrWhiteSpace(_RoomNo))
                {
                    paramDic.Add("RoomNo", _RoomNo);
                }
                if (!string.IsNullOrWhiteSpace(_OrderName))
                {
                    paramDic.Add("OrderName", _OrderName);
                }
                if (BeginDateTime != null && !string.IsNullOrWhiteSpace(BeginDateTime.ToString()))
                {
                    // Dictionary.Add throws on an existing key, and CalcBuydate may already have
                    // added this one, so it is removed first. A custom start date therefore
                    // overrides the preset's start; the end date below works the same way.
                    paramDic.Remove("StartCreateTime");
                    paramDic.Add("StartCreateTime", BeginDateTime.Value);
                }
                if (EndDateTime != null && !string.IsNullOrWhiteSpace(EndDateTime.Value.ToString()))
                {
                    paramDic.Remove("EndCreateTime");
                    paramDic.Add("EndCreateTime", EndDateTime.Value);
                }
                // The hotel filter comes from the logged-in user and is skipped when that user has
                // no hotel code.
                if (!string.IsNullOrWhiteSpace(User.GetUser()._hotel_code))
                {
                    paramDic.Add("HotelCode", User.GetUser()._hotel_code);
                }

                Page = HotelConnect.QueryHUnitAccountPageForUnit(paramDic,
                               new PageUtil()
                               {
                                   _pageIndex = pageindex,
                                   _pagesize = pagesize
                               });
                // Assigning through the setter raises the change notification, so the grid rebinds
                // to the new page.
                _UnitAccountList = Page.List;

                // Totals are requested with the same dictionary, so they reflect the same filters
                // as the list.
                GetHUnitAccountAggregated(paramDic);
            }, () =>
            {
                IsBusy = false;
            });
            
        }
        /// <summary>
        /// 获取合计数
        /// </summary>
        /// <param name="dic"></param>
        public void GetHUnitAccountAggregated(Dictionary<object, object> dic)
        {
            // Keys other than SumSettle and SumNotSettle are ignored. A null value becomes 0, and
            // a key missing from the reply leaves the previous total in place.
            var list = HotelConnect.GetHUnitAccountAggregated(dic);
            foreach (var item in list)
            {
                if ("SumSettle".Equals(item.Key))
                {
                    SumSettle = Convert.ToDecimal(item.Value ?? 0);
                }
                else if ("SumNotSettle".Equals(item.Key))
                {
                    SumNotSettle = Convert.ToDecimal(item.Value ?? 0);
                }
            }
        }
        /// <summary>
        /// 计算选中的日期
        /// </summary>
        private void CalcBuydate()
        {
            // Each preset adds a start and an end creation time. A preset without a branch here
            // adds neither, which leaves only the custom dates, if any.
            var now = DateTime.Now;
            var nowdate = now.Date;  
            if (_SelectOrderDate.OrderDate == Constants.Orderdate1)
            {
                // Orderdate1 runs from midnight today to the current moment, not to the end of the
                // day.
                paramDic.Add("StartCreateTime", DateTime.Parse(nowdate.ToShortDateString() + " 00:00:00"));
                paramDic.Add("EndCreateTime", DateTime.Now);
            }
            else if (_SelectOrderDate.OrderDate == Constants.Orderdate2)
            {
                // Orderdate2 covers the whole of yesterday, from 00:00:00 to 23:59:59.
                paramDic.Add("StartCreateTime", DateTime.Parse(nowdate.AddDays(-1).ToShortDateString() + " 00:00:00"));
                paramDic.Add("EndCreateTime", DateTime.Parse(nowdate.AddDays(-1).ToShortDateString() + " 23:59:59"));
            }
            else if (_SelectOrderDate.OrderDate == Constants.Orderdate3)
            {
                // Orderdate3 and Orderdate4 start 3 and 7 days back and end at the close of today,
                // so they span 4 and 8 calendar days including today.
                paramDic.Add("StartCreateTime", DateTime.Parse(nowdate.AddDays(-3).ToShortDateString() + " 00:00:00"));
                paramDic.Add("EndCreateTime", DateTime.Parse(nowdate.ToShortDateString() + " 23:59:59"));
            }
            else if (_SelectOrderDate.OrderDate == Constants.Orderdate4)
            {
                paramDic.Add("StartCreateTime", DateTime.Parse(nowdate.AddDays(-7).ToShortDateString() + " 00:00:00"));
                paramDic.Add("EndCreateTime", DateTime.Parse(nowdate.ToShortDateString() + " 23:59:59"));
            }
            else if (_SelectOrderDate.OrderDate == Constants.Orderdate5)
            {
                // AddDays(1 - Day) goes back to the 1st of the month. For example, on the 15th it
                // subtracts 14 days.
                paramDic.Add("StartCreateTime", DateTime.Parse(nowdate.AddDays(1 - nowdate.Day).ToShortDateString() + " 00:00:00"));
                paramDic.Add("EndCreateTime", DateTime.Parse(nowdate.ToShortDateString() + " 23:59:59"));
            }
            else if (_SelectOrderDate.OrderDate == Constants.Orderdate6)
            {
                // Covers the previous month: from the 1st of this month moved back one month, up
                // to AddDays(-Day). For example, on the 15th, subtracting 15 days lands on the
                // last day of the previous month.
                paramDic.Add("StartCreateTime", DateTime.Parse(nowdate.AddDays(1 - nowdate.Day).AddMonths(-1).ToShortDateString() + " 00:00:00"));
                paramDic.Add("EndCreateTime", DateTime.Parse(nowdate.AddDays(-nowdate.Day).ToShortDateString() + " 23:59:59"));
            }
        }

        private bool CanExecExport(object o)
        {
            return true;
        }

        private void ExecExport(object o)
        {
            ExportData();
        }
        private void ExportData()
        {
            // The exporter is generic over the row type and the list type. Nothing is generated
            // unless SetSavePath returns true.
            var exporttool = new ExportToExcelByNPOI<UnitAccountQueryModel, List<UnitAccountQueryModel>>();

            var result = exporttool.SetSavePath("中介账务查询");
            if (result)
            {
                exporttool.dataToExport = CreateExportDataSoure();
                // CreateDic supplies the column headers, and DataTransformFunc adjusts cell values
                // while the file is generated.
                exporttool.customExportData = CreateDic();

                exporttool.GenerateExcel(DataTransformFunc);
            }
        }
        private object DataTransformFunc(string name, object value)
        {
            object result = null;

            switch (name)
            {
                case "_UnitAccount._is_settle":
                    // The settle flag arrives boxed as a short. A value of 1 becomes the settled
                    // text and every other value the unsettled text; all other columns pass
                    // through unchanged.
                    if (((short)value) == 1)
                    {
                        result = "已结";
                    }
                    else
                    {
                        result = "未结";
                    }
                    break;
                default:
                    result = value;
                    break;
            }

            return result;
        }
        private Dictionary<string, string> CreateDic()
        {
            // Keys are property paths on UnitAccountQueryModel, with a dot reaching into its
            // nested _UnitAccount; values are the Excel column headers. The settle-state key must
            // match the case in DataTransformFunc for its text to be converted.
            Dictionary<string, string> data = new Dictionary<string, string>
            {
                {"_check_in_time","入住时间"},
                {"_out_time","离店时间"},
                {"_name","姓名"},
                {"_cred_no","证件号"},
                {"_room_no","房号"},
                {"_room_type_title","房型"},
                {"_UnitAccount._time","消费时间"},
                {"_UnitAccount._money","挂账金额"},
                {"_medi_name","挂账中介"},
                {"_UnitAccount._is_settle","结账状态"},
                {"_third_order_no","OTA订单号"}
            };
            return data;
        }
        private List<UnitAccountQueryModel> CreateExportDataSoure()
        {
            // Runs the query again with the last Refresh's filters but with no paging object,
            // instead of using the page already shown.
            var searchresult = HotelConnect.QueryHUnitAccountPageForUnit(paramDic, null);
            return searchresult.List.ToList();
        }
    }
}
