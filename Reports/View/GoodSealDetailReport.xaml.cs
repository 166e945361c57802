/*
 * Shows a goods sales detail report built from an ActiveReports page report file that is loaded
 * once in the constructor. Each time the viewer asks for data, OnLocateDataSource reads the date
 * range, category and goods name from the screen into fields. load_data and GetDateData then use
 * those fields to fill the report's two data sets. The constructor fetches the hotel name and
 * fills the category list before the first load. The query button reloads the same document, so
 * the handler runs again with the current filter values. The export button renders that document
 * to a single-sheet .xls file at a path the user picks.
 */
using Common;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Export.Excel.Page;
using GrapeCity.ActiveReports.Rendering.IO;
using Model;
using Model.WWarehouseService;
using Reports.ReportModels;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace Reports.View
{
    /// <summary>
    /// 商品销售明细表
    /// </summary>
    public partial class GoodSealDetailReport : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Report files are read from a Reports\AR folder under the application base directory, so
        /// the .rdlx file must be deployed there.
        /// </summary>
        private string CurrentFileLocation = AppDomain.CurrentDomain.BaseDirectory + "Reports\\AR\\";
        /// <summary>
        /// Start and end of the sales period; OnLocateDataSource sets them and load_data and
        /// GetDateData read them, so they only hold a usable range after the handler has run.
        /// </summary>
        private DateTime _bd;
        private DateTime _ed;
        /// <summary>
        /// Category filter sent to the sales query; null when the first entry, "全部", is selected.
        /// </summary>
        private string cateTitle;
        private string goodName;
        PageDocument document;
        PageReport report;
        string hotelName = string.Empty;
        public GoodSealDetailReport()
        {
            InitializeComponent();
            // Report, document and handler are set up before Inint runs, because Inint ends by
            // calling Load_Report, which loads this document into the viewer.
            report = new PageReport(new FileInfo(CurrentFileLocation + "GoodsSealDetailRpt.rdlx"));
            document = new PageDocument(report);
            document.LocateDataSource += OnLocateDataSource;
            // Fetched before Inint because Load_Report writes it into the first report parameter;
            // First throws if the lookup returns no hotel.
            hotelName = Model.ServiceConnect.HotelConnect.SearchHHotel(new Model.HotelService.THHotel { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;
            Inint();
        }
        // 加载报表数据源
        public void Load_Report()
        {
            // Clearing before adding keeps exactly one default value, even when the query button
            // calls this again and again.
            report.Report.ReportParameters[0].DefaultValue.Values.Clear();
            report.Report.ReportParameters[0].DefaultValue.Values.Add(hotelName);
            // Loading the document makes the report request its data, which raises
            // LocateDataSource and runs OnLocateDataSource.
            ReportViewer.LoadDocument(document);
        }

        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            //默认预选时间 当天0：00-次日00：00;
            _bd = DateTime.Now.Date;
            // For any day D this gives D 00:00:00 to D 23:59:59, one second short of the next
            // midnight.
            _ed = DateTime.Now.Date.AddDays(1).AddSeconds(-1);

            // Dispatcher.Invoke runs the block synchronously on the UI thread, so the controls are
            // read from the thread that owns them and the fields are set before the data sets
            // below are built.
            Dispatcher.Invoke(new Action(() =>
            {
                if (BeginDate.SelectedValue == null || EndDate.SelectedValue == null)
                {
                    // Empty pickers are reset to today's full-day range, so Convert.ToDateTime
                    // never receives null, which would give DateTime.MinValue.
                    BeginDate.SelectedValue = DateTime.Now.Date;
                    EndDate.SelectedValue = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
                }
                _bd = Convert.ToDateTime(BeginDate.SelectedValue);
                _ed = Convert.ToDateTime(EndDate.SelectedValue);
                // The first item, inserted by Inint, has the text "全部"; any other selection
                // becomes a category filter through the string of its selected value.
                cateTitle = categoryType.Text.Equals("全部") ? null : categoryType.SelectedValue.ToString();
                goodName = GoodsNameText.Text;
            }));

            // Each named data set in the report file is filled separately: DataSet1 gets the sales
            // rows and DataSet2 one row with the period; other names are left without data.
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
        /// 绑定报表数据
        /// </summary>
        /// <returns></returns>
        private object load_data()
        {
            // All filters travel in one query object together with the report hotel code; an empty
            // goods name box is passed as an empty string.
            ObservableCollection<WSale> WSaleList = WareHouseConnect.SearWSaleByAccount(
                new TwSaleAccount
                {
                    Catetitle = cateTitle,
                    Goodstitle = goodName,
                    StartTime = _bd,
                    EndTime = _ed,
                    HotelCode = CommonEnums.ReportHotelCode,

                }); ;

            return WSaleList;
        }

        private object GetDateData()
        {
            // Wraps the period in a one-element list so the report can bind it like any other data
            // set, for example to print the range in a header.
            List<ReportDateModel> dateModel = new List<ReportDateModel>();
            var m = new ReportDateModel();
            m.StartTime = _bd;
            m.EndTime = _ed;
            dateModel.Add(m);

            return dateModel;
        }

        /// <summary>
        /// 初始化界面 加载物品类别
        /// </summary>
        public void Inint()
        {
            // Category entries get only Text; their Value stays null.
            ObservableCollection<WGoodsCategory> B = WareHouseConnect.SearchWGoodsCategory(new TWGoodsCategory());
            ComboBoxItem b;
            foreach (var item in B)
            {
                b = new ComboBoxItem() { Text = item._cate_title };
                categoryType.Items.Add(b);
            }
            // Inserted after the loop so "全部" sits at index 0 and is selected by default.
            categoryType.Items.Insert(0, new ComboBoxItem() { Text = "全部", Value = 0 });
            categoryType.SelectedIndex = 0;
            //变更此处 预选时间默认为当天0:00-次日0:00
            BeginDate.SelectedValue = DateTime.Now.Date;
            EndDate.SelectedValue = DateTime.Now.Date.AddDays(1).AddSeconds(-1);

            //初始化加载所有数据
            Load_Report();
        }

        /// <summary>
        /// 查询按钮 响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            Load_Report();
        }

        /// <summary>
        ///  导出报表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // This is the Windows Forms dialog, which is why its result is compared with
                // DialogResult.OK.
                var fileDialog = new SaveFileDialog();
                //指定文件类型
                fileDialog.Filter = "*.xls|.xls";
                //文件名
                fileDialog.FileName = "商品销售明细表";
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    var settings = new ExcelRenderingExtensionSettings();
                    settings.FileFormat = FileFormat.Xls;
                    //不分Sheet导出
                    settings.MultiSheet = false;
                    ExcelRenderingExtension extension = new ExcelRenderingExtension();

                    // The chosen path is split into its folder and bare name, e.g.
                    // C:\out\商品销售明细表.xls becomes folder C:\out and name 商品销售明细表.
                    var provider = new FileStreamProvider(new DirectoryInfo(fileDialog.FileName).Parent,
                        Path.GetFileNameWithoutExtension(new DirectoryInfo(fileDialog.FileName).Name));
                    document.Render(extension, provider, settings.GetSettings());
                    System.Windows.MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (Exception)
            {
                // Any exception from the dialog or rendering is swallowed here and only reported
                // through this message box.
                System.Windows.MessageBox.Show("导出文件错误请检查相关设置！");
            }
        }

        /// <summary>
        /// 下拉框选项
        /// </summary>
        public class ComboBoxItem
        {
            public string Text { get; set; }
            public object Value { get; set; }

            /// <summary>
            /// Returning Text lets a list showing these items display the category name.
            /// </summary>
            public override string ToString()
            {
                return Text;
            }
        }
    }
}
