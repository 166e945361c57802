/*
 * Room type import dialog: Browse puts a chosen .xls or .xlsx path into the text box, and Import
 * hands that path to the shared room type view model. Success needs both the method's return value
 * and the view model's IsImportOk flag to be true. On success the dialog closes; on failure it
 * shows a message and stays open for another try.
 */
using System.Windows;
using Common.Event;
using RoomManager.ViewModel;
using Telerik.Windows.Controls;

namespace RoomManager.ChildWindow
{
    /// <summary>
    /// 导入房型：选择 Excel 文件后由视图模型逐行保存（调用方关闭后刷新列表）
    /// </summary>
    public partial class RoomTypeImport : RadWindow
    {
        private readonly RoomTypeViewModel _vm;

        public RoomTypeImport(RoomTypeViewModel vm)
        {
            InitializeComponent();
            _vm = vm;
        }

        private void BtnBrowse_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new Microsoft.Win32.OpenFileDialog { Filter = "Excel|*.xls;*.xlsx" };
            if (dialog.ShowDialog() == true)
            {
                TxtFile.Text = dialog.FileName;
            }
        }

        private void BtnImport_Click(object sender, RoutedEventArgs e)
        {
            // An empty path does nothing: no message and no import.
            if (string.IsNullOrEmpty(TxtFile.Text))
            {
                return;
            }
            // The import call finishes before the message is shown.
            bool ok = _vm.ImportExcelToRoomType(TxtFile.Text);
            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ok && _vm.IsImportOk ? "导入成功" : "导入失败" });
            if (ok && _vm.IsImportOk)
            {
                Close();
            }
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
