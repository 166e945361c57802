/*
 * Wraps room service queries for the room status board, buildings, repair plans and room state
 * logs. The private Room helper fixes the "RoomService" endpoint; LS_SearchRRoom and the repair
 * record wrappers use it too. Row arrays become client models through Rows.ToCollection, and the
 * detail queries keep only the first row. Buildings are copied into BuildingCategory objects with
 * Rows.CopyAll, and state logs come back as a DataPage.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Model.RoomService;
using Model.UserModels;

namespace Model.ServiceConnect
{
    /// <summary>
    /// 房间服务（RoomService）的组合调用
    /// </summary>
    public static partial class RoomConnect
    {
        private static TResult Room<TChannel, TResult>(System.Func<TChannel, TResult> call)
        {
            return ServiceChannel.Call<TChannel, TResult>("RoomService", call);
        }

        /// <summary>
        /// 房态图：房间及在住、预订概况
        /// </summary>
        public static ObservableCollection<RoomMinStateModel> QueryRoomOrder(TRRoom room)
        {
            return Rows.ToCollection<RoomMinStateModel>(Room<IRRoomService, Dictionary<object, object>[]>(c => c.QueryRoomOrder(room)));
        }

        /// <summary>
        /// 房间在住详情
        /// </summary>
        public static RoomMaxStateModel QueryRoomOrderInfo(TRRoom room)
        {
            var rows = Room<IRRoomService, Dictionary<object, object>[]>(c => c.QueryRoomOrderInfo(room));
            // Only the first row is mapped and any extra rows are ignored; a null or empty reply
            // passes null to Rows.To.
            return Rows.To<RoomMaxStateModel>(rows == null ? null : rows.FirstOrDefault());
        }

        /// <summary>
        /// 房间预订详情
        /// </summary>
        public static RoomMediumStateModel QueryRoomReserveInfo(TRRoom room)
        {
            var rows = Room<IRRoomService, Dictionary<object, object>[]>(c => c.QueryRoomReserveInfo(room));
            return Rows.To<RoomMediumStateModel>(rows == null ? null : rows.FirstOrDefault());
        }

        public static ObservableCollection<BuildingCategory> SearchRBuilding(TRBuilding building)
        {
            // The typed TRBuilding array is copied into BuildingCategory objects rather than
            // mapped from dictionary rows.
            return Rows.CopyAll<BuildingCategory>(Room<IRBuildingService, TRBuilding[]>(c => c.SearchRBuilding(building)));
        }

        public static string SaveRRepairPlan(TRRepairPlan plan)
        {
            return Room<IRRepairPlanService, string>(c => c.SaveRRepairPlan(plan));
        }

        public static ObservableCollection<TRRepairPlan> SearchRRepairPlan(TRRepairPlan plan)
        {
            return ServiceChannel.ToCollection(Room<IRRepairPlanService, TRRepairPlan[]>(c => c.SearchRRepairPlan(plan)));
        }

        public static DataPage<TRRoomStateLog> SearchRRoomStateLogPage(TRRoomStateLog log, PageUtil pageUtil)
        {
            var page = Room<IRRoomStateLogService, PageOfTRRoomStateLogG1akbdYz>(c => c.SearchRRoomStateLogPage(log, pageUtil));
            return DataPage<TRRoomStateLog>.From(page);
        }
    }
}
