/*
 * Backs a window for invoicing one member card consumption record. The constructor takes the
 * record's money as the invoiceable amount. It then loads the existing invoice records with the
 * same order number through HotelConnect and sums their amounts into OfInvoicedAmount.
 * SaveHInvoiceRecords checks the entered amount, number and tax, then saves one new record of type
 * 会员充值. Refresh reloads the list and total and clears the entry fields. DeleteHInvoiceRecords
 * passes a record straight to HotelConnect, so Refresh is what brings the total up to date after a
 * save or delete.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common.Event;
using Common.Utils;
using Common.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;
using MemberManagement.ChildWindow;
using Model.HotelService;
using Model.MemberService;
using Model.ServiceConnect;
using Telerik.Windows.Controls;
using Common.ShowWindow;
using System.Windows.Controls;
using Common;
using Model.UserService;

namespace MemberManagement.ViewModel
{
    class BeInvoicedVm : BaseViewModel
    {
        /// <summary>
        /// Reference amount taken from the consumption record's money; a null money value becomes
        /// 0.
        /// </summary>
        private float _ConsumAmount;
        /// <summary>
        /// 可开发票金额
        /// </summary>
        public float ConsumAmount
        {
            get { return _ConsumAmount; }
            set { _ConsumAmount = value; RaisePropertyChanged("ConsumAmount"); }
        }

        /// <summary>
        /// Sum of _invoice_amount over InvoiceRecordsList, recomputed only in the constructor and
        /// in Refresh, not whenever the list changes.
        /// </summary>
        private float _OfInvoicedAmount;
        /// <summary>
        /// 已开发票金额
        /// </summary>
        public float OfInvoicedAmount
        {
            get { return _OfInvoicedAmount; }
            set { _OfInvoicedAmount = value; RaisePropertyChanged("OfInvoicedAmount"); }
        }

        private ObservableCollection<THInvoiceRecords> _invoiceRecordsList;

        /// <summary>
        /// 发票记录列表
        /// </summary>
        public ObservableCollection<THInvoiceRecords> InvoiceRecordsList
        {
            // Created on first read so Clear and Sum have a collection before any list is loaded;
            // the setter may still replace it with the list the service returns.
            get { if (_invoiceRecordsList == null) { _invoiceRecordsList = new ObservableCollection<THInvoiceRecords>(); } return _invoiceRecordsList; }
            set { _invoiceRecordsList = value; RaisePropertyChanged("InvoiceRecordsList"); }
        }

        private TMemberCardConsume _SelectedMemberCardConsume;
        /// <summary>
        /// 选中的消费记录
        /// </summary>
        public TMemberCardConsume SelectedMemberCardConsume
        {
            get { return _SelectedMemberCardConsume; }
            set { _SelectedMemberCardConsume = value; RaisePropertyChanged("SelectedMemberCardConsume"); }
        }

        private float _InvoiceAmount;
        /// <summary>
        /// 发票金额
        /// </summary>
        public float InvoiceAmount
        {
            get { return _InvoiceAmount; }
            set { _InvoiceAmount = value; RaisePropertyChanged("InvoiceAmount"); }
        }

        private float _InvoiceTax;
        /// <summary>
        /// 发票税率
        /// </summary>
        public float InvoiceTax
        {
            get { return _InvoiceTax; }
            set { _InvoiceTax = value; RaisePropertyChanged("InvoiceTax"); }
        }

        private string _InvoiceNo;
        /// <summary>
        /// 发票单号
        /// </summary>
        public string InvoiceNo
        {
            get { return _InvoiceNo; }
            set { _InvoiceNo = value; RaisePropertyChanged("InvoiceNo"); }
        }

        private string _InvoiceRemark;
        /// <summary>
        /// 发票备注
        /// </summary>
        public string InvoiceRemark
        {
            get { return _InvoiceRemark; }
            set { _InvoiceRemark = value; RaisePropertyChanged("InvoiceRemark"); }
        }

        private string _GuestName;
        /// <summary>
        /// 开票人
        /// </summary>
        public string GuestName
        {
            get { return _GuestName; }
            set { _GuestName = value; RaisePropertyChanged("GuestName"); }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="memberCardConsume">会员消费记录</param>
        public BeInvoicedVm(TMemberCardConsume memberCardConsume)
        {
            this.SelectedMemberCardConsume = memberCardConsume;
            // With no money value the invoiceable amount is 0, so any positive invoice will count
            // as going over it in SaveHInvoiceRecords.
            this.ConsumAmount = SelectedMemberCardConsume._money.HasValue ? (float)SelectedMemberCardConsume._money : 0;
            InvoiceRecordsList.Clear();
            var _tmpHInvoiceRecords = new THInvoiceRecords();
            _tmpHInvoiceRecords._order_no = SelectedMemberCardConsume._order_no;
            // Only _order_no is set on the query object, so the search is by order number; the
            // returned list replaces the collection rather than filling the one just cleared.
            InvoiceRecordsList = HotelConnect.SearchHInvoiceRecords(_tmpHInvoiceRecords, null).List;
            OfInvoicedAmount = InvoiceRecordsList.Sum(cc => cc._invoice_amount.Value);
            GuestName = SelectedMemberCardConsume._member_name;
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void Refresh()
        {
            InvoiceRecordsList.Clear();
            InvoiceRecordsList = HotelConnect.SearchHInvoiceRecords(new THInvoiceRecords() { _order_no = SelectedMemberCardConsume._order_no }, null).List;
            OfInvoicedAmount = InvoiceRecordsList.Sum(cc => cc._invoice_amount.Value);
            // Entry fields are reset after reloading so the next save starts blank; an
            // InvoiceAmount of 0 is rejected by SaveHInvoiceRecords until the user enters a value.
            this.InvoiceNo = null;
            this.InvoiceAmount = 0;
            this.InvoiceRemark = null;
            this.InvoiceTax = 0;
        }

        /// <summary>
        /// 保存入账
        /// </summary>
        /// <returns></returns>
        public bool SaveHInvoiceRecords()
        {
            // Checks run in order: positive amount, non-blank invoice number, then the overage
            // prompt; the first failure shows its message and returns false without saving.
            if (InvoiceAmount <= 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "开票金额不能小于等于零！" });
                return false;
            }
            if (string.IsNullOrWhiteSpace(this.InvoiceNo))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "发票编号不能为空！" });
                return false;
            }
            // The confirmation appears only when the new total would exceed ConsumAmount and no
            // tax rate is entered. Example: ConsumAmount 1000, OfInvoicedAmount 800, InvoiceAmount
            // 300 gives 100 over; with InvoiceTax 0 the user is asked, with InvoiceTax 6 it saves
            // without asking.
            if (InvoiceAmount + OfInvoicedAmount - ConsumAmount > 0 && InvoiceTax <= 0)
            {
                if (UMessageBox.Show(Constants.TOOLTIPTITLE, "开票金额超过充值金额，确认要继续开票吗?") != true)
                {
                    return false;
                }
            }
            // Room number is empty, the type is fixed to member recharge, and the operator name
            // comes from the logged-in user cast to THUser; the service result is returned as is.
            return HotelConnect.SaveHInvoiceRecords(new THInvoiceRecords
            {
                _order_no = SelectedMemberCardConsume._order_no,
                _room_no = "",
                _guest_name = this.GuestName,
                _consume_amount = this.ConsumAmount,
                _invoice_no = this.InvoiceNo,
                _invoice_type = "会员充值",
                _invoice_amount = this.InvoiceAmount,
                _invoice_tax = this.InvoiceTax,
                _invoice_operator = ((THUser)Common.User.GetUser())._name,
                _invoice_datetime = DateTime.Now,
                _invoice_remark = this.InvoiceRemark
            });
        }

        /// <summary>
        /// 删除发票记录
        /// </summary>
        /// <param name="thInvoiceRecords"></param>
        /// <returns></returns>
        public bool DeleteHInvoiceRecords(THInvoiceRecords thInvoiceRecords)
        {
            // Does not touch InvoiceRecordsList or OfInvoicedAmount; call Refresh afterwards to
            // show the change.
            return HotelConnect.DeleteHInvoiceRecords(thInvoiceRecords);
        }
    }
}
