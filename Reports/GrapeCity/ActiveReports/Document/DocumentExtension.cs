using System.IO;
using System.Windows;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Export.Excel.Page;
using GrapeCity.ActiveReports.Rendering.IO;
using GrapeCity.ActiveReports.Viewer.Wpf;
using forms = System.Windows.Forms;

namespace GrapeCity.ActiveReports.Document
{
    /// <summary>
    /// ActiveReports扩展类
    /// </summary>
    public static class DocumentExtension
    {
        /// <summary>
        /// 导出Excel
        /// </summary>
        /// <param name="document"></param>
        /// <param name="exprtoutName">导出的Excel名称</param>
        public static void ExprtOut(this PageDocument document, string exprtoutName)
        {
            try
            {
                forms.SaveFileDialog saveFileDialog = new forms.SaveFileDialog();
                saveFileDialog.Filter = "*.xls|.xls";
                saveFileDialog.FileName = exprtoutName;
                if (saveFileDialog.ShowDialog() == forms.DialogResult.OK)
                {
                    ExcelRenderingExtensionSettings ConvertExcelSetting = new ExcelRenderingExtensionSettings();
                    ConvertExcelSetting.FileFormat = FileFormat.Xls;
                    ConvertExcelSetting.MultiSheet = false;
                    ExcelRenderingExtension Convertexcel = new ExcelRenderingExtension();
                    FileStreamProvider Convertfile = new FileStreamProvider(new DirectoryInfo(saveFileDialog.FileName).Parent, Path.GetFileNameWithoutExtension(new DirectoryInfo(saveFileDialog.FileName).Name));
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
        /// 展示报表不带参数
        /// </summary>
        /// <param name="reportviewer"></param>
        /// <param name="reportPathName"></param>
        /// <param name="OnLocateDataSource">事件</param>
        /// <param name="pargram"></param>
        public static PageDocument DisplayReport(this Viewer.Wpf.Viewer reportviewer, string reportPathName, LocateDataSourceEventHandler OnLocateDataSource, string pargram)
        {
            try
            {
                //AR报表存放路径
                string path = System.AppDomain.CurrentDomain.BaseDirectory + @"Reports\AR\";

                var report = new PageReport(new FileInfo(path + reportPathName));
                PageDocument document = new PageDocument(report);
                document.LocateDataSource += OnLocateDataSource;
                //添加报表传入参数
                if (!string.IsNullOrEmpty(pargram))
                {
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
        /// 展示报表
        /// </summary>
        /// <param name="reportviewer"></param>
        /// <param name="reportPathName"></param>
        /// <param name="OnLocateDataSource">事件</param>
        /// <param name="pargram"></param>
        /// <param name="pargram1"></param>
        /// <param name="pargram2"></param>
        /// <param name="pargram3"></param>
        /// <param name="pargram4"></param>
        public static PageDocument DisplayReport(this Viewer.Wpf.Viewer reportviewer, string reportPathName, LocateDataSourceEventHandler OnLocateDataSource, string pargram, string pargram1, string pargram2, string pargram3, string pargram4)
        {
            try
            {
                //AR报表存放路径
                string path = System.AppDomain.CurrentDomain.BaseDirectory + @"Reports\AR\";

                var report = new PageReport(new FileInfo(path + reportPathName));
                PageDocument document = new PageDocument(report);
                document.LocateDataSource += OnLocateDataSource;
                //添加报表传入参数
                if (!string.IsNullOrEmpty(pargram))
                {
                    report.Report.ReportParameters[0].DefaultValue.Values.Clear();
                    report.Report.ReportParameters[0].DefaultValue.Values.Add(pargram);
                    report.Report.ReportParameters[1].DefaultValue.Values.Add(pargram1);
                    report.Report.ReportParameters[2].DefaultValue.Values.Add(pargram2);
                    report.Report.ReportParameters[3].DefaultValue.Values.Add(pargram3);
                    report.Report.ReportParameters[4].DefaultValue.Values.Add(pargram4);
                }
                reportviewer.LoadDocument(document);
                return document;
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }
        }
    }
}
