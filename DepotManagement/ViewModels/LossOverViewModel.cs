/*
 * Lists LossOverflow vouchers and shows the details of the one selected. The list is filled by
 * WareHouseConnect.QueryWLossOverflow, first with an empty filter and later with the shared
 * twLossOverflow filter built from the date range and search text. Setting LossOverSerialNo loads
 * that voucher's rows through QueryWGoodsOut into LossOverDetailList. The two add commands open
 * the LossOverDetail or OverDetail window modally and re-run the search once it closes, so new
 * vouchers appear.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Common.Command;
using Common.ViewModelBase;
using DepotManagement.ChildWindow;
using Model;
using Model.DataSource.WWarehouse;
using Model.WWarehouseService;

namespace DepotManagement.ViewModels
{
    public class LossOverViewModel : BaseViewModel
    {
        private ICommand _searchCommand;
        public LossOverViewModel()
        {

            Refresh();
        }
        public void Refresh()
        {
            GetSearchWGoodsIn();
        }
        private void GetSearchWGoodsIn()
        {
            // Uses a fresh TWLossOverflow with no fields set, not the shared search filter.
            LossOverSerialNoList = WareHouseConnect.QueryWLossOverflow(new TWLossOverflow());
        }
        public ICommand SearchCommand
        {
            get
            {
                if (_searchCommand == null)
                {
                    // Created once; always executable because IsSearchCommand is always true.
                    _searchCommand = new RelayCommand(param => this.ExcuteSearchCommand(), param => this.IsSearchCommand);
                }
                return _searchCommand;
            }
        }

        public bool IsSearchCommand
        {
            get { return true; }
        }

        #region LossOverSerialNoList

        private ObservableCollection<LossOverSerialNo> _lossOverSerialNoList;
        private LossOverSerialNo _lossOverSerialNo;

        /// <summary>
        /// Fills the shared filter: the begin date is cut to midnight, and the end date becomes
        /// midnight of the following day, so the whole end day is included (an end at 15:30 on a
        /// day becomes 00:00 of the next). The same text goes into both the voucher code and
        /// warehouse title fields.
        /// </summary>
        private void ExcuteSearchCommand()
        {
            twLossOverflow._where_begintime = BeginDateTime == null ? BeginDateTime : BeginDateTime.Value.Date;
            twLossOverflow._where_endtime = EndDateTime == null ? EndDateTime : EndDateTime.Value.Date.AddDays(1);
            twLossOverflow._voucher_code = SearchText;
            twLossOverflow._warehouse_title = SearchText;
            LossOverSerialNoList = WareHouseConnect.QueryWLossOverflow(twLossOverflow);
        }

        public ObservableCollection<LossOverSerialNo> LossOverSerialNoList
        {
            get
            {
                if (_lossOverSerialNoList == null)
                {
                    _lossOverSerialNoList = new ObservableCollection<LossOverSerialNo>();
                }
                return _lossOverSerialNoList;
            }
            set
            {
                _lossOverSerialNoList = value;
                RaisePropertyChanged("LossOverSerialNoList");
            }
        }

        public LossOverSerialNo LossOverSerialNo
        {
            get { return _lossOverSerialNo; }
            set
            {
                _lossOverSerialNo = value;
                RaisePropertyChanged("LossOverSerialNo");
                // A null selection leaves LossOverDetailList as it was.
                if (LossOverSerialNo != null)
                {
                    var tw = new TWLossOverflow();
                    tw._voucher_code = LossOverSerialNo.LossOverCode;
                    LossOverDetailList = WareHouseConnect.QueryWGoodsOut(tw);
                }
            }
        }

        #endregion

        #region LossOverDetailList

        private ObservableCollection<LossOverDetailClient> _lossOverDetailNoList;

        public ObservableCollection<LossOverDetailClient> LossOverDetailList
        {
            get
            {
                if (_lossOverDetailNoList == null)
                {
                    _lossOverDetailNoList = new ObservableCollection<LossOverDetailClient>();
                }
                return _lossOverDetailNoList;
            }
            set
            {
                _lossOverDetailNoList = value;
                RaisePropertyChanged("LossOverDetailList");
            }
        }

        #endregion

        #region  search

        /// <summary>
        /// One filter object is reused by every search, so its fields keep their last values
        /// between calls.
        /// </summary>
        TWLossOverflow twLossOverflow = new TWLossOverflow();

        private string _searchText;

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                RaisePropertyChanged("SearchText");

                // Each change of the text searches at once, whereas changing the dates only takes
                // effect on the next search.
                ExcuteSearchCommand();
            }
        }

        private DateTime? _beginDateTime = null;

        public DateTime? BeginDateTime
        {
            get { return _beginDateTime; }
            set
            {
                _beginDateTime = value;
                RaisePropertyChanged("BeginDateTime");
            }
        }

        private DateTime? _endDateTime = null;

        public DateTime? EndDateTime
        {
            get { return _endDateTime; }
            set
            {
                _endDateTime = value;
                RaisePropertyChanged("EndDateTime");
            }
        }

        #endregion

        #region addWGoodsInCommand

        private RelayCommand _addLossOverCommand;

        public RelayCommand AddLossOverCommand
        {
            get
            {
                if (_addLossOverCommand == null)
                {
                    // Both add commands are gated by CanAddLossOver, which is always true.
                    _addLossOverCommand = new RelayCommand(param => this.AddLossOver(), param => this.CanAddLossOver);

                }
                return _addLossOverCommand;
            }
        }

        private RelayCommand _addOverCommand;

        public RelayCommand AddOverCommand
        {
            get
            {
                if (_addOverCommand == null)
                {
                    _addOverCommand = new RelayCommand(param => this.AddOver(), param => this.CanAddLossOver);

                }
                return _addOverCommand;
            }
        }

        /// <summary>
        /// ShowDialog blocks until the window closes, so the search that follows sees whatever was
        /// saved in it.
        /// </summary>
        private void AddOver()
        {
            var service = new OverDetail { Owner = Application.Current.MainWindow };
            service.ShowDialog();
            ExcuteSearchCommand();
        }

        public bool CanAddLossOver
        {
            get
            {
                return true;
            }
        }

        private void AddLossOver()
        {
            var service = new LossOverDetail { Owner = Application.Current.MainWindow };
            service.ShowDialog();
            ExcuteSearchCommand();
        }
        #endregion
    }
}
