/*
 * Backs an invoicing screen for one unit account. The constructor reads the account's settlement
 * amount and loads the invoices already issued under the account's id, totalling them into
 * OfInvoicedAmount. SaveHInvoiceRecords checks the entry fields against those totals and sends one
 * new record to the hotel service. Refresh reloads the list and total and clears the entry fields,
 * which is how the screen catches up after a save or delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.ViewModelBase;
using System.Collections.ObjectModel;
using Model.HotelService;
using System.Windows.Controls;
using Common;
using Common.ShowWindow;
using Common.Event;
using Model.ServiceConnect;

namespace CustomerManagement.ViewModel
{
    class BeInvoicedVm : BaseViewModel
    {

        private float _ConsumAmount,_OfInvoicedAmount;
        ObservableCollection<THInvoiceRecords> _invoiceReordsList;

        THUnitAccount _SelectedHUnitAccount;

        /// <summary>
        /// The account must be non-null, because its id, amount and customer name are read at once.
        /// </summary>
        public BeInvoicedVm(THUnitAccount hunitAccount)
        {
            SelectedHUnitAccount = hunitAccount;
            // A null amount counts as 0, so on an account with no earlier invoices any positive
            // new invoice counts as over the settlement amount when saving.
            ConsumAmount = (float)(SelectedHUnitAccount._money == null ? 0 : SelectedHUnitAccount._money);

            InvoiceRecordsList.Clear();
            THInvoiceRecords hinvoiceRecords = new THInvoiceRecords
                        {
                            _order_no = SelectedHUnitAccount._id.ToString()
                        };
            // Records are matched by order number holding the account id as text;
            // SaveHInvoiceRecords writes the same key, which is how saved invoices appear here.
            InvoiceRecordsList = HotelConnect.SearchHInvoiceRecords(hinvoiceRecords, null).List;

            // Records of 300 and 200 give 500. If the service hands back a null list, the getter
            // supplies an empty collection and the total is 0.
            OfInvoicedAmount = InvoiceRecordsList.Sum(cc => (float)cc._invoice_amount);

            GuestName = SelectedHUnitAccount._custom_name;
        }

        /// <summary>
        /// Uses the constructor's order-number key, then blanks the entry fields; ConsumAmount and
        /// GuestName are kept.
        /// </summary>
        public void Refresh()
        {
            InvoiceRecordsList.Clear();
            THInvoiceRecords hinvoiceRecords = new THInvoiceRecords
                        {
                            _order_no = SelectedHUnitAccount._id.ToString()
                        };
            InvoiceRecordsList = HotelConnect.SearchHInvoiceRecords(hinvoiceRecords, null).List;

            OfInvoicedAmount = InvoiceRecordsList.Sum(cc => (float)cc._invoice_amount);
            InvoiceNo = null;
            InvoiceAmount = 0;
            InvoiceRemark = null;
            InvoiceTax = 0;
        }

        public bool SaveHInvoiceRecords()
        {
            // Only the first failing rule is reported: a zero or negative amount is reported
            // before the invoice number is checked.
            if (InvoiceAmount <= 0)
            {
                CustomShowMessage.ShowMessage.Invoke(null, new EventHandlerArgs
                {
                    Message = "开票金额不能小于等于零！"
                });
                return false;
            }
            if (string.IsNullOrWhiteSpace(InvoiceNo))
            {
                CustomShowMessage.ShowMessage.Invoke(null, new EventHandlerArgs
                {
                    Message = "发票编号不能为空！"
                });
                return false;
            }

            // With a settlement of 1000, 800 already invoiced and a new 300, the sum is 300 + 800
            // - 1000 = 100 > 0. The prompt then appears only if the tax is 0 or less; a positive
            // tax skips it.
            if (InvoiceAmount + OfInvoicedAmount - ConsumAmount > 0)
            {
                if (InvoiceTax <= 0)
                {
                    // Anything but an explicit true from the dialog, including null, cancels the
                    // save.
                    if (UMessageBox.Show(Constants.TOOLTIPTITLE, "开票金额超过结算金额，确认要继续开票吗?") != true)
                        return false;
                }

            }

            // Returns the service's result. The record carries an empty room number, a fixed type
            // label, the current user's name and the local time. The list and total are not
            // reloaded here.
            return HotelConnect.SaveHInvoiceRecords(new THInvoiceRecords
                    {
                        _order_no = SelectedHUnitAccount._id.ToString(),
                        _room_no = "",
                        _guest_name = GuestName,
                        _consume_amount = ConsumAmount,
                        _invoice_no = InvoiceNo,
                        _invoice_type = "单位结算",
                        _invoice_amount = InvoiceAmount,
                        _invoice_tax = InvoiceTax,
                        _invoice_operator = Common.User.GetUser()._name,
                        _invoice_datetime = DateTime.Now,
                        _invoice_remark = InvoiceRemark
                    });

        }

        /// <summary>
        /// The shown list and total stay as they are until Refresh is called.
        /// </summary>
        public bool DeleteHInvoiceRecords(THInvoiceRecords thInvoiceRecords)
        {
            return HotelConnect.DeleteHInvoiceRecords(thInvoiceRecords);
        }
        /// <summary>
        /// 结算金额
        /// </summary>
        public float ConsumAmount
        {
            get { return _ConsumAmount; }
            set
            {
                _ConsumAmount = value;
                RaisePropertyChanged("ConsumAmount");
            }
        }
        /// <summary>
        /// 已开票金额
        /// </summary>
        public float OfInvoicedAmount
        {
            get { return _OfInvoicedAmount; }
            set
            {
                _OfInvoicedAmount = value;
                RaisePropertyChanged("OfInvoicedAmount");
            }
        }

        /// <summary>
        /// 发票记录
        /// </summary>
        public ObservableCollection<THInvoiceRecords> InvoiceRecordsList
        {
            get 
            {
                // Created on first read, so the Clear calls and the Sum never meet a null field,
                // even after the setter was given null.
                if(_invoiceReordsList==null)
                {
                    _invoiceReordsList = new ObservableCollection<THInvoiceRecords>();
                }
                return _invoiceReordsList; 
            }
            set { _invoiceReordsList = value;
            RaisePropertyChanged("InvoiceRecordsList");
            }
        }
        /// <summary>
        /// 单位账
        /// </summary>
        public THUnitAccount SelectedHUnitAccount
        {
            get { return _SelectedHUnitAccount; }
            set
            {
                _SelectedHUnitAccount = value;
                RaisePropertyChanged("SelectedHUnitAccount");
            }
        }

        float _InvoiceAmount;
        /// <summary>
        /// 开票金额
        /// </summary>
        public float InvoiceAmount
        {
            get { return _InvoiceAmount; }
            set
            {
                _InvoiceAmount = value;
                RaisePropertyChanged("InvoiceAmount");
            }
        }

        float _InvoiceTax;
        /// <summary>
        /// 税额
        /// </summary>
        public float InvoiceTax
        {
            get { return _InvoiceTax; }
            set
            {
                _InvoiceTax = value;
                RaisePropertyChanged("InvoiceTax");
            }
        }

        string _InvoiceNo;
        /// <summary>
        /// 发票标号
        /// </summary>
        public string InvoiceNo
        {
            get { return _InvoiceNo; }
            set
            {
                _InvoiceNo = value;
                RaisePropertyChanged("InvoiceNo");
            }
        }

        string _InvoiceRemark;
        /// <summary>
        /// 备注
        /// </summary>
        public string InvoiceRemark
        {
            get { return _InvoiceRemark; }
            set
            {
                _InvoiceRemark = value;
                RaisePropertyChanged("InvoiceRemark");
            }
        }
       
        /// <summary>
        /// 客户名称
        /// </summary>

        string _GuestName;
        public string GuestName
        {
            get { return _GuestName; }
            set
            {
                _GuestName = value;
                RaisePropertyChanged("GuestName");
            }
        }
    }
}
