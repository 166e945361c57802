// Stand-in for Quartz.NET 1.x (not served): only the members the server (020) calls.
// An in-memory scheduler: one timer per trigger; a fired job runs on a pool thread with a new job instance.
// Persistence properties (ADO job store, data source) are accepted and not used: jobs live as long as the process.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;

namespace Quartz
{
    public interface ISchedulerFactory
    {
        IScheduler GetScheduler();
    }

    public interface IScheduler
    {
        bool IsShutdown { get; }

        void Start();

        void Shutdown();

        DateTime ScheduleJob(JobDetail jobDetail, Trigger trigger);

        string[] GetJobNames(string groupName);

        string[] GetTriggerNames(string groupName);

        Trigger GetTrigger(string triggerName, string groupName);

        Trigger[] GetTriggersOfJob(string jobName, string groupName);

        void PauseTrigger(string triggerName, string groupName);

        bool UnscheduleJob(string triggerName, string groupName);

        bool DeleteJob(string jobName, string groupName);
    }

    internal class MemoryScheduler : IScheduler
    {
        private class Entry
        {
            public Trigger Trigger;
            public Timer Timer;
            public bool Paused;
        }

        private readonly object sync = new object();
        private readonly Dictionary<string, JobDetail> jobs = new Dictionary<string, JobDetail>();
        private readonly Dictionary<string, Entry> triggers = new Dictionary<string, Entry>();
        private bool started;
        private bool shutdown;

        private static string Key(string name, string group)
        {
            return group + "\u0001" + name;
        }

        public bool IsShutdown
        {
            get { return shutdown; }
        }

        public void Start()
        {
            lock (sync)
            {
                if (shutdown)
                {
                    throw new InvalidOperationException("The Scheduler cannot be restarted after Shutdown() has been called.");
                }
                if (started)
                {
                    return;
                }
                started = true;
                foreach (Entry e in triggers.Values)
                {
                    Arm(e);
                }
            }
        }

        public void Shutdown()
        {
            lock (sync)
            {
                shutdown = true;
                foreach (Entry e in triggers.Values)
                {
                    if (e.Timer != null)
                    {
                        e.Timer.Dispose();
                    }
                }
                triggers.Clear();
                jobs.Clear();
            }
        }

        public DateTime ScheduleJob(JobDetail jobDetail, Trigger trigger)
        {
            lock (sync)
            {
                string jobKey = Key(jobDetail.Name, jobDetail.Group);
                string triggerKey = Key(trigger.Name, trigger.Group);
                // Both refusals in this method throw InvalidOperationException here. Quartz throws
                // ObjectAlreadyExistsException for a name already in use and SchedulerException
                // for a trigger that will never fire, so catch blocks written for those types do
                // not see these.
                if (jobs.ContainsKey(jobKey) || triggers.ContainsKey(triggerKey))
                {
                    throw new InvalidOperationException("Unable to store Job or Trigger with name: '" + trigger.Name + "', because one already exists with this identification.");
                }
                DateTime? first = trigger.ComputeFirstFireTimeUtc();
                if (!first.HasValue)
                {
                    throw new InvalidOperationException("Based on configured schedule, the given trigger will never fire.");
                }
                trigger.JobName = jobDetail.Name;
                trigger.JobGroup = jobDetail.Group;
                trigger.NextFireTimeUtc = first;
                jobs[jobKey] = jobDetail;
                var entry = new Entry { Trigger = trigger };
                triggers[triggerKey] = entry;
                if (started)
                {
                    Arm(entry);
                }
                return first.Value;
            }
        }

        public string[] GetJobNames(string groupName)
        {
            lock (sync)
            {
                return jobs.Values.Where(j => j.Group == groupName).Select(j => j.Name).ToArray();
            }
        }

        public string[] GetTriggerNames(string groupName)
        {
            lock (sync)
            {
                return triggers.Values.Where(e => e.Trigger.Group == groupName).Select(e => e.Trigger.Name).ToArray();
            }
        }

        public Trigger GetTrigger(string triggerName, string groupName)
        {
            lock (sync)
            {
                Entry e;
                return triggers.TryGetValue(Key(triggerName, groupName), out e) ? e.Trigger : null;
            }
        }

        public Trigger[] GetTriggersOfJob(string jobName, string groupName)
        {
            lock (sync)
            {
                return triggers.Values.Where(e => e.Trigger.JobName == jobName && e.Trigger.JobGroup == groupName).Select(e => e.Trigger).ToArray();
            }
        }

        public void PauseTrigger(string triggerName, string groupName)
        {
            lock (sync)
            {
                Entry e;
                if (triggers.TryGetValue(Key(triggerName, groupName), out e))
                {
                    e.Paused = true;
                    if (e.Timer != null)
                    {
                        e.Timer.Change(Timeout.Infinite, Timeout.Infinite);
                    }
                }
            }
        }

        public bool UnscheduleJob(string triggerName, string groupName)
        {
            lock (sync)
            {
                string key = Key(triggerName, groupName);
                Entry e;
                if (!triggers.TryGetValue(key, out e))
                {
                    return false;
                }
                Remove(key, e);
                return true;
            }
        }

        public bool DeleteJob(string jobName, string groupName)
        {
            lock (sync)
            {
                foreach (var pair in triggers.Where(p => p.Value.Trigger.JobName == jobName && p.Value.Trigger.JobGroup == groupName).ToList())
                {
                    Remove(pair.Key, pair.Value);
                }
                return jobs.Remove(Key(jobName, groupName));
            }
        }

        // 触发器移除；非持久的任务在没有触发器时一并移除（同 Quartz）。
        private void Remove(string key, Entry e)
        {
            triggers.Remove(key);
            if (e.Timer != null)
            {
                e.Timer.Dispose();
            }
            if (!triggers.Values.Any(x => x.Trigger.JobName == e.Trigger.JobName && x.Trigger.JobGroup == e.Trigger.JobGroup))
            {
                jobs.Remove(Key(e.Trigger.JobName, e.Trigger.JobGroup));
            }
        }

        private void Arm(Entry e)
        {
            if (e.Paused || !e.Trigger.NextFireTimeUtc.HasValue)
            {
                return;
            }
            double ms = (e.Trigger.NextFireTimeUtc.Value - DateTime.UtcNow).TotalMilliseconds;
            long due = ms <= 0 ? 0 : (long)Math.Min(ms, uint.MaxValue - 1d);
            if (e.Timer == null)
            {
                e.Timer = new Timer(_ => Fire(e), null, due, Timeout.Infinite);
            }
            else
            {
                e.Timer.Change(due, Timeout.Infinite);
            }
        }

        private void Fire(Entry e)
        {
            JobDetail job;
            lock (sync)
            {
                string key = Key(e.Trigger.Name, e.Trigger.Group);
                Entry current;
                if (shutdown || e.Paused || !triggers.TryGetValue(key, out current) || current != e || !e.Trigger.NextFireTimeUtc.HasValue)
                {
                    return;
                }
                DateTime due = e.Trigger.NextFireTimeUtc.Value;
                if (due > DateTime.UtcNow.AddMilliseconds(50))
                {
                    Arm(e); // 长延时的计时器分段等待
                    return;
                }
                if (!jobs.TryGetValue(Key(e.Trigger.JobName, e.Trigger.JobGroup), out job))
                {
                    return;
                }
                e.Trigger.NextFireTimeUtc = e.Trigger.FireTimeAfter(due);
            }
            try
            {
                var instance = (IJob)Activator.CreateInstance(job.JobType);
                instance.Execute(new JobExecutionContext(this, job, e.Trigger));
            }
            catch (Exception)
            {
                // 同 Quartz：任务抛出的异常不影响调度
            }
            lock (sync)
            {
                string key = Key(e.Trigger.Name, e.Trigger.Group);
                Entry current;
                if (!triggers.TryGetValue(key, out current) || current != e)
                {
                    return;
                }
                // The next timer is armed only here, after the job has returned, so runs of one
                // trigger never overlap. Take a 10-second trigger whose job takes 25 seconds: it
                // runs again at once, and the firings it passed follow back to back, because
                // FireTimeAfter steps one slot at a time. Quartz fires on schedule from its own
                // thread pool and may run a job's instances side by side.
                if (e.Trigger.NextFireTimeUtc.HasValue)
                {
                    Arm(e);
                }
                else
                {
                    Remove(key, e);
                }
            }
        }
    }
}
