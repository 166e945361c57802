/*
 * Bindable model for one room tile in the room-state view. It pairs the room record (TRRoom) and
 * its check-in order (TUOrder) with display names for the building, floor and room type. It also
 * holds layout values (restored width and height, column count) and selection and visibility
 * flags. Every setter stores its field and raises a change notice under the property's own name.
 */
using Model;
using Model.RoomService;
using Model.UserService;

namespace RoomManager.Bussiness
{
    public class RoomModel : ModelsBase
    {
        #region 属性

        /// <summary>
        /// Defaults to true, so a newly created room model counts as checked until something clears
        /// it.
        /// </summary>
        private bool _IsCheck=true;
        /// <summary>
        /// 选择状态

        /// </summary>
        public bool IsCheck
        {
            get
            {
                return _IsCheck;
            }
            set
            {
                _IsCheck = value;
                RaisePropertyChanged("IsCheck");
            }
        }

        private TRRoom _room;
        /// <summary>
        /// 房间信息
        /// </summary>
        public TRRoom Room
        {
            get
            {
                // Never returns null. The first read creates an empty TRRoom without raising a
                // notice. Setting null makes the next read create a fresh empty record.
                if (_room == null)
                {
                    _room = new TRRoom();
                }
                return _room;
            }
            set
            {
                _room = value;
                RaisePropertyChanged("Room");
            }
        }

        private TUOrder _order;
        /// <summary>
        /// 入住房间信息
        /// </summary>
        public TUOrder Order
        {
            get
            {
                // Same lazy rule as Room, so a room with no check-in still exposes an empty
                // TUOrder. Bindings into its fields don't fail, but callers cannot test Order for
                // null to find empty rooms.
                if (_order == null)
                {
                    _order = new TUOrder();
                }
                return _order;
            }
            set
            {
                _order = value;
                RaisePropertyChanged("Order");
            }
        }

        private string _buildname;
        /// <summary>
        /// 楼栋名称
        /// </summary>
        public string BuildName
        {
            get
            {
                return _buildname;
            }
            set
            {
                _buildname = value;
                RaisePropertyChanged("BuildName");
            }
        }

        private string _floorname;
        /// <summary>
        /// 楼层名称
        /// </summary>
        public string FloorName
        {
            get
            {
                return _floorname;
            }
            set
            {
                _floorname = value;
                RaisePropertyChanged("FloorName");
            }
        }

        private string _roomtypename;
        /// <summary>
        /// 房型名称
        /// </summary>
        public string RoomTypeName
        {
            get
            {
                return _roomtypename;
            }
            set
            {
                _roomtypename = value;
                RaisePropertyChanged("RoomTypeName");
            }
        }

        /// <summary>
        /// Plain double, 0 until set. The setter does no range check.
        /// </summary>
        private double _restoredheight;
        /// <summary>
        /// 恢复的高
        /// </summary>
        public double RestoredHeight
        {
            get { return _restoredheight; }
            set
            {
                _restoredheight = value;
                RaisePropertyChanged("RestoredHeight");
            }
        }

        private double _restoredwidth;
        /// <summary>
        /// 恢复的宽
        /// </summary>
        public double RestoredWidth
        {
            get { return _restoredwidth; }
            set
            {
                _restoredwidth = value;
                RaisePropertyChanged("RestoredWidth");
            }
        }

        /// <summary>
        /// The field is spelled _colunmcount, but the property and its notice use ColumnCount. It
        /// defaults to 0.
        /// </summary>
        private int _colunmcount;
        /// <summary>
        /// 房态图列
        /// </summary>
        public int ColumnCount
        {
            get { return _colunmcount; }
            set
            {
                _colunmcount = value;
                RaisePropertyChanged("ColumnCount");
            }
        }

        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        private bool _visibility;
        /// <summary>
        /// 是否可见
        /// </summary>
        public bool IsVisibility
        {
            get
            {
                return _visibility;
            }
            set
            {
                _visibility = value;
                RaisePropertyChanged("IsVisibility");
            }
        }

        #endregion

    }
}
