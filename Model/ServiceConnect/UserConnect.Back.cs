/*
 * Wraps several UserService operations so that every reply reaches callers as a non-null
 * collection or list. The performance query maps each row by name through Rows.To and then sets
 * three columns explicitly, parsing the amounts with invariant culture.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Model.UserModels;
using Model.UserService;

namespace Model.ServiceConnect
{
    /// <summary>
    /// 客户服务（UserService）：报表（087）的中介销售业绩，会员管理（081）的充值，中介、协议单位列表（各模块绑定为集合）
    /// </summary>
    public static partial class UserConnect
    {
        /// <summary>
        /// 中介业绩：每个中介的间夜、房费、其他消费、返佣（列 night、roomcharge、other、fanyong、salesman…）
        /// </summary>
        public static ObservableCollection<MediFeatModel> QueryUMediFeat(TUMedi medi)
        {
            // A null reply becomes an empty array, so the caller gets an empty collection.
            var rows = ServiceChannel.Call<IUnitMediService, Dictionary<object, object>[]>("UserService", c => c.QueryUMediFeat(medi)) ?? new Dictionary<object, object>[0];
            return new ObservableCollection<MediFeatModel>(System.Linq.Enumerable.Select(rows, r =>
            {
                var item = Rows.To<MediFeatModel>(r);
                // These three are set after Rows.To and overwrite whatever its name-based mapping
                // put there.
                item.SalesMan = Rows.Text(r, "salesman");
                item.RoomCharge = Amount(r, "roomcharge");
                item.FanYong = Amount(r, "fanyong");
                return item;
            }));
        }

        private static float Amount(Dictionary<object, object> row, string column)
        {
            float amount;
            // A missing, empty or unparseable column gives 0. NumberStyles.Any accepts group
            // separators, so "1,234.5" gives 1234.5.
            return float.TryParse(Rows.Text(row, column), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out amount) ? amount : 0;
        }

        /// <summary>
        /// 会员充值，返回服务给出的两项结果（充值、赠送的流水编号，失败为 -1）
        /// </summary>
        public static List<long> SaveRecharge(TUMember member, float rechargeMoney, float giftMoney, bool isMoneyOrCard)
        {
            // A null reply becomes an empty list.
            return new List<long>(ServiceChannel.Call<IUMemberService, long[]>("UserService", c => c.SaveRecharge(member, rechargeMoney, giftMoney, isMoneyOrCard)) ?? new long[0]);
        }

        public static ObservableCollection<TUMedi> SearchUMedi(TUMedi medi)
        {
            return ServiceChannel.ToCollection(ServiceChannel.Call<IUnitMediService, TUMedi[]>("UserService", c => c.SearchUMedi(medi)));
        }

        public static ObservableCollection<TUProtocolUnit> SearchUProtocolUnit(TUProtocolUnit unit)
        {
            return ServiceChannel.ToCollection(ServiceChannel.Call<IUnitMediService, TUProtocolUnit[]>("UserService", c => c.SearchUProtocolUnit(unit)));
        }
    }
}
