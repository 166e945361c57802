/*
 * Exposes membership consumption rules and upgrade rules as a WCF service and passes each call to
 * the matching business object on BusinessDataAccessFacade. Every method first overwrites the
 * incoming object's HotelCode with the logged-in user's hotel, so callers only read or change
 * their own hotel's rows whatever value they send. Delete and add-or-update methods return status
 * strings from Constants: SUCCESS, ERROR0 when the business call returns false, and ERROR2 when a
 * duplicate or a reference blocks the change. Every method catches any exception and throws a new
 * plain Exception that carries only the message.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Market;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Business;
using System.Collections;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Common;

namespace MELREVIO.Server.Service.Market.Impl
{
    /// <summary>
    /// Multiple concurrency lets WCF run calls on one service instance at the same time, so shared
    /// state in BaseService is hit in parallel; exception details are sent to clients in faults.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class MarketService : BaseService, IMAccruleService,IMPromotionruleService
    {
        #region 会员消费规则

        /// <summary>
        /// 查询会员消费规则
        /// </summary>
        /// <param name="mAccrule"></param>
        /// <returns></returns>
        public List<TMAccrule> SearchMAccrule(TMAccrule mAccrule)
        {
            try
            {
                // The hotel comes from the logged-in user, so a caller cannot query another hotel
                // by setting HotelCode itself.
                string hotelCode = Common.User.GetUser().HotelCode;
                mAccrule.HotelCode = hotelCode;
                // Null as the second argument; the add-or-update method passes a record Id there
                // when checking for duplicates.
                return BusinessDataAccessFacade.BusinessFacade.MAccruleBusiness.SearchMAccrule(mAccrule,null);
            }
            catch (Exception ex)
            {
                // The new exception keeps only the message; the original type, stack trace and
                // inner exception are not passed on.
                throw new System.Exception(ex.Message);
            }
        }

        public bool SaveMAccrule(TMAccrule mAccrule)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                mAccrule.HotelCode = hotelCode;

                return BusinessDataAccessFacade.BusinessFacade.MAccruleBusiness.SaveMAccrule(mAccrule);
            }
            catch (Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }


        public bool UpdateMAccrule(TMAccrule mAccrule)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                mAccrule.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.MAccruleBusiness.UpdateMAccrule(mAccrule);
            }
            catch (Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        public string DeleteMAccrule(TMAccrule mAccrule)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                mAccrule.HotelCode = hotelCode;


                //验证会员类型是否引用
                TUMemberType setupUMemberType = new TUMemberType();
                setupUMemberType.HotelCode =hotelCode;
                // The rule's Id is matched against the AccruleCode field of member types, so a
                // rule still used by any member type of this hotel is not deleted and ERROR2 is
                // returned.
                setupUMemberType.AccruleCode = Convert.ToString( mAccrule.Id);
                List<TUMemberType> mResult = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(setupUMemberType, null);
                if (mResult.Count > 0)
                {
                    return Constants.ERROR2;
                }
                //验证会员类型是否引用end


                bool isSuccess = BusinessDataAccessFacade.BusinessFacade.MAccruleBusiness.DeleteMAccrule(mAccrule);
                // ERROR0 means the business layer reported the delete did not happen, as opposed
                // to ERROR2 for a rule that is still in use.
                if (isSuccess)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        public string UpdateorAddMAccrule(TMAccrule mAccrule)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;

                mAccrule.HotelCode = hotelCode;

                // Holds the save or update result; every path that reaches the status check sets
                // it.
                bool isTure = false;

                // With an Id the record is updated if it exists and inserted if not; without one
                // it is always inserted after the duplicate check.
                if (mAccrule.Id.HasValue)
                {
                    TMAccrule t = new TMAccrule();
                    t.Id = mAccrule.Id;
                    // This lookup sets only Id, so it finds the record whatever its hotel.
                    List<TMAccrule> li = BusinessDataAccessFacade.BusinessFacade.MAccruleBusiness.SearchMAccrule(t,null);
                    if (li != null && li.Count > 0)
                    {
                        TMAccrule mm = new TMAccrule();
                        mm.Accruletype = mAccrule.Accruletype;
                        mm.HotelCode =mAccrule.HotelCode;

                        // Looks for rules of the same Accruletype in this hotel, with the record's
                        // own Id passed as the second argument; any row returned counts as a
                        // duplicate and gives ERROR2.
                        List<TMAccrule> list = BusinessDataAccessFacade.BusinessFacade.MAccruleBusiness.SearchMAccrule(mm, mAccrule.Id.ToString());

                        if (list.Count > 0)
                        {
                            return Constants.ERROR2;
                        }
                        else
                        {
                            isTure = BusinessDataAccessFacade.BusinessFacade.MAccruleBusiness.UpdateMAccrule(mAccrule);
                        }
                    }
                    else
                    {
                        // An Id that matches no row is saved as new without the Accruletype
                        // duplicate check.
                        isTure = BusinessDataAccessFacade.BusinessFacade.MAccruleBusiness.SaveMAccrule(mAccrule);
                    }
                }
                else
                {

                    TMAccrule mm = new TMAccrule();
                    mm.Accruletype = mAccrule.Accruletype;
                    mm.HotelCode = mAccrule.HotelCode;

                    // New rules are allowed only when no rule of this hotel has the same
                    // Accruletype; for example a second rule of the same type gives ERROR2 and
                    // nothing is saved.
                    List<TMAccrule> list = BusinessDataAccessFacade.BusinessFacade.MAccruleBusiness.SearchMAccrule(mm, null);

                    if (list.Count > 0)
                    {
                        return Constants.ERROR2;
                    }

                    isTure = BusinessDataAccessFacade.BusinessFacade.MAccruleBusiness.SaveMAccrule(mAccrule);
                }


                // Maps the business result to SUCCESS or ERROR0 for every path that did not
                // already return ERROR2.
                if (isTure)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        public IList<Hashtable> QueryMAccrule(TMAccrule mAccrule)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                mAccrule.HotelCode = hotelCode;
                // Returns loose rows as Hashtables rather than typed records.
                return BusinessDataAccessFacade.BusinessFacade.MAccruleBusiness.QueryMAccrule(mAccrule);
            }
            catch (Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }
        #endregion

        #region 升级规则

        /// <summary>
        /// 查询资料
        /// </summary>
        /// <param name="mPromotionrule"></param>
        /// <returns></returns>
        public List<TMPromotionrule> SearchMPromotionrule(TMPromotionrule mPromotionrule)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                mPromotionrule.HotelCode = hotelCode;
                // Same pattern as SearchMAccrule: hotel from the user, null as the second
                // argument.
                return BusinessDataAccessFacade.BusinessFacade.MPromotionruleBusiness.SearchMPromotionrule(mPromotionrule,null);
            }
            catch (Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// 查询升级规则
        /// </summary>
        /// <param name="mPromotionrule"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryMPromotionrule(TMPromotionrule mPromotionrule)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                mPromotionrule.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.MPromotionruleBusiness.QueryMPromotionrule(mPromotionrule);
            }
            catch (Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="mPromotionrule"></param>
        /// <returns></returns>
        public bool SaveMPromotionrule(TMPromotionrule mPromotionrule)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                mPromotionrule.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.MPromotionruleBusiness.SaveMPromotionrule(mPromotionrule);
            }
            catch (Exception ex)
            {

                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="mPromotionrule"></param>
        /// <returns></returns>
        public bool UpdateMPromotionrule(TMPromotionrule mPromotionrule)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                mPromotionrule.HotelCode = hotelCode;
                
                // This direct update runs no duplicate check on the old and new type codes;
                // UpdateorAddMPromotionrule is the path that checks them.
                return BusinessDataAccessFacade.BusinessFacade.MPromotionruleBusiness.UpdateMPromotionrule(mPromotionrule);
            }
            catch (Exception ex)
            {

                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="mPromotionrule"></param>
        /// <returns></returns>
        public string DeleteMPromotionrule(TMPromotionrule mPromotionrule)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                mPromotionrule.HotelCode = hotelCode;

                // Unlike DeleteMAccrule, nothing checks for references before deleting.
                bool isSuccess = BusinessDataAccessFacade.BusinessFacade.MPromotionruleBusiness.DeleteMPromotionrule(mPromotionrule);
                if (isSuccess)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// 保存编辑
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddMPromotionrule(TMPromotionrule obj)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                obj.HotelCode = hotelCode;

                bool isTure = false;
                IList<Hashtable> resultht = null;
                IList<TMPromotionrule> li = null;
                // A promotion rule is a duplicate when another rule of this hotel has the same
                // Oldtypecode and Newtypecode; each path checks this before writing.
                if (obj.Id.HasValue)
                {
                    TMPromotionrule t = new TMPromotionrule();
                    t.Id = obj.Id;
                    li = BusinessDataAccessFacade.BusinessFacade.MPromotionruleBusiness.SearchMPromotionrule(t,null);
                    if (li != null && li.Count > 0)
                    {
                        //判断是否存在相同定义的会员升级 start 
                        TMPromotionrule mt = new TMPromotionrule();
                        mt.HotelCode = hotelCode;
                        mt.Oldtypecode = obj.Oldtypecode;
                        mt.Newtypecode = obj.Newtypecode;

                        // Passes the record's own Id as the second argument, as the MAccrule
                        // update path does; any row returned gives ERROR2.
                        resultht = BusinessDataAccessFacade.BusinessFacade.MPromotionruleBusiness.QueryIsOldNewCode(mt, obj.Id.ToString());
                        if (resultht.Count > 0)
                        {
                            return Constants.ERROR2;
                        }
                        //判断是否存在相同定义的会员升级 end
                        isTure = BusinessDataAccessFacade.BusinessFacade.MPromotionruleBusiness.UpdateMPromotionrule(obj);
                    }
                    else
                    {
                        // Reuses the lookup object, so it still carries the Id as well as the
                        // hotel and type codes for the duplicate query.
                        t.HotelCode = hotelCode;
                        t.Oldtypecode = obj.Oldtypecode;
                        t.Newtypecode = obj.Newtypecode;

                        resultht = BusinessDataAccessFacade.BusinessFacade.MPromotionruleBusiness.QueryIsOldNewCode(t, null);
                        if (resultht.Count > 0)
                        {
                            return Constants.ERROR2;
                        }

                        // Operater is set to the current user only on inserts; the update path
                        // above leaves the value the caller sent.
                        obj.Operater = Common.User.GetUser().UserId;
                        isTure = BusinessDataAccessFacade.BusinessFacade.MPromotionruleBusiness.SaveMPromotionrule(obj);
                    }
                }
                else
                {
                    TMPromotionrule t = new TMPromotionrule();
                    t.HotelCode = hotelCode;
                    t.Oldtypecode = obj.Oldtypecode;
                    t.Newtypecode = obj.Newtypecode;
                    // Same old/new type code check as the other branches, with no Id on the query
                    // object.
                    resultht = BusinessDataAccessFacade.BusinessFacade.MPromotionruleBusiness.QueryIsOldNewCode(t, null);
                    if (resultht.Count > 0)
                    {
                        return Constants.ERROR2;
                    }


                    obj.Operater = Common.User.GetUser().UserId;
                    isTure = BusinessDataAccessFacade.BusinessFacade.MPromotionruleBusiness.SaveMPromotionrule(obj);
                }

                // SUCCESS or ERROR0 from the save or update result; ERROR2 cases have already
                // returned.
                if (isTure)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {

                // As elsewhere in this class, only the message of the caught exception is carried
                // into the new one.
                throw new System.Exception(ex.Message);
            }
        }
        #endregion
    }
}
