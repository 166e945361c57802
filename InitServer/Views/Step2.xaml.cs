/*
 * Collects hotel details on the second page of a setup wizard and seeds a SQL Server database with
 * them. The save button calls InitData, which opens a connection built from the XML config, then
 * runs every batch of each .sql file in the sqt folder under the working directory inside one
 * transaction. After those scripts it replaces the hotel, chain and user rows using the form
 * values and newly generated codes. Success shows the third page and recolors the step indicators;
 * failure shows the message and keeps this page. IsBusy is a second path that runs InitData on a
 * BackgroundWorker.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace InitServer.Views
{
    /// <summary>
    /// Step2.xaml 的交互逻辑
    /// </summary>
    public partial class Step2 : UserControl
    {
        /// <summary>
        /// Holds the status string returned by InitData when it runs through the BackgroundWorker
        /// path.
        /// </summary>
        private string result = string.Empty;

        public MainWindow MainWindow;   //主界面
        public Step3 step3Page;         //第3步
        public Step1 step1Page;         //第1步

        /// <summary>
        /// Both codes are generated fresh on each InitData run that reaches the database work. The
        /// hotel code also replaces the placeholder HRD inside the script text.
        /// </summary>
        private string _hotelcode;      //客户端酒店编号
        private string _linkcode;       //连锁编号

        public string _hotelName;       //酒店名称

        /// <summary>
        /// Becomes true only after InitData returns SUCCESS. While it is true, InitData skips all
        /// database work and returns SUCCESS at once.
        /// </summary>
        private bool _isenable;         //是否允许往下一步走

        public Step2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_SaveNext2_Click(object sender, RoutedEventArgs e)
        {
            // InitData returns either the SUCCESS constant or a message for the user, so any other
            // string is shown as it stands.
            var initresult = InitData();
            if (!MELREVIO.Server.Common.Constants.SUCCESS.Equals(initresult))
            {
                Telerik.Windows.Controls.RadWindow.Alert(initresult);
                _isenable = false;
                return;
            }
            // Setting the flag here makes a later save on this page move forward without seeding
            // the database a second time.
            _isenable = true;
            MainWindow.Frame_Set.Content = step3Page;
            MainWindow.LB_Step1.Fill = new System.Windows.Media.SolidColorBrush(Colors.Gray);
            MainWindow.LB_Step2.Fill = new System.Windows.Media.SolidColorBrush(Colors.Gray);
            MainWindow.LB_Step3.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(42, 191, 29));
            // The name is read after the page switch, so it reflects the text that passed
            // validation in InitData.
            _hotelName = TbName.Text.Trim();
        }

        /// <summary>
        /// 返回按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_previous_Click(object sender, RoutedEventArgs e)
        {
            // Going back does not reset _isenable, so a finished initialization is not repeated
            // when the user returns to this page.
            MainWindow.Frame_Set.Content = step1Page;
            MainWindow.LB_Step1.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(42, 191, 29));
            MainWindow.LB_Step2.Fill = new System.Windows.Media.SolidColorBrush(Colors.Gray);
            MainWindow.LB_Step3.Fill = new System.Windows.Media.SolidColorBrush(Colors.Gray);
        }

        /// <summary>
        /// 进度条文字
        /// </summary>
        public string BusyContent { get; set; }

        /// <summary>
        /// Backing field for IsBusy. It changes only when a different value is assigned.
        /// </summary>
        private bool _IsBusy;
        /// <summary>
        /// 是否繁忙
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return this._IsBusy;
            }
            set
            {
                if (this._IsBusy != value)
                {
                    this._IsBusy = value;
                    // Only a change from false to true starts a worker. Setting true again while a
                    // run is active does nothing, so at most one run of this path is active at a
                    // time.
                    if (this._IsBusy)
                    {
                        BackgroundWorker bw = new BackgroundWorker();
                        bw.DoWork += new DoWorkEventHandler(OnBackgroundWorkerDoWork);
                        bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnBackgroundWorkerRunWorkerCompleted);
                        bw.RunWorkerAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Removes both handlers from the worker and clears IsBusy, which lets the next true
        /// assignment start a new run.
        /// </summary>
        private void OnBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker bw = sender as BackgroundWorker;
            bw.DoWork -= new DoWorkEventHandler(OnBackgroundWorkerDoWork);
            bw.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(OnBackgroundWorkerRunWorkerCompleted);
            this.IsBusy = false;
        }

        private void OnBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. The text is stored for display, and the outcome of
            // InitData is kept in result.
            BusyContent = "数据正在初始化中请稍等……";
            result = InitData();
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        private void RefreshoComm()
        {
            // Queues the IsBusy change on the current thread's dispatcher, so the worker starts
            // after the pending UI work.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
            {
                this.IsBusy = true;

            }), null);
        }

        /// <summary>
        /// 初始化酒店数据
        /// </summary>
        private string InitData()
        {
            #region 初始化数据库
            // The whole body runs only while no earlier run has succeeded. Otherwise the method
            // falls through to SUCCESS.
            if (!_isenable)
            {
                var timestamp = Convert.ToString(MELREVIO.Server.Core.Common.Utils.Utils.GetTimeSpan());
                var uniqueId = Guid.NewGuid().ToString();
                Cursor = Cursors.Wait;
                // The timestamp makes the hotel code differ between runs, and the GUID does the
                // same for the link code.
                _hotelcode = "HOTEL" + timestamp;
                _linkcode = "LINK" + uniqueId;
                var strVersion = "标准版" + MELREVIO.Server.Common.Utils.Utils.CurrentVersion;
                var currentVersion = MELREVIO.Server.Common.Utils.Utils.CurrentVersion.ToString();
                var conn = CreateConnection();
                conn.Open();
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Close();
                    return "数据库连接失败！";
                }
                // All scripts and row changes share this one transaction. Nothing is committed
                // unless every statement succeeds.
                var trcon = conn.BeginTransaction();
                var tcomm = new SqlCommand()
                {
                    Connection = conn,
                    Transaction = trcon
                };
                try
                {
                    String sqlUpFile;
                    // GetFiles appends to DbUpFile instead of replacing it. Clearing first stops a
                    // retry from running the same scripts twice.
                    DbUpFile.Clear();
                    // Example: a folder with a.sql and b.txt gives a single entry for a.sql.
                    // GetFiles documents the extension rule.
                    var files = GetFiles(Directory.GetCurrentDirectory() + "\\sqt");
                    foreach (var varUpFile in files)
                    {
                        ArrayList al = GetSqlFile(varUpFile.FileName);
                        // These checks run inside the loop, before any statement of the file is
                        // executed. They return without committing, and the finally block still
                        // closes the connection.
                        if (String.IsNullOrEmpty(TbName.Text.Trim()))
                        {
                            conn.Close();
                            Cursor = Cursors.Arrow;
                            return "酒店名称不能为空";
                        }

                        if (String.IsNullOrEmpty(TbTel.Text.Trim()) || String.IsNullOrEmpty(Tbqt.Text.Trim()))
                        {
                            conn.Close();
                            Cursor = Cursors.Arrow;
                            return "酒店电话不能为空";
                        }

                        // If the chain name or chain phone is blank, it is filled from the hotel
                        // name or from phone-extension. The written value then shows up on the
                        // form.
                        if (String.IsNullOrEmpty(linkname.Text.Trim()))
                        {
                            linkname.Text = TbName.Text.Trim();
                        }

                        if (String.IsNullOrEmpty(linktel.Text.Trim()))
                        {
                            linktel.Text = TbTel.Text.Trim() + "-" + Tbqt.Text.Trim();
                        }

                        // Each entry is one batch split on GO lines by GetSqlFile. HRD is replaced
                        // with the new hotel code before the batch runs.
                        foreach (string sqlcmd in al)
                        {
                            sqlUpFile = sqlcmd.Replace("HRD", _hotelcode);
                            tcomm.CommandText = sqlUpFile;
                            tcomm.ExecuteNonQuery();
                        }
                        
                        //酒店
                        tcomm.CommandText = "truncate table t_h_hotel";
                        // Each file pass truncates the table before inserting, so one hotel row
                        // remains however many files are processed.
                        tcomm.ExecuteNonQuery();
                        // Only the listed fields come from the form. The phone is stored as
                        // number-extension, and dates use the server clock through GETDATE().
                        const string tHChotelsql = "INSERT INTO [dbo].[t_h_hotel] ([link_code], [hotel_code], [name], [linkman], [tel], [fax], [address], [web_addr], [reserve_tel], [create_time], [remark], [service_date], [qly_hotel_code], [regcode], [version_type], [use_date], [client_num], [provinceCode], [cityCode], [hotelGroupCode], [startTime], [lastModifyTime], [salesman], [sellerId], [classCode], [hotelTypeCode], [version]) VALUES (@link_code, @hotel_code, @name, @linkman, @tel, @fax, @address, @web_addr, @reserve_tel, GETDATE(), null,GETDATE(),'',NULL, NULL,GETDATE(),1,'43200000000', null, null, null, null, null, null, null, null,@version)";
                        tcomm.CommandText = tHChotelsql;
                        tcomm.Parameters.AddWithValue("@link_code", _linkcode);
                        tcomm.Parameters.AddWithValue("@hotel_code", _hotelcode);
                        tcomm.Parameters.AddWithValue("@name", TbName.Text.Trim());
                        tcomm.Parameters.AddWithValue("@linkman", TbLinkMan.Text.Trim());
                        tcomm.Parameters.AddWithValue("@tel", TbTel.Text.Trim() + "-" + Tbqt.Text.Trim());
                        tcomm.Parameters.AddWithValue("@fax", TbFax.Text.Trim());
                        tcomm.Parameters.AddWithValue("@address", TbAddress.Text.Trim());
                        tcomm.Parameters.AddWithValue("@web_addr", TbWebAddr.Text.Trim());
                        tcomm.Parameters.AddWithValue("@reserve_tel", TbReserveTel.Text.Trim());
                        tcomm.Parameters.AddWithValue("@version", currentVersion);
                        tcomm.ExecuteNonQuery();
                        // The same SqlCommand is reused for every statement, so parameters are
                        // cleared after each one. Otherwise the next statement would still carry
                        // them.
                        tcomm.Parameters.Clear();

                        //连锁 
                        tcomm.CommandText = "truncate table t_h_link";
                        tcomm.ExecuteNonQuery();
                        // The chain row gets the version string with its text prefix, while the
                        // hotel row gets the bare version number.
                        const string tHClinksql = "INSERT INTO [dbo].[t_h_link] ([link_code], [link_name], [weixin], [sina_weibo], [tc_weibo], [server_due_time], [use_due_time], [group_tel], [group_reserve_tel], [hotel_num], [group_addr], [group_introduce], [web_addr], [station_num], [remark], [registercode], [version], [version_type],[islink]) VALUES (@link_code,@link_name, null, null, null,GETDATE(),GETDATE(),@group_tel, null,'1', null, null, null,'1', null, null,@version, null,0)";
                        tcomm.CommandText = tHClinksql;
                        tcomm.Parameters.AddWithValue("@link_code", _linkcode);
                        tcomm.Parameters.AddWithValue("@link_name", linkname.Text.Trim());
                        tcomm.Parameters.AddWithValue("@group_tel", linktel.Text.Trim());
                        tcomm.Parameters.AddWithValue("@version", strVersion);
                        tcomm.ExecuteNonQuery();
                        tcomm.Parameters.Clear();


                        //用户
                        tcomm.CommandText = "truncate table t_h_user";
                        tcomm.ExecuteNonQuery();
                        // Seeds one user named admin for the new hotel and chain codes, after
                        // t_h_user has been emptied.
                        const string tHUsersql = "INSERT INTO [dbo].[t_h_user] ([link_code], [hotel_code], [dept_code], [user_id], [password], [name], [sex], [birthday], [forbidden], [position_id], [fingerprint], [mobile], [empl_no], [qq], [weixin], [create_time], [remark],[salesman],[islink],[allow_manual_price],[discount_lower_limit]) VALUES (@link_code, @hotel_code, null, N'admin', N'1', N'超级管理员', N'0', null, N'0', null, null, null, null, null, null, N'2015-06-30 12:23:30.780', null,null,1,1,0)";
                        tcomm.CommandText = tHUsersql;
                        tcomm.Parameters.AddWithValue("@link_code", _linkcode);
                        tcomm.Parameters.AddWithValue("@hotel_code", _hotelcode);
                        tcomm.ExecuteNonQuery();
                        tcomm.Parameters.Clear();
                        tcomm.CommandText = "truncate table t_h_shift";
                        tcomm.ExecuteNonQuery();
                        // Sets the new link code on user rows for this hotel. This includes any
                        // rows the scripts created with the replaced HRD code.
                        const string tHUpUsersql = "update t_h_user set link_code=@link_code where hotel_code=@hotel_code";
                        tcomm.CommandText = tHUpUsersql;
                        tcomm.Parameters.AddWithValue("@link_code", _linkcode);
                        tcomm.Parameters.AddWithValue("@hotel_code", _hotelcode);
                        tcomm.ExecuteNonQuery();
                        tcomm.Parameters.Clear();
                        // Same re-linking for member types. Their hotel_code can only match the
                        // new code through the HRD replacement in the scripts.
                        const string memberTypesql = "update t_u_member_type set link_code=@link_code where hotel_code=@hotel_code";
                        tcomm.CommandText = memberTypesql;
                        tcomm.Parameters.AddWithValue("@link_code", _linkcode);
                        tcomm.Parameters.AddWithValue("@hotel_code", _hotelcode);
                        tcomm.ExecuteNonQuery();
                        tcomm.Parameters.Clear();
                    }
                    // The commit happens only after every file has been processed without an
                    // exception.
                    trcon.Commit();
                }
                catch (Exception)
                {
                    // A failing rollback is caught so that the user still receives the generic
                    // failure message.
                    try
                    {
                        trcon.Rollback();
                    }
                    catch (Exception)
                    {
                        conn.Close();
                    }
                    return "数据初始化失败！";
                }
                finally
                {
                    // Also runs after the validation returns inside try, so the connection is
                    // closed and the cursor restored on every path.
                    conn.Close();
                    Cursor = Cursors.Arrow;
                }
            }
            #endregion
            return MELREVIO.Server.Common.Constants.SUCCESS;
        }

        #region 获取数据库连接
        /// <summary>
        /// Returns an unopened connection. The caller must open it and close it.
        /// </summary>
        public static SqlConnection CreateConnection()
        {
            string conStr = ConnectionString();
            var sll = new SqlConnection
            {
                ConnectionString = conStr
            };
            return sll;
        }

        /// <summary>
        /// Reads the host, port, database and credentials from the config file named by
        /// DbConfigName. Host and port are joined with a comma, which is SQL Server's host,port
        /// form.
        /// </summary>
        private static string ConnectionString()
        {
            var tasksXDoc = MELREVIO.Server.Core.Common.Utils.ConfigUtil.Load(MELREVIO.Server.Common.Constants.DbConfigName);
            var ht = MELREVIO.Server.Core.Common.Utils.ConfigUtil.GetKeyValueByXmlDoc(tasksXDoc);
            return string
                .Format("data source={0},{1};database={2};user id={3};password={4};",
                        (string)ht["datasource"], (string)ht["port"], (string)ht["database"], (string)ht["userId"], (string)ht["password"]);
        }
        #endregion

        private ObservableCollection<DbUpFilePath> _dbUpFile;

        /// <summary>
        /// 获取当前程序可执行sql的绝对地址
        /// </summary>
        public ObservableCollection<DbUpFilePath> DbUpFile
        {
            get
            {
                // Created on first read, so callers never see null unless a setter assigns it.
                return _dbUpFile ?? (_dbUpFile = new ObservableCollection<DbUpFilePath>());
            }
            set
            {
                _dbUpFile = value;
            }
        }

        /// <summary>
        /// 读取文件
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
         public ObservableCollection<DbUpFilePath> GetFiles(string dir)
        {
            try
            {
                //读取所有文件
                string[] files = Directory.GetFiles(dir);

                //把文件名称压入list
                foreach (var file in files.Select(_ => new { file = _, ex = _.Substring(_.LastIndexOf(".", StringComparison.Ordinal) + 1) }).Where(e => (".sql").IndexOf(e.ex, StringComparison.Ordinal) > -1).Select(e => new FileInfo(e.file)))
                {
                    // The extension is the text after the last dot, kept only if it is a substring
                    // of ".sql" under ordinal comparison. Example: "a.sql" gives "sql", found at
                    // index 1, so it is kept. "A.SQL" gives "SQL", which is not found, so it is
                    // dropped.
                    DbUpFile.Add(new DbUpFilePath
                    {
                        FileName = file.FullName
                    });
                }

            }
            catch (Exception e)
            {
                // The error is written to the console and rethrown, so InitData's catch turns it
                // into the failure message.
                Console.WriteLine(e.Message);
                throw;
            }
            return DbUpFile;
        }

         /// <summary>
         /// 得到数据库更新sql语句数组集合
         /// </summary>
         /// <param name="varFileName"></param>
         /// <returns></returns>
         public static ArrayList GetSqlFile(string varFileName)
         {
             // Each element is one batch of statement text. A missing file yields an empty list,
             // and no statements run.
             var sqlcover = new ArrayList();
             if (!File.Exists(varFileName))
             {
                 return sqlcover;
             }
             // Encoding.Default means the file is decoded with the system's code page.
             var tsr = new StreamReader(varFileName, Encoding.Default);
             string lineData = "";
             string str = "";
             while (tsr.Peek() > -1)
             {
                 str = tsr.ReadLine();
                 // Empty lines are dropped. Lines holding only spaces are not empty, so they are
                 // kept.
                 if (str == "") continue;
                 // Only a line that is exactly GO or go ends a batch. Example: the lines "CREATE
                 // TABLE t(a int)", "GO", "INSERT t VALUES(1)" give two batches.
                 if (str != "GO" && str != "go")
                 {
                     lineData += str;
                     lineData += "\r\n";
                 }
                 else
                 {
                     sqlcover.Add(lineData);
                     lineData = "";
                 }
             }
             // Text after the last GO becomes a final batch unless it is only whitespace.
             if (lineData.Trim() != "")
             {
                 sqlcover.Add(lineData);
             }
             tsr.Close();
             return sqlcover;
         }

         /// <summary>
         /// 酒店号码由数字和连接符组成
         /// </summary>
         /// <param name="sender"></param>         
         private void ThHotelTel_PreviewTextInput(object sender, TextCompositionEventArgs e)
         {
             // The pattern matches any run of characters other than digits, dot and hyphen. A
             // match sets Handled, so "a" is rejected while "5" or "-" is entered.
             var reg = new System.Text.RegularExpressions.Regex("[^0-9.-]+");
             e.Handled = reg.IsMatch(e.Text);
         }

        /// <summary>
        /// 更新文件的绝对路径
        /// </summary>
        public class DbUpFilePath
        {
            /// <summary>
            /// Holds the full path of one script file found by GetFiles.
            /// </summary>
            public string FileName { get; set; }
        }
    }
}
