/*
 * Groups UserService operations behind one helper, so each call goes through ServiceChannel.Call
 * and carries the session header once one is set. Replies come in three shapes: contracts or
 * arrays passed straight through, row arrays mapped by Rows.ToCollection, and page contracts
 * converted by DataPage.From. VerifySuccess is the step that stores the session id for all later
 * calls. Enumerable arguments are turned into arrays before the channel opens.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Model.HotelModels;
using Model.UserModels;
using Model.UserService;

namespace Model.ServiceConnect
{
    /// <summary>
    /// 用户服务（UserService）的组合调用：服务返回的 Hashtable 行转为客户端模型
    /// </summary>
    public static partial class UserConnect
    {
        private static TResult User<TChannel, TResult>(System.Func<TChannel, TResult> call)
        {
            // Fixes the service name, so every method that uses this helper targets UserService.
            return ServiceChannel.Call<TChannel, TResult>("UserService", call);
        }

        public static CheckInResponse CheckInNew(CheckIntype checkInType, TUReserve reserve, TUTeam team, TUReserveRoom[] reserveRooms, TUCheckIn[] checkIns)
        {
            return User<ICheckInService, CheckInResponse>(c => c.SaveCheckInNew(checkInType, reserve, team, reserveRooms, checkIns));
        }

        public static FWardRoomState[] GetForwardRoomStateData(System.DateTime beginDate, TRRoomType roomType)
        {
            // A null reply becomes an empty array.
            return User<IUReserveRoomService, FWardRoomState[]>(c => c.GetForwardRoomStateData(beginDate, roomType)) ?? new FWardRoomState[0];
        }

        /// <summary>
        /// 登录：服务核对账号密码并以 sessionId 建立会话；成功后以后的调用都带上该会话号
        /// </summary>
        public static THUser VerifySuccess(string sessionId, string loginName, string password)
        {
            // This login call still sends any earlier session id as its header; the new id travels
            // only as an argument.
            var user = User<IUUserService, THUser>(c => c.VerifySuccess(sessionId, loginName, password));
            if (user != null)
            {
                // A null user leaves the previous SessionId untouched rather than clearing it.
                ServiceChannel.SessionId = sessionId;
            }
            return user;
        }

        public static string ZhongHuiOrderAuditing(IEnumerable<TUOrder> orders, TUReserve reserve, IEnumerable<TUReserveRoom> reserveRooms, string residType, Orderstatus orderStatus = default(Orderstatus))
        {
            // The arrays are built before the call, so each sequence is enumerated once and
            // outside the channel. A null sequence stays null.
            var userOrders = orders == null ? null : orders.ToArray();
            var rooms = reserveRooms == null ? null : reserveRooms.ToArray();
            return User<ICheckInService, string>(c => c.ZhongHuiOrderAuditing(userOrders, reserve, rooms, residType, orderStatus));
        }

        public static string UpdateorAddUMedi(TUMedi medi, IEnumerable<TUMedRakeBack> rakeBacks = null)
        {
            // When rakeBacks is omitted, the service receives null.
            var list = rakeBacks == null ? null : rakeBacks.ToArray();
            return User<IUnitMediService, string>(c => c.UpdateorAddUMedi(medi, list));
        }

        public static string UpdateorAddUProtocolUnit(TUProtocolUnit unit, IEnumerable<TUProtocolPrice> prices = null)
        {
            var list = prices == null ? null : prices.ToArray();
            return User<IUnitMediService, string>(c => c.UpdateorAddUProtocolUnit(unit, list));
        }

        /// <summary>
        /// 协议单位分页；isLink 为真时查连锁（LS_）数据
        /// </summary>
        public static DataPage<TUProtocolUnit> SearchUProtocolUnitPage(TUProtocolUnit unit, PageUtil pageUtil, bool isLink)
        {
            // Both operations return the same page type, and isLink only chooses which one runs.
            var page = User<IUnitMediService, PageOfTUProtocolUnitn3ZdZiqW>(c => isLink ? c.LS_SearchUProtocolUnitPage(unit, pageUtil) : c.SearchUProtocolUnitPage(unit, pageUtil));
            return DataPage<TUProtocolUnit>.From(page);
        }

        public static DataPage<TUTeamModel> SearchUTeamPage(TUTeam team, PageUtil pageUtil)
        {
            var page = User<IUTeamService, PageOfTUTeamn3ZdZiqW>(c => c.SearchUTeamPage(team, pageUtil));
            // Items that are neither TUTeamModel nor rows are copied by property name in
            // DataPage.Item.
            return DataPage<TUTeamModel>.From(page);
        }

        public static bool SaveGuestsGoodsInfo(TUGuestsGoodsManagement goods)
        {
            return User<IUGuestsGoodsManagementService, bool>(c => c.SaveUGuestsGoodsManagement(goods));
        }

        /// <summary>
        /// 修改寄存物品：界面模型的同名字段写入契约后保存
        /// </summary>
        public static bool UpdateUGuestsGoods(TUGuestsGoodsManagement goods, GuestsGoodsManagementModel model)
        {
            // There are three cases. With no model, goods is sent as given. With no goods, a new
            // contract is built from the model through Rows.Copy, with conversion. With both, the
            // model's same-named values are written into the caller's goods object itself.
            var item = model == null ? goods : goods == null ? Rows.Copy<TUGuestsGoodsManagement>(model) : CopyInto(model, goods);
            return User<IUGuestsGoodsManagementService, bool>(c => c.UpdateUGuestsGoodsManagement(item));
        }

        private static T CopyInto<T>(object source, T target)
        {
            foreach (var p in source.GetType().GetProperties())
            {
                var t = target.GetType().GetProperty(p.Name);
                // Unlike Rows.Copy, there is no conversion: a value is copied only when its type
                // is assignable, and null values do overwrite the target.
                if (t != null && p.CanRead && t.CanWrite && p.GetIndexParameters().Length == 0 && t.GetIndexParameters().Length == 0 && t.PropertyType.IsAssignableFrom(p.PropertyType))
                {
                    t.SetValue(target, p.GetValue(source, null), null);
                }
            }
            return target;
        }

        public static ObservableCollection<UnitAccountModel> QueryUMedi(TUMedi medi)
        {
            // Rows.ToCollection turns a null reply into an empty collection.
            return Rows.ToCollection<UnitAccountModel>(User<IUnitMediService, Dictionary<object, object>[]>(c => c.QueryUMedi(medi)));
        }

        public static ObservableCollection<UnitFateModel> SearchUProtocolUnitFeat(TUProtocolUnit unit)
        {
            return Rows.ToCollection<UnitFateModel>(User<IUnitMediService, Dictionary<object, object>[]>(c => c.QueryUProtocolUnitFeat(unit)));
        }

        public static DataPage<MedRakeBackModel> QueryUMedRakeBackPage(Dictionary<object, object> condition, PageUtil pageUtil)
        {
            return DataPage<MedRakeBackModel>.From(User<IUMedRakeBackService, PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj>(c => c.QueryUMedRakeBackPage(condition, pageUtil)));
        }

        public static ObservableCollection<MemberClient> QueryUMember(TUMember member)
        {
            return Rows.ToCollection<MemberClient>(User<IUMemberService, Dictionary<object, object>[]>(c => c.QueryUMember(member)));
        }

        /// <summary>
        /// 会员及其客人资料（会员查询的行带客人字段）
        /// </summary>
        public static ObservableCollection<MemberAndGuest> QueryUMemberAndGuest(TUMember member)
        {
            // This is the same operation as QueryUMember, mapped to MemberAndGuest instead.
            // Columns reach TuMember and TuGuest only through Rows.To's second pass, and only when
            // those types pass its contract test.
            return Rows.ToCollection<MemberAndGuest>(User<IUMemberService, Dictionary<object, object>[]>(c => c.QueryUMember(member)));
        }

        public static DataPage<MemberAndGuest> QueryUMemberList(TUMember member, PageUtil pageUtil)
        {
            return DataPage<MemberAndGuest>.From(User<IUMemberService, PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj>(c => c.QueryUMemberList(member, pageUtil)));
        }

        public static ObservableCollection<AccountsOrder> QueryUOrder(TUOrder order)
        {
            return Rows.ToCollection<AccountsOrder>(User<IUOrderService, Dictionary<object, object>[]>(c => c.QueryUOrder(order)));
        }

        /// <summary>
        /// 客人余额查询（在住订单分页）
        /// </summary>
        public static DataPage<AccountsOrder> QueryUGuestBalanceInquiry(TUOrder order, PageUtil pageUtil)
        {
            return DataPage<AccountsOrder>.From(User<IUOrderService, PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj>(c => c.QueryUOrderAcc(order, pageUtil)));
        }

        public static ObservableCollection<OrderRelaModel> SearchAllOrderRela(TUOrder order)
        {
            return Rows.ToCollection<OrderRelaModel>(User<IUOrderService, Dictionary<object, object>[]>(c => c.SearchAllOrderRela(order)));
        }

        public static DataPage<OrderRelaModel> QueryUOrderRelaPage(TUOrderRela orderRela, PageUtil pageUtil = null)
        {
            // A null pageUtil is passed to the service unchanged.
            return DataPage<OrderRelaModel>.From(User<IUOrderRelaService, PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj>(c => c.QueryUOrderRela(orderRela, pageUtil)));
        }

        public static DataPage<OrderRelaModel> QueryUOrderRelaAccPage(TUOrderRela orderRela, PageUtil pageUtil)
        {
            // The third argument is always sent as null.
            return DataPage<OrderRelaModel>.From(User<IUOrderRelaService, PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj>(c => c.QueryUOrderRelaAcc(orderRela, pageUtil, null)));
        }

        public static DataPage<OrderQueryModel> QueryAllTUOrderRelaPage(TUOrderRela orderRela, PageUtil pageUtil)
        {
            return DataPage<OrderQueryModel>.From(User<IUOrderRelaService, PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj>(c => c.QueryAllTUOrderRela(orderRela, pageUtil)));
        }

        public static DataPage<CheckinFeatModel> QueryCheckinFeatPage(TUOrderRela orderRela, PageUtil pageUtil)
        {
            return DataPage<CheckinFeatModel>.From(User<IUOrderRelaService, PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj>(c => c.QueryCheckinFeat(orderRela, pageUtil)));
        }

        public static ObservableCollection<Accounts> SearchOtherAccountDetail(TUOrderRela orderRela)
        {
            return Rows.ToCollection<Accounts>(User<IUOrderRelaService, Dictionary<object, object>[]>(c => c.SearchUAccountOtherDeatil(orderRela)));
        }

        public static DataPage<DestineManagementBusModel> QueryUReservePage(TUReserve reserve, PageUtil pageUtil)
        {
            Dictionary<object, object>[] rooms = null;
            // The room rows are fetched but discarded.
            return QueryUReservePage(reserve, pageUtil, ref rooms);
        }

        /// <summary>
        /// 预订单分页，rooms 返回这些预订的房间行
        /// </summary>
        public static DataPage<DestineManagementBusModel> QueryUReservePage(TUReserve reserve, PageUtil pageUtil, ref Dictionary<object, object>[] rooms)
        {
            // A ref parameter cannot be used inside a lambda, so the out value lands in this
            // captured local and is copied to rooms afterwards. If the call throws, rooms keeps
            // its old value.
            Dictionary<object, object>[] roomRows = null;
            var page = User<IUReserveService, PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj>(c => c.QueryUReservePage(out roomRows, reserve, pageUtil));
            rooms = roomRows;
            return DataPage<DestineManagementBusModel>.From(page);
        }

        public static ObservableCollection<ResserveRoomModel> SearchUReserveRoom(TUReserveRoom reserveRoom)
        {
            return Rows.ToCollection<ResserveRoomModel>(User<IUReserveRoomService, Dictionary<object, object>[]>(c => c.SearchUReserveRoom(reserveRoom)));
        }

        public static ObservableCollection<ResserveRoomModel> SelectDestineRoom(TUReserve reserve)
        {
            return Rows.ToCollection<ResserveRoomModel>(User<IUReserveRoomService, Dictionary<object, object>[]>(c => c.SelectDestineRoom(reserve)));
        }

        public static DataPage<DestineRoomModel> SelectDestineRoomInfo(Dictionary<object, object> condition, PageUtil pageUtil)
        {
            // DestineRoomModel._ReserveRoom is filled from "_" columns when its type qualifies as
            // a contract.
            return DataPage<DestineRoomModel>.From(User<IUReserveRoomService, PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj>(c => c.SelectDestineRoomInfo(condition, pageUtil)));
        }
    }
}
