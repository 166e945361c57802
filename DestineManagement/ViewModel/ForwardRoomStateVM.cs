/*
 * Backs a forward room-state view where the user picks either a preset date label or a calendar
 * date, plus a room type, and gets a grid of room states. The constructor runs Refresh, which
 * fills the selection lists with defaults through Init and then queries. GetForwardRoomState reads
 * the current choices and calls UserConnect.GetForwardRoomStateData. It wraps each row's Content
 * values as FWRoomModel cells and replaces _FwWardRooms through the application dispatcher,
 * raising IsBusy around the load. The preset and calendar choices clear each other, so only one of
 * them drives a query.
 */
using System;
using System.Text;
using System.Collections.ObjectModel;
using Model.RoomService;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Commands;
using Model.ServiceConnect;
using System.Windows;
using System.Windows.Threading;
using Common;
using Common.Utils;
using Model.UserModels;

namespace DestineManagement.ViewModel
{
    public class ForwardRoomStateVM : BaseViewModel
    {
        public ForwardRoomStateVM()
        {
            Refresh();
        }

        #region 绑定源属性
        /// <summary>
        /// 可选日期起点
        /// </summary>
        private DateTime _SelectableDateStart = DateTime.Now;
        public DateTime SelectableDateStart
        {
            get
            {
                return _SelectableDateStart;
            }
            set
            {
                _SelectableDateStart = value;
                base.RaisePropertyChanged("SelectableDateStart");
            }
        }
        /// <summary>
        /// 选择时间
        /// </summary>
        private ObservableCollection<string> _DateList;
        public ObservableCollection<string> DateList
        {
            get
            {
                return _DateList;
            }
            set
            {
                _DateList = value;
                base.RaisePropertyChanged("DateList");
            }
        }

        private string _SelectedDateItem;
        public string SelectedDateItem
        {
            get
            {
                return _SelectedDateItem;
            }
            set
            {
                _SelectedDateItem = value;
                base.RaisePropertyChanged("SelectedDateItem");
            }
        }

        private DateTime? _SelectedDate = null;
        /// <summary>
        /// A non-null calendar date clears the preset before querying, so GetForwardRoomState falls
        /// through to this date. Assigning null only stores the value, which Init and
        /// ExecSelectDate rely on to avoid an extra query.
        /// </summary>
        public DateTime? SelectedDate
        {
            get
            {
                return _SelectedDate;
            }
            set
            {
                _SelectedDate = value;
                if (_SelectedDate != null)
                {
                    SelectedDateItem = null;
                    GetForwardRoomState();
                }
                base.RaisePropertyChanged("SelectedDate");
            }
        }
        /// <summary>
        /// 酒店房型列表
        /// </summary>
        private ObservableCollection<TRRoomType> _RoomTypeList;
        public ObservableCollection<TRRoomType> RoomTypeList
        {
            get
            {
                return _RoomTypeList;
            }
            set
            {
                _RoomTypeList = value;
                base.RaisePropertyChanged("RoomTypeList");
            }
        }
        /// <summary>
        /// 选中的房型
        /// </summary>
        private TRRoomType _SelectedRoomTypeItem;
        public TRRoomType SelectedRoomTypeItem
        {
            get
            {
                // Defaults to RoomTypeList[0], the first placeholder added by GetRoomTypeList.
                // RoomTypeList must be set before this is read.
                if (_SelectedRoomTypeItem == null)
                {
                    _SelectedRoomTypeItem = RoomTypeList[0];
                }
                return _SelectedRoomTypeItem;
            }
            set
            {
                _SelectedRoomTypeItem = value;
                base.RaisePropertyChanged("SelectedRoomTypeItem");
            }
        }
        private ObservableCollection<ForWardRoomsModel> __FwWardRooms = new System.Collections.ObjectModel.ObservableCollection<ForWardRoomsModel>();
        public ObservableCollection<ForWardRoomsModel> _FwWardRooms
        {
            get
            {
                return __FwWardRooms;
            }
            set
            {
                __FwWardRooms = value;
                this.RaisePropertyChanged("_FwWardRooms");
            }
        }
        #endregion

        #region 绑定命令属性
        public DelegateCommand SelectDateCommand
        {
            get
            {
                // A new command is built on every read, and CanExecSelectDate always allows it.
                return new DelegateCommand(ExecSelectDate, CanExecSelectDate);
            }
        }

        /// <summary>
        /// Clearing SelectedDate (null does not query) makes the chosen preset the date
        /// GetForwardRoomState uses.
        /// </summary>
        public void ExecSelectDate()
        {
            if (SelectedDateItem != null)
            {
                SelectedDate = null;
                GetForwardRoomState();
            }
        }
        private bool CanExecSelectDate()
        {
            return true;
        }
        public DelegateCommand SelectRoomTypeCommand
        {
            get
            {
                return new DelegateCommand(ExecSelectRoomType, CanExecSelectRoomType);
            }
        }
        public void ExecSelectRoomType()
        {
            GetForwardRoomState();
        }
        private bool CanExecSelectRoomType()
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Fills each choice only while it is still empty, so later Refresh calls keep the user's
        /// current selections.
        /// </summary>
        private void Init()
        {
           if(DateList==null)
           {
               DateList = new ObservableCollection<string>()
               {
                   "今天",
                   "下周",
               };
           }
           if(SelectedDateItem==null)
           {
               SelectedDateItem = "今天";
               SelectedDate = null;
           }
           if(RoomTypeList==null)
           {
               RoomTypeList = GetRoomTypeList();
           }
           if(SelectedRoomTypeItem==null)
           {
               SelectedRoomTypeItem = RoomTypeList[0];
           }
        }
       
        /// <summary>
        /// The two title-only placeholders sit at indexes 0 and 1, ahead of the room types returned
        /// by RoomConnect.SearchRRoomType.
        /// </summary>
        private ObservableCollection<TRRoomType> GetRoomTypeList()
        {
            ObservableCollection<TRRoomType> roomTypeList = new ObservableCollection<TRRoomType>();
            roomTypeList.Add(new TRRoomType() { _room_type_title = "所有房间" });
            roomTypeList.Add(new TRRoomType() { _room_type_title = "所有房型" });
            TRRoomType[] array = RoomConnect.SearchRRoomType(new TRRoomType());
            foreach(TRRoomType item in array)
            {
                roomTypeList.Add(item);
            }
            return roomTypeList;
        }

        public void Refresh()
        {
            Init();
            GetForwardRoomState();
        }

        /// <summary>
        /// IsBusy is set before the load and cleared in the second callback passed to LoadData.
        /// </summary>
        private void GetForwardRoomState()
        {
            //查询
            this.IsBusy = true;
            AsyncLoadData async = new AsyncLoadData();
            async.LoadData(() =>
            {
                DateTime date;
                // The date is chosen in this order: the preset label, then the calendar date, then
                // the current time.
                if (this.SelectedDateItem != null)
                {
                    date = GetDateTime();
                }
                else if (this.SelectedDate != null)
                {
                    date = (DateTime)SelectedDate;
                }
                else
                {
                    date = System.DateTime.Now;
                }
                TRRoomType roomType = this.SelectedRoomTypeItem;
                // The selected type is passed through EquivelantStructureConversion into
                // Model.RoomService.TRRoomType for the service call.
                var models = UserConnect.GetForwardRoomStateData(date, EquivelantStructureConversion<TRRoomType, Model.RoomService.TRRoomType>.Convert(roomType));
                ObservableCollection<ForWardRoomsModel> rooms = new ObservableCollection<ForWardRoomsModel>();
                foreach (var fwModel in models)
                {
                    ForWardRoomsModel fwr = new ForWardRoomsModel();

                    foreach (var content in fwModel.Content)
                        fwr._FwrRooms.Add(new FWRoomModel() { _Content = content });
                    rooms.Add(fwr);
                }
                // The new collection is assigned through the application dispatcher, replacing it
                // whole so the view gets one property change.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                { _FwWardRooms = rooms; }), null);
            }, () => 
            {
                IsBusy = false;
            });
        }
        private DateTime GetDateTime()
        {
            DateTime dt = DateTime.Now;
            DateTime date = System.DateTime.Now;
            switch (SelectedDateItem)
            {
                case "今天":
                    date = dt;
                    break;
                case "下周":
                    // DayOfWeek counts Sunday as 0, so this lands on the coming Sunday: a
                    // Wednesday (3) adds 4 days and a Sunday adds 7. Any other label returns the
                    // current time.
                    date = dt.AddDays(7 - (int)dt.DayOfWeek);
                    break;
                default:
                    break;
            }
            return date;
        }
    }
}
