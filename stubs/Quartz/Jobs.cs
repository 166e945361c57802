// Stand-in for Quartz.NET 1.x (not served): only the members the server (020) calls.
// Jobs, job details, triggers (simple and cron) and the execution context.
using System;

namespace Quartz
{
    public interface IJob
    {
        void Execute(JobExecutionContext context);
    }

    public class JobExecutionContext
    {
        public JobExecutionContext(IScheduler scheduler, JobDetail jobDetail, Trigger trigger)
        {
            Scheduler = scheduler;
            JobDetail = jobDetail;
            Trigger = trigger;
        }

        public IScheduler Scheduler { get; private set; }

        public JobDetail JobDetail { get; private set; }

        public Trigger Trigger { get; private set; }
    }

    public class JobDetail
    {
        public JobDetail(string name, string group, Type jobType)
        {
            Name = name;
            Group = group;
            JobType = jobType;
        }

        public string Name { get; set; }

        public string Group { get; set; }

        public Type JobType { get; set; }

        public bool RequestsRecovery { get; set; }
    }

    public abstract class Trigger
    {
        protected Trigger(string name, string group)
        {
            Name = name;
            Group = group;
        }

        public string Name { get; set; }

        public string Group { get; set; }

        public string JobName { get; set; }

        public string JobGroup { get; set; }

        internal DateTime? NextFireTimeUtc { get; set; }

        public DateTime? GetNextFireTimeUtc()
        {
            return NextFireTimeUtc;
        }

        /// <summary>首次触发时间（UTC）；无则 null。</summary>
        internal abstract DateTime? ComputeFirstFireTimeUtc();

        /// <summary>在 afterUtc 之后的下一次触发时间；无则 null。</summary>
        internal abstract DateTime? FireTimeAfter(DateTime afterUtc);
    }

    public class SimpleTrigger : Trigger
    {
        private int timesTriggered;

        public SimpleTrigger(string name, string group, DateTime startTimeUtc, DateTime? endTimeUtc, int repeatCount, TimeSpan repeatInterval)
            : base(name, group)
        {
            StartTimeUtc = startTimeUtc;
            EndTimeUtc = endTimeUtc;
            RepeatCount = repeatCount;
            RepeatInterval = repeatInterval;
        }

        public DateTime StartTimeUtc { get; set; }

        public DateTime? EndTimeUtc { get; set; }

        public int RepeatCount { get; set; }

        public TimeSpan RepeatInterval { get; set; }

        internal override DateTime? ComputeFirstFireTimeUtc()
        {
            return StartTimeUtc;
        }

        /// <summary>
        /// afterUtc is ignored, and each call counts one firing. With a start of 12:00 and a
        /// 10-minute interval, the first call gives 12:10 and the second 12:20, whatever instant is
        /// passed. Quartz's SimpleTrigger works the next time out from the given instant without
        /// changing the trigger.
        /// </summary>
        internal override DateTime? FireTimeAfter(DateTime afterUtc)
        {
            timesTriggered++;
            if (RepeatCount >= 0 && timesTriggered > RepeatCount || RepeatInterval <= TimeSpan.Zero)
            {
                return null;
            }
            DateTime next = StartTimeUtc + TimeSpan.FromTicks(RepeatInterval.Ticks * timesTriggered);
            if (EndTimeUtc.HasValue && next > EndTimeUtc.Value)
            {
                return null;
            }
            return next;
        }
    }

    public class CronTrigger : Trigger
    {
        private readonly CronExpression cron;

        public CronTrigger(string name, string group, string cronExpression)
            : base(name, group)
        {
            cron = new CronExpression(cronExpression);
        }

        internal override DateTime? ComputeFirstFireTimeUtc()
        {
            return cron.NextAfterUtc(DateTime.UtcNow);
        }

        internal override DateTime? FireTimeAfter(DateTime afterUtc)
        {
            return cron.NextAfterUtc(afterUtc);
        }
    }
}
