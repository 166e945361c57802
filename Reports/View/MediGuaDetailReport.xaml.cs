/*
 * Shows the MediGuaDetailRpt report by driving ActiveReports directly. The constructor loads the
 * rdlx from the Reports\AR folder under the application base directory, wraps it in a PageDocument
 * and handles its LocateDataSource event. That handler fills DataSet1 from the query object par
 * and DataSet2 from the picker dates. Load_Report puts the hotel name into the first report
 * parameter and reloads the viewer; it runs at construction, on Loaded and on the query button.
 * Export renders the same document to an Excel file.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using GrapeCity.ActiveReports;
using Microsoft.Win32;
using Model.HotelService;
using Model.ServiceConnect;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Export.Excel.Page;
using System;
using Common;

namespace Reports.View
{
    /// <summary>
    /// Interaction logic for MediGuaDetailReport.xaml
    /// </summary>
    public partial class MediGuaDetailReport : UserControl
    {
        private PageDocument document;
        private PageReport report;
        string CurrentFileLocation = AppDomain.CurrentDomain.BaseDirectory + "Reports\\AR\\";
        DateTime _bd, _ed;
        string hotelName = string.Empty;
        /// <summary>
        /// Defaults to the first of the current month through today at 23:59 with no seconds: on
        /// the 15th, the range is the 1st 00:00 to the 15th 23:59:00.
        /// </summary>
        UnitInPara par = new UnitInPara()
        {
            HotelCode=User.GetHotel()._hotel_code,
            StartTime = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1),
            EndTime = System.DateTime.Now.Date.AddHours(23).AddMinutes(59)
        }; 

        public MediGuaDetailReport()
        {
             this.InitializeComponent();
             report = new PageReport(new System.IO.FileInfo(CurrentFileLocation + "MediGuaDetailRpt.rdlx"));
            document = new PageDocument(report);
            document.LocateDataSource += new LocateDataSourceEventHandler(this.OnLocateDataSource);

            hotelName = HotelConnect.SearchHHotel(new THHotel() { _hotel_code = global::Common.CommonEnums.ReportHotelCode })[0]._name; ;
            BeginDate.DateTimeText = par.StartTime.ToString();
            EndDate.DateTimeText = par.EndTime.ToString();
             Load_Report();
        }
        private void Load_Report()
        {
            // Clearing before adding keeps exactly one default value across repeated loads.
            report.Report.ReportParameters[0].DefaultValue.Values.Clear();
            report.Report.ReportParameters[0].DefaultValue.Values.Add(hotelName);
            ReportViewer.LoadDocument(document);
       
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Load_Report();
        }

        /// <summary>
        /// _bd/_ed start at today's bounds, then the picker values replace them. Dispatcher.Invoke
        /// runs the block on the UI thread and waits, because WPF controls can only be read there
        /// and the results are needed below.
        /// </summary>
        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            _bd = System.DateTime.Now.Date;
            _ed = System.DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            this.Dispatcher.Invoke((Action)(() =>
            {
                
              // If either picker is empty, both are reset to today 00:00:00 through 23:59:59.
              if (!BeginDate.SelectedValue.HasValue || !EndDate.SelectedValue.HasValue)
              {                  
                  BeginDate.SelectedValue = System.DateTime.Now.Date;
                  EndDate.SelectedValue = System.DateTime.Now.Date.AddDays(1).AddSeconds(-1);
              }
               // These dates feed only the DataSet2 row; the query in par uses the dates written
               // by the SelectionChanged handlers.
               _bd = Convert.ToDateTime(BeginDate.SelectedValue);
               _ed = Convert.ToDateTime(EndDate.SelectedValue);
            }));
            // Any other source or set leaves args.Data unset.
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
        private object GetDateData()
        {
            List<ReportDateModel> list = new List<ReportDateModel>();
            ReportDateModel model = new ReportDateModel();
            model.StartTime = _bd;
            model.EndTime = _ed;
            list.Add(model);
            return list;
        }

        private object load_data()
        {
            // Reads the unit name text on the UI thread and stores it as the CustomAcc filter
            // before the query runs.
            this.Dispatcher.Invoke((Action)(() =>
            {
                par.CustomAcc = UnitName.Text;
            }));
            return HotelConnect.SelectMediGuaDetail(this.par);
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            Load_Report();
        }

        private void BeginDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            par.StartTime = Convert.ToDateTime(BeginDate.DateTimeText);
        }

        private void EndDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            par.EndTime = Convert.ToDateTime(EndDate.DateTimeText);
        }

        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
                sfd.Filter = "*.xls|.xls";
                sfd.FileName = "中介挂账明细表";
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {

                    //导出Excel 
                    ExcelRenderingExtensionSettings settings = new ExcelRenderingExtensionSettings();
                    settings.FileFormat = FileFormat.Xls; 
                    settings.MultiSheet = false;       

                    ExcelRenderingExtension ee = new ExcelRenderingExtension();

                    // The provider gets the folder of the chosen path and the file name without
                    // its extension, and the renderer names the output from that base name.
                    GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider sp = new GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider(new System.IO.DirectoryInfo(sfd.FileName).Parent, System.IO.Path.GetFileNameWithoutExtension(new System.IO.DirectoryInfo(sfd.FileName).Name));
                    document.Render(ee, sp, settings.GetSettings());


                    System.Windows.MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (Exception)
            {
                System.Windows.MessageBox.Show("导出文件错误请检查相关设置！");
            }
        }

    }






}
