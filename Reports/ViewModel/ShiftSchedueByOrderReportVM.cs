/*
 * Holds the shift drop-down list and its selected shift for the shift statistics by booking
 * report. Both start null, and nothing here loads them.
 */
using Common.ViewModelBase;
using Model;
using Model.HotelService;
using System.Collections.ObjectModel;

namespace Reports.ViewModel
{
/// <summary>
    /// 分班经营统计（按预订）报表VM
    /// </summary>
    public class ShiftSchedueByOrderReportVM: BaseViewModel
    {
       
         #region Binding 属性
        /// <summary>
        /// The backing fields are public. Assigning them directly bypasses the setters, so no
        /// PropertyChanged is raised and bound controls keep showing the old values.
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
        #endregion
    }
}
