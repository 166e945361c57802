// Stand-in for Quartz.NET 1.x (not served): the scheduler factory; one in-memory scheduler per instance name.
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Quartz.Impl
{
    public class StdSchedulerFactory : ISchedulerFactory
    {
        private static readonly Dictionary<string, IScheduler> Schedulers = new Dictionary<string, IScheduler>();
        private readonly string instanceName;

        public StdSchedulerFactory()
            : this(new NameValueCollection())
        {
        }

        public StdSchedulerFactory(NameValueCollection props)
        {
            // Only the instance name is read here. Quartz also builds its thread pool and job
            // store from these properties.
            instanceName = props["quartz.scheduler.instanceName"] ?? "QuartzScheduler";
        }

        public IScheduler GetScheduler()
        {
            lock (Schedulers)
            {
                IScheduler sched;
                if (!Schedulers.TryGetValue(instanceName, out sched) || sched.IsShutdown)
                {
                    sched = new MemoryScheduler();
                    Schedulers[instanceName] = sched;
                }
                return sched;
            }
        }
    }
}
