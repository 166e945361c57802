/*
 * Calls paged and row-returning UserService operations through the shared helper. Page contracts
 * go to DataPage.From, which passes items that are already the right type through unchanged. Row
 * arrays go to Rows.ToCollection, where each column is matched to a property by name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Model.HotelService;
using Model.UserModels;
using Model.UserService;

namespace Model.ServiceConnect
{
    /// <summary>
    /// 用户服务中返回 Hashtable 行或分页契约的操作：转为调用方使用的客户端模型与 DataPage
    /// </summary>
    public static partial class UserConnect
    {
        public static DataPage<TUGuest> SearchUGuestPage(TUGuest uGuest, PageUtil pageUtil)
        {
            // The items are already TUGuest, so DataPage.Item passes them through as they are.
            return DataPage<TUGuest>.From(User<IUGuestService, PageOfTUGuestn3ZdZiqW>(c => c.SearchUGuestPage(uGuest, pageUtil)));
        }

        /// <summary>
        /// 会员类型 + 房型的房价（行的列即房价契约的字段）
        /// </summary>
        public static ObservableCollection<TURoomPrice> QueryURoomPrice(TURoomPrice uRoomPrice)
        {
            // The contract itself is the target, so each column must match one of its properties
            // as "_" plus the column, the column itself, or its Pascal form.
            return Rows.ToCollection<TURoomPrice>(User<IURoomPriceService, Dictionary<object, object>[]>(c => c.QueryURoomPrice(uRoomPrice)));
        }

        /// <summary>
        /// 操作员查询（每行为操作员各列）
        /// </summary>
        public static ObservableCollection<HUser> QueryHUserLogin(THUser hUser)
        {
            // Each row becomes one HUser, and a null reply gives an empty collection.
            return Rows.ToCollection<HUser>(User<IUUserService, Dictionary<object, object>[]>(c => c.QueryHUserLogin(hUser)));
        }

        public static DataPage<TUBreakfastVoucher> SearchBreakfastVoucherPage(TUBreakfastVoucher BreakfastVoucherModel, PageUtil page)
        {
            return DataPage<TUBreakfastVoucher>.From(User<IUBreakfastVoucherService, PageOfTUBreakfastVouchern3ZdZiqW>(c => c.SearchBreakfastVoucherPage(BreakfastVoucherModel, page)));
        }

        public static DataPage<TUCheckInLog> SearchUCheckInLog(TUCheckInLog uCheckInLog, PageUtil pageUtil)
        {
            return DataPage<TUCheckInLog>.From(User<IUCheckInLogService, PageOfTUCheckInLogn3ZdZiqW>(c => c.SearchUCheckInLog(uCheckInLog, pageUtil)));
        }

        public static DataPage<TUReserve> SearchUReservePage(TUReserve uReserve, PageUtil pageUtil)
        {
            return DataPage<TUReserve>.From(User<IUReserveService, PageOfTUReserven3ZdZiqW>(c => c.SearchUReservePage(uReserve, pageUtil)));
        }

        /// <summary>
        /// 预订单及其房间（分页）；roomState 为房间状态条件
        /// </summary>
        public static DataPage<DestineManagementBusModel> QueryUReserveAndRoom(TUReserve uReserve, PageUtil pageUtil, string roomState)
        {
            // roomState is sent as given, and the reply's items are mapped to
            // DestineManagementBusModel.
            return DataPage<DestineManagementBusModel>.From(User<IUReserveService, PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj>(c => c.QueryUReserveAndRoom(uReserve, pageUtil, roomState)));
        }
    }
}
