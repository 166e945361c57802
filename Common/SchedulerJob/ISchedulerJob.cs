namespace Common.SchedulerJob
{
    /// <summary>
    /// 定时执行的任务
    /// </summary>
    public interface ISchedulerJob
    {
        /// <summary>
        /// This is called by the scheduler on every tick, so it must not throw.
        /// </summary>
        void Execute();
    }
}
