/*
 * Names the repair states as integer values, with 全部 at -1 and the four other states numbered 0 to
 * 3.
 */
using System;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model.RoomModels;
using RoomManager.Bussiness;
using System.Windows;
using Common;
using Model.ServiceConnect;
using Model.UserService;

using Model.UserModels;

namespace RoomManager.ViewModel
{
    [Flags]
    public enum RepairState
    {
        全部 = -1,
        未开始 = 0,
        已完成 = 1,
        已取消 = 2,
        正在进行 = 3,
    }
}
