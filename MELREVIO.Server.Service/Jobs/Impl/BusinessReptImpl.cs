/*
 * Quartz job that gets the GenerateBusinessReptSer service from SpringContextHolder and has it
 * generate the business report, logging around the call.
 */
using System;
using System.ServiceModel;
using Quartz;
using log4net;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Business.User.Impl;
using System.Data.OleDb;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Service.BusinessReport;

namespace MELREVIO.Server.Service.Jobs.Impl
{
    /// <summary>
    /// WCF service settings: concurrent calls allowed, with exception details returned in faults.
    /// </summary>
    [ServiceBehavior(
          IncludeExceptionDetailInFaults = true,
          ConcurrencyMode = ConcurrencyMode.Multiple,
          UseSynchronizationContext = false)]

    public class BusinessReptImpl : IJob
    {

        private static readonly ILog log =
           LogManager.GetLogger(typeof(BusinessReptImpl));


        public void Execute(JobExecutionContext context)
        {
            // Any exception, whether from resolving the service or from generating the report, is
            // logged and not rethrown.
            try
            {
                log.Info("进入BusinessReptImpl：" + context.JobDetail.Name);

                IGenerateBusinessReptSer oSer = (IGenerateBusinessReptSer)SpringContextHolder<IGenerateBusinessReptSer>.GetObject("GenerateBusinessReptSer");

                log.Info("结束BusinessReptImpl：" + context.JobDetail.Name);
                oSer.GenerateBusinessRept();
                log.Info("结束BusinessReptImpl：" + context.JobDetail.Name);
            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
            }
        }
    }
}
