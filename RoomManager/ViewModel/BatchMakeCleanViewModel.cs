/*
 * Marks a batch of selected rooms clean. Construction loads the non-forbidden users of the current
 * hotel as cleaner choices, defaulting to the current user. ExecOk then re-reads each room's live
 * state, maps it to its clean counterpart, calls RoomConnect.MakeCleanRoom with the chosen
 * cleaner, updates each successful room and removes handled rooms from RoomList. Per-room
 * failures, the all-success notice and the close request all go to the BatchMakeClean window as
 * NotificationMessages through the MVVM Light Messenger.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.HotelService;
using Model.RoomService;
using Model.RoomModels;
using Model.ServiceConnect;
using Model.UserService;

namespace RoomManager.ViewModel
{
    public class BatchMakeCleanViewModel : Common.ViewModelBase.BaseViewModel
    {
        //房间列表
        public ObservableCollection<RoomManageInfoModel> RoomList { get { return _RoomList; } set { _RoomList = value; RaisePropertyChanged("RoomList"); } }
        private ObservableCollection<RoomManageInfoModel> _RoomList = new ObservableCollection<RoomManageInfoModel>();
        //构造函数初始化
        public BatchMakeCleanViewModel(ObservableCollection<RoomManageInfoModel> roomManageInfoList)
        {
            // RoomList is given this same collection object, so rooms removed in ExecOk also
            // disappear from the caller's collection.
            _roomManageInfoList = roomManageInfoList;
            Init();
        }
        //初始化信息
        private void Init()
        {
            var currentUser = ((Model.HotelService.THUser)Common.User.GetUser());
            // Cleaner choices are the non-forbidden users of the current user's hotel. The current
            // user is preselected, and SelectedCleanPerson stays null when that user is not in the
            // list.
            CleanPersonList = UserConnect.QueryHUserLogin(
                 new Model.HotelService.THUser { _forbidden = 0, _hotel_code = currentUser._hotel_code });
            SelectedCleanPerson = CleanPersonList.FirstOrDefault(x => x._user_id == Common.User.GetUser()._user_id);
            RoomList = _roomManageInfoList;
        }
        //清洁人员列表
        public ObservableCollection<HUser> CleanPersonList { get { return _CleanPersonList; } set { _CleanPersonList = value; RaisePropertyChanged("CleanPersonList"); } }
        private ObservableCollection<HUser> _CleanPersonList;
        //选中的清洁人员
        public HUser SelectedCleanPerson { get { return _SelectedCleanPerson; } set { _SelectedCleanPerson = value; RaisePropertyChanged("SelectedCleanPerson"); } }
        private HUser _SelectedCleanPerson;
        
        private ObservableCollection<RoomManageInfoModel> _roomManageInfoList;
        //确定按钮
        public DelegateCommand OkCommand
        {
            get
            {
                return new DelegateCommand(ExecOk, CanExecOk);
            }
        }

        private void ExecOk()
        {
            bool flag = false;
            List<RoomManageInfoModel> finishList = new List<RoomManageInfoModel>();
            foreach (var x in RoomList)
            {
                // The state is read again from the server instead of from x.RoomState, so a room
                // changed elsewhere since it was listed is caught; First throws if the query
                // returns no room.
                var roomState = Model.ServiceConnect.RoomConnect.SearchRRooms(new TRRoom { _room_code = x.RoomCode }).First()._room_state_code;
                var stateCode = roomState;
                // VD and OO become VC, and OD becomes OC; any other state is left as it is, which
                // marks the room as not cleanable.
                if (roomState.Equals(Common.Constants.VD))
                {
                    stateCode = Common.Constants.VC;
                }
                else if (roomState.Equals(Common.Constants.OD))
                {
                    stateCode = Common.Constants.OC;
                }
                else if (roomState.Equals(Common.Constants.OO))
                {
                    stateCode = Common.Constants.VC;
                }
                // Example: a room already in VC maps to itself, is reported as changed and still
                // joins finishList, so it leaves RoomList without a service call.
                if (stateCode == roomState)
                {
                    finishList.Add(x);
                    Messenger.Default.Send<NotificationMessage, ChildWindow.BatchMakeClean>(new NotificationMessage(x.RoomNo + "房间状态已改变,置净失败！"));
                    flag = true;
                    continue;
                }
                var tr = new TRRoom() { _id = x.RoomID, _room_code = x.RoomCode, _room_state_code = stateCode };
                // An empty name is sent when no cleaner is selected.
                string result = Model.ServiceConnect.RoomConnect.MakeCleanRoom(tr, (SelectedCleanPerson == null ? "" : SelectedCleanPerson._name));
                if (result.Equals(Common.Constants.SUCCESS))
                {
                    finishList.Add(x);
                    if (stateCode != null)
                    {
                        x.RoomState = stateCode;
                        x.RoomStateTitle = StateCode2Name(stateCode);
                    }
                    Common.MessageEx.RefreshRoomStateEx(x.RoomCode);
                }
                else
                {
                    // A service failure keeps the room in RoomList so it can be retried.
                    flag = true;
                    Messenger.Default.Send<NotificationMessage, ChildWindow.BatchMakeClean>(new NotificationMessage(x.RoomNo + "房间置净失败！"));
                }
            }
            if (!flag)
            {
                Messenger.Default.Send<NotificationMessage, ChildWindow.BatchMakeClean>(new NotificationMessage("选中房间全部置净成功"));
            }
            // Removal waits until the loop ends, because changing RoomList while foreach
            // enumerates it would throw.
            finishList.ForEach(x => RoomList.Remove(x));
        }

        private bool CanExecOk()
        {
            return true;
        }

        //取消按钮
        public DelegateCommand CancelCommand
        {
            get
            {
                return new DelegateCommand(ExecCancel, CanExecCancel);
            }
        }

        private void ExecCancel()
        {
            Messenger.Default.Send<NotificationMessage, ChildWindow.BatchMakeClean>(new NotificationMessage("关闭窗口"));
        }

        private bool CanExecCancel()
        {
            return true;
        }

        /// <summary>
        /// Maps a state code to its display label; for example, "OC" gives 住净. Unknown codes and
        /// null give an empty string.
        /// </summary>
        private string StateCode2Name(string p)
        {
            string retString = string.Empty;
            switch (p)
            {
                case "VC":
                    retString = "空净";
                    break;
                case "VD":
                    retString = "空脏";
                    break;
                case "OC":
                    retString = "住净";
                    break;
                case "OD":
                    retString = "住脏";
                    break;
                case "OO":
                    retString = "维修";
                    break;
                case "OS":
                    retString = "锁房";
                    break;
            }
            return retString;
        }
    }
}
