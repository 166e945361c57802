// Stand-in for ActiveReports 10's Excel export (GrapeCity.ActiveReports.Export.Excel.Page, not served): only the members
// this project calls. Writes the report's title, parameters and data set tables to an .xls file through the served NPOI.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Extensibility.Rendering.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace GrapeCity.ActiveReports.Export.Excel.Page
{
    /// <summary>Excel file formats; every name the callers use means the Excel 97-2003 (BIFF8) .xls format.</summary>
    public enum FileFormat
    {
        Xls,
        XLS = Xls,
        Xls97 = Xls,
        Biff8 = Xls
    }

    public class ExcelRenderingExtensionSettings
    {
        public FileFormat FileFormat { get; set; }

        /// <summary>True: one sheet per data set; false: all on one sheet.</summary>
        public bool MultiSheet { get; set; }

        public NameValueCollection GetSettings()
        {
            return new NameValueCollection { { "FileFormat", FileFormat.ToString() }, { "MultiSheet", MultiSheet.ToString() } };
        }
    }

    public class ExcelRenderingExtension : IRenderingExtension
    {
        public void Render(PageDocument document, StreamProvider streams, NameValueCollection settings)
        {
            // Only MultiSheet is read from the settings; FileFormat is ignored and the output is
            // always an .xls workbook, whereas the real extension honours the chosen format.
            bool multiSheet = string.Equals(settings["MultiSheet"], bool.TrueString, StringComparison.OrdinalIgnoreCase);
            List<DataTable> tables = document.Run();
            HSSFWorkbook workbook = new HSSFWorkbook();
            ICellStyle bold = workbook.CreateCellStyle();
            IFont font = workbook.CreateFont();
            font.IsBold = true;
            bold.SetFont(font);

            // The sheet holds a plain dump of title, parameter lines and tables, not the report's
            // designed layout that ActiveReports exports.
            ISheet sheet = workbook.CreateSheet(SheetName(document.Title, 0));
            int rowIndex = 0;
            Row(sheet, rowIndex++, bold, document.Title);
            foreach (string line in document.ParameterLines())
            {
                Row(sheet, rowIndex++, null, line);
            }
            for (int t = 0; t < tables.Count; t++)
            {
                if (multiSheet && t > 0)
                {
                    sheet = workbook.CreateSheet(SheetName(tables[t].TableName, t));
                    rowIndex = 0;
                }
                else if (rowIndex > 0)
                {
                    rowIndex++;
                }
                object[] header = new object[tables[t].Columns.Count];
                for (int c = 0; c < header.Length; c++)
                {
                    header[c] = tables[t].Columns[c].ColumnName;
                }
                Row(sheet, rowIndex++, bold, header);
                foreach (DataRow dataRow in tables[t].Rows)
                {
                    Row(sheet, rowIndex++, null, dataRow.ItemArray);
                }
            }
            using (Stream stream = streams.CreatePrimaryStream(".xls"))
            {
                workbook.Write(stream);
            }
        }

        private static string SheetName(string name, int index)
        {
            string safe = string.IsNullOrEmpty(name) ? "Sheet" + (index + 1) : NPOI.SS.Util.WorkbookUtil.CreateSafeSheetName(name);
            return safe.Length > 31 ? safe.Substring(0, 31) : safe;
        }

        private static void Row(ISheet sheet, int rowIndex, ICellStyle style, params object[] values)
        {
            IRow row = sheet.CreateRow(rowIndex);
            for (int c = 0; c < values.Length; c++)
            {
                ICell cell = row.CreateCell(c);
                object value = values[c];
                if (value == null || value is DBNull)
                {
                    continue;
                }
                if (value is DateTime)
                {
                    cell.SetCellValue(((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss"));
                }
                else if (value is IConvertible && !(value is string) && !(value is bool) && !(value is char) && !(value is Enum))
                {
                    cell.SetCellValue(Convert.ToDouble(value));
                }
                else
                {
                    cell.SetCellValue(value.ToString());
                }
                if (style != null)
                {
                    cell.CellStyle = style;
                }
            }
        }
    }
}
