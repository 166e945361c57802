/*
 * Wraps a native card-reader library so the caller can open the reader, write, read and clear
 * guest key cards, and close the reader. Each public operation first passes its Hashtable to
 * Assignment, which copies the recognized keys into the private fields. It then makes one native
 * call and turns its return code into a string: 0 gives "Success", and any other value gives
 * "错误代码:" followed by the code. InitDevice opens the port reported by the reader, and the card
 * operations and DisposeDevice are meant to follow it on the same instance.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;


namespace LockNameSpace
{
    //客端接口接入调用
    public class LockInterfaceInvoke
    {
        /// <summary>
        /// These fields are set only by Assignment, and a key missing from a later call's table
        /// leaves the value from an earlier call in place, so state carries over between calls on
        /// one instance.
        /// </summary>
        private string _lockInterfaceCode;//框架锁接口类
        private string _lockUnlock;
        private Int32? _lockCardNum;//-- 开锁卡数量
        private string _lockBuild;//-- 楼栋号
        private string _lockFloor;//-- 楼层
        private string _lockNum;//-- 房间号
        private string _lockCom;//-- 串口号
        private string _lockInfo;//-- 锁扩展信息
        private string _lockParam1;//-- 锁配置一
        private string _lockParam2;//-- 锁配置二
        private string _lockParam3;//-- 锁配置三
        private string _lockParam4;//--锁配置四
        private string _lockParam5;//--锁配置五
        private DateTime _lockBeginTime;//开始时间
        private DateTime _lockEndTime;//结束时间

        #region 函数引入
        /// <summary>
        /// Takes the port number from MP_SDKGetReaderPort, and InitDevice treats a return of 0 as
        /// success.
        /// </summary>
        [DllImport("MPICSDK.dll")]
        public static extern Int32 MP_SDKOpenPort(Int32 p_nPort);
        //-----------------------------------------------------
        // Function:    MP_SDKClosePort
        // Purpose:     与读写器断开
        // Parameter:
        //              无
        // Return:
        //              0:成功
        //              -1:操作失败
        //------------------------------------------------------
        [DllImport("MPICSDK.dll")]
        public static extern Int32 MP_SDKClosePort();
        //-----------------------------------------------------
        // Function:    MP_SDKGetReaderPort
        // Purpose:     获取使用的卡机串口号
        // Parameter:
        //              无
        // Return:
        //              0～255:卡机串口号
        //              -1:操作失败
        //------------------------------------------------------
        [DllImport("MPICSDK.dll")]
        public static extern Int32 MP_SDKGetReaderPort();

        /// <summary>
        /// CharSet.Ansi marshals the StringBuilder arguments as ANSI buffers that the native call
        /// fills with the card's room number, times and card number.
        /// </summary>
        [DllImport("MPICSDK.dll", CharSet = CharSet.Ansi)]
        public static extern Int32 MP_SDKReadGuestCard(ref Int32 pnStopFlag, StringBuilder p_csRoomNo, StringBuilder p_csStartTime, StringBuilder p_csEndTime, StringBuilder p_csCardNo);
        [DllImport("MPICSDK.dll")]
        public static extern Int32 MP_SDKWriteGuestCard(Int32 p_nStopFlag, String p_csRoomNo, String p_csStartTime, String p_csEndTime, StringBuilder p_csCardNo);
        [DllImport("MPICSDK.dll")]
        public static extern Int32 MP_SDKClearGuestCard();
        #endregion

        //初始化参数
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are compared with object Equals against string literals, so only string keys
            // with the exact spelling and case match, and unknown keys are ignored.
            foreach (DictionaryEntry de in paramInfo)
            {
                if (de.Key.Equals("LockInterfaceCode"))
                {
                    // A null value under a recognized key makes ToString throw
                    // NullReferenceException, so every key except LockCardNum needs a non-null
                    // value.
                    _lockInterfaceCode = de.Value.ToString();
                }
                else if (de.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = de.Value.ToString();
                }
                else if (de.Key.Equals("LockCardNum"))
                {
                    // A null value becomes 0 through the ?? operator, and a non-numeric string
                    // throws FormatException.
                    _lockCardNum = Convert.ToInt32(de.Value ?? 0);
                }
                else if (de.Key.Equals("LockBuild"))
                {
                    _lockBuild = de.Value.ToString();
                }
                else if (de.Key.Equals("LockFloor"))
                {
                    _lockFloor = de.Value.ToString();
                }
                else if (de.Key.Equals("LockNum"))
                {
                    _lockNum = de.Value.ToString();
                }
                else if (de.Key.Equals("LockCom"))
                {
                    _lockCom = de.Value.ToString();
                }
                else if (de.Key.Equals("LockInfo"))
                {
                    _lockInfo = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam1"))
                {
                    _lockParam1 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam2"))
                {
                    _lockParam2 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam3"))
                {
                    _lockParam3 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam4"))
                {
                    _lockParam4 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam5"))
                {
                    _lockParam5 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime turns a null value into DateTime.MinValue, and it parses
                    // strings with the current culture.
                    _lockBeginTime = Convert.ToDateTime(de.Value);
                }
                else if (de.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(de.Value);
                }
            }
        }

        //初始化链路
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);//参数赋值
            cardData = null;
            // A return of -1 means no reader was found, so the method stops without trying to open
            // a port.
            int PortIndex = MP_SDKGetReaderPort();//获取卡机串口
            if (PortIndex == -1)
            {
                return "没有找到卡机";
            }
            Int32 mp_SDKOpenPort = MP_SDKOpenPort(PortIndex);
            // Any nonzero code from opening the port is passed back to the caller inside the error
            // text.
            if (mp_SDKOpenPort == 0) return "Success";
            else return "错误代码:" + mp_SDKOpenPort.ToString();
        }

        //出卡
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            //参数
            Assignment(paramInfo);
            cardData = "";

            // LockParam2 supplies the stop flag, and if that key was never given the field is null
            // and Convert.ToInt32 yields 0.
            Int32 p_nStopFlag = Convert.ToInt32(_lockParam2);
            string p_csRoomNo = Convert.ToString(_lockNum);
            // Both times are written as ten digits: two for the year, then the month, day, hour
            // and minute, with seconds left out.
            string p_csStartTime = _lockBeginTime.ToString("yyMMddHHmm");
            string p_csEndTime = _lockEndTime.ToString("yyMMddHHmm");
            StringBuilder p_csCardNo = new StringBuilder();

            // Sends the room number from LockNum and the two formatted times to the card.
            int result = MP_SDKWriteGuestCard(p_nStopFlag, p_csRoomNo, p_csStartTime, p_csEndTime, p_csCardNo);//将信息写入客人卡
            if (result == 0) return "Success";
            else return "错误代码:" + result.ToString();
        }

        //读卡
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {

            Assignment(paramInfo);
            cardData = "";

            // The flag comes from LockParam2 in the same way as in MakeLockCard.
            Int32 p_nStopFlag = Convert.ToInt32(_lockParam2);

            StringBuilder p_csRoomNo = new StringBuilder();
            StringBuilder p_csStartTime = new StringBuilder();
            StringBuilder p_csEndTime = new StringBuilder();
            StringBuilder p_csCardNo = new StringBuilder();


            int result = MP_SDKReadGuestCard(ref p_nStopFlag, p_csRoomNo, p_csStartTime, p_csEndTime, p_csCardNo);//读取客人卡信息
            // cardData gets the room number even when the read fails, so callers should check the
            // returned string before using it.
            cardData = p_csRoomNo.ToString();
            if (result == 0) return "Success";
            else return "错误代码:" + result.ToString();
        }

        //清除卡数据
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            // The clear uses none of the parsed fields, but Assignment still runs and updates them
            // for later calls.
            Int32 result = MP_SDKClearGuestCard();//清除卡信息
            if (result == 0) return "Success";
            else return "错误代码：" + result.ToString();
        }

        //关闭链路
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            // Closes the port that InitDevice opened, and a nonzero result is reported in the same
            // form as the other operations.
            Int32 mp_SDKClosePort = MP_SDKClosePort();
            if (mp_SDKClosePort == 0) return "Success";
            else return "错误代码:" + mp_SDKClosePort.ToString();
        }
    }
}
