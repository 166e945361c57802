/*
 * Reads and writes a key=value text settings file for the police interface and reports the chosen
 * interface to the hotel service. Each getter reads the whole file through GetValue for a single
 * key, so a missing file or key gives null. Save rewrites the file for the selected interface
 * type, writes the share settings only for the types that read files from a share, and sends a
 * type name and on/off flag to the server.
 */
using System;
using System.IO;
using System.Text;



namespace Common
{
    public class Securityproperties
    {
        /// <summary>
        /// 读取系统配置文件是否启用(true,false)
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string GetSecuritySettingIsChecked(string filePath)
        {
            // Save writes this value from a bool, so it reads True or False, which
            // Convert.ToBoolean in ReadPoliceFileShare turns back into a bool.
            return GetValue(filePath, "IsChecked");
        }

        /// <summary>
        /// 读取系统安全接口类型(达因接口,四川航天金穗接口)
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string GetSecuritySettingSelectSecurityType(string filePath)
        {
            return GetValue(filePath, "SelectSecurityType");
        }



        /// <summary>
        /// 读取公安接收文件共享路径
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string GetSecuritySettingIp(string filePath)
        {
            return GetValue(filePath, "Ip");
        }

        /// <summary>
        /// 读取公安接收文件共享账号
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string GetSecuritySettingName(string filePath)
        {
            return GetValue(filePath, "Name");
        }


        /// <summary>
        /// 读取公安接收文件共享密码
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string GetSecuritySettingPassWord(string filePath)
        {
            return GetValue(filePath, "PassWord");
        }


        /// <summary>
        /// 读取访问密钥
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string GetSecuritySettingAccessPassWordPassWord(string filePath)
        {
            return GetValue(filePath, "AccessPassWord");
        }


        /// <summary>
        /// 读取公安接收文件共享文件夹
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string GetSecuritySettingFilePath(string filePath)
        {
            return GetValue(filePath, "FilePath");
        }



        /// <summary>
        ///  保存系统设置
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="secTypeVM"></param>
        /// <param name="secVM"></param>
        public void Save(string filePath, Security secTypeVM, Security secVM)
        {
            // FileMode.Create truncates an existing file, so any setting not written below is gone
            // after saving; for an unrecognized interface type the file ends up empty and the
            // server interface is switched off.
            FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite);
            StreamWriter writer = new StreamWriter(fileStream);
            try
            {

            // Both variants of this type store the share address, account, password and folder
            // from secTypeVM, while the flag and type come from secVM; the server-side interface
            // is then switched off under the placeholder name.
            if (secVM.SelectSecurityType == "达因公安接口" || secVM.SelectSecurityType == "达因公安接口(具体时间)")
            {
                writer.WriteLine("IsChecked=" + secVM.IsCheck);
                writer.WriteLine("SelectSecurityType=" + secVM.SelectSecurityType);
                //下面的属性保存到配置文件中
                writer.WriteLine("Ip=" + secTypeVM.Ip);
                writer.WriteLine("Name=" + secTypeVM.Name);
                writer.WriteLine("PassWord=" + secTypeVM.PassWord);
                writer.WriteLine("FilePath=" + secTypeVM.FilePath);

                // 服务器端接口不启用
                SetTypetToServer("暂未设置", false);
            }
            else
            {
                // For this type and the next, only the flag and type are saved, and the server is
                // told to switch this type on or off according to IsCheck.
                if (secVM.SelectSecurityType == "四川航天金穗接口")
                {
                    writer.WriteLine("IsChecked=" + secVM.IsCheck);
                    writer.WriteLine("SelectSecurityType=" + secVM.SelectSecurityType);

                    // 保存四川航天金穗接口启用
                    SetTypetToServer("四川航天金穗接口", secVM.IsCheck);
                }
                else
                {
                    // 西安公安接口
                    if (secVM.SelectSecurityType == "西安公安接口")
                    {
                        writer.WriteLine("IsChecked=" + secVM.IsCheck);
                        writer.WriteLine("SelectSecurityType=" + secVM.SelectSecurityType);

                        // 保存西安公安接口
                        SetTypetToServer("西安公安接口", secVM.IsCheck);
                    }
                    else
                    {
                        //浙江金铖的接口（访问接口）
                        if (secVM.SelectSecurityType == "浙江金铖接口")
                        {
                            // Like the share-reading type above, this one stores the share
                            // settings and switches the server interface off.
                            writer.WriteLine("IsChecked=" + secVM.IsCheck);
                            writer.WriteLine("SelectSecurityType=" + secVM.SelectSecurityType);
                            // 下面的属性保存到配置文件中
                            writer.WriteLine("Ip=" + secTypeVM.Ip);
                            writer.WriteLine("Name=" + secTypeVM.Name);
                            writer.WriteLine("PassWord=" + secTypeVM.PassWord);
                            writer.WriteLine("FilePath=" + secTypeVM.FilePath);
                            // Only this type saves the access key, which
                            // GetSecuritySettingAccessPassWordPassWord reads back.
                            writer.WriteLine("AccessPassWord=" + secTypeVM.AccessPassWord);

                            // 服务器端接口不启用
                            SetTypetToServer("暂未设置", false);
                        }
                        else
                        {
                            // 其它接口全部关闭
                            SetTypetToServer("暂未设置", false);
                        }

                    }


                }
            }

            }
            finally
            {
                // Closing the writer flushes the lines buffered so far, including when a server
                // call above has thrown.
                writer.Close();
                fileStream.Close();
            }
        }

        /// <summary>
        /// 向服务器中保存信息
        /// </summary>
        /// <param name="typename"></param>
        /// <param name="ischeck"></param>
        public static void SetTypetToServer(string typename, bool ischeck)
        {
            // A new service client is created for every call; a communication error propagates to
            // the caller, which in Save happens after the lines for that type were written.
            Model.HotelService.HotelServiceClient hsc = new Model.HotelService.HotelServiceClient();
            Model.HotelService.ApiPoliceType at = new Model.HotelService.ApiPoliceType();
            at.TypeName = typename;
            at.IsOpen = ischeck;
            hsc.ThirdSetsetApiPoliceType(at);
        }

        /// <summary>
        /// 通过Key获取相应的Value
        /// </summary>
        /// <param name="key">Key</param>
        /// <returns>Value</returns>
        public static string GetValue(string filePath, string key)
        {
            // Returns null when the file doesn't exist.
            if (System.IO.File.Exists(filePath))
            {
                StreamReader reader = new StreamReader(filePath, Encoding.Default);

                string result = null;
                string[] lines = System.IO.File.ReadAllLines(filePath);
                foreach (var item in lines)
                {
                    // Splits only at the first '=', so any '=' inside the value stays, for example
                    // PassWord=a=b gives a=b.
                    string[] kv = item.Split(new[] { '=' }, 2);
                    // Keys match exactly and case-sensitively with no trimming, and a later line
                    // for the same key overrides an earlier one.
                    if (kv[0] == key)
                    {
                        result = kv[1];
                    }
                }

                reader.Close();
                return result;
            }
            else
            {
                return null;
            }
        }

    }
}
