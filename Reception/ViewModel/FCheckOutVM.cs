/*
 * View model for reopening a settled order. The constructor finds the order type from the live
 * orders, or from the history orders, then calls Refresh. Refresh loads the existing accounts and
 * writes the totals into Statistical, which is the AccountsOrder stored on SelectOrders. New
 * entries collect in AddAccountsList; DeleteCommand removes one and reverses its effect on the
 * totals. SaveHandle converts the new entries and sends them to HotelConnect.SaveFCheckOut with
 * the relation code and, except for temporary accounts, the history order.
 */
using Common;
using Common.Event;
using Common.ViewModelBase;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Reception.ViewModel
{
    /// <summary>
    /// 反结账：已结订单的账务重新打开，补录账目后须账务平衡才能保存
    /// </summary>
    public class FCheckOutVM : BaseViewModel
    {
        #region 字段
        /// <summary>
        /// Stays null when neither the live nor the history order lookup finds the order number.
        /// </summary>
        public string orderType;
        private OrderRelaModel _selectOrders;
        private THAccounts _addHAccounts;
        private Accounts _selectAccounts;
        private ObservableCollection<Accounts> _accountsList;
        private ObservableCollection<Accounts> _addAccounts;
        private float _disye;
        private string _labelText = "应收:";
        #endregion

        public FCheckOutVM(OrderRelaModel orderRelaModel)
        {
            SelectOrders = orderRelaModel;
            var orders = UserConnect.SearchUOrder(new TUOrder { _order_no = orderRelaModel._order_no });
            if (orders.Count > 0)
            {
                orderType = orders.First()._order_type;
            }
            else
            {
                // Settled orders may no longer be live, so the history table is searched by
                // check-in number.
                var history = UserConnect.SearchUHistoryOrder(new TUHistoryOrder { _checkinno = orderRelaModel._order_no });
                if (history.Count > 0) orderType = history.First()._order_type;
            }
            Refresh();
        }

        #region 属性
        /// <summary>订单数据</summary>
        public OrderRelaModel SelectOrders
        {
            // Like the other collection and model properties here, the getter never returns null:
            // it creates and keeps an empty value. Setting null causes a new empty value on the
            // next read.
            get { return _selectOrders ?? (_selectOrders = new OrderRelaModel()); }
            set { _selectOrders = value; RaisePropertyChanged("SelectOrders"); }
        }

        /// <summary>账务统计（子窗口在其上累加，"1"模式）</summary>
        public AccountsOrder Statistical
        {
            get
            {
                // A missing UOrder is created on SelectOrders itself, so anyone holding
                // SelectOrders sees the same totals object.
                if (SelectOrders.UOrder == null) SelectOrders.UOrder = new AccountsOrder();
                return SelectOrders.UOrder;
            }
        }

        /// <summary>新加入账目信息</summary>
        public THAccounts AddHAccounts
        {
            get { return _addHAccounts ?? (_addHAccounts = new THAccounts()); }
            set { _addHAccounts = value; RaisePropertyChanged("AddHAccounts"); }
        }

        /// <summary>选中账目（冲调对象）</summary>
        public Accounts SelectAccounts
        {
            get { return _selectAccounts ?? (_selectAccounts = new Accounts()); }
            set { _selectAccounts = value; RaisePropertyChanged("SelectAccounts"); }
        }

        /// <summary>订单已有账目</summary>
        public ObservableCollection<Accounts> AccountsList
        {
            get { return _accountsList ?? (_accountsList = new ObservableCollection<Accounts>()); }
            set { _accountsList = value; RaisePropertyChanged("AccountsList"); }
        }

        /// <summary>本次反结账新增账目</summary>
        public ObservableCollection<Accounts> AddAccountsList
        {
            get { return _addAccounts ?? (_addAccounts = new ObservableCollection<Accounts>()); }
            set { _addAccounts = value; RaisePropertyChanged("AddAccountsList"); }
        }

        /// <summary>余额绝对值</summary>
        public float Disye
        {
            get { return _disye; }
            set { _disye = value; RaisePropertyChanged("Disye"); }
        }

        /// <summary>应收/应退</summary>
        public string LabelText
        {
            get { return _labelText; }
            set { _labelText = value; RaisePropertyChanged("LabelText"); }
        }
        #endregion

        #region 方法
        /// <summary>读取订单已有账目与余额</summary>
        public void Refresh()
        {
            // A main mark of "1" queries every account in the relation code; otherwise the query
            // also narrows to this order number.
            var query = SelectOrders._main_mark == "1"
                ? new THAccounts { _rela_code = SelectOrders._rela_code }
                : new THAccounts { _no = SelectOrders._order_no, _rela_code = SelectOrders._rela_code };
            var balance = HotelConnect.SearchHAccountsAndBalance(query, "#");
            AccountsList = balance.List ?? new ObservableCollection<Accounts>();
            var ao = Statistical;
            // Totals are replaced only when the service returns an order account; otherwise
            // earlier values stay.
            if (balance.OrderAccount != null)
            {
                ao.Ye = balance.OrderAccount.Ye;
                ao.Zxf = balance.OrderAccount.Zxf;
                ao.Zsk = balance.OrderAccount.Zsk;
            }
            // The order number and relation code are filled only where still empty, so existing
            // values are not overwritten.
            if (ao._order_no == null) ao._order_no = SelectOrders._order_no;
            if (ao.RelaCode == null) ao.RelaCode = SelectOrders._rela_code;
            // A null balance counts as 0. For example, Ye = -120 gives Disye = 120.
            Disye = Math.Abs(ao.Ye.GetValueOrDefault());
        }

        /// <summary>
        /// 保存反结账：flag 为 "1" 时是临时账（非在住客，无历史订单）
        /// </summary>
        public bool SaveHandle(string flag)
        {
            // At least one new entry is required before anything is sent.
            if (AddAccountsList.Count == 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "空消费不能提交" });
                return false;
            }
            var list = AddAccountsList.Select(ToHAccounts).ToList();
            TUHistoryOrder history = null;
            // For temporary accounts (flag "1") no history order is looked up and null is sent.
            // Otherwise history is the first match, or null if there is none.
            if (flag != "1")
            {
                history = UserConnect.SearchUHistoryOrder(new TUHistoryOrder { _checkinno = SelectOrders._order_no }).FirstOrDefault();
            }
            string ret = HotelConnect.SaveFCheckOut(list, SelectOrders._rela_code, history, SelectOrders._order_no);
            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ret });
            // Success means the reply starts with Constants.SUCCESS. A null reply counts as
            // failure. The reply is shown to the user either way.
            return ret != null && ret.StartsWith(Constants.SUCCESS);
        }

        /// <summary>删除本次新增账目，并冲回统计</summary>
        public void DeleteCommand(Accounts obj, AccountsOrder uOrder)
        {
            // Only entries added in this session can be removed; existing accounts and null are
            // ignored.
            if (obj == null || !AddAccountsList.Contains(obj)) return;
            float money = obj._money.GetValueOrDefault();
            string type = obj._business_type ?? "";
            // Types are matched by prefix in this order: "YW-SR" first, then "YW-JS-TK". Anything
            // else, including a null type, takes the last branch. For example, deleting a
            // consumption of 100 with Zxf 300 and Ye -300 gives Zxf 200 and Ye -200.
            if (type.StartsWith("YW-SR"))
            {
                // 消费：余额加回
                uOrder.Zxf = uOrder.Zxf.GetValueOrDefault() - money;
                uOrder.Ye = uOrder.Ye.GetValueOrDefault() + money;
            }
            else if (type.StartsWith("YW-JS-TK"))
            {
                // 退款：收款与余额加回
                uOrder.Zsk = uOrder.Zsk.GetValueOrDefault() + money;
                // For example, a refund of 100 with Zsk 500 and Ye 200 gives Zsk 600 and Ye 300.
                uOrder.Ye = uOrder.Ye.GetValueOrDefault() + money;
            }
            else
            {
                // 收款/挂账/冲免等结算：收款与余额减回
                uOrder.Zsk = uOrder.Zsk.GetValueOrDefault() - money;
                uOrder.Ye = uOrder.Ye.GetValueOrDefault() - money;
            }
            // The entry is removed after the totals are adjusted. A null amount counts as 0, so
            // only the entry goes.
            AddAccountsList.Remove(obj);
        }

        /// <summary>
        /// Copies the client account field by field. Any Accounts field not listed stays at its
        /// default and does not reach the service.
        /// </summary>
        private static THAccounts ToHAccounts(Accounts items)
        {
            return new THAccounts
            {
                _id = items._id,
                _archives_no = items._archives_no,
                _business_detail = items._business_detail,
                _business_type = items._business_type,
                _class_no = items._class_no,
                _consume_time = items._consume_time,
                _create_time = items._create_time,
                _creater = items._creater,
                _custom_acc_no = items._custom_acc_no,
                _name = items._name,
                _no = items._no,
                _num = items._num,
                _page = items._page,
                _payment_method = items._payment_method,
                _red = items._red,
                _rela_code = items._rela_code,
                _money = items._money,
                _remark = items._remark,
                _room_night_no = items._room_night_no,
                _room_no = items._room_no,
                _serial_no = items._serial_no,
                _voucher_no = items._voucher_no,
                _flag = items._flag,
                _info = items._info,
                _hUnitAccount = items._hUnitAccount,
                _hAccounts_paid = items._hAccounts_paid,
                _warehousecode = items._warehousecode,
                _room_code = items._room_code
            };
        }
        #endregion
    }
}
