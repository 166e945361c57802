/*
 * Maps the older check-in call onto SaveCheckInNew: it settles a check-in type, forwards the
 * reservation, team, reserved rooms and guests, and reduces the response to a status string.
 */
using System;
using System.Collections.Generic;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Service.User.Impl
{
    public partial class UserService
    {
        /// <summary>
        /// 入住保存（旧契约）：入住类型按名称解析后交给 SaveCheckInNew 办理；
        /// 成功返回 Constants.SUCCESS，否则返回失败原因
        /// </summary>
        public string SaveCheckIn(TUGuest tuGuest, TUOrder tuOrder, List<TRRoom> roomList, string checkInType, TUReserve tuReserve, TUTeam tuTeam, List<THSysConstant> thSysList, List<TUReserveRoom> reserveRoomList, List<TUTogether> togetherList, List<TUCheckIn> guest, THUser user, string businesstyp)
        {
            CheckIntype type;
            // A failed case-insensitive parse, or a value at or below CheckinByTeamDestine, gets
            // an inferred type instead: a team gives Team, else a reservation with an OrderNo
            // gives XFDJ, else Ind.
            if (!Enum.TryParse(checkInType, true, out type) || type <= CheckIntype.CheckinByTeamDestine)
            {
                type = tuTeam != null ? CheckIntype.Team : tuReserve != null && !string.IsNullOrEmpty(tuReserve.OrderNo) ? CheckIntype.XFDJ : CheckIntype.Ind;
            }
            var response = SaveCheckInNew(type, tuReserve, tuTeam, reserveRoomList ?? new List<TUReserveRoom>(), guest ?? new List<TUCheckIn>());
            return response.IsSuccess ? MELREVIO.Server.Common.Constants.SUCCESS : response.Result;
        }
    }
}
