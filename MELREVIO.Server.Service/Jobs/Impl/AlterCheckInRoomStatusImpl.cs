/*
 * Quartz job that moves rooms in state Constants.OC to Constants.OD once a daily cut-off time has
 * passed, then schedules its own next run under the trigger name ChangeRoomStatus. Execute
 * delegates to ChangeRoomStatus, which gets the room, order, hotel and system-constant business
 * objects from SpringContextHolder. The cut-off is read from the ZKZZ constant as hours:minutes.
 * If no trigger exists yet, the run only schedules the job; later runs change rooms only when
 * fired close to the expected time.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Quartz;
using log4net;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Business.Room.Impl;
using MELREVIO.Server.Common;
using MELREVIO.Server.Business.User.Impl;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Business.Hotel.Impl;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Business;
using MELREVIO.Server.Service.Common;
using Constants = MELREVIO.Server.Common.Constants;


namespace MELREVIO.Server.Service.Jobs.Impl
{
    public class AlterCheckInRoomStatusImpl : IJob
    {
        private static readonly ILog log =
           LogManager.GetLogger(typeof(EveryDayJobImpl));

        public void Execute(JobExecutionContext context)
        {
            try
            {
                log.Info("进入AlterCheckInRoomStatusImpl:" + context.JobDetail.Name);
                ChangeRoomStatus();
                log.Info("结束AlterCheckInRoomStatusImpl:" + context.JobDetail.Name);

            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
            }
        }

        private static void ChangeRoomStatus()
        {
            try
            {
                RRoomBusiness oRoomBuss = (RRoomBusiness)SpringContextHolder<RRoomBusiness>.GetObject("RRoomBusiness");
                UOrderBusiness oOrderBuss = (UOrderBusiness)SpringContextHolder<UOrderBusiness>.GetObject("UOrderBusiness");
                HHotelBusiness oHotelBuss = (HHotelBusiness)SpringContextHolder<HHotelBusiness>.GetObject("HHotelBusiness");
                HSysConstantBusiness oHSysConstantBusiness = (HSysConstantBusiness)SpringContextHolder<HSysConstantBusiness>.GetObject("HSysConstantBusiness");

                List<TRRoom> oRRoomLst = oRoomBuss.SearchRRoom(new TRRoom { RoomStateCode = Constants.OC });

                List<THSysConstant> oTHSysConstantLst = oHSysConstantBusiness.SearchHSysConstant(new THSysConstant { Code = Constants.ZKZZ });
                // Used when no ZKZZ row exists; otherwise only the first row's FirstValue is read.
                string sZkzz = "01:00";
                if (oTHSysConstantLst.Count > 0)
                {
                    sZkzz = oTHSysConstantLst[0].FirstValue;
                }

                // The value needs a colon; without one, the second element is missing and the
                // outer catch logs the error.
                string[] sZkzzSplit = sZkzz.Split(':');
                DateTime dtNowTime = DateTime.Now;
                // Cut-off on tomorrow's date: a run at 23:00 with 01:00 gives tomorrow 01:00, so
                // the interval is 2 h, or 7,200,000 ms.
                DateTime dtZkzz = DateTime.Now.AddDays(1).Date.AddHours(Convert.ToDouble(sZkzzSplit[0])).AddMinutes(Convert.ToDouble(sZkzzSplit[1]));

                Trigger oTrigger = QuartzBusiness.sfFactory.GetScheduler().GetTrigger("ChangeRoomStatus", QuartzBusiness.TRIGGER_GROUP_NAME);
                double interval = (dtZkzz - dtNowTime).TotalMilliseconds;

                // On the first run, the job is only scheduled and no room is changed.
                if (oTrigger == null)
                {

                    QuartzBusiness.GetInstance().AddSimpleTriggerJob("ChangeRoomStatus", interval, typeof(AlterCheckInRoomStatusImpl));
                }
                else
                {
                    DateTime? oPreTime = oTrigger.GetNextFireTimeUtc();


                    TimeSpan oTimeSpan = default(TimeSpan);
                    // The branch below runs if there is no next fire time, or if now is later than
                    // 30 s before it. With a next fire at 01:00:00, a run at 00:59:50 gives -10 s
                    // and passes, while 00:59:00 gives -60 s and skips both the update and the
                    // rescheduling.
                    if (oPreTime != null)
                        oTimeSpan = dtNowTime.Subtract(oPreTime.Value); //现在时间 距离下一次执行时间的时间差  

                    //没有下一次执行时间  或者 现在距离预计下一次执行时间已不足 30秒
                    if (oPreTime==null || oTimeSpan >  - new TimeSpan(0, 0, 30))
                    {
                        if (oRRoomLst.Count > 0)
                        {

                            foreach (TRRoom oRRoom in oRRoomLst)
                            {
                                List<TUOrder> oUOrderLst = oOrderBuss.SearchUOrder(new TUOrder { RoomCode = oRRoom.RoomCode});
                                if (oUOrderLst.Count > 0)
                                {
                                    // Uses today's cut-off, not dtZkzz, and only the first
                                    // returned order counts: a 00:30 check-in against 01:00
                                    // qualifies, but 02:00 does not.
                                    DateTime dtTempZkzz = DateTime.Now.Date.AddHours(Convert.ToDouble(sZkzzSplit[0])).AddMinutes(Convert.ToDouble(sZkzzSplit[1]));
                                    if (dtTempZkzz > oUOrderLst[0].CheckInTime.Value)
                                    {
                                        // At least one hotel must match, or the indexing throws
                                        // and the rest of the rooms and the rescheduling are
                                        // skipped.
                                        List<THHotel> oTHHotelLst = ((BusinessDataAccessFacade)oHotelBuss).BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = oRRoom.HotelCode });
                                        string sQlyHotelCode = oTHHotelLst[0].QlyHotelCode;
                                        oRoomBuss.UpdateRRoom(new TRRoom { Id = oRRoom.Id, RoomStateCode = Constants.OD }, sQlyHotelCode, oRRoom.HotelCode);
                                        SessionEx.AddRoomListToSeeion(oRRoom.RoomCode);
                                    }
                                }

                            }
                        }
                        // Recomputed after the loop so the time spent updating rooms doesn't push
                        // the next run past the cut-off.
                        dtNowTime = DateTime.Now;
                        interval = (dtZkzz - dtNowTime).TotalMilliseconds;
                        // Schedules the next run for tomorrow's cut-off under the same name.
                        QuartzBusiness.GetInstance().AddSimpleJobForce("ChangeRoomStatus", interval, typeof(AlterCheckInRoomStatusImpl));
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
            }

        }
    }
}
