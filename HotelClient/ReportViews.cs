/*
 * Static tables behind MainWindow.OpenReport. A message opens a report only when its Notification
 * is in OpenReportNotifications and its Content is a key of ByName. The mapped type is then
 * resolved from the container and shown in a ReportTab. To add a report, add one entry to ByName
 * under the exact name the report center sends.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Reports.View;

namespace HotelClient
{
    /// <summary>
    /// 报表中心（Reception.ViewModel.ReportCenterVM）所列报表名 → 报表视图（087 Reports.View）
    /// </summary>
    public static class ReportViews
    {
        /// <summary>ReportCenterVM 打开报表时按当前模块发出的通知（NotificationMessage&lt;string&gt;.Notification）</summary>
        public static readonly HashSet<string> OpenReportNotifications = new HashSet<string>
        {
            "AddTabItemHandleQT", "AddTabItemHandleFinance", "AddTabItemHandleMarket", "AddTabItemHandleRooms", "AddTabItemHandleReport"
        };

        /// <summary>
        /// Keys are compared ordinally, so the text must match character for character, including
        /// the ASCII brackets and hyphens. A duplicate key would make the initializer throw the
        /// first time ReportViews is used.
        /// </summary>
        public static readonly Dictionary<string, Type> ByName = new Dictionary<string, Type>
        {
            { "营业日报", typeof(BusinessByDay) },
            { "营业月报", typeof(BusinessByMonth) },
            { "营业时间段报表", typeof(BusinessPeriodReport) },
            { "经理日报", typeof(ManagerDaily) },
            { "现金流明细表", typeof(CashFlowDetailsReport) },
            { "营业年报", typeof(BusinessReportByYear) },
            { "交班明细表(已结-按项目)", typeof(CashReceiveDetailByShiftReport) },
            { "交班明细表(已结-按订单)", typeof(CheckoutShiftSchedueByOrderReport) },
            { "交班明细表(发生-按项目)", typeof(RightsAndResponseDetailByShiftReport) },
            { "交班明细表(发生-按订单)", typeof(ShiftSchedueByOrderReport) },
            { "房扫业绩明细表", typeof(RoomCleanDetailReport) },
            { "房扫业绩汇总表", typeof(RoomCleanSummaryReport) },
            { "销售员-会员业绩明细表", typeof(MemberSellingDetailReport) },
            { "销售员-会员业绩汇总表", typeof(MemberSellingSummaryReport) },
            { "销售员-单位业绩明细表", typeof(UnitSalesDetailReport) },
            { "销售员-单位业绩汇总表", typeof(UnitSalesSummaryReport) },
            { "销售员-中介业绩明细表", typeof(MediFeatDetailReport) },
            { "销售员-中介业绩汇总表", typeof(MediFeatSummaryReport) },
            { "前台业绩明细表", typeof(CheckinFeatDetailReport) },
            { "前台业绩汇总表", typeof(CheckinFeatSummaryReport) },
            { "入住分析表(按客源)", typeof(CheckinAnalysisByGuestSourceReport) },
            { "入住分析表(按房型)", typeof(CheckinAnalysisByRoomtypeReport) },
            { "入住分析表(按入住标准)", typeof(CheckinAnalysisByCheckinStandand) },
            { "会员入住分析表", typeof(CheckinAnalysisByMember) },
            { "单位入住分析表", typeof(CheckinAnalysisByUnitReport) },
            { "中介入住分析表", typeof(CheckinAnalysisByMediReport) },
            { "销售员业绩汇总表", typeof(SalesStaffPerformanceReport) },
            { "异动报表", typeof(AnomalyReport) },
            { "冲调报表", typeof(AccountRedReport) },
            { "结账汇总表", typeof(AccountSummaryReport) },
            { "结账汇总表-自定义类明细", typeof(OtherAccountDetailReport) },
            { "结账明细表", typeof(AccountDetailReport) },
            { "应收日报", typeof(DailyReceiveableDetailReport) },
            { "前台结算明细表", typeof(FrontSettlementDetailReport) },
            { "会员消费排行表", typeof(MemberConsumptionRanking) },
            { "会员结算月报", typeof(MemberSettlementMonthReport) },
            { "中介消费汇总表", typeof(MediConsumeSummaryReport) },
            { "中介挂账汇总表", typeof(MediBillSummaryReport) },
            { "中介挂账明细表", typeof(MediGuaDetailReport) },
            { "单位消费汇总表", typeof(UnitConsumeSummaryReport) },
            { "单位挂账汇总表", typeof(UnitBillSummaryReport) },
            { "单位挂账明细表", typeof(UnitGuaDetailReport) },
            { "单位业绩汇总表", typeof(UnitPerformanceTotalReport) },
            { "商品销售汇总", typeof(GoodsSelaReport) },
            { "商品销售明细", typeof(GoodSealDetailReport) },
        };
    }

    /// <summary>
    /// 报表页签：标题为报表名，带关闭按钮
    /// </summary>
    public class ReportTab : TabItem
    {
        /// <summary>
        /// Each tab wraps one report view; reopening a closed report resolves a new view.
        /// </summary>
        public ReportTab(string reportName, object view)
        {
            ReportName = reportName;
            // The header holds the report name and this close button side by side.
            Button close = new Button { Content = "×", Margin = new Thickness(6, 0, 0, 0), Padding = new Thickness(4, 0, 4, 0) };
            // MainWindow adds the ReportTab itself as an item, so the tab is its own container.
            // This lookup returns ModuleTabs, and removing the tab discards the view.
            close.Click += (sender, e) => ItemsControl.ItemsControlFromItemContainer(this).Items.Remove(this);
            StackPanel header = new StackPanel { Orientation = Orientation.Horizontal };
            header.Children.Add(new TextBlock { Text = reportName, VerticalAlignment = VerticalAlignment.Center });
            header.Children.Add(close);
            Header = header;
            Content = view;
        }

        /// <summary>
        /// OpenReport matches on this name to reuse an open tab.
        /// </summary>
        public string ReportName { get; private set; }
    }
}
