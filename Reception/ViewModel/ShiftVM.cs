/*
 * Shows the current open shift's summary and saves the handover. The constructor looks up the
 * current class number and loads both the summary model and the THShift record. It formats four
 * display strings for income and settlement in the on-account and cash columns. SaveHandle saves
 * the shift report under the configured handover mode and, on success, opens ShiftSumWindow for
 * the same class number as a modal dialog.
 */
using System;
using System.Linq;
using System.Windows;
using Common.Command;
using Common.ViewModelBase;
using Microsoft.Win32;
using Model.HotelService;
using Common.Event;
using Model.MianModels;
using Model.ServiceConnect;
using Reception.AccountsProcessView;
using Common;

namespace Reception.ViewModel
{
    /// <summary>
    /// 交班模块
    /// </summary>
    public class ShiftVM : BaseViewModel
    {
        /// <summary>
        /// 交班模块
        /// </summary>
        public ShiftVM()
        {
            THAccounts accounts = new THAccounts();
            // The current class number is looked up here and again for the THShift lookup below,
            // once for each query.
            accounts._class_no = HotelConnect.SearchHShiftNo();

            ShiftSummary=HotelConnect.QueryHShiftSummary(accounts);
            // The check reads the backing field, because the getter would replace null with an
            // empty model. After the message, the strings below are built from that empty model.
            if (_shiftSummary == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "该班次无数据" });
            }

            THShift th = new THShift();
            th._no = HotelConnect.SearchHShiftNo();
            Shift = HotelConnect.SearchHShiftObject(th);//查询交班对象

            // Income strings show the total first, followed by its parts: room, consumption and
            // member top-up.
            AccSr = ShiftSummary.QZ_SR_Sum + "元" + "（其中房费" + ShiftSummary.Acc_Room + "元，消费" + ShiftSummary.Acc_Consumption + "元，会员充值" + ShiftSummary.Acc_MemberPay + "）";
            AccJs = ShiftSummary.QZ_JS_Sum + "元" + "（其中现金" + ShiftSummary.Acc_Cash + "元，银行卡" + ShiftSummary.Acc_Bank + "元，其他" + ShiftSummary.Acc_Other + "）";

            CashSr = ShiftSummary.SF_SR_Sum + "元" + "（其中房费" + ShiftSummary.Cash_Room + "元，消费" + ShiftSummary.Cash_Consumption + "元，会员充值" + ShiftSummary.Cash_MemberPay + "）";
            CashJs = ShiftSummary.SF_JS_Sum + "元" + "（其中现金" + ShiftSummary.Cash_Cash + "元，银行卡" + ShiftSummary.Cash_Bank + "元，其他" + ShiftSummary.Cash_Other + "）";
        }

        /// <summary>
        /// 保存交班
        /// </summary>
        public bool SaveHandle()
        {
            //保存交班数据赋值
            THAccounts thAccounts = new THAccounts();
            thAccounts._class_no = HotelConnect.SearchHShiftNo();
            // First() throws if no system constant matches Constants.JBMS, so the report is never
            // saved without a mode value.
            thAccounts._model = HotelConnect.SearchHSysConstant(new THSysConstant() { _code = Constants.JBMS }).First()._first_value;
            string msg = HotelConnect.SaveHShiftReport(thAccounts);
            // Success is an exact match against Constants.SUCCESS, so any other returned text
            // counts as failure.
            if (msg.Equals(Constants.SUCCESS))
            {
                ShiftSumWindow shiftsumwindow = new ShiftSumWindow(thAccounts._class_no);
                // ShowDialog blocks until the summary window closes, and only then is true
                // returned.
                shiftsumwindow.ShowDialog();
                return true;
            }
            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "操作失败" });
            return false;
        }


        #region 属性

        /// <summary>
        /// 交班统计模型
        /// </summary>
        public ShiftSummaryModel ShiftSummary
        {
            // Returns an empty model while the field is null, which is why the constructor checks
            // the field directly.
            get { return _shiftSummary ?? (_shiftSummary = new ShiftSummaryModel()); }
            set
            {
                _shiftSummary = value;
                RaisePropertyChanged("ShiftSummary");
            }
        }
        private ShiftSummaryModel _shiftSummary;


        /// <summary>
        /// 交班对象
        /// </summary>
        public THShift Shift
        {
            get { return _shift ?? (_shift = new THShift()); }
            set
            {
                _shift = value;
                RaisePropertyChanged("Shift");
            }
        }
        private THShift _shift;

        /// <summary>
        /// 账务收入
        /// </summary>
        public string AccSr
        {
            get { return _acc_sr; }
            set
            {
                _acc_sr = value ;
                RaisePropertyChanged("AccSr");
            }
        }
        private string _acc_sr;

        /// <summary>
        /// 账务结算
        /// </summary>
        public string AccJs
        {
            get { return _acc_js; }
            set
            {
                _acc_js = value;
                RaisePropertyChanged("AccJs");
            }
        }
        private string _acc_js;

        public string CashJs
        {
            get { return _cash_js; }
            set
            {
                _cash_js = value;
                RaisePropertyChanged("CashJs");
            }
        }
        private string _cash_js;


        public string CashSr
        {
            get { return _cash_sr; }
            set
            {
                _cash_sr = value;
                RaisePropertyChanged("CashSr");
            }
        }
        private string _cash_sr;
        #endregion
    }
}
