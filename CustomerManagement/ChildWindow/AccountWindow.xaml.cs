/*
 * Shows a window whose data context is an AccountWindowVM built from the given UnitResultPara
 * list, and both buttons simply close it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CustomerManagement.ViewModel;
using Model.HotelService;
using Telerik.Windows.Controls;

namespace CustomerManagement.ChildWindow
{
    /// <summary>
    /// 列印账户页面
    /// </summary>
    public partial class AccountWindow : RadWindow
    {
        AccountWindowVM _vm;

        public AccountWindow(List<UnitResultPara> para)
        {
            InitializeComponent();

            //确定窗口父级
            Owner = System.Windows.Application.Current.MainWindow;

            //初始化视图
            _vm = new AccountWindowVM(para);
            this.DataContext = _vm;
        }

        // 取消
        private void Rad_BtnCancle_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        // 确认
        private void Rad_BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // Confirm only closes the window, the same as cancel, and sets no dialog result.
            Close();
        }
    }
}
