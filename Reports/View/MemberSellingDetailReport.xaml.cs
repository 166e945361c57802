/*
 * Shows a page report of member card sales grouped by salesperson in an embedded viewer, and
 * exports it to an .xls file. The constructor loads the report definition, looks up the hotel name
 * and hooks the document's data-source event before loading the document. When the document asks
 * for data, the handler reads the date pickers on the UI thread and fills two datasets: the detail
 * rows and a single date-range row. Detail rows are recorded card sales plus members granted in
 * the range whose account has no matching sale, both optionally filtered by the salesperson text
 * box. The fields bg and ed carry the chosen range from the event handler to both data builders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using GrapeCity.ActiveReports;
using System.IO;
using GrapeCity.ActiveReports.Document;
using Common;
using Model.ServiceConnect;
using Model.MemberService;
using Model.HotelService;
using Model.UserService;
using Model.UserModels;
using Reports.ReportModels;


namespace Reports.View
{
    /// <summary>
    /// MemberSellingDetailReport.xaml 的交互逻辑
    /// </summary>
    public partial class MemberSellingDetailReport : UserControl
    {
        /// <summary>
        /// Report definitions are read from the Reports\AR folder under the application's base
        /// directory.
        /// </summary>
        private string CurrentFileLocation = System.AppDomain.CurrentDomain.BaseDirectory + @"Reports\AR\";

        private PageDocument document;
        private PageReport report;
        private string hotelName = string.Empty;

        private DateTime bg = new DateTime();
        private DateTime ed = new DateTime();
        public MemberSellingDetailReport()
        {
            InitializeComponent();
            // Order matters: the document wraps the report before the handler is attached, and
            // hotelName must be set before Load_Report passes it to the report. First() throws if
            // no hotel matches the report hotel code.
            report = new PageReport(new FileInfo(CurrentFileLocation + "MemberSellingDetailReport.rdlx"));
            document = new PageDocument(report);
            document.LocateDataSource += OnLocateDataSource;
            hotelName = HotelConnect.SearchHHotel(new THHotel
            {
                _hotel_code = CommonEnums.ReportHotelCode
            }).First()._name;
            Load_Report();
        }


        private void Load_Report()
        {
            try
            {
                // The hotel name goes into the first report parameter's default values before the
                // viewer loads the document.
                report.Report.ReportParameters[0].DefaultValue.Values.Add(hotelName);
                ReportViewer.LoadDocument(document);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            // Fallback range is the whole current day, from 00:00:00 to 23:59:59.
            bg = DateTime.Now.Date;
            ed = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            // Dispatcher.Invoke runs synchronously on the control's thread, so the picker values
            // are in bg and ed before a dataset is chosen.
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Empty pickers are filled with today's whole-day range so that the report always
                // has dates to show.
                if (BeginDate.SelectedValue == null || EndDate.SelectedValue == null)
                {
                    BeginDate.SelectedValue = DateTime.Now.Date;
                    EndDate.SelectedValue = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
                }
                bg = Convert.ToDateTime(BeginDate.SelectedValue);
                ed = Convert.ToDateTime(EndDate.SelectedValue);
            }));
            // Only DataSource1 is answered. DataSet1 receives the detail rows and DataSet2 the
            // date range, and any other name leaves args.Data unset.
            if (args.DataSourceName == "DataSource1")
            {
                if (args.DataSetName == "DataSet1")
                {
                    args.Data = load_data();
                }
                if (args.DataSetName == "DataSet2")
                {
                    args.Data = GetDateData();
                }
            }
        }

        /// <summary>
        /// A one-element list lets the report bind the selected range as a dataset.
        /// </summary>
        private object GetDateData()
        {
            List<ReportDateModel> dataList = new List<ReportDateModel>();
            ReportDateModel data = new ReportDateModel();
            data.StartTime = bg;
            data.EndTime = ed;
            dataList.Add(data);
            return dataList;
        }

        /// <summary>
        /// Reloading the document makes it request its data again, so new dates and salesperson
        /// text take effect.
        /// </summary>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            Load_Report();
        }


        private object load_data()
        {
            //收集数据
            var dataList = new List<MemberSellingDetailRptModel>();
            //查询条件
            this.Dispatcher.Invoke(new Action(() =>
            {
                // If the pickers are still empty, the range becomes the start of yesterday through
                // the start of today. The values read here overwrite bg and ed, and the detail
                // rows use them.
                if (BeginDate.SelectedDate == null || EndDate.SelectedDate == null)
                {
                    BeginDate.SelectedDate = DateTime.Now.AddDays(-1).Date;
                    EndDate.SelectedDate = DateTime.Now.Date;
                }
                bg = Convert.ToDateTime(BeginDate.SelectedDate);
                ed = Convert.ToDateTime(EndDate.SelectedDate);
            }));
            var mm = new Model.UserService.TUMember
            {
                _where_begintime = bg,
                _where_endtime = ed,
                _hotel_code = CommonEnums.ReportHotelCode
            };


            // The sales query covers the date range and the report hotel code.
            var resultPage = MemberConnect.QueryTuMemberSales(mm, null);
            List<TMemberCardSales> resultList = new List<TMemberCardSales>();
            if (resultPage.List != null)
            {
                // The salesperson filter is a case-sensitive substring match against the text box.
                // An empty box keeps every row, and sales with a null salesman are excluded when a
                // filter is set.
                this.Dispatcher.Invoke(new Action(() => {
                    if (SalesName.Text == "")
                    {
                        resultList = resultPage.List.ToList();
                    }
                    else
                    {
                        resultList = resultPage.List.Where(x => x._salesman != null && x._salesman.Contains(SalesName.Text)).ToList();
                    }
                }));
            }
            else
            {
                // A null List from the service yields no sales rows instead of failing.
                resultList = new List<TMemberCardSales>();
            }

            //准备数据
            foreach (var c in resultList)
            {
                var data = new MemberSellingDetailRptModel();
                data.StartTime = bg;
                data.EndTime = ed;
                data.CardNo = c._card_no;
                // Sales without a salesman are grouped under the label "未分组".
                data.Sales = string.IsNullOrWhiteSpace(c._salesman) ? "未分组" : c._salesman;
                data.Name = c._member_name;
                data.Tel = c._tel;
                data.CardType = c._card_type;
                // Convert on a null value gives DateTime.MinValue or 0 rather than throwing.
                data.SellDate = Convert.ToDateTime(c._consume_time);
                data.SellPlace = c._sell_place;
                data.Nights = Convert.ToSingle(c._nights);
                data.RoomFee = Convert.ToSingle(c._room_fee);
                data.Other = Convert.ToSingle(c._other_fee);

                // The subtotal leaves out nights. For example, a room fee of 300 and other fees of
                // 50 give 350.
                data.SmallTotal = data.RoomFee + data.Other;

                dataList.Add(data);
            }



            // Members with state 1 whose grant falls in the range become candidates for rows that
            // have no sale.
            var memberList = UserConnect.QueryUMember(new Model.UserService.TUMember
            {
                _member_state = (Int16)1,
                _grant_date = bg,
                _where_endtime = ed
            });


            var memberTemp = new List<Model.UserService.TUMember>();
            //查询所有员工
            var users = Model.WareHouseConnect.SearchHUser(new

                        THUser
            {
                _salesman = 1,
                _forbidden = 0,
            });

            // For each user returned with _salesman 1 and _forbidden 0, matching members have
            // _salesman swapped from the user id to the user's name. Members whose id matches none
            // of these users are dropped.
            foreach (var man in users)
            {
                var salesmanMembers = memberList.Where(x => x._salesman == man._user_id).ToList();
                if (salesmanMembers != null)
                {
                    salesmanMembers.ForEach(y => y._salesman = man._name);
                    memberTemp.AddRange(salesmanMembers);
                }
            }

            if (memberTemp != null)
            {
                var memlist = new List<Model.UserService.TUMember>();
                this.Dispatcher.Invoke(new Action(() => {
                    if (SalesName.Text == "")
                    {
                        memlist = memberTemp;
                    }
                    else
                    {
                        // Matching here is the same case-sensitive substring test, now against the
                        // salesperson's name.
                        memlist = memberTemp.Where(x => x._salesman.Contains(SalesName.Text)).ToList();
                    }
                }));
              
                foreach (var tem in memlist)
                {
                    // A member whose _acc_no already appears among the sales rows is skipped, so
                    // the same account is not listed twice.
                    var cc = resultList.Where(y => y._acc_no == tem._acc_no).ToList();
                    if (cc.Count <= 0)
                    {
                        var data = new MemberSellingDetailRptModel();
                        // Looking up the member type costs one service call per unmatched member,
                        // and the type name becomes the card type.
                        var smTitle = UserConnect.SearchUMemberType(new TUMemberType
                        {
                            _type_code = tem._member_type
                        }).FirstOrDefault()._type_name;

                        data.StartTime = bg;
                        data.EndTime = ed;
                        data.Sales = tem._salesman;
                        data.CardNo = tem._card_no;
                        data.Name = tem._name;
                        data.Tel = tem._tel;
                        data.CardType = smTitle;
                        // These rows carry no nights or fees, so those fields keep their defaults.
                        // The grant date stands in as the sale date and the hotel code as the
                        // place.
                        data.SellDate =Convert.ToDateTime(tem._grant_date);
                        data.SellPlace = tem._hotel_code;
                        dataList.Add(data);
                    }
                }
            }

           
            // Sales rows come first, followed by the extra member rows.
            return dataList;
        }

        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The export renders the already-loaded document with the Excel extension into one
                // .xls sheet.
                System.Windows.Forms.SaveFileDialog save = new System.Windows.Forms.SaveFileDialog();
                save.Filter = "*.xls|.xls";
                save.FileName = "销售员-会员业绩明细表";
                if (save.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    //document→Excel
                    GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtensionSettings settings = new GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtensionSettings();
                    settings.FileFormat = GrapeCity.ActiveReports.Export.Excel.Page.FileFormat.Xls;
                    settings.MultiSheet = false;
                    GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtension excel = new GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtension();
                    // The provider takes the folder and the base name, and the renderer adds the
                    // extension. For example, D:\out\a.xls gives the folder D:\out and the name
                    // "a".
                    GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider provider = new GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider(new DirectoryInfo(save.FileName).Parent, System.IO.Path.GetFileNameWithoutExtension(new DirectoryInfo(save.FileName).Name));
                    document.Render(excel, provider, settings.GetSettings());

                    MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (Exception)
            {
                // Any failure, in the dialog or in rendering, only shows this message. The
                // exception is not rethrown.
                MessageBox.Show("导出文件错误请检查相关设置！");
            }
        }

    }
}
