/*
 * Code-behind for the guest goods list, using a view model fetched from the service locator by
 * key. Each handler reads the selected type and date from the two list boxes and calls
 * QueryGoodsBySelect with a page index, the fixed page size and an inquiry flag. Filter changes
 * and the quick query restart at Constants.PageIndex, while paging, adding and receiving keep the
 * pager's page. Receiving marks the row's item as collected and saves it, and More toggles the
 * extra inquiry fields.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Common;
using Common.Event;
using Common.Control;
using GuestInformation.ViewModel;
using Microsoft.Practices.ServiceLocation;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using Telerik.Windows.Controls;

namespace GuestInformation.View
{

    public partial class GuestGoodsManagement
    {
        private GuestGoodsManagementVM _vm;
        public GuestGoodsManagement()
        {
            InitializeComponent();
            _vm = ServiceLocator.Current.GetInstance<GuestGoodsManagementVM>("GuestGoodsManagementVM");
            DataContext = _vm;
        }

        //重新查询
        private void QueryAgain()
        {
            // Every handler repeats this fallback: if _vm is still null it is taken from
            // DataContext, and the later null check skips the query when that also fails.
            if(_vm==null)
            {
                _vm = DataContext as GuestGoodsManagementVM;
            }
            // No query runs until both a type and a date are selected.
            if(LBoxType.SelectedItem==null||LBoxDate.SelectedItem==null)
            {
                return;
            }
            var orderInquiryType = LBoxType.SelectedItem as OrderInquiryType;
            var orderInquiryDate = LBoxDate.SelectedItem as OrderInquiryDate;
            // Uses the pager's current page, so a refresh after adding or receiving stays on the
            // same page.
            if(_vm!=null)
            _vm.QueryGoodsBySelect(orderInquiryType,orderInquiryDate,DataPager1.PageIndex,Constants.Pagesize,_vm.IsInquiry);
            
        }
        //添加
        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            var popup = new StoreGuestGoods { Owner = Application.Current.MainWindow };
            popup.ShowDialog();
            // ShowDialog blocks until the store window closes, so the list is requeried only
            // afterwards and picks up any saved item.
            QueryAgain();
        }

        //根据类型进行筛选
        private void LBoxType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(_vm==null)
            {
                _vm = DataContext as GuestGoodsManagementVM;
            }
            if (LBoxType.SelectedItem == null || LBoxDate.SelectedItem == null)
            {
                return;
            }
            var orderInquiryType = LBoxType.SelectedItem as OrderInquiryType;
            var orderInquiryDate = LBoxDate.SelectedItem as OrderInquiryDate;
            // A new type filter moves the pager back to Constants.PageIndex before querying, so
            // the results start from that page.
            DataPager1.PageIndex = Constants.PageIndex;
            if(_vm!=null)
            _vm.QueryGoodsBySelect(orderInquiryType,orderInquiryDate,DataPager1.PageIndex,Constants.Pagesize,_vm.IsInquiry);
        }

        //快捷查询
        private void QueryClick(object sender, RoutedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = DataContext as GuestGoodsManagementVM;
            }
            if (LBoxType.SelectedItem == null || LBoxDate.SelectedItem == null)
            {
                return;
            }
            var orderInquiryType = LBoxType.SelectedItem as OrderInquiryType;
            var orderInquiryDate = LBoxDate.SelectedItem as OrderInquiryDate;
            DataPager1.PageIndex = Constants.PageIndex;
            // Passes true for the inquiry flag whatever _vm.IsInquiry holds, and queries
            // Constants.PageIndex directly.
            if(_vm!=null)
                _vm.QueryGoodsBySelect(orderInquiryType, orderInquiryDate, Constants.PageIndex, Constants.Pagesize,true);
        }
        
        //分页
        private void DataPager_PageChanged(object sender, PageChangedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = DataContext as GuestGoodsManagementVM;
            }
            if (LBoxType.SelectedItem == null || LBoxDate.SelectedItem == null)
            {
                return;
            }
            var orderInquiryType = LBoxType.SelectedItem as OrderInquiryType;
            var orderInquiryDate = LBoxDate.SelectedItem as OrderInquiryDate;
            if(_vm!=null)
            _vm.QueryGoodsBySelect(orderInquiryType, orderInquiryDate, e.CurrentPageIndex, Constants.Pagesize, _vm.IsInquiry);

        }

        private void BtnGet_Click(object sender, RoutedEventArgs e)
        {
            // Without the QTYY0010 authority the click does nothing.
            if(!User.VerifyAuthority(Constants.QTYY0010)){return;}
            
            if(_vm==null)
            {
                _vm = DataContext as GuestGoodsManagementVM;
            }
            var btn = sender as RadButton;
            // The button sits in a row template, so its DataContext is that row's goods item; any
            // other type gives null and nothing happens.
            var item = btn.DataContext as GuestsGoodsManagementModel;
            if (item != null)
            {
                //领取时间
                var receiveTime = DateTime.Now;
                // Both the display properties and the stored underscore fields are set from one
                // receiveTime and the current user id, so the row and the saved record agree.
                item.IsReceive = false;
                item.ReceiveTime = receiveTime;
                item.ReceiveOperator = User.GetUser()._user_id;
                
                //改状态为领取
                item._is_receive = 1;
                item._receive_time = receiveTime;
                item._receive_operator = User.GetUser()._user_id;
                UserConnect.UpdateUGuestsGoods(new TUGuestsGoodsManagement(), item);
                QueryAgain();
            }
        }

        //更多
        private void More_Click(object sender, RoutedEventArgs e)
        {
            if(_vm==null)
            {
                _vm = DataContext as GuestGoodsManagementVM;
            }

            if(_vm!=null)
            {
                // Each click flips IsInquiry, and IsRemark then shows the button caption for the
                // new state.
                _vm.IsInquiry = !_vm.IsInquiry;
            }

            if (_vm != null) _vm.IsRemark = _vm.IsInquiry ? "更多<<" : "更多>>";


            // Collapsing the extra fields clears goods name, guest name and room number.
            if (_vm!=null && !_vm.IsInquiry)
            {
                _vm.GoodsName = null;
                _vm.GuestName = null;
                _vm.Roomno = null;
            }
                

         }
        

    }
}
