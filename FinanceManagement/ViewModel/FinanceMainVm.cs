/*
 * Loads a finance overview for a hotel front desk into one shared MainPageModel. The constructor
 * starts a BackgroundWorker whose work step calls DataRefresh. DataRefresh first reads system
 * constants for the shift-handover mode and the handover time, then fills the business summary and
 * the shift totals. Both steps write into the same HBusinessData instance. After the business
 * figures are set, a "LoadData" message is sent to the FinanceMain view on the UI dispatcher.
 */
using System.Linq;

namespace FinanceManagement.ViewModel
{
    /// <summary>
    /// Exposes the finance overview for the main finance view, filled off the UI thread when the
    /// view model is created.
    /// </summary>
    public class FinanceMainVm : Common.ViewModelBase.BaseViewModel
    {
        public FinanceMainVm()
        {
            //// 后台更新数据
            var bgWorker = new System.ComponentModel.BackgroundWorker();
            // The refresh runs on a thread-pool thread, so the service calls do not block the
            // constructor.
            bgWorker.DoWork += OnBackgroundWorkerDoWork;
            bgWorker.RunWorkerCompleted += OnBackgroundWorkerRunWorkerCompleted;
            bgWorker.RunWorkerAsync();
        }

        private void OnBackgroundWorkerRunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            System.ComponentModel.BackgroundWorker actual = sender as System.ComponentModel.BackgroundWorker;
            // Detaching both handlers when the one-shot run ends releases the worker's delegate
            // references to this view model.
            actual.DoWork -= OnBackgroundWorkerDoWork;
            actual.RunWorkerCompleted -= OnBackgroundWorkerRunWorkerCompleted;
        }

        private void OnBackgroundWorkerDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            DataRefresh();
        }
        /// <summary>
        /// 数据刷新
        /// </summary>
        public void DataRefresh()
        {
            //系统参数，关联交班相关参数
            var sysConstants = Model.ServiceConnect.HotelConnect.SearchHSysConstant(new Model.HotelService.THSysConstant()).ToList();
            // First() throws InvalidOperationException if no constant with code C_MS exists, which
            // stops the refresh; the same holds for T_HTIME on the next line.
            JbMS = sysConstants.Where(x => x._code == "C_MS").First()._first_value;//交班模式，现金、应收还是实收交班
            HBusinessData.THTime = sysConstants.Where(x => x._code == "T_HTIME").First()._first_value;//交班时间
            // Both constants are read before GetBusinessData and GetJbData run, because the
            // fallback time range uses THTime and the shift totals branch on JbMS.
            HBusinessData.CMS = GetCMS(JbMS);//得到交班模式，在统计交班金额用到
            GetBusinessData();
            GetJbData(HBusinessData.THTime);
        }



        #region 交班模式
        /// <summary>
        /// 得到交班模式
        /// </summary>
        /// <param name="JbMS"></param>
        /// <returns></returns>
        private string GetCMS(string JbMS)
        {
            // Only "1", "2" and "3" are mapped; any other mode leaves the label null.
            string CMS = null;
            switch (JbMS)
            {
                case "1": //现金交班
                    CMS = "现金交班";
                    break;
                case "2": //应收交班
                    CMS = "应收交班";
                    break;
                case "3"://实收交班
                    CMS = "实收交班";
                    break;
            }
            return CMS;
        }
        #endregion

        #region 得到财务信息--营业上缴+转应收金额+营业数据时间+日报统计计算时间
        /// <summary>
        /// 得到财务信息
        /// </summary>
        private void GetBusinessData()
        {
            // The daily report is always requested for yesterday's date, relative to the local
            // clock.
            System.DateTime? OneDayBefore = System.DateTime.Now.Date.AddDays(-1);//前一天
            System.DateTime? Today = System.DateTime.Now.Date; //当天

            var COS = new Reports.Common.BusinessByCompute();
            var DayReport = COS.QueryDays("日报", OneDayBefore.Value);//计算日报中各项统计
            if (DayReport != null)
            {
                // A missing start or end time falls back to the current moment, so the displayed
                // range still has two ends.
                System.DateTime B = DayReport.TuBusiness._business_start_datetime == null ? System.DateTime.Now : System.DateTime.Parse(DayReport.TuBusiness._business_start_datetime.ToString());
                System.DateTime E = DayReport.TuBusiness._business_end_datetime == null ? System.DateTime.Now : System.DateTime.Parse(DayReport.TuBusiness._business_end_datetime.ToString());
                HBusinessData.BusinessTime = B.ToString("yyyy'年'M'月'd'日' HH:mm") + "至" + E.ToString("yyyy'年'M'月'd'日' HH:mm");
                HBusinessData.BusinissHandin = System.Convert.ToSingle(DayReport.Revenues);
                HBusinessData.RoomRecharge = System.Convert.ToSingle(DayReport.RoomRevenue);
                // Commodity income is derived as total handin minus room income, rounded to 2
                // places; for example, 1000.5 minus 800.25 gives 200.25.
                HBusinessData.CommodityRecharge = HBusinessData.BusinissHandin - HBusinessData.RoomRecharge;
                HBusinessData.CommodityRecharge = System.Convert.ToSingle(System.Math.Round(HBusinessData.CommodityRecharge, 2));
                HBusinessData.TransferReceivable = System.Convert.ToSingle(DayReport.TurnReceivable);
                HBusinessData.ReceivableBack = System.Convert.ToSingle(DayReport.ReceivableRecovery);
                HBusinessData.MemberCardNum = System.Convert.ToInt32(DayReport.TuBusiness._member_count);//会员卡数
                HBusinessData.CashValue = System.Convert.ToSingle(DayReport.TuBusiness._member_cash);//会员现金下刷
                HBusinessData.SwipeValue = System.Convert.ToSingle(DayReport.TuBusiness._member_card);//会员刷卡
                HBusinessData.MemberSavingComsumption = System.Convert.ToSingle(DayReport.MemberPrepaidConsumption);//会员储值消费
                HBusinessData.SoldRoom = System.Convert.ToSingle(DayReport.RoomSalesNum);//出房数
                // The report gives occupancy as a percentage, so 85 becomes 0.85 here.
                HBusinessData.ARentRate = System.Convert.ToSingle(DayReport.OccupancyOfAvailable) / 100;//使用房出租率
                HBusinessData.AveRoomCharge = System.Convert.ToSingle(DayReport.AveragePrice);//平均房价
                HBusinessData.AverageYield = System.Convert.ToSingle(DayReport.AverageRevenue);//平均收益
            }
            else
            {
                // With no report, the range is built from the raw THTime text, such as "06:30",
                // appended to yesterday's and today's dates, and every figure is reset to 0.
                HBusinessData.BusinessTime = OneDayBefore.Value.ToString("yyyy'年'M'月'd'日'") + HBusinessData.THTime + "至" + Today.Value.ToString("yyyy'年'M'月'd'日'") + HBusinessData.THTime;
                HBusinessData.BusinissHandin = 0;
                HBusinessData.RoomRecharge = 0;
                HBusinessData.CommodityRecharge = 0;
                HBusinessData.TransferReceivable = 0;
                HBusinessData.ReceivableBack = 0;
                HBusinessData.MemberCardNum = 0;//会员卡数
                HBusinessData.CashValue = 0;//会员现金下刷
                HBusinessData.SwipeValue = 0;//会员刷卡
                HBusinessData.MemberSavingComsumption = 0;//会员储值消费
                HBusinessData.SoldRoom = 0;//出房数
                HBusinessData.ARentRate = 0;//使用房出租率
                HBusinessData.AveRoomCharge = 0;//平均房价
                HBusinessData.AverageYield = 0;//平均收益
            }
            // GetBusinessData normally runs on the worker thread, so the message is marshalled to
            // the UI dispatcher; Invoke blocks until the view has handled it.
            System.Windows.Application.Current.Dispatcher.Invoke((System.Action)(() =>
                {
                   GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string, View.FinanceMain>("LoadData");
                }));
        }
        #endregion

        #region 得到交班数据--查询交班表昨天跟当天 营业日时间段类的记录数

        /// <summary>
        /// 查询交班表昨天跟当天 营业日时间段类的记录数
        /// </summary>
        /// <param name="JZTime">营业日</param>
        private void GetJbData(string JZTime)
        {
            // Both totals are reset first because the sums below add onto the current values.
            HBusinessData.JBCash = 0;
            HBusinessData.JBBank = 0;
            #region 交班次数
            // JZTime must be in "HH:mm" form: characters 0-1 give the hour and 3-4 the minutes.
            // For example, "06:30" gives a window from yesterday 06:30 to today 06:30.
            System.DateTime? BT1 = System.DateTime.Now.Date.AddDays(-1).AddHours(System.Convert.ToDouble(JZTime.Substring(0, 2))).AddMinutes(System.Convert.ToDouble(JZTime.Substring(3, 2)));//昨天
            System.DateTime? ET = System.DateTime.Now.Date.AddHours(System.Convert.ToDouble(JZTime.Substring(0, 2))).AddMinutes(System.Convert.ToDouble(JZTime.Substring(3, 2)));//今天
            //计算数据时间限制
            Model.HotelService.THShift QueryTHShiftValue = new Model.HotelService.THShift()
            {
                _WhereBeginTime = BT1,//出单开始时间
                _WhereEndTime = ET,//出单结束时间
                _whether = new System.Nullable<short>(1)
            };
            // The returned list's Count gives the number of handovers in the window.
            var QueryResult = Model.ServiceConnect.HotelConnect.SelectHShiftByTime(QueryTHShiftValue);
            //结果
            HBusinessData.JBCount = QueryResult.Count;
            #endregion
            #region 各类交班模式下的金额

            // The handover mode picks which pair of record fields is summed; for any other mode
            // both totals stay 0.
            if (JbMS == "1")//现金交班
            {
                // Every returned record needs a value in the chosen field, because .Value is read
                // directly.
                QueryResult.ForEach(x => HBusinessData.JBCash = HBusinessData.JBCash + x._handin_cash.Value);
                QueryResult.ForEach(x => HBusinessData.JBBank = HBusinessData.JBBank + x._handin_bank.Value);
            }
            else if (JbMS == "2")//应收交班
            {
                QueryResult.ForEach(x => HBusinessData.JBCash = HBusinessData.JBCash + x._y_shift_cash.Value);
                QueryResult.ForEach(x => HBusinessData.JBBank = HBusinessData.JBBank + x._y_shift_bank.Value);
            }
            else if (JbMS == "3")//实收交班
            {
                QueryResult.ForEach(x => HBusinessData.JBCash = HBusinessData.JBCash + x._s_shift_cash.Value);
                QueryResult.ForEach(x => HBusinessData.JBBank = HBusinessData.JBBank + x._s_shift_bank.Value);
            }
            // Rounding is applied after summing, so each record adds its full value before the
            // total is cut to 2 decimal places.
            HBusinessData.JBCash = System.Convert.ToSingle(System.Math.Round(HBusinessData.JBCash.Value, 2));
            HBusinessData.JBBank = System.Convert.ToSingle(System.Math.Round(HBusinessData.JBBank.Value, 2));
            #endregion
        }
        #endregion


        /// <summary>
        /// 交班模式
        /// </summary>
        private string JbMS;

        /// <summary>
        /// 财务概览，包括交班情况，客户信息，营业信息，客房信息
        /// </summary>
        private FinanceModel.MainPageModel _hbusinessData;
        /// <summary>
        /// The getter creates the model on first read, so refresh code can set its members without
        /// a null check.
        /// </summary>
        public FinanceModel.MainPageModel HBusinessData
        {
            get
            {
                if (_hbusinessData == null) { _hbusinessData = new FinanceModel.MainPageModel(); }
                return _hbusinessData;
            }
            set
            {
                // Only replacing the whole model raises a change notification for HBusinessData;
                // setting its members through the getter does not raise one here.
                _hbusinessData = value; this.RaisePropertyChanged("HBusinessData");
            }
        }
    }
}
