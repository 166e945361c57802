/*
 * Member-side pass-throughs from the service contract to the business facade for promotion,
 * card-change, point and point-exchange logs, store-value modes, amount-present rules, activities,
 * point-exchange rules and related member standards. Each method sets the hotel scope, otherwise
 * forwards the object unchanged, and returns the facade's result. Query methods always overwrite
 * HotelCode with the logged-in user's hotel, so any hotel code the client sends is replaced;
 * delete, update and save methods fill HotelCode only when it is null or empty, keeping a value
 * the caller supplied. The store-value mode methods are the exception and never touch HotelCode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Member;

namespace MELREVIO.Server.Service.Member.Impl
{
    /// <summary>
    /// 会员契约中其余的查询、修改、删除操作（按酒店代码，经业务层门面）
    /// </summary>
    public partial class MemberService
    {
        #region IMPromationLogService

        /// <summary>
        /// The filter object is modified in place; a null argument throws NullReferenceException
        /// before the facade is reached.
        /// </summary>
        public IList<Hashtable> QueryMPromotionLog(TMPromotionLog mPromotionLog)
        {
            mPromotionLog.HotelCode = Common.User.GetUser().HotelCode;
            return BusinessFacade.MPromationLogBusiness.QueryMPromotionLog(mPromotionLog);
        }

        public bool DeleteMPromotionLog(TMPromotionLog mPromotionLog)
        {
            // Filled only when null or empty, so a hotel code the caller set is kept for the
            // delete.
            if (string.IsNullOrEmpty(mPromotionLog.HotelCode))
            {
                mPromotionLog.HotelCode = Common.User.GetUser().HotelCode;
            }
            return BusinessFacade.MPromationLogBusiness.DeleteMPromotionLog(mPromotionLog);
        }

        /// <summary>
        /// Same fallback as the delete: the caller's hotel code wins, otherwise the current user's
        /// hotel is used.
        /// </summary>
        public bool UpdateMPromotionLog(TMPromotionLog mPromotionLog)
        {
            if (string.IsNullOrEmpty(mPromotionLog.HotelCode))
            {
                mPromotionLog.HotelCode = Common.User.GetUser().HotelCode;
            }
            return BusinessFacade.MPromationLogBusiness.UpdateMPromotionLog(mPromotionLog);
        }
        #endregion

        #region ITMChangeCardLogService

        /// <summary>
        /// Replaces any hotel code in the filter, so card-change logs are queried for the current
        /// hotel only.
        /// </summary>
        public IList<Hashtable> QueryTMChangeCardLog(TMChangeCardLog mTmChangeCardLog)
        {
            mTmChangeCardLog.HotelCode = Common.User.GetUser().HotelCode;
            return BusinessFacade.TmChangeCardLogBusiness.QueryTMChangeCardLog(mTmChangeCardLog);
        }

        /// <summary>
        /// An empty hotel code falls back to the logged-in hotel before the card-change log is
        /// deleted.
        /// </summary>
        public bool DeleteTMChangeCardLog(TMChangeCardLog mTmChangeCardLog)
        {
            if (string.IsNullOrEmpty(mTmChangeCardLog.HotelCode))
            {
                mTmChangeCardLog.HotelCode = Common.User.GetUser().HotelCode;
            }
            // Returns the facade's result as is; a false result is not turned into an exception
            // here.
            return BusinessFacade.TmChangeCardLogBusiness.DeleteTMChangeCardLog(mTmChangeCardLog);
        }

        public bool UpdateTMChangeCardLog(TMChangeCardLog mTmChangeCardLog)
        {
            if (string.IsNullOrEmpty(mTmChangeCardLog.HotelCode))
            {
                mTmChangeCardLog.HotelCode = Common.User.GetUser().HotelCode;
            }
            return BusinessFacade.TmChangeCardLogBusiness.UpdateTMChangeCardLog(mTmChangeCardLog);
        }
        #endregion

        #region IMPointLogService

        /// <summary>
        /// The current hotel replaces whatever HotelCode the client sent in the point-log filter.
        /// </summary>
        public IList<Hashtable> QueryMPointLog(TMPointLog mPointLog)
        {
            mPointLog.HotelCode = Common.User.GetUser().HotelCode;
            return BusinessFacade.MPointLogBusiness.QueryMPointLog(mPointLog);
        }

        /// <summary>
        /// Point-log deletion falls back to the logged-in hotel only when HotelCode is null or
        /// empty.
        /// </summary>
        public bool DeleteMPointLog(TMPointLog mPointLog)
        {
            if (string.IsNullOrEmpty(mPointLog.HotelCode))
            {
                mPointLog.HotelCode = Common.User.GetUser().HotelCode;
            }
            return BusinessFacade.MPointLogBusiness.DeleteMPointLog(mPointLog);
        }

        /// <summary>
        /// Keeps a supplied hotel code; only a null or empty one is replaced before the point log
        /// is updated.
        /// </summary>
        public bool UpdateMPointLog(TMPointLog mPointLog)
        {
            if (string.IsNullOrEmpty(mPointLog.HotelCode))
            {
                mPointLog.HotelCode = Common.User.GetUser().HotelCode;
            }
            return BusinessFacade.MPointLogBusiness.UpdateMPointLog(mPointLog);
        }
        #endregion

        #region IMPointExchangeLogService

        /// <summary>
        /// Point-exchange log queries are scoped the same way, by overwriting HotelCode.
        /// </summary>
        public IList<Hashtable> QueryMPointExchangeLog(TMPointExchangeLog mPointExchangeLog)
        {
            mPointExchangeLog.HotelCode = Common.User.GetUser().HotelCode;
            return BusinessFacade.MPointExchangeLogBusiness.QueryMPointExchangeLog(mPointExchangeLog);
        }

        public bool DeleteMPointExchangeLog(TMPointExchangeLog mPointExchangeLog)
        {
            if (string.IsNullOrEmpty(mPointExchangeLog.HotelCode))
            {
                mPointExchangeLog.HotelCode = Common.User.GetUser().HotelCode;
            }
            // Delete falls back to the current hotel only for an empty code.
            return BusinessFacade.MPointExchangeLogBusiness.DeleteMPointExchangeLog(mPointExchangeLog);
        }

        public bool UpdateMPointExchangeLog(TMPointExchangeLog mPointExchangeLog)
        {
            if (string.IsNullOrEmpty(mPointExchangeLog.HotelCode))
            {
                mPointExchangeLog.HotelCode = Common.User.GetUser().HotelCode;
            }
            return BusinessFacade.MPointExchangeLogBusiness.UpdateMPointExchangeLog(mPointExchangeLog);
        }
        #endregion

        #region ITMStoreValueModeService

        /// <summary>
        /// Store-value mode calls forward the object untouched: no hotel code is set, so the facade
        /// receives exactly what the client sent.
        /// </summary>
        public IList<Hashtable> QueryTMStoreValueMode(TMStoreValueMode mTMStoreValueMode)
        {
            return BusinessFacade.TMStoreValueModeBusiness.QueryTMStoreValueMode(mTMStoreValueMode);
        }

        public bool DeleteTMStoreValueMode(TMStoreValueMode mTMStoreValueMode)
        {
            return BusinessFacade.TMStoreValueModeBusiness.DeleteTMStoreValueMode(mTMStoreValueMode);
        }

        public bool UpdateTMStoreValueMode(TMStoreValueMode mTMStoreValueMode)
        {
            return BusinessFacade.TMStoreValueModeBusiness.UpdateTMStoreValueMode(mTMStoreValueMode);
        }

        public bool SaveTMStoreValueMode(TMStoreValueMode mTMStoreValueMode)
        {
            // The facade's save returns a number; only a value above zero becomes true, so zero or
            // a negative result reports failure.
            return BusinessFacade.TMStoreValueModeBusiness.SaveTMStoreValueMode(mTMStoreValueMode) > 0;
        }
        #endregion

        #region ITMAmountPresentRuleService

        /// <summary>
        /// Amount-present rule queries overwrite HotelCode like the log queries do.
        /// </summary>
        public IList<Hashtable> QueryTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule)
        {
            mTMAmountPresentRule.HotelCode = Common.User.GetUser().HotelCode;
            return BusinessFacade.TMAmountPresentRuleBusiness.QueryTMAmountPresentRule(mTMAmountPresentRule);
        }

        public bool DeleteTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule)
        {
            if (string.IsNullOrEmpty(mTMAmountPresentRule.HotelCode))
            {
                mTMAmountPresentRule.HotelCode = Common.User.GetUser().HotelCode;
            }
            // Rule deletion keeps a supplied hotel code and fills only an empty one.
            return BusinessFacade.TMAmountPresentRuleBusiness.DeleteTMAmountPresentRule(mTMAmountPresentRule);
        }

        public bool UpdateTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule)
        {
            if (string.IsNullOrEmpty(mTMAmountPresentRule.HotelCode))
            {
                mTMAmountPresentRule.HotelCode = Common.User.GetUser().HotelCode;
            }
            return BusinessFacade.TMAmountPresentRuleBusiness.UpdateTMAmountPresentRule(mTMAmountPresentRule);
        }

        /// <summary>
        /// Unlike store-value modes, saving a rule first fills an empty HotelCode with the current
        /// hotel.
        /// </summary>
        public bool SaveTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule)
        {
            if (string.IsNullOrEmpty(mTMAmountPresentRule.HotelCode))
            {
                mTMAmountPresentRule.HotelCode = Common.User.GetUser().HotelCode;
            }
            // The facade's boolean is returned directly, with no greater-than-zero conversion as
            // in SaveTMStoreValueMode.
            return BusinessFacade.TMAmountPresentRuleBusiness.SaveTMAmountPresentRule(mTMAmountPresentRule);
        }
        #endregion

        #region ITMActivitiesService

        /// <summary>
        /// Activities have only an update in this part, with the same empty-code fallback.
        /// </summary>
        public bool UpdateTMActivities(TMActivities mTMActivities)
        {
            if (string.IsNullOrEmpty(mTMActivities.HotelCode))
            {
                mTMActivities.HotelCode = Common.User.GetUser().HotelCode;
            }
            return BusinessFacade.TMActivitiesBusiness.UpdateTMActivities(mTMActivities);
        }
        #endregion

        #region ITMPointExchangeRuleService

        /// <summary>
        /// Point-exchange rules are always queried for the current hotel.
        /// </summary>
        public IList<Hashtable> QueryTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule)
        {
            mTMPointExchangeRule.HotelCode = Common.User.GetUser().HotelCode;
            return BusinessFacade.TMPointExchangeRuleBusiness.QueryTMPointExchangeRule(mTMPointExchangeRule);
        }

        /// <summary>
        /// Update fills an empty hotel code and leaves a supplied one alone.
        /// </summary>
        public bool UpdateTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule)
        {
            if (string.IsNullOrEmpty(mTMPointExchangeRule.HotelCode))
            {
                mTMPointExchangeRule.HotelCode = Common.User.GetUser().HotelCode;
            }
            return BusinessFacade.TMPointExchangeRuleBusiness.UpdateTMPointExchangeRule(mTMPointExchangeRule);
        }
        #endregion

        #region ITMRelationMemberStandardService

        /// <summary>
        /// Related member standards are always queried for the current hotel, whatever HotelCode
        /// the client sent.
        /// </summary>
        public IList<Hashtable> QueryTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard)
        {
            mTMRelationMemberStandard.HotelCode = Common.User.GetUser().HotelCode;
            return BusinessFacade.TMRelationMemberStandardBusiness.QueryTMRelationMemberStandard(mTMRelationMemberStandard);
        }

        /// <summary>
        /// Deleting a related member standard uses the same empty-code fallback.
        /// </summary>
        public bool DeleteTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard)
        {
            if (string.IsNullOrEmpty(mTMRelationMemberStandard.HotelCode))
            {
                mTMRelationMemberStandard.HotelCode = Common.User.GetUser().HotelCode;
            }
            return BusinessFacade.TMRelationMemberStandardBusiness.DeleteTMRelationMemberStandard(mTMRelationMemberStandard);
        }

        /// <summary>
        /// Update keeps the caller's hotel code when one is set.
        /// </summary>
        public bool UpdateTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard)
        {
            if (string.IsNullOrEmpty(mTMRelationMemberStandard.HotelCode))
            {
                mTMRelationMemberStandard.HotelCode = Common.User.GetUser().HotelCode;
            }
            return BusinessFacade.TMRelationMemberStandardBusiness.UpdateTMRelationMemberStandard(mTMRelationMemberStandard);
        }
        #endregion
    }
}
