using System;
using System.Collections;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MELREVIO.Server.Core.Common.Utils;

namespace InitServer.Views
{
    /// <summary>
    /// 第1步：显示 DB.config 中的数据库，能连上才进入第2步
    /// </summary>
    public partial class Step1 : UserControl
    {
        public MainWindow MainWindow;   //主界面
        public Step2 step2Page;         //第2步

        public Step1()
        {
            InitializeComponent();
            try
            {
                // Any failure reading DB.config is shown in the text box instead of thrown, so the
                // page still opens.
                Hashtable ht = ConfigUtil.GetKeyValueByXmlDoc(ConfigUtil.Load(MELREVIO.Server.Common.Constants.DbConfigName));
                TxtDataSource.Text = string.Format("服务器：{0},{1}　数据库：{2}　用户：{3}", ht["datasource"], ht["port"], ht["database"], ht["userId"]);
            }
            catch (Exception ex)
            {
                TxtDataSource.Text = "读取数据库设置失败：" + ex.Message;
            }
        }

        private void BtnNext1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The test uses the same connection builder as step 2. The connection is opened
                // and disposed at once.
                using (SqlConnection conn = Step2.CreateConnection())
                {
                    conn.Open();
                }
            }
            catch (Exception ex)
            {
                Telerik.Windows.Controls.RadWindow.Alert("数据库连接失败！" + ex.Message);
                // On a failed connection the user stays on step 1.
                return;
            }
            MainWindow.Frame_Set.Content = step2Page;
            MainWindow.LB_Step1.Fill = new SolidColorBrush(Colors.Gray);
            MainWindow.LB_Step2.Fill = new SolidColorBrush(Color.FromRgb(42, 191, 29));
            MainWindow.LB_Step3.Fill = new SolidColorBrush(Colors.Gray);
        }
    }
}
