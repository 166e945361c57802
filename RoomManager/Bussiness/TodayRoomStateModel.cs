/*
 * Holds one room-state summary for today's view: state, building and floor values, each paired
 * with a display title, plus the matching room numbers and their count. Every setter raises a
 * change notification under its own property name.
 */
using Model;
using System.Collections.ObjectModel;

namespace RoomManager.Bussiness
{
    public class TodayRoomStateModel : ModelsBase
    {
        private string _roomState;
        /// <summary>
        /// 房态
        /// </summary>
        public string RoomState
        {
            get { return _roomState; }
            set { _roomState = value; RaisePropertyChanged("RoomState"); }
        }
        private string _roomStateTitle;
        /// <summary>
        /// 房态标题
        /// </summary>
        public string RoomStateTitle
        {
            get { return _roomStateTitle; }
            set { _roomStateTitle = value; RaisePropertyChanged("RoomStateTitle"); }
        }
        private string _building;
        /// <summary>
        /// 楼栋
        /// </summary>
        public string Building
        {
            get { return _building; }
            set { _building = value; RaisePropertyChanged("Building"); }
        }
        private string _buildingTitle;
        /// <summary>
        /// 楼栋标题
        /// </summary>
        public string BuildingTitle
        {
            get { return _buildingTitle; }
            set { _buildingTitle = value; RaisePropertyChanged("BuildingTitle"); }
        }

        private string _floor;
        /// <summary>
        /// 楼层
        /// </summary>
        public string Floor
        {
            get { return _floor; }
            set { _floor = value; RaisePropertyChanged("Floor"); }
        }

        private string _floorTitle;
        /// <summary>
        /// 楼层标题
        /// </summary>
        public string FloorTitle
        {
            get { return _floorTitle; }
            set { _floorTitle = value; RaisePropertyChanged("FloorTitle"); }
        }

        /// <summary>
        /// Initialized at construction so the view can bind and add numbers straight away.
        /// Replacing the whole collection raises RoomNoList, while adding or removing items relies
        /// on the collection's own notifications.
        /// </summary>
        private ObservableCollection<string> _roomNoList = new ObservableCollection<string>();
        /// <summary>
        /// 满足条件的房间列表
        /// </summary>
        public ObservableCollection<string> RoomNoList
        {
            get { return _roomNoList; }
            set { _roomNoList = value; RaisePropertyChanged("RoomNoList"); }
        }

        /// <summary>
        /// Kept as a string and stored independently; nothing here computes it from RoomNoList, so
        /// callers must set both for them to agree.
        /// </summary>
        private string _roomCount;
        /// <summary>
        /// 满足条件的房间数
        /// </summary>
        public string RoomCount
        {
            get { return _roomCount; }
            set { _roomCount = value; RaisePropertyChanged("RoomCount"); }
        }
    }
}
