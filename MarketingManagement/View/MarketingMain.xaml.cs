/*
 * Code-behind for the marketing dashboard view: it creates its view model, makes it the
 * DataContext and listens on the default MvvmLight messenger for the string "LoadData". When that
 * message arrives, it copies the occupancy rate and the reservation figures from the view model's
 * HBusinessData into the Telerik chart data points. It then rebuilds the reservation pie so that
 * only sources with a non-zero value appear as slices.
 */
using GalaSoft.MvvmLight.Messaging;
using MarketingManagement.MarketingModel;
using MarketingManagement.ViewModel;
using Model.HotelService;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace MarketingManagement.View
{
    /// <summary>
    /// MarketingMain.xaml 的交互逻辑
    /// </summary>
    public partial class MarketingMain : UserControl
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so LoadData always reads the same
        /// view model instance.
        /// </summary>
        private MarketingMainVM _markMainVM;    

        public MarketingMain()
        {
            InitializeComponent();
            _markMainVM = new MarketingMainVM();
            this.DataContext = _markMainVM;
            // Registration must be in place before the view model's DataRefresh sends "LoadData",
            // or that first update never reaches the chart.
            Messenger.Default.Register<string>(this, LoadData);
        }

        /// <summary>
        /// Any other string sent through the default messenger is ignored, because only the exact
        /// text "LoadData" passes the check.
        /// </summary>
        private void LoadData(string obj)
        {
            if (obj == "LoadData"&&_markMainVM!=null)
            {
                // ARentRate is stored as a fraction, so it is scaled back to a percentage here;
                // for example 0.8537 becomes 85.37 after rounding to two decimals.
                aRentRate.Value =Math.Round(Convert.ToDouble(_markMainVM.HBusinessData.ARentRate*100), 2);
                // The complement fills the rest of the gauge; with 85.37 rented this gives 14.63.
                UnARentRate.Value = 100 - Convert.ToDouble(aRentRate.Value);
                LocalReserve.Value = _markMainVM.HBusinessData.ReserverRoomCount;
                AliReserve.Value = _markMainVM.HBusinessData.AliReserverRoomCount;
                WXinReserve.Value = _markMainVM.HBusinessData.WXinReserverRoomCount;
                QNReserve.Value = _markMainVM.HBusinessData.QNReserverRoom;

                string LReserve = "本地预订：" + _markMainVM.HBusinessData.ReserverRoomCount + "单（共" + _markMainVM.HBusinessData.ReserverRoom + "间）";
                string ARectifyReserve = "阿里信用住：" + _markMainVM.HBusinessData.AliReserverRoomCount + "单（共" + _markMainVM.HBusinessData.AliReserverRoom + "间）";
                string WXinReserveLabel = "微信订房：" + _markMainVM.HBusinessData.WXinReserverRoomCount + "单（共" + _markMainVM.HBusinessData.WXinReserverRoom + "间）";
                string QNReserveLabel = "去哪儿：" + _markMainVM.HBusinessData.QNReserverRoomCount + "单（共" + _markMainVM.HBusinessData.QNReserverRoom + "间）";

                LocalReserve.Label = LReserve;
                AliReserve.Label = ARectifyReserve;
                WXinReserve.Label = WXinReserveLabel;
                QNReserve.Label = QNReserveLabel;

                // Clearing and re-adding the same four points keeps repeated LoadData messages
                // from adding duplicate slices.
                ReserveInfo.DataPoints.Clear();
                ReserveInfo.DataPoints.Add(LocalReserve);
                ReserveInfo.DataPoints.Add(AliReserve);
                ReserveInfo.DataPoints.Add(WXinReserve);
                ReserveInfo.DataPoints.Add(QNReserve);
                //判断饼图是否有数据
                if (LocalReserve.Value == 0 && AliReserve.Value == 0 && WXinReserve.Value == 0 && QNReserve.Value == 0)
                {
                    ReserveInfo.DataPoints.Clear();   //清除饼图所有点
                }
                // Each zero-valued source is removed so it takes no slice; values 3, 0, 2, 0 leave
                // only the local and WeChat slices, and all zeros leave the pie empty.
                if (LocalReserve.Value == 0)//判断是否有数据如果没有则移除
                {
                    ReserveInfo.DataPoints.Remove(LocalReserve);
                }
                if (AliReserve.Value == 0)
                {
                    ReserveInfo.DataPoints.Remove(AliReserve);
                }
                if (WXinReserve.Value == 0)
                {
                    ReserveInfo.DataPoints.Remove(WXinReserve);
                }
                if (QNReserve.Value == 0)
                {
                    ReserveInfo.DataPoints.Remove(QNReserve);
                }
            }
        }
    }
}
