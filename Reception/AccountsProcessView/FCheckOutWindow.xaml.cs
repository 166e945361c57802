/*
 * Drives a checkout dialog for one order. The constructor builds an FCheckOutVM from the given
 * OrderRelaModel, binds it as DataContext, and disables buttons that do not apply. Each posting
 * button, after any permission check, copies the view model's Statistical totals into
 * Accountsorder and opens a modal child window with those totals and the view model's
 * AddAccountsList. Afterwards it rewrites the displayed balance and its label from
 * Accountsorder.Ye. The confirm button saves through SaveHandle with the flag given at
 * construction and closes only when that returns true; for order types other than "6" it first
 * requires Ye to be exactly zero.
 */
using Common.Event;
using Model.HotelModels;
using Model.HotelService;
using Model.UserModels;
using Reception.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Reception.AccountsProcessView
{
    /// <summary>
    /// FCheckOutWindow.xaml 的交互逻辑
    /// </summary>
    public partial class FCheckOutWindow : RadWindow
    {
        /// <summary>
        /// Totals handed to the child dialogs. Most handlers refresh it from _vm.Statistical before
        /// use, and all of them read it back afterwards to update the displayed balance.
        /// </summary>
        public AccountsOrder Accountsorder;
        private FCheckOutVM _vm;
        /// <summary>
        /// Set from _vm.AddHAccounts by the handlers whose dialogs take it. It stays null until one
        /// of them runs.
        /// </summary>
        public THAccounts addHAccounts;
        /// <summary>
        /// The entry selected in the view model when reversal was last attempted. BtnRich_Click
        /// checks its business type, attribute and id.
        /// </summary>
        public Accounts accounts;
        /// <summary>
        /// Value passed in at construction and forwarded unchanged to SaveHandle.
        /// </summary>
        string flag = "";

        public FCheckOutWindow(OrderRelaModel orderRelaModel,string Flag)
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            flag = Flag;
            // Room charge is disabled when the order has no room number, unless _main_mark is "1".
            // The order-type check below may also disable it.
            if (string.IsNullOrEmpty(orderRelaModel.UOrder._room_no) && orderRelaModel._main_mark != "1")
            {
                BtnRoomCharge.IsEnabled = false;
            }
            // The view model must exist before orderType can be read, so the type-based disabling
            // comes after it.
            _vm = new FCheckOutVM(orderRelaModel);
            this.DataContext = _vm;
            // For order type "6" these six posting buttons are disabled, and BtnOk_Click also
            // skips the balance check for this type.
            if (_vm.orderType == "6")
            {
                BtnPayDeposit.IsEnabled = false;
                BtnRoomCharge.IsEnabled = false;
                BtnRefund.IsEnabled = false;
                BtnGua.IsEnabled = false;
                BtnFree.IsEnabled = false;
                BtnOther.IsEnabled = false;
            }
        }

        //确定
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // Order type "6" saves without requiring a zero balance. If SaveHandle returns false,
            // the window stays open.
            if (_vm.orderType == "6")
            {
                if (this._vm.SaveHandle(flag))
                {
                    this.Close();
                }
                return;
            }
            // Only a non-null balance of exactly zero can be saved. A null Ye or any nonzero value
            // shows the unbalanced-accounts message instead.
            if (_vm.SelectOrders.UOrder.Ye != null && _vm.SelectOrders.UOrder.Ye.GetValueOrDefault() == 0 && _vm.SelectOrders.UOrder.Ye != null)
            {
                if (this._vm.SaveHandle(flag))
                {
                    this.Close();
                }
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "账务未平" });
            }
        }

        //取消
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        //付押金
        private void BtnPayDeposit_Click(object sender, RoutedEventArgs e)
        {
            //权限校验
            if (!Common.User.VerifyAuthority(Common.Constants.TSQX0024))
            {
                return;
            }

            if (_vm != null)
            {
                // Takes the current totals from the view model so the dialog starts from
                // up-to-date figures.
                this.Accountsorder = _vm.Statistical;
            }

            // ShowDialog blocks until the child window closes, so the balance update below runs
            // only after the dialog is done with the shared totals and list.
            PayDepositWindow addpaydeposit = new PayDepositWindow(this.Accountsorder, this._vm.AddAccountsList, "1");
            addpaydeposit.ShowDialog();
            // The display value is the magnitude of Ye as a float, and Convert.ToDecimal turns a
            // null Ye into 0. Example: Ye = -150 gives Disye 150.
            this._vm.Disye = (float)Math.Abs(Convert.ToDecimal(this.Accountsorder.Ye));
            // The sign of Ye picks the label. Ye = 80 shows 应退 with 80, and Ye = -150 shows 应收
            // with 150. A zero or null Ye leaves the previous label in place.
            if (Accountsorder.Ye > 0 && Accountsorder.Ye != null)
            {
                this._vm.LabelText = "应退：";
            }
            else if (Accountsorder.Ye < 0 && Accountsorder.Ye != null)
            {
                this._vm.LabelText = "应收:";
            }
        }

        //微小商品
        private void BtnMinibars_Click(object sender, RoutedEventArgs e)
        {
            if (_vm != null)
            {
                // Follows the same refresh, dialog and relabel sequence as the deposit handler.
                this.Accountsorder = _vm.Statistical;
            }

            MinibarsWindow addminibars = new MinibarsWindow(this.Accountsorder, this._vm.AddAccountsList, "1");
            addminibars.ShowDialog();
            // Reads Ye only after the minibar dialog has closed.
            this._vm.Disye = (float)Math.Abs(Convert.ToDecimal(this.Accountsorder.Ye));
            if (Accountsorder.Ye > 0 && Accountsorder.Ye != null)
            {
                this._vm.LabelText = "应退：";
            }
            else if (Accountsorder.Ye < 0 && Accountsorder.Ye != null)
            {
                this._vm.LabelText = "应收:";
            }
        }

        //付房费
        private void BtnRoomCharge_Click(object sender, RoutedEventArgs e)
        {
            //权限校验
            if (!Common.User.VerifyAuthority(Common.Constants.TSQX0025))
            {
                return;
            }

            if (_vm != null)
            {
                this.Accountsorder = _vm.Statistical;
            }

            // Before the room-charge dialog opens, PayDeposit is overwritten with the order's
            // _price.
            this.Accountsorder.PayDeposit = Accountsorder._price;

            RoomChargeWindow addroomcharge = new RoomChargeWindow(this.Accountsorder, this._vm.AddAccountsList, "1");
            addroomcharge.ShowDialog();
            // Shows the magnitude of whatever balance the shared totals hold once the dialog has
            // closed.
            this._vm.Disye = (float)Math.Abs(Convert.ToDecimal(this.Accountsorder.Ye));
            if (Accountsorder.Ye > 0 && Accountsorder.Ye != null)
            {
                this._vm.LabelText = "应退：";
            }
            else if (Accountsorder.Ye < 0 && Accountsorder.Ye != null)
            {
                this._vm.LabelText = "应收:";
            }
        }

        //收款
        private void BtnCollection_Click(object sender, RoutedEventArgs e)
        {
            //权限校验
            if (!Common.User.VerifyAuthority(Common.Constants.TSQX0026))
            {
                return;
            }
            if (_vm != null)
            {
                this.Accountsorder = _vm.Statistical;
                // The dialog receives the negated balance. Ye = -200 puts 200 in
                // SelectedAccountsBlance, and Ye = 50 puts -50.
                this.Accountsorder.SelectedAccountsBlance = -this.Accountsorder.Ye;
                // The collection window also takes the AddHAccounts record, so it is captured here
                // alongside the totals.
                this.addHAccounts = _vm.AddHAccounts;
            }
            CollectionWindow addcollection = new CollectionWindow(this.Accountsorder, this.addHAccounts, this._vm.AddAccountsList,"1");
            addcollection.ShowDialog();
            this._vm.Disye = (float)Math.Abs(Convert.ToDecimal(this.Accountsorder.Ye));
            if (Accountsorder.Ye > 0 && Accountsorder.Ye != null)
            {
                this._vm.LabelText = "应退：";
            }
            else if (Accountsorder.Ye < 0 && Accountsorder.Ye != null)
            {
                this._vm.LabelText = "应收:";
            }
        }

        //退款
        private void BtnRefund_Click(object sender, RoutedEventArgs e)
        {
            //权限校验
            if (!Common.User.VerifyAuthority(Common.Constants.TSQX0027))
            {
                return;
            }

            if (_vm != null)
            {
                this.Accountsorder = _vm.Statistical;
                // The refund dialog takes the same AddHAccounts record as collection, but no
                // negated balance is prepared for it.
                this.addHAccounts = _vm.AddHAccounts;
            }
            RefundWindow addrefund = new RefundWindow(this.Accountsorder, this.addHAccounts, this._vm.AddAccountsList, "1");
            addrefund.ShowDialog();
            this._vm.Disye = (float)Math.Abs(Convert.ToDecimal(this.Accountsorder.Ye));
            if (Accountsorder.Ye > 0 && Accountsorder.Ye != null)
            {
                this._vm.LabelText = "应退：";
            }
            else if (Accountsorder.Ye < 0 && Accountsorder.Ye != null)
            {
                this._vm.LabelText = "应收:";
            }
        }

        //挂账
        private void BtnGua_Click(object sender, RoutedEventArgs e)
        {
            //权限校验
            if (!Common.User.VerifyAuthority(Common.Constants.TSQX0028))
            {
                return;
            }

            if (_vm != null)
            {
                this.Accountsorder = _vm.Statistical;
                // As with collection, the dialog receives the negated balance, e.g. Ye = -300
                // gives 300.
                this.Accountsorder.SelectedAccountsBlance = -this.Accountsorder.Ye;
                this.addHAccounts = _vm.AddHAccounts;
            }
            GuaWindow addgua = new GuaWindow(this.Accountsorder, this.addHAccounts, this._vm.AddAccountsList,"1");
            addgua.ShowDialog();
            this._vm.Disye = (float)Math.Abs(Convert.ToDecimal(this.Accountsorder.Ye));
            if (Accountsorder.Ye > 0 && Accountsorder.Ye != null)
            {
                this._vm.LabelText = "应退：";
            }
            else if (Accountsorder.Ye < 0 && Accountsorder.Ye != null)
            {
                this._vm.LabelText = "应收:";
            }
        }

        //冲调
        private void BtnRich_Click(object sender, RoutedEventArgs e)
        {
            //权限校验
            if (!Common.User.VerifyAuthority(Common.Constants.TSQX0013))
            {
                return;
            }

            if (_vm != null)
            {
                this.Accountsorder = _vm.Statistical;
                this.addHAccounts = _vm.AddHAccounts;
                // Reversal works on the entry currently selected in the view model. Its business
                // type decides which extra permission, if any, is needed.
                this.accounts = _vm.SelectAccounts;

                // This type is rejected silently, with no message and no balance refresh.
                if (this.accounts._business_type == Common.Constants.YYXM_JS_SK_AliCreditIn)
                {
                    return;
                }

                // Besides TSQX0013, this type also needs TSQX0014.
                if (this.accounts._business_type == Common.Constants.YYXM_SR_XF_KFB)
                {
                    //权限校验
                    if (!Common.User.VerifyAuthority(Common.Constants.TSQX0014))
                    {
                        return;
                    }
                }

                // These five types need TSQX0015 on top of TSQX0013.
                if (this.accounts._business_type == Common.Constants.YYXM_SR_FF_QRZ || this.accounts._business_type == Common.Constants.YYXM_SR_FF_BRZ
                || this.accounts._business_type == Common.Constants.YYXM_SR_FF_ZD || this.accounts._business_type == Common.Constants.YYXM_SR_FF_FFZK
                || this.accounts._business_type == Common.Constants.YYXM_SR_FF_JCF)
                {
                    //权限校验
                    if (!Common.User.VerifyAuthority(Common.Constants.TSQX0015))
                    {
                        return;
                    }
                }

                // These four types need TSQX0016 on top of TSQX0013.
                if (this.accounts._business_type == Common.Constants.YYXM_JS_YJ_XJ || this.accounts._business_type == Common.Constants.YYXM_JS_YJ_YHK
                    || this.accounts._business_type == Common.Constants.YYXM_JS_YJ_HYDB || this.accounts._business_type == Common.Constants.YYXM_JS_YJ_YSQ)
                {
                    //权限校验
                    if (!Common.User.VerifyAuthority(Common.Constants.TSQX0016))
                    {
                        return;
                    }
                }

                // This type is also rejected silently before any message is shown.
                if (this.accounts._business_type == "YW-JS-GZ-THIRD")
                {
                    return;
                }
            }
            // A null business type means no usable entry is selected, so the user is asked to pick
            // the entry to reverse.
            if (accounts._business_type == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "请先选择被冲调账务" });
                return;
            }

            // Reversal goes ahead only when _acc_attr is set and is neither "4" nor "0", and the
            // entry has a non-empty id. If any of these fails, the cannot-reverse message is
            // shown.
            if (accounts._acc_attr != null && !accounts._acc_attr.Equals("4") && !accounts._acc_attr.Equals("0")
                && accounts._id != null && !accounts._id.Equals("") && accounts._business_type != "YW-JS-GZ-THIRD")
            {
                // Four payment business types each get their own refusal message instead of the
                // reversal dialog.
                if (accounts._business_type == "YW-JS-SK-AliPay")
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "支付宝收款暂不允许冲调" });
                }
                else if (accounts._business_type == "YW-JS-SK-WXinPay")
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "微信收款暂不允许冲调" });
                }
                else if (accounts._business_type == "YW-JS-TK-AliPay")
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "支付宝退款暂不允许冲调" });
                }
                else if (accounts._business_type == "YW-JS-TK-WeChatPay")
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "微信退款暂不允许冲调" });
                }
                else
                {
                    // Unlike the other dialogs here, RichWindow is also given the selected
                    // Accounts entry.
                    RichWindow  addrich = new RichWindow(this.Accountsorder, this.addHAccounts, this.accounts, this._vm.AddAccountsList, "1");
                    addrich.ShowDialog();
                }
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "该数据不能冲调" });
            }
            // Every path that reaches here refreshes the balance, including the refusal messages,
            // so the display is rewritten even when no dialog was shown.
            this._vm.Disye = (float)Math.Abs(Convert.ToDecimal(this.Accountsorder.Ye));
            if (Accountsorder.Ye > 0 && Accountsorder.Ye != null)
            {
                this._vm.LabelText = "应退：";
            }
            else if (Accountsorder.Ye < 0 && Accountsorder.Ye != null)
            {
                this._vm.LabelText = "应收:";
            }
        }

        //冲免
        private void BtnFree_Click(object sender, RoutedEventArgs e)
        {
            //权限校验
            if (!Common.User.VerifyAuthority(Common.Constants.TSQX0020))
            {
                return;
            }

            if (_vm != null)
            {
                this.Accountsorder = _vm.Statistical;
                this.addHAccounts = _vm.AddHAccounts;
            }
            // The waiver dialog gets the totals, AddHAccounts and the shared list, like refund.
            FreeWindow addfree = new FreeWindow(this.Accountsorder, this.addHAccounts, this._vm.AddAccountsList,"1");
            addfree.ShowDialog();
            this._vm.Disye = (float)Math.Abs(Convert.ToDecimal(this.Accountsorder.Ye));
            if (Accountsorder.Ye > 0 && Accountsorder.Ye != null)
            {
                this._vm.LabelText = "应退：";
            }
            else if (Accountsorder.Ye < 0 && Accountsorder.Ye != null)
            {
                this._vm.LabelText = "应收:";
            }
        }

        //其他
        private void BtnOther_Click(object sender, RoutedEventArgs e)
        {
            if (_vm != null)
            {
                this.Accountsorder = _vm.Statistical;
                this.addHAccounts = _vm.AddHAccounts;
            }
            // The other-items dialog takes the same arguments as the waiver dialog.
            OtherWindow addother = new OtherWindow(this.Accountsorder, this.addHAccounts, this._vm.AddAccountsList, "1");
            addother.ShowDialog();
            this._vm.Disye = (float)Math.Abs(Convert.ToDecimal(this.Accountsorder.Ye));
            if (Accountsorder.Ye > 0 && Accountsorder.Ye != null)
            {
                this._vm.LabelText = "应退：";
            }
            else if (Accountsorder.Ye < 0 && Accountsorder.Ye != null)
            {
                this._vm.LabelText = "应收:";
            }
        }

        /// <summary>
        /// Removes the row selected in DataGrid2 through the view model, then refreshes the balance
        /// display from Accountsorder.
        /// </summary>
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (_vm == null)
            {
                // Falls back to the bound DataContext if the field is not set.
                _vm = this.DataContext as FCheckOutVM;
            }
            // Nothing happens when no row is selected or the selection is not an Accounts item.
            var btn = this.DataGrid2.SelectedItem as Accounts;
            if (btn == null)
            { return; }
            // DeleteCommand receives both the row and the selected order's UOrder.
            if (_vm != null) this._vm.DeleteCommand(btn, this._vm.SelectOrders.UOrder);

            // Accountsorder is refreshed only if no earlier handler has set it. Otherwise the
            // object set by the most recent handler is reused for the display update.
            if (_vm != null && this.Accountsorder == null)
            {
                this.Accountsorder = _vm.Statistical;
            }
            // As in the other handlers, Disye shows the magnitude, with a null Ye shown as 0.
            this._vm.Disye = (float)Math.Abs(Convert.ToDecimal(this.Accountsorder.Ye));
            if (Accountsorder.Ye > 0 && Accountsorder.Ye != null)
            {
                this._vm.LabelText = "应退：";
            }
            else if (Accountsorder.Ye < 0 && Accountsorder.Ye != null)
            {
                this._vm.LabelText = "应收:";
            }
        }
    }
}
