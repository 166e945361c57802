/*
 * Quartz job whose behaviour is chosen entirely by the job name. A name split on '-' as "qly-x"
 * (when XmlService.IsInter is set) uploads every THXmlUpdown record matching flags "0,2". A name
 * like "sms-x" triggers SMS sending through the CreateSmsQueue service. Any other name is read as
 * "hotelCode|time|operation" and dispatched to the auto-charging service. Exceptions are logged
 * and swallowed.
 */
using System;
using System.Collections.Generic;
using Quartz;
using System.Net.Sockets;
using MELREVIO.Server.Models.Hotel;
using System.Transactions;

using System.ServiceModel;
using log4net;
using MELREVIO.Server.Common;
using MELREVIO.Server.Service.Hotel;
using MELREVIO.Server.Service.Sms;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Service.AutoCharging;
namespace MELREVIO.Server.Service.Jobs.Impl
{
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class AccountImpl : IJob
    {
        private ILog log = LogManager.GetLogger(typeof(AccountImpl));

        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="context"></param>
        public void Execute(JobExecutionContext context)
        {

            // The job name carries all parameters, and it is logged on entry and exit so each run
            // can be matched in the log.
            string name = context.JobDetail.Name;
            log.Info("进入AccountImpl：" + name);
            try
            {
                //手动
                string[] strs = name.Split('-');
                // For example, "qly-1" takes this branch only while IsInter is true, while "qly-"
                // or plain "qly" does not because the second part must be non-empty. With IsInter
                // false, a "qly" name falls through to the '|' parsing below.
                if (XmlService.IsInter && strs.Length > 1 && "qly".Equals(strs[0]) && !string.IsNullOrEmpty(strs[1]))
                {
                    IHXmlUpdownService hotelService = (IHXmlUpdownService)SpringContextHolder<IHXmlUpdownService>.GetObject("HotelService");
                    // Each returned record is uploaded one at a time; an empty result uploads
                    // nothing.
                    List<THXmlUpdown> xmlUpdowns = hotelService.SearchHXmlUpdown(new THXmlUpdown { Flags = "0,2" });
                    if (xmlUpdowns.Count > 0)
                    {
                        foreach (THXmlUpdown xmlUpdown in xmlUpdowns)
                            XmlService.upload(xmlUpdown);
                    }
                    Console.WriteLine("手动qly--" + DateTime.Now);
                }
                else if (strs.Length > 1 && "sms".Equals(strs[0]) && !string.IsNullOrEmpty(strs[1]))
                {
                    ICreateQueueServcie hotelService = (ICreateQueueServcie)SpringContextHolder<ICreateQueueServcie>.GetObject("CreateSmsQueue");
                    hotelService.SendSms();
                }
                else
                {
                    // For example, "H001|08:00|1" gives hotelCode "H001", strTime "08:00" and
                    // operDate "1". A name with fewer than three '|' parts throws
                    // IndexOutOfRangeException, which the catch below logs.
                    string[] strNames = context.JobDetail.Name.Split('|');
                    string hotelCode = strNames[0];
                    string operDate = strNames[2];
                    string strTime = strNames[1];
                    IAutoChargingService autoChargingService = SpringContextHolder<IAutoChargingService>.GetObject("AutoChargingService");
                    switch (operDate)
                    {
                        case "1":
                            log.Info("进入FullDayChargingAction：" + hotelCode + "-" + strTime);
                            autoChargingService.FullDayChargingAction(hotelCode, strTime);
                            log.Info("结束FullDayChargingAction：" + hotelCode + "-" + strTime);
                            break;
                        case "2":
                            log.Info("进入ConvertToNoramlCheckInAction：" + hotelCode + "-" + strTime);
                            autoChargingService.ConvertToNoramlCheckInAction(hotelCode, strTime);
                            log.Info("结束ConvertToNoramlCheckInAction：" + hotelCode + "-" + strTime);
                            break;
                        // Any operation code other than "1" or "2" does nothing and writes no log.
                        default:
                            break;
                    }
                }
               

            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so Quartz does not see the failure and the
                // end log line still runs.
                log.Error(ex.Message, ex);
            }
            log.Info("结束AccountImpl：" + name);
        }
    }

}
