/*
 * WCF service contract for TMActivities records and the rules attached to them: point exchange
 * rules, point accrual rules, and amount-present rules with store-value modes. Rules are saved
 * together with their activity, with a model for each, while deletes take only the rule.
 */
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Member;
using MELREVIO.Server.Models.Market;


namespace MELREVIO.Server.Service.Member
{
    [ServiceContract]
    public interface ITMActivitiesService
    {
        /// <summary>
        /// Returns TMActivities objects, while the Query operations below return Hashtable rows.
        /// </summary>
        [OperationContract]
        List<TMActivities> SearchTMActivities(TMActivities mTMActivities);
        /// <summary>
        /// Takes the same argument and returns the same type as SearchTMActivities; the
        /// implementation decides which activities it selects.
        /// </summary>
        [OperationContract]
        List<TMActivities> QueryColsestAct(TMActivities mTMActivities);

        [OperationContract]
        IList<Hashtable> QueryTMActivities(TMActivities mTMActivities);

        /// <summary>
        /// Returns Hashtable rows; the implementation decides which activities count as effective.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryEffectiveTMActivities(TMActivities mTMActivities);
        /// <summary>
        /// Takes an activity but returns point exchange rule rows as Hashtable maps.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryTmPointExchangeRule(TMActivities mTMActivities);

        [OperationContract]
        IList<Hashtable> QueryTMPointAccrule(TMActivities mTMActivities);

        /// <summary>
        /// Takes only the rule, while the matching save also needs the activity.
        /// </summary>
        [OperationContract]
        string DeletePointExchangeRuleActivivies(TMPointExchangeRule mTMPointExchangeRule);

        /// <summary>
        /// Sends the rule and its activity in one call and returns a string result.
        /// </summary>
        [OperationContract]
        string SavePointExchangeRuleActivivies(TMPointExchangeRule mTMPointExchangeRule, TMActivities mTMActivities);

        [OperationContract]
        string DeletePointActivivies(TMAccrule mTMAccrule);

        /// <summary>
        /// Like SavePointExchangeRuleActivivies, but for a TMAccrule together with its activity.
        /// </summary>
        [OperationContract]
        string SavePointActivivies(TMAccrule mTMAccrule, TMActivities mTMActivities);

        /// <summary>
        /// Sends the activity together with rules and modes to save and rules and modes to delete,
        /// so additions and removals travel in one message.
        /// </summary>
        [OperationContract]
        string SaveRechargeActivivies(TMActivities mTMActivities, List<TMAmountPresentRule> ruleList, List<TMStoreValueMode> modeList, List<TMAmountPresentRule> deleteRuleList, List<TMStoreValueMode> deleteModeList);

       ////首冲
       [OperationContract]
       string DeleteRechargeActivivies(TMActivities mTMActivities, List<TMAmountPresentRule> ruleList, List<TMStoreValueMode> modeList); 

        //续冲
        [OperationContract]
        string DeleteRechargeRule(TMAmountPresentRule ruleList, TMStoreValueMode modeList);


      //计算充值赠送金额，送金额或者百分比两种方式
      [OperationContract]
        float ComputePresnetMoney(float rechargeMoney, int cardId);

        /// <summary>
        /// Returns bool, unlike the string-returning rule deletes above.
        /// </summary>
        [OperationContract]
        bool DeleteTMActivities(TMActivities mTMActivities);

        [OperationContract]
        bool UpdateTMActivities(TMActivities mTMActivities);

        /// <summary>
        /// Returns a long, while UpdateTMActivities returns bool.
        /// </summary>
        [OperationContract]
        long SaveTMActivities(TMActivities mTMActivities);

        
    }

    
}
