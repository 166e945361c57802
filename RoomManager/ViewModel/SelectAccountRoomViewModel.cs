/*
 * Fetches rooms once at construction via RoomConnect.SearchRRoom, filters them, and publishes the
 * result through Rooms, which raises change notification for bound views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.RoomService;
using Model.ServiceConnect;
using Common.ViewModelBase;

namespace RoomManager.ViewModel
{
    public class SelectAccountRoomViewModel : BaseViewModel, System.ComponentModel.INotifyPropertyChanged
    {
        public SelectAccountRoomViewModel()
        {
            init();
        }

        void init()
        {
            TRRoom[] rrooms = RoomConnect.SearchRRoom(new TRRoom());
            // With no results, Rooms is never assigned and stays null.
            if (rrooms.Count() > 0)
            {
                // Keeps "OC" rooms, and "OD" rooms only when _publish is 1; the filter is lazy and
                // re-runs on each enumeration.
                Rooms = rrooms.Where(p => p._room_state_code == "OC" || (p._room_state_code == "OD" && p._publish == 1));
            }
        }

        private IEnumerable<TRRoom> _Rooms;

        public IEnumerable<TRRoom> Rooms
        {
            get
            {
                return _Rooms;
            }
            set
            {
                _Rooms = value;
                RaisePropertyChanged("Rooms");
            }
        }
    }
}
