using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.User;
using System.Collections;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Service.User
{
    /// <summary>
    /// WCF publishes this interface under its own name and namespace. Renaming or moving it changes
    /// the contract that existing clients are bound to.
    /// </summary>
    [ServiceContract]
    public interface IUMemberService
    {
        [OperationContract]
        List<TUMember> SearchUMember(TUMember uMember);

        /// <summary>
        /// The Hashtable keys are an unchecked agreement between caller and implementation. The
        /// compiler verifies none of them.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryUMember(TUMember uMember);

        /// <summary>
        /// This returns a long rather than a success flag. Callers must read the number itself, as
        /// with SaveUMemberAndUGuest.
        /// </summary>
        [OperationContract]
        long SaveUMember(TUMember uMember);

        [OperationContract]
        bool UpdateUMember(TUMember uMember);

        [OperationContract]
        string DeleteUMember(TUMember uMember);

        [OperationContract]
        string UpdateorAddUMember(TUMember obj);

        [OperationContract]
        long SaveUMemberAndUGuest(TUMember tuMember, TUGuest tuGuest);
        [OperationContract]
        string UpdateUMemberAndUGuest(TUMember tuMember, TUGuest tuGuest);

        /// <summary>
        /// 储值
        /// </summary>
        /// <param name="member"></param>
        /// <param name="rechargeMoney"></param>
        /// <param name="giftMoney"></param>
        /// <param name="isMoneyOrCard">为 true 时现金储值，为 false 时刷卡储值，储值返回未其他记录ID</param>
        /// <returns></returns>
        [OperationContract]
        List<long> SaveRecharge(TUMember member, float rechargeMoney, float giftMoney, bool isMoneyOrCard);

        /// <summary>
        /// This takes the same parameters as SaveRecharge. WCF rejects two operations with one
        /// name, so variants carry a suffix instead of being overloads.
        /// </summary>
        [OperationContract]
        List<long> SaveRecharge_ThirdParty(TUMember member, float rechargeMoney, float giftMoney, bool isMoneyOrCard);
        /// <summary>
        /// 换卡
        /// </summary>
        /// <param name="member"></param>
        /// <param name="newCardNo"></param>
        /// <param name="remark"></param>
        /// <returns></returns>
        [OperationContract]
        string UpdateChangedCard(TUMember member, string newCardNo, string remark);

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="member"></param>
        /// <param name="oldPwd"></param>
        /// <param name="newPwd"></param>
        /// <param name="okNewPwd"></param>
        /// <param name="isRemOldPwd">是否记得会员原来的密码</param>
        /// <returns></returns>
        [OperationContract]
        string UpdatePwd(TUMember member, string oldPwd, string newPwd, string okNewPwd, bool isRemOldPwd);

        /// <summary>
        /// The rows come back as Hashtables. Every value put into them must be a type the WCF
        /// serializer can resolve, or the reply fails when it is serialized.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryTuMemberHis(TUMember uMember);

        /// <summary>
        /// 获取会员相关储值记录
        /// </summary>
        /// <param name="uMember"></param>
        /// <returns>memberid（会员ID） startdate(储值日期） memberno(会员卡） membername(会员名称）
        /// membertype（会员类型） hotelname（门店）
        /// </returns>
        [OperationContract]
        IList<Hashtable> QueryTuMembeRecharge(TUMember uMember);

        #region 新储值
        /// <summary>
        /// 查询会员信息
        /// </summary>
        /// <param name="uMember">会员信息</param>
        /// <param name="pageUtil">分页信息</param>
        /// <returns>会员名称、身份证、余额、储值统计（参照客户名称统计、储值次数等？）
        /// </returns>
        [OperationContract]
        Page<Hashtable> QueryUMemberList(TUMember uMember, PageUtil pageUtil);
        //会员信息（联系人、会员卡号、会员类型、余额、开卡门店、开卡时间）、储值信息（储值次数、储值金额、赠送金额、储值门店）、消费信息（消费次数？、消费金额、订单）
        #endregion

        [OperationContract]
        long SaveUMemberAndUGuest_ThirdParty(TUMember tuMember, TUGuest tuGuest);
    }
}
