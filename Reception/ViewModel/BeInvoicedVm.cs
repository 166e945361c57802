/*
 * Sets up a view model for recording invoices against one order. The constructor loads the order's
 * account entries and adds up two families of business-type codes into the consumption total. It
 * then loads the invoices already issued, sums them, and picks the guest name shown.
 * SaveHInvoiceRecords checks the input, compares the new amount with what has already been
 * invoiced, and builds the record it sends to HotelConnect. Refresh reloads the invoice list with
 * the same filter rule and clears the input fields, so the form is ready for the next entry.
 */
using Common;
using Common.Event;
using Common.ShowWindow;
using Common.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Unity;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Reception.ViewModel
{
    class BeInvoicedVm : BaseViewModel
    {
        /// <summary>
        /// Runs its steps in order. The accounts must be loaded before the consumption sums can
        /// read them, and the invoice list must be loaded before OfInvoicedAmount can total it.
        /// </summary>
        public BeInvoicedVm(OrderRelaModel orderRelaModel)
        {
            SelectedOrder = orderRelaModel;
            // Stores the accounts on the order itself, so the sums below and any binding on
            // SelectedOrder read the same list.
            SelectedOrder.ThAccountsList = GetAccounts(SelectedOrder);
            // An empty filter object is passed, and the result is used only to find codes whose
            // _parent_code matches a family code.
            ObservableCollection<THSettlement> uSettlement = HotelConnect.SearchHSettlement(new THSettlement());
            // An account counts toward this family if its type is the family code itself or any
            // settlement code listed under that parent. _money goes through a string before the
            // decimal conversion.
            decimal consumAmount = SelectedOrder.ThAccountsList.Where(cc => cc._business_type == "YW-SR-FF" || uSettlement.Where(us => us._parent_code == "YW-SR-FF").Select(us => us._code).Contains(cc._business_type)).Select(cc => Convert.ToDecimal(cc._money.ToString())).Sum();
            decimal consumAmount1 = SelectedOrder.ThAccountsList.ToList().Where(cc => cc._business_type == "YW-SR-XF" || uSettlement.Where(us => us._parent_code == "YW-SR-XF").Select(us => us._code).Contains(cc._business_type)).Select(cc => Convert.ToDecimal(cc._money.ToString())).Sum();
            // Both families are added in decimal and rounded before the cast to float; for
            // example, 120.456 + 80 gives 200.46.
            ConsumAmount = (float)Math.Round(consumAmount + consumAmount1, 2);
            InvoiceRecordsList.Clear();
            THInvoiceRecords temp = new THInvoiceRecords();
            // Builds the same filter that GetInvoiceFilter produces. Group mark "1", or "2" with
            // main mark "1", filters by _rela_code alone; any other case also filters by the order
            // number.
            switch (SelectedOrder._group_mark)
            {
                case "1":
                    temp._rela_code = SelectedOrder._rela_code;
                    break;
                case "2":
                    if (SelectedOrder._main_mark == "1")
                    {
                        temp._rela_code = SelectedOrder._rela_code;
                        break;
                    }
                    else
                    {
                        temp._order_no = SelectedOrder.UOrder._order_no;
                        temp._rela_code = SelectedOrder._rela_code;
                        break;
                    }
                default:
                    temp._order_no = SelectedOrder.UOrder._order_no;
                    temp._rela_code = SelectedOrder._rela_code;
                    break;
            }
            // The second argument is passed as null, and the result's List replaces the whole
            // collection, which raises a property change.
            InvoiceRecordsList = HotelConnect.SearchHInvoiceRecords(temp, null).List;
            // Reads .Value on each amount, so every returned record is expected to carry an
            // invoice amount. An empty list gives 0.
            OfInvoicedAmount = InvoiceRecordsList.Sum(cc => cc._invoice_amount.Value);
            // Orders in state RZZT5 get a fixed walk-in label instead of the guest's name.
            if (SelectedOrder._in_state == Constants.RZZT5)//临客账务
            {
                GuestName = "临客";
            }
            else
            {
                GuestName = SelectedOrder.UOrder._name;
            }
        }

        /// <summary>
        /// Clears the inputs after reloading. InvoiceAmount returns to 0, so SaveHInvoiceRecords
        /// rejects a repeat save until a new amount is typed.
        /// </summary>
        public void Refresh()
        {
            InvoiceRecordsList.Clear();
            InvoiceRecordsList = HotelConnect.SearchHInvoiceRecords(GetInvoiceFilter(SelectedOrder), null).List;
            OfInvoicedAmount = InvoiceRecordsList.Sum(cc => cc._invoice_amount.Value);
            InvoiceNo = null;
            InvoiceAmount = 0F;
            InvoiceRemark = null;
            InvoiceTax = 0F;
        }

        /// <summary>
        /// Always sets _rela_code, and adds _order_no only outside the two cases that filter by
        /// _rela_code alone.
        /// </summary>
        private THInvoiceRecords GetInvoiceFilter(OrderRelaModel order)
        {
            THInvoiceRecords temp = new THInvoiceRecords();
            temp._rela_code = order._rela_code;
            if (!(order._group_mark == "1" || (order._group_mark == "2" && order._main_mark == "1")))
            {
                temp._order_no = order.UOrder._order_no;
            }
            return temp;
        }

        /// <summary>
        /// Returns false on any failed check or on cancel, without calling the service. Otherwise
        /// it returns whatever HotelConnect.SaveHInvoiceRecords reports.
        /// </summary>
        public bool SaveHInvoiceRecords()
        {
            //输入内容校验
            if (InvoiceAmount <= 0F)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "开票金额不能小于等于零！" });
                return false;
            }
            if (string.IsNullOrWhiteSpace(InvoiceNo))
            {
               CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "发票编号不能为空！" });
                return false;
            }
            // The prompt appears only when the new total exceeds consumption and no tax rate is
            // set. For example, consumption 500, already invoiced 300 and a new amount of 250 give
            // 50 > 0, so with tax 0 the user is asked to confirm.
            if ((InvoiceAmount + OfInvoicedAmount - ConsumAmount) > 0F&&InvoiceTax <=0F)
            {
                bool? result = UMessageBox.Show(Constants.TOOLTIPTITLE, "开票金额超过消费金额，确认要继续开票吗?");
                // Carries on only when the dialog returns true; false or null stops the save.
                if (!(result.GetValueOrDefault() && result.HasValue))
                {
                    return false;
                }
            }
            // Copies ConsumAmount and GuestName as computed in the constructor, so they are not
            // recomputed here.
            THInvoiceRecords saveModel = new THInvoiceRecords();
            saveModel._order_no = SelectedOrder._order_no;
            saveModel._room_no = SelectedOrder.RoomNumber;
            saveModel._guest_name = GuestName;
            saveModel._consume_amount = ConsumAmount;
            saveModel._invoice_no = InvoiceNo;
            if (SelectedOrder._in_state == Constants.RZZT5)
            {
                saveModel._invoice_type = "临客账务";
            }
            else
            {
                saveModel._invoice_type = "客人账务";
            }
            saveModel._invoice_amount = InvoiceAmount;
            saveModel._invoice_tax = InvoiceTax;
            // The operator name and the timestamp are taken when the save runs.
            saveModel._invoice_operator = User.GetUser()._name;
            saveModel._invoice_datetime = DateTime.Now;
            saveModel._invoice_remark = InvoiceRemark;
            // The list and totals are not reloaded here; Refresh does that.
            return HotelConnect.SaveHInvoiceRecords(saveModel);
        }

        public bool DeleteHInvoiceRecords(THInvoiceRecords thInvoiceRecords)
        {
            return HotelConnect.DeleteHInvoiceRecords(thInvoiceRecords);
        }

        /// <summary>
        /// Uses the same branch rule as the invoice filter. The group-level cases query by
        /// _rela_code only, and the others add _no from the order number. "#" is passed in every
        /// branch.
        /// </summary>
        private ObservableCollection<Accounts> GetAccounts(OrderRelaModel SelectOrders)
        {
            ObservableCollection<Accounts> accounts = new ObservableCollection<Accounts>();
            switch (SelectOrders._group_mark)
            {
                case "1"://酒店
                    accounts = HotelConnect.SearchHAccountsAndBalance(new THAccounts { _rela_code = SelectOrders._rela_code }, "#").List;
                    break;
                case "2":
                    if (SelectOrders._main_mark == "1")
                        accounts = HotelConnect.SearchHAccountsAndBalance(new THAccounts { _rela_code = SelectOrders._rela_code }, "#").List;
                    else accounts = HotelConnect.SearchHAccountsAndBalance(new THAccounts { _no = SelectOrders.UOrder._order_no, _rela_code = SelectOrders._rela_code }, "#").List;
                    break;
                default:
                    accounts = HotelConnect.SearchHAccountsAndBalance(new THAccounts { _no = SelectOrders.UOrder._order_no, _rela_code = SelectOrders._rela_code }, "#").List;
                    break;
            }
            return accounts;
        }

        #region 属性
        private float _ConsumAmount;
        /// <summary> 消费金额 </summary>
        public float ConsumAmount
        {
            get { return _ConsumAmount; }
            set
            {
                _ConsumAmount = value;
                this.RaisePropertyChanged("ConsumAmount");
            }
        }
        private float _OfInvoicedAmount;
        /// <summary> 已开票金额 </summary>
        public float OfInvoicedAmount
        {
            get { return _OfInvoicedAmount; }
            set
            {
                _OfInvoicedAmount = value;
                this.RaisePropertyChanged("OfInvoicedAmount");
            }
        }
        private ObservableCollection<THInvoiceRecords> _invoiceReordsList;
        /// <summary> 开票记录 </summary>
        public ObservableCollection<THInvoiceRecords> InvoiceRecordsList
        {
            get
            {
                // The getter creates the collection lazily, so it never returns null, and the
                // Clear calls before reassignment cannot fail on a null field.
                if (_invoiceReordsList == null)
                {
                    _invoiceReordsList = new ObservableCollection<THInvoiceRecords>();
                }
                return _invoiceReordsList;
            }
            set
            {
                _invoiceReordsList = value;
                this.RaisePropertyChanged("InvoiceRecordsList");
            }
        }
        private OrderRelaModel _SelectedOrder;
        public OrderRelaModel SelectedOrder
        {
            get { return _SelectedOrder; }
            set
            {
                _SelectedOrder = value;
                this.RaisePropertyChanged("SelectedOrder");
            }
        }
        private float _InvoiceAmount;
        /// <summary> 开票金额 </summary>
        public float InvoiceAmount
        {
            get { return _InvoiceAmount; }
            set
            {
                _InvoiceAmount = value;
                this.RaisePropertyChanged("InvoiceAmount");
            }
        }
        private float _InvoiceTax=0;
        /// <summary> 开票税率 </summary>
        public float InvoiceTax
        {
            get { return _InvoiceTax; }
            set
            {
                _InvoiceTax = value;
                this.RaisePropertyChanged("InvoiceTax");
            }
        }
        private string _InvoiceNo;
        /// <summary> 发票号 </summary>
        public string InvoiceNo
        {
            get { return _InvoiceNo; }
            set
            {
                _InvoiceNo = value;
                this.RaisePropertyChanged("InvoiceNo");
            }
        }
        private string _InvoiceRemark;
        /// <summary>  备注 </summary>
        public string InvoiceRemark
        {
            get { return _InvoiceRemark; }
            set
            {
                _InvoiceRemark = value;
                this.RaisePropertyChanged("InvoiceRemark");
            }
        }
        private string _GuestName;
        /// <summary> 客人姓名 </summary>
        public string GuestName
        {
            get { return _GuestName; }
            set
            {
                _GuestName = value;
                this.RaisePropertyChanged("GuestName");
            }
        }
        #endregion
    }
}
