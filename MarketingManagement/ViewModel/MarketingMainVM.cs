/*
 * View model for the marketing dashboard: on construction it starts a BackgroundWorker whose work
 * marshals DataRefresh onto the UI dispatcher. DataRefresh fills MarketingList from today's active
 * events and reads the configured day-boundary time T_HTIME. It then populates the shared
 * HBusinessData object in a fixed order: yesterday's business report, consumption totals by market
 * type, and reservation counts and room amounts by order source. The last step sends "LoadData" to
 * MarketingMain recipients so the view redraws its charts from HBusinessData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Common.ViewModelBase;
using MarketingManagement.MarketingModel;
using MarketingManagement.View;
using System.Collections.ObjectModel;
using Model.HotelService;
using Model.ServiceConnect;
using Common;
using Reports.Common;
using Model.HotelModels;
using Model.UserService;
using GalaSoft.MvvmLight.Messaging;

namespace MarketingManagement.ViewModel
{
    public class MarketingMainVM : BaseViewModel
    {
        /// <summary>
        /// Backing field for HBusinessData; it is created lazily by the getter, and each refresh
        /// overwrites its fields rather than replacing the object.
        /// </summary>
        private MarketingMainModel _hbusinessData;
        /// <summary>
        /// Initialized here so that MarketingList is never null, even before the first refresh
        /// finishes.
        /// </summary>
        private ObservableCollection<MarketingActivityModel> _MarketingList = new ObservableCollection<MarketingActivityModel>();       

        public MarketingMainVM()
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += OnBackgroundWorkerDoWork;
            bw.RunWorkerCompleted += OnBackgroundWorkerRunWorkerCompleted;
            bw.RunWorkerAsync();           
        }

        /// <summary>
        /// Detaches both handlers after the single run so the worker keeps no references to this
        /// view model.
        /// </summary>
        void OnBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker bw = sender as BackgroundWorker;
            bw.DoWork -= OnBackgroundWorkerDoWork;
            bw.RunWorkerCompleted -= OnBackgroundWorkerRunWorkerCompleted;
        }

        void OnBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // 在此处做需要的工作.
            //将像DataGrid这样绑定到可观察集合的UI元素数据填充提交从线程进行执行.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(delegate
            {
                // Because of Dispatcher.Invoke, all of DataRefresh, including its service calls,
                // runs on the UI thread while the worker thread waits for it to finish.
                DataRefresh();
            }));
        }

        /// <summary>
        /// 刷新当前页面
        /// </summary>
        public void DataRefresh()
        {
            // Emptied before refilling so that a repeated refresh does not append the same events
            // twice.
            _MarketingList.Clear();           
            //营销活动
            THEventMain eventQuery = new THEventMain();//活动内容
            // Passed by ref to the paged search, so the service can update the paging state it
            // carries.
            PageUtil pageutil = new PageUtil() // 活动分页
            {
                _pageIndex = Constants.PageIndex,
                _pagesize = Constants.Pagesize
            };        
            DateTime beginTime = DateTime.Now.Date;
            DateTime endTime = DateTime.Now.AddDays(1).Date.AddSeconds(-1);
            eventQuery._id = -4; //类别为营销活动
            eventQuery._start_date = beginTime;
            eventQuery._end_date = beginTime;
            eventQuery._is_enable = 1;//表示活动还未结束          
            // Only the event names are kept; each one becomes a MarketingActivityModel for the
            // list.
            ObservableCollection<THEventMain> events= HotelConnect.SearchTHEventMainByEventPointPage(eventQuery, ref pageutil);
            events.ToList().ForEach(x =>
            {                
                _MarketingList.Add(new MarketingActivityModel() { YXName = x._event_name});
            });  

            //数据信息（会员卡总人数）        
            List<THSysConstant> listConstant = HotelConnect.SearchHSysConstant(new THSysConstant()).ToList();
            // First throws InvalidOperationException if no constant has code T_HTIME, and that
            // aborts the whole refresh.
            HBusinessData.THTime = listConstant.Where(x => x._code == "T_HTIME").First()._first_value;//获取配置时间点
            // The window runs from yesterday at the configured time to today at that time;
            // characters 0–1 give the hours and 3–4 the minutes, so "06:30" yields yesterday 06:30
            // to today 06:30.
            DateTime? ResultData = DateTime.Now.AddDays(-1).Date.AddHours(Convert.ToDouble(HBusinessData.THTime.Substring(0, 2))).AddMinutes(Convert.ToDouble(HBusinessData.THTime.Substring(3, 2)));
            DateTime? CASConsumeData = DateTime.Now.Date.AddHours(Convert.ToDouble(HBusinessData.THTime.Substring(0, 2))).AddMinutes(Convert.ToDouble(HBusinessData.THTime.Substring(3, 2)));
            // THTime must be set before this call because the no-report branch builds its text
            // from it; GetDestineInfo runs last because it sends the LoadData notice.
            GetBusinessData();
            GetJbData(ResultData, CASConsumeData);//获取经办信息           
            GetDestineInfo(ResultData, CASConsumeData);//当前预订信息
        }
        #region 各种数据(时间之间的条件都是>= 和 <)
        /// <summary>
        /// HotelBusinessDay
        /// </summary>
        private void GetBusinessData()
        {
            // Yesterday's midnight and today's midnight bound the daily report that is requested.
            DateTime? BeginTime = DateTime.Now.Date.AddDays(-1);
            DateTime? EndTime = DateTime.Now.Date;
            BusinessByCompute businessbycompute = new BusinessByCompute();
            // A null result means no daily report exists for yesterday, and every figure then
            // falls back to zero.
            HBusinessReports thBusiness = businessbycompute.QueryDays("日报", BeginTime);//返回对象信息
            if (thBusiness != null)//判读对象是否有数据
            {
                // A missing start or end time falls back to the current time, so the displayed
                // range still has two endpoints.
                DateTime BussinessDateTimeB = thBusiness.TuBusiness._business_start_datetime != null ? DateTime.Parse(thBusiness.TuBusiness._business_start_datetime.ToString()) : DateTime.Now;
                DateTime BussinessDateTimeE = thBusiness.TuBusiness._business_end_datetime != null ? DateTime.Parse(thBusiness.TuBusiness._business_end_datetime.ToString()) : DateTime.Now;
                // Shows each endpoint as year, month and day without leading zeros, followed by
                // 24-hour time.
                HBusinessData.BusinessTime = BussinessDateTimeB.ToString("yyyy'年'M'月'd'日' HH:mm") + "至" + BussinessDateTimeE.ToString("yyyy'年'M'月'd'日' HH:mm");//营业时间展示
                HBusinessData.MemberCardNum = Convert.ToInt32(thBusiness.TuBusiness._member_count);//会员卡数
                HBusinessData.CashValue = Convert.ToSingle(thBusiness.TuBusiness._member_cash);//现金充值
                HBusinessData.SwipeValue = Convert.ToSingle(thBusiness.TuBusiness._member_card);//刷卡充值
                HBusinessData.MemberSavingComsumption = Convert.ToSingle(thBusiness.MemberPrepaidConsumption);//会员储值消费           
                HBusinessData.SoldRoom = Convert.ToSingle(thBusiness.RoomSalesNum);//出租间数          
                // The occupancy percentage is stored as a fraction; 85.37 becomes 0.8537, and the
                // view multiplies it by 100 again.
                HBusinessData.ARentRate = Convert.ToSingle(thBusiness.OccupancyOfAvailable) / 100;//出租率
                HBusinessData.AveRoomCharge = Convert.ToSingle(thBusiness.AveragePrice);//单元租金
                HBusinessData.AverageYield = Convert.ToSingle(thBusiness.AverageRevenue);//平均产出
            }
            else
            {
                // Without a report, the range is built from the two midnight dates with the
                // configured time text appended to each.
                HBusinessData.BusinessTime = BeginTime.Value.ToString("yyyy'年'M'月'd'日'") + HBusinessData.THTime + "至" + EndTime.Value.ToString("yyyy'年'M'月'd'日'") + HBusinessData.THTime;//营业时间展示
                HBusinessData.MemberCardNum = 0;//会员卡数
                HBusinessData.CashValue = 0;//现金充值
                HBusinessData.SwipeValue =0 ;//刷卡充值            
                HBusinessData.MemberSavingComsumption = 0;//会员储值消费           
                HBusinessData.SoldRoom = 0;//出租间数          
                HBusinessData.ARentRate = 0;//出租率
                HBusinessData.AveRoomCharge = 0;//单元租金
                HBusinessData.AverageYield = 0;//平均产出
            }
        }

        /// <summary>
        /// 经办信息
        /// </summary>
        private void GetJbData(DateTime? BeginTime, DateTime? EndTime)
        {          
            THAccounts accountQuery = new THAccounts();
            accountQuery._consume_time = BeginTime;
            accountQuery._consume_time2= EndTime;
            Dictionary<object, object>[] ListAccounts = HotelConnect.SelectAllConsumption(accountQuery);
            // The totals are reset because HBusinessData survives between refreshes and the +=
            // below would otherwise keep adding to the previous values.
            HBusinessData.SKConsum = 0;
            HBusinessData.HYConsum = 0;
            HBusinessData.DWConsum = 0;
            HBusinessData.ZJConsum = 0;
            // Each row is matched by market_type against one of four constants, and rows matching
            // none are not counted; a row without a market_type or money key makes the Dictionary
            // indexer throw KeyNotFoundException.
            ListAccounts.Where(x=>Constants.SK.Equals(x["market_type"])).ToList().ForEach(y=>
            {
                HBusinessData.SKConsum += Convert.ToSingle(y["money"]);
            });
            ListAccounts.Where(x => Constants.HY.Equals(x["market_type"])).ToList().ForEach(y =>
            {
                HBusinessData.HYConsum += Convert.ToSingle(y["money"]);
            });
            ListAccounts.Where(x => Constants.DW.Equals(x["market_type"])).ToList().ForEach(y =>
            {
                HBusinessData.DWConsum += Convert.ToSingle(y["money"]);
            });
            ListAccounts.Where(x => Constants.KYZJ.Equals(x["market_type"])).ToList().ForEach(y =>
            {
                HBusinessData.ZJConsum += Convert.ToSingle(y["money"]);
            });
        }

        /// <summary>
        /// 本地预订，阿里预订，微信，去哪
        /// </summary>
        private void GetDestineInfo(DateTime? BeginTime, DateTime? EndTime)
        {
            // Only reservations with state "0" created inside the time window are counted.
            List<TUReserve> listResveUsers = UserConnect.SearchUReserve(new TUReserve() { _create_time1 = BeginTime, _create_time2 = EndTime, _state = "0" }).ToList();
            HBusinessData.ReserverSumCount=listResveUsers.Count;//总预计总人数
            // Each count is the number of orders from one source; a null _order_source would throw
            // NullReferenceException inside Equals.
            HBusinessData.ReserverRoomCount = listResveUsers.Where(x => x._order_source.Equals("0")).ToList().Count;//本地订房总人数
            // This group requires both order source and order type to equal "6".
            HBusinessData.AliReserverRoomCount = listResveUsers.Where(x => x._order_source.Equals("6") && x._order_type.Equals("6")).ToList().Count;//阿里订房订房总人数
            HBusinessData.WXinReserverRoomCount = listResveUsers.Where(x => x._order_source.Equals("1")).ToList().Count;//微信云订房总人数
            HBusinessData.QNReserverRoomCount = listResveUsers.Where(x => x._order_source.Equals("4")).ToList().Count;//去哪儿订房总人数

            // A second query returns rows with an amount, which are summed with the same source
            // filters as the counts above to give room totals.
            Dictionary<object, object>[] ListReserves = UserConnect.SelectDestineRoomAmount(new TUReserve() { _create_time1 = BeginTime, _create_time2 = EndTime, _state = "0" });
            // Reset for the same reason as the consumption totals, since += would otherwise
            // accumulate across refreshes.
            HBusinessData.ReserverSumRoom = 0;
            HBusinessData.ReserverRoom = 0;
            HBusinessData.AliReserverRoom = 0;
            HBusinessData.WXinReserverRoom = 0;
            HBusinessData.QNReserverRoom = 0;
            // The overall total sums every row, including sources outside the four groups below.
            ListReserves.ToList().ForEach(y =>
            {
                HBusinessData.ReserverSumRoom += Convert.ToSingle(y["amount"]);//预计总订房
            });
            ListReserves.Where(x => x["order_source"].Equals("0")).ToList().ForEach(y =>
            {
                HBusinessData.ReserverRoom += Convert.ToSingle(y["amount"]);//本地订房
            });
            ListReserves.Where(x => x["order_source"].Equals("6") && x["order_type"].Equals("6")).ToList().ForEach(y =>
            {
                HBusinessData.AliReserverRoom += Convert.ToSingle(y["amount"]);//阿里信用住订房
            });
            ListReserves.Where(x => x["order_source"].Equals("1")).ToList().ForEach(y =>
            {
                HBusinessData.WXinReserverRoom += Convert.ToSingle(y["amount"]);//微信订房
            });
            ListReserves.Where(x => x["order_source"].Equals("4")).ToList().ForEach(y =>
            {
                HBusinessData.QNReserverRoom += Convert.ToSingle(y["amount"]);//去哪儿订房
            });
            // The second type argument limits delivery to recipients of type MarketingMain; the
            // message is sent only after every HBusinessData field the view reads has been set.
            Messenger.Default.Send<string, MarketingMain>("LoadData");//通知MarketingMain重新加载数据
        }
        #endregion 数据结束

        #region 属性
        /// <summary>
        /// 返回首页显示的各种数据
        /// </summary>
        public MarketingMainModel HBusinessData
        {
            // The getter never returns null, but creating the object here raises no
            // PropertyChanged notification.
            get
            {
                if (_hbusinessData == null)
                {
                    _hbusinessData = new MarketingMainModel();
                }
                return _hbusinessData;
            }
            set
            {
                // Replacing the object notifies bindings, whereas the per-field writes during
                // refresh go through MarketingMainModel itself.
                _hbusinessData = value;
                this.RaisePropertyChanged("HBusinessData");
            }
        }

        /// <summary>
        ///展示营销活动
        /// </summary>
        public ObservableCollection<MarketingActivityModel> MarketingList
        {
            get
            {
                return _MarketingList;
            }

            set
            {
                // Replacing the collection raises a notification so bindings switch to the new
                // instance, while Clear and Add on the current one report through the collection's
                // own change events.
                _MarketingList = value;
                this.RaisePropertyChanged("MarketingList");
            }
        }
        #endregion
    }
}
