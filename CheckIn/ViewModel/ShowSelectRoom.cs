/*
 * Bindable models used when choosing rooms. ShowSelectRoom pairs a room type and a count with a
 * list of RoomClient items. RoomByType groups RoomClient items under a building and layer.
 * RoomClient wraps a room, its room type, a state string and selection and enable flags. Most
 * properties raise RaisePropertyChanged from ModelsBase so bound views refresh. The
 * auto-properties do not, so changing them after binding does not update the UI. Collection and
 * object getters create an empty instance on first read, so they return null only if null was
 * assigned through the setter.
 */
using System.Collections.Generic;
using System;
using System.Collections.ObjectModel;
using Model.ServiceConnect;
using Common.Event;
using Common.ViewModelBase;
using System.Windows.Controls;
using Model;
using Telerik.Windows.Controls;
using Common.ShowWindow;
using Model.UserModels;
using Model.UserService;
using Model.HotelService;
using Model.RoomService;
using PrintDocument;
using System.Windows;
using Common.Control;

namespace CheckIn.ViewModel
{
    public class ShowSelectRoom : Model.ModelsBase
    {
        /// <summary>
        /// Num is stored independently of RoomList; nothing here keeps it equal to RoomList.Count.
        /// </summary>
        private int _num;
        private ObservableCollection<RoomClient> _roomlist;

        //房间类型
        public string RoomType { get; set; }

        /// <summary>
        /// 房间数量
        /// </summary>
        public int Num
        {
            get
            {
                return _num;
            }
            set
            {
                _num = value; RaisePropertyChanged("Num");
            }
        }

        /// <summary>
        /// 房间列表
        /// </summary>
        public ObservableCollection<RoomClient> RoomList
        {
            get
            {
                // Lazily created on first read, so bindings and callers can add to it without a
                // null check.
                if (_roomlist == null)
                    _roomlist = new ObservableCollection<RoomClient>();
                return _roomlist;
            }
            set
            {
                _roomlist = value; RaisePropertyChanged("RoomList");
            }
        }

    }

    public class RoomByType : Model.ModelsBase
    {
        /// <summary>
        /// 楼栋
        /// </summary>
        public string Buliding { get; set; }
        /// <summary>
        /// 层
        /// </summary>
        public string Layer { get; set; }
        /// <summary>
        /// A plain List with no change notification. Adding or removing items after binding does
        /// not refresh the view; only assigning a new list would, and this property does not notify
        /// either.
        /// </summary>
        public List<RoomClient> RoomList { get; set; }
        public bool IsHave { get; set; }
    }

    public class RoomClient : Model.ModelsBase
    {
        private string _RState;
        /// <summary>
        /// 房间状态
        /// </summary>
        public string RState
        {
            get
            {
                return _RState;
            }
            set
            {
                _RState = value; RaisePropertyChanged("RState");
            }
        }

        private TRRoom _tRoom;

        /// <summary>
        /// 房间
        /// </summary>
        public TRRoom Room
        {
            get
            {
                // Lazily creates an empty TRRoom, so binding paths like Room.x resolve even before
                // a room is assigned.
                if (_tRoom == null)
                    _tRoom = new TRRoom();
                return _tRoom;
            }
            set
            {
                _tRoom = value; RaisePropertyChanged("Room");
            }
        }

        private bool _isCheck;

        /// <summary>
        ///是否选中
        /// </summary>
        public bool IsCheck
        {
            get
            {
                return _isCheck;
            }
            set
            {
                _isCheck = value; RaisePropertyChanged("IsCheck");
            }
        }
        private String _roomType;

        public String RoomType
        {
            get
            {
                return _roomType;
            }
            set
            {
                _roomType = value; RaisePropertyChanged("RoomType");
            }
        }

        /// <summary>
        /// Separate from the RoomType string above. This holds the full room type object, while the
        /// string property holds only a text value.
        /// </summary>
        private TRRoomType _tRoomType;

        /// <summary>
        /// 房间类型
        /// </summary>
        public TRRoomType TRoomType
        {
            get
            {
                // Same lazy pattern as Room, so TRoomType is non-null unless null is assigned
                // explicitly.
                if (_tRoomType == null)
                    _tRoomType = new TRRoomType();
                return _tRoomType;
            }
            set
            {
                _tRoomType = value; RaisePropertyChanged("TRoomType");
            }
        }

        /// <summary>
        /// Defaults to true, so every room is selectable until IsEnabled is set to false.
        /// </summary>
        private bool _isEnabled = true;
        /// <summary>
        /// 是否可以选择
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; RaisePropertyChanged("IsEnabled"); }
        }
    }
}
