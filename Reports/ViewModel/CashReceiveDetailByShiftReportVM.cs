/*
 * Holds the shift list and the selected shift for the cash receipt detail by shift report. Nothing
 * here loads the list, so ShiftList is null until a caller assigns it.
 */
using System.Collections.ObjectModel;
using Model;
using Model.HotelService;
using Model.ServiceConnect;

using Common.ViewModelBase;

namespace Reports.ViewModel
{
    /// <summary>
    /// 分班现金收款明细报表
    /// </summary>
    public class CashReceiveDetailByShiftReportVM : BaseViewModel
    {
        /// <summary>
        /// The backing fields are public. Writing them directly skips RaisePropertyChanged, so
        /// bound views only refresh when the properties are used.
        /// </summary>
        public ObservableCollection<THShift> _ShiftList;
        public THShift _SelectShift;

        /// <summary>
        /// 班次下拉列表
        /// </summary>
        public ObservableCollection<THShift> ShiftList
        {
            get { return _ShiftList; }
            set
            {
                _ShiftList = value;
                RaisePropertyChanged("ShiftList");
            }
        }

        /// <summary>
        /// 班次下拉列表选中项
        /// </summary>
        public THShift SelectShift
        {
            get { return _SelectShift; }
            set
            {
                _SelectShift = value;
                RaisePropertyChanged("SelectShift");
            }
        }
    }
}
