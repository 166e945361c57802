/*
 * A scheduled Quartz job that gets the queue service registered as "CreateSmsQueue" from the
 * Spring context and has it build the member birthday queue, logging the start and end times.
 */
namespace MELREVIO.Server.Service.Jobs.Impl
{
    using MELREVIO.Server.Core.Common;
    using MELREVIO.Server.Service.Sms;
    using log4net;
    using Quartz;
    using System;

    public class EveryDayJobSmsImpl : IJob
    {
        private static ILog log = LogManager.GetLogger(typeof(ICreateQueueServcie));
        
        public void Execute(JobExecutionContext context)
        {
            try
            {
                log.Info("开始发送生日测试:" + DateTime.Now);
                ICreateQueueServcie objectByfurseSmsService = SpringContextHolder<ICreateQueueServcie>.GetObject("CreateSmsQueue");
                objectByfurseSmsService.CreateMemberBirQueue();
                log.Info("发送生日完成:" + DateTime.Now);
            }
            catch (Exception exception)
            {
                // Errors are logged and swallowed here, so Quartz never sees this job fail.
                log.Error(exception.Message, exception);
            }
        }
    }
}
