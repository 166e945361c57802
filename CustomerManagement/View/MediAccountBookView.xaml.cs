/*
 * Code-behind for the account-book query screen. Three paths run a query: the query button, a
 * change in the type list and the pager. Each reads the type list, the unit box and the
 * account-name box and calls QuerySelect. The unit text is looked up through
 * UserConnect.SearchUMedi, and its code is used only when exactly one match comes back. Clicking
 * an amount link in the grid loads settlement records through HotelConnect, chosen by the clicked
 * column's header, and shows them in a modal AccountWindow.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

using Common;
using Common.Control;
using Model;
using CustomerManagement.ViewModel;
using Model.HotelService;
using CustomerManagement.ChildWindow;
using Model.ServiceConnect;
using System.Linq;
using Microsoft.Practices.Prism.Regions;
using Model.UserModels;
using Model.UserService;
namespace CustomerManagement.View
{
    /// <summary>
    /// 账户界面
    /// </summary>
    public partial class MediAccountBookView
    {
        private MediAccountBookViewModel _VM;
        public MediAccountBookView()
        {
            InitializeComponent();
            this._VM = new MediAccountBookViewModel();
            this.DataContext = _VM;
        }

        /// <summary>
        /// Expands or collapses the extra filters and sets the toggle label to "更多&lt;&lt;" when
        /// expanded or "更多&gt;&gt;" when collapsed.
        /// </summary>
        private void BtnHQuery_Click(object sender, RoutedEventArgs e)
        {
            if (_VM == null) {
                _VM = this.DataContext as MediAccountBookViewModel;
            }
            if (_VM != null)
            {
                _VM.IsExtended = !_VM.IsExtended;
            }
            if (_VM != null)
            {
                _VM.IsTag = _VM.IsExtended ? "更多<<" : "更多>>";
            }
        }
        /// <summary>
        /// 翻页代理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataPager1_PageChanged(object sender, Common.Control.PageChangedEventArgs e)
        {
            if(_VM== null)
            {
                _VM = this.DataContext as MediAccountBookViewModel;
            }
            // Paging reads the filter controls as they are now, so edits made since the last query
            // apply as soon as the page changes. Unlike the other two query paths, there is no
            // return when no type is selected.
            OrderInquiryType orderInquiryType = TypeList.SelectedItem as OrderInquiryType;
            string unitName = null;
            if (!string.IsNullOrEmpty(TxtUnit.Text))
            {
                var medis = UserConnect.SearchUMedi(new TUMedi { _hotel_code = User.GetHotel()._hotel_code, _medi_name = TxtUnit.Text }).ToList();
                // The unit box resolves to a code only on a unique match. If "Lake" matches two
                // intermediaries, or none, the raw text "Lake" is passed on instead.
                unitName = medis.Count == 1 ? medis[0]._medi_code : TxtUnit.Text;
            }

            string accName = TxtAccName.Text;
            if (_VM != null)
            {
                _VM.QuerySelect(orderInquiryType, unitName, accName, e.CurrentPageIndex, Constants.Pagesize);
            }
        }
        /// <summary>
        /// Handles clicks that bubble up from the grid. A hyperlink selects its row, takes that
        /// row's THAccountBook and marks the cell current. A button only selects its row and stops.
        /// Any other source keeps the empty THAccountBook created first.
        /// </summary>
        private void RadAccSet_Click(object sender, RoutedEventArgs e)
        {
            THAccountBook AccBook = new THAccountBook();
            if (e.OriginalSource is Hyperlink)
            {
                var hyperlink = (Hyperlink)e.OriginalSource;
                var hyperlinkButton = hyperlink.Parent as HyperlinkButton;

                var row = hyperlinkButton.ParentOfType<GridViewRow>();
                row.IsSelected = true;
                AccBook = (THAccountBook)row.DataContext;

                var cell = hyperlinkButton.ParentOfType<GridViewCell>();
                // Making the clicked cell current ensures that CurrentColumn below is the
                // hyperlink's column and not an earlier one.
                cell.IsCurrent = true;
            }
            //点击删除触发事件
            else if (e.OriginalSource is RadButton)
            {
                var deletebtn = e.OriginalSource as RadButton;
                var row = deletebtn.ParentOfType<GridViewRow>();
                row.IsSelected = true;
                return;
            }
            // The action depends on the header text of the current column. Headers other than the
            // two checked below do nothing.
            var pclistHeaderStr = (sender as RadGridView).CurrentColumn.Header;
            UnitInPara paraInPara = new UnitInPara();
            if ("挂账金额".Equals(pclistHeaderStr))
            {
                paraInPara.AccountBookCode = AccBook.AccountBookCode;
                paraInPara.BusinessType = "YW-JS-GZ-ZJ";
                paraInPara.HotelCode = AccBook.HotelCode;
                // The first amount column needs one query with a single business type.
                List<UnitResultPara> list = HotelConnect.SelectUnitSettleAccountList(paraInPara).ToList();
                AccountWindow accWindow = new AccountWindow(list);
                accWindow.ShowDialog();
                return;
            }
            if ("结算金额".Equals(pclistHeaderStr))
            {
                var list1 = HotelConnect.SelectUnitSettleAccountList(new UnitInPara { HotelCode = AccBook.HotelCode, AccountBookCode = AccBook.AccountBookCode, BusinessType = "YW-DWJS-" });
                var list2 = HotelConnect.SelectUnitSettleAccountList(new UnitInPara { HotelCode = AccBook.HotelCode, AccountBookCode = AccBook.AccountBookCode, BusinessType = "YW-JS-ZDY" });
                // The second amount column merges two queries with different business types. Union
                // also drops items that UnitResultPara's equality treats as duplicates.
                List<UnitResultPara> list = list1.Union(list2).ToList();
                AccountWindow accWindow = new AccountWindow(list);
                accWindow.ShowDialog();
            }
        }

        private void QueryClick(object sender, RoutedEventArgs e)
        {
            if (_VM == null) {
                _VM = this.DataContext as MediAccountBookViewModel;
            }
            // No query runs without a selected type.
            if (TypeList.SelectedItem == null || this.TypeList.SelectedItem == null)
            {
                return;
            }
            OrderInquiryType orderInquiryType = TypeList.SelectedItem as OrderInquiryType;
            string unitName = null;
            if (!string.IsNullOrEmpty(TxtUnit.Text)) {
              var medis = UserConnect.SearchUMedi(new TUMedi { _hotel_code = User.GetHotel()._hotel_code, _medi_name = TxtUnit.Text }).ToList();
              unitName = medis.Count == 1 ? medis[0]._medi_code : TxtUnit.Text;
            }

            string accName = TxtAccName.Text;
            // A new search moves the pager back to the first page so that it matches the page
            // being requested.
            DataPager1.PageIndex = Constants.PageIndex;
            if (_VM!=null) {
                _VM.QuerySelect(orderInquiryType, unitName, accName, Common.Constants.PageIndex, Constants.Pagesize); 
            }
        }
        private void SelectStateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_VM == null) {
                _VM = this.DataContext as MediAccountBookViewModel;
            }  
            // Type changes follow the same steps as the query button, including the return when
            // nothing is selected and the reset to the first page.
            if (this.TypeList.SelectedItem == null || this.TypeList.SelectedItem == null)
            {
                return;
            }
            DataPager1.PageIndex = Constants.PageIndex;
            OrderInquiryType orderInquiryType = TypeList.SelectedItem as OrderInquiryType;
            string unitName = null;
            if (!string.IsNullOrEmpty(TxtUnit.Text))
            {
                var medis = UserConnect.SearchUMedi(new TUMedi { _hotel_code = User.GetHotel()._hotel_code, _medi_name = TxtUnit.Text }).ToList();
                unitName = medis.Count == 1 ? medis[0]._medi_code : TxtUnit.Text;
            }
            string accName = TxtAccName.Text;

            if (_VM!=null) {
                _VM.QuerySelect(orderInquiryType, unitName, accName, Common.Constants.PageIndex, Constants.Pagesize); 
            }
        }
    }
}
