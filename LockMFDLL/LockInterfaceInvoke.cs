using System;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        #region IC门锁熟悉
        /// <summary>
        /// Lock settings are filled only by Assignment and are kept on the instance between calls,
        /// so a key that a later table leaves out keeps its earlier value; several of these fields
        /// are set but never read.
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
        private DateTime _lockBeginTime;
        private DateTime _lockEndTime;
        #endregion
        
        /// <summary>
        /// Native card-issuer entry points. The StringBuilder arguments act as buffers that the
        /// native side reads from or writes into, so their capacity bounds the text that can pass
        /// across.
        /// </summary>
        [DllImport("MFDLL.dll")]
        public static extern int makecard(int CardType, StringBuilder CardData);
        [DllImport("MFDLL.dll")]
        public static extern int decodedata(StringBuilder CardData);
        [DllImport("MFDLL.dll")]
        public static extern int MakeCardOpenPort(int port);
        [DllImport("MFDLL.dll")]
        public static extern int MakeCardClosePort(int port);
        [DllImport("MFDLL.dll")]
        public static extern bool InitSoft(string SoftPath);
        [DllImport("MFDLL.dll")]
        public static extern int GetCardNo(StringBuilder CardNo);
        [DllImport("MFDLL.dll")]
        public static extern int CancleCard(StringBuilder CardNo);
        
        /// <summary>
        /// 门锁参数赋值
        /// </summary>
        /// <param name="paramInfo">门锁参数</param>
        public void Assignment(Hashtable paramInfo)
        {
            // Matching is exact and case-sensitive via object Equals, so any unknown key is
            // ignored, and a duplicate key cannot occur in a Hashtable.
            foreach (DictionaryEntry param in paramInfo)
            {
                if (param.Key.Equals("LockInterfaceCode"))
                {
                    // A null value throws NullReferenceException here and in every other string
                    // branch.
                    _lockInterfaceCode = param.Value.ToString();
                }
                else if (param.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = param.Value.ToString();
                }
                else if (param.Key.Equals("LockCardNum"))
                {
                    // A null value becomes 0, and text such as "12" becomes 12.
                    _lockCardNum = Convert.ToInt32(param.Value ?? 0);
                }
                else if (param.Key.Equals("LockBuild"))
                {
                    _lockBuild = param.Value.ToString();
                }
                else if (param.Key.Equals("LockFloor"))
                {
                    _lockFloor = param.Value.ToString();
                }
                else if (param.Key.Equals("LockNum"))
                {
                    _lockNum = param.Value.ToString();
                }
                else if (param.Key.Equals("LockCom"))
                {
                    _lockCom = param.Value.ToString();
                }
                else if (param.Key.Equals("LockInfo"))
                {
                    _lockInfo = param.Value.ToString();
                }
                else if (param.Key.Equals("LockParam1"))
                {
                    _lockParam1 = param.Value.ToString();
                }
                else if (param.Key.Equals("LockParam2"))
                {
                    _lockParam2 = param.Value.ToString();
                }
                else if (param.Key.Equals("LockParam3"))
                {
                    _lockParam3 = param.Value.ToString();
                }
                else if (param.Key.Equals("LockParam4"))
                {
                    _lockParam4 = param.Value.ToString();
                }
                else if (param.Key.Equals("LockParam5"))
                {
                    _lockParam5 = param.Value.ToString();
                }
                else if (param.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime turns a null value into DateTime.MinValue and throws on
                    // text it cannot parse.
                    _lockBeginTime = Convert.ToDateTime(param.Value);
                }
                else if (param.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(param.Value);
                }
            }
        }

        /// <summary>
        /// 判断门锁返回的状态码
        /// </summary>
        /// <param name="ret">状态码</param>
        public string CheckErr(int ret)
        {
            // Any code not listed below, such as 0 or 2, leaves msg null, so callers get null
            // instead of a message.
            string msg = null;
            switch (ret)
            {
                case  1:
                    msg = "Success";
                    break;
                case -1:
                    msg = "没有检测到有效的卡片";
                    break;
                case -2:
                    msg = "没有检测到发卡机";
                    break;
                case -3:
                    msg = "这是无效的卡片";
                    break;
                case -4:
                    msg = "卡的类型不符";
                    break;
                case -5:
                    msg = "卡读写错误";
                    break;
                case -6:
                    msg = "串口未打开";
                    break;
                case -7:
                    msg = "数据提取完毕";
                    break;
                case -8:
                    msg = "系统存取错误";
                    break;
                case -9:
                    msg = "不支持该操作命令";
                    break;
                case -10:
                    msg = "其他错误";
                    break;
            }

            return msg;
        }

        /// <summary>
        /// 初始化锁的相关设备
        /// </summary>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            // LockParam1 holds the serial port number, and the same number is reused by
            // DisposeDevice to close the port.
            int lockComPort  = Convert.ToInt32(this._lockParam1);
            string softPath = this._lockParam2.Trim();
            // The software path must be accepted by InitSoft before the port is opened; if it is
            // rejected, the port is not touched and the path message comes back.
            bool rt =  InitSoft(softPath);
            if (rt)
            {
                int ret = MakeCardOpenPort(lockComPort);
                return CheckErr(ret);
            }
            else
            {
                return "门锁路径不对！";
            }
        }

        /// <summary>
        /// 发行门锁卡
        /// </summary>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            string strValue;
            // 门锁信息
            StringBuilder SbValue = new StringBuilder(16);
            // The return code of GetCardNo is not checked; whatever text lands in the 16-character
            // buffer goes into the C field.
            GetCardNo(SbValue);
            // The fields are built from building, floor and room, three fixed 00 fields, and the
            // card number. For example, build 1, floor 2 and room 203 give
            // B1|F2|R203|S00|A00|Y00|C followed by the card number.
            strValue = "B" + this._lockBuild + "|F" + this._lockFloor + "|R" + this._lockNum
                + "|S00" + "|A00" + "|Y00" + "|C" + SbValue.ToString();
            strValue = strValue + "|I" + DateTime.Now.ToString("yyMMddHHmm") + "|O" +
                    this._lockEndTime.ToString("yyMMddHHmm"); 
            StringBuilder SbCardData = new StringBuilder(150);
            SbCardData.Append(strValue);
            int rt = makecard(0, SbCardData);
            return CheckErr(rt);
        }

        /// <summary>
        /// 读门锁卡
        /// </summary>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            StringBuilder SbValue = new StringBuilder(100);
            // cardData is filled even when rt reports an error, using whatever text the buffer
            // holds.
            int rt = decodedata(SbValue);
            string strResult = SbValue.ToString();
            string[] arrValue = strResult.Split('|');
            // The third field loses its one-letter prefix. If the decoded text follows the layout
            // MakeLockCard writes, that is the R field, so R203 yields 203; with fewer than three
            // fields or an empty one, the result is null.
            cardData = arrValue.Length > 2 && arrValue[2].Length > 0 ? arrValue[2].Substring(1, arrValue[2].Length - 1) : null;
            return CheckErr(rt); ;
        }

        /// <summary>
        /// 清除门锁卡
        /// </summary>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            StringBuilder SbValue = new StringBuilder(100);
            int rt = decodedata(SbValue);
            // Only a successful decode moves on to cancellation; any other code is reported
            // unchanged.
            if (rt != 1)
            {
                return CheckErr(rt);
            }
            string strResult = SbValue.ToString();
            string[] arrValue = strResult.Split('|');
            // This relies on the decoded text having at least seven fields; the seventh is the C
            // field of MakeLockCard's layout, and stripping its prefix leaves the card number.
            string strCardNo = arrValue[6].Substring(1, arrValue[6].Length - 1);
            StringBuilder SbCardNo=new StringBuilder(16);
            SbCardNo.Append(strCardNo);
            // The card is cancelled by the number read from the card itself, not by any value in
            // paramInfo.
            rt = CancleCard(SbCardNo);
            return CheckErr(rt); ;
        }

        /// <summary>
        /// 释放门锁相关操作
        /// </summary>
        public string DisposeDevice(Hashtable paramInfo,out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            int lockComPort = Convert.ToInt32(this._lockParam1);
            // The close-port result is not passed to CheckErr; the method returns Success whatever
            // that call returns.
            int rt = MakeCardClosePort(lockComPort);
            return "Success";
        }

    }
}
