/*
 * Hosts the account-processing dialog for one order, with an InvoicingVM built from the order
 * relation model and bound as DataContext. Most buttons pass an authority check and then open a
 * modal child dialog with the view model's current order and its AddAccountsList. When a child
 * dialog closes, the handler reads the order's balance Ye again and updates the displayed amount
 * Disye and the refund/collect label. Confirming saves through SaveHandle, and only when the
 * balance is exactly zero. The add button closes the window once SaveAddAccount succeeds.
 */
using System;
using System.Windows;
using Telerik.Windows.Controls;
using Reception.ViewModel;
using Model.UserModels;
using Model.HotelModels;
using Model.UserService;
using Model.HotelService;
using System.Windows.Controls;

namespace Reception.AccountsProcessView
{
    public partial class InvoicingWindow : RadWindow
    {
        /// <summary>
        /// Each handler sets this to the view model's SelectOrders.UOrder, passes it to a child
        /// dialog, and reads its Ye after the dialog closes.
        /// </summary>
        public AccountsOrder Accountsorder;
        private InvoicingVM _vm;
        /// <summary>
        /// The mode string from the constructor, passed unchanged to SaveHandle on confirm.
        /// </summary>
        private string flag = "";
        /// <summary>
        /// Several handlers copy the view model's AddHAccounts into this field and then pass it to
        /// their child dialog.
        /// </summary>
        public THAccounts addHAccounts;
        /// <summary>
        /// The entry selected in the view model; the reversal handler reads it to decide which
        /// extra authority check applies.
        /// </summary>
        public Accounts accounts;

        public InvoicingWindow(OrderRelaModel orderRelaModel, string Flag)
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            Owner = Application.Current.MainWindow;
            flag = Flag;
            // The order must be a TUOrder; a null or empty room number disables room charging for
            // this window.
            if (string.IsNullOrEmpty(((TUOrder)orderRelaModel.UOrder)._room_no))
            {
                BtnRoomCharge.IsEnabled = false;
            }
            // The view model is created after InitializeComponent, so the controls exist before
            // the DataContext binds them.
            this._vm = new InvoicingVM(orderRelaModel);
            this.DataContext = _vm;
        }

        #region 按钮的单击事件

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // The window closes only when the balance is exactly zero. A null balance also counts
            // as unbalanced and shows "账务未平" (accounts not balanced) without saving.
            if (this._vm.SelectOrders.UOrder.Ye != 0 || this._vm.SelectOrders.UOrder.Ye == null)
            {
                Common.Event.EventHandlerArgs args = new Common.Event.EventHandlerArgs { Message = "账务未平" };
                Common.Event.CustomShowMessage.ShowMessage(null, args);
                return;
            }
            // The window stays open if SaveHandle reports failure.
            if (this._vm.SaveHandle(flag))
            {
                this.Close();
            }
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void BtnPayDeposit_Click(object sender, RoutedEventArgs e)
        {
            if (Common.User.VerifyAuthority(Common.Constants.TSQX0024))
            {
                if (this._vm != null)
                {
                    // The child dialog receives this same order object, so the balance read after
                    // ShowDialog is whatever the dialog left in it.
                    Accountsorder = this._vm.SelectOrders.UOrder;
                }

                PayDepositWindow frm = new PayDepositWindow(Accountsorder, _vm.AddAccountsList, "1");
                frm.ShowDialog();
                // Disye holds the size of the balance and the label holds its direction. Ye =
                // -120.5 gives 120.5 with 应收 (to collect), and Ye = 80 gives 80 with 应退 (to
                // refund). A zero balance leaves the previous label in place, and a null Ye
                // converts to 0.
                _vm.Disye = (float)Math.Abs(Convert.ToDecimal(Accountsorder.Ye));
                if (Accountsorder.Ye > 0)
                {
                    _vm.LabelText = "应退：";
                }
                else if (Accountsorder.Ye < 0)
                {
                    _vm.LabelText = "应收:";
                }
            }
        }

        private void BtnMinibars_Click(object sender, RoutedEventArgs e)
        {
            // Unlike most handlers, the minibar dialog opens without an authority check.
            if (this._vm != null)
            {
                Accountsorder = this._vm.SelectOrders.UOrder;
            }

            MinibarsWindow frm = new MinibarsWindow(Accountsorder, _vm.AddAccountsList, "1");
            frm.ShowDialog();
            _vm.Disye = (float)Math.Abs(Convert.ToDecimal(Accountsorder.Ye));
            if (Accountsorder.Ye > 0)
            {
                _vm.LabelText = "应退：";
            }
            else if (Accountsorder.Ye < 0)
            {
                _vm.LabelText = "应收:";
            }
        }

        private void BtnRoomCharge_Click(object sender, RoutedEventArgs e)
        {
            if (Common.User.VerifyAuthority(Common.Constants.TSQX0025))
            {
                if (this._vm != null)
                {
                    Accountsorder = this._vm.SelectOrders.UOrder;
                }

                // Before the dialog opens, the room price is copied into PayDeposit, so the room
                // charge dialog receives it through that property.
                Accountsorder.PayDeposit = Accountsorder._price;
                RoomChargeWindow frm = new RoomChargeWindow(Accountsorder, _vm.AddAccountsList, "1");
                frm.ShowDialog();
                _vm.Disye = (float)Math.Abs(Convert.ToDecimal(Accountsorder.Ye));
                if (Accountsorder.Ye > 0)
                {
                    _vm.LabelText = "应退：";
                }
                else if (Accountsorder.Ye < 0)
                {
                    _vm.LabelText = "应收:";
                }
            }

        }

        private void BtnCollection_Click(object sender, RoutedEventArgs e)
        {
            if (Common.User.VerifyAuthority(Common.Constants.TSQX0026))
            {
                if (this._vm != null)
                {
                    Accountsorder = this._vm.SelectOrders.UOrder;
                    // The amount to collect is preloaded as the negated balance, so Ye = -300
                    // gives SelectedAccountsBlance 300.
                    Accountsorder.SelectedAccountsBlance = -Accountsorder.Ye;
                    this.addHAccounts = this._vm.AddHAccounts;
                }

                CollectionWindow frm = new CollectionWindow(Accountsorder, addHAccounts, _vm.AddAccountsList, "1");
                frm.ShowDialog();
                // Unlike the other handlers, this keeps the sign and rounds to two places: Ye =
                // -45.678 displays -45.68, and a null Ye displays 0.
                _vm.Disye = (float)Math.Round(Accountsorder.Ye ?? 0, 2);
                if (Accountsorder.Ye > 0)
                {
                    _vm.LabelText = "应退：";
                }
                else if (Accountsorder.Ye < 0)
                {
                    _vm.LabelText = "应收:";
                }
            }

        }

        private void BtnRefund_Click(object sender, RoutedEventArgs e)
        {
            if (Common.User.VerifyAuthority(Common.Constants.TSQX0027))
            {
                if (this._vm != null)
                {
                    Accountsorder = this._vm.SelectOrders.UOrder;
                    this.addHAccounts = this._vm.AddHAccounts;
                }

                RefundManageWindow frm = new RefundManageWindow(Accountsorder, _vm.AddAccountsList, "1");
                frm.ShowDialog();
                // The view model reloads its account list only when the dialog reports a non-cash
                // refund.
                if (!frm.isCashRefund)
                {
                    _vm.RefreshAccList();
                }

                _vm.Disye = (float)Math.Abs(Convert.ToDecimal(Accountsorder.Ye));
                if (Accountsorder.Ye > 0)
                {
                    _vm.LabelText = "应退：";
                }
                else if (Accountsorder.Ye < 0)
                {
                    _vm.LabelText = "应收:";
                }
            }
        }

        private void BtnGua_Click(object sender, RoutedEventArgs e)
        {
            if (Common.User.VerifyAuthority(Common.Constants.TSQX0028))
            {
                if (this._vm != null)
                {
                    Accountsorder = this._vm.SelectOrders.UOrder;
                    // As in collection, the negated balance is preloaded as the selected amount
                    // before the dialog opens.
                    Accountsorder.SelectedAccountsBlance = -Accountsorder.Ye;
                    addHAccounts = _vm.AddHAccounts;
                }

                GuaWindow frm = new GuaWindow(Accountsorder, addHAccounts, _vm.AddAccountsList, "1");
                frm.ShowDialog();
                _vm.Disye = (float)Math.Abs(Convert.ToDecimal(Accountsorder.Ye));
                if (Accountsorder.Ye > 0)
                {
                    _vm.LabelText = "应退：";
                }
                else if (Accountsorder.Ye < 0)
                {
                    _vm.LabelText = "应收:";
                }
            }

        }
        private void BtnRich_Click(object sender, RoutedEventArgs e)
        {
            // Reversal needs TSQX0013, and some business types of the selected entry also need a
            // second authority. If that second check fails, the handler returns with no message
            // and no balance refresh.
            if (Common.User.VerifyAuthority(Common.Constants.TSQX0013))
            {
                if (this._vm != null)
                {
                    Accountsorder = _vm.SelectOrders.UOrder;
                    addHAccounts = _vm.AddHAccounts;
                    accounts = _vm.SelectAccounts;
                    // 如果被冲调的是康复币消费
                    // 需要确认“康复币消费冲调”的权限
                    if (accounts._business_type == Common.Constants.YYXM_SR_XF_KFB)
                    {
                        if (!(Common.User.VerifyAuthority(Common.Constants.TSQX0014))) return;
                    }

                    // 如果被冲调的是①全单转②部账转  ③账转  ④房费折扣  ⑤条码房费(条码赠送同样权限)
                    // 需要确认“X类账目冲调”的权限
                    if (accounts._business_type == Common.Constants.YYXM_SR_FF_QRZ
                        || accounts._business_type == Common.Constants.YYXM_SR_FF_BRZ
                        || accounts._business_type == Common.Constants.YYXM_SR_FF_ZD
                        || accounts._business_type == Common.Constants.YYXM_SR_FF_FFZK
                        || accounts._business_type == Common.Constants.YYXM_SR_FF_JCF)
                    {
                        if (!(Common.User.VerifyAuthority(Common.Constants.TSQX0015))) return;
                    }

                    // 如果被冲调的是①押金现金②押金银行卡款③储蓄卡预授权④信用卡预授权
                    // 需要确认“预授权与押金冲调”的权限
                    if (accounts._business_type == Common.Constants.YYXM_JS_YJ_XJ
                        || accounts._business_type == Common.Constants.YYXM_JS_YJ_YHK
                        || accounts._business_type == Common.Constants.YYXM_JS_YJ_HYDB
                        || accounts._business_type == Common.Constants.YYXM_JS_YJ_YSQ)
                    {
                        if (!(Common.User.VerifyAuthority(Common.Constants.TSQX0016))) return;
                    }

                    // 如果被冲调的是结算挂账（第三方）
                    // 不需要权限验证，但是禁止冲账
                    if (accounts._business_type == "YW-JS-GZ-THIRD")
                    {
                        // Entries of this type leave here silently, before any message or balance
                        // refresh.
                        return;
                    }
                }

                // Only the first matching check below applies, and the reversal dialog opens only
                // when none match. A null business type is reported as no entry selected.
                if (accounts._business_type == null)
                {
                    Common.Event.EventHandlerArgs args = new Common.Event.EventHandlerArgs { Message = "请先选择被冲调账务" };
                    Common.Event.CustomShowMessage.ShowMessage(null, args);
                }
                else if (accounts._acc_attr == null
                    || accounts._acc_attr.Equals("4")
                    || accounts._acc_attr.Equals("0")
                    || accounts._id == null
                    || accounts._id.Equals("")
                    || accounts._business_type == "YW-JS-GZ-THIRD")
                {
                    // This branch refuses entries whose attribute is missing, "4" or "0", or whose
                    // id is null or empty.
                    Common.Event.EventHandlerArgs args = new Common.Event.EventHandlerArgs { Message = "该数据不能冲调" };
                    Common.Event.CustomShowMessage.ShowMessage(null, args);
                }
                // 支付宝收款暂不允许冲调
                else if (accounts._business_type == "YW-JS-SK-AliPay")
                {
                    Common.Event.EventHandlerArgs args = new Common.Event.EventHandlerArgs { Message = "支付宝收款暂不允许冲调" };
                    Common.Event.CustomShowMessage.ShowMessage(null, args);
                }
                // 微信收款暂不允许冲调
                else if (accounts._business_type == "YW-JS-SK-WXinPay")
                {
                    Common.Event.EventHandlerArgs args = new Common.Event.EventHandlerArgs { Message = "微信收款暂不允许冲调" };
                    Common.Event.CustomShowMessage.ShowMessage(null, args);
                }
                // 支付宝退款暂不允许冲调
                else if (accounts._business_type == "YW-JS-TK-AliPay")
                {
                    Common.Event.EventHandlerArgs args = new Common.Event.EventHandlerArgs { Message = "支付宝退款暂不允许冲调" };
                    Common.Event.CustomShowMessage.ShowMessage(null, args);
                }
                // 微信退款暂不允许冲调
                else if (accounts._business_type == "YW-JS-TK-WeChatPay")
                {
                    Common.Event.EventHandlerArgs args = new Common.Event.EventHandlerArgs { Message = "微信退款暂不允许冲调" };
                    Common.Event.CustomShowMessage.ShowMessage(null, args);
                }
                else
                {
                    // This is reached only when every check above passes; the selected entry goes
                    // to the dialog together with the order.
                    RichWindow frm = new RichWindow(Accountsorder, addHAccounts, accounts, _vm.AddAccountsList, "1");
                    frm.ShowDialog();
                }

                // The balance display is refreshed here even when a message was shown instead of
                // the dialog.
                _vm.Disye = (float)Math.Abs(Convert.ToDecimal(Accountsorder.Ye));
                if (Accountsorder.Ye > 0)
                {
                    _vm.LabelText = "应退：";
                }
                else if (Accountsorder.Ye < 0)
                {
                    _vm.LabelText = "应收:";
                }
            }

        }
        private void BtnFree_Click(object sender, RoutedEventArgs e)
        {
            if (Common.User.VerifyAuthority(Common.Constants.TSQX0020))
            {
                if (this._vm != null)
                {
                    Accountsorder = this._vm.SelectOrders.UOrder;
                    addHAccounts = _vm.AddHAccounts;
                }

                FreeWindow frm = new FreeWindow(Accountsorder, addHAccounts, _vm.AddAccountsList, "1");
                frm.ShowDialog();
                _vm.Disye = (float)Math.Abs(Convert.ToDecimal(Accountsorder.Ye));
                if (Accountsorder.Ye > 0)
                {
                    _vm.LabelText = "应退：";
                }
                else if (Accountsorder.Ye < 0)
                {
                    _vm.LabelText = "应收:";
                }

            }

        }
        private void BtnOther_Click(object sender, RoutedEventArgs e)
        {
            // Like the minibar handler, the other-charges dialog opens without an authority check.
            if (this._vm != null)
            {
                Accountsorder = this._vm.SelectOrders.UOrder;
                addHAccounts = _vm.AddHAccounts;
            }

            OtherWindow frm = new OtherWindow(Accountsorder, addHAccounts, _vm.AddAccountsList, "1");
            frm.ShowDialog();
            _vm.Disye = (float)Math.Abs(Convert.ToDecimal(Accountsorder.Ye));
            if (Accountsorder.Ye > 0)
            {
                _vm.LabelText = "应退：";
            }
            else if (Accountsorder.Ye < 0)
            {
                _vm.LabelText = "应收:";
            }
        }
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (this._vm == null)
            {
                // If the field is null, the view model is recovered from the DataContext.
                this._vm = this.DataContext as InvoicingVM;
            }

            // Nothing happens unless DataGrid2 has an Accounts row selected. The row and the
            // current order go to DeleteCommand, and the balance display is refreshed afterwards.
            if ((this.DataGrid2.SelectedItem as Accounts) != null)
            {
                if (this._vm != null)
                {
                    Accountsorder = this._vm.SelectOrders.UOrder;
                    this._vm.DeleteCommand(this.DataGrid2.SelectedItem as Accounts, _vm.SelectOrders.UOrder);
                }
                _vm.Disye = (float)Math.Abs(Convert.ToDecimal(Accountsorder.Ye));
                if (Accountsorder.Ye > 0)
                {
                    _vm.LabelText = "应退：";
                }
                else if (Accountsorder.Ye < 0)
                {
                    _vm.LabelText = "应收:";
                }
            }

        }

        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            // The window closes only when SaveAddAccount reports success.
            if (_vm.SaveAddAccount())
            {
                this.Close();
            }
        }

        #endregion

    }
}
