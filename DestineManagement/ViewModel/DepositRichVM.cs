/*
 * Drives a window that fully reverses a deposit account entry. The constructor receives the
 * original Accounts record. ConfirmCommand copies that record into a new THAccounts with the red
 * marker set, fresh timestamps, the current shift number, the current user and the entered reason,
 * then posts it through HotelConnect.RichHAccounts. A successful save and CancleCommand both send
 * "Close" through the MVVM Light Messenger to recipients of type DepositRich. An empty reason or a
 * failed save leaves the window open and shows a message.
 */
using Common;
using Common.Command;
using Common.Event;
using Common.ViewModelBase;
using DestineManagement.ChildWindow;
using GalaSoft.MvvmLight.Messaging;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using System;
using System.Windows.Input;

namespace DestineManagement.ViewModel
{
    public class DepositRichVm : BaseViewModel
    {
        #region 命令

        private RelayCommand _ConfirmCommand;
        private RelayCommand _CancleCommand;
        /// <summary>
        /// 预订金冲调命令
        /// </summary>


        public ICommand ConfirmCommand
        {
            // The command is created on first access and ignores its parameter. The bool from
            // AccountRich is discarded, so the user learns the outcome only from the message box.
            get { return _ConfirmCommand ?? (_ConfirmCommand = new RelayCommand(param => _ConfirmCom())); }
        }
        private void _ConfirmCom()
        {
            AccountRich();
        }
        /// <summary>
        /// 预订金冲调取消命令
        /// </summary>
        public ICommand CancleCommand
        {
            get { return _CancleCommand ?? (_CancleCommand = new RelayCommand(param => _CancleCom())); }
        }
        private void _CancleCom()
        {
            // Send with a target type delivers "Close" only to registered recipients of type
            // DepositRich.
            Messenger.Default.Send<string, DepositRich>("Close");
        }
        #endregion

        #region 预订金冲调方法
        private bool AccountRich()
        {
            try
            {
                // Validation runs before any service call; a reason that is empty or
                // whitespace-only stops the save.
                if (string.IsNullOrWhiteSpace(TxtReason))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "冲调原因不能为空！" });
                    return false;
                }
                THAccounts taccountControl = new THAccounts();
                taccountControl._id = AccountsModel._id;
                taccountControl._no = AccountsModel._no;
                taccountControl._room_no = AccountsModel._room_no;
                taccountControl._consume_time = DateTime.Now;
                taccountControl._business_type = AccountsModel._business_type;
                // The copy differs from the original in this prefixed detail, the red marker, both
                // timestamps, the shift, the creator, _rich_id, _flag and _info; every other field
                // is carried over unchanged.
                taccountControl._business_detail = "预订金完全冲调:" + AccountsModel._business_detail;
                taccountControl._money = AccountsModel._money;
                taccountControl._custom_acc_no = AccountsModel._custom_acc_no;
                taccountControl._red = 1;
                taccountControl._serial_no = AccountsModel._serial_no;
                taccountControl._num = AccountsModel._num;
                taccountControl._voucher_no = AccountsModel._voucher_no;
                taccountControl._archives_no = AccountsModel._archives_no;
                // The shift number is fetched from the service at save time, not copied from the
                // original entry.
                taccountControl._class_no = HotelConnect.SearchHShiftNo();
                taccountControl._room_night_no = AccountsModel._room_night_no;
                taccountControl._page = AccountsModel._page;
                taccountControl._creater = Common.User.GetUser()._user_id;
                taccountControl._remark = AccountsModel._remark;
                taccountControl._create_time = DateTime.Now;
                taccountControl._payment_method = AccountsModel._payment_method;
                // _rich_id holds the original entry's _id, which links the reversal to the entry
                // it offsets; _id itself is also copied above.
                taccountControl._rich_id = AccountsModel._id;
                taccountControl._room_code = AccountsModel._room_code;
                taccountControl._source = AccountsModel._source;
                taccountControl._rela_code = AccountsModel._rela_code;

                // The same "1" is stored in _flag and also passed to the service as a separate
                // argument; TxtReason is likewise sent both in _info and as an argument.
                string flag = "1";
                taccountControl._flag = "1";
                taccountControl._info = TxtReason;

                string resultval = HotelConnect.RichHAccounts(taccountControl, flag, TxtReason);
                if (resultval == Constants.SUCCESS)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "保存成功" });
                    Messenger.Default.Send<string, DepositRich>("Close");
                    return true;
                }
                else
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "保存失败" });
                    return false;
                }
            }

            catch (Exception)
            {
                // Exceptions from the service calls or from field copying reach the command's
                // invoker unchanged.
                throw;
            }
        }


        #endregion

        #region 构造
        /// <summary>
        /// AccountsModel must be non-null by the time the user confirms, because AccountRich reads
        /// its fields without checks.
        /// </summary>
        public DepositRichVm(Accounts model)
        {
            AccountsModel = model;
        }
        #endregion


        #region 属性绑定



        private Accounts _AccountsModel;
        /// <summary>
        /// 账务单
        /// </summary>
        public Accounts AccountsModel
        {
            get { return _AccountsModel; }
            set { _AccountsModel = value; this.RaisePropertyChanged("AccountsModel"); }
        }
        private string _TxtReason;
        /// <summary>
        /// 冲调原因
        /// </summary>
        public string TxtReason
        {
            get { return _TxtReason; }
            set { _TxtReason = value; this.RaisePropertyChanged("TxtReason"); }
        }

        #endregion
    }
}
