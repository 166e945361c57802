/*
 * Scheduler job that, when session expiry is switched on for the current user and the current
 * timestamp has passed the stored session time, calls the login handler for that user unless the
 * login flag shows the prompt open.
 */
using System;

namespace Common.SchedulerJob
{
    public class ClearSessionSchedulerJob:ISchedulerJob
    {

        public void Execute()
        {
            try
            {
                long time = Common.Utils.Utils.GetTimeSpan();
                long sessionInvalidTime = User.GetUser()._sessionInvalidTime.GetValueOrDefault();
                
                // A missing or non-positive invalid time switches the check off.
                if (sessionInvalidTime <= 0)
                {
                    return;
                }
                // If no session time was set yet, this read sets it to now, so the first check
                // stores a deadline instead of firing.
                long sessionTime = Session.GetSession.SessionTime().GetValueOrDefault();
                if (time > sessionTime)
                {
                    // The flag is compared as text, so the handler runs only while it holds
                    // exactly "false".
                    if (Common.Event.CustomShowMessage.IsLoginOpen == "false")
                    {
                        Common.Event.CustomShowMessage.LoginHandle(
                        User.GetUser()._user_id);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only traced, so a failing run ends quietly on its own thread.
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }

        }
    }
}
