/*
 * Code-behind for a unit account-book screen that builds its own UnitAccountBookViewModel and
 * turns the inputs into QuerySelect calls: the inquiry type from TypeList, a unit reference
 * resolved from TxtUnit, and the account name from TxtAccName. A query click, a type-list change
 * and a pager change all trigger that call. The first two also reset DataPager1 to the start page,
 * while the pager passes its own page. Clicking an account link in the grid remembers that row's
 * THAccountBook, and clicking an amount link fetches settlement entries from HotelConnect and
 * shows them in a modal AccountWindow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using CustomerManagement.ViewModel;
using Model.HotelService;
using CustomerManagement.ChildWindow;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model.UserService;
using Model.ServiceConnect;
using Model.UserModels;
using Common.Control;


namespace CustomerManagement.View
{
    public partial class UnitAccountBookView : UserControl
    {
        /// <summary>
        /// Every handler re-reads this from DataContext when it is null before using it.
        /// </summary>
        UnitAccountBookViewModel _VM;
        public UnitAccountBookView()
        {
            InitializeComponent();
            _VM = new UnitAccountBookViewModel();
            this.DataContext = _VM;            
        }

        private void BtnHQuery_Click(object sender, RoutedEventArgs e)
        {
            if (_VM == null)
            {
                _VM = this.DataContext as UnitAccountBookViewModel;
            }
            if (_VM != null)
            {
                // Flips the expanded state of the extra filter area, and the next step changes the
                // toggle label so its arrows point the other way.
                _VM.IsExtended = !_VM.IsExtended;
            }
            if (_VM != null)
            {
                _VM.IsTag = _VM.IsExtended ? "更多<<" : "更多>>";
            }
        }

        private void dataPager1_PageChanged(object sender, Common.Control.PageChangedEventArgs e)
        {
            if (_VM == null)
            {
                _VM = this.DataContext as UnitAccountBookViewModel;
            }
            // Unlike the query and selection handlers, there is no guard here, so _type is null
            // when nothing is selected and is passed on as such.
            OrderInquiryType _type = TypeList.SelectedItem as OrderInquiryType;
            string parRef = null;
            string parName = TxtUnit.Text; //挂账单位
            if (!string.IsNullOrEmpty(parName))
            {                
                // Looks up protocol units of the current hotel by the typed name and takes the
                // first archive number. If none is found, the typed text itself is sent, and with
                // an empty box parRef stays null.
                parRef = UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _hotel_code = Common.User.GetHotel()._hotel_code, _name = parName }).Select(u => u._archives_no).FirstOrDefault() ?? parName;
            }
            string parAccName = TxtAccName.Text;  //账户名称
            if (_VM != null)
            {
                // Keeps the page the pager moved to rather than resetting it.
                _VM.QuerySelect(_type, parRef, parAccName, e.CurrentPageIndex, Common.Constants.Pagesize);
            }
        }

        /// <summary>
        /// Handles clicks anywhere in the grid by inspecting e.OriginalSource. A RadButton only
        /// selects its row and returns. For any other source except a hyperlink, _accBook stays a
        /// fresh empty THAccountBook.
        /// </summary>
        private void RadAccSet_Click(object sender, RoutedEventArgs e)
        {

            THAccountBook _accBook = new THAccountBook();
            if (e.OriginalSource is Hyperlink)//点击账户名称Hyperlink
            {
                Hyperlink _hl = e.OriginalSource as Hyperlink;
                HyperlinkButton _hButton = _hl.Parent as HyperlinkButton;
                GridViewRow _row = _hButton.ParentOfType<GridViewRow>();
                // The clicked row's bound THAccountBook supplies the hotel and account-book codes
                // for the lookups below.
                _accBook = (THAccountBook)_row.DataContext;
                _row.IsSelected = true;
                GridViewCell _cell = _hButton.ParentOfType<GridViewCell>();
                // Making the clicked cell current is what lets CurrentColumn below report the
                // column whose link was clicked.
                _cell.IsCurrent = true;
            }
            else if (e.OriginalSource is RadButton)
            {
                 RadButton _rb = e.OriginalSource as RadButton;
                 GridViewRow _row = _rb.ParentOfType<GridViewRow>();
                 _row.IsSelected = true;
                 return;
            }


            //金额hyperlink
            Telerik.Windows.Controls.GridViewColumn column = (sender as RadGridView).CurrentColumn;
            object header = column.Header;
            UnitInPara _para = new UnitInPara();
            // Headers are compared as strings, so a non-string header or any other column opens
            // nothing.
            if ("挂账金额".Equals(header))
            {
                _para.AccountBookCode = _accBook.AccountBookCode;
                _para.BusinessType = "YW-JS-GZ-DW";
                _para.HotelCode = _accBook.HotelCode;
                List<UnitResultPara> _resList = HotelConnect.SelectUnitSettleAccountList(_para).ToList();
                AccountWindow accWin = new AccountWindow(_resList);
                // ShowDialog blocks until the window is closed.
                accWin.ShowDialog();
            }
            else if ("结算金额".Equals(header))
            {
                // This amount combines two separate queries for the same account book, each
                // filtered by a different business type code.
                ObservableCollection<UnitResultPara> _resList1 = HotelConnect.SelectUnitSettleAccountList(new UnitInPara
                {
                    HotelCode = _accBook.HotelCode,
                    AccountBookCode = _accBook.AccountBookCode,
                    BusinessType = "YW-DWJS-"
                });
                ObservableCollection<UnitResultPara> _resList2 = HotelConnect.SelectUnitSettleAccountList(new UnitInPara
                {
                    HotelCode = _accBook.HotelCode,
                    AccountBookCode = _accBook.AccountBookCode,
                        BusinessType = "YW-JS-ZDY"
                });
                // Union keeps the first list's items first, then adds only those items from the
                // second list that do not compare equal under UnitResultPara's equality.
                List<UnitResultPara> _resList = _resList1.Union(_resList2).ToList();
                AccountWindow accWin = new AccountWindow(_resList);
                accWin.ShowDialog();
            }
        }


        private void QueryClick(object sender, RoutedEventArgs e)
        {
            if (_VM == null)
            {
                _VM = this.DataContext as UnitAccountBookViewModel;
            }
            // With no inquiry type selected, the query is skipped entirely.
            if (TypeList.SelectedItem == null || TypeList.SelectedItem == null)
            {
                return;
            }
            OrderInquiryType _type = TypeList.SelectedItem as OrderInquiryType;
            string parRef = null;
            string parName = TxtUnit.Text; //挂账单位
            if (!string.IsNullOrEmpty(parName))
            {                
                parRef = UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _hotel_code = Common.User.GetHotel()._hotel_code, _name = parName }).Select(u => u._archives_no).FirstOrDefault() ?? parName;
            }
            // Moves the pager back to the start page so it matches the page index passed to
            // QuerySelect below.
            DataPager1.PageIndex = Common.Constants.PageIndex;
            string parAccName = TxtAccName.Text;  //账户名称
            if (_VM != null)
            {
                _VM.QuerySelect(_type, parRef, parAccName, Common.Constants.PageIndex, Common.Constants.Pagesize);
            }
        }

        /// <summary>
        /// Reruns the same query as QueryClick whenever the type list selection changes, with the
        /// same lookup and the same return to the start page.
        /// </summary>
        private void SelectStateChanged(object sender, SelectionChangedEventArgs e)
        {

            if (_VM == null)
            {
                _VM = this.DataContext as UnitAccountBookViewModel;
            }
            if (TypeList.SelectedItem == null || TypeList.SelectedItem == null)
            {
                return;
            }
            OrderInquiryType _type = TypeList.SelectedItem as OrderInquiryType;
            string parRef = null;
            string parName = TxtUnit.Text; //挂账单位
            if (!string.IsNullOrEmpty(parName))
            {               
                parRef = UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _hotel_code = Common.User.GetHotel()._hotel_code, _name = parName }).Select(u => u._archives_no).FirstOrDefault() ?? parName;
            }
            DataPager1.PageIndex = Common.Constants.PageIndex;
            string parAccName = TxtAccName.Text;  //账户名称
            if (_VM != null)
            {
                _VM.QuerySelect(_type, parRef, parAccName, Common.Constants.PageIndex, Common.Constants.Pagesize);
            }
        }

    }
}
