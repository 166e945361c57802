/*
 * Shift selection view model: on construction it loads shifts from the hotel service, filtered by
 * _whether = 1, and exposes that list and the chosen shift for binding.
 */
using System.Collections.ObjectModel;
using Common.ViewModelBase;
using Model.HotelService;
using Model.ServiceConnect;

namespace Reception.ViewModel
{
    /// <summary>
    /// 选择班次: 在用的班次列表与选中的班次
    /// </summary>
    public class SelectClassVm : BaseViewModel
    {
        private ObservableCollection<THShift> _thShiftList = new ObservableCollection<THShift>();
        /// <summary>
        /// It starts as an empty THShift rather than null, so bindings to its members see an object
        /// before anything is picked.
        /// </summary>
        private THShift _thShiftSelected = new THShift();

        public SelectClassVm()
        {
            // The service call runs in the constructor, so creating the view model waits for the
            // shift list.
            ThShiftList = HotelConnect.SearchHShift(new THShift { _whether = 1 });
        }

        public ObservableCollection<THShift> ThShiftList
        {
            get { return _thShiftList; }
            set
            {
                _thShiftList = value;
                RaisePropertyChanged("ThShiftList");
            }
        }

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
