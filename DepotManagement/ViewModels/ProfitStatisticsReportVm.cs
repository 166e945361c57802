/*
 * View model for a profit statistics report. It lists quick date ranges and goods, turns the
 * chosen range, explicit dates and goods code into a TWSale filter, and loads matching sales from
 * WareHouseConnect.SearchWSale into WSaleList. The constructor runs Init and then Refresh, so the
 * goods list is fetched twice and one search runs before the view shows. _SelectOrderDate,
 * BeginDate, EndDate and SelectedGoods are shared state that Search reads, and export reads
 * WSaleList. Collapsing the expanded area through IsExpanded clears the explicit filters.
 */
using Common;
using Common.Command;
using Common.Utils;
using Common.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.UserModels;
using Model.WWarehouseService;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace DepotManagement.ViewModels
{
    public class ProfitStatisticsReportVm : BaseViewModel
    {
        public ProfitStatisticsReportVm()
        {
            // Init must run before Refresh: Search reads _SelectOrderDate, and it stays null until
            // Init sets it, so Search would throw.
            this.Init();
            this.Refresh();
        }

        #region 变量
        private RelayCommand _searchCommand;
        private ObservableCollection<WSale> _twSales = new ObservableCollection<WSale>();
        private string _SearchGoodsName;
        private DateTime? _BeginDate = null;
        private DateTime? _EndDate = null;
        private ObservableCollection<OrderInquiryDate> orderdateList;

        private OrderInquiryDate selectOrderDate;
        private ObservableCollection<WGoods> _GoodsList = new ObservableCollection<WGoods>();
        private WGoods _SelectedGoods = new WGoods();
        private bool _IsExpanded;
        #endregion

        private void Init()
        {
            // Orderdate7 comes first but has no branch in Search. With no explicit dates it leaves
            // both bounds null, so the query has no time limit.
            _OrderDateList = new ObservableCollection<OrderInquiryDate>() {
                new OrderInquiryDate(){OrderDate=Constants.Orderdate7},
                new OrderInquiryDate(){OrderDate=Constants.Orderdate1},
                new OrderInquiryDate(){OrderDate=Constants.Orderdate2},
                new OrderInquiryDate(){OrderDate=Constants.Orderdate3},
                new OrderInquiryDate(){OrderDate=Constants.Orderdate4},
                new OrderInquiryDate(){OrderDate=Constants.Orderdate5},
                new OrderInquiryDate(){OrderDate=Constants.Orderdate6},
            };
            // Index 1 is the Orderdate1 entry, so the default range is today.
            _SelectOrderDate = _OrderDateList[1];
            this.BeginDate = null;
            this.EndDate = null;
            this.GoodsList = WareHouseConnect.SearchWGoods(new TWGoods() { _sale_byzero = 0 },"1");
            // Index 0 holds an "all" item with a null goods code, which Search passes on as the
            // goods filter. IsExpanded and Refresh rely on this item being at index 0.
            this.GoodsList.Insert(0, new WGoods() { _goods_code = null, _goods_title = "全部" });
            this.SelectedGoods = this.GoodsList[0];
        }
        public void Refresh() {
            // The old selection is kept so it can be found again after the reload. Contains and
            // IndexOf use WGoods equality; if the old item isn't found that way, the selection
            // falls back to the "all" item.
            var value = SelectedGoods;
            this.GoodsList = WareHouseConnect.SearchWGoods(new TWGoods() { _sale_byzero = 0 }, "1");
            this.GoodsList.Insert(0, new WGoods() { _goods_code=null, _goods_title = "全部" });
            if (this.GoodsList.Contains(value))
            {
                this.SelectedGoods = this.GoodsList[this.GoodsList.IndexOf(value)];
            }
            else
            {
                this.SelectedGoods = this.GoodsList[0];
            }
            this.Search();
        }

        #region 命令

        public ICommand SearchCommand
        {
            get
            {
                // Created once on first read and cached in _searchCommand.
                return _searchCommand ?? (_searchCommand = new RelayCommand(param =>
                {
                    Search();
                }));
            }
        }

        /// <summary>
        /// 快捷日期选择
        /// </summary>
        public DelegateCommand SelectDateCommand
        {
            get
            {
                // A new DelegateCommand is built on every read of the property.
                return new DelegateCommand(ExecSelectDate, CanExecSelectDate);
            }
        }
        private void ExecSelectDate()
        {
            // Only reruns the search; the range itself comes from _SelectOrderDate, which the view
            // has already set.
            Search();
        }
        private bool CanExecSelectDate()
        {
            return true;
        }

        #endregion

        /// <summary>
        /// 搜索
        /// </summary>
        private void Search()
        {
            try
            {
                #region 组织查询输入

                // Every range is used as begin inclusive, end exclusive, at midnight bounds taken
                // from the local clock.
                DateTime dimeNow = DateTime.Now;
                DateTime? dime_Begin = null;
                DateTime? dime_End = null;
                if (_SelectOrderDate.OrderDate == Constants.Orderdate1)//当天
                {
                    dime_Begin = dimeNow.Date;
                    dime_End = dimeNow.Date.AddDays(1);
                }
                else if (_SelectOrderDate.OrderDate == Constants.Orderdate2)//前一天
                {
                    dime_Begin = dimeNow.Date.AddDays(-1);
                    dime_End = dimeNow.Date;
                }
                else if (_SelectOrderDate.OrderDate == Constants.Orderdate3)//前天
                {
                    dime_Begin = dimeNow.Date.AddDays(-2);
                    // This range covers three whole days: from two days ago up to the end of
                    // today.
                    dime_End = dimeNow.Date.AddDays(1);
                }
                else if (_SelectOrderDate.OrderDate == Constants.Orderdate4)//前七天
                {
                    // -6 to +1 gives seven whole days that include today.
                    dime_Begin = dimeNow.Date.AddDays(-6);
                    dime_End = dimeNow.Date.AddDays(1);
                }
                else if (_SelectOrderDate.OrderDate == Constants.Orderdate5)//本月
                {
                    // On day 15 of a month, AddDays(-15 + 1) steps back 14 days to the 1st. The
                    // end is tomorrow at midnight.
                    dime_Begin = dimeNow.Date.AddDays(-dimeNow.Day + 1);
                    dime_End = dimeNow.Date.AddDays(1);
                }
                else if (_SelectOrderDate.OrderDate == Constants.Orderdate6)//上月
                {
                    // Runs from the 1st of last month up to, but not including, the 1st of this
                    // month.
                    dime_Begin = dimeNow.Date.AddDays(-dimeNow.Day + 1).AddMonths(-1);
                    dime_End = dimeNow.Date.AddDays(-dimeNow.Day + 1);
                }
                // Each explicit date overrides only its own bound, so a quick range can still give
                // the other one.
                if (BeginDate != null)
                {
                    dime_Begin = BeginDate.Value.Date;
                }
                if (EndDate != null)
                {
                    // One day is added so the chosen end day is fully included. An EndDate of the
                    // 10th at any time becomes the 11th at 00:00.
                    dime_End = EndDate.Value.Date.AddDays(1);
                }

                var _TWSale = new TWSale()
                {
                    _where_begintime = dime_Begin,
                    _where_endtime = dime_End,
                    _goods_code = ((TWGoods)this.SelectedGoods)._goods_code,                    
                };
                #endregion

                // Replaces the whole collection, and the setter raises the change for the view.
                this.WSaleList = WareHouseConnect.SearchWSale(_TWSale);
            }
            catch (Exception)
            {

                // The exception is rethrown unchanged, so failures reach the constructor or the
                // command caller.
                throw;
            }

        }

        #region 属性
        public ObservableCollection<WSale> WSaleList
        {
            // Never returns null: a null field is replaced by an empty collection and stored.
            get { if (_twSales == null) _twSales = new ObservableCollection<WSale>(); return _twSales; }
            set { _twSales = value; RaisePropertyChanged("WSaleList"); }
        }

        public String SearchGoodsName
        {
            get { return _SearchGoodsName; }
            set { _SearchGoodsName = value; RaisePropertyChanged("SearchGoodsName"); }
        }
        public DateTime? BeginDate
        {
            get { return _BeginDate; }
            set { _BeginDate = value; RaisePropertyChanged("BeginDate"); }
        }
        public DateTime? EndDate
        {
            get { return _EndDate; }
            set { _EndDate = value; RaisePropertyChanged("EndDate"); }
        }
        /// <summary>
        /// The property name starts with an underscore. Bindings and RaisePropertyChanged use that
        /// exact name, "_OrderDateList".
        /// </summary>
        public ObservableCollection<OrderInquiryDate> _OrderDateList
        {
            get { return orderdateList; }
            set { orderdateList = value; RaisePropertyChanged("_OrderDateList"); }
        }
        public OrderInquiryDate _SelectOrderDate
        {
            get { return selectOrderDate; }
            set { selectOrderDate = value; RaisePropertyChanged("_SelectOrderDate"); }
        }
        /// <summary>
        /// 商品列表
        /// </summary>
        public ObservableCollection<WGoods> GoodsList
        {
            get { return _GoodsList; }
            set { _GoodsList = value; RaisePropertyChanged("GoodsList"); }
        }

        public WGoods SelectedGoods
        {
            get
            {
                if (this._SelectedGoods == null)
                {
                    // Returns a fresh empty WGoods without storing it, so callers always get an
                    // object.
                    return new WGoods();
                }
                return _SelectedGoods;
            }
            set { _SelectedGoods = value; RaisePropertyChanged("SelectedGoods"); }
        }
        public bool IsExpanded
        {
            get
            {
                return _IsExpanded;
            }
            set
            {
                _IsExpanded = value;
                this.RaisePropertyChanged("IsExpanded");
                // Collapsing resets the dates and selects the "all" item at index 0, but it
                // doesn't search again. GoodsList must not be empty here.
                if (!_IsExpanded)
                {
                    this.BeginDate = null;
                    this.EndDate = null;
                    this.SelectedGoods = this.GoodsList[0];
                }
            }
        }
        #endregion

        #region 导出
        public DelegateCommand<object> ExportCommand
        {
            get
            {
                return new DelegateCommand<object>(
                     ExecExport, CanExecExport
                     );
            }
        }
        private void ExecExport(object o)
        {
            ExportData();
        }
        private void ExportData()
        {
            ExportToExcelByNPOI<WSale, List<WSale>> myExport = new ExportToExcelByNPOI<WSale, List<WSale>>();
            // Export only happens when SetSavePath returns true. The string passed is the report's
            // title.
            bool ifsave = myExport.SetSavePath("利润统计查询");
            if (ifsave)
            {

                // Exports the rows currently in WSaleList, so the last search decides the content.
                myExport.dataToExport = CreateExportDataSoure();//数据直接赋值
                // Maps WSale property names to the Chinese column headers shown in the sheet.
                myExport.customExportData = this.CreateDic_Guest();
                myExport.GenerateExcel(this.DataTransformFunc_Guest);
            }
        }
        /// <summary>
        /// 数据转换列
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private object DataTransformFunc_Guest(string name, object value)
        {
            // Passes every value through unchanged, whatever the column name.
            object cooked = null;
            cooked = value;
            return cooked;
        }
        /// <summary>
        /// 导出对应的列
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> CreateDic_Guest()
        {
            // Keys must match WSale property names. Properties not listed here are not given a
            // header.
            return new Dictionary<string, string>() { 
                            {"Saletime","销售时间"}, 
                            {"GoodsTitle","商品名称"}, 
                            {"Num","数量"}, 
                            {"Cost","成本单价"}, 					 
                            {"GoodsCbTotalAmount","成本金额"},
                            {"Price","销售单价"}, 	
                            {"GoodsTotalAmount","销售金额"}, 	
                            {"GoodsLrTotalAmount","利润金额"}, 	
                            {"GoodsLrl","利润率"}, 	
                      };
        }
        /// <summary>
        /// 创建要导出的数据
        /// </summary>
        /// <returns></returns>
        private List<WSale> CreateExportDataSoure()
        {
            List<WSale> guestsExport = new List<WSale>();
            WSale stockexp = null;
            // The list holds the same WSale objects as WSaleList. The new WSale made for each row
            // is replaced at once by the existing item.
            foreach (var item in WSaleList)
            {
                stockexp = new WSale();
                stockexp = item;
                guestsExport.Add(stockexp);
            }
            return guestsExport;
        }
        private bool CanExecExport(object o)
        {
            return true;
        }
        #endregion
    }
}
