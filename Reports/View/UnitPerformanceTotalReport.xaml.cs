/*
 * Shows the page report laid out in UnitPerformanceTotalRpt.rdlx in an ActiveReports viewer, opens
 * child reports from its hyperlinks and exports it to Excel. The constructor builds one reusable
 * document and fills the combo box, and both the Loaded event and the confirm button load the
 * document. The date pickers and the combo box write into the shared par filter, which load_data
 * sends to the service when the viewer asks for DataSet1. A hyperlink click stores its values in
 * MEMBERARCHIVESNO and TYPEMONEY before the child document loads, because the child's data
 * callback reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using Model.HotelService;
using Model.ServiceConnect;
using Common;
using Telerik.Windows.Controls;
using GrapeCity.ActiveReports.Viewer.Win;
using GrapeCity.ActiveReports.Export.Excel;
using GrapeCity.ActiveReports.Export.Excel.Page;
using Model.UserService;
using GrapeCity.ActiveReports.Rendering.IO;
using GrapeCity.ActiveReports.Extensibility.Rendering.IO;
using GrapeCity.ActiveReports.Extensibility.Rendering;

namespace Reports.View
{
    /// <summary>
    /// 单位业绩汇总表
    /// </summary>
    public partial class UnitPerformanceTotalReport : UserControl
    {
        private string CurrentFileLocation = AppDomain.CurrentDomain.BaseDirectory + @"Reports\AR\";
        private PageDocument document;
        string hotelName = string.Empty;
        DateTime _bd;
        DateTime _ed;
        /// <summary>
        /// Filter for DataSet1. It covers this hotel, with contract begin at 00:00 on the first of
        /// the current month and contract end at the moment the control is created. The combo box
        /// sets _archives_no.
        /// </summary>
        private TUProtocolUnit par = new TUProtocolUnit()
        {
            _hotel_code = User.GetHotel()._hotel_code,
            _contract_begin = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
            _contract_end = DateTime.Now,
        };
        PageReport report;
        public UnitPerformanceTotalReport()
        {
            InitializeComponent();
            // The first LoadDocument waits for Loaded; the constructor itself does not load the
            // report.
            this.Loaded += new RoutedEventHandler(UserControl_Loaded);
            //绑定数据源
            report = new PageReport(new FileInfo(CurrentFileLocation + "UnitPerformanceTotalRpt.rdlx"));
            document = new PageDocument(report);
            document.LocateDataSource += new LocateDataSourceEventHandler(OnLocateDataSource);
            hotelName = HotelConnect.SearchHHotel(new THHotel { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;
            BeginDate.DateTimeText = par._contract_begin.ToString();
            EndDate.DateTimeText = par._contract_end.ToString();
            Model.WareHouseConnect.SearchHUser(new THUser() { _hotel_code = User.GetHotel()._hotel_code, _salesman = 1 });
            // An empty TUProtocolUnit is passed as the filter. Each returned unit becomes an item
            // that shows _name and carries _archives_no as its value.
            var results = UserConnect.SearchUProtocolUnit(new TUProtocolUnit());
            foreach (var component in results)
            {
                var combobox = new ComboBoxItem()
                {
                    Text = component._name,
                    Value = component._archives_no
                };
                this.salesman.Items.Add(combobox);
            }
            // The 全部 item goes in at index 0 after the loop. Selecting it leads
            // salesman_SelectionChanged to set par._archives_no to null.
            this.salesman.Items.Insert(0, new ComboBoxItem { Text = "全部", Value = 0 });
            salesman.SelectedIndex = 0;
        }

        #region 数据源
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            Load_Report();
        }
        private void Load_Report()
        {
            // Parameter 0 is reset to just the hotel name before each load. LoadDocument then has
            // the viewer pull its data through OnLocateDataSource.
            this.report.Report.ReportParameters[0].DefaultValue.Values.Clear();
            this.report.Report.ReportParameters[0].DefaultValue.Values.Add(hotelName);
            this.ReportViewer.LoadDocument(document);
        }
        /// <summary>
        /// 加载一个数据源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            _bd = DateTime.Now.Date;
            _ed = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            // Runs on the UI thread and waits, so _bd and _ed hold the picker values before any
            // data is built. If a picker is empty, both become today, 00:00:00 to 23:59:59.
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (BeginDate.SelectedValue is null || EndDate.SelectedValue is null)
                {
                    BeginDate.SelectedValue = DateTime.Now.Date;
                    EndDate.SelectedValue = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
                }
                _bd = Convert.ToDateTime(BeginDate.SelectedValue);
                _ed = Convert.ToDateTime(EndDate.SelectedValue);
            }));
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
        /// One-row list for DataSet2 carrying _bd and _ed. These come from SelectedValue, whereas
        /// par's dates come from DateTimeText.
        /// </summary>
        private object GetDateData()
        {
            List<ReportDateModel> list = new List<ReportDateModel>();
            ReportDateModel data = new ReportDateModel();
            data.StartTime = _bd;
            data.EndTime = _ed;
            list.Add(data);
            return list;
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        /// <returns></returns>
        private object load_data()
        {
            // Uses par exactly as the handlers last left it and reads no controls.
            return UserConnect.SelectUnitPerformanceTotal(par);
        }
        /// <summary>
        /// 加载二级报表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnLocateDataSourceDetails(object sender, LocateDataSourceEventArgs args)
        {
            // Every data set of the child report gets the same detail list, whatever its name.
            args.Data = SearchReportDataDetails();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Load_Report();
        }
        #endregion



        /// <summary>
        /// 跳转至二级报表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        string MEMBERARCHIVESNO = "";
        /// <summary>
        /// Together with MEMBERARCHIVESNO, this is set by ReportViewer_HyperLink and read later by
        /// SearchReportDataDetails when a child document asks for data. One pair is shared by every
        /// child report opened.
        /// </summary>
        string TYPEMONEY = "";
        private void ReportViewer_HyperLink(object sender, HyperLinkEventArgs e)
        {
            // The link target is parsed as key=value pairs joined by &. ArchivesNo, type and
            // ChildrenReportName must be present, or KeyNotFoundException is thrown. The local par
            // hides the filter field of the same name.
            var hyperLink = e.HyperLink.ToString();
            var par = HyperLinkToDictionary(hyperLink);
            MEMBERARCHIVESNO = par["ArchivesNo"].ToString();
            TYPEMONEY = par["type"].ToString();
            var ChildrenReportName = par["ChildrenReportName"].ToString();
            // ChildrenReportName picks the layout under Reports\AR; for example, a value X loads
            // X.rdlx.
            var reportPath = CurrentFileLocation + ChildrenReportName + ".rdlx";
            //绑定数据源
            PageReport _childPage = new PageReport(new FileInfo(reportPath));
            PageDocument _childDocument = new PageDocument(_childPage);
            _childDocument.LocateDataSource += new LocateDataSourceEventHandler(OnLocateDataSourceDetails);
            // Marking the event handled keeps the viewer from acting on the link itself.
            e.Handled = true;
            var _childrptWin = new ChildrenRpt();
            _childrptWin.Children_ReportViewer.LoadDocument(_childDocument);
            // ShowDialog blocks until the child window closes, with the main window as its owner.
            _childrptWin.Owner = Application.Current.MainWindow;
            _childrptWin.ShowDialog();
        }
        /// <summary>
        /// 查询二级报表数据
        /// </summary>
        /// <returns></returns>
        public List<MemberConsumptionRankingDetails> SearchReportDataDetails()
        {
            // Filters by the clicked archive number and the business-type prefix from
            // GetBusinessType.
            var result = HotelConnect.SelectUnitDetail(new ReportInPutPar() { MemberArchivesNo = MEMBERARCHIVESNO, BusinessType = GetBusinessType(TYPEMONEY) });
            return result.ToList();
        }
        /// <summary>
        /// 类型
        /// </summary>
        /// <param name="TYPEMONEY"></param>
        /// <returns></returns>
        private string GetBusinessType(string TYPEMONEY)
        {
            // Only the exact lowercase string ff picks the first prefix. Anything else, including
            // FF or null, gets the second.
            if (TYPEMONEY == "ff")
            {
                return "YW-SR-FF-";
            }
            else
            {
                return "YW-SR-XF-";
            }
        }


        /// <summary>
        /// 将超链接中的参数值转化为字典
        /// </summary>
        /// <param name="hyperLink"></param>
        /// <returns></returns>
        public Dictionary<object, object> HyperLinkToDictionary(string hyperLink)
        {
            Dictionary<object, object> dictionary = new Dictionary<object, object>();
            // Each & segment is split on =, and only the text before the first = and the text
            // between the first and second = are kept, so a=1=2 stores 1 under a. A segment
            // without = throws IndexOutOfRangeException, an empty string fails the same way, and a
            // repeated key makes Add throw ArgumentException.
            string[] str = hyperLink.Split(new char[] { '&' });
            foreach (string keyvaluepar in str)
            {
                string[] keyvalue = keyvaluepar.Split(new char[] { '=' });
                dictionary.Add(keyvalue[0], keyvalue[1]);
            }
            return dictionary;
        }
        /// <summary>
        /// 导出按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
                sfd.Filter = "*.xls|.xls";
                sfd.FileName = "单位业绩汇总表";
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // 确定导出数据类型
                    ExcelRenderingExtensionSettings xlssettings = new ExcelRenderingExtensionSettings();
                    xlssettings.FileFormat = GrapeCity.ActiveReports.Export.Excel.Page.FileFormat.XLS;
                    xlssettings.MultiSheet = false; // true:按页生成多sheet; false:生成整张sheet

                    ExcelRenderingExtension xlsext = new ExcelRenderingExtension();
                    // The chosen path's folder and extensionless name go to FileStreamProvider,
                    // and the renderer writes the single-sheet XLS there.
                    StreamProvider sp = new FileStreamProvider(new DirectoryInfo(sfd.FileName).Parent, Path.GetFileNameWithoutExtension(new DirectoryInfo(sfd.FileName).Name));
                    document.Render(xlsext, sp, xlssettings.GetSettings());
                    MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (Exception)
            {
                // Every exception from the dialog or the render is reduced to this one message.
                MessageBox.Show("导出文件错误请检查相关设置！");
            }
        }


        private void BeginDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Convert.ToDateTime parses the picker text and throws FormatException on text it
            // can't parse.
            par._contract_begin = Convert.ToDateTime(BeginDate.DateTimeText);
        }

        private void EndDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            par._contract_end = Convert.ToDateTime(EndDate.DateTimeText);
        }
        /// <summary>
        /// 销售人员
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void salesman_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null Value leaves _archives_no unchanged. The 全部 item, detected by its text, sets
            // it to null, and any other item stores its archive number as a string.
            ComboBoxItem cbi = (sender as RadComboBox).SelectedItem as ComboBoxItem;
            if (cbi.Value != null)
            {
                if (cbi.Text == "全部")
                {
                    par._archives_no = null;
                }
                else
                {
                    par._archives_no = cbi.Value.ToString();
                }
            }
        }

        /// <summary>
        /// Item holder for the combo box. ToString returns Text, so the box displays that text.
        /// </summary>
        public class ComboBoxItem
        {
            public string Text { get; set; }
            public object Value { get; set; }
            public override string ToString()
            {
                return Text;
            }
        }

       

    }
}
