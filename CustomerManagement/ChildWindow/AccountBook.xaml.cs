/*
 * Opens a confirmation window whose data context is an AccountBookVM built from the given strings.
 * The window closes itself when the messenger delivers the string CloseAccountBook.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CustomerManagement.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;

namespace CustomerManagement.ChildWindow
{
    /// <summary>
    /// 账户提交确认
    /// </summary>
    public partial class AccountBook : RadWindow
    {
        AccountBookVM _vm;

        public AccountBook(List<string> info)
        {
            InitializeComponent();

            //确定窗口父级
            Owner = System.Windows.Application.Current.MainWindow;

            _vm = new AccountBookVM(info);
            this.DataContext = _vm;

            Messenger.Default.Register<string>(this, (message) =>
            {
                // Every string message reaches this handler, and only this exact text closes the
                // window.
                if (message == "CloseAccountBook")
                {
                    this.Close();
                }
            });
        }
    }
}
