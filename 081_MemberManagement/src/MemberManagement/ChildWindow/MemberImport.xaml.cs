using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using Common.Utils;
using MemberManagement.ViewModel;
using Model.ServiceConnect;
using Model.UserService;

namespace MemberManagement.ChildWindow
{
    /// <summary>
    /// 从 Excel 导入会员：每行一个会员，逐行保存会员及其客人档案
    /// </summary>
    public partial class MemberImport : Window
    {
        /// <param name="mainVm">会员列表（关闭后由调用方刷新）</param>
        public MemberImport(MainMemberViewModel mainVm)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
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
            if (string.IsNullOrEmpty(TxtFile.Text))
            {
                return;
            }
            DataTable table = GetDataFromExcelToDataTableByCOM.ExcelToDateTable(TxtFile.Text);
            var types = UserConnect.SearchUMemberType(new TUMemberType()).ToList();
            var log = new StringBuilder();
            int ok = 0;
            for (int i = 0; i < table.Rows.Count; i++)
            {
                TUMember member;
                TUGuest guest;
                string error = ToMember(table.Rows[i], types, out member, out guest);
                if (error == null && UserConnect.SearchUMember(new TUMember { _card_no = member._card_no }).Count > 0)
                {
                    error = "会员卡号已存在";
                }
                if (error == null && UserConnect.SaveUMemberAndUGuest(member, guest) < 0)
                {
                    error = "保存失败";
                }
                if (error == null)
                {
                    ok++;
                }
                else
                {
                    log.AppendLine(string.Format("第{0}行：{1}", i + 2, error));
                }
            }
            log.Insert(0, string.Format("共{0}行，导入成功{1}行。{2}", table.Rows.Count, ok, Environment.NewLine));
            TxtResult.Text = log.ToString();
        }

        /// <summary>
        /// 一行 Excel 转成会员与客人档案；返回错误说明，无错为 null
        /// </summary>
        public static string ToMember(DataRow row, IList<TUMemberType> types, out TUMember member, out TUGuest guest)
        {
            Func<string, string> cell = name => row.Table.Columns.Contains(name) ? Convert.ToString(row[name]).Trim() : "";
            member = new TUMember { _card_no = cell("会员卡号"), _name = cell("姓名"), _tel = cell("电话"), _password = cell("密码") };
            guest = new TUGuest { _name = member._name, _cert_no = cell("证件号") };
            if (string.IsNullOrEmpty(member._card_no) || string.IsNullOrEmpty(member._name) || string.IsNullOrEmpty(guest._cert_no) || string.IsNullOrEmpty(member._password))
            {
                return "会员卡号、姓名、证件号、密码不能为空";
            }
            string typeName = cell("会员类型");
            TUMemberType type = types.FirstOrDefault(t => t._type_name == typeName);
            if (type == null)
            {
                return "会员类型不存在：" + typeName;
            }
            member._member_type = type._type_code;
            return null;
        }
    }
}
