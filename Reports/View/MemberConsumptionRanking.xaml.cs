/*
 * Shows a member consumption ranking report, lets the user change the date range and the number of
 * members listed, and opens detail sub-reports from hyperlinks. Report loading and export go
 * through a CommReport instance, which asks crp_OnLoadData for each data set. That method routes
 * by data source and data set name to the ranking query, the parameter row or the detail query.
 * All of these read the shared PAR, and the detail query also uses the member number and type
 * taken from the last clicked hyperlink.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using Reports.ReportModels;
using Reports.Common;
using Common;
using Model.ServiceConnect;
using Model.MemberService;

namespace Reports.View
{
    /// <summary>
    /// MemberConsumptionRanking.xaml 的交互逻辑
    /// </summary>
    public partial class MemberConsumptionRanking : UserControl
    {
        private string hotelName = string.Empty;
        private CommReport crp = new CommReport();
        /// <summary>
        /// The range starts at the first of the current month and ends one second before tomorrow;
        /// on the 15th it runs from the 1st 00:00:00 to the 15th 23:59:59, listing the top 20
        /// members.
        /// </summary>
        private ReportInPutPar PAR = new Model.MemberService.ReportInPutPar()
        {
            StartTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
            EndTime = DateTime.Now.Date.AddDays(1).AddSeconds(-1),
            TopNum = 20,
            HotelCode = CommonEnums.ReportHotelCode
        };
        /// <summary>
        /// Set by ReportViewer_HyperLink and read by SearchReportDataDetails; both stay empty until
        /// a link is clicked.
        /// </summary>
        private string MEMBERARCHIVESNO = "";
        private string TYPEMONEY = "";

        public MemberConsumptionRanking()
        {
            InitializeComponent();
            PAR.HotelCode = CommonEnums.ReportHotelCode;
            crp.OnLoadData += new CommReport.LoadDataDelegate(crp_OnLoadData);
            hotelName = HotelConnect.SearchHHotel(new Model.HotelService.THHotel { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;
            StartDate.DateTimeText = PAR.StartTime.ToString();
            EndDate.DateTimeText = PAR.EndTime.ToString();
            crp.DisplayReport(ReportViewer, "MemberConsumptionRanking.rdlx", hotelName);
        }

        /// <summary>
        /// DataSet2 receives PAR itself as a one-row list, so the report can show the range and top
        /// count being queried; unmatched names get null.
        /// </summary>
        private object crp_OnLoadData(ReportDataSet rds)
        {
            if (rds.DataSource == "DataSource1" && rds.DataSet == "DataSet1")
            {
                return load_data();
            }
            else if (rds.DataSource == "DataSource1" && rds.DataSet == "DataSet2")
            {
                return GetDateData();
            }
            else if (rds.DataSource == "DataSource1" && rds.DataSet == "ChildDataSet1")
            {
                return load_dataDetails();
            }
            else
            {
                return null;
            }
        }

        private void OnLocateDataSourceDetails(object sender, LocateDataSourceEventArgs args)
        {
            args.Data = load_dataDetails();
        }

        //报表数据
        private object load_data()
        {
            return this.SearchReportData();
        }
        //报表日期字段赋值
        private object GetDateData()
        {
            return new List<Model.MemberService.ReportInPutPar>() { PAR };
        }

        //报表数据
        private object load_dataDetails()
        {
            return this.SearchReportDataDetails();
        }

        #region 数据查询
        /// <summary>
        /// 会员消费排行 
        /// </summary>
        /// <returns></returns>
        public List<Model.MemberService.MemberConsumptionRanking> SearchReportData()
        {
            var arrHt = MemberConnect.QueryMemberConsumptionRanking(PAR);
            return arrHt.ToList();
        }

        public List<Model.MemberService.MemberConsumptionRankingDetails> SearchReportDataDetails()
        {
            var par = PAR;
            par.MemberArchivesNo = MEMBERARCHIVESNO;
            // Detail rows are filtered by the member from the last link and by a business type
            // prefix derived from that link's type value.
            par.BusinessType = GetBusinessType(TYPEMONEY);
            var arrHt = MemberConnect.QueryMemberConsumptionRankingDetails(par);
            return arrHt.ToList();
        }

        private string GetBusinessType(string TYPEMONEY)
        {
            // Only the exact text ff selects the FF prefix; any other value, including the empty
            // initial one, yields the XF prefix.
            if (TYPEMONEY == "ff")
            {
                return "YW-SR-FF-";
            }
            else
            {
                return "YW-SR-XF-";
            }
        }
        #endregion

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            crp.DisplayReport(ReportViewer, "MemberConsumptionRanking.rdlx", hotelName);
        }

        private void RadButton_TopNum_Click(object sender, RoutedEventArgs e)
        {
            Button rbtn = (sender as Button);
            // The button's caption is the count itself, so a button labelled 50 sets TopNum to 50;
            // a non-numeric caption makes Convert.ToInt32 throw.
            int topNum = Convert.ToInt32(rbtn.Content.ToString());
            PAR.TopNum = topNum;
            crp.DisplayReport(ReportViewer, "MemberConsumptionRanking.rdlx", hotelName);
        }

        private void StartDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PAR.StartTime = Convert.ToDateTime(StartDate.DateTimeText);
        }

        private void EndDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PAR.EndTime = Convert.ToDateTime(EndDate.DateTimeText);
        }

        private void ReportViewer_HyperLink(object sender, GrapeCity.ActiveReports.Viewer.Win.HyperLinkEventArgs e)
        {
            CommReport cr = new CommReport();
            // A separate CommReport serves the child window, but it shares crp_OnLoadData and
            // therefore the same PAR and link fields.
            cr.OnLoadData += new CommReport.LoadDataDelegate(crp_OnLoadData);
            string href = e.HyperLink.ToString();
            // If the MemberArchivesNo, type or ChildrenReportName key is missing, the dictionary
            // indexers below throw.
            Dictionary<object, object> dic = CommStaticMethod.HyperLinkToDictionary(href);//参数传递为类型->值的变动形式
            // These fields are stored before the child report is displayed, so its ChildDataSet1
            // request reads this link's values.
            MEMBERARCHIVESNO = dic["MemberArchivesNo"].ToString();
            TYPEMONEY = dic["type"].ToString();
            string fileName = dic["ChildrenReportName"].ToString() + ".rdlx";
            ChildrenRpt childrenRpt = new ChildrenRpt();
            cr.DisplayReport(childrenRpt.Children_ReportViewer, fileName, "");//标题名另外传入  报表无标题则不用传
            // Marking the event handled stops the viewer's default hyperlink handling; the child
            // report then opens as a modal window owned by the main window.
            e.Handled = true;
            childrenRpt.Owner = Application.Current.MainWindow;
            childrenRpt.ShowDialog();
        }

        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            crp.ExportOut("会员消费排行表");
        }
    }
}
