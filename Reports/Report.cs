/*
 * Instance version of report display and export, where the loaded report and document are kept in
 * fields. DisplayReport routes each data request from the document to a private handler. That
 * handler passes the data source and data set names to OnLoadData subscribers as a ReportDataSet
 * and hands back whatever object they return. ExportOut renders the stored document, so
 * DisplayReport must run first on the same instance.
 */
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Viewer.Wpf;
using GrapeCity.ActiveReports.Export.Excel.Page;
using GrapeCity.ActiveReports.Rendering.IO;
using System;
using System.Windows;
using System.IO;
using forms = System.Windows.Forms;

namespace Reports
{
    public class CommReport
    {

        /// <summary>
        /// Both fields are replaced on every DisplayReport call, so ExportOut always exports the
        /// most recently displayed report.
        /// </summary>
        private PageReport report;
        private PageDocument document;

        /// <summary>
        /// 打印报表
        /// </summary>
        /// <param name="reportviewer"></param>
        /// <param name="reportPathName"></param>
        public PageDocument DisplayReport(Viewer reportviewer, string reportPathName, string pargram = "")
        {
            try
            {
                //AR报表存放路径
                string path = System.AppDomain.CurrentDomain.BaseDirectory + @"Reports\AR\";

                report = new PageReport(new FileInfo(path + reportPathName));
                document = new PageDocument(report);
                // The private handler is used here so that callers subscribe to OnLoadData with a
                // ReportDataSet and never handle LocateDataSourceEventArgs.
                document.LocateDataSource += new LocateDataSourceEventHandler(OnLocateDataSource);

                //添加报表传入参数
                if (!string.IsNullOrEmpty(pargram))
                {
                    // A non-empty pargram replaces the first parameter's default, which requires
                    // the report to declare at least one parameter.
                    report.Report.ReportParameters[0].DefaultValue.Values.Clear();
                    report.Report.ReportParameters[0].DefaultValue.Values.Add(pargram);
                }
                reportviewer.LoadDocument(document);

                return document;
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }
        }

        /// <summary>
        /// 导出Excel
        /// </summary>
        /// <param name="exportName">导出的Excel名称</param>
        public void ExportOut(string exportName)
        {
            try
            {
                forms.SaveFileDialog saveFileDialog = new forms.SaveFileDialog();
                saveFileDialog.Filter = "*.xls|.xls";
                saveFileDialog.FileName = exportName;
                if (saveFileDialog.ShowDialog() == forms.DialogResult.OK)
                {
                    ExcelRenderingExtensionSettings ConvertExcelSetting = new ExcelRenderingExtensionSettings();
                    ConvertExcelSetting.FileFormat = FileFormat.Xls;
                    ConvertExcelSetting.MultiSheet = false;
                    ExcelRenderingExtension Convertexcel = new ExcelRenderingExtension();
                    FileStreamProvider Convertfile = new FileStreamProvider(new DirectoryInfo(saveFileDialog.FileName).Parent, Path.GetFileNameWithoutExtension(new DirectoryInfo(saveFileDialog.FileName).Name));
                    // If DisplayReport has not run, document is null, so this throws and the catch
                    // below shows the error message.
                    document.Render(Convertexcel, Convertfile, ConvertExcelSetting.GetSettings());
                    MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (System.Exception)
            {
                MessageBox.Show("导出文件错误请检查相关设置！");
            }
        }


        /// <summary>
        /// 定位数据源
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public delegate object LoadDataDelegate(ReportDataSet ds);
        public event LoadDataDelegate OnLoadData;
        /// <summary>
        /// Runs once for each data set the report requests, for example DataSourceName "DS1" and
        /// DataSetName "Orders". Without subscribers args.Data stays unset.
        /// </summary>
        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            if (OnLoadData != null)
            {
                ReportDataSet reportDataSet = new ReportDataSet { DataSource = args.DataSourceName, DataSet = args.DataSetName };
                // With several subscribers, the delegate call returns the value of the last one
                // invoked.
                args.Data = OnLoadData(reportDataSet);
            }
        }

    }

    /// <summary>
    /// Names the data source and data set that a report is asking for, so an OnLoadData subscriber
    /// can choose which data to return.
    /// </summary>
    public class ReportDataSet
    {
        /// <summary>
        /// 数据源
        /// </summary>
        public string DataSource { get; set; }
        /// <summary>
        /// 数据集
        /// </summary>
        public string DataSet { get; set; }
    }
}
