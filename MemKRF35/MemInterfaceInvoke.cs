using System.Text;
using System.Runtime.InteropServices;//引用命名空间

namespace MemKRF35
{
    /// <summary>
    /// Thin wrapper over the native ic_mwrf.dll exports: each card method opens the device,
    /// performs a single read or write, closes the device and returns "Success" or a message
    /// string.
    /// </summary>
    public class MemberInterfaceInvoke
    {
        [DllImport("ic_mwrf.dll")]
        public static extern void GetPlugName(StringBuilder szbuffer);//接口函数

        [DllImport("ic_mwrf.dll")]
        public static extern int GetPlugInfo();               //接口函数

        /// <summary>
        /// Read fills the caller's buffer with at most iMaxLen ANSI characters and returns a count
        /// or a negative error code.
        /// </summary>
        [DllImport("ic_mwrf.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int Read(StringBuilder szBuffer, int iMaxLen);           //接口函数

        [DllImport("ic_mwrf.dll")]
        public static extern int Write(string szBuffer, int iLen);            //接口函数

        [DllImport("ic_mwrf.dll")]
        public static extern bool  OpenDevice(string szOpenStr);
 
         [DllImport("ic_mwrf.dll")]
        public static extern int CloseDevice();

        /////////////////////////////////////////////////////////////
        /////////////   插件函数返回值错误信息（自定义） ///////////////

        public string ErrShow(int ret)
        {
            string err = null;
            // Only codes -1 to -4 have a message; any other value, including 0 or -5, leaves err
            // null.
            switch (ret)
            {
                case -1:
                    err = "未打开设备";
                    break;
                case -2:
                    err = "" + "寻卡失败";
                    break;
                case -3:
                    err = "" +  "密钥效验错误";
                    break;
                case -4:
                    err = "" + "指定的最大长度小于16";
                    break;
            }
            return err;
        }
        /////////////////////////////////////////////////////////////
        //////////////////   读卡器 读出卡的数据 ////////////////////

        public  string ReadCardNo(out string cardData,string com)
        {
            cardData = "";
            // Buffer capacity and maxLen are both 16, matching the exact length the success check
            // below expects.
            StringBuilder tmpdata = new StringBuilder(16);
            int maxLen = 16;
            bool OpenDeviceFlag = OpenDevice("");
            if (OpenDeviceFlag)
            {
                int ret = Read(tmpdata, maxLen);
                // Only a full 16-character read counts as success; a short read such as 10 falls
                // through to ErrShow and yields null.
                if (16 == ret)
                {
                    cardData = tmpdata.ToString();
                    // CloseDevice is called on each path after a successful open.
                    CloseDevice();
                    return "Success";
                }
                else
                {
                    // -5 is handled here because ErrShow has no case for it.
                    if (ret == -5)
                    {
                        CloseDevice();
                        return "读错误";
                    }
                    else
                    {
                        CloseDevice();
                        return ErrShow(ret);
                    }

                   
                }
            }
            else
            {
                // The open failed, so no CloseDevice call is made on this path.
                return "打开设备失败";
            }
        }
     
        //////////////////////////////////////////////////////////////
        /////////////   写数据到数据卡中  ////////////////////
        public string MakeNewCard(string cardData,string com)
        {
            bool OpenDeviceFlag = OpenDevice("");
            if (OpenDeviceFlag)
            {
                // The length passed is always 16, whatever the actual length of cardData.
                int ret = Write(cardData, 16);
                // Any positive count is success, unlike ReadCardNo, which requires exactly 16; a
                // return of 0 reaches ErrShow and gives null.
                if (ret > 0)
                {
                    CloseDevice();
                    return "Success";
                }
                else
                {
                    // -5 is matched before ErrShow, which would otherwise return null for it.
                    if (ret == -5)
                    {
                        CloseDevice();
                        return "写错误";
                    }
                    else
                    {
                        CloseDevice();
                        return ErrShow(ret);
                    }

                   
                }
            }
            else
            {
                return "打开设备失败";
            }
        }
    }

}
