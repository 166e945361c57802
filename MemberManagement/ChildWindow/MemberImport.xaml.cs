/*
 * Keeps the caller's MainMemberViewModel in a field rather than building its own: browsing puts an
 * .xls or .xlsx path into the text box, and import hands that path to the view model and shows
 * success or failure.
 */
using System.Windows;
using MemberManagement.ViewModel;

namespace MemberManagement.ChildWindow
{
    /// <summary>
    /// 从 Excel 导入会员：由会员列表的 ImportExcelToMember 逐行保存会员及其客人档案
    /// </summary>
    public partial class MemberImport : Window
    {
        private readonly MainMemberViewModel _vm;

        /// <param name="mainVm">会员列表（关闭后由调用方刷新）</param>
        public MemberImport(MainMemberViewModel mainVm)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            _vm = mainVm;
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
            // An empty path does nothing and leaves the result text unchanged.
            if (string.IsNullOrEmpty(TxtFile.Text))
            {
                return;
            }
            TxtResult.Text = _vm.ImportExcelToMember(TxtFile.Text) ? "导入成功" : "导入失败";
        }
    }
}
