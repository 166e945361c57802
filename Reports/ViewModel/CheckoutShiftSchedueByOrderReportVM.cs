/*
 * Holds the shift drop-down list and its selected shift for the checkout report. Both start null
 * and stay so until a caller sets the properties.
 */
using Common.ViewModelBase;
using Model;
using Model.HotelService;
using System.Collections.ObjectModel;

namespace Reports.ViewModel
{
    /// <summary>
    /// 结账情况表VM
    /// </summary>
    public class CheckoutShiftSchedueByOrderReportVM: BaseViewModel
    {
       
         #region Binding 属性
        /// <summary>
        /// Every assignment through the properties raises PropertyChanged with the property's name,
        /// which a bound drop-down needs in order to refresh.
        /// </summary>
        private ObservableCollection<THShift> _ShiftList;
        private THShift _SelectShift;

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
