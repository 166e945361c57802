/*
 * Schedules maintenance for a batch of rooms. The view binds the date range, reason and dirty
 * flag. ExecOkBtn checks the dates, then saves one TRRepairPlan per room through
 * RoomConnect.SaveRRepairPlan and refreshes the state of each room that saved. Failures are shown
 * per room with CustomShowMessage; on full success, and on cancel, the string 关闭批量维修窗口 is
 * broadcast through the MVVM Light Messenger.
 */
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.RoomModels;
using Model.RoomService;
using Model.ServiceConnect;
using System;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Messaging;
using Common;
using Common.Event;
using Common.ViewModelBase;
namespace RoomManager.ViewModel
{
    class BatchRepairRoomWndViewModel : BaseViewModel
    {
        public BatchRepairRoomWndViewModel(ObservableCollection<RoomManageInfoModel> modelList)
        {
            RepairRoomList = modelList;
        }

        private ObservableCollection<RoomManageInfoModel> _repairRoomList;
        //维修房间的集合
        public ObservableCollection<RoomManageInfoModel> RepairRoomList { get { return _repairRoomList; } set { _repairRoomList = value; RaisePropertyChanged("RepairRoomList"); } }

        /// <summary>
        /// Both dates start at the moment the view model is created, time of day included.
        /// </summary>
        private DateTime _repairBeginDate = DateTime.Now;
        //维修开始日期
        public DateTime RepairBeginDate { get { return _repairBeginDate; } set { _repairBeginDate = value; RaisePropertyChanged("RepairBeginDate"); } }

        private DateTime _repairEndDate = DateTime.Now;
        //维修截止日期
        public DateTime RepairEndDate { get { return _repairEndDate; } set { _repairEndDate = value; RaisePropertyChanged("RepairEndDate"); } }

        private string _repairReason;
        //维修原因
        public string RepairReason { get { return _repairReason; } set { _repairReason = value; RaisePropertyChanged("RepairReason"); } }

        private bool _isSetDirty=true;
        //是否设置为脏房
        public bool IsSetDirty { get { return _isSetDirty; } set { _isSetDirty = value; RaisePropertyChanged("IsSetDirty"); } }

        private string _repairBeginDateError;
        //开始日期验证信息
        public string RepairBeginDateError { get { return _repairBeginDateError; } set { _repairBeginDateError = value; RaisePropertyChanged("RepairBeginDateError"); } }

        private string _repairEndDateError;

        public string RepairEndDateError { get { return _repairEndDateError; } set { _repairEndDateError = value; RaisePropertyChanged("RepairEndDateError"); } }

        //保存按钮
        public DelegateCommand OkBtnCommand
        {
            get
            {
                return new DelegateCommand(ExecOkBtn, CanExecOkBtn);
            }
        }

        private void ExecOkBtn()
        {
            //添加日期验证：开始日期必须不能早于当日
            if (RepairBeginDate.Date.CompareTo(DateTime.Now.Date) < 0)
            {
                RepairBeginDateError = "不能早于今天！";
                return;
            }
            //结束日期必须不能早于开始日期
            if (RepairEndDate.Date.CompareTo(RepairBeginDate.Date) < 0)
            {
                RepairEndDateError = "不能早于起始日期";
                return;
            }
            //如果开始日期是当日但没有维修，维修时间已当时修改系统时间存入数据库
            if (DateTime.Now.Date != RepairBeginDate.Date)
            {
                // A future start loses its time part and begins at midnight, while a start today
                // keeps the current time. Example: tomorrow at 15:20 becomes tomorrow at 00:00.
                RepairBeginDate = RepairBeginDate.Date;
            }
            bool flag = false;
            foreach (var room in RepairRoomList)
            {
                //构造基实体
                var tr = new TRRepairPlan();
                //房间
                tr._room_id = (int)room.RoomID;
                tr._room_code = room.RoomCode;
                //起始时间
                tr._start_time = RepairBeginDate;
                //结束日期加1并对其减少1秒
                tr._end_time = RepairEndDate.Date.AddDays(1).AddSeconds(-1);
                //原因
                tr._content = RepairReason;
                //是否预维修计划
                tr._type = 1;
                //操作员
                tr._begin_op = Common.User.GetUser()._user_id;
                //如果开始日期是当日，则设置state为3
                tr._state = RepairBeginDate.Date.CompareTo(System.DateTime.Now.Date) == 0 ? 3 : 0;
                tr._is_set_dirty = IsSetDirty ? 1 : 0;
                var ins = RoomConnect.SaveRRepairPlan(tr);
                if (!ins.Equals(Constants.SUCCESS))
                {
                    flag = true;
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = room.RoomNo + "房间维修失败！" });
                }
                else if (ins.Equals(Constants.SUCCESS))
                {
                    // Only rooms whose plan saved are refreshed.
                    Common.MessageEx.RefreshRoomStateEx(room.RoomCode);
                }
            }
            // Any failure keeps the window open. RepairRoomList is not trimmed, so pressing OK
            // again submits every room again, including those already saved.
            if (!flag)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "选中房间全部设置维修成功！" });
                //关闭窗口
                Messenger.Default.Send<string>("关闭批量维修窗口");
            }
        }

        private bool CanExecOkBtn()
        {
            return true;
        }

        //取消按钮
        public DelegateCommand CancelBtnCommand
        {
            get
            {
                return new DelegateCommand(ExecCancelBtn, CanExecCancelBtn);
            }
        }

        private void ExecCancelBtn()
        {
            //关闭窗口
            Messenger.Default.Send<string>("关闭批量维修窗口");
        }

        private bool CanExecCancelBtn()
        {
            return true;
        }
    }
}
