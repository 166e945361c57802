/*
 * Builds a per-operator takings summary for one shift, identified by the class number passed to
 * the constructor. It fetches that shift's hotel account entries and unit account entries, totals
 * each non-"System" creator's money by payment kind, and adds one row of bordered labels per
 * creator to the grid named QtskGrid. These labels are created in code rather than through data
 * binding, so they do not depend on the view model. A system constant then chooses which of three
 * summary panels is shown, and the OK button prints the element named root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows;
using System.Collections.ObjectModel;
using Model;
using Microsoft.Win32;
using Model.HotelService;
using Common;
using Model.ServiceConnect;
using Reception.ViewModel;

namespace Reception.AccountsProcessView 
{
    public partial class ShiftSumWindow : RadWindow
    {
        /// <summary>
        /// View model built from the same class number and used as the DataContext; the grid rows
        /// below do not come from it.
        /// </summary>
        private ShiftSumVM _vm;

        public ShiftSumWindow(String class_no)
        {
            InitializeComponent();
            // SWindow设置
            this.Owner = Application.Current.MainWindow;
            this.WindowState = WindowState.Normal;
            // SetQtsk fills the grid and sets panel visibility directly, so it runs once per
            // window and does not depend on the DataContext assigned after it.
            _vm = new ShiftSumVM(class_no);
            SetQtsk(class_no);
            DataContext = _vm;
        }
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            PrintDialog dlg = new PrintDialog();
            // ShowDialog returns a nullable bool, so printing happens only on an explicit true
            // (the user confirmed), not on false or null.
            if (dlg.ShowDialog() == true)
            {
                // Sends the whole root visual to the chosen printer, with "123" passed as the
                // print job description.
                dlg.PrintVisual(root, "123");
            }
        }
        //生成

        public void SetQtsk(String classno)
        {
            // Looks the grid up by its XAML name; the "as" cast yields null if that name resolves
            // to something other than a Grid.
            Grid QtskGrids = FindName("QtskGrid") as Grid;
            //线下账目，主
            ObservableCollection<THAccounts> arr_account = HotelConnect.SearchHAccounts(
                new THAccounts { _class_no = classno, _hotel_code = Common.User.GetUser()._hotel_code}
               );
            //现金账目，副
            ObservableCollection<THUnitAccount> arr_unitaccounts = HotelConnect.SearchHUnitAccount(
                new THUnitAccount {  _class_no = classno, _hotel_code = Common.User.GetUser()._hotel_code }
               );

            //获取各自的班次账目
            List<String> creater = arr_account.Where(a => a._creater != "System").Select(a => a._creater).Distinct().ToList();
            // Creators from the unit accounts, with "System" entries excluded just as for the main
            // accounts.
            List<String> arr_unitcreater = arr_unitaccounts.Where(a => a._creater != "System").Select(a => a._creater).Distinct().ToList();
            // Union keeps each creator once: creators from the main accounts come first, followed
            // by creators found only in the unit accounts.
            creater = creater.Union(arr_unitcreater).ToList();
            List<String> realName = new List<string>();
            creater = creater.Distinct().ToList();
            foreach (String creater_item in creater)
            {
                // realName is filled in the same order as creater, so index i pairs a display name
                // with the user id used for filtering below.
                String strUser = UserConnect.QueryHUserLogin(new Model.HotelService.THUser { _user_id = creater_item }).FirstOrDefault()._name;
                realName.Add(strUser);
            }

            // With no creators, no rows are added and only the panel visibility below changes.
            if (creater.Count() > 0)
            {
                for (int i = 0; i < realName.Count(); ++i)
                {
                    float? money_xj = 0.0f;
                    float? money_yhk = 0.0f;
                    float? money_wx = 0.0f;
                    float? money_zfb = 0.0f;
                    RowDefinition row = new RowDefinition();
                    Label label = new Label();
                    Label label_xjmoney = new Label();
                    Label label_yhkmoney = new Label();
                    Label label_wxmoney = new Label();
                    Label label_zfbmoney = new Label();
                    label.Content = realName.ToList().ElementAt(i);
                    // Cash total: the SK, YJ and DJ cash entries, minus TK cash refunds, plus
                    // unit-account CZ-SR cash. For example, 300 + 200 taken, 50 refunded and 100
                    // from unit accounts gives 550.
                    arr_account.Where(a => a._creater == creater.ToList().ElementAt(i) && (a._business_type == "YW-JS-SK-XJ" || a._business_type == "YW-JS-YJ-XJ" || a._business_type == "YW-JS-DJ-XJ")).ToList().ForEach(b => money_xj += b._money);
                    money_xj = money_xj - arr_account.Where(a => a._creater == creater.ToList().ElementAt(i) && a._business_type == "YW-JS-TK-XJ").Sum(cc => cc._money);
                    money_xj = money_xj + arr_unitaccounts.Where(a => a._creater == creater.ToList().ElementAt(i) && a._business_type == "YW-CZ-SR-XJ").Sum(cc => cc._money);
                    // The YHK total follows the same pattern as cash, with its own refund type and
                    // unit-account income type.
                    arr_account.Where(a => a._creater == creater.ToList().ElementAt(i) && (a._business_type == "YW-JS-SK-YHK" || a._business_type == "YW-JS-YJ-YHK" || a._business_type == "YW-JS-DJ-YHK")).ToList().ForEach(b => money_yhk += b._money);
                    money_yhk = money_yhk - arr_account.Where(a => a._creater == creater.ToList().ElementAt(i) && a._business_type == "YW-JS-TK-YHK").Sum(cc => cc._money);
                    money_yhk = money_yhk + arr_unitaccounts.Where(a => a._creater == creater.ToList().ElementAt(i) && a._business_type == "YW-CZ-SR-YHK").Sum(cc => cc._money);
                    // The WX and ZFB totals use only the main accounts: one income type minus one
                    // refund type each, with no unit-account part.
                    arr_account.Where(a => a._creater == creater.ToList().ElementAt(i) && a._business_type == "YW-JS-SK-WXinPay").ToList().ForEach(b => money_wx += b._money);
                    money_wx = money_wx - arr_account.Where(a => a._creater == creater.ToList().ElementAt(i) && a._business_type == "YW-JS-TK-WeChatPay").Sum(cc => cc._money);
                    arr_account.Where(a => a._creater == creater.ToList().ElementAt(i) && a._business_type == "YW-JS-SK-AliPay").ToList().ForEach(b => money_zfb += b._money);
                    money_zfb = money_zfb - arr_account.Where(a => a._creater == creater.ToList().ElementAt(i) && a._business_type == "YW-JS-TK-AliPay").Sum(cc => cc._money);
                    // A zero total shows "--"; any other total is rounded to two places. For
                    // example, 550.456 is shown as "550.46".
                    label_xjmoney.Content = money_xj != 0 ? Math.Round(Convert.ToSingle(money_xj), 2).ToString() : "--";
                    label_yhkmoney.Content = money_yhk != 0 ? Math.Round(Convert.ToSingle(money_yhk), 2).ToString() : "--";
                    label_wxmoney.Content = money_wx != 0 ? Math.Round(Convert.ToSingle(money_wx), 2).ToString() : "--";
                    label_zfbmoney.Content = money_zfb != 0 ? Math.Round(Convert.ToSingle(money_zfb), 2).ToString() : "--";
                    // One row definition is added per creator, and that row's index equals the
                    // loop index i used for every label below.
                    QtskGrids.RowDefinitions.Add(row);

                    QtskGrids.Children.Add(label);
                    label.SetValue(Grid.RowProperty, i);
                    label.SetValue(Grid.ColumnProperty, 0);
                    label.VerticalContentAlignment = VerticalAlignment.Center;
                    label.HorizontalContentAlignment = HorizontalAlignment.Center;
                    // Only the first column draws a left border; the other cells draw right and
                    // bottom edges only, so adjacent cells share a single line and none of them
                    // draws a top edge.
                    label.BorderThickness = new Thickness(1, 0, 1, 1);
                    label.BorderBrush = Brushes.Black;

                    // Columns 1 to 4 hold the xj, yhk, wx and zfb totals, in that order.
                    QtskGrids.Children.Add(label_xjmoney);
                    label_xjmoney.SetValue(Grid.RowProperty, i);
                    label_xjmoney.SetValue(Grid.ColumnProperty, 1);
                    label_xjmoney.VerticalContentAlignment = VerticalAlignment.Center;
                    label_xjmoney.HorizontalContentAlignment = HorizontalAlignment.Center;
                    label_xjmoney.BorderThickness = new Thickness(0, 0, 1, 1);
                    label_xjmoney.BorderBrush = Brushes.Black;

                    QtskGrids.Children.Add(label_yhkmoney);
                    label_yhkmoney.SetValue(Grid.RowProperty, i);
                    label_yhkmoney.SetValue(Grid.ColumnProperty, 2);
                    label_yhkmoney.VerticalContentAlignment = VerticalAlignment.Center;
                    label_yhkmoney.HorizontalContentAlignment = HorizontalAlignment.Center;
                    label_yhkmoney.BorderThickness = new Thickness(0, 0, 1, 1);
                    label_yhkmoney.BorderBrush = Brushes.Black;

                    QtskGrids.Children.Add(label_wxmoney);
                    label_wxmoney.SetValue(Grid.RowProperty, i);
                    label_wxmoney.SetValue(Grid.ColumnProperty, 3);
                    label_wxmoney.VerticalContentAlignment = VerticalAlignment.Center;
                    label_wxmoney.HorizontalContentAlignment = HorizontalAlignment.Center;
                    label_wxmoney.BorderThickness = new Thickness(0, 0, 1, 1);
                    label_wxmoney.BorderBrush = Brushes.Black;

                    QtskGrids.Children.Add(label_zfbmoney);
                    label_zfbmoney.SetValue(Grid.RowProperty, i);
                    label_zfbmoney.SetValue(Grid.ColumnProperty, 4);
                    label_zfbmoney.VerticalContentAlignment = VerticalAlignment.Center;
                    label_zfbmoney.HorizontalContentAlignment = HorizontalAlignment.Center;
                    label_zfbmoney.BorderThickness = new Thickness(0, 0, 1, 1);
                    label_zfbmoney.BorderBrush = Brushes.Black;
                }
            }

            // First() requires the JBMS constant to exist; its first value selects the summary
            // panel.
            String shiftMode = HotelConnect.SearchHSysConstant(new THSysConstant { _code = Constants.JBMS }).First()._first_value;
            // A value of "1" shows shiftCash, "2" shows shiftReceivable, and any other value shows
            // shiftReal, so exactly one of the three panels is visible.
            if (shiftMode.Equals("1"))
            {
                shiftCash.Visibility = Visibility.Visible;
                shiftReceivable.Visibility = Visibility.Collapsed;
                shiftReal.Visibility = Visibility.Collapsed;
            }
            else if (shiftMode.Equals("2"))
            {
                shiftCash.Visibility = Visibility.Collapsed;
                shiftReceivable.Visibility = Visibility.Visible;
                shiftReal.Visibility = Visibility.Collapsed;
            }
            else 
            {
                shiftReal.Visibility = Visibility.Visible;
                shiftCash.Visibility = Visibility.Collapsed;
                shiftReceivable.Visibility = Visibility.Collapsed;
            }
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            // Closes the window without printing; nothing computed here is saved.
            this.Close();
        }
    }   
}
