/*
 * Wraps a native door-lock card library (mbt2005.dll) for a caller that passes settings in a
 * Hashtable and gets back a status string. Each public operation first copies recognised Hashtable
 * entries into private fields through Assignment, then makes one native call, then always calls
 * GetErrorStatus so the library's numeric error code can be turned into text by showError. A true
 * native result yields the literal "Success", and a false one yields the mapped message.
 * InitDevice runs the native configuration step that the card operations depend on, and the field
 * values persist on the instance between calls.
 */
using System;
using System.Collections;
using System.Text;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Linq.Expressions;
using System.Web;

namespace LockNameSpace
{
    /// <summary>
    /// The static extern methods bind to the DLL by EntryPoint name with default marshalling, so
    /// strings go out as ANSI text. Each StringBuilder argument is an output buffer whose capacity
    /// limits what the native side can write into it.
    /// </summary>
    public class LockInterfaceInvoke
    {
        //以下方法对该组件的使用都必须首先调用SetConfiguration进行配置
        [DllImport("mbt2005.dll", EntryPoint = "SetConfiguration")]
        //设置ODBC数据源名、登录数据库的用户名及密码。
        public static extern bool SetConfiguration(string odbc_datacource_name, string account_name, string password);
        [DllImport("mbt2005.dll", EntryPoint = "EncodeCard")]
        //使用前台制卡方式发出一张客人卡（需进行硬件操作，并且必须根据返回值判断是否成功）
        public static extern bool EncodeCard(string room_no, string checkin, string checkout, string id_no, string memo);
        [DllImport("mbt2005.dll", EntryPoint = "ReadCard")]
        //使用前台方式读取客人卡信息
        public static extern bool ReadCard(StringBuilder room_name, StringBuilder checkin, StringBuilder checkout, StringBuilder memo, ref int card_no);
        [DllImport("mbt2005.dll", EntryPoint = "CancelCard")]
        //使用前台方式取消一张客人卡
        public static extern bool CancelCard(bool mandatory);
        [DllImport("mbt2005.dll", EntryPoint = "RenewGuestInfo")]
        //使用前台方式修改客人的授权信息
        public static extern bool RenewGuestInfo(string room_name);
        [DllImport("mbt2005.dll", EntryPoint = "GetErrorStatus")]
        //使用前台方式读取该错误信息
        public static extern bool GetErrorStatus(ref int error_code, StringBuilder error_string);
        [DllImport("mbt2005.dll", EntryPoint = "GetCardSnrAfterEncode")]
        public static extern bool GetCardSnrAfterEncode(string cardsnr);

        /// <summary>
        /// These fields are written only by Assignment and nothing clears them, so a key missing
        /// from a later Hashtable keeps the value set by an earlier call on the same instance.
        /// </summary>
        private string _lockInterfaceCode;
        private string _lockUnlock;
        /// <summary>
        /// This is nullable and stays null until a LockCardNum entry is supplied. A null entry
        /// value is stored as 0 rather than left null.
        /// </summary>
        private int? _lockCardNum;
        private string _lockBuild;
        private string _lockFloor;
        private string _lockNum;
        private string _lockCom;
        private string _lockInfo;
        private string _lockParam1;
        private string _lockParam2;
        private string _lockParam3;
        private string _lockParam4;
        private string _lockParam5;
        /// <summary>
        /// If LockBeginTime or LockEndTime is never supplied, the field keeps DateTime's default
        /// value, and MakeLockCard formats that default into the card.
        /// </summary>
        private DateTime _lockBeginTime;
        private DateTime _lockEndTime;

        static int daicount = 0;
        static int cardcount = 0;

        //设置参数
        public void Assignment(Hashtable paramInfo)
        {
            // Every entry is checked against fixed key names, and unknown keys are ignored. Keys
            // are compared with object.Equals, so only string keys with exactly matching case are
            // recognised.
            foreach (DictionaryEntry de in paramInfo)
            {
                // The ToString branches throw NullReferenceException when an entry's value is
                // null. The date branches instead get DateTime.MinValue from
                // Convert.ToDateTime(null).
                if (de.Key.Equals("LockInterfaceCode"))
                    _lockInterfaceCode = de.Value.ToString();
                else if (de.Key.Equals("LockUnlock"))
                    _lockUnlock = de.Value.ToString();
                else if (de.Key.Equals("LockCardNum"))
                    _lockCardNum = Convert.ToInt32(de.Value ?? 0);
                else if (de.Key.Equals("LockBuild"))
                    _lockBuild = de.Value.ToString();
                else if (de.Key.Equals("LockFloor"))
                    _lockFloor = de.Value.ToString();
                else if (de.Key.Equals("LockNum"))
                    _lockNum = de.Value.ToString();
                else if (de.Key.Equals("LockCom"))
                    _lockCom = de.Value.ToString();
                else if (de.Key.Equals("LockInfo"))
                    _lockInfo = de.Value.ToString();
                else if (de.Key.Equals("LockParam1"))
                    _lockParam1 = de.Value.ToString();
                else if (de.Key.Equals("LockParam2"))
                    _lockParam2 = de.Value.ToString();
                else if (de.Key.Equals("LockParam3"))
                    _lockParam3 = de.Value.ToString();
                else if (de.Key.Equals("LockParam4"))
                    _lockParam4 = de.Value.ToString();
                else if (de.Key.Equals("LockParam5"))
                    _lockParam5 = de.Value.ToString();
                else if (de.Key.Equals("LockBeginTime"))
                    _lockBeginTime = Convert.ToDateTime(de.Value);
                else if (de.Key.Equals("LockEndTime"))
                    _lockEndTime = Convert.ToDateTime(de.Value);
            }
        }

        //初始化门锁系统配置
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Assignment must run before the fields are read so that this call's table, not a
            // previous one, supplies the settings.
            Assignment(paramInfo);

            //开始进行初始化部分
            cardData = null;
            int errorCode = 0;//0操作成功有值操作失败
            StringBuilder strBuilder = new StringBuilder(30);

            // The LockInfo entry is used as the data source name, LockParam2 as the login user and
            // LockParam3 as the password.
            string odbc_datacource_name = _lockInfo;//数据源

            string account_name = _lockParam2;//用户名

            string password = _lockParam3;//密码
            bool result = SetConfiguration(odbc_datacource_name, account_name, password);
            // The status is read whether or not the call succeeded. Only the numeric code is used,
            // and the text written into the 30-character buffer is discarded.
            GetErrorStatus(ref errorCode, strBuilder);
           
            if (result)
            {
                return "Success";

            }
            else
            {

                return showError(errorCode);
            }

          

        }

        //读正在使用的卡片
        public string ReadLockCard(Hashtable paramInfo, out string carddata)
        {
            Assignment(paramInfo);
            //开始进行初始化部分
            carddata = "";
            int errorCode = 0;//0操作成功有值操作失败
            StringBuilder strBuilder = new StringBuilder(20);


            // The capacities of 20 and 21 characters cap what ReadCard can write for each field.
            StringBuilder room_name = new StringBuilder(20);
            StringBuilder checkin = new StringBuilder(21);
            StringBuilder checkout = new StringBuilder(21);
            StringBuilder memo = new StringBuilder(20);
            Int32 card_no = 0;

            bool result = ReadCard(room_name, checkin, checkout, memo, ref card_no);
            // The room name is copied before the result is checked, so on failure carddata holds
            // whatever the buffer contains. The check-in, check-out, memo and card number outputs
            // are not passed back to the caller.
            carddata = room_name.ToString();
            GetErrorStatus(ref errorCode, strBuilder);
           
            if (result)
            {
                return "Success";

            }
            else
            {

                return showError(errorCode);
            }

        }

        //制作门卡
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            //开始进行初始化部分
            cardData = "";
            int errorCode = 0;//0操作成功有值操作失败
            StringBuilder strBuilder = new StringBuilder(30);


            string room_no = _lockNum;//房间号

            // The custom format gives a four-digit year, month, day and a 24-hour time. Because
            // ':' is the time-separator specifier, it is replaced by the current culture's
            // separator. The same format is used for checkout.
            string checkin = _lockBeginTime.ToString("yyyy-MM-dd HH:mm");//checkin时间

            string checkout = _lockEndTime.ToString("yyyy-MM-dd HH:mm");//checkout时间

            string id_no = "1111111";//房卡限制  （7位0和1，表示功能开启和关闭）
            string memo = "";//备注

            // The room number comes from the LockNum entry, and the memo is always sent empty.
            bool result = EncodeCard(room_no, checkin, checkout, id_no, memo);
            GetErrorStatus(ref errorCode, strBuilder);
           
            if (result)
            {
                return "Success";

            }
            else
            {

                return showError(errorCode);
            }

        }

        //门卡清零
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {

            // CancelCard is always called with its mandatory flag set to true, so callers cannot
            // choose the non-mandatory form.
            Assignment(paramInfo);

            //初始化
            cardData = "";
            int errorCode = 0;//0操作成功有值操作失败
            StringBuilder strBuilder = new StringBuilder(20);

            //进行卡片清零

            bool result = CancelCard(true);
            // As in the other operations, the error code is fetched right after the native call so
            // that it describes this cancellation. The 20-character text buffer is ignored.
            GetErrorStatus(ref errorCode, strBuilder);
           
            if (result)
            {
                return "Success";

            }
            else
            {

                return showError(errorCode);
            }
        }

        /// <summary>
        /// 通过错误码获取返回信息
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public string showError(int code)
        {
            string msg = null;
            // Only codes 0 through 28 have messages. Any other code leaves msg null, so a failing
            // operation can return null to its caller.
            switch (code)
            {
                // Code 0 maps to the same "Success" text that the operations return directly on a
                // true result, so callers cannot tell the two cases apart.
                case 0:
                    msg = "Success";
                    break;

                case 1:
                    msg = "门锁系统数据库不存在";
                    break;

                case 2:
                    msg = "指定的客房号不存在";
                    break;

                case 3:
                    msg = "日期输入错误'";
                    break;

                case 4:
                    msg = "连接SQL Server数据库失败";
                    break;

                case 5:
                    msg = "此用户不存在";
                    break;

                case 6:
                    msg = "数据访问控件(ADO)未安装成功";
                    break;

                case 7:
                    msg = "此卡在数据库中无纪录";
                    break;
                case 8:
                    msg = "不是客人卡";
                    break;
                case 9:
                    // The message string here ends with a tab character, which is returned to the
                    // caller unchanged.
                    msg = "发卡接口COM组件未注册\t";
                    break;
                case 10:
                    msg = "门锁类型未设置";
                    break;
                case 11:
                    msg = "数据库连接失败";
                    break;
                case 12:
                    msg = "无卡";
                    break;
                case 13:
                    msg = "卡已经损坏";
                    break;
                case 14:
                    msg = "卡片密码校验失败";
                    break;
                case 15:
                    msg = "智能卡卡型错误";
                    break;
                case 16:
                    msg = "非法卡片";
                    break;
                case 17:
                    msg = "授权信息非法";
                    break;
                case 18:
                    msg = "授权信息不存在";
                    break;
                case 19:
                    msg = "开锁纪录数据错误";
                    break;
                case 20:
                    msg = "卡片还未发行";
                    break;
                case 21:
                    msg = "卡片已经发行";
                    break;
                case 22:
                    msg = "调用参数有错";
                    break;
                case 23:
                    msg = "写卡失败";
                    break;
                case 24:
                    msg = "卡片密码校验只有最后一次机会";
                    break;
                case 25:
                    msg = "制卡机读写信道有故障";
                    break;
                case 26:
                    msg = "系统升迁码非法";
                    break;
                case 27:
                    msg = "系统内存不足";
                    break;
                case 28:
                    msg = "读写器连接不正常";
                    break;

            }
            // The message is returned as-is, and showError performs no other lookup or formatting.
            return msg;
        }
    }
}
