/*
 * Backs a shift selection view with a list of shifts and the chosen shift. The constructor fills
 * the list from a shift search filtered on _whether = 1, and both setters raise PropertyChanged so
 * bound controls refresh.
 */
using Common.ViewModelBase;
using Model.HotelService;
using Model.ServiceConnect;
using System.Collections.ObjectModel;

namespace Reports.View
{
    public class SelectClassVm : BaseViewModel
    {
        private ObservableCollection<THShift> _thShiftList = new ObservableCollection<THShift>();
        /// <summary>
        /// Starts as an empty THShift rather than null, so bindings to its members have an object
        /// before the user picks one.
        /// </summary>
        private THShift _thShiftSelected = new THShift();

        public SelectClassVm()
        {
            // Assigning through the property rather than the field raises the notification for the
            // loaded list.
            ThShiftList = HotelConnect.SearchHShift(new THShift()
            {
                _whether = 1,
            });
        }

        /// <summary>
        /// 班次选择列表
        /// </summary>
        public ObservableCollection<THShift> ThShiftList
        {
            get { return _thShiftList; }
            set
            {
                _thShiftList = value;
                RaisePropertyChanged("ThShiftList");
            }
        }
        /// <summary>
        /// 选中的班次信息
        /// </summary>
        public THShift ThShiftSelected
        {
            get { return _thShiftSelected; }
            set
            {
                _thShiftSelected = value;
                RaisePropertyChanged("ThShiftSelected");
            }
        }
    }
}
