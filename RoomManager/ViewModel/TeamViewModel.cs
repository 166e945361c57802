/*
 * Team management for the order in a room: the constructor finds that order's relation record, and
 * Refresh loads the team and the candidates. The team is every relation sharing that record's
 * relation code. The candidates are relations in the same check-in state that are not already in
 * the team. Add and Remove change an item's relation code and group mark and save through Update,
 * which shows a message and reloads both lists whether the save worked or not. _rela is fixed at
 * construction, so the lists keep following the original relation code even after that order
 * itself is removed.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Common;
using Common.Event;
using Common.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.ServiceConnect;
using Model.UserService;

namespace RoomManager.ViewModel
{
    /// <summary>
    /// 团队：本房订单所在团队（同一关系码）的房间，以及可加入该团队的同状态订单；加入/移出改写订单关系
    /// </summary>
    public class TeamViewModel : BaseViewModel
    {
        private readonly TUOrderRela _rela;

        public TeamViewModel(RoomMaxStateModel maxStateModel)
        {
            // A null model or an unknown order leaves _rela null. Refresh and Add then do nothing,
            // while Remove still acts on the item it is given.
            _rela = maxStateModel == null ? null : UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = maxStateModel._order_no }).FirstOrDefault();
            Refresh();
        }

        private ObservableCollection<TUOrderRela> _roomList = new ObservableCollection<TUOrderRela>();
        /// <summary>团队内的订单</summary>
        public ObservableCollection<TUOrderRela> RoomList
        {
            get { return _roomList; }
            set { _roomList = value; RaisePropertyChanged("RoomList"); }
        }

        private ObservableCollection<TUOrderRela> _canAddRoomList = new ObservableCollection<TUOrderRela>();
        /// <summary>可加入团队的订单</summary>
        public ObservableCollection<TUOrderRela> CanAddRoomList
        {
            get { return _canAddRoomList; }
            set { _canAddRoomList = value; RaisePropertyChanged("CanAddRoomList"); }
        }

        private TUOrderRela _selectedRoom;
        public TUOrderRela SelectedRoom
        {
            get { return _selectedRoom; }
            set { _selectedRoom = value; RaisePropertyChanged("SelectedRoom"); }
        }

        private TUOrderRela _selectedCanAddRoom;
        public TUOrderRela SelectedCanAddRoom
        {
            get { return _selectedCanAddRoom; }
            set { _selectedCanAddRoom = value; RaisePropertyChanged("SelectedCanAddRoom"); }
        }

        public DelegateCommand AddCommand
        {
            // A new command is built on each get. It reads the selection when it runs, and a null
            // selection makes Add return false with no message.
            get { return new DelegateCommand(() => Add(SelectedCanAddRoom)); }
        }

        public DelegateCommand RemoveCommand
        {
            get { return new DelegateCommand(() => Remove(SelectedRoom)); }
        }

        public DelegateCommand CloseCommand
        {
            // The view model holds no reference to the window; closing is signalled by a messenger
            // notification with this text.
            get { return new DelegateCommand(() => Messenger.Default.Send(new NotificationMessage("关闭TeamWindow窗口"))); }
        }

        public void Refresh()
        {
            if (_rela == null)
            {
                return;
            }
            RoomList = UserConnect.SearchUOrderRela(new TUOrderRela { _rela_code = _rela._rela_code });
            // Candidates exclude the team's orders by order number. For example, team orders A and
            // B with same-state orders A, B, C and D give candidates C and D.
            var inTeam = RoomList.Select(r => r._order_no).ToList();
            CanAddRoomList = new ObservableCollection<TUOrderRela>(UserConnect.SearchUOrderRela(new TUOrderRela { _in_state = _rela._in_state })
                .Where(r => !inTeam.Contains(r._order_no)));
        }

        /// <summary>
        /// 加入团队：订单关系码改为本团队的关系码，标记为团队
        /// </summary>
        public bool Add(TUOrderRela item)
        {
            if (item == null || _rela == null)
            {
                return false;
            }
            // The item object is changed before saving. Refresh afterwards replaces both lists
            // anyway, so a failed save does not leave the changed item on screen.
            item._rela_code = _rela._rela_code;
            item._group_mark = "2";
            return Update(item, "加入团队成功");
        }

        /// <summary>
        /// 移出团队：订单取新的关系码，去掉团队标记
        /// </summary>
        public bool Remove(TUOrderRela item)
        {
            if (item == null)
            {
                return false;
            }
            // A fresh serial number for Constants.DDGX gives the order its own relation code,
            // which separates it from the team.
            item._rela_code = SerialNoConnect.GetSerialNo(Constants.DDGX);
            item._group_mark = null;
            return Update(item, "移出团队成功");
        }

        private bool Update(TUOrderRela item, string okMessage)
        {
            string ret = UserConnect.UpdateUOrderRela(item);
            bool ok = ret == Constants.SUCCESS;
            // The message is the given success text, or the service's own reply on failure.
            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ok ? okMessage : ret });
            // Refresh runs after both success and failure, so both lists are reloaded from the
            // service.
            Refresh();
            return ok;
        }
    }
}
