/*
 * Writes a list of entities to a one-sheet .xls workbook through NPOI, after asking the user where
 * to save it. The caller calls SetSavePath first, which stores the sheet name and file path, then
 * fills customExportData and dataToExport and calls GenerateExcel. GenerateExcel creates the
 * workbook and writes a styled header row from the dictionary values. It then writes one row per
 * entity, reading the property named by each dictionary key through reflection, widens the columns
 * and saves the file. Each value passes through the caller's transform function and a common
 * formatter before it becomes a text or numeric cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Text;
using System.Reflection;
using System.IO;
using Microsoft.Win32;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using log4net;

namespace Common.Utils
{
    public class ExportToExcelByNPOI<T, U>
           where T : class
           where U : List<T>
    {
        private ILog log = LogManager.GetLogger(typeof(ExportToExcelByNPOI<T, U>));

        /// <summary>
        /// Both are set only when the user confirms the dialog in SetSavePath, and GenerateExcel
        /// relies on them.
        /// </summary>
        private string sheetName;
        private string filePath;//导出文件的路径

        //key:导出数据列绑定的实体字段名称，若为子实体，则可为(key=SubmitUnitInfo.unitName)
        //value:导出数据列标题
        public Dictionary<string, string> customExportData;//需要导出的实体和相应实体在excel中对应的标题
        public List<T> dataToExport;//需要导出的数据

        /// <summary>
        /// Created anew by CreateExcelRef on each export and shared by the header, data, sizing and
        /// save steps.
        /// </summary>
        private HSSFWorkbook _book;
        private ISheet _sheet;
      
        /// <summary>
        /// Returns false and leaves the stored sheet name and path unchanged when the dialog is
        /// cancelled.
        /// </summary>
        public bool SetSavePath(string _sheetName)
        {
            SaveFileDialog saveDialog = new SaveFileDialog();
            var defaultExt = "xls";
            saveDialog.DefaultExt = defaultExt;
            // Produces "Excel files (*.xls)|*.xls|All files (*.*)|*.*", and FilterIndex 1 selects
            // the .xls entry.
            saveDialog.Filter = string.Format("{1} files (*.{0})|*.{0}|All files (*.*)|*.*", defaultExt, "Excel");
            saveDialog.FilterIndex = 1;
            // ShowDialog returns a nullable bool, so comparing with true treats both false and
            // null as not confirmed.
            if (saveDialog.ShowDialog() == true)
            {
                sheetName = _sheetName;
                filePath = saveDialog.FileName;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 生成Excel
        /// </summary>
        public void GenerateExcel(Func<string, object, object> dataTransformFunc)
        {
            try
            {
                // A null or empty list only shows a message, and nothing is created or written.
                if (dataToExport != null && dataToExport.Count > 0)
                {
                    Mouse.SetCursor(Cursors.Wait);
                    // The order matters: the sheet must exist before rows are filled, and all rows
                    // must be written before saving.
                    CreateExcelRef();
                    FillSheet(dataTransformFunc);
                    SaveExcel();

                    Mouse.SetCursor(Cursors.Arrow);
                }
                else {
                    System.Windows.MessageBox.Show("导出数据为空！");
                }
            }
            catch (Exception e)
            {
                // Any failure in building or saving is logged and shown as one generic message.
                // This includes a key that names no property of T, which makes InvokeMember throw.
                log.Error(e.Message, e);
                System.Windows.MessageBox.Show("导出excel时出错！");
            }
        }

        /// <summary>
        /// 保存Excel
        /// </summary>
        private void SaveExcel()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // FileMode.Create overwrites an existing file at the chosen path.
                using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    _book.Write(fs);
                    System.Windows.MessageBox.Show("导出完成！");
                }
            }
        }

        /// <summary>
        /// 填充Sheet
        /// </summary>
        private void FillSheet(Func<string, object, object> dataTransformFunc)
        {
            // The returned keys follow the same order as the header titles, so data column i lines
            // up with header cell i.
            object[] header = CreateHeader(customExportData);
            WriteData(header, dataTransformFunc);
        }

        /// <summary>
        /// 写入数据
        /// </summary>
        private void WriteData(object[] header, Func<string, object, object> dataTransformFunc)
        {
            object[,] objData = new Object[dataToExport.Count, header.Length];
            for (int j = 0; j < dataToExport.Count; j++)
            {
                var row = _sheet.CreateRow(j + 1);//j+1是因为第1行默认header
                T entity = dataToExport[j];
                for (int i = 0; i < header.Length; i++)
                {
                    string propertyName = header[i].ToString();
                    // Starts from the entity itself so that a dotted path can step down one
                    // property per segment.
                    object propertyValue = entity;
                    //查询子实体属性
                    if (propertyName.Contains('.'))
                    {
                        // For "SubmitUnitInfo.unitName" this reads entity.SubmitUnitInfo, then
                        // unitName on that value's runtime type. A null at any step stops the walk
                        // and leaves null.
                        var properties = propertyName.Split('.');
                        Type type = typeof(T);
                        foreach (string each in properties)
                        {
                            propertyValue = type.InvokeMember(each, BindingFlags.GetProperty, null, propertyValue, null);
                            if (propertyValue == null)
                            {
                                break;//防止空指针异常
                            }
                            type = propertyValue.GetType();
                        }
                    }
                    else
                    {
                        // The "@" prefix is stripped only from single names, not from dotted
                        // paths, and the transform then receives the stripped name.
                        if (propertyName.StartsWith("@"))
                        {
                            propertyName = propertyName.Replace("@", "");
                        }
                        propertyValue = typeof(T).InvokeMember(propertyName, BindingFlags.GetProperty, null, propertyValue, null);
                    }
                    // Called for every cell with the dotted path or plain name, so the function
                    // must not be null; it may replace the value.
                    propertyValue = dataTransformFunc(propertyName, propertyValue);
                    // Null becomes an empty string here, so CommonDataFormat never receives null
                    // from this call.
                    objData[j, i] = propertyValue == null ? "" : CommonDataFormat(propertyValue);
                    if (objData[j, i].GetType().Equals(typeof(String)))
                    {
                        row.CreateCell(i).SetCellValue(objData[j, i].ToString());
                    }
                    else {
                        row.CreateCell(i).SetCellValue(Convert.ToDouble(objData[j, i]));
                    }
                }
            }
            // Passes the last column index, because AutoSizeColumn_CN treats its limit as
            // inclusive.
            AutoSizeColumn_CN(header.Length - 1);
        }

        /// <summary>
        /// 通常类型数据格式化
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private object CommonDataFormat(object data)
        {
            object output = null;
            if (data == null) output = null;

            // Dispatch is on the exact runtime type name, so a boxed nullable DateTime arrives as
            // System.DateTime and any other type is passed through unchanged.
            switch (data.GetType().FullName)
            {
                // Dates become minute-precision text and are therefore written as text cells, not
                // numbers.
                case "System.DateTime": output = ((DateTime)data).ToString("yyyy/MM/dd HH:mm"); break;
                // Doubles and floats are rounded to two places, so 3.14159 becomes 3.14, and they
                // stay numeric.
                case "System.Double": output = Math.Round((double)data, 2); break;
                case "System.Single": output = Math.Round(Convert.ToDouble(data), 2); break;
                default: output = data; break;
            }
            return output;
        }


        /// <summary>
        /// 创建标题栏，并返回数据实体属性列表
        /// </summary>
        private object[] CreateHeader(Dictionary<string, string> customExportData)
        {
            //获取实体的所以属性列表
            var info = typeof(T).GetProperties();
            object[] columnHeaderArray = new Object[customExportData.Count];
            object[] propertyNameArray = new Object[customExportData.Count];

            int columnIndex = 0;
            // Header order is the dictionary's enumeration order, and that order fixes the column
            // order of the whole export.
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
            IRow row = _sheet.CreateRow(0);
            for (int col = 0; col < columnHeaderArray.Length; col++)
            {
                // The header goes in row 0, and WriteData starts the entities at row 1.
                row.CreateCell(col).SetCellValue(columnHeaderArray[col].ToString());
                // GetHeaderStyle builds a new style and font for each header cell.
                row.GetCell(col).CellStyle = GetHeaderStyle();
            }

            return propertyNameArray;
        }


        /// <summary>
        /// 自动列宽
        /// </summary>
        private void AutoSizeColumn_CN(int maxColumn)
        {
            //单列自适应
            for (int columnIndex = 0; columnIndex <= maxColumn; columnIndex++)
            {
                _sheet.AutoSizeColumn(columnIndex);
                // AutoSizeColumn yields a width in 1/256ths of a character, and dividing by 256
                // gives whole characters as the starting minimum.
                int columnWidth = (int)(_sheet.GetColumnWidth(columnIndex) / 256);//获取当前列宽度

                //接下来要判断每行，哪一行当前列最宽，就将这个列宽度设为自适应宽度
                #region 重置自适应列宽
                for (int rowIndex = 1; rowIndex <= _sheet.LastRowNum; rowIndex++)
                {
                    IRow currentRow;
                    //当前行未被使用过  
                    if (_sheet.GetRow(rowIndex) == null)
                    {
                        // Creates a row that is missing so the cell lookup has a row to query;
                        // rows written by WriteData already exist.
                        currentRow = _sheet.CreateRow(rowIndex);
                    }
                    else
                    {
                        currentRow = _sheet.GetRow(rowIndex);
                    }
                    //有数据的列
                    if (currentRow.GetCell(columnIndex) != null)
                    {
                        ICell cell = currentRow.GetCell(columnIndex);
                        // Width is the byte count of the cell text under the system default
                        // encoding, so a character that takes two bytes there counts as two. The
                        // header row is not scanned.
                        int length = Encoding.Default.GetBytes(cell.ToString()).Length;
                        if (columnWidth < length)
                        {
                            columnWidth = length;
                        }
                    }
                }
                #endregion
                // Adds one character of padding: a longest cell of 14 bytes gives 14*256+256 =
                // 3840 units.
                _sheet.SetColumnWidth(columnIndex, columnWidth * 256 + 256);

            }
        }

        private ICellStyle GetHeaderStyle()
        {
            ICellStyle style = _book.CreateCellStyle();
            //水平对齐
            style.Alignment = HorizontalAlignment.Center;

            IFont font = _book.CreateFont();
            font.FontHeightInPoints = 12;//字号
            font.Boldweight = 50; //(短整型)字体加粗样式
            font.IsBold = true;

            style.FillBackgroundColor = HSSFColor.Blue.Index;

            // 把字体 应用到当前的样式
            style.SetFont(font);
            return style;
        }

        private void CreateExcelRef()
        {
            _book = new HSSFWorkbook(); //声明一个Excel对象
            // Uses the sheet name stored by SetSavePath.
            _sheet = _book.CreateSheet(sheetName);
        }
    }
}
