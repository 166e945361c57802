/*
 * A bindable row for per-day booking figures: a check flag, a day, and a preformatted
 * booked-over-total text. Each setter raises PropertyChanged with the property's own name so that
 * bindings refresh.
 */
using System;
using Model;

namespace DestineManagement.Bussiness
{
    /// <summary>
    /// 分时段预订：某一天及当天预订间数/总房数（"n / m"），可勾选作查询条件
    /// </summary>
    public class DestineTimeBusModel : ModelsBase
    {
        private bool _isChecked;
        public bool _IsChecked
        {
            get { return _isChecked; }
            set { _isChecked = value; RaisePropertyChanged("_IsChecked"); }
        }

        private DateTime _destineTime;
        public DateTime _DestineTime
        {
            get { return _destineTime; }
            set { _destineTime = value; RaisePropertyChanged("_DestineTime"); }
        }

        private string _roomDestine;
        public string _RoomDestine
        {
            get { return _roomDestine; }
            set { _roomDestine = value; RaisePropertyChanged("_RoomDestine"); }
        }
    }
}
