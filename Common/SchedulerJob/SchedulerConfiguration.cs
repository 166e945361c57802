/*
 * Holds the job list and the pause, in milliseconds, that Scheduler waits after starting each job.
 */
using System.Collections;

namespace Common.SchedulerJob
{
    public class SchedulerConfiguration
    {
        /// <summary>
        /// Callers add jobs through Jobs; each entry must implement ISchedulerJob, or the cast in
        /// the scheduler's foreach throws.
        /// </summary>
        private ArrayList jobs = new ArrayList();

        private int sleepInterval;

        public int SleepInterval
        {
            get { return sleepInterval; }
        }

        public ArrayList Jobs
        {
            get { return jobs; }
        }
        public SchedulerConfiguration(int newSleepInterval)
        {
            sleepInterval = newSleepInterval;
        }
    }
}
