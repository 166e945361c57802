/*
 * Exports a list of entities to a new Excel workbook through Office COM interop. The caller fills
 * customExportData (property path to column title) and dataToExport, calls SetSavePath to choose
 * the target file, then calls GenerateExcel with a value transform. GenerateExcel starts Excel and
 * writes a bold title row from the dictionary's values. It then reads each key path from every
 * entity by reflection, passes the value through the transform, and writes the block from A2.
 * Finally it auto-fits the columns, saves a copy to the chosen path and shows the Excel window.
 * The COM objects live in fields so the finally block can release them whichever step throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using log4net;
using System.Text;
using System.Reflection;

namespace Common.Utils
{
    /// <summary>
    /// 导出Excel表
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="U"></typeparam>
    public class ExportToExcel<T, U>
        where T : class
        where U : List<T>
    {
        private ILog log = LogManager.GetLogger(typeof(ExportToExcel<T, U>));
        private String fileName;//导出文件的名称
        private String filePath;//导出文件的路径
        //key:导出数据列绑定的实体字段名称，若为子实体，则可为(key=SubmitUnitInfo.unitName)
        //value:导出数据列标题
        public Dictionary<string, string> customExportData;//需要导出的实体和相应实体在excel中对应的标题
        /// <summary>
        /// Entities to export, one per sheet row; when null or empty, GenerateExcel writes nothing
        /// and starts no Excel instance.
        /// </summary>
        public List<T> dataToExport;//需要导出的数据

        /// <summary>
        /// _excelApp through _sheet are released in GenerateExcel's finally block, sheet first and
        /// application last, so each child is released before its parent.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application _excelApp;
        private Workbooks _books;
        private _Workbook _book;
        private Sheets _sheets;
        private _Worksheet _sheet;
        private Microsoft.Office.Interop.Excel.Range _range;
        private Microsoft.Office.Interop.Excel.Font _font;
        /// <summary>
        /// Passed wherever a COM optional argument is left out.
        /// </summary>
        private object _optionalValue = Missing.Value;

        /// <summary>
        /// 生成Excel
        /// </summary>
        public void GenerateExcel(Func<string, object, object> dataTransformFunc)
        {
            try
            {
                // With no data, the finally block still runs, and ReleaseObject skips the null
                // fields.
                if (dataToExport != null && dataToExport.Count != 0)
                {
                    Mouse.SetCursor(Cursors.Wait);
                    CreateExcelRef();
                    FillSheet(dataTransformFunc);
                    // Writes a copy to the path chosen in SetSavePath; the workbook shown to the
                    // user stays an unsaved new book.
                    _book.SaveCopyAs(filePath);
                    OpenExcel();

                    Mouse.SetCursor(Cursors.Arrow);
                }
            }
            catch (Exception e)
            {
                // Failures are logged and reported in a message box, not rethrown to the caller.
                log.Error(e.Message, e);
                System.Windows.MessageBox.Show("导出excel时出错！");
            }
            finally
            {
                ReleaseObject(_sheet);
                ReleaseObject(_sheets);
                ReleaseObject(_book);
                ReleaseObject(_books);
                ReleaseObject(_excelApp);
            }
        }

        /// <summary>
        /// 打开Excel文档
        /// </summary>
        private void OpenExcel()
        {
            _excelApp.Visible = true;
        }

        /// <summary>
        /// 填充Sheet
        /// </summary>
        private void FillSheet(Func<string, object, object> dataTransformFunc)
        {
            // CreateHeader must run first: it writes row 1 and returns the property paths in the
            // same order as the titles, so data column i lines up with title i.
            object[] header = CreateHeader(customExportData);
            WriteData(header, dataTransformFunc);
        }

        /// <summary>
        /// 写入数据
        /// </summary>
        private void WriteData(object[] header, Func<string, object, object> dataTransformFunc)
        {
            // Rows match entities and columns match paths; the whole block is filled in memory and
            // assigned to Excel in one call.
            object[,] objData = new Object[dataToExport.Count, header.Length];
            for (int j = 0; j < dataToExport.Count; j++)
            {
                T entity = dataToExport[j];
                for (int i = 0; i < header.Length; i++)
                {
                    // These entries are dictionary keys (property paths), not column titles.
                    string propertyName = header[i].ToString();
                    object propertyValue = entity;
                    //查询子实体属性
                    if (propertyName.Contains('.'))
                    {
                        // For "SubmitUnitInfo.unitName", SubmitUnitInfo is read from the entity,
                        // then unitName from that value's runtime type; a null step ends the walk
                        // and leaves the value null.
                        var properties = propertyName.Split('.');
                        Type type = typeof(T);
                        foreach (string each in properties)
                        {
                            propertyValue = type.InvokeMember(each, BindingFlags.GetProperty, null, propertyValue, null);
                            if (propertyValue == null) break;
                            type = propertyValue.GetType();
                        }
                    }
                    else
                    {
                        // A name that is not a public property of T throws here, and
                        // GenerateExcel's catch handles it.
                        propertyValue = typeof(T).InvokeMember(propertyName, BindingFlags.GetProperty, null, propertyValue, null);
                    }
                    // The transform gets the path and the raw value, possibly null, and its result
                    // is what gets written.
                    propertyValue = dataTransformFunc(propertyName, propertyValue);
                    // A null result becomes an empty cell; any other value is formatted and then
                    // turned into a string.
                    objData[j, i] = propertyValue == null ? "" : CommonDataFormat(propertyValue).ToString();
                }
            }

            //开始写Excel
            AddExcelRows("A2", dataToExport.Count, header.Length, objData);
            AutoFitColumns("A1", dataToExport.Count + 1, header.Length);
        }

        /// <summary>
        /// 通常类型数据格式化
        /// </summary>
        /// <param name="y"></param>
        /// <returns></returns>
        private object CommonDataFormat(object y)
        {
            object output = null;
            if (y == null) output = null;

            // Chosen by runtime type name: DateTime uses the pattern yyyy/MM/dd HH:mm, strings
            // become formulas, and every other type passes through unchanged.
            switch (y.GetType().FullName)
            {
                case "System.DateTime": output = ((DateTime)y).ToString("yyyy/MM/dd HH:mm"); break;
                // Wrapping text in a T() formula keeps Excel from reading digit strings as
                // numbers; inner quotes are doubled for formula syntax, so He said "hi" becomes
                // =T("He said ""hi""").
                case "System.String": output = String.Format("=T(\"{0}\")", y.ToString().Replace("\"", "\"\"")); break;//防止科学记数法
                default: output = y; break;
            }
            return output;
        }

        /// <summary>
        /// 自适应调整列宽
        /// </summary>
        /// <param name="startRange">开始行起点单元格名称</param>
        /// <param name="rowCount">包含标题的行数</param>
        /// <param name="colCount">列数</param>
        private void AutoFitColumns(string startRange, int rowCount, int colCount)
        {
            // Starting at A1, the resize covers the title row plus all data rows, so both count
            // toward the fitted width.
            _range = _sheet.get_Range(startRange, _optionalValue);
            _range = _range.Resize[rowCount, colCount];
            _range.Columns.AutoFit();
        }
        /// <summary>
        /// 创建标题栏，并返回数据实体属性列表
        /// </summary>
        private object[] CreateHeader(Dictionary<string, string> customExportData)
        {
            //获取实体的所以属性列表
            var info = typeof(T).GetProperties();
            // Both arrays are filled in the dictionary's enumeration order, which therefore sets
            // the column order.
            object[] columnHeaderArray = new Object[customExportData.Count];
            object[] propertyNameArray = new Object[customExportData.Count];

            int columnIndex = 0;
            var items = customExportData.GetEnumerator();
            while (items.MoveNext())
            {
                var item = items.Current;
                string columnHeader = item.Value.ToString();
                columnHeaderArray[columnIndex] = columnHeader;
                propertyNameArray[columnIndex] = item.Key.ToString();
                columnIndex++;
            }

            //开始写Excel
            _sheet.Name = fileName;
            // A one-dimensional array fills the single row A1 across colCount cells.
            AddExcelRows("A1", 1, columnHeaderArray.Length, columnHeaderArray);
            // Must follow AddExcelRows, because SetHeaderStyle bolds whatever _range currently
            // holds, here the title row.
            SetHeaderStyle();
            return propertyNameArray;
        }


        /// <summary>
        /// 设置Excel Title的样式
        /// </summary>
        private void SetTitleStyle()
        {
            // Bolds the range most recently stored in _range.
            _font = _range.Font;
            _font.Bold = true;
        }

        /// <summary>
        /// 把从整型转换成26位字母
        /// </summary>
        /// <param name="ascii"></param>
        /// <returns></returns>
        private String Convert2Letter(int ascii)
        {
            // Turns a code into a one-character ASCII string, e.g. 65 gives "A".
            Byte[] byteArr = new Byte[1];
            byteArr[0] = (byte)ascii;
            return System.Convert.ToString(System.Text.Encoding.ASCII.GetString(byteArr));
        }

        /// <summary>
        /// 添加标题
        /// </summary>
        /// <param name="p1">单元格的起点位置</param>
        /// <param name="p2">单元格的终点位置</param>
        /// <param name="excelTitle">Excel标题</param>
        private void AddExcelSpecifyLoc(String p1, String p2, String excelTitle)
        {
            // Merges the cells from p1 to p2 and puts the title text into the merged area.
            _range = _sheet.get_Range(p1, p2);
            _range.MergeCells = true;
            _range.Value2 = excelTitle;
        }

        /// <summary>
        /// 设置表格头部样式
        /// </summary>
        private void SetHeaderStyle()
        {
            // Acts on _range as left by the previous range call.
            _font = _range.Font;
            _font.Bold = true;
        }

        /// <summary>
        /// 批量添加rows
        /// </summary>
        /// <param name="startRange">开始行起点单元格名称</param>
        /// <param name="rowCount">添加的行数</param>
        /// <param name="colCount">添加的列数下</param>
        /// <param name="values">输入数据</param>
        private void AddExcelRows(string startRange, int rowCount, int colCount, object values)
        {
            // The resized block must match the shape of values; AddExcelRows also leaves _range
            // pointing at it for styling calls.
            _range = _sheet.get_Range(startRange, _optionalValue);
            _range = _range.Resize[rowCount, colCount];
            _range.Value = values;
        }

        /// <summary>
        /// 创建Excel的引用
        /// </summary>
        private void CreateExcelRef()
        {
            // Starts a hidden Excel instance; OpenExcel makes it visible only after the save.
            _excelApp = new Microsoft.Office.Interop.Excel.Application();
            _books = _excelApp.Workbooks;
            _book = _books.Add(_optionalValue);
            _sheets = _book.Worksheets;
            // Excel's sheet collection is 1-based, so index 1 is the first sheet of the new
            // workbook.
            _sheet = (_Worksheet)_sheets[1];
        }

        /// <summary>
        /// Release COM对象,解决进程无法关闭问题
        /// </summary>
        /// <param name="obj"></param>
        private void ReleaseObject(object obj)
        {
            try
            {
                // Null is skipped, so this can be called for fields that were never set.
                if (obj != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch (Exception e)
            {
                obj = null;
                System.Windows.MessageBox.Show(e.Message.ToString());
            }
            finally
            {
                // Forces a collection after every release so that dropped runtime wrappers are
                // finalized.
                GC.Collect();
            }
        }
        /// <summary>
        /// fileName (later the sheet name) and filePath change only when the user confirms the
        /// dialog; cancelling keeps any earlier values.
        /// </summary>
        public void SetSavePath(string _fileName)
        {
            SaveFileDialog saveDialog = new SaveFileDialog();
            var defaultExt = "xls";
            saveDialog.DefaultExt = defaultExt;
            // Produces "Excel files (*.xls)|*.xls|All files (*.*)|*.*", with the first pair
            // selected by FilterIndex 1.
            saveDialog.Filter = string.Format("{1} files (*.{0})|*.{0}|All files (*.*)|*.*", defaultExt, "Excel");
            saveDialog.FilterIndex = 1;
            if (saveDialog.ShowDialog() == true)
            {
                fileName = _fileName;
                filePath = saveDialog.FileName;
            }
        }
    }
}
