/*
 * Backs a printable room-state report. On construction it loads the hotel's building records,
 * splits them into building and floor filter options, adds five fixed room-state options, and
 * fills the report with every published room. The query command re-runs the room search with the
 * user's checked options. It keeps rooms that match a checked building, a checked floor title and
 * a checked state, and a dimension with nothing checked places no limit. Matching rooms become one
 * row per building, floor and state, with their room numbers and count, and the print command
 * sends a bound flow document to a print dialog.
 */
using Common;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.RoomService;
using Model.ServiceConnect;
using RoomManager.Bussiness;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;

namespace RoomManager.ViewModel
{
    public class RoomStatePrintViewModel : BaseViewModel,INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the hotel's building and floor records as returned by SearchRBuilding. Init fills
        /// it, and Building2Name and Floor2Name resolve codes to titles from it, so it must be
        /// loaded before any report rows are built.
        /// </summary>
        private ObservableCollection<BuildingCategory> obc = new ObservableCollection<BuildingCategory>();

        public RoomStatePrintViewModel()
        {
            // Loading here means the condition lists and an unfiltered report are ready when the
            // view binds.
            Init();
        }

        public void Init()
        {
            obc = RoomConnect.SearchRBuilding(new TRBuilding()
            {
                _hotel_code = User.GetHotel()._hotel_code
            });
            // Each record is treated as a TRBuilding. A parent code of "0" marks a top-level
            // building, and every other record is offered as a floor.
            foreach (TRBuilding item in obc)
            {

                if (item._parent_code.Equals("0"))
                {
                    // A building whose code is already listed is skipped, so a repeated Init call
                    // or duplicate records still give one option per code.
                    bool flag = false;
                    foreach (var ob in BuildingList)
                    {
                        if (ob._ConditionCode.Equals(item._code))
                        {
                            flag = true;
                        }
                    }

                    if (!flag)
                    {
                        BuildingList.Add(new ConditionsModel()
                        {
                            _ConditionCode = item._code,
                            _ConditionTitile = item._title,
                            _IsChecked = false,
                        });
                    }
                }
                else
                {
                    // Floors are de-duplicated by title rather than by code, so floors with the
                    // same title in different buildings collapse into one option. The floor filter
                    // later matches on title for this reason.
                    bool flag = false;
                    foreach (var fl in FloorList)
                    {
                        if (fl._ConditionTitile.Equals(item._title))
                        {
                            flag = true;
                        }
                    }

                    if (!flag)
                    {
                        FloorList.Add(new ConditionsModel()
                        {
                            _ConditionCode = item._code,
                            _ConditionTitile = item._title,
                            _IsChecked = false,
                        });
                    }
                }
            }

            // The state options are rebuilt from scratch on each call. "OS" has a name in
            // StateCode2Name but is not offered here.
            RoomStateList.Clear();
            RoomStateList.Add(new ConditionsModel()
            {
                _ConditionCode = Constants.VC,
                _ConditionTitile = StateCode2Name( Constants.VC),
                _IsChecked = false,
            });
            RoomStateList.Add(new ConditionsModel()
            {
                _ConditionCode = Constants.VD,
                _ConditionTitile = StateCode2Name(Constants.VD),
                _IsChecked = false,
            });
            RoomStateList.Add(new ConditionsModel()
            {
                _ConditionCode = Constants.OC,
                _ConditionTitile = StateCode2Name(Constants.OC),
                _IsChecked = false,
            });
            RoomStateList.Add(new ConditionsModel()
            {
                _ConditionCode = Constants.OD,
                _ConditionTitile = StateCode2Name(Constants.OD),
                _IsChecked = false,
            });
            RoomStateList.Add(new ConditionsModel()
            {
                _ConditionCode = Constants.OO,
                _ConditionTitile = StateCode2Name(Constants.OO),
                _IsChecked = false,
            });
            // Passing three empty lists skips all filtering, so the first report shows every
            // published room.
            GetRoomStateModelList(new ObservableCollection<ConditionsModel>(), new ObservableCollection<ConditionsModel>(), new ObservableCollection<ConditionsModel>());
        }

        private void GetRoomStateModelList(ObservableCollection<ConditionsModel> buildingList, ObservableCollection<ConditionsModel> floorList, ObservableCollection<ConditionsModel> roomStateList)
        {
            // Only rooms of the current hotel with _publish set to 1 are fetched.
            TRRoom[] List = RoomConnect.SearchRRoom(new TRRoom()
            {
                _hotel_code = User.GetHotel()._hotel_code,
                _publish = 1,
            });

            // Enumerable.OrderBy is stable, so each later sort keeps the earlier order among ties.
            // The result is ordered by state, then building, then floor.
            List<TRRoom> TRRoomList = List.OrderBy(l => l._floor)
                .OrderBy(l => l._building)
                .OrderBy(l => l._room_state_code).ToList();
            // Filtering runs only when at least one condition list has entries; empty lists, as
            // passed from Init, leave all rooms in.
            if ((buildingList.Count() != 0) || (floorList.Count() != 0) || (roomStateList.Count() != 0))
            {
                // BList collects the rooms in any checked building. If none is checked, it falls
                // back to all rooms so that this dimension does not narrow the result; the floor
                // and state lists below work the same way.
                List<TRRoom> BList = new List<TRRoom>();
                bool isBuildingChecked = false;
                foreach (var item in buildingList)
                {
                    if (item._IsChecked)
                    {
                        isBuildingChecked = true;
                        foreach (var t in TRRoomList.Where(r => r._building.Equals(item._ConditionCode)).ToList())
                        {
                            BList.Add(t);
                        }
                    }
                }

                if (isBuildingChecked == false)
                {
                    BList = TRRoomList;
                }

                List<TRRoom> FList = new List<TRRoom>();
                bool isFloorChecked = false;
                foreach (var item in floorList)
                {
                    if (item._IsChecked)
                    {
                        isFloorChecked = true;
                        // The room floor's title, not its code, is compared with the option title,
                        // so one checked title matches every floor with that title across
                        // buildings.
                        foreach (var t in TRRoomList.Where(r => Floor2Name( r._floor).Equals(item._ConditionTitile)).ToList())
                        {
                            FList.Add(t);
                        }
                    }
                }

                if (isFloorChecked == false)
                {
                    FList = TRRoomList;
                }

                List<TRRoom> RList = new List<TRRoom>();
                bool isRoomStateChecked = false;
                foreach (var item in roomStateList)
                {
                    if (item._IsChecked)
                    {
                        isRoomStateChecked = true;
                        foreach (var t in TRRoomList.Where(r => r._room_state_code.Equals(item._ConditionCode)).ToList())
                        {
                            RList.Add(t);
                        }
                    }
                }

                if (isRoomStateChecked == false)
                {
                    RList = TRRoomList;
                }

                // Intersecting the three lists keeps only rooms that pass every dimension. For
                // example, checking building B1 and state VC with no floor checked yields the VC
                // rooms in B1 on any floor. Intersect also drops duplicates.
                TRRoomList = BList.Intersect(FList).Intersect(RList).ToList();
            }

            // An empty result clears the existing bound collection instead of replacing it.
            if (TRRoomList.Count() <= 0)
            {
                RoomStateModelList.Clear();
                return;
            }

            ObservableCollection<TodayRoomStateModel> tempList = new ObservableCollection<TodayRoomStateModel>();
            // Each pass removes the row at i and then decrements it, so i is 0 on every pass. The
            // loop keeps taking the head room until the list is empty, and Count shrinks as rooms
            // are consumed.
            for (int i = 0; i < TRRoomList.Count(); i++)
            {
                TodayRoomStateModel model = new TodayRoomStateModel();
                model.RoomState = TRRoomList[i]._room_state_code;
                model.RoomStateTitle = StateCode2Name(TRRoomList[i]._room_state_code);
                model.Building = TRRoomList[i]._building;
                model.BuildingTitle = Building2Name(TRRoomList[i]._building);
                model.Floor = TRRoomList[i]._floor;
                // Both name helpers do the same lookup in obc, so the floor code resolves to its
                // record's title here.
                model.FloorTitle = Building2Name(TRRoomList[i]._floor);
                // Collects every other room with the same building, floor and state, and removes
                // each one so it cannot start its own row. The head room is skipped by the id
                // check, and j is decremented after RemoveAt so the element shifted into slot j is
                // not skipped.
                for (int j = 0; j < TRRoomList.Count(); j++)
                {
                    if (TRRoomList[j]._building.Equals(TRRoomList[i]._building) && TRRoomList[j]._floor.Equals(TRRoomList[i]._floor) && TRRoomList[j]._room_state_code.Equals(TRRoomList[i]._room_state_code))
                    {
                        if (!TRRoomList[j]._id.Equals(TRRoomList[i]._id))
                        {
                            model.RoomNoList.Add(TRRoomList[j]._room_no);
                            TRRoomList.RemoveAt(j);
                            j--;
                        }
                    }
                }
                // The head's number is added last. With rooms 101 and 102 (both B1, F1, VC) and
                // 201 (B1, F2, VC), the rows are [102, 101] with count "2" and [201] with count
                // "1".
                model.RoomNoList.Add(TRRoomList[i]._room_no);
                model.RoomCount = model.RoomNoList.Count().ToString();

                TRRoomList.RemoveAt(i);
                i--;

                tempList.Add(model);
            }

            // The new collection is assigned through the property, so the view is told the whole
            // report changed.
            RoomStateModelList = tempList;
        }

        /// <summary>
        /// Returns the title of the last record in obc whose code equals p.
        /// </summary>
        private string Building2Name(string p)
        {
            string name = string.Empty;
            name = ((TRBuilding)obc.LastOrDefault(ob => ((TRBuilding)ob)._code.Equals(p)))._title;
            return name;
        }

        private string Floor2Name(string p)
        {
            string name = string.Empty;
            name = ((TRBuilding)obc.LastOrDefault(ob => ((TRBuilding)ob)._code.Equals(p)))._title;
            return name;
        }

        /// <summary>
        /// Maps a room-state code to its display name; a code not listed yields an empty string.
        /// </summary>
        private string StateCode2Name(string p)
        {
            string name = string.Empty;
            switch (p)
            {
                case "VC":
                    name = "空净";
                    break;
                case "VD":
                    name = "空脏";
                    break;
                case "OC":
                    name = "住净";
                    break;
                case "OD":
                    name = "住脏";
                    break;
                case "OO":
                    name = "维修";
                    break;
                case "OS":
                    name = "锁房";
                    break;
            }
            return name;
        }

        /// <summary>
        /// Filter options bound to the view; the user checks them and ExecQuery reads their flags.
        /// </summary>
        private ObservableCollection<ConditionsModel> _buildingList = new ObservableCollection<ConditionsModel>();

        public ObservableCollection<ConditionsModel> BuildingList
        {
            get { return _buildingList; }
            set
            {
                _buildingList = value;
                this.RaisePropertyChanged("BuildingList");
            }
        }
        private ObservableCollection<ConditionsModel> _floorList = new ObservableCollection<ConditionsModel>();

        public ObservableCollection<ConditionsModel> FloorList
        {
            get { return _floorList; }
            set
            {
                _floorList = value;
                this.RaisePropertyChanged("FloorList");
            }
        }
        private ObservableCollection<ConditionsModel> _roomStateList = new ObservableCollection<ConditionsModel>();

        public ObservableCollection<ConditionsModel> RoomStateList
        {
            get { return _roomStateList; }
            set
            {
                _roomStateList = value;
                this.RaisePropertyChanged("RoomStateList");
            }
        }
        /// <summary>
        /// Report rows: replaced as a whole after a query with results, and cleared when nothing
        /// matches.
        /// </summary>
        private ObservableCollection<TodayRoomStateModel> _roomStateModelList = new ObservableCollection<TodayRoomStateModel>();

        public ObservableCollection<TodayRoomStateModel> RoomStateModelList
        {
            get { return _roomStateModelList; }
            set
            {
                _roomStateModelList = value;
                this.RaisePropertyChanged("RoomStateModelList");
            }
        }

        private ObservableCollection<string> _conditionList;

        public ObservableCollection<string> ConditionList
        {
            get { return _conditionList; }
            set
            {
                _conditionList = value;
                this.RaisePropertyChanged("ConditionList");
            }
        }

        private string _roomNoWidth = "*";

        public string RoomNoWidth
        {
            get { return _roomNoWidth; }
            set
            {
                _roomNoWidth = value;
                this.RaisePropertyChanged("RoomNoWidth");
            }
        }

        #region 清空查询条件

        public DelegateCommand ClearConditonCommand
        {
            // The getter builds a new command on each read, and the command can always execute.
            get { return new DelegateCommand(ExecClearConditon, CanExecClearConditon); }
        }

        /// <summary>
        /// Only unchecks the options; the report keeps its current rows until the next query.
        /// </summary>
        private void ExecClearConditon()
        {
            foreach (var building in BuildingList)
            {
                building._IsChecked = false;
            }
            foreach (var floor in FloorList)
            {
                floor._IsChecked = false;
            }
            foreach (var roomState in RoomStateList)
            {
                roomState._IsChecked = false;
            }
        }

        private bool CanExecClearConditon()
        {
            return true;
        }

        #endregion

        #region 查询命令

        public DelegateCommand QueryCommand
        {
            get { return new DelegateCommand(ExecQuery, CanExecQuery); }
        }

        private void ExecQuery()
        {
            // Passes the bound option lists, so filtering uses their current checked flags.
            GetRoomStateModelList(BuildingList, FloorList, RoomStateList);
        }

        private bool CanExecQuery()
        {
            return true;
        }
        #endregion

        #region 打印命令

        public DelegateCommand<object> PrintCommand
        {
            get { return new DelegateCommand<object>(ExecPrint, CanExecPrint); }
        }

        /// <summary>
        /// Expects the command parameter to be a FlowDocument. Its column width is set to 950
        /// before the dialog opens, and it is paginated and printed under the job name "RoomState"
        /// only when the user confirms.
        /// </summary>
        private void ExecPrint(object o)
        {
            System.Windows.Controls.PrintDialog thePrtDia = new System.Windows.Controls.PrintDialog();
            var flowDocument = o as FlowDocument;
            flowDocument.ColumnWidth = 950;
            if (thePrtDia.ShowDialog() == true)
            {
                DocumentPaginator document = ((IDocumentPaginatorSource)flowDocument).DocumentPaginator;
                thePrtDia.PrintDocument(document, "RoomState");
            }

        }

        private bool CanExecPrint(object o)
        {
            return true;
        }

        #endregion
    }
}
