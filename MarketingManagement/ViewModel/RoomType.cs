/*
 * Holds bindable data for one room type: the TRRoomType itself, a decimal price, a list of
 * event_pattern choices with the chosen one, a THEventRoomPrice record and a check flag.
 * event_pattern is a plain id and name pair with change notification. Every setter raises
 * PropertyChanged without comparing old and new values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using Model.RoomService;
using Model;
using Model.ServiceConnect;
using Model.HotelService;

namespace MarketingManagement.ViewModel
{
    public class RoomType : Common.ViewModelBase.BaseViewModel
    {

        #region == 属性 ==

        /// <summary>
        /// 房型
        /// </summary>
        private Model.RoomService.TRRoomType trroomtype;
        public Model.RoomService.TRRoomType Trroomtype
        {
            get { return trroomtype; }

            set
            {
                trroomtype = value;
                RaisePropertyChanged("Trroomtype");
            }
        }
        /// <summary>
        /// Starts as an empty list rather than null. Because it is a List, adding or removing items
        /// raises no notification; only replacing the whole list does.
        /// </summary>
        private List<event_pattern> _EventPatternList = new List<event_pattern>();
        /// <summary>
        /// 事件模式
        /// </summary>
        public List<event_pattern> EventPatternList
        {
            get { return _EventPatternList; }
            set
            {
                _EventPatternList = value;
                RaisePropertyChanged("EventPatternList");
            }
        }

        /// <summary>
        /// Defaults to 0 until set.
        /// </summary>
        private decimal _ValuePrice;
        /// <summary>
        /// 价格
        /// </summary>
        public decimal ValuePrice
        {
            get { return _ValuePrice; }
            set
            {
                _ValuePrice = value;
                RaisePropertyChanged("ValuePrice");
            }
        }

        /// <summary>
        /// Nothing here ties it to EventPatternList, so any instance, or null, can be assigned.
        /// </summary>
        private event_pattern _SelectEventPattern;
        /// <summary>
        /// 选择的触发模式
        /// </summary>
        public event_pattern SelectEventPattern
        {
            get { return _SelectEventPattern; }
            set
            {
                _SelectEventPattern = value;
                RaisePropertyChanged("SelectEventPattern");
            }
        }
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private THEventRoomPrice _THEventRoomPrice;
        /// <summary>
        /// 活动房型价格
        /// </summary>
        public THEventRoomPrice THEventRoomPrice
        {
            get { return _THEventRoomPrice; }
            set
            {
                _THEventRoomPrice = value;
                RaisePropertyChanged("THEventRoomPrice");
            }
        }

        private bool _IsCheck;
        /// <summary>
        /// Plain bindable flag, false by default.
        /// </summary>
        public bool IsCheck
        {
            get { return _IsCheck; }
            set
            {
                _IsCheck = value;
                RaisePropertyChanged("IsCheck");
            }
        }


        #endregion
    }
    public class event_pattern : Common.ViewModelBase.BaseViewModel
    {
        /// <summary>
        /// Defaults to 0, and the name defaults to null, until set.
        /// </summary>
        private int event_pattern_id;
        /// <summary>
        /// 模式id
        /// </summary>
        public int Event_pattern_id
        {
            get { return event_pattern_id; }

            set
            {
                event_pattern_id = value;
                RaisePropertyChanged("Event_pattern_id");
            }
        }
        private string event_pattern_name;
        /// <summary>
        /// 模式名称
        /// </summary>
        public string Event_pattern_name
        {
            get { return event_pattern_name; }

            set
            {
                event_pattern_name = value;
                RaisePropertyChanged("Event_pattern_name");
            }
        }
    }
}
