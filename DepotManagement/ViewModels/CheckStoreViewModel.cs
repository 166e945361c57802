/*
 * Backs the stock-out screen. It loads warehouses and stock-out bills from WareHouseConnect,
 * filters the bill list by warehouse, bill code and date range, and shows the detail lines of the
 * selected bill. It also opens dialogs to add records and prints a bill. Warehouse and search
 * queries share one TWGoodsOut, twGoodsOut, so each query reuses conditions left by the ones
 * before it. Choosing a warehouse or setting the search text re-queries at once, and closing
 * either dialog re-runs the search so new records show up.
 */
using DepotManagement.ChildWindow;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.WWarehouseService;
using PrintDocument;
using PrintDocument.PrintModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DepotManagement.ViewModels
{
    public class CheckStoreViewModel : Common.ViewModelBase.BaseViewModel
    {

        private TWWarehouse _selectTwWarehous;
        private TWGoodsStore twGoodsStore = new TWGoodsStore();
        /// <summary>
        /// Shared filter for SearchWGoodsOut. The warehouse setter writes the warehouse code, and
        /// ExcuteSearchCommand writes the dates and bill code. Neither clears the other's fields,
        /// so both sets of conditions apply together.
        /// </summary>
        private TWGoodsOut twGoodsOut = new TWGoodsOut();

        public CheckStoreViewModel()
        {
            Refresh();
        }

        public void Refresh()
        {
            // Order matters. GetWarehouse selects a warehouse, and that setter already runs a
            // filtered query. GetSearchWGoodsOut then replaces the result with the unfiltered
            // list, which is what the screen shows after a refresh.
            GetWarehouse();
            GetSearchWGoodsOut();
        }
        /// <summary>
        /// 查找出库
        /// </summary>
        private void GetSearchWGoodsOut()
        {
            // Uses a fresh TWGoodsOut rather than twGoodsOut, so no warehouse, date or code
            // condition applies to this query.
            CheckOutList = WareHouseConnect.SearchWGoodsOut(new TWGoodsOut());
        }

        /// <summary>
        /// 初始化仓库
        /// </summary>
        private void GetWarehouse()
        {
            TWWarehouse twWarehouse = new TWWarehouse();
            try
            {
                TwWarehouses = WareHouseConnect.SearchWWarehouse(twWarehouse, "1");
                // A placeholder at index 0 stands for every warehouse. It has only a title set, so
                // selecting it sends whatever warehouse code TWWarehouse holds by default.
                TwWarehouses.Insert(0, new TWWarehouse() { _warehouse_title = "所有仓库" });
                if (!string.IsNullOrEmpty(twGoodsStore._warehouse_code))
                {
                    // First throws when no entry has the stored code. The catch below only writes
                    // the message, so the selection is left unchanged.
                    SelectTwWarehouse = TwWarehouses.First(a => a._warehouse_code == twGoodsStore._warehouse_code);
                }
                else
                {
                    SelectTwWarehouse = TwWarehouses[0];
                }
            }
            catch (Exception ex)
            {
                // Any failure here is only logged, and TwWarehouses keeps whatever it held before
                // the failing step.
                Console.WriteLine(ex.Message);
            }
        }




        /// <summary>
        /// 选中仓库
        /// </summary>
        public TWWarehouse SelectTwWarehouse
        {
            get
            {
                // Never returns null: an empty TWWarehouse is created on first read, so reads of
                // _warehouse_code do not hit null.
                if (_selectTwWarehous == null)
                {
                    _selectTwWarehous = new TWWarehouse();
                }
                return _selectTwWarehous;
            }
            set
            {
                _selectTwWarehous = value;
                RaisePropertyChanged("SelectTwWarehouse");
                // Setting null only notifies the view; the bill list is left as it was.
                if (_selectTwWarehous != null)
                {
                    // Writes into the shared twGoodsOut. Dates and bill code from the last search
                    // still narrow this query, and this warehouse code stays in force for later
                    // searches.
                    twGoodsOut._out_warehouse_code = _selectTwWarehous._warehouse_code;
                    CheckOutList = WareHouseConnect.SearchWGoodsOut(twGoodsOut);
                }
            }
        }




        private ObservableCollection<TWWarehouse> _twWarehouses;
        /// <summary>
        /// 仓库集合
        /// </summary>
        public ObservableCollection<TWWarehouse> TwWarehouses
        {
            get
            {
                if (_twWarehouses == null)
                {
                    _twWarehouses = new ObservableCollection<TWWarehouse>();
                }
                return _twWarehouses;
            }
            set
            {
                _twWarehouses = value;
                RaisePropertyChanged("TwWarehouses");
            }
        }
        private string _searchText;
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                RaisePropertyChanged("SearchText");
                // Each assignment re-runs the search, with the text used as the bill-code
                // condition.
                ExcuteSearchCommand();
            }
        }

        #region 添加出库命令


        public DelegateCommand AddCheckOutGoodsCommand
        {
            get
            {
                return new DelegateCommand(ExecAddCheckOutGoods, CanExecAddCheckOutGoods);
            }
        }



        private void ExecAddCheckOutGoods()
        {
            CheckOutStock dialog = new CheckOutStock()
            {
                Owner = Application.Current.MainWindow
            };
            // ShowDialog blocks until the dialog closes. The search then runs so that records
            // added in the dialog appear in the list.
            dialog.ShowDialog();
            ExcuteSearchCommand();
        }

        private bool CanExecAddCheckOutGoods()
        {
            return true;
        }
        #endregion


        public ICommand PrintCommand
        {
            get
            {
                return new DelegateCommand<CheckOutClient>(ExcutePrintCommand);
            }
        }


        private void ExcutePrintCommand(CheckOutClient obj)
        {
            GoodsInPrintModel PrintModel = new GoodsInPrintModel();

            PrintModel.InvoiceName = "货品出库单";
            PrintModel.HotelName = Common.User.GetHotel()._name;
            PrintModel.PrintTime = DateTime.Now.ToString("yyyy-MM-d HH:mm");
            // A new bill number with the "CKD" prefix is requested from the serial-number service
            // on every print.
            PrintModel.InvoiceNo = Model.ServiceConnect.SerialNoConnect.GetBillNo("CKD");

            //A4模板
            PrintModel.LogoSourceA4 = Common.CommonFun.GetHotelLogo();
            PrintModel.SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png";

            //76模板(不需要配置文件，保留字段 请勿删除)
            PrintModel.LogoSource76 = Common.CommonFun.GetHotelLogo();
            PrintModel.QRSource76 = Common.CommonFun.GetHotelQR();

            PrintModel.OrderNo = obj.OutCode;
            PrintModel.InDepot = obj.StoreName;
            PrintModel.InDepotTime = obj.OutDateTime;

            PrintModel.Manager = obj.Operator;
            PrintModel.Comments = obj.Remark;



            List<BillInfo> billInfoList = new List<BillInfo>();

            List<string> relatedNoList = new List<string>();

            // Re-queries the bill's detail lines by its out code instead of reusing
            // CheckStoreDetailList, so the printed row need not be the selected one.
            TWGoodsOut printGoodsOut = new TWGoodsOut();
            printGoodsOut._out_code = obj.OutCode;
            ObservableCollection<CheckStoreDetailClient> printDetailList = WareHouseConnect.QueryWGoodsOut(printGoodsOut);

            printDetailList.ToList().ForEach(a =>
            {
                // Each line total is quantity times in-price, computed as float and stored as
                // text. For example, 3 units at 2.5 give "7.5".
                BillInfo x = new BillInfo
                {
                    GoodsName = a.GoodsName,
                    GoodsCount = a._num.ToString(),
                    InPrice = a._in_price.ToString(),
                    /*单价*出数量  */
                    TotalPrice = Convert.ToString(Convert.ToSingle(a._num) * a._in_price),

                };
                billInfoList.Add(x);
                // The detail row ids are collected and passed to the print call together with the
                // model.
                relatedNoList.Add(a._id.ToString());
            });


            float? SumPrice = 0;

            // Totals are parsed back from their text and summed. With the line above plus one of
            // "4", Sum becomes "11.5"; with no detail lines, Sum is "0".
            billInfoList.ToList().ForEach(X => SumPrice += Convert.ToSingle(X.TotalPrice));

            PrintModel.Sum = SumPrice.ToString();

            PrintModel.GoodsList = billInfoList;

            // The cashier is taken from the first detail's creator; with no details it stays
            // unset.
            CheckStoreDetailClient firstDetail = printDetailList.ToList().FirstOrDefault();
            if (firstDetail != null)
            {
                PrintModel.Cashier = firstDetail.Creater;
            }

            //打印逻辑
            PrintDocument.CommonPrint.Print("CKD", relatedNoList, false, PrintModel, "0", 0);
        }


        #region 搜索命令


        public ICommand SearchCommand
        {
            get
            {
                if (_searchCommand == null)
                {
                    // Created once and cached, unlike the Prism commands above, which are rebuilt
                    // on each read.
                    _searchCommand = new Common.Command.RelayCommand(param => ExcuteSearchCommand(), param => IsSearchCommand);
                }
                return _searchCommand;
            }
        }
        private ICommand _searchCommand;


        private Common.Command.RelayCommand _addCommand;

        public Common.Command.RelayCommand AddCommand
        {
            get
            {
                if (_addCommand == null)
                {
                    _addCommand = new Common.Command.RelayCommand(param => AddOver(), param => CanAddLossOver);
                }

                return _addCommand;
            }
        }

        public bool CanAddLossOver { get { return true; } }

        /// <summary>
        /// 添加 报损单据
        /// </summary>
        private void AddOver()
        {
            CheckStoreDetail dialog = new CheckStoreDetail() { Owner = Application.Current.MainWindow };
            dialog.ShowDialog();

            ExcuteSearchCommand();
        }

        public bool IsSearchCommand
        {
            get
            {
                return true;
            }
        }
        private DateTime? _beginDateTime = null;
        public DateTime? BeginDateTime
        {
            get
            {
                return _beginDateTime;
            }
            set
            {
                _beginDateTime = value;
                RaisePropertyChanged("BeginDateTime");
            }
        }

        private DateTime? _endDateTime = null;
        public DateTime? EndDateTime
        {
            get
            {
                return _endDateTime;
            }
            set
            {
                _endDateTime = value;
                RaisePropertyChanged("EndDateTime");
            }
        }
        /// <summary>
        /// 按条件查询
        /// </summary>
        private void ExcuteSearchCommand()
        {

            DateTime? tempTime = null;
            // Dates are cut to midnight, and the end moves to the start of the following day, so
            // choosing day D as the end covers every time during D. An unset date clears that
            // bound.
            twGoodsOut._where_begintime = BeginDateTime.HasValue == false ? tempTime : BeginDateTime.Value.Date;
            twGoodsOut._where_endtime = EndDateTime.HasValue == false ? tempTime : EndDateTime.Value.Date.AddDays(1).Date;
            // A null or empty SearchText is passed as is and replaces any earlier code condition.
            twGoodsOut._out_code = SearchText;

            CheckOutList = WareHouseConnect.SearchWGoodsOut(twGoodsOut);

        }
        private ObservableCollection<CheckOutClient> _checkOutList;
        /// <summary>
        /// 出库单列表
        /// </summary>
        public ObservableCollection<CheckOutClient> CheckOutList
        {
            get { return _checkOutList; }
            set
            {
                _checkOutList = value;
                RaisePropertyChanged("CheckOutList");
            }
        }


        private CheckOutClient _selectCheckOutSerialNo;
        /// <summary>
        /// 出库列表当前选中行
        /// </summary>
        public CheckOutClient SelectCheckOutSerialNo
        {
            get
            {
                return _selectCheckOutSerialNo;
            }
            set
            {
                _selectCheckOutSerialNo = value;
                RaisePropertyChanged("SelectCheckOutSerialNo");

                // Clearing the selection leaves CheckStoreDetailList showing the previous bill's
                // lines.
                if (SelectCheckOutSerialNo == null)
                {
                    return;
                }
                TWGoodsOut wGoodsOut = new TWGoodsOut();
                wGoodsOut._out_code = SelectCheckOutSerialNo.OutCode;
                // Loads the lines of the chosen bill by its out code, the same query that printing
                // uses.
                CheckStoreDetailList = WareHouseConnect.QueryWGoodsOut(wGoodsOut);

            }
        }
        private ObservableCollection<CheckStoreDetailClient> _checkStoreDetailList;
        /// <summary>
        /// 出库明细
        /// </summary>
        public ObservableCollection<CheckStoreDetailClient> CheckStoreDetailList
        {
            get { return _checkStoreDetailList; }
            set
            {
                _checkStoreDetailList = value;
                RaisePropertyChanged("CheckStoreDetailList");
            }
        }


        #endregion

    }
}
