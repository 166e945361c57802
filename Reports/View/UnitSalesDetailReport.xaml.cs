/*
 * Shows a report of sales per salesperson and per unit, using an ActiveReports page report
 * definition that is read from disk. The constructor loads the definition into a PageDocument,
 * hooks OnLocateDataSource, looks up the hotel name and shows the report. When the viewer asks for
 * data, OnLocateDataSource reads the date pickers on the UI thread. It gives DataSet1 the rows
 * from load_data and DataSet2 the single date range from GetDateData. The bg and ed fields are
 * shared state written by both the handler and load_data, so GetDateData returns whichever range
 * was written last.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Expressions;
using GrapeCity.ActiveReports.Export.Excel.Page;
using GrapeCity.ActiveReports.Viewer.Wpf;
using Telerik.Windows.Controls;
using Model;
using System.Collections.ObjectModel;
using Model.HotelService;
using Model.ServiceConnect;
using Reports.ReportModels;
using Model.UserService;
using System.Windows.Forms;
using Model.UserModels;
using Common;
namespace Reports.View
{
    /// <summary>
    /// UnitSalesDetailReport.xaml 的交互逻辑
    /// </summary>
    public partial class UnitSalesDetailReport : System.Windows.Controls.UserControl
    {
        #region 读取rpx文件
        private PageDocument document;
        private PageReport report;
        /// <summary>
        /// Report definitions are looked up in a Reports\AR\ folder under the application's base
        /// directory.
        /// </summary>
        string CurrentFileLocation = AppDomain.CurrentDomain.BaseDirectory + @"Reports\AR\";
        string hotelName = string.Empty;          
        /// <summary>
        /// bg and ed start as DateTime.MinValue and are overwritten by OnLocateDataSource and again
        /// by load_data before any rows are built.
        /// </summary>
        DateTime bg = new DateTime();
        DateTime ed = new DateTime();
        public UnitSalesDetailReport()
        {
            InitializeComponent();
            report = new PageReport(new FileInfo(this.CurrentFileLocation + "UnitSalesDetailRpt.rdlx"));
            document = new PageDocument(report);
            document.LocateDataSource += new LocateDataSourceEventHandler(OnLocateDataSource);
            // If the search finds no hotel for the report hotel code, First throws and the control
            // cannot be constructed.
            hotelName = HotelConnect.SearchHHotel(new THHotel { _hotel_code=CommonEnums.ReportHotelCode }).First()._name;
            Load_Report();
        }
        private void Load_Report()
        {
            try
            {             
                // The parameter's default is cleared before the hotel name is added, so repeated
                // calls from the query button leave exactly one value.
                report.Report.ReportParameters[0].DefaultValue.Values.Clear();
                report.Report.ReportParameters[0].DefaultValue.Values.Add((ExpressionInfo)hotelName);
                //加载报表展示
                this.ReportViewer.LoadDocument(document);
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }
        /// <summary>
        /// 按时间设置查询范围
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            // These are the fallback values for today, from 00:00:00 to 23:59:59; the pickers
            // normally replace them in the next block.
            bg = DateTime.Now.Date;
            ed = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            // Invoke runs the block synchronously on the control's dispatcher thread, so the
            // pickers can be read whichever thread raises the event.
            this.Dispatcher.Invoke(new Action(() =>
            {
                // If either picker is empty, both are reset to cover the whole of today.
                if (!this.BeginDate.SelectedValue.HasValue || !this.EndDate.SelectedValue.HasValue)
                {
                    this.BeginDate.SelectedValue = DateTime.Now.Date;
                    this.EndDate.SelectedValue = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
                }
                bg = Convert.ToDateTime(this.BeginDate.SelectedValue);
                ed = Convert.ToDateTime(this.EndDate.SelectedValue);
            }));
            // These names must match the data source and data set names in the report definition;
            // for any other name, args.Data is left unset.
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
        /// Wraps the current range in a one-element list, so the report can bind it as a data set
        /// of one row.
        /// </summary>
        private object GetDateData()
        {
            List<ReportDateModel> spList = new List<ReportDateModel>();
            ReportDateModel sp = new ReportDateModel();
            sp.StartTime = bg;
            sp.EndTime = ed;
            spList.Add(sp);
            return spList;
        }
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            Load_Report();
        }  
        /// <summary>
        /// Builds the detail rows in two passes: first one row per service result, then a zero row
        /// for each matching unit that has no result in the range.
        /// </summary>
        public object load_data()
        {
            List<Reports.ReportModels.UnitSalesDetailRptModel> spList = new List<Reports.ReportModels.UnitSalesDetailRptModel>();
            ObservableCollection<UnitFateModel> resultList = new ObservableCollection<UnitFateModel>();    
            this.Dispatcher.Invoke(new Action(() =>
            {               
                // When a picker is empty here, the range defaults to yesterday 00:00 through today
                // 00:00.
                if (!this.BeginDate.SelectedDate.HasValue || !this.EndDate.SelectedDate.HasValue)
                {
                    this.BeginDate.SelectedDate = DateTime.Now.AddDays(-1).Date;
                    this.EndDate.SelectedDate = DateTime.Now.Date;
                }                
                bg = Convert.ToDateTime(this.BeginDate.SelectedDate);
                ed = Convert.ToDateTime(this.EndDate.SelectedDate);
                // The typed salesperson text is passed to the service together with the range and
                // the hotel code, so the results are already filtered.
                TUProtocolUnit ss = new TUProtocolUnit { _name = this.SalesName.Text, _contract_begin = bg, _contract_end = ed ,_hotel_code=CommonEnums.ReportHotelCode};
                resultList = UserConnect.SearchUProtocolUnitFeat(ss);
            }));
            //查询销售员单位档案数据，单位分组显示
            DataPage<TUProtocolUnit> page = UserConnect.SearchUProtocolUnitPage(new TUProtocolUnit() { _is_disable = 0,_contract_begin=bg,_contract_end=ed}, null, false);            
            
                foreach (var item1 in resultList)
                {
                    Reports.ReportModels.UnitSalesDetailRptModel UnitSalesDetailRptModel = new Reports.ReportModels.UnitSalesDetailRptModel();
                    UnitSalesDetailRptModel.StartTime = bg;
                    UnitSalesDetailRptModel.EndTime = ed;
                    // A result with a blank salesman is labelled 未分组, so the report can group it
                    // under that label.
                    UnitSalesDetailRptModel.Sales=string.IsNullOrWhiteSpace(item1.SalesMan)?"未分组":item1.SalesMan;
                    UnitSalesDetailRptModel.Unit = item1.Unit;
                    UnitSalesDetailRptModel.ContractNo=item1.ContractNo;
                    UnitSalesDetailRptModel.Nights = Convert.ToSingle(item1.Nights);
                    UnitSalesDetailRptModel.RoomFee = Convert.ToSingle(item1.RoomFee);
                    UnitSalesDetailRptModel.OtherFee = Convert.ToSingle(item1.Other);
                    UnitSalesDetailRptModel.Dining = Convert.ToSingle(item1.CanYing);
                    UnitSalesDetailRptModel.Entertainment = Convert.ToSingle(item1.Yule);
                    // Total adds the four fee columns and leaves out nights; for example, room 300
                    // + other 20 + dining 50 + entertainment 0 gives 370.
                    UnitSalesDetailRptModel.Total=UnitSalesDetailRptModel.RoomFee+UnitSalesDetailRptModel.OtherFee+UnitSalesDetailRptModel.Dining+UnitSalesDetailRptModel.Entertainment;
                    spList.Add(UnitSalesDetailRptModel);
                 }
                       

            List<TUProtocolUnit> unitTemp = new List<TUProtocolUnit>();            
            // Only salespeople flagged as salesmen and not forbidden are used, so units owned by
            // anyone else never get a zero row.
            ObservableCollection<THUser> _userlist = WareHouseConnect.SearchHUser(new THUser { _salesman = 1, _forbidden = 0 });
            List<TUProtocolUnit> unitList = new List<TUProtocolUnit>(); 
                foreach (var item in _userlist)
                {                      
                    // The loop overwrites each matching unit's _user_id with the salesperson's
                    // name, so from here on _user_id holds a display name rather than an id.
                    List<TUProtocolUnit> temp = page.List.Where(x => x._user_id == item._user_id).ToList();
                    if (temp != null)
                    {
                        temp.ForEach(x => { x._user_id = item._name; });
                        unitTemp.AddRange(temp);
                    }
                }
                this.Dispatcher.Invoke(new Action(() =>
                {
                    // This runs on the UI thread to read the text box; Contains("") is true, so an
                    // empty box keeps every mapped unit.
                    unitList = unitTemp.Where(x => x._user_id.Contains(this.SalesName.Text)).ToList();
                }));
                  
                foreach (var tem in unitList)
                {
                    // Units are matched to results by archives number; any unit with no result
                    // still gets listed, with all figures at zero.
                    List<UnitFateModel> ss = resultList.Where(y => y.ArchivesNo == tem._archives_no).ToList();
                    if (ss.Count<=0)
                    {
                        Reports.ReportModels.UnitSalesDetailRptModel UnitSalesDetailRptModelk = new Reports.ReportModels.UnitSalesDetailRptModel();
                        UnitSalesDetailRptModelk.StartTime = bg;
                        UnitSalesDetailRptModelk.EndTime = ed;
                        // Sales here is the name that was mapped in above, while result rows take
                        // SalesMan, so both kinds of row group under the same label only if these
                        // strings agree.
                        UnitSalesDetailRptModelk.Sales = tem._user_id;
                        UnitSalesDetailRptModelk.ContractNo = tem._contract_no;
                        UnitSalesDetailRptModelk.Unit = tem._name;
                        UnitSalesDetailRptModelk.Nights = 0;
                        UnitSalesDetailRptModelk.RoomFee = 0;
                        UnitSalesDetailRptModelk.OtherFee=0;
                        UnitSalesDetailRptModelk.Dining = 0;
                        UnitSalesDetailRptModelk.Entertainment =0;
                        UnitSalesDetailRptModelk.Total = 0;
                        spList.Add(UnitSalesDetailRptModelk);
                    }
                }              
              
            // Result rows come first and zero rows after; any grouping and ordering by salesperson
            // is left to the report layout.
            return spList;
        }
        
    private void Export_Button_Click(object sender, RoutedEventArgs e)
      {
          try
          {
             
              // The file dialog comes from Windows Forms and blocks until the user closes it;
              // cancelling skips the export.
              SaveFileDialog save_file_dialog = new SaveFileDialog();
              save_file_dialog.Filter = "*.xls|.xls";
              save_file_dialog.FileName = "销售员-单位业绩明细表";
              if (save_file_dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
              {
                  //.rpx文件输出为excel
                  // Create an instance of the export settings
                  var settings = new ExcelRenderingExtensionSettings { FileFormat = FileFormat.Xls, MultiSheet = false };
                  // Create an instance of the export provider
                  var exportExcel = new ExcelRenderingExtension();
                  // Create an instance of the stream provider
                  var streamProvider = new GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider(new DirectoryInfo(save_file_dialog.FileName).Parent, Path.GetFileNameWithoutExtension(new DirectoryInfo(save_file_dialog.FileName).Name));
                  // The stream provider is given the chosen folder and the file name without its
                  // extension; for example, C:\out\a.xls becomes folder C:\out and base name a.
                  document.Render(exportExcel, streamProvider, settings.GetSettings());
                  System.Windows.MessageBox.Show("文件已经成功导出！");
              }
          }
          catch (Exception)
          {
              // Any exception from the dialog or the rendering is caught here and replaced by a
              // generic message, so its details are not shown.
              System.Windows.MessageBox.Show("导出文件错误请检查相关设置！");
          }
      }
      #endregion


        
    }
}
