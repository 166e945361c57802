/*
 * Wraps a native card-encoder library so that a hotel system can set up the encoder, read a card's
 * ROM, write guest cards and blank them again. Every public method takes a Hashtable of settings
 * and first passes it to Assignment, which copies recognised keys into private fields. It then
 * builds zero-filled byte buffers from those fields and hands pointers to them to the native
 * calls. Each native call returns 1 on success. The methods turn that into "Success" and turn any
 * other value into an error string carrying the returned code. Fields persist on the instance, so
 * a value set by one call stays in effect for later calls unless a later table overwrites it.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    /// <summary>
    /// 门锁接口
    /// </summary>
    public class LockInterfaceInvoke
    {
        #region 参数

        /// <summary>
        /// 门锁厂商代码
        /// </summary>
        private string _lockInterfaceCode;
        /// <summary>
        /// 开锁、清卡模式
        /// </summary>
        private string _lockUnlock;
        /// <summary>
        /// 门锁卡号
        /// </summary>
        private Nullable<int> _lockCardNum;
        /// <summary>
        /// 房间楼栋
        /// </summary>
        private string _lockBuild;
        /// <summary>
        /// 房间楼层
        /// </summary>
        private string _lockFloor;
        /// <summary>
        /// 房间号
        /// </summary>
        private string _lockNum;
        /// <summary>
        /// 制卡机对应的端口号 
        /// </summary>
        private string _lockCom;
        /// <summary>
        /// 系统注册码
        /// </summary>
        private string _lockInfo;
        /// <summary>
        /// 制卡机端口号
        /// </summary>
        private string _lockParam1;
        /// <summary>
        /// 系统授权码
        /// </summary>
        private string _lockParam2;
        /// <summary>
        /// 温控阀密码
        /// </summary>
        private string _lockParam3;
        /// <summary>
        /// 操作权限卡权限校
        /// </summary>
        private string _lockParam4;
        /// <summary>
        /// 读卡器控制命令
        /// </summary>
        private string _lockParam5;
        /// <summary>
        /// 门禁卡写入开始时间
        /// </summary>
        private DateTime _lockBeginTime;
        /// <summary>
        /// 门禁卡写入结束时间
        /// </summary>
        private DateTime _lockEndTime;

        #endregion

        #region 实例生成

        /// <summary>
        /// Each native entry point takes buffers as "ref byte". Callers pass the first element of a
        /// byte array, so the library receives a pointer to the whole array.
        /// </summary>
        [DllImport("LevelLock.dll")]
        static extern Int16 MakeCardOpenPort(Int16 Port);
        [DllImport("LevelLock.dll")]
        static extern Int16 ReadSystemPas(ref byte PAuthCode);
        [DllImport("LevelLock.dll")]
        static extern Int16 SystemInitialization(ref byte PRegCode, ref byte PAuthCode);
        [DllImport("LevelLock.dll")]
        static extern Int16 MakeChiefCard_Ex(ref byte Rom, ref byte EndTime, bool CanOpenDeadbolt);
        [DllImport("LevelLock.dll")]
        static extern Int16 MakeGuestCard(ref byte Rom, Int16 BuildingID, ref byte RoomID, ref byte StartTime, ref byte EndTime, bool AirconditionEN, bool CofferEN);
        [DllImport("LevelLock.dll")]
        static extern Int16 MakeGuestCard_Ex(ref byte Rom, Int16 BuildingID, ref byte RoomID, ref byte StartTime, ref byte EndTime, bool AirconditionEN, bool CofferEN, bool CanOpenDeadbolt);
        [DllImport("LevelLock.dll")]
        static extern Int16 MakeBlankCard(ref byte Rom);
        [DllImport("LevelLock.dll")]
        static extern Int16 GetCardInformationStr(byte LanguageType, ref byte CardInfo);
        [DllImport("LevelLock.dll")]
        static extern Int16 ReadRom(ref byte Rom);
        [DllImport("LevelLock.dll")]
        static extern Int16 SystemRelease();
        [DllImport("LevelLock.dll")]
        static extern Int16 MakeCardClosePort(Int16 Port);
        [DllImport("LevelLock.dll")]
        static extern Int16 GetBeep();

        #endregion

        #region 公用方法

        #region 参数赋值

        /// <summary>
        /// 参数赋值(只能给内部使用)
        /// </summary>
        /// <param name="paramInfo">参数</param>
        public void Assignment(System.Collections.Hashtable paramInfo)
        {
            // Only keys present in the table are copied. Unknown keys are ignored, and fields
            // missing from this table keep whatever an earlier call set.
            foreach (System.Collections.DictionaryEntry p in paramInfo)
            {
                // Equals is called on the boxed key, so matching is exact and case-sensitive, and
                // only string keys can match.
                if (p.Key.Equals("LockInterfaceCode"))
                {
                    _lockInterfaceCode = p.Value.ToString();
                }
                else if (p.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = p.Value.ToString();
                }
                else if (p.Key.Equals("LockCardNum"))
                {
                    // A null value becomes 0 here. The string branches call ToString on the value
                    // instead and throw NullReferenceException for a null.
                    _lockCardNum = Convert.ToInt32(p.Value ?? 0);
                }
                else if (p.Key.Equals("LockBuild"))
                {
                    _lockBuild = p.Value.ToString();
                }
                else if (p.Key.Equals("LockFloor"))
                {
                    _lockFloor = p.Value.ToString();
                }
                else if (p.Key.Equals("LockNum"))
                {
                    _lockNum = p.Value.ToString();
                }
                else if (p.Key.Equals("LockCom"))
                {
                    _lockCom = p.Value.ToString();
                }
                else if (p.Key.Equals("LockInfo"))
                {
                    _lockInfo = p.Value.ToString();
                }
                else if (p.Key.Equals("LockParam1"))
                {
                    _lockParam1 = p.Value.ToString();
                }
                else if (p.Key.Equals("LockParam2"))
                {
                    _lockParam2 = p.Value.ToString();
                }
                else if (p.Key.Equals("LockParam3"))
                {
                    _lockParam3 = p.Value.ToString();
                }
                else if (p.Key.Equals("LockParam4"))
                {
                    _lockParam4 = p.Value.ToString();
                }
                else if (p.Key.Equals("LockParam5"))
                {
                    _lockParam5 = p.Value.ToString();
                }
                else if (p.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime turns a null value into DateTime.MinValue. A string it
                    // cannot parse throws FormatException.
                    _lockBeginTime = Convert.ToDateTime(p.Value);
                }
                else if (p.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(p.Value);
                }
            }
        }


        #endregion

        #region 初始化读卡器

        /// <summary>
        /// 初始化读卡器
        /// </summary>
        /// <param name="paramInfo">初始化需数需</param>
        /// <param name="cardData">返回数据</param>
        /// <returns>返回值:字符（Success成功，错误代码失败）</returns>
        public string InitDevice(System.Collections.Hashtable paramInfo, out string cardData)
        {
            // cardData is always set to null here because initialisation returns no card data.
            Assignment(paramInfo);
            cardData = null;
            Int16 r;
            // The port number comes from LockParam1, not LockCom. Convert.ToInt16 turns a null
            // string into port 0 and throws on non-numeric text.
            Int16 _port = Convert.ToInt16(_lockParam1);
            // The buffers start zero-filled, so shorter text leaves zero padding behind it. A
            // 10-character LockInfo fills bytes 0–9 of the 16-byte buffer and leaves bytes 10–15
            // at zero. Text longer than the buffer throws IndexOutOfRangeException during the
            // copy.
            byte[] _code = new byte[32];
            byte[] _com = new byte[16];
            string _Authcode = _lockParam2;

            // The registration code from LockInfo goes into the 16-byte buffer, and the
            // authorisation code from LockParam2 goes into the 32-byte one.
            for (int i = 0; i < Encoding.ASCII.GetBytes(_lockInfo).Length; i++)
            {
                _com[i] = Encoding.ASCII.GetBytes(_lockInfo)[i];
            }
            for (int i = 0; i < Encoding.ASCII.GetBytes(_Authcode).Length; i++)
            {
                _code[i] = Encoding.ASCII.GetBytes(_Authcode)[i];
            }

            // The port must open before SystemInitialization is attempted. If it fails, the port's
            // own return code is reported and initialisation is skipped.
            r = MakeCardOpenPort(_port);//激活写卡器(端口号) 
            if (r == 1)
            {
                // The two buffers are passed as registration code first and authorisation code
                // second, matching the parameter order of the import.
                Int16 r3 = SystemInitialization(ref _com[0], ref _code[0]);//系统初始化(注册码,授权码)  
                if (r3 == 1)
                {
                    return "Success";
                }

                // The error string has the same form for both steps, so the caller cannot tell
                // from the text alone whether the port or the initialisation failed.
                return "错误代码：" + r3.ToString();
            }

            return "错误代码：" + r.ToString();
        }

        #endregion

        #region 读卡

        /// <summary>
        /// 读锁卡(房间锁卡，早期为酒店卡)
        /// </summary>
        /// <param name="paramInfo">初始化需数需</param>
        /// <param name="cardData">器物锁卡卡号</param>
        /// <returns>返回值:字符（Success成功，错误代码失败）</returns>
        public string ReadLockCard(System.Collections.Hashtable paramInfo, out string cardData)
        {
            // Assignment still runs, although reading a card uses none of the assigned fields.
            Assignment(paramInfo);
            cardData = "";

            // The 16-byte buffer receives the card ROM from the native call.
            byte[] _myRom = new byte[16];
            string _MyStr = "";

            Int16 r;
            r = ReadRom(ref _myRom[0]);//读取ROM                     
            if (r == 1)
            {
                // All 16 bytes are decoded with the system default code page, including any
                // trailing zero bytes. The returned string can therefore end with '\0' characters.
                _MyStr = System.Text.Encoding.Default.GetString(_myRom);
                cardData = _MyStr;
                return "Success";
            }
            else
            {
                return "错误代码：" + r.ToString();
            }
        }

        #endregion

        #region 制酒店门禁卡(专用于酒店门禁卡制作)

        /// <summary>
        /// 制酒店门禁卡(专用于酒店门禁卡制作)
        /// </summary>
        /// <param name="paramInfo">初始化需数需</param>
        /// <param name="cardData">锁卡卡号</param>
        /// <returns>返回值:字符（Success成功，错误代码失败）</returns>
        public string MakeLockCard(System.Collections.Hashtable paramInfo, out string cardData)
        {
            // MakeLockCard uses LockBuild, LockNum, LockBeginTime and LockEndTime from the table
            // or from earlier calls.
            Assignment(paramInfo);
            cardData = "";
            byte[] _myRom = new byte[16];
            Int16 r, _BuildingID;
            byte[] _RoomNO = new byte[6];
            byte[] _StartTime = new byte[12];
            byte[] _EndTime = new byte[12];
            // Air-conditioning and safe access are always enabled on cards made here.
            bool _AirconditionEN = true;
            bool _CofferEN = true;

            // The pattern gives 4+2+2+2+2 = 12 ASCII characters. That exactly fills each 12-byte
            // time buffer, leaving no zero byte after it.
            string _StartTimes = _lockBeginTime.ToString("yyyyMMddHHmm");
            string _EndTimes = _lockEndTime.ToString("yyyyMMddHHmm");

            // Both copy loops run over the start-time length. The end time uses the same
            // 12-character format, so the counts are equal.
            for (int i = 0; i < Encoding.ASCII.GetBytes(_StartTimes).Length; i++)
            {
                _StartTime[i] = Encoding.ASCII.GetBytes(_StartTimes)[i];
            }
            for (int i = 0; i < Encoding.ASCII.GetBytes(_StartTimes).Length; i++)
            {
                _EndTime[i] = Encoding.ASCII.GetBytes(_EndTimes)[i];
            }

            // The return code of this ROM read is not checked. The buffer's contents go to
            // MakeGuestCard either way.
            ReadRom(ref _myRom[0]);//读取ROM

            // The room number must be at most 6 ASCII characters to fit _RoomNO. Convert.ToString
            // turns a null LockNum into an empty string, leaving the buffer all zero.
            for (int i = 0; i < Encoding.ASCII.GetBytes(Convert.ToString(_lockNum)).Length; i++)
            {
                _RoomNO[i] = Encoding.ASCII.GetBytes(Convert.ToString(_lockNum))[i];
            }
            // The building must be numeric text within the Int16 range, or Convert.ToInt16 throws.
            _BuildingID = Convert.ToInt16(_lockBuild);

            // The ROM just read, the building, the room and the validity window are written to the
            // card by the library.
            r = MakeGuestCard(ref _myRom[0], _BuildingID, ref _RoomNO[0], ref _StartTime[0], ref _EndTime[0], _AirconditionEN, _CofferEN);//制酒店门禁卡 				

            if (r == 1)
            {
                // The beep sounds only after a successful write. GetBeep's return value is
                // ignored.
                GetBeep();
                return "Success";
            }

            return "错误代码：" + r.ToString();
        }

        #endregion

        #region 清除器物锁卡

        /// <summary>
        /// 清除器物锁卡
        /// </summary>
        /// <returns>返回值:字符（Success成功，错误代码失败）</returns>
        public string ClearLockCard(System.Collections.Hashtable paramInfo, out string cardData)
        {
            // cardData is always an empty string for this operation, whether it succeeds or fails.
            Assignment(paramInfo);
            cardData = "";
            byte[] _myRom = new byte[16];
            Int16 r;

            // The card's ROM is read first, and MakeBlankCard is attempted only if this read
            // returns 1.
            r = ReadRom(ref _myRom[0]);//读取ROM
            if (r == 1)
            {
                // The same ROM bytes identify the card to be blanked.
                r = MakeBlankCard(ref _myRom[0]);//制空白卡
                if (r == 1)
                {
                    GetBeep();
                    return "Success";
                }
                return "错误代码：" + r.ToString();
            }
            // This return reports the failing ReadRom code. The nested return above reports the
            // MakeBlankCard code.
            return "错误代码：" + r.ToString();

        }

        #endregion

        #region 关闭门锁控制器

        /// <summary>
        /// 关闭门锁控制器(DLL暂无描述)
        /// </summary>
        /// <param name="paramInfo">初始化需数需</param>
        /// <param name="cardData">锁卡卡号</param>
        /// <returns>返回值:字符（Success成功）</returns>
        public string DisposeDevice(System.Collections.Hashtable paramInfo, out string cardData)
        {
            // The table is applied to the fields and "Success" is returned with no native call
            // made. cardData is null.
            Assignment(paramInfo);
            cardData = null;

            return "Success";
        }
        #endregion

        #endregion
    }
}
