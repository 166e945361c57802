/*
 * Extension methods that load a report file into a WPF viewer and export a loaded document to
 * Excel. DisplayReport reads the report from the Reports\AR\ folder under the application base
 * directory and wraps it in a PageDocument. It then attaches the caller's LocateDataSource
 * handler, so rows are requested while the document renders, and can override parameter defaults
 * before loading the document into the viewer. It returns that document, and the caller passes it
 * to ExportOut to render a single-sheet XLS file at a path picked in a save dialog.
 */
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
        /// <param name="exportName">导出的Excel名称</param>
        public static void ExportOut(this PageDocument document, string exportName)
        {
            try
            {
                forms.SaveFileDialog saveFileDialog = new forms.SaveFileDialog();
                saveFileDialog.Filter = "*.xls|.xls";
                saveFileDialog.FileName = exportName;
                // Nothing is rendered or shown when the dialog is cancelled.
                if (saveFileDialog.ShowDialog() == forms.DialogResult.OK)
                {
                    ExcelRenderingExtensionSettings ConvertExcelSetting = new ExcelRenderingExtensionSettings();
                    ConvertExcelSetting.FileFormat = FileFormat.Xls;
                    ConvertExcelSetting.MultiSheet = false;
                    ExcelRenderingExtension Convertexcel = new ExcelRenderingExtension();
                    // The chosen path is split into its folder and its base name, so
                    // "C:\out\Sales.xls" gives folder "C:\out" and name "Sales". The provider
                    // names the output files from these.
                    FileStreamProvider Convertfile = new FileStreamProvider(new DirectoryInfo(saveFileDialog.FileName).Parent, Path.GetFileNameWithoutExtension(new DirectoryInfo(saveFileDialog.FileName).Name));
                    // This renders the whole document again through the Excel extension, and the
                    // rows come once more from the LocateDataSource handler.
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
        /// <param name="parameter"></param>
        public static PageDocument DisplayReport(this Viewer.Wpf.Viewer reportviewer, string reportPathName, LocateDataSourceEventHandler OnLocateDataSource, string parameter)
        {
            try
            {
                //AR报表存放路径
                string path = System.AppDomain.CurrentDomain.BaseDirectory + @"Reports\AR\";

                // reportPathName is relative to Reports\AR\, so "Sales.rdlx" resolves to the base
                // directory plus "Reports\AR\Sales.rdlx".
                var report = new PageReport(new FileInfo(path + reportPathName));
                PageDocument document = new PageDocument(report);
                // The handler is attached before LoadDocument so that it is already in place when
                // the viewer renders and the report asks for its data.
                document.LocateDataSource += OnLocateDataSource;
                //添加报表传入参数
                if (!string.IsNullOrEmpty(parameter))
                {
                    // Clear then Add replaces the default of the first declared parameter. This
                    // needs at least one parameter, and a null or empty argument leaves the file's
                    // default as it is.
                    report.Report.ReportParameters[0].DefaultValue.Values.Clear();
                    report.Report.ReportParameters[0].DefaultValue.Values.Add(parameter);
                }
                reportviewer.LoadDocument(document);
                return document;
            }
            catch (System.Exception e)
            {
                // Callers receive a plain Exception that carries only the original message. The
                // original exception is not attached as an inner exception.
                throw new System.Exception(e.Message);
            }
        }


        /// <summary>
        /// 展示报表
        /// </summary>
        /// <param name="reportviewer"></param>
        /// <param name="reportPathName"></param>
        /// <param name="OnLocateDataSource">事件</param>
        /// <param name="parameter"></param>
        /// <param name="parameter1"></param>
        /// <param name="parameter2"></param>
        /// <param name="parameter3"></param>
        /// <param name="parameter4"></param>
        public static PageDocument DisplayReport(this Viewer.Wpf.Viewer reportviewer, string reportPathName, LocateDataSourceEventHandler OnLocateDataSource, string parameter, string parameter1, string parameter2, string parameter3, string parameter4)
        {
            try
            {
                //AR报表存放路径
                string path = System.AppDomain.CurrentDomain.BaseDirectory + @"Reports\AR\";

                var report = new PageReport(new FileInfo(path + reportPathName));
                PageDocument document = new PageDocument(report);
                document.LocateDataSource += OnLocateDataSource;
                //添加报表传入参数
                if (!string.IsNullOrEmpty(parameter))
                {
                    // All five parameters are set only when the first is non-empty, and the report
                    // must declare at least five.
                    report.Report.ReportParameters[0].DefaultValue.Values.Clear();
                    report.Report.ReportParameters[0].DefaultValue.Values.Add(parameter);
                    // Parameters 1 to 4 are not cleared first, so each new value is appended to
                    // any default already stored in the file.
                    report.Report.ReportParameters[1].DefaultValue.Values.Add(parameter1);
                    report.Report.ReportParameters[2].DefaultValue.Values.Add(parameter2);
                    report.Report.ReportParameters[3].DefaultValue.Values.Add(parameter3);
                    report.Report.ReportParameters[4].DefaultValue.Values.Add(parameter4);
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
