/*
 * Shows amounts owed to suppliers as a report. Refresh loads the suppliers, puts a placeholder
 * TWSupplier with only a title at the top, selects it and runs Search. Search turns the selected
 * supplier's code and the Chooserq dates into a TWUnitAccount filter and replaces WopayList with
 * the result of WareHouseConnect.SelectTWAccountsPayable.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Common.Command;
using Common.ViewModelBase;
using Model;
using Model.WWarehouseService;
using Model.DataSource.WWarehouse;

namespace DepotManagement.ViewModels
{
    public class OutstandingPayablesReportVm : BaseViewModel
    {
        /// <summary>
        /// Plain auto-property, so replacing the list raises no change notification.
        /// </summary>
        public ObservableCollection<TWSupplier> WSupplierList { get; set; }
        public OutstandingPayablesReportVm()
            : base()
        {
            this.DisPlayName = "应付欠款报告";

            Refresh();
        }
        public void Refresh()
        {
            // Pre-set so that when SearchWSupplier throws, the empty list remains and the Insert
            // and [0] below still work.
            this.WSupplierList = new ObservableCollection<TWSupplier>();
           var tw = new TWSupplier();
            try
            {
                WSupplierList = WareHouseConnect.SearchWSupplier(tw, "1");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            // The placeholder has no _supplier_code, so selecting it sends Search with no supplier
            // code.
            this.WSupplierList.Insert(0, new TWSupplier() { _supplier_title = "所有供应商" });
            SelectTwWSupplier = WSupplierList[0];
            Search();
        }
        private TWSupplier[] _twWSupplier;
        private RelayCommand _searchCommand;

        public ICommand SearchCommand
        {
            get
            {
                if (_searchCommand == null)
                {
                    _searchCommand = new RelayCommand(param => this.Search());
                }
                return _searchCommand;
            }
        }

        #region property

        /// <summary>
        /// Dates are sent only when a begin time is set; the end time is converted alongside it.
        /// The supplier code is read from the field, which Refresh has already set to the
        /// placeholder.
        /// </summary>
        private void Search()
        {
            DateTime? beginDate = null, endDate = null;

            WopayList.Clear();
            WopayList = new ObservableCollection<WSupplier>();
            if(Chooserq._where_begintime!=null)
            {
                beginDate =Convert.ToDateTime(Chooserq._where_begintime);
                endDate =Convert.ToDateTime(Chooserq._where_endtime);
            }
            
            var tw = new TWUnitAccount();
            tw._supplier_code = this._selectTwWSupplier._supplier_code;
            tw._where_begintime = beginDate;
            tw._where_endtime = endDate;
            WopayList = WareHouseConnect.SelectTWAccountsPayable(tw);
        }
        #endregion
        private ObservableCollection<WSupplier> _twOpay;
        public ObservableCollection<WSupplier> WopayList
        {
            get
            {
                if (_twOpay == null)
                {
                    _twOpay = new ObservableCollection<WSupplier>();
                }
                return _twOpay;
            }
            set
            {
                _twOpay = value;
                RaisePropertyChanged("WopayList");
            }
        }
        private TWSupplier _selectTwWSupplier;
        public TWSupplier SelectTwWSupplier
        {
            get
            {
                if (_selectTwWSupplier == null)
                {
                    _selectTwWSupplier = new TWSupplier();
                }
                return _selectTwWSupplier;
            }
            // Neither notifies nor searches; a new choice only applies on the next SearchCommand.
            set
            {
                _selectTwWSupplier = value;

            }
        }
        private Chooserq _chooserq;

        /// <summary>
        /// Created on first read, so Search can always read its dates; the setter raises no
        /// notification.
        /// </summary>
        public Chooserq Chooserq
        {
            get
            {
                
                if (_chooserq == null)
                {
                    _chooserq = new Chooserq();
                }
                return _chooserq;
            }
            set
            {

                _chooserq = value;
            }
        }

    }
}
