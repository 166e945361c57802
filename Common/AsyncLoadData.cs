/*
 * Runs load on a BackgroundWorker thread and then runs completed on the calling thread's context,
 * which is the UI thread when started from it.
 */
using System;
using System.ComponentModel;
using log4net;

namespace Common
{
    /// <summary>
    /// 后台加载数据：load 在后台线程执行，完成后 completed 回到界面线程执行（如关闭忙碌状态）
    /// </summary>
    public class AsyncLoadData
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(AsyncLoadData));

        public void LoadData(Action load, Action completed)
        {
            var worker = new BackgroundWorker();
            worker.DoWork += (s, e) => load();
            // An exception from load is captured in e.Error and logged, and completed still runs,
            // so a busy indicator is cleared even on failure.
            worker.RunWorkerCompleted += (s, e) =>
            {
                if (e.Error != null)
                {
                    Log.Error("加载数据失败", e.Error);
                }
                if (completed != null)
                {
                    completed();
                }
            };
            worker.RunWorkerAsync();
        }
    }
}
