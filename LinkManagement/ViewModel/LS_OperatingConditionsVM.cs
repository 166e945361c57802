/*
 * Loads operating-condition rows as soon as it is constructed and exposes them in OperatingList,
 * with an IsBusy flag. The service call and row building happen off the UI thread in
 * AsyncLoadData. Each change to the bound collection is posted to the dispatcher, and the
 * completion callback clears IsBusy.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Common.ViewModelBase;
using Model.HotelModels;

namespace LinkManagement.ViewModel
{
    public class LS_OperatingConditionsVM : BaseViewModel, INotifyPropertyChanged
    {
        private bool _IsBusy;
        private System.Collections.ObjectModel.ObservableCollection<OperatingConditionsModel> _OperatingList = new System.Collections.ObjectModel.ObservableCollection<OperatingConditionsModel>();
        public LS_OperatingConditionsVM()
        {
            GetOperationInfo();
        }
        private void GetOperationInfo()
        {
            IsBusy = true;
            Common.AsyncLoadData asyncLoadData = new Common.AsyncLoadData();
            asyncLoadData.LoadData(() =>
            {
                // The clear is posted with BeginInvoke rather than run here. The adds below are
                // posted later at the same priority, so the dispatcher runs the clear before any
                // of them.
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    OperatingList.Clear();
                }));
                var list = Model.ServiceConnect.HotelConnect.GetOperatingConditionData();
                foreach (var item in list)
                {
                    // Each item's Content strings become one row's cells. The row is built here on
                    // the background thread, and only the Add is sent to the dispatcher.
                    var msgModel = new OperatingConditionsModel();
                    foreach (var Content in item.Content)
                    {
                        msgModel._THOperating.Add(new OperatingContentModel() { _Content = Content });
                    }
                    Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        OperatingList.Add(msgModel);
                    }));
                }

            }, () => { IsBusy = false; });
        }
        public System.Collections.ObjectModel.ObservableCollection<OperatingConditionsModel> OperatingList
        {
            get
            {
                return this._OperatingList;
            }
            set
            {
                this._OperatingList = value;
                this.RaisePropertyChanged("OperatingList");
            }
        }
        public bool IsBusy
        {
            get
            {
                return this._IsBusy;
            }
            set
            {
                // Raises PropertyChanged only when the value actually changes.
                if (this._IsBusy != value)
                {
                    this._IsBusy = value;
                    this.RaisePropertyChanged("IsBusy");
                }
            }
        }
    }
}
