/*
 * Writes a WPF DataGrid to an .xls file with NPOI. Visible columns that have a SortMemberPath
 * become the header row in display order, and each real item becomes a row whose cells read that
 * path by reflection. An empty grid is reported before the save dialog opens; errors while
 * building or writing the file are logged and shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using log4net;
using Microsoft.Win32;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Common.Export
{
    /// <summary>
    /// 把表格（列标题 + 各行按列的绑定字段取值）导出为 Excel（.xls）
    /// </summary>
    public static class Export
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(Export));

        public static void DataGridExport(DataGrid grid)
        {
            // SortMemberPath is the only link from a column to a property that is used here, so
            // columns without it are left out.
            var columns = grid.Columns.Where(c => c.Visibility == System.Windows.Visibility.Visible && !string.IsNullOrEmpty(c.SortMemberPath))
                .OrderBy(c => c.DisplayIndex).ToList();
            // The new-row placeholder of an editable grid is skipped.
            var items = grid.Items.Cast<object>().Where(i => i != null && i != CollectionView.NewItemPlaceholder).ToList();
            if (items.Count == 0)
            {
                System.Windows.MessageBox.Show("导出数据为空！");
                return;
            }
            var dialog = new SaveFileDialog { DefaultExt = "xls", Filter = "Excel files (*.xls)|*.xls|All files (*.*)|*.*" };
            if (dialog.ShowDialog() != true)
            {
                return;
            }
            try
            {
                var book = new HSSFWorkbook();
                ISheet sheet = book.CreateSheet("Sheet1");
                IRow header = sheet.CreateRow(0);
                for (int c = 0; c < columns.Count; c++)
                {
                    header.CreateCell(c).SetCellValue(Convert.ToString(columns[c].Header));
                }
                for (int r = 0; r < items.Count; r++)
                {
                    // Row 0 holds the header, so item r goes to row r + 1.
                    IRow row = sheet.CreateRow(r + 1);
                    for (int c = 0; c < columns.Count; c++)
                    {
                        // All values are written as strings; a null value becomes empty text.
                        row.CreateCell(c).SetCellValue(Convert.ToString(GetValue(items[r], columns[c].SortMemberPath)));
                    }
                }
                // FileMode.Create overwrites an existing file with that name.
                using (var file = new FileStream(dialog.FileName, FileMode.Create, FileAccess.Write))
                {
                    book.Write(file);
                }
                System.Windows.MessageBox.Show("导出成功！");
            }
            catch (Exception e)
            {
                Log.Error(e.Message, e);
                System.Windows.MessageBox.Show("导出excel时出错！");
            }
        }

        /// <summary>
        /// 按属性路径（可含 "."）取值
        /// </summary>
        private static object GetValue(object item, string path)
        {
            foreach (string name in path.Split('.'))
            {
                if (item == null)
                {
                    return null;
                }
                // For example, the path Guest.Name reads item.Guest and then its Name. A missing
                // property or a null value along the way gives null.
                var property = item.GetType().GetProperty(name);
                item = property == null ? null : property.GetValue(item, null);
            }
            return item;
        }
    }
}
