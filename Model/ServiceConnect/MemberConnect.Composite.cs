/*
 * Adds member sales paging and point-log saving to MemberConnect, and defines SerialNoConnect for
 * fetching bill numbers. Each method makes one ServiceChannel.Call that names its endpoint,
 * "MemberService" or "SerialNoService", directly. The sales page is converted with DataPage.From.
 */
using Model.MemberService;
using Model.UserModels;

namespace Model.ServiceConnect
{
    /// <summary>
    /// 会员服务（MemberService）的组合调用
    /// </summary>
    public static partial class MemberConnect
    {
        public static DataPage<TMemberCardSales> QueryTuMemberSales(TUMember member, PageUtil pageUtil)
        {
            var page = ServiceChannel.Call<IMemberConsumeService, PageOfTMemberCardSales8KSj5eXO>("MemberService", c => c.QueryTuMemberSales(member, pageUtil));
            return DataPage<TMemberCardSales>.From(page);
        }

        public static bool SavePointLog(TMPointLog pointLog)
        {
            return ServiceChannel.Call<IMPointLogService, bool>("MemberService", c => c.SaveMPointLog(pointLog));
        }
    }

    /// <summary>
    /// 单据流水号服务（SerialNoService）
    /// </summary>
    public static partial class SerialNoConnect
    {
        /// <summary>
        /// 按单据类型编码（RZD、YJD、MXZD…）取下一个单据号
        /// </summary>
        public static string GetBillNo(string code)
        {
            // The code is passed as given, and the service's string comes back unchanged.
            return ServiceChannel.Call<Model.SerialNoService.ISerialNoService, string>("SerialNoService", c => c.GetBillNo(code));
        }
    }
}
