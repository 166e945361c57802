/*
 * Exposes SMS data over WCF: field lookups, send-queue entries, registration info, templates and
 * template contents, plus the hotel SMS signature. Each call hands off to a business object
 * reached through BusinessDataAccessFacade.BusinessFacade. Most operations replace any hotel code
 * the client supplied with the current user's, so reads and writes stay within that hotel. Updates
 * and deletes share one flow: look the record up by Id and hotel code, throw ERROR3 if nothing
 * matches, run the change, and throw ERROR0 if the business call returns false. A successful queue
 * update and SendSmsAngin both schedule a one-off Quartz job of type AccountImpl.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using MELREVIO.Server.Common;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Sms;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Service.Jobs;
using MELREVIO.Server.Service.Jobs.Impl;

namespace MELREVIO.Server.Service.Sms.Impl
{
    /// <summary>
    /// IncludeExceptionDetailInFaults sends exception details to WCF clients, so the messages
    /// thrown below (GETDATEERROR, ERROR0, ERROR3 or a rewrapped message) are what callers receive.
    /// ConcurrencyMode.Multiple lets calls run on one instance at the same time; the class declares
    /// no fields, so its own code shares no state between those calls.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class SmsService : BaseService, ISFieldService, ISQueueService, IRegisterInfoService, ISTempletService, ISTempletContentService
    {
        /// <summary>
        /// Field内容查询集
        /// </summary>
        public List<TSField> SearchSField(TSField sField)
        {
            // Any failure from the business layer is replaced by an exception carrying only
            // Constants.GETDATEERROR. Unlike the other searches, the filter is passed on
            // unchanged, with no hotel code stamped onto it.
            try
            {
                return BusinessDataAccessFacade.BusinessFacade.SFieldBusiness.SearchSField(sField);
            }
            catch (Exception)
            {
                throw new Exception(Constants.GETDATEERROR);
            }
        }

        public IList<Hashtable> QuerySField(TSField sField)
        {
            // There is no try/catch here, so business-layer exceptions reach the caller with their
            // own type and message.
            return BusinessDataAccessFacade.BusinessFacade.SFieldBusiness.QuerySField(sField);
        }

        public bool DeleteSField(TSField sField)
        {
            return false;
        }

        public bool UpdateSField(TSField sField)
        {
            return false;
        }

        public bool SaveSField(TSField sField)
        {
            return false;
        }

        /// <summary>
        /// /queue内容查询集
        /// </summary>
        public Page<TSQueue> SearchSQueue(TSQueue sQueue, PageUtil pageUtil)
        {
            try
            {
                var page = new Page<TSQueue>();
                // The hotel code comes from the current user, not the client, and is written back
                // into the caller's sQueue object, so the query is restricted to that hotel.
                string hotelCode = Common.User.GetUser().HotelCode;
                sQueue.HotelCode = hotelCode;
                IList<TSQueue> tsQueue = BusinessDataAccessFacade.BusinessFacade.SQueueBusiness.SearchSQueue(sQueue, pageUtil);
                // A second search with the same filter but no page settings is used only for its
                // row count. For example, if it returns 45 rows, the total count becomes 45, while
                // List holds only what the first call returned. With a null pageUtil no count is
                // set, and the page carries a null pageUtil.
                if (pageUtil != null)
                    pageUtil.setTotalCount(BusinessDataAccessFacade.BusinessFacade.SQueueBusiness.SearchSQueue(sQueue, null).Count);
                page.List = tsQueue;
                page.pageUtil = pageUtil;
                return page;
            }
            catch (Exception)
            {
                throw new Exception(Constants.GETDATEERROR);
            }
        }

        /// <summary>
        /// 查询酒店签名
        /// </summary>
        /// <param name="hHotel"></param>
        /// <returns></returns>
        public List<THHotel> SeachHotelSign(THHotel hHotel)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                // The hHotel argument is not used; the lookup filter holds only the current user's
                // hotel code.
                return BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode });
            }
            catch (Exception e)
            {
                // Only the message text is carried into the new exception.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 修改酒店签名
        /// </summary>
        /// <param name="hHotel"></param>
        /// <returns></returns>
        public bool UpdateHotelSign(THHotel hHotel)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                // Only SmsSign and Id are taken from the client, and HotelCode is forced to the
                // current user's. No existence check runs first, so the result is whatever
                // UpdateHHotel returns.
                return BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.UpdateHHotel(new THHotel { HotelCode = hotelCode, SmsSign = hHotel.SmsSign, Id = hHotel.Id });
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public IList<Hashtable> QuerySQueue(TSQueue sQueue)
        {
            throw new NotSupportedException();
        }

        public bool DeleteSQueue(TSQueue sQueue)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                sQueue.HotelCode = hotelCode;
                // The probe carries only Id and HotelCode, so the existence check matches by id
                // within the user's hotel and ignores any other fields the client sent.
                var sign = new TSQueue();
                sign.Id = sQueue.Id;
                sign.HotelCode = hotelCode;
                List<TSQueue> list;
                // A lookup failure becomes GETDATEERROR, and the outer catch keeps that message
                // when it rethrows.
                try
                {
                    list = BusinessDataAccessFacade.BusinessFacade.SQueueBusiness.SearchSQueue(sign, null).ToList();
                }
                catch (Exception)
                {
                    throw new Exception(Constants.GETDATEERROR);
                }
                // No match, whether from an unknown id or an id belonging to another hotel, throws
                // ERROR3. A match whose delete returns false throws ERROR0.
                if (list.Any())
                {
                    bool tag = BusinessDataAccessFacade.BusinessFacade.SQueueBusiness.DeleteSQueue(sQueue);
                    if (tag)
                    {
                        return true;
                    }
                    throw new Exception(Constants.ERROR0);
                }
                throw new Exception(Constants.ERROR3);
            }
            catch (Exception e)
            {
                // Every failure is rethrown as a plain Exception with the same message, including
                // the ERROR0 and ERROR3 thrown above.
                throw new Exception(e.Message);
            }
        }

        public bool UpdateSQueue(TSQueue sQueue)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                sQueue.HotelCode = hotelCode;
                var sign = new TSQueue();
                sign.Id = sQueue.Id;
                sign.HotelCode = hotelCode;
                List<TSQueue> list;
                try
                {
                    list = BusinessDataAccessFacade.BusinessFacade.SQueueBusiness.SearchSQueue(sign, null).ToList();
                }
                catch (Exception)
                {
                    throw new Exception(Constants.GETDATEERROR);
                }
                if (list.Any())
                {
                    // The full client object goes to the update, with only HotelCode replaced.
                    bool tag = BusinessDataAccessFacade.BusinessFacade.SQueueBusiness.UpdateSQueue(sQueue);
                    if (tag)
                    {
                        //下发短信
                        string jobName = "sms-" + sQueue.Id + "-" + DateTime.Now.ToBinary();
                        // Scheduling happens only after UpdateSQueue returned true. If scheduling
                        // throws, the update has already been applied, and the caller gets the
                        // scheduler's message through the outer catch.
                        QuartzBusiness.GetInstance().AddSimpleTriggerJob(jobName, 1, typeof(AccountImpl));
                        return true;
                    }
                    throw new Exception(Constants.ERROR0);
                }
                throw new Exception(Constants.ERROR3);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public bool SaveSQueue(TSQueue sQueue)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// /签名内容查询集
        /// </summary>
        public List<TSRegisterInfo> SearchSRegisterInfo(TSRegisterInfo sRegisterInfo)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                sRegisterInfo.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.SRegisterInfoBusiness.SearchSRegisterInfo(sRegisterInfo);
            }
            catch (Exception)
            {
                throw new Exception(Constants.GETDATEERROR);
            }
        }

        public IList<Hashtable> QuerySRegisterInfo(TSRegisterInfo sRegisterInfo)
        {
            throw new NotSupportedException();
        }

        public bool DeleteSRegisterInfo(TSRegisterInfo sRegisterInfo)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                sRegisterInfo.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.SRegisterInfoBusiness.DeleteSRegisterInfo(sRegisterInfo);
            }
            catch (Exception)
            {
                // Delete failures of any kind are reported with the same GETDATEERROR message used
                // for read failures.
                throw new Exception(Constants.GETDATEERROR);
            }
        }

        public bool UpdateSRegisterInfo(TSRegisterInfo sRegisterInfo)
        {
            throw new NotSupportedException();
        }

        public bool SaveSRegisterInfo(TSRegisterInfo sRegisterInfo)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                sRegisterInfo.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.SRegisterInfoBusiness.SaveSRegisterInfo(sRegisterInfo);
            }
            catch (Exception)
            {
                // As with delete, every save failure surfaces as GETDATEERROR.
                throw new Exception(Constants.GETDATEERROR);
            }
        }

        /// <summary>
        /// Schedules the same job as a successful UpdateSQueue but does no hotel-code stamping or
        /// existence check. There is no try/catch, so scheduler exceptions reach the caller
        /// unchanged.
        /// </summary>
        public void SendSmsAngin(TSQueue tsQueue)
        {
            //重新下发
            string jobName = "sms-" + tsQueue.Id + "-" + DateTime.Now.ToBinary();
            QuartzBusiness.GetInstance().AddSimpleTriggerJob(jobName, 1, typeof(AccountImpl));
        }
        public List<TSTemplet> SearchSTemplet(TSTemplet sTemplet)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                // As in the other searches, the client's HotelCode is overwritten before querying.
                sTemplet.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.StempletBusiness.SearchSTemplet(sTemplet);
            }
            catch (Exception)
            {
                throw new Exception(Constants.GETDATEERROR);
            }
        }

        public IList<Hashtable> QuerySTemplet(TSTemplet sTemplet)
        {
            throw new NotSupportedException();
        }

        public bool DeleteSTemplet(TSTemplet sTemplet)
        {
            throw new NotSupportedException();
        }

        public bool UpdateSTemplet(TSTemplet sTemplet)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                sTemplet.HotelCode = hotelCode;
                // Follows the same look-up-then-change flow as DeleteSQueue. ERROR3 is thrown when
                // no template with this Id exists in the user's hotel, and ERROR0 when
                // UpdateSTemplet returns false.
                var sign = new TSTemplet();
                sign.Id = sTemplet.Id;
                sign.HotelCode = hotelCode;
                List<TSTemplet> list;
                try
                {
                    list = BusinessDataAccessFacade.BusinessFacade.StempletBusiness.SearchSTemplet(sign);
                }
                catch (Exception)
                {
                    throw new Exception(Constants.GETDATEERROR);
                }
                if (list.Any())
                {
                    bool tag = BusinessDataAccessFacade.BusinessFacade.StempletBusiness.UpdateSTemplet(sTemplet);
                    if (tag)
                    {
                        return true;
                    }
                    throw new Exception(Constants.ERROR0);
                }
                throw new Exception(Constants.ERROR3);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public bool SaveSTemplet(TSTemplet sTemplet)
        {
            throw new NotSupportedException();
        }

        public List<TSTempletcontent> SearchSTempletContent(TSTempletcontent sTempletcontent)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                sTempletcontent.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.STempletContentBusiness.SearchSTempletContent(sTempletcontent);
            }
            catch (Exception)
            {
                throw new Exception(Constants.GETDATEERROR);
            }
        }

        public IList<Hashtable> QuerySTempletContent(TSTempletcontent sTempletcontent)
        {
            throw new NotSupportedException();
        }

        public bool DeleteSTempletContent(TSTempletcontent sTempletcontent)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                sTempletcontent.HotelCode = hotelCode;
                // The existence check runs before the delete, so an Id from another hotel fails
                // with ERROR3 and never reaches DeleteSTempletContent.
                var sign = new TSTempletcontent();
                sign.Id = sTempletcontent.Id;
                sign.HotelCode = hotelCode;
                List<TSTempletcontent> list;
                try
                {
                    list = BusinessDataAccessFacade.BusinessFacade.STempletContentBusiness.SearchSTempletContent(sign);
                }
                catch (Exception)
                {
                    throw new Exception(Constants.GETDATEERROR);
                }
                if (list.Any())
                {
                    bool tag = BusinessDataAccessFacade.BusinessFacade.STempletContentBusiness.DeleteSTempletContent(sTempletcontent);
                    if (tag)
                    {
                        return true;
                    }
                    throw new Exception(Constants.ERROR0);
                }
                throw new Exception(Constants.ERROR3);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public bool UpdateSTempletContent(TSTempletcontent sTempletcontent)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                sTempletcontent.HotelCode = hotelCode;
                // A null Id means a new content row: it is saved rather than updated, with no
                // existence check, and a false save result throws ERROR0. Only entries that have
                // an Id go through the look-up-then-update path below.
                if (sTempletcontent.Id == null)
                {
                    bool tag1 = BusinessDataAccessFacade.BusinessFacade.STempletContentBusiness.SaveSTempletContent(sTempletcontent);
                    if (tag1)
                    {
                        return true;
                    }
                     throw new Exception(Constants.ERROR0);
                }
                
                var sign = new TSTempletcontent();
                sign.Id = sTempletcontent.Id;
                sign.HotelCode = hotelCode;
                List<TSTempletcontent> list;
                try
                {
                    list = BusinessDataAccessFacade.BusinessFacade.STempletContentBusiness.SearchSTempletContent(sign);
                }
                catch (Exception)
                {
                    throw new Exception(Constants.GETDATEERROR);
                }
                // ERROR3 here means the given Id was not found for the current hotel; ERROR0 means
                // the update returned false.
                if (list.Any())
                {
                    bool tag = BusinessDataAccessFacade.BusinessFacade.STempletContentBusiness.UpdateSTempletContent(
                        sTempletcontent);
                    if (tag)
                    {
                        return true;
                    }
                    throw new Exception(Constants.ERROR0);
                }
                throw new Exception(Constants.ERROR3);
            }
            catch (Exception e)
            {
                // As elsewhere, the outer catch keeps only the message of whichever exception was
                // thrown above.
                throw new Exception(e.Message);
            }
        }

        public bool SaveSTempletContent(TSTempletcontent sTempletcontent)
        {
            throw new NotSupportedException();
        }
    }
}
