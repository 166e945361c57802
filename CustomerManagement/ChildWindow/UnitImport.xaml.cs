/*
 * Dialog for importing protocol units from an Excel file. Browse only fills the path box. Import
 * passes the path to the caller's view model and reports success or failure. The dialog closes
 * only on success, and the caller refreshes the list afterwards.
 */
using System.Windows;
using Common.Event;
using CustomerManagement.ViewModel;
using Telerik.Windows.Controls;

namespace CustomerManagement.ChildWindow
{
    /// <summary>
    /// 导入协议单位：选择 Excel 文件后由视图模型逐行保存（调用方关闭后刷新列表）
    /// </summary>
    public partial class UnitImport : RadWindow
    {
        private readonly UnitMainViewModel _vm;

        /// <summary>
        /// The view model belongs to the caller, so data imported here lands in the caller's state.
        /// </summary>
        public UnitImport(UnitMainViewModel vm)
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
            // An empty path does nothing and shows no message.
            if (string.IsNullOrEmpty(TxtFile.Text))
            {
                return;
            }
            // The import counts as successful only when ImportExcelToUnit returns true and
            // IsImportOk is also true. IsImportOk is not checked when the first call fails.
            bool ok = _vm.ImportExcelToUnit(TxtFile.Text) && _vm.IsImportOk;
            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ok ? "导入成功" : "导入失败" });
            if (ok)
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
