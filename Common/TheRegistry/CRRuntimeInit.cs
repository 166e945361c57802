/*
 * Checks the registry for the report runtime's install key, runs an installer command through a
 * hidden cmd.exe, and polls until the key appears. IsInstallCRRuntime picks the key path by OS
 * bitness and reports installed only when the key has a value named Path. RunCmd runs one command
 * to completion, and LoopCheckIsInstall repeats the check every half second until it passes.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Diagnostics;
using System.Threading;

namespace Common.TheRegistry
{
    /// <summary>
    /// 判断是否安装Crystal Reports运行库，
    /// 没有安装时可通过cmd命令安装
    /// </summary>
    public class CRRuntimeInit
    {
        public CRRuntimeInit()
        {

        }

        /// <summary>
        /// 判断是否安装CrRunTime运行库
        /// </summary>
        /// <returns></returns>
        public bool IsInstallCRRuntime()
        {
            bool IsInstall;

            // 判断是否是64位系统
            Boolean isOS64Bit = Environment.Is64BitOperatingSystem;

            //32位系统 "SOFTWARE\\SAP BusinessObjects\\Crystal Reports for .NET Framework 4.0\\Crystal Reports"
            //64位系统 "SOFTWARE\\Wow6432Node\\SAP BusinessObjects\\Crystal Reports for .NET Framework 4.0\\Crystal Reports"
            string path;

            // On a 64-bit OS the key is read under Wow6432Node, where registrations of 32-bit
            // software are kept.
            if (isOS64Bit)
            {
                path = "SOFTWARE\\Wow6432Node\\SAP BusinessObjects\\Crystal Reports for .NET Framework 4.0\\Crystal Reports";
            }
            else
            {
                path = "SOFTWARE\\SAP BusinessObjects\\Crystal Reports for .NET Framework 4.0\\Crystal Reports";
            }

            RegistryKey lm = Registry.LocalMachine;
            // Opens the key read-only; OpenSubKey returns null when the key is absent, which
            // counts as not installed.
            RegistryKey sap = lm.OpenSubKey(path, RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ReadKey);

            if (sap != null)
            {

                string[] ps = sap.GetValueNames();
                // The value name must equal Path exactly; the value's data isn't checked.
                var Value = ps.FirstOrDefault(x => x == "Path");
                if (Value != null)
                {
                    IsInstall = true;
                }
                else
                {
                    IsInstall = false;
                }
            }
            else
            {
                IsInstall = false;
            }

            return IsInstall;
        }




        /// <summary>
        /// 通过进程调用cmd命令安装运行库
        /// </summary>
        /// <param name="cmdExe"></param>
        /// <param name="cmdStr"></param>
        /// <returns></returns>
        public bool RunCmd(string cmdExe, string cmdStr)
        {
            bool result = false;

            try
            {
                using (Process cmd = new Process())
                {
                    cmd.StartInfo.FileName = "cmd.exe";
                    cmd.StartInfo.UseShellExecute = false;
                    cmd.StartInfo.RedirectStandardInput = true;
                    cmd.StartInfo.RedirectStandardOutput = true;
                    cmd.StartInfo.RedirectStandardError = true;
                    cmd.StartInfo.CreateNoWindow = true;
                    cmd.Start();
                    // Reading output and error asynchronously, even with no handlers, keeps both
                    // pipes drained, so the child doesn't block when their buffers fill.
                    cmd.BeginOutputReadLine();
                    cmd.BeginErrorReadLine();

                    // Quotes the executable so a path with spaces works and appends &exit so cmd
                    // ends after the command; cmdExe setup.exe and cmdStr /quiet give setup.exe in
                    // quotes followed by /quiet &exit.
                    string strInput = string.Format("\"{0}\" {1} {2}",cmdExe, cmdStr, "&exit");             
                    cmd.StandardInput.WriteLine(strInput);
                    cmd.StandardInput.AutoFlush = true;
                    // Blocks until cmd exits, which &exit makes happen once the command finishes.
                    cmd.WaitForExit();
                    // True means only that cmd ran and exited; the command's own exit code isn't
                    // checked, and any exception gives false.
                    result = true;
                }
            }
            catch
            {

            }

            return result;
        }

        /// <summary>
        /// 一直循环判断是否已安装
        /// </summary>
        /// <returns></returns>
        public bool LoopCheckIsInstall()
        { 
           // Never returns false; the caller stays blocked, checking every 500 ms, until the key
           // and its Path value appear.
           while(true)
           {
               if(IsInstallCRRuntime())
               {
                   return true;
               }
               Thread.Sleep(500);
           }
        }

    }
}
