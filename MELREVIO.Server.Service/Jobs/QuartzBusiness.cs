/*
 * Wraps a single Quartz.NET scheduler factory that keeps jobs and triggers in a SQL Server
 * database, so scheduled work survives restarts. The constructor builds the factory from
 * hard-coded scheduler, thread-pool and job-store settings plus a connection string read from the
 * database config file, and stores it in a static field that every method here reads. Each job is
 * scheduled with one trigger of the same name, so the code can look jobs up by trigger name and
 * triggers up by job name. Add methods do nothing when that name already exists; delete methods
 * pause, unschedule and then delete each match.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Quartz.Impl;
using Quartz;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Common;

namespace MELREVIO.Server.Service.Jobs
{
    public class QuartzBusiness
    {
        #region

        /// <summary>
        /// Shared by all instances and replaced each time the constructor runs; every other method
        /// gets its scheduler from here.
        /// </summary>
        public static ISchedulerFactory sfFactory;

        /// <summary>
        /// Group holding every job added by this class; the delete paths also pass it as the
        /// trigger group.
        /// </summary>
        private static string JOB_GROUP_NAME = "EXTJWEB_JOBGROUP_NAME";

        /// <summary>
        /// Group holding every trigger added by this class; all name lookups list this group.
        /// </summary>
        public static string TRIGGER_GROUP_NAME = "EXTJWEB_TRIGGERGROUP_NAME";

        #endregion

        #region

        /// <summary>
        /// Volatile so a thread reading outside the lock in GetInstance never sees a half-built
        /// instance.
        /// </summary>
        private static volatile QuartzBusiness _instance = null;
        private static readonly object lockHelper = new object();
        /// <summary>
        /// Public, so code can build more instances besides GetInstance; each one creates a new
        /// factory and overwrites sfFactory.
        /// </summary>
        public QuartzBusiness()
        {
            // 使用SQLServer存储
            // http://quartznet.sourceforge.net/faq.html#fourteen
            NameValueCollection properties = new NameValueCollection();
            InitDataSource(properties);
            sfFactory = new StdSchedulerFactory(properties);
        }
        /// <summary>
        /// Double-checked locking: the outer check skips the lock once an instance exists, and the
        /// inner check stops two threads that both passed the outer check from each building one.
        /// </summary>
        public static QuartzBusiness GetInstance()
        {
            if (_instance == null)
            {
                lock (lockHelper)
                {
                    if (_instance == null)
                    {
                        _instance = new QuartzBusiness();
                    }
                }
            }
            return _instance;
        }

        /// <summary>
        /// Fills the Quartz settings the factory reads: a 10-thread pool, an ADO job store with
        /// QRTZ_-prefixed tables, no clustering, and the connection from ConnectionString.
        /// </summary>
        private static void InitDataSource(NameValueCollection properties)
        {
            properties["quartz.scheduler.instanceName"] = "TestScheduler";
            properties["quartz.scheduler.instanceId"] = "instance_one";
            // set thread pool info
            properties["quartz.threadPool.type"] = "Quartz.Simpl.SimpleThreadPool, Quartz";
            properties["quartz.threadPool.threadCount"] = "10";
            properties["quartz.threadPool.threadPriority"] = "Normal";
            // Quartz reads this in milliseconds, so 300000 is five minutes; a trigger that is
            // later than that when the scheduler gets to it is handled as misfired.
            properties["quartz.jobStore.misfireThreshold"] = "300000";
            // job Store ADO
            properties["quartz.jobStore.type"] = "Quartz.Impl.AdoJobStore.JobStoreTX, Quartz";
            properties["quartz.jobStore.useProperties"] = "false";
            properties["quartz.jobStore.dataSource"] = "default";
            properties["quartz.jobStore.tablePrefix"] = "QRTZ_";
            properties["quartz.jobStore.clustered"] = "false";
            properties["quartz.jobStore.lockHandler.type"] = "Quartz.Impl.AdoJobStore.UpdateLockRowSemaphore, Quartz";
            // Quartz fills {0} with the table prefix from tablePrefix when it takes a row lock.
            properties["quartz.jobStore.selectWithLockSQL"] = "SELECT * FROM {0}LOCKS UPDLOCK WHERE LOCK_NAME = @lockName";
            properties["quartz.dataSource.default.connectionString"] = ConnectionString();
            properties["quartz.dataSource.default.provider"] = "SqlServer-20";
        }
        /// <summary>
        /// Builds the connection string from the datasource, port, database, userId and password
        /// keys of the database config file; a missing key gives an empty slot in the string.
        /// </summary>
        private static string ConnectionString()
        {
            System.Xml.XmlDocument doc = ConfigUtil.Load(Constants.DbConfigName);
            System.Collections.Hashtable ht = ConfigUtil.GetKeyValueByXmlDoc(doc);
            return string.Format("data source={0},{1};database={2};user id={3};password={4};",
                ht["datasource"], ht["port"], ht["database"], ht["userId"], ht["password"]);
        }
        #endregion



        /// <summary>
        /// 新增、修改时调用
        /// </summary>
        /// <param name="jobName">job名称</param>
        /// <param name="millisecond">从开始时间后millisecond毫秒执行job</param>
        /// <param name="classType">job类型</param>
        public void AddSimpleTriggerJob(string jobName, double millisecond, Type classType)
        {
            try
            {
                // The factory returns its scheduler each time, so all methods here act on the same
                // job store.
                IScheduler sched = sfFactory.GetScheduler();
                string[] names = sched.GetTriggerNames(TRIGGER_GROUP_NAME);

                //重新报
                if (jobName == "BusinessReport")
                {
                    List<string> oldlist = new List<string>(names);
                    // Before a new BusinessReport job is added, every trigger whose name contains
                    // Temp or BusinessReport is removed along with its job, leaving only the one
                    // about to be scheduled.
                    List<string> ddd = oldlist.FindAll(x => x.Contains("Temp") || x.Contains("BusinessReport"));
                    if (ddd.Count > 0)
                    {
                        foreach (string tri in ddd)
                        {
                            // Passes the trigger name as a job name; this works because jobs added
                            // here share their trigger's name.
                            Trigger[] tris = sched.GetTriggersOfJob(tri, JOB_GROUP_NAME);
                            sched.PauseTrigger(tris[0].Name, JOB_GROUP_NAME);
                            sched.UnscheduleJob(tris[0].Name, JOB_GROUP_NAME);
                            sched.DeleteJob(tris[0].JobName, JOB_GROUP_NAME);
                        }
                    }
                    // Re-read after the removals so the duplicate check below does not see names
                    // that were just deleted.
                    names = sched.GetTriggerNames(TRIGGER_GROUP_NAME);
                }

                // An existing trigger with this name makes the call a no-op; the old run time is
                // kept, which is why AddSimpleJobForce deletes first.
                foreach (string n in names)
                {
                    if (n == jobName)
                    {
                        return;
                    }
                }

                JobDetail job = new JobDetail(jobName, JOB_GROUP_NAME, classType);
                // Asks Quartz to run the job again after a restart if the scheduler stopped while
                // it was running.
                job.RequestsRecovery = true;

                // UTC run time; for example millisecond = 60000 fires the job one minute after the
                // call.
                DateTime runTime = DateTime.UtcNow.AddMilliseconds(millisecond);
                // Null end time, repeat count 0 and zero interval make a one-shot trigger that
                // fires once at runTime.
                SimpleTrigger trigger = new SimpleTrigger(jobName, TRIGGER_GROUP_NAME, runTime, null, 0, TimeSpan.Zero);
                sched.ScheduleJob(job, trigger);
                if (!sched.IsShutdown)
                {
                    sched.Start();
                }
            }
            catch (Exception e)
            {
                // Wraps any scheduler error in a new exception with a fixed prefix, keeping the
                // original as the inner exception.
                throw new Exception("任务处理时出错:" + e.Message, e);
            }
        }



        /// <summary>
        /// 删除已经报表的Json
        /// 1、更新Json事件时调用
        /// 2、删除Json事件时调用
        /// </summary>
        /// <param name="hoteCode">酒店代码</param>
        public void DeleteBusinessReportJob(string hoteCode)
        {
            try
            {
                IScheduler sched = sfFactory.GetScheduler();
                string[] names = sched.GetTriggerNames(TRIGGER_GROUP_NAME);

                List<string> oldlist = new List<string>(names);
                // Plain substring test, so hotel code H1 also matches a trigger named
                // BusinessReport-H12.
                List<string> ddd = oldlist.FindAll(x => x.Contains("BusinessReport-" + hoteCode));
                if (ddd.Count > 0)
                {
                    foreach (string tri in ddd)
                    {
                        Trigger[] tris = sched.GetTriggersOfJob(tri, JOB_GROUP_NAME);
                        sched.PauseTrigger(tris[0].Name, JOB_GROUP_NAME);
                        sched.UnscheduleJob(tris[0].Name, JOB_GROUP_NAME);
                        sched.DeleteJob(tris[0].JobName, JOB_GROUP_NAME);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("任务处理时出错:" + e.Message, e);
            }
        }


        /// <summary>
        /// 是否已经报表缓存
        /// 已经存在返回true
        /// </summary>
        /// <param name="hoteCode">酒店代码</param>
        public bool IsExistsBusinessReportJob(string hoteCode)
        {
            bool isExist = false;
            try
            {
                IScheduler sched = sfFactory.GetScheduler();
                string[] names = sched.GetTriggerNames(TRIGGER_GROUP_NAME);

                List<string> oldlist = new List<string>(names);
                // Same substring test as DeleteBusinessReportJob, so the two methods agree on
                // which jobs count for a hotel.
                List<string> ddd = oldlist.FindAll(x => x.Contains("BusinessReport-" + hoteCode));
                if (ddd.Count > 0)
                {
                    isExist = true;
                }
            }
            catch (Exception e)
            {
                isExist = false;
                throw new Exception("任务处理时出错:" + e.Message, e);
            }
            return isExist;
        }


        /// <summary>
        /// 新增、修改时调用
        /// </summary>
        /// <param name="jobName">job名称</param>
        /// <param name="cronExpression"></param>
        /// <param name="classType">job类型</param>
        public void AddCronTrigger(string jobName, string cronExpression, Type classType)
        {
            try
            {
                IScheduler sched = sfFactory.GetScheduler();
                string[] names = sched.GetTriggerNames(TRIGGER_GROUP_NAME);

                // Same no-op-on-duplicate rule as AddSimpleTriggerJob; the cron expression of an
                // existing job is left unchanged.
                foreach (string n in names)
                {
                    if (n == jobName)
                    {
                        return;
                    }
                }

                JobDetail job = new JobDetail(jobName, JOB_GROUP_NAME, classType);
                job.RequestsRecovery = true;
                // Creating the CronTrigger parses cronExpression, so a malformed expression throws
                // here and is rethrown below.
                CronTrigger trigger = new CronTrigger(jobName, TRIGGER_GROUP_NAME, cronExpression);
                sched.ScheduleJob(job, trigger);
                if (!sched.IsShutdown)
                {
                    sched.Start();
                }
            }
            catch (Exception e)
            {
                // Unlike the other add method, only the original message is reused, with the
                // original as the inner exception.
                throw new Exception(e.Message, e);
            }
        }



        /// <summary>
        /// JOB删除
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="hotelCode"></param>
        public void DelJob(string orderNo, string hotelCode)
        {
            try
            {
                IScheduler sched = sfFactory.GetScheduler();
                // Goes over jobs rather than triggers and looks at the first trigger of each job.
                string[] aa = sched.GetJobNames(JOB_GROUP_NAME);
                if (aa != null && aa.Length > 0)
                {
                    foreach (var jobname in aa)
                    {
                        Trigger[] tris = sched.GetTriggersOfJob(jobname, JOB_GROUP_NAME);
                        if (tris != null && tris.Length > 0)
                        {
                            Trigger tri = tris[0];
                            // Matches job names that begin with orderNo|hotelCode, for example
                            // orderNo A1 and hotelCode H match A1|H|x, or a name equal to orderNo
                            // alone.
                            if (tri.JobName.StartsWith(orderNo + "|" + hotelCode))
                            {
                                sched.PauseTrigger(jobname, JOB_GROUP_NAME);
                                sched.UnscheduleJob(jobname, JOB_GROUP_NAME);
                                sched.DeleteJob(jobname, JOB_GROUP_NAME);
                                // Stops after the first match, so one call removes at most one
                                // job.
                                break;
                            }
                            else if (tri.JobName.Equals(orderNo))
                            {
                                sched.PauseTrigger(jobname, JOB_GROUP_NAME);
                                sched.UnscheduleJob(jobname, JOB_GROUP_NAME);
                                sched.DeleteJob(jobname, JOB_GROUP_NAME);
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// JOB删除
        /// </summary>
        /// <param name="name"></param>
        public void DelJobByName(string name)
        {
            // No try/catch here, so scheduler errors reach the caller unwrapped; a name with no
            // job gives no triggers and nothing is removed.
            IScheduler sched = sfFactory.GetScheduler();
            Trigger[] tris = sched.GetTriggersOfJob(name, JOB_GROUP_NAME);
            foreach (Trigger tri in tris)
            {
                if (tri.JobName == name)
                {
                    sched.PauseTrigger(tri.Name, JOB_GROUP_NAME);
                    sched.UnscheduleJob(tri.Name, JOB_GROUP_NAME);
                    sched.DeleteJob(tri.JobName, JOB_GROUP_NAME);
                }
            }
        }

        public void AddSimpleJobForce(string jobName, double millisecond, Type classType)
        {
            // Deleting first is needed because AddSimpleTriggerJob returns without change when the
            // name exists; this way the job is rescheduled with the new delay.
            DelJobByName(jobName);
            AddSimpleTriggerJob(jobName, millisecond, classType);
        }


    }
}
