/*
 * Reads the first worksheet of an Excel file into a DataTable, either by driving an Excel instance
 * over COM or by parsing the file with NPOI. In both paths the first row supplies the column
 * names. A blank name gets a positional default, and a repeated name gets "_1" appended until it
 * is unique. Each later row becomes one DataRow. The COM reader returns null on any failure, and
 * its finally block closes the workbook and quits Excel. ExcelToDateTable picks the HSSF or XSSF
 * reader by file extension, and those two readers share the same steps with different workbook and
 * cell classes.
 */
using System.Windows.Controls;
using Microsoft.Office.Interop.Excel;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Microsoft.Win32;

namespace Common.Utils
{
    public class GetDataFromExcelToDataTableByCOM {
        
        /// <summary>
        /// 引用微软的 Office.Interop.Excel.dll 来导出数据
        /// </summary>
        /// <param name="excelFilePath"></param>
        /// <returns></returns>
        public static System.Data.DataTable GetDataFromExcel(string excelFilePath)
        {
            // Fixed to true, so row 1 is always read as headers and data begins at row 2.
            bool isUseFirstRowFromExcelForColumnName = true;

            // Starts an Excel instance, which the finally block quits and releases.
            Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.ApplicationClass();
            // Missing.Value fills every optional argument of the COM calls so that Excel uses its
            // defaults.
            object nothing = System.Reflection.Missing.Value;
            Microsoft.Office.Interop.Excel.Workbook workBook = null;
            System.Data.DataTable dt = new System.Data.DataTable();

            try
            {
                if (excelApp == null)
                    return null;

                workBook = excelApp.Workbooks.Open(excelFilePath, nothing, nothing, nothing, nothing, nothing, nothing, nothing, nothing, nothing, nothing, nothing, nothing, nothing, nothing);
                Sheets workSheets = workBook.Worksheets;
                // Excel sheet indexes are 1-based, so item 1 is the first sheet.
                Worksheet workSheet = (Worksheet)workSheets.get_Item(1);

                if (workSheet == null)
                    return null;

                // The row and column counts come from the used range, and cells are then read by
                // 1-based index from the top-left cell.
                int rowCount = workSheet.UsedRange.Rows.Count;
                int colCount = workSheet.UsedRange.Columns.Count;

                for (int j = 0; j < colCount; j++)
                {
                    // A fallback such as "column0" is used when the header cell is blank.
                    string colName = "column" + j;
                    if (isUseFirstRowFromExcelForColumnName)
                    {
                        var range = (Microsoft.Office.Interop.Excel.Range)workSheet.Cells[1, j + 1];
                        var rangeName = range.Text.ToString();
                        if (String.IsNullOrWhiteSpace(rangeName) == false)
                        {
                            colName = rangeName;
                        }
                    }
                    // For three headers all named "Name" this yields "Name", "Name_1" and
                    // "Name_1_1", since each clash appends to the current candidate.
                    while (dt.Columns.Contains(colName))
                        colName = colName + "_1";
                    // Every column is string-typed, so all values are stored as text.
                    dt.Columns.Add(new System.Data.DataColumn(colName, typeof(string)));
                }

                int startRow = isUseFirstRowFromExcelForColumnName ? 2 : 1;
                for (int i = startRow; i <= rowCount; i++)
                {
                    var dr = dt.NewRow();
                    for (int j = 1; j <= colCount; j++)
                    {
                        var range = (Microsoft.Office.Interop.Excel.Range)workSheet.Cells[i, j];
                        // Excel columns are 1-based and DataRow columns 0-based, hence j - 1. An
                        // empty cell becomes an empty string, and any other cell keeps Excel's
                        // displayed text, formatting included.
                        dr[j - 1] = range.Value2 == null ? "" : range.Text.ToString();
                    }
                    dt.Rows.Add(dr);
                }
                return dt;
            }
            catch
            {
                // Any exception, including a file Excel cannot open, yields null instead of a
                // partial table.
                return null;
            }
            finally
            {
                if (workBook != null)
                {
                    // Closes without saving, so the source file is left unchanged.
                    workBook.Close(false, nothing, nothing);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(workBook);
                    workBook = null;
                }

                // Runs even when opening failed, then quits Excel and releases the COM reference.
                excelApp.Workbooks.Close();
                excelApp.Quit();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(excelApp);
                excelApp = null;
            }
        }

        /// <summary>
        /// 引用Nopi包导出数据
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static System.Data.DataTable ExcelToDateTable(string file)
        {
            // Lower-casing makes ".XLS" match like ".xls". The choice rests on the extension
            // alone, not on the file contents.
            String ex = Path.GetExtension(file).ToLowerInvariant();
            if (".xls".Equals(ex))
            {
                return ExcelToDateTableForXls(file);
            }
            else if (".xlsx".Equals(ex))
            {
                return ExcelToDateTableForXlsx(file);
            }
            else
            {
                // Any other extension gives an empty table with no columns, not null.
                return new System.Data.DataTable();
            }
        }

        /// <summary>
        /// Reads the first sheet of a legacy .xls file through HSSF.
        /// </summary>
        public static System.Data.DataTable ExcelToDateTableForXls(string file)
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            using (FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                HSSFWorkbook hssfworkbook = new HSSFWorkbook(fileStream);
                NPOI.SS.UserModel.ISheet sheet = hssfworkbook.GetSheetAt(0);
                // The header is the first row physically present in the sheet, which is below row
                // 0 when the leading rows are absent.
                NPOI.SS.UserModel.IRow headerRow = sheet.GetRow(sheet.FirstRowNum);
                // Holds the cell indexes 0..LastCellNum-1. LastCellNum is one past the last cell,
                // so a header ending at column C gives 0, 1, 2, and DataTable column i matches
                // cell i.
                List<int> rowIndexArr = new List<int>();
                // handling header.
                for (int i = 0; i < headerRow.LastCellNum; i++)
                {
                    object colData = GetValueTypeForXLS(headerRow.GetCell(i) as HSSFCell);
                    string colName;
                    // A blank header cell becomes "Columns" plus its index, such as "Columns2".
                    if (colData == null || colData.ToString() == string.Empty)
                        colName = "Columns" + i.ToString();
                    else
                        colName = colData.ToString();
                    while (dt.Columns.Contains(colName))
                        colName = colName + "_1";
                    // A DataColumn without a type is string-typed, so numbers and booleans are
                    // stored as text, and a date cell as its numeric day value.
                    dt.Columns.Add(new DataColumn(colName));
                    rowIndexArr.Add(i);
                }
                // handling value.
                for (int j = sheet.FirstRowNum + 1; j <= sheet.LastRowNum; j++)
                {
                    NPOI.SS.UserModel.IRow row = sheet.GetRow(j);
                    // A row never written in the file comes back null and is skipped.
                    if (row == null)
                        continue;
                    DataRow dr = dt.NewRow();
                    // A row is kept only if some mapped cell reads back as non-empty text, so
                    // all-blank rows are dropped. Cells to the right of the header's last cell are
                    // never read.
                    bool hasValue = false;
                    foreach (int i in rowIndexArr)
                    {
                        dr[i] = GetValueTypeForXLS(row.GetCell(i) as HSSFCell);
                        if (dr[i] != null && dr[i].ToString() != string.Empty)
                            hasValue = true;
                    }
                    if (hasValue)
                        dt.Rows.Add(dr);
                }
            }
            return dt;
        }
        /// <summary>
        /// Follows the same steps as the .xls reader, using XSSF for .xlsx files.
        /// </summary>
        public static System.Data.DataTable ExcelToDateTableForXlsx(string file)
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            using (FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                XSSFWorkbook xssfworkbook = new XSSFWorkbook(fileStream);
                NPOI.SS.UserModel.ISheet sheet = xssfworkbook.GetSheetAt(0);
                NPOI.SS.UserModel.IRow headerRow = sheet.GetRow(sheet.FirstRowNum);
                List<int> rowIndexArr = new List<int>();
                // handling header.
                for (int i = 0; i < headerRow.LastCellNum; i++)
                {
                    object colData = GetValueTypeForXLSX(headerRow.GetCell(i) as XSSFCell);
                    string colName;
                    if (colData == null || colData.ToString() == string.Empty)
                        colName = "Columns" + i.ToString();
                    else
                        colName = colData.ToString();
                    while (dt.Columns.Contains(colName))
                        colName = colName + "_1";
                    dt.Columns.Add(new DataColumn(colName));
                    rowIndexArr.Add(i);
                }
                // handling value.
                for (int j = sheet.FirstRowNum + 1; j <= sheet.LastRowNum; j++)
                {
                    NPOI.SS.UserModel.IRow row = sheet.GetRow(j);
                    if (row == null)
                        continue;
                    DataRow dr = dt.NewRow();
                    bool hasValue = false;
                    foreach (int i in rowIndexArr)
                    {
                        dr[i] = GetValueTypeForXLSX(row.GetCell(i) as XSSFCell);
                        if (dr[i] != null && dr[i].ToString() != string.Empty)
                            hasValue = true;
                    }
                    if (hasValue)
                        dt.Rows.Add(dr);
                }
            }
            return dt;
        }

        /// <summary>
        /// Maps a cell to a plain value by its stored type, and a missing or blank cell gives null.
        /// </summary>
        private static object GetValueTypeForXLS(HSSFCell cell)
        {
            if (cell == null)
                return null;
            switch (cell.CellType)
            {
                case NPOI.SS.UserModel.CellType.Blank: //BLANK:
                    return null;
                case NPOI.SS.UserModel.CellType.Boolean: //BOOLEAN:
                    return cell.BooleanCellValue;
                case NPOI.SS.UserModel.CellType.Numeric: //NUMERIC:
                    return cell.NumericCellValue;
                case NPOI.SS.UserModel.CellType.String: //STRING:
                    return cell.StringCellValue;
                case NPOI.SS.UserModel.CellType.Error: //ERROR:
                    // An error cell returns Excel's numeric error code, not the error text.
                    return cell.ErrorCellValue;
                case NPOI.SS.UserModel.CellType.Formula: //FORMULA:
                default:
                    // A formula cell, and any type not listed, returns the formula text with a
                    // leading "=", such as "=SUM(A1:A3)", not the computed result.
                    return "=" + cell.CellFormula;
            }
        }

        /// <summary>
        /// Applies the same mapping as GetValueTypeForXLS to the XSSF cells of .xlsx files.
        /// </summary>
        private static object GetValueTypeForXLSX(XSSFCell cell)
        {
            if (cell == null)
                return null;
            switch (cell.CellType)
            {
                case NPOI.SS.UserModel.CellType.Blank: //BLANK:
                    return null;
                case NPOI.SS.UserModel.CellType.Boolean: //BOOLEAN:
                    return cell.BooleanCellValue;
                case NPOI.SS.UserModel.CellType.Numeric: //NUMERIC:
                    return cell.NumericCellValue;
                case NPOI.SS.UserModel.CellType.String: //STRING:
                    return cell.StringCellValue;
                case NPOI.SS.UserModel.CellType.Error: //ERROR:
                    return cell.ErrorCellValue;
                case NPOI.SS.UserModel.CellType.Formula: //FORMULA:
                default:
                    return "=" + cell.CellFormula;
            }
        }

    }
}
