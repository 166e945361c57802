/*
 * Runs the clearing window for one unit account over an AccountClearingViewModel. Ticking rows or
 * using select-all keeps the view model's selected count and sum in step. Each tick, amount edit
 * or value change recomputes _Mean as the plain sum of receivable amounts minus that selected sum.
 * Clicking an item in the rebate list adds a receivable for it through the view model, and Save
 * closes the window only when the view model reports success.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Model.HotelModels;
using CustomerManagement.ViewModel;
using CustomerManagement.Bussiness;

namespace CustomerManagement.ChildWindow
{
    /// <summary>
    /// 账户清退窗口
    /// </summary>
    public partial class AccountClearingWindow : RadWindow
    {
        AccountClearingViewModel _vm;

        public AccountClearingWindow(UnitAccountModel unitaccount)
        {
            InitializeComponent();

            //确定窗口父级
            Owner = System.Windows.Application.Current.MainWindow;

            // The view model is kept both in _vm and as the DataContext, and the select-all and
            // remove handlers read DataContext back into _vm.
            _vm = new AccountClearingViewModel(unitaccount);
            this.DataContext = _vm;
        }

        private void ck_ckroom_Click(object sender, RoutedEventArgs e)
        {
            CheckBox cbox = sender as CheckBox;
            AClearingModel clearingModel = cbox.DataContext as AClearingModel;
            if (clearingModel!=null)
            {
                // A true _IsChecked adds the row's money to the count and sum, and false subtracts
                // it, so _AccountSum tracks the money of the ticked rows.
                if (clearingModel._IsChecked)
                {
                    _vm._AccountCount += 1;
                    _vm._AccountSum = _vm._AccountSum + Convert.ToDecimal(clearingModel._UnitAccount._money); 

                    //此处主要判断打完对钩后时候要把全选勾上
                    int no = _vm._UnitAccountList.Where(o => o._IsChecked == false).Count();
                    if (no==0)
                    {
                        ck_allselect.IsChecked = true;
                    }
                }
                else
                {
                    _vm._AccountCount -= 1;
                    _vm._AccountSum = _vm._AccountSum - Convert.ToDecimal(clearingModel._UnitAccount._money);

                    //此处主要判断取消对钩后时候要把全选取消
                    int no = _vm._UnitAccountList.Where(o => o._IsChecked == false).Count();
                    // Any unticked row clears select-all. For example, unticking one row of five
                    // leaves no at 1.
                    if (no > 0)
                    {
                        ck_allselect.IsChecked = false;
                    }
                }

                // In this window every amount is added and no rebate code is treated specially.
                // For example, amounts of 1000 and 200 with 500 selected give a _Mean of 700.
                decimal totalmoney = 0;
                foreach (ReceivablesModel item in _vm._ReceivablesList)
                {
                    totalmoney += item._Money;
                }

                _vm._Mean = totalmoney - _vm._AccountSum; 
            }
        }

        /// <summary>
        /// 全选
        /// </summary>
        private void ck_allselect_Click(object sender, RoutedEventArgs e)
        {
            _vm = this.DataContext as AccountClearingViewModel;

            // When the list is null or empty nothing changes, not even _Mean.
            if (_vm._UnitAccountList != null && _vm._UnitAccountList.Count>0)
            {
                //判断是否为全选
                if (ck_allselect.IsChecked==true)
                {
                    foreach (var item in _vm._UnitAccountList)
                    {
                        // Rows already in the target state are skipped, so the count and sum
                        // change only by the rows that flip.
                        if (!item._IsChecked)
                        {
                            item._IsChecked = true;

                            _vm._AccountCount += 1;
                            _vm._AccountSum = _vm._AccountSum + Convert.ToDecimal(item._UnitAccount._money);
                        }
                    }
                }
                else
                {
                    foreach (var item in _vm._UnitAccountList)
                    {
                        if (item._IsChecked)
                        {
                            item._IsChecked = false;

                            _vm._AccountCount -= 1;
                            _vm._AccountSum = _vm._AccountSum - Convert.ToDecimal(item._UnitAccount._money);
                        }
                    }
                }

                decimal totalmoney = 0;
                foreach (ReceivablesModel item in _vm._ReceivablesList)
                {
                    totalmoney += item._Money;
                }

                _vm._Mean = totalmoney - _vm._AccountSum; 
            }
        }

        //保存
        private void Btn_Save_Click(object sender, RoutedEventArgs e)
        {
            // The save button stays enabled here, so a failed save leaves the window open for
            // another try.
            if (_vm.Save())
            {
                this.Close();
            }
        }

        //取消
        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        //计算差额
        private void Money_TextChanged(object sender, TextChangedEventArgs e)
        {
            decimal totalmoney = 0;
            foreach (ReceivablesModel item in _vm._ReceivablesList)
            {
                totalmoney += item._Money;
            }

            _vm._Mean = totalmoney - _vm._AccountSum;
        }

        //移除选择栏
        private void Btn_Remove_Click(object sender, RoutedEventArgs e)
        {
            _vm = this.DataContext as AccountClearingViewModel;

            var btnRemove = sender as RadButton;
            ReceivablesModel receModel = btnRemove.DataContext as ReceivablesModel;
            // Removal only changes the list, and _Mean is recomputed on the next tick or amount
            // change.
            _vm._ReceivablesList.Remove(receModel);
        }

        //计算差额
        private void Money_ValueChanged(object sender, Telerik.Windows.Controls.RadRangeBaseValueChangedEventArgs e)
        {
            // Fired by a Telerik range control's value change, and computes the same _Mean as
            // Money_TextChanged.
            decimal totalmoney = 0;
            foreach (ReceivablesModel item in _vm._ReceivablesList)
            {
                totalmoney += item._Money;
            }

            _vm._Mean = totalmoney - _vm._AccountSum;
        }

        /// <summary>
        /// 悬浮框单击事件
        /// </summary>
        private void RadLBRebate_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // When nothing is selected, receModel is null and is passed to AddReceivable as it is.
            RebateModel receModel = RadLBRebate.SelectedItem as RebateModel;
            _vm.AddReceivable(receModel);
        }



    }
}
