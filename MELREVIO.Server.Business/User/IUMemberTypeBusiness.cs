/*
 * Declares the business contract for TUMemberType records, plus Hashtable-in, Hashtable-out
 * selects that also cover hour-room and special-room prices and an update named for its link to
 * member cards.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface IUMemberTypeBusiness
    {
        /// <summary>
        /// noid is optional and defaults to null, so existing one-argument callers compile
        /// unchanged.
        /// </summary>
        List<TUMemberType> SearchUMemberType(TUMemberType uMemberType, string noid = null);

        IList<Hashtable> QueryUMemberType(TUMemberType uMemberType);

        bool DeleteUMemberType(TUMemberType uMemberType);

        bool UpdateUMemberType(TUMemberType uMemberType);

        bool SaveUMemberType(TUMemberType uMemberType);

        /// <summary>
        /// Each of the three _qly selects takes a Hashtable of criteria and returns a List of
        /// Hashtable rows.
        /// </summary>
        List<Hashtable> SelectTUMemberType_qly(Hashtable hashtable);
        /// <summary>
        /// Lives here rather than in IRHourRoomPriceBusiness, despite naming TRHourRoomPrice.
        /// </summary>
        List<Hashtable> SelectTRHourRoomPrice_qly(Hashtable hashtable);
        /// <summary>
        /// Lives here rather than in IRSpecialRoomPriceBusiness, despite naming TRSpecialRoomPrice.
        /// </summary>
        List<Hashtable> SelectTRSpecialRoomPrice_qly(Hashtable hashtable);
        
        /// <summary>
        /// 通过会员级别Code修改会员级别，以及会员卡关联的会员级别，用于会员级别修改方法
        /// </summary>
        /// <param name="membertype"></param>
        /// <returns></returns>
        bool UpdateMemberTypeByLink(TUMemberType membertype);
    }
}
