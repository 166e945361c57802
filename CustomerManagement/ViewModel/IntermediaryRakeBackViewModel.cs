/*
 * Backs a paged query of intermediary rebate records, with settlement approval of selected records
 * and an Excel export of the query results. Refresh rebuilds the shared filter dictionary dic from
 * the bound filter properties and the date preset that CalcBuydate turns into creation-time
 * bounds. It then asks the user service for one page and copies that page's rows into
 * _MedRakeBackList. The export reuses whatever dic the last Refresh built. AuditHandle and
 * BatchAuditUpdate set _is_settle to 1 on each record, send it to the hotel service and report
 * through message boxes without reloading the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common;
using Common.Event;
using Common.Utils;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model.UserService;
using Model;
using Model.HotelService;
using Model.UserModels;
using Model.ServiceConnect;
using System.Dynamic;

using ServiceConnect = Model.ServiceConnect;
namespace CustomerManagement.ViewModel
{
    /// <summary>
    /// 中介返佣ViewModel
    /// </summary>
    public class IntermediaryRakeBackViewModel : BaseViewModel
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="unity"></param>
        /// <param name="region"></param>
        public IntermediaryRakeBackViewModel(IUnityContainer unity, IRegionManager region) 
        {
            this.DisPlayName = "中介返佣查询";
            _unity = unity;
            _region = region;
            // The first query runs with the default filters: _SelectOrderDate falls back to
            // Orderdate1 and _AuditItem to the first audit entry, which adds no AuditState key.
            Refresh(Constants.PageIndex, Constants.Pagesize);
        }

        private IUnityContainer _unity;
        private IRegionManager _region;
        /// <summary>
        /// Assigned only inside Refresh's background work and later read by CreateExportDataSoure,
        /// so an export sends the filters of the most recent Refresh rather than the current screen
        /// values.
        /// </summary>
        private Dictionary<object, object> dic;

        #region 属性

        private DataPage<MedRakeBackModel> _page;
        public DataPage<MedRakeBackModel> Page
        {
            // Lazily creates an empty page so bindings see a non-null object before the first
            // query finishes.
            get { return _page ?? (_page = new DataPage<MedRakeBackModel>()); }
            set
            {
                _page = value;
                RaisePropertyChanged("Page");
            }
        }


        private DateTime? orderstartime;
        /// <summary>
        /// 开始时间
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


        private DateTime? orderendtime;

        /// <summary>
        /// 结束时间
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

        private ObservableCollection<TUMedi> medilist;
        /// <summary>
        /// 中介价格体系列表
        /// </summary>
        public ObservableCollection<TUMedi> _MediList
        {
            get
            {
                // On first read the list is fetched from the user service with an empty TUMedi as
                // the query object, and the result is cached until the setter replaces it.
                if (medilist == null)
                {
                    medilist = new ObservableCollection<TUMedi>();
                    medilist = ServiceConnect.UserConnect.SearchUMedi(new TUMedi());
                }
                return medilist;
            }
            set
            {
                medilist = value;
                RaisePropertyChanged("_MediList");
            }
        }

        private TUMedi mediitem;
        /// <summary>
        /// 选中的中介项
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


        private string roomno;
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


        private string ordername;
        /// <summary>
        /// 姓名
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

        private ObservableCollection<MedRakeBackModel> medrakebacklist;
        /// <summary>
        /// 中介返佣集合
        /// </summary>
        public ObservableCollection<MedRakeBackModel> _MedRakeBackList
        {
            get
            {
                // Refresh clears and refills this same instance instead of assigning a new one, so
                // views are updated through collection-change notifications rather than through
                // RaisePropertyChanged.
                if (medrakebacklist == null)
                {
                    medrakebacklist = new ObservableCollection<MedRakeBackModel>();
                }
                return medrakebacklist;
            }
            set
            {
                medrakebacklist = value;
                RaisePropertyChanged("_MedRakeBackList");
            }
        }

        private MedRakeBackModel medrakebackitem;
        /// <summary>
        /// 中介返佣选中项
        /// </summary>
        public MedRakeBackModel _MedRakeBackItem
        {
            get
            {
                return medrakebackitem;
            }
            set
            {
                medrakebackitem = value;
                RaisePropertyChanged("_MedRakeBackItem");
            }
        }

        private ObservableCollection<OrderInquiryDate> orderdateList;
        /// <summary>
        /// 订单日期
        /// </summary>
        public ObservableCollection<OrderInquiryDate> _OrderDateList
        {
            get
            {
                // Built once, in this fixed order with Orderdate7 first; CalcBuydate handles
                // Orderdate1 to Orderdate6 only, so choosing Orderdate7 adds no creation-time
                // bounds.
                if (orderdateList == null)
                {
                    orderdateList = new ObservableCollection<OrderInquiryDate>();
                    orderdateList.Add(new OrderInquiryDate() { OrderDate = Constants.Orderdate7 });
                    orderdateList.Add(new OrderInquiryDate() { OrderDate = Constants.Orderdate1 });
                    orderdateList.Add(new OrderInquiryDate() { OrderDate = Constants.Orderdate2 });
                    orderdateList.Add(new OrderInquiryDate() { OrderDate = Constants.Orderdate3 });
                    orderdateList.Add(new OrderInquiryDate() { OrderDate = Constants.Orderdate4 });
                    orderdateList.Add(new OrderInquiryDate() { OrderDate = Constants.Orderdate5 });
                    orderdateList.Add(new OrderInquiryDate() { OrderDate = Constants.Orderdate6 });
                }
                return orderdateList;
            }
            set
            {
                orderdateList = value;
                RaisePropertyChanged("_OrderDateList");
            }
        }

        private OrderInquiryDate selectOrderDate;
        /// <summary>
        /// 选中的订单日期
        /// </summary>
        public OrderInquiryDate _SelectOrderDate
        {
            get
            {
                // Defaults to the Orderdate1 entry; Single throws unless the list holds exactly
                // one such entry, which matters if the setter of _OrderDateList installs a
                // different list.
                return selectOrderDate ?? (selectOrderDate= _OrderDateList.Single(cc => cc.OrderDate == Constants.Orderdate1));
            }
            set
            {
                selectOrderDate = value;
                RaisePropertyChanged("_SelectOrderDate");
            }
        }

        private ObservableCollection<string> auditlist;
        /// <summary>
        /// 审核列表
        /// </summary>
        public ObservableCollection<string> _AuditList
        {
            get 
            {
                if (auditlist == null)
                {
                    auditlist = new ObservableCollection<string>();
                    auditlist.Add(Constants.Audi1);
                    auditlist.Add(Constants.Audi2);
                    auditlist.Add(Constants.Audi3);
                }
                return auditlist; 
            }
            set
            {
                auditlist = value;
                RaisePropertyChanged("_AuditList");
            }
        }

        private string audititem;
        /// <summary>
        /// 审核列表项
        /// </summary>
        public string _AuditItem
        {
            get 
            {
                // Defaults to the first audit entry. Refresh adds AuditState "0" only for Audi2
                // and "1" only for Audi3, so the default sends no audit filter.
                return audititem ?? (audititem = _AuditList.First());
            }
            set
            {
                audititem = value;
                RaisePropertyChanged("_AuditItem");
            }
        }

        /// <summary>
        /// 导出
        /// </summary>
        public DelegateCommand<object> ExportCommand
        {
            get
            {
                // Each read of the property returns a new command instance, and CanExecExport
                // returns true, so export is always enabled.
                return new DelegateCommand<object>(ExecExport, CanExecExport);
            }
        }

        #endregion

        /// <summary>
        /// 审核处理
        /// </summary>
        public void AuditHandle(MedRakeBackModel _MedRakeBack)
        {
            // The passed model is changed in place before the call, so the in-memory record shows
            // 1 even if the service reports failure.
            _MedRakeBack._uMedRakeBack._is_settle = 1;
            string uinvoiceaccountstate = ServiceConnect.HotelConnect.UpdateorAddHUnitAccount(_MedRakeBack._uMedRakeBack);
            // Success is judged by the service's returned string starting with Constants.SUCCESS;
            // any other text counts as failure.
            if (uinvoiceaccountstate.StartsWith(Constants.SUCCESS))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.SUCCESS });

            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "审核失败" });
            }
        }

        /// <summary>
        /// 批量审核
        /// </summary>
        public void BatchAuditUpdate(IEnumerable<MedRakeBackModel> rakebacklist)
        {
            // An empty selection is rejected with a message before any service call.
            if (rakebacklist.Count() == 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "待审核项不能为空" });
                return;
            }
            foreach (var item in rakebacklist)
            {
                // Any already-settled item aborts the whole batch before a single update is sent.
                if (item._uMedRakeBack._is_settle == 1 && item._uMedRakeBack._is_settle != null)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "选中的待审核项不能包含已审核项" });
                    return;
                }
            }
            string orderids = string.Empty;
            // Each record is updated independently and a failure does not stop the loop; failed
            // order numbers are joined with "、". Example: orders A and B fail, giving "A、B、", and
            // the trailing separator is removed to show "A、B审核失败".
            foreach (var item in rakebacklist)
            {
                item._uMedRakeBack._is_settle = 1;
                string uinvoiceaccountstate = ServiceConnect.HotelConnect.UpdateorAddHUnitAccount(item._uMedRakeBack);
                if (!uinvoiceaccountstate.StartsWith(Constants.SUCCESS))
                {
                    orderids += item._uMedRakeBack._order_no + "、";
                }
            }
            // A non-empty list of collected order numbers means at least one update failed, so the
            // success message is skipped.
            if (!string.IsNullOrWhiteSpace(orderids)) //审核失败
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = orderids.Remove(orderids.Length - 1, 1) + "审核失败" });
                return;
            }
            CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.SUCCESS });
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="pageindex"></param>
        /// <param name="pagesize"></param>
        public void Refresh(int pageindex, int pagesize)
        {
            // Cleared only in the completion callback passed to LoadData, after the query and list
            // fill have run.
            IsBusy = true;
            AsyncLoadData asy = new AsyncLoadData();
            asy.LoadData(() =>
            {
                // Recreated on every run so keys from earlier filters never carry over;
                // Dictionary.Add would throw on a repeated key. It must exist before CalcBuydate
                // runs, because that method adds into it.
                dic = new Dictionary<object, object>();
                _MedRakeBackList.Clear();
                // Every query carries this fixed business-type value.
                dic.Add("BusinessType", "YW-DWJS-FY");
                ////判断订单日期类型并计算接口参数
                CalcBuydate();
                //设置审核查询状态
                if (_AuditItem.Equals(Constants.Audi2))
                {
                    dic.Add("AuditState", "0");

                }
                else if (_AuditItem.Equals(Constants.Audi3))
                {
                    dic.Add("AuditState", "1");
                }

                //开始时间
                if(_OrderStartTime!=null)
                {
                    // OrderStartTime and OrderEndTime are separate keys from the StartCreateTime
                    // and EndCreateTime bounds that CalcBuydate adds, so both ranges can be sent
                    // together.
                    dic.Add("OrderStartTime", _OrderStartTime);
                }
                //结束时间
                if (_OrderEndTime != null)
                {
                    dic.Add("OrderEndTime", _OrderEndTime);
                }
                //中介
                if (_MediItem != null)
                {
                    // The MEDI-ALL entry still adds a MediCode key, but with an empty value; no
                    // key is added when nothing is selected.
                    dic.Add("MediCode", _MediItem._medi_code != "MEDI-ALL" ? _MediItem._medi_code : string.Empty);
                }
                //房间号
                if (!string.IsNullOrWhiteSpace(_RoomNo))
                {
                    dic.Add("RoomNo", _RoomNo);
                }
                //姓名
                if (!string.IsNullOrWhiteSpace(_OrderName))
                {
                    dic.Add("OrderName", _OrderName);
                }
                // The current user's hotel code is always added, restricting the query to that
                // hotel.
                dic.Add("HotelCode", User.GetUser()._hotel_code);
                // Replacing Page raises its change notification; its rows are then copied into
                // _MedRakeBackList, which was cleared at the start of this run.
                Page = ServiceConnect.UserConnect.QueryUMedRakeBackPage(dic, new PageUtil() { _pageIndex = pageindex, _pagesize = pagesize });
                foreach (var item in Page.List)
                {
                    _MedRakeBackList.Add(item);
                }
            }, () =>
            {
                // Runs after the load work and releases the busy indicator.
                IsBusy = false;
            });
        }

        /// <summary>
        /// 判断订单日期类型并计算接口参数
        /// </summary>
        private void CalcBuydate() //判断订单日期类型并计算接口参数
        {
            // All bounds are midnight dates taken from the local clock; when no preset matches, no
            // creation-time keys are added.
            DateTime ss = DateTime.Now;
            DateTime today = ss.Date;
            // For the current day, both bounds are today's date.
            if (_SelectOrderDate.OrderDate == Constants.Orderdate1) //当天
            {
                dic.Add("StartCreateTime", today);
                dic.Add("EndCreateTime", today);
            }
            else if (_SelectOrderDate.OrderDate == Constants.Orderdate2) //昨天
            {

                dic.Add("StartCreateTime", today.AddDays(-1));
                dic.Add("EndCreateTime", today.AddDays(-1));
            }
            else if (_SelectOrderDate.OrderDate == Constants.Orderdate3) //近期 和上一个日期有重矛
            {
                // Example: on the 10th, the range runs from the 7th to the 10th.
                dic.Add("StartCreateTime", today.AddDays(-3));
                dic.Add("EndCreateTime", today);
            }
            else if (_SelectOrderDate.OrderDate == Constants.Orderdate4) //近一周 和上一个日期有重矛
            {
                // Example: on the 10th, the range runs from the 3rd to the 10th.
                dic.Add("StartCreateTime", today.AddDays(-7));
                dic.Add("EndCreateTime", today);
            }
            else if (_SelectOrderDate.OrderDate == Constants.Orderdate5) //本月
            {
                // today.Day - 1 days back gives the first of the month. Example: on the 15th,
                // AddDays(-14) gives the 1st.
                dic.Add("StartCreateTime", today.AddDays(-today.Day + 1));
                dic.Add("EndCreateTime", today);
            }
            else if (_SelectOrderDate.OrderDate == Constants.Orderdate6) //上月 (本月第一天-（减1个月之后改为本月第一天）) (本月第一天-1天)
            {
                // Example: on 15 March, the start is 1 March minus one month, which is 1 February.
                // The end is today minus 15 days, the last day of February, so leap years are
                // handled.
                dic.Add("StartCreateTime", today.AddDays(-today.Day + 1).AddMonths(-1));
                dic.Add("EndCreateTime", today.AddDays(-today.Day));
            }
        }

        /// <summary>
        /// The command parameter is ignored.
        /// </summary>
        private void ExecExport(object o)
        {
            ExportData();
        }

        /// <summary>
        /// 导出数据
        /// </summary>
        private void ExportData()
        {
            ExportToExcelByNPOI<MedRakeBackModel, List<MedRakeBackModel>> exporter = new ExportToExcelByNPOI<MedRakeBackModel, List<MedRakeBackModel>>();
            // When SetSavePath returns false, nothing is queried or written.
            bool pathChosen = exporter.SetSavePath("中介返佣");
            if (pathChosen)
            {

                //==============导出的数据=============
                exporter.dataToExport = CreateExportDataSoure();
                //===============自定义格式数据=======
                exporter.customExportData = CreateDic();
                //==============数据转换格式================
                exporter.GenerateExcel(DataTransformFunc);
            }
        }

        /// <summary>
        /// 创建数据源属性与标题的键值对
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> CreateDic()
        {
            // Keys are MedRakeBackModel property paths, with a dot for a nested object's member;
            // values are the column titles used for the export.
            return new Dictionary<string, string>() { 
            { "_uHisOrder._checkintime", "订单时间" },
            { "_room_no", "房号" },
            {"_uHisOrder._name","姓名"},
            {"_medi_name","所属中介"},
            {"_uHisOrder._roomcharge","房费"},
            {"_uHisOrder._other","消费"},
            {"_gzmoney","挂账金额"},
             {"_uMedRakeBack._money","返佣金额"},
             {"_uMedRakeBack._is_settle","审核状态"}
            };
        }

        /// <summary>
        /// 创建导出数据表格
        /// </summary>
        /// <returns></returns>
        private List<MedRakeBackModel> CreateExportDataSoure()
        {
            // Runs the query again with the last Refresh's dic and null in place of the PageUtil,
            // instead of using the rows already on screen.
            return ServiceConnect.UserConnect.QueryUMedRakeBackPage(dic, null).List.ToList<MedRakeBackModel>();
        }

        /// <summary>
        /// 数据转换方法
        /// </summary>
        /// <param name="name">属性名</param>
        /// <param name="value">属性值</param>
        /// <returns>转换好的属性值</returns>
        private object DataTransformFunc(string name, object value)
        {
            object nowValue = null;
            switch (name)
            {
                case "_uMedRakeBack._is_settle":
                    // Only a boxed short equal to 1 reads as approved; null, 0 or a value of any
                    // other numeric type reads as not approved. Every other column passes through
                    // unchanged.
                    if (value is short && (short)value == 1)
                    {
                        nowValue = "已审核";
                    }
                    else
                    {
                        nowValue = "未审核";
                    }
                    break;

                default:
                    nowValue = value;
                    break;
            }
            return nowValue;
        }

        private bool CanExecExport(object oo)
        {
            // No condition blocks export.
            return true;
        }

    }
}
