/*
 * Holds one AccountsOrder for display and, when confirmed, notifies the accounts-processing view
 * model through the MVVM Light messenger. The order comes in through the constructor, and the
 * property never hands out null.
 */
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Unity;
using Microsoft.Win32;
using Common.Command;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Regions;
using PrintDocument;
using Model.UserModels;

namespace Reception.ViewModel
{
    public class OutVm : BaseViewModel
    {
        private AccountsOrder _accountsOrders;

        public OutVm(AccountsOrder accountsorder)
        {
            AccountsOrders = accountsorder;
        } 
        /// <summary>
        /// 确定
        /// </summary>
        public bool OkClick()
        {
            // Send with a target type delivers the message only to registered recipients of type
            // AccountsProcessVm, and the confirmation always reports success.
            Messenger.Default.Send<NotificationMessage, AccountsProcessVm>(new NotificationMessage("账务已平"));
            return true;
        }

        #region 属性

        /// <summary>
        /// 消费信息集合
        /// </summary>
        public AccountsOrder AccountsOrders
        {
            get
            {
                // Creating an empty order on first read keeps bindings from ever reading null,
                // even after the setter is given null.
                if (_accountsOrders == null)
                {
                    _accountsOrders = new AccountsOrder();
                }
                return _accountsOrders;
            }
            set
            {
                _accountsOrders = value;
                RaisePropertyChanged("AccountsOrders");
            }
        }

        #endregion
    }
}
