/*
 * Groups the rooms of one building floor for the room-state view. It holds a building title, a
 * floor title, a combined Title, the floor's list of RoomMinStateModel items and a column count.
 * Setters store their field and raise a notice for their own name. Title is the exception, since
 * it is recomputed from the two parts on every read.
 */
using System;
using System.Collections.ObjectModel;
using Model;

namespace RoomManager.Bussiness
{
    [Serializable]
    public class RoomStateModel : ModelsBase
    {
        private string _title;
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get
            {
                // Rebuilt on every read, so any value given to the setter is overwritten at the
                // next read. Example: "B1" and "F3" give "B1F3", and a null part counts as empty.
                // Changing BuildingTitle or FloorTitle raises no "Title" notice, so a bound Title
                // refreshes only when "Title" is raised.
                _title = _BuildingTitle + _FloorTitle;
                return  _title;
            }
            set
            {
                _title = value;
                RaisePropertyChanged("Title");
            }
        }
        private string _BuildingTitle;
        /// <summary>
        /// 楼栋标题
        /// </summary>
        public string BuildingTitle
        {
            get
            {
                return _BuildingTitle ;
            }
            set
            {
                _BuildingTitle = value;
                RaisePropertyChanged("BuildingTitle");
            }
        }
        private string _FloorTitle;
        /// <summary>
        /// 楼层标题
        /// </summary>
        public string FloorTitle
        {
            get
            {
                return _FloorTitle ;
            }
            set
            {
                _FloorTitle = value;
                RaisePropertyChanged("FloorTitle");
            }
        }

        private ObservableCollection<RoomMinStateModel> _rmodellist;
        /// <summary>
        /// 房间状态模型列表
        /// </summary>
        public ObservableCollection<RoomMinStateModel> RModelList
        {
            get
            {
                // Created on first read, so the room list is never null. Creating it raises no
                // notice.
                if (_rmodellist == null)
                {
                    _rmodellist = new ObservableCollection<RoomMinStateModel>();
                }
                return _rmodellist;
            }
            set
            {
                _rmodellist = value;
                RaisePropertyChanged("RModelList");
            }
        }


        /// <summary>
        /// Defaults to 0. It is exposed as _ColumnCount, with that underscore name also used in its
        /// notice.
        /// </summary>
        int columncount;
        /// <summary>
        /// 列数
        /// </summary>
        public int _ColumnCount
        {
            get
            {
                return columncount;
            }
            set
            {
                columncount = value;
                RaisePropertyChanged("_ColumnCount");
            }
        }

    }
}
