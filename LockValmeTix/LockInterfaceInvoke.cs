/*
 * Wraps a native card-writer library so hotel-style door lock cards can be read, written and
 * cleared through one uniform call shape. Each public method takes a Hashtable of named parameters
 * and an out string. It first copies the parameters into private fields through Assignment, then
 * optionally calls a native function and turns the outcome into a result string. That string is
 * "Success" or a Chinese error message. Fields keep their values between calls, so a key left out
 * of one call reuses whatever an earlier call stored.
 */
using System;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    /// <summary>
    /// 门锁接口调用类
    /// WEB接口直接调用 错误码定义如下：
    /// 0成功；-1：卡无效；-2：注册码无效；-3：读写发卡机出错；-4：卡类型错误；-5：一卡通扇区密码无效
    /// -6：无法识别设备；-7：注册已过期或注册数据无法解密；-8：指定房卡来匹配
    ///-10：无法识别传入的参数格式；-11：申请的数据超出批准范围；-15：串口被其他程序占用；-16：未申请注册码
    /// </summary>
    public class LockInterfaceInvoke
    {
        /// <summary>
        /// These fields hold the most recent values copied by Assignment and are overwritten only
        /// for keys present in the incoming table.
        /// </summary>
        private string _lockInterfaceCode;
        private string _lockUnlock;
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
        /// If never assigned, both times stay DateTime.MinValue, which MakeLockCard would format as
        /// "00010101_00:00".
        /// </summary>
        private DateTime _lockBeginTime;
        private DateTime _lockEndTime;

        /// <summary>
        /// DLL_Read writes into the caller's StringBuilder, and the builder's capacity sets the
        /// size of the buffer passed to native code.
        /// </summary>
        [DllImport("AnLock_2012.dll")]
        public extern static int DLL_Read(StringBuilder sStr);
        [DllImport("AnLock_2012.dll")]
        public static extern int DLL_WriteCard(String sStr);  
        [DllImport("AnLock_2012.dll")]
        public static extern int DLL_SendSms(String sStr, String sRtn);
        
        /// <summary>    
        /// 参数赋值
        /// </summary>   
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are matched by Equals against fixed strings, and unrecognised keys are skipped.
            // A null value on any string key makes ToString throw NullReferenceException.
            foreach (DictionaryEntry de in paramInfo)
            {
                if (de.Key.Equals("LockInterfaceCode"))
                {
                    this._lockInterfaceCode = de.Value.ToString();
                }
                else if (de.Key.Equals("LockUnlock"))
                {
                    this._lockUnlock = de.Value.ToString();
                }
                else if (de.Key.Equals("LockCardNum"))
                {
                    // A null value becomes 0 through the ?? operator, a value such as "12" becomes
                    // 12, and a non-numeric string throws FormatException.
                    this._lockCardNum = Convert.ToInt32(de.Value??0);
                }
                else if (de.Key.Equals("LockBuild"))
                {
                    this._lockBuild = de.Value.ToString();
                }
                else if (de.Key.Equals("LockFloor"))
                {
                    this._lockFloor = de.Value.ToString();
                }
                else if (de.Key.Equals("LockNum"))
                {
                    this._lockNum = de.Value.ToString();
                }
                else if (de.Key.Equals("LockCom"))
                {
                    this._lockCom = de.Value.ToString();
                }
                else if (de.Key.Equals("LockInfo"))
                {
                    this._lockInfo = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam1"))
                {
                    this._lockParam1 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam2"))
                {
                    this._lockParam2 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam3"))
                {
                    this._lockParam3 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam4"))
                {
                    this._lockParam4 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam5"))
                {
                    this._lockParam5 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime returns DateTime.MinValue for null and parses strings
                    // using the current culture.
                    this._lockBeginTime = Convert.ToDateTime(de.Value);
                }
                else if (de.Key.Equals("LockEndTime"))
                {
                    this._lockEndTime = Convert.ToDateTime(de.Value);
                }
            }
        }

        /// <summary>
        /// 初始化设备
        /// </summary>
        public String InitDevice(Hashtable paramInfo,out string cardData)
        {
            // Only stores the parameters; no native device call is made here.
            this.Assignment(paramInfo);
            StringBuilder sb = new StringBuilder(); 
            cardData = null;
            return "Success";
        }

        /// <summary>
        /// 读取门锁房卡数据接口
        /// </summary>
        public String ReadLockCard(Hashtable paramInfo,out string cardData)
        {
            this.Assignment(paramInfo);
            StringBuilder sb = new StringBuilder(250);
            // The native return code is not checked, so the outcome is judged only from the length
            // of the returned text.
            LockInterfaceInvoke.DLL_Read(sb);
            cardData = null;
            // At least 58 characters are needed so that the four-character slice below stays
            // within the string.
            if (sb == null || sb.Length < 58)
            {
                return "未检测到卡片，或者发卡机未连接";
            }
            else
            {
                
                string sbString = sb.ToString();
                // Takes the characters at indexes 54 through 57; for a 60-character reply, the
                // last two characters are dropped.
                cardData = sbString.Substring(54, 4);
                return "Success";
            }
        }
        
        /// <summary>
        /// 制作门锁房卡数据接口，beginTime和endTime格式"yyyyMMdd_HH:mm"
        /// </summary>
        public String MakeLockCard(Hashtable paramInfo,out string cardData)
        {
            this.Assignment(paramInfo);
            // A null string converts to 0, which selects the variant without the unlock flag;
            // non-numeric text throws FormatException.
            int unLock = Convert.ToInt32(this._lockUnlock);
            string result = "Success" ;
            // The format gives eight date digits, an underscore, then a 24-hour time, which
            // matches the format documented on this method.
            string sEndDateTime = this._lockEndTime.ToString("yyyyMMdd_HH:mm");
            string sStartDateTime = this._lockBeginTime.ToString("yyyyMMdd_HH:mm");
            string sRoomNum = this._lockNum;
            string sBuild = this._lockBuild;
            string sFloor = this._lockFloor;
            //出参类型 out string cardData
            cardData = null;
            //进行对应的制卡
            string sWriteCardInfo;
            if (unLock == 1)
            {
                // With building "1", floor "2" and room "0203", this yields
                // "|Building1|Floor2|RC0203|OpenUnLock|StartDT…|EndDT…". Each segment is a pipe
                // followed by a tag and its value.
                sWriteCardInfo = "|Building" + sBuild + "|Floor" + sFloor + "|RC" + sRoomNum + "|OpenUnLock" + "|StartDT" + sStartDateTime + "|EndDT" + sEndDateTime;
            }
            else
            {
                // Same layout as the unlock variant, but without the OpenUnLock segment.
                sWriteCardInfo = "|Building" + sBuild + "|Floor" + sFloor + "|RC" + sRoomNum + "|StartDT" + sStartDateTime + "|EndDT" + sEndDateTime;
            }
            
            int writeRet = LockInterfaceInvoke.DLL_WriteCard(sWriteCardInfo);
            // Only a native return of 1 yields "Success". The codes 0, -2 and -7, plus any code
            // not listed, all share the generic expired-or-other message.
            switch(writeRet)
            {
                
                case -8:
                    result = "指定房卡不匹配";
                    break;
                case -7:                    
                    result = "注册已过期或其他错误";
                    break;
                
                case -6:
                    result = "未检测到发卡机";                    
                    break;
                case -2:
                    result = "注册已过期或其他错误";
                    break;
                case 0:
                    result = "注册已过期或其他错误";
                    break;
                case 1:
                    result = "Success";
                    break;
                case -1:
                    result = "卡片无效";
                    break;
                case -3:
                    result = "读写卡失败";
                    break;
                case -16:
                    result = "未注册";
                    break;
                default:
                    result = "注册已过期或其他错误";
                    break;
                    
            }
            return result;           
        }

        /// <summary>
        /// 清除房卡数据接口
        /// </summary>
        public String ClearLockCard(Hashtable paramInfo,out string cardData)
        {
            this.Assignment(paramInfo);
            //出参，暂时未用到
            String result = "Success";
            cardData = null;
            // An empty command string is sent, so no building, room or time segments reach the
            // writer.
            string sWriteCardInfo = "";
            int writeRet = LockInterfaceInvoke.DLL_WriteCard(sWriteCardInfo);
            // Uses the same code-to-message mapping as MakeLockCard, except that -3 reports a
            // clear failure instead of a read/write failure.
            switch (writeRet)
            {

                case -8:
                    result = "指定房卡不匹配";
                    break;
                case -7:
                    result = "注册已过期或其他错误";
                    break;
                case -6:
                    result = "未检测到发卡机";
                    break;
                case -2:
                    result = "注册已过期或其他错误";
                    break;
                case 0:
                    result = "注册已过期或其他错误";
                    break;
                case 1:
                    result = "Success";
                    break;
                case -1:
                    result = "卡片无效";
                    break;
                case -3:
                    result = "清卡失败";
                    break;
                case -16:
                    result = "未注册";
                    break;
                default:
                    result = "注册已过期或其他错误";
                    break;

            }
            return result;
        }
        
        /// <summary>
        /// 销毁设备
        /// </summary>
        public String DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            //销毁，暂无动作
            this.Assignment(paramInfo);
            // Disposal only refreshes the stored parameters and reports success without calling
            // native code.
            cardData = null;
            return "Success";
        }
    }
}
