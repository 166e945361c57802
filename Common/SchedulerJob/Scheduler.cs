/*
 * Runs every configured job over and over, each run on a new thread, pausing SleepInterval
 * milliseconds after starting each one.
 */
using System.Threading;

namespace Common.SchedulerJob
{
    public class Scheduler
    {
        private  SchedulerConfiguration configuration;

        public Scheduler(SchedulerConfiguration config)
        {
            configuration = config;
        }

        public void Start()
        {
            // Start never returns, so it needs a thread of its own. With 2 jobs and an interval of
            // 1000, each job starts about every 2 seconds, and a slow run can still be going when
            // the next one starts.
            while (true)
            {
                foreach (ISchedulerJob job in configuration.Jobs)
                {
                    ThreadStart threadStart = new ThreadStart(job.Execute);
                    Thread thread = new Thread(threadStart);
                    thread.Start();
                    Thread.Sleep(configuration.SleepInterval);
                }
            }
        }
    }
}
