/*
 * Edits one supplier in a child window and saves it, together with an opening-balance entry,
 * through WareHouseConnect. The constructor takes an existing supplier or null, and the TwSupplier
 * getter creates an empty one on demand, so bindings never read null. OutMoney and InMoney act as
 * a pair of options: setting either to true clears the other, and OutMoney decides the sign of the
 * balance that is sent. Saving checks the title, fills in a missing code from the serial-number
 * service and builds new service objects. On result "1" it reports success, asks the AddSupplier
 * window to close and raises the view notification.
 */
using System.Windows;
using Common;
using Common.Event;
using DepotManagement.ChildWindow;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.WWarehouseService;

namespace DepotManagement.ViewModels
{
    /// <summary>
    /// 供应商管理
    /// </summary>
    public class AddSupplierViewModel : Common.ViewModelBase.BaseViewModel
    {
        private TWSupplier _twSupplier;
        private float _price;
        /// <summary>
        /// Starts as Visibility.Visible, the enum's default value; only the constructor changes it.
        /// </summary>
        private Visibility isvisibil;
        /// <summary>
        /// 增添供应商管理
        /// </summary>
        /// <param name="tws"></param>
        public AddSupplierViewModel(TWSupplier tws)
        {
            // A null argument is stored as is; the getter then replaces it with a new empty
            // TWSupplier on first read.
            TwSupplier = tws;
            // Editing an existing supplier collapses whatever is bound to IsVisibil; a new
            // supplier leaves it visible.
            if (tws != null)
            {
                IsVisibil = Visibility.Collapsed;
            }
        }
        /// <summary> 供应商
        /// </summary>
        public TWSupplier TwSupplier
        {
            get
            {
                // Lazy creation keeps ExecSave and the bindings free of null checks on the
                // supplier itself.
                if (_twSupplier == null)
                {
                    _twSupplier = new TWSupplier();
                }
                return _twSupplier;
            }
            set
            {
                _twSupplier = value;
                RaisePropertyChanged("TwSupplier");
            }
        }
        /// <summary> 初期余额
        /// </summary>
        public float Price
        {
            get
            {
                return _price;
            }
            set
            {
                _price = value;
                RaisePropertyChanged("Price");
            }
        }
        private bool _inMoney;
        /// <summary>
        /// Defaults to true, so a new opening balance is stored as negative unless InMoney is
        /// chosen.
        /// </summary>
        private bool _outMoney = true;
        /// <summary> 收入
        /// </summary>
        public bool OutMoney
        {
            get
            {
                return _outMoney;
            }
            set
            {
                _outMoney = value;
                RaisePropertyChanged("OutMoney");
                // Only a true value clears the partner, so the two setters call each other at most
                // once. Setting either to false leaves the other unchanged, so both can end up
                // false.
                if (OutMoney)
                {
                    InMoney = false;
                }
            }
        }
        public Visibility IsVisibil
        {
            get { return isvisibil; }
            set
            {
                isvisibil = value;
                RaisePropertyChanged("IsVisibil");
            }
        }

        /// <summary> 支出
        /// </summary>
        public bool InMoney
        {
            get
            {
                return _inMoney;
            }
            set
            {
                _inMoney = value;
                RaisePropertyChanged("InMoney");
                if (InMoney)
                {
                    OutMoney = false;
                }
            }
        }
        /// <summary> 保存命令
        /// </summary>
        public DelegateCommand SaveCommand
        {
            get
            {
                // A new command is built on every read; CanExec returns true, so saving is never
                // disabled.
                return new DelegateCommand(ExecSave, CanExec);
            }
        }
        private void ExecSave()
        {
            // Only null is rejected; an empty title passes this check.
            if (TwSupplier._supplier_title == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = "供应商名称不能为空！",
                });
                return;
            }
            // The generated code is written back into TwSupplier, so the form shows it and a retry
            // after a failed save reuses the same code.
            if (string.IsNullOrWhiteSpace(TwSupplier._supplier_code))
            {
                TwSupplier._supplier_code = WareHouseConnect.GetSerialNo(Constants.WGYS);
            }
            // A fresh object is sent instead of the bound one; _stop is always sent as 1, whatever
            // the edited record held.
            TWSupplier twsupplier = new TWSupplier
            {
                _id = TwSupplier._id,
                _supplier_code = TwSupplier._supplier_code,
                _supplier_title = TwSupplier._supplier_title,
                _linkman = TwSupplier._linkman,
                _tel = TwSupplier._tel,
                _address = TwSupplier._address,
                _fax = TwSupplier._fax,
                _remark = TwSupplier._remark,
                _stop = 1,
                _account_no=TwSupplier._account_no,
                _bank = TwSupplier._bank,
                _account_name = TwSupplier._account_name
            };
            // The balance entry is linked to the supplier only through the supplier code and is
            // stamped with the local time.
            TWSupplierSchedule twSupSchedule = new TWSupplierSchedule
            {
                _supplier_code = TwSupplier._supplier_code,
                _initial_balance = Price,
                _create_time = System.DateTime.Now
            };
            // Example: Price 100 with OutMoney true sends -100; with InMoney true, or with both
            // false, it sends 100.
            if (OutMoney)
            {
                twSupSchedule._initial_balance = -Price;
            }
            var result = WareHouseConnect.UpdateorAddWSupplier(twsupplier, twSupSchedule);
            // Any result other than "1" and the two error constants shows nothing, and the window
            // stays open.
            if (result == "1")
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = Constants.SUCCESS,
                });
                // Delivers "Close" to recipients of type AddSupplier; the window stays open on
                // every other result.
                Messenger.Default.Send<string, AddSupplier>("Close");
                OnNotfityViewEvent(null);
            }
            else if (result.Equals(Constants.ERROR0))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = Constants.ERROR0,
                });
            }
            else if (result.Equals(Constants.ERROR2))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = Constants.ERROR2,
                });
            }

        }
        private bool CanExec()
        {
            return true;
        }

    }
}
