/*
 * Holds the shift list and the selected shift for the rights and responsibilities by shift report.
 * Nothing here loads the list, so ShiftList is null until a caller assigns it.
 */
using System.Collections.ObjectModel;
using Model;
using Model.HotelService;
using Model.ServiceConnect;

using Common.ViewModelBase;

namespace Reports.ViewModel
{
    /// <summary>
    /// 分班权责明细报表
    /// </summary>
    public class RightsAndResponseDetailByShiftReportVM : BaseViewModel
    {
        /// <summary>
        /// The backing fields are public. Writing them directly skips RaisePropertyChanged, so
        /// bound views only refresh when the properties are used.
        /// </summary>
        public ObservableCollection<THShift> _shiftlist;
        public THShift _selectshift;

        /// <summary>
        /// 班次下拉列表
        /// </summary>
        public ObservableCollection<THShift> ShiftList
        {
            get { return _shiftlist; }
            set
            {
                _shiftlist = value;
                RaisePropertyChanged("ShiftList");
            }
        }

        /// <summary>
        /// 班次下拉列表选中项
        /// </summary>
        public THShift SelectShift
        {
            get { return _selectshift; }
            set
            {
                _selectshift = value;
                RaisePropertyChanged("SelectShift");
            }
        }
    }
}
