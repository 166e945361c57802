/*
 * Backs a stock check-out form and sends a header plus line details to
 * WareHouseConnect.SaveWGoodsOut. Refresh loads warehouses, suppliers, bank accounts and goods,
 * then adds blank GoodsOut rows whose PropertyChanged is routed to twGoods_PropertyChanged. Typing
 * a goods name searches the chosen warehouse and opens the popup, and SelectWoods fills the
 * current row from the picked WGoods. Changing a row quantity recomputes the row total and the
 * header OutMoney, and _goodsOut_PropertyChanged turns that into a rebate percentage. OnDispose
 * resets the header, rows and remembered codes, and sets IsDispose so the next Refresh fetches a
 * new serial number.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Common;
using Common.Command;
using Common.ViewModelBase;
using Common.Event;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.HotelService;
using Model.WWarehouseService;
using DepotManagement.ChildWindow;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;

namespace DepotManagement.ViewModels
{
    /// <summary>
    /// 采购出库||采购退货
    /// </summary>
    public class CheckOutStockViewModel : BaseViewModel
    {
        #region 字段
        /// <summary>
        /// 酒店银行
        /// </summary>
        private ObservableCollection<THBankAccount> _twBank;
        /// <summary>
        /// 是否可做保存操作
        /// </summary>
        private Boolean isSave;

        /// <summary>
        /// 是否已释放资源
        /// </summary>
        public bool IsDispose = true;

        /// <summary>
        /// 供应商
        /// </summary>
        private ObservableCollection<TWSupplier> _twSuppliers;
        //选中供应商
        private TWSupplier _selectTwBank;
        //选中供应商
        private TWSupplier _selectTwSuppliers;
        /// <summary>
        /// 采购出库Model
        /// </summary>
        private CheckOutClient _goodsOut;
        /// <summary>
        /// 物品集合
        /// </summary>
        private ObservableCollection<WGoods> _obsTwGoodses;
        /// <summary>
        /// 仓库
        /// </summary>
        private ObservableCollection<TWWarehouse> _twWarehouses;
        //选中仓库
        private TWWarehouse _selectTwWarehous;
        /// <summary>
        /// 商品弹出框的控制
        /// </summary>
        private Boolean _isOpenPop;

        /// <summary>
        /// Starts true. SelectWoods sets it false once a row is filled, and it returns to true when
        /// deletions leave no named row or on OnDispose.
        /// </summary>
        private Boolean _comBoxIsEnable = true;

        /// <summary>
        /// Backing value for GiveMoney, which is sent as the TWUnitAccount price on save.
        /// </summary>
        private float _giveMoney;
        #endregion

        #region 属性

        /// <summary>
        /// 酒店银行账户
        /// </summary>
        public ObservableCollection<THBankAccount> TwBank
        {
            get
            {
                // Created lazily, so bindings and callers never receive null.
                if (_twBank == null)
                {
                    _twBank = new ObservableCollection<THBankAccount>();
                }
                return _twBank;
            }
            set
            {
                _twBank = value;
                RaisePropertyChanged("TwBank");
            }
        }


        /// <summary>
        /// 保存按钮是否可操作
        /// </summary>
        public Boolean IsSave
        {
            get
            {
                return isSave;
            }
            set
            {
                isSave = value;
                RaisePropertyChanged("IsSave");
            }
        }
        /// <summary>
        /// 供应商
        /// </summary>
        public ObservableCollection<TWSupplier> TwSuppliers
        {
            get
            {
                if (_twSuppliers == null)
                {
                    _twSuppliers = new ObservableCollection<TWSupplier>();
                }
                return _twSuppliers;
            }
            set { _twSuppliers = value; RaisePropertyChanged("TwSuppliers"); }
        }
        /// <summary>
        /// 供应商
        /// </summary>
        public TWSupplier SelectTwBank
        {
            get
            {
                if (_selectTwBank == null)
                {
                    // The getter never returns null; with no selection it hands back a fresh empty
                    // TWSupplier.
                    _selectTwBank = new TWSupplier();
                }
                return _selectTwBank;
            }
            set { _selectTwBank = value; RaisePropertyChanged("SelectTwBank"); }
        }
        /// <summary>
        /// 供应商
        /// </summary>
        public TWSupplier SelectTwSuppliers
        {
            get
            {
                if (_selectTwSuppliers == null)
                {
                    _selectTwSuppliers = new TWSupplier();
                }
                return _selectTwSuppliers;
            }
            set
            {
                // Besides storing the selection, the setter copies the supplier code into
                // twSupplier, so a later GetWSupplier reselects the same supplier. It also copies
                // the code into the header that is saved.
                _selectTwSuppliers = value; RaisePropertyChanged("SelectTwSuppliers");
                twSupplier._supplier_code = _selectTwSuppliers._supplier_code;
                GoodsOut._supplier_code = _selectTwSuppliers._supplier_code;
            }
        }
        /// <summary>
        /// 采购出库Model
        /// </summary>
        public CheckOutClient GoodsOut
        {
            get
            {
                if (_goodsOut == null)
                {
                    // The default header has the current time, price 0 and out type "1". It is
                    // subscribed here so that OutMoney changes update the rebate; OnDispose builds
                    // its replacement and subscribes it again itself.
                    _goodsOut = new CheckOutClient() { _out_time = DateTime.Now, _out_price = 0, _out_type = "1" };
                    _goodsOut.PropertyChanged += _goodsOut_PropertyChanged;
                }
                return _goodsOut;
            }
            set { _goodsOut = value; RaisePropertyChanged("GoodsOut"); }
        }
        /// <summary>
        /// 实体属性更改
        /// </summary>
        private void _goodsOut_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            
            // Only OutMoney is handled. The rebate is OutMoney as a percentage of _SumMoney: for
            // example, OutMoney 150 against _SumMoney 200 gives 0.75, then 75, stored as 75.
            switch (e.PropertyName)
            {
                case "OutMoney":
                    double OutMoney = GoodsOut.OutMoney;
                    // _SumMoney is a nullable double, so this division yields a nullable result.
                    var Consumption = OutMoney / _SumMoney;
                    var ss = Consumption * 100;
                    double Percentage = (double)ss;
                    // The percentage is rounded to two decimals before being narrowed to float.
                    GoodsOut._rebate = (float)Math.Round(Percentage, 2);
                    break;
            }
        }
        /// <summary>
        /// 获取流水号
        /// </summary>
        public void GetSerialNo()
        {
            // Asks the server for the next serial number under Constants.WRKD. Refresh calls this
            // only when IsDispose is set.
            GoodsOut.OutCode = WareHouseConnect.GetSerialNo(Constants.WRKD);
        }
        /// <summary>
        /// 获取所有物品
        /// </summary>
        private void GetAllGoods()
        {
            TWGoods twGoods = new TWGoods();
            // Filters by the selected warehouse when its code is not blank, otherwise by the first
            // loaded warehouse. With no warehouses loaded, the filter carries no warehouse code.
            if (!String.IsNullOrWhiteSpace(SelectTwWarehouse._warehouse_code))
            {
                twGoods._warehouse_Code = SelectTwWarehouse._warehouse_code;
            }
            else if (TwWarehouses.Count > 0)
            {
                twGoods._warehouse_Code = TwWarehouses[0]._warehouse_code;
            }
            // Replaces the popup list wholesale. The "1" argument is the same one passed to every
            // service query in this view model.
            ObsTwGoodses = WareHouseConnect.SelectTWGoodsStore(twGoods, "1");
        }

        /// <summary>
        /// 物品属性集合
        /// </summary>
        public ObservableCollection<WGoods> ObsTwGoodses
        {
            get
            {
                if (_obsTwGoodses == null)
                {
                    _obsTwGoodses = new ObservableCollection<WGoods>();
                }
                return _obsTwGoodses;
            }
            set { _obsTwGoodses = value; RaisePropertyChanged("ObsTwGoodses"); }
        }
        /// <summary>
        /// 全部仓库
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
            set { _twWarehouses = value; RaisePropertyChanged("TwWarehouses"); }
        }
        /// <summary>
        /// 选中仓库
        /// </summary>
        public TWWarehouse SelectTwWarehouse
        {
            get
            {
                if (_selectTwWarehous == null)
                {
                    // Never returns null; an empty TWWarehouse stands in until a real selection is
                    // made.
                    _selectTwWarehous = new TWWarehouse();
                }
                return _selectTwWarehous;
            }
            set
            {
                _selectTwWarehous = value; RaisePropertyChanged("SelectTwWarehouse");
                // Remembers the code for GetWarehouse's reselection and writes it to the header as
                // the out-warehouse code.
                twGoodsStore._warehouse_code = _selectTwWarehous._warehouse_code;
                GoodsOut._out_warehouse_code = _selectTwWarehous._warehouse_code;
            }
        }
        /// <summary>
        /// 设置物品种类弹出框的弹出
        /// </summary>
        public Boolean IsOpenPop
        {
            get
            {
                return _isOpenPop;
            }
            set { _isOpenPop = value; RaisePropertyChanged("IsOpenPop"); }
        }
        /// <summary>
        /// 选中的供应商编码
        /// </summary>
        private TWSupplier twSupplier = new TWSupplier();

        /// <summary>
        /// 选中的仓库编码
        /// </summary>
        private TWGoodsStore twGoodsStore = new TWGoodsStore();
        #endregion

        #region 命令

        /// <summary>
        /// Set to true by the in command and to false by the out command.
        /// </summary>
        private Boolean _isInOrPut = true;

        /// <summary>
        /// 金额
        /// </summary>
        public float GiveMoney
        {
            get
            {
                return _giveMoney;
            }
            set
            {
                _giveMoney = value;
                RaisePropertyChanged("GiveMoney");
            }
        }
        /// <summary>
        /// 保存数据的命令
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                // A new DelegateCommand is created on every read of the property.
                return new DelegateCommand<object>(ExcuteSaveCommand);
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="obj"></param>
        private void ExcuteSaveCommand(object obj)
        {

            //选中仓库名为空时的提示
            if (SelectTwWarehouse._warehouse_title == "仓库")
            {
                // Saving is refused while the selected warehouse still has the placeholder
                // warehouse title.
                ErrorTip = "!请选择仓库";
                return;
            }

            //选中供应商名为空时的提示
            if (SelectTwSuppliers._supplier_title == "供应商")
            {
                // The same placeholder check applies to the supplier.
                ErrorTip = "!请选择供应商";
                return;
            }

            List<TWGoodsOutDetail> list = new List<TWGoodsOutDetail>();
            TWGoodsOutDetail twGoodsOutDetail;

            // Each row is copied field by field into a TWGoodsOutDetail. Rows with an empty
            // GoodsName are skipped, so the blank rows from Refresh are never sent.
            foreach (GoodsOut detailClient in ObservableCollection)
            {
                if (!string.IsNullOrEmpty(detailClient.GoodsName))
                {
                    twGoodsOutDetail = new TWGoodsOutDetail();
                    twGoodsOutDetail._goods_code = detailClient._goods_code;
                    twGoodsOutDetail._out_num = detailClient._out_num;
                    twGoodsOutDetail._hotel_code = detailClient._hotel_code;
                    twGoodsOutDetail._id = detailClient._id;
                    twGoodsOutDetail._out_code = detailClient._out_code;
                    twGoodsOutDetail._out_price = detailClient._out_price;
                    twGoodsOutDetail._isChanged = detailClient._isChanged;
                    list.Add(twGoodsOutDetail);
                }
            }
            // Stops the save if not one named row was found.
            if (list.Count <= 0)
            {
                ErrorTip = "最少选择一个物品！";
                return;
            }
            // The service call takes an array, so the list is copied into one of exactly its size.
            TWGoodsOutDetail[] arr = new TWGoodsOutDetail[list.Count];
            list.CopyTo(arr, 0);

            // Maps the header, taking the code from OutCode and the price from OutMoney converted
            // to float; the remaining fields are copied as they stand.
            TWGoodsOut twGoodsOut = new TWGoodsOut();
            twGoodsOut._hotel_code = GoodsOut._hotel_code;
            twGoodsOut._id = GoodsOut._id;
            twGoodsOut._out_code = GoodsOut.OutCode;
            twGoodsOut._out_price = Convert.ToSingle(GoodsOut.OutMoney);
            twGoodsOut._out_time = GoodsOut._out_time;
            twGoodsOut._out_type = GoodsOut._out_type;
            twGoodsOut._isChanged = GoodsOut._isChanged;
            twGoodsOut._isDeleted = GoodsOut._isDeleted;
            twGoodsOut._operator = GoodsOut._operator;
            twGoodsOut._dept_code = GoodsOut._dept_code;
            twGoodsOut._remark = GoodsOut._remark;
            twGoodsOut._supplier_code = GoodsOut._supplier_code;
            twGoodsOut._out_warehouse_code = GoodsOut._out_warehouse_code;

            TWUnitAccount twUnitAccount = new TWUnitAccount();
              // The amount typed into GiveMoney travels separately from the header price.
              twUnitAccount._price = GiveMoney;
          
            try
            {

                //访问服务器保存到数据库里
                bool isSuccess = WareHouseConnect.SaveWGoodsOut(twGoodsOut, arr, twUnitAccount);
                Console.WriteLine(isSuccess);
                // On success the user sees a message, and MVVM Light's Messenger sends
                // "CloseCheckOutStock" only to recipients of type CheckOutStock. On a false result
                // the rows stay so they can be corrected.
                if (isSuccess)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.SUCCESS });
                    Messenger.Default.Send<string, CheckOutStock>("CloseCheckOutStock");
                }
                else
                {
                    ErrorTip = "保存失败,确定数量和品名不为空";
                }
            }
            catch (Exception e)
            {
                // Any exception from the save is shown through ErrorTip instead of propagating.
                ErrorTip = e.Message;
            }
        }

        /// <summary>
        /// 入操作
        /// </summary>
        public ICommand InCommand
        {
            get { return new DelegateCommand<object>(ExcutePutOrInCommand); }
        }

        /// <summary>
        /// 入操作
        /// </summary>
        /// <param name="bo"></param>
        private void ExcutePutOrInCommand(object bo)
        {

            // A true argument selects out type "1" and sets _isInOrPut; a false argument only
            // switches the type to "2".
            if (Convert.ToBoolean(bo))
            {
                GoodsOut._out_type = "1";
                _isInOrPut = true;
            }
            else
            {
                GoodsOut._out_type = "2";
            }

        }

        /// <summary>
        /// 出操作
        /// </summary>
        public ICommand OutCommand
        {
            get { return new DelegateCommand<object>(ExcuteOutCommand); }
        }

        /// <summary>
        /// 出操作
        /// </summary>
        /// <param name="bo"></param>
        private void ExcuteOutCommand(object bo)
        {
            // Mirrors the in command: true selects type "2" and clears _isInOrPut, and false
            // switches back to type "1".
            if (Convert.ToBoolean(bo))
            {
                GoodsOut._out_type = "2";
                _isInOrPut = false;
            }
            else
            {
                GoodsOut._out_type = "1";
            }

        }
        /// <summary>
        /// 物品弹出框的关闭命令
        /// </summary>
        public ICommand OkCommand
        {
            get { return new DelegateCommand<object>(SelectWoods); }
        }
        /// <summary>
        /// 添加行命令绑定的方法
        /// </summary>
        public ICommand AddRowCommand
        {
            get { return new DelegateCommand<object>(ExcuteAddRowCommand); }
        }
        /// <summary>
        /// 添加行
        /// </summary>
        /// <param name="obj"></param>
        private void ExcuteAddRowCommand(object obj)
        {
            // The new row carries the header's current OutCode and is hooked to the row handler
            // like every other row.
            GoodsOut twGoods = new GoodsOut() { _out_code = GoodsOut.OutCode };
            twGoods.PropertyChanged += twGoods_PropertyChanged;
            ObservableCollection.Add(twGoods);
        }




        /// <summary>
        /// 弹出框里面的确定按钮的命令
        /// </summary>
        public void SelectWoods(object wtList)
        {
            // Does nothing unless the argument is a WGoods and a row is current.
            if (!(wtList is WGoods) || CuttentGoods == null) return;
            // Set before GoodsName is assigned, so the row handler can tell this assignment apart
            // from typed search text and skip the search once.
            isEditOver = true;
            // Temporary holder for the default quantity of 1.
            GoodsOut goods = new GoodsOut() { _out_num = 1, _out_price = 0 };
            WGoods twGoodse = wtList as WGoods;

            CuttentGoods.GoodsName = twGoodse._goods_title;
            CuttentGoods._goods_code = twGoodse._goods_code;
            // The row price is taken from the goods' reference price.
            CuttentGoods._out_price = twGoodse._ref_price; //采购出库	采购退货	报损出库	报损退货	领用出库	领用退货都是一个价格
            CuttentGoods._out_code = GoodsOut.OutCode;
            CuttentGoods._out_num = goods._out_num;
            // The row total starts as 1 times the reference price; a price of 12.5 gives 12.5.
            CuttentGoods.TotalMoney = goods._out_num * twGoodse._ref_price;
            // Locks the warehouse and supplier boxes once a row holds a chosen item, and closes
            // the popup.
            ComBoxIsEnable = false;
            IsOpenPop = false;
        }



        /// <summary>
        /// 打开物品种类弹出框的命令
        /// </summary>
        private ICommand _openCommand;

        /// <summary>
        /// 打开物品种类那个弹出框命令
        /// </summary>
        public ICommand OpenTipCommand
        {
            get
            {
                // Created once and cached. IsOpenCommand always returns true, so the command is
                // always executable.
                return _openCommand ?? (_openCommand = new RelayCommand(param => ExcuteOpenCommand(), param => IsOpenCommand));
            }
        }
        /// <summary>
        /// 打开弹出框的命令是否可执行
        /// </summary>
        public bool IsOpenCommand
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 将PopupOpened赋值为true
        /// </summary>
        private void ExcuteOpenCommand()
        {
            // Reloads the full goods list for the current warehouse before showing the popup.
            GetAllGoods();
            IsOpenPop = true;
        }
        #endregion

        #region 方法

        /// <summary>
        /// 当前选择的物品
        /// </summary>
        public GoodsOut CuttentGoods
        {
            get
            {
                return _currentGoods;
            }
            set
            {
                _currentGoods = value;
                RaisePropertyChanged("CuttentGoods");
            }
        }

        /// <summary>
        /// 物品集
        /// </summary>
        public ObservableCollection<GoodsOut> ObservableCollection
        {
            get
            {
                if (_obsTwGoodsInDetail == null)
                {
                    _obsTwGoodsInDetail = new ObservableCollection<GoodsOut>();
                }
                return _obsTwGoodsInDetail;
            }
            set { _obsTwGoodsInDetail = value; RaisePropertyChanged("ObservableCollection"); }
        }
        /// <summary>
        /// 当前选中的物品
        /// </summary>
        private GoodsOut _currentGoods;
        public ICommand DelCommand
        {
            // A new command is built on each read, and it is typed to receive the row to delete.
            get { return new DelegateCommand<GoodsOut>(ExcuteDelCommand); }
        }
        /// <summary>
        /// 添加空行的命令
        /// </summary>
        public ICommand CopyCommand
        {
            // The PutInGoods argument is ignored; the command only appends a blank row.
            get { return new DelegateCommand<PutInGoods>(ExcuteCopyCommand); }
        }

        /// <summary>
        /// 添加空行的方法
        /// </summary>
        /// <param name="obj"></param>
        private void ExcuteCopyCommand(PutInGoods obj)
        {
            GoodsOut twGoods = new GoodsOut() { GoodsName = "" };
            twGoods.PropertyChanged += twGoods_PropertyChanged;
            // Adds to the backing field rather than through the ObservableCollection property,
            // unlike the other row adders.
            _obsTwGoodsInDetail.Add(twGoods);
        }
        /// <summary>
        /// 集合
        /// </summary>
        private ObservableCollection<GoodsOut> _obsTwGoodsInDetail;
        /// <summary>
        /// 删除行的方法
        /// </summary>
        /// <param name="obj"></param>
        private void ExcuteDelCommand(GoodsOut obj)
        {

            // With more than one row, the given row is removed. When no remaining row has a goods
            // name, the boxes are unlocked again.
            if (ObservableCollection.Count > 1)
            {
                ObservableCollection.Remove(obj);

                int count = ObservableCollection.Count(detailClient => !string.IsNullOrEmpty(detailClient.GoodsName));
                if (count <= 0)
                {
                    ComBoxIsEnable = true;
                }
            }
            else
            {
                // Deleting the only row swaps in a fresh blank row, so the grid never becomes
                // empty, and the user is told it was the last row.
                ObservableCollection.Remove(obj);
                GoodsOut twGoods = new GoodsOut() { GoodsName = "" };
                twGoods.PropertyChanged += twGoods_PropertyChanged;
                ObservableCollection.Add(twGoods);
                ErrorTip = "!已是最后一行";



            }
        }
        /// <summary>
        /// 下拉框是否可用
        /// </summary>
        public Boolean ComBoxIsEnable
        {
            get
            {
                return _comBoxIsEnable;
            }
            set
            {
                _comBoxIsEnable = value;
                RaisePropertyChanged("ComBoxIsEnable");
            }
        }
        /// <summary>
        /// 选择的金额
        /// </summary>
        private Double? _SumMoney;
        /// <summary>
        /// One-shot flag set by SelectWoods and cleared by the first GoodsName change that follows.
        /// </summary>
        private Boolean isEditOver;
        // 判断在选完之后继续点击一行会执行
        void twGoods_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            GoodsOut twGoods = sender as GoodsOut;
            // Ignores senders that are not GoodsOut rows.
            if (twGoods == null) return;
            //物品名称为空
            if (string.IsNullOrEmpty(twGoods.GoodsName))
            {
                //弹框关闭
                IsOpenPop = false;
            }
            switch (e.PropertyName)
            {
                #region case
                case "GoodsName":

                    // Consumes the flag, enables saving and returns without searching, since the
                    // name came from the popup.
                    if (isEditOver)
                    {
                        isEditOver = false;
                        IsSave = true;
                        return;
                    }

                    // Otherwise the typed name becomes the _spell filter, scoped to the selected
                    // warehouse or else the first one. The popup opens with the matches.
                    TWGoods client = new TWGoods();
                    client._spell = twGoods.GoodsName;
                    if (!String.IsNullOrWhiteSpace(SelectTwWarehouse._warehouse_code))
                    {
                        client._warehouse_Code = SelectTwWarehouse._warehouse_code;
                    }
                    else if (TwWarehouses.Count > 0)
                    {
                        client._warehouse_Code = TwWarehouses[0]._warehouse_code;

                    }
                    ObsTwGoodses = WareHouseConnect.SelectTWGoodsStore(client, "1");

                    IsOpenPop = true;
                    break;
                case "_out_num":
                    // Row total is quantity times price, for example 3 times 4.5 gives 13.5.
                    // _SumMoney sums totals while skipping nulls, and OutMoney treats nulls as 0,
                    // so both give 33.5 for rows of 13.5 and 20. Setting OutMoney then fires the
                    // rebate handler.
                    twGoods.TotalMoney = twGoods._out_num * twGoods._out_price;
                    _SumMoney = ObservableCollection.Sum(a => a.TotalMoney);
                    GoodsOut.OutMoney = ObservableCollection.Sum(a => a.TotalMoney ?? 0);
                    break;
                case "TotalMoney":

                    break;
                default:
                    break;
                #endregion
            }
        }

        /// <summary>
        /// 获取物品集合
        /// </summary>
        /// <param name="wGoods"></param>
        public void GetGoodList(string wGoods)
        {
            // Looks goods up by _spell in the same warehouse scope as the row handler.
            TWGoods twGoods = new TWGoods();
            twGoods._spell = wGoods;
            if (!String.IsNullOrWhiteSpace(SelectTwWarehouse._warehouse_code))
            {
                twGoods._warehouse_Code = SelectTwWarehouse._warehouse_code;
            }
            else if (TwWarehouses.Count > 0)
            {
                twGoods._warehouse_Code = TwWarehouses[0]._warehouse_code;

            }
            ObservableCollection<WGoods> list = WareHouseConnect.SelectTWGoodsStore(twGoods, "1");
            //当list集合里的数量小于等于0时，保存按钮不可用
            if (list.Count <= 0)
            {
                // No match disables saving and reports the name both in a message box and in
                // ErrorTip.
                IsSave = false;
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.ISEXISTGOOD });
                ErrorTip = wGoods + Constants.ISEXISTGOOD;
            }
            else
            {
                // When the current row has no price yet, the first match is applied as if it had
                // been picked in the popup. Either way, saving is enabled and the tip is cleared.
                if (CuttentGoods._out_price == null)
                {
                    //点击确定时给弹出框赋值
                    SelectWoods(list[0]);

                }
                IsSave = true;
                ErrorTip = "";
            }

        }


        /// <summary>
        /// All loading happens at construction through Refresh.
        /// </summary>
        public CheckOutStockViewModel()
        {

            //初始化
            Refresh();
        }
        public void GetAccount()
        {
            // Replaces the bank account list with the server's result, queried with an empty
            // filter.
            TwBank = WareHouseConnect.SearchHBankAccount(new THBankAccount(), "1");
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public void Refresh()
        {
            // IsDispose starts true, so a serial number is fetched on the first Refresh and again
            // only after an OnDispose.
            if (IsDispose)
            {
                GetSerialNo();
                IsDispose = false;
            }
            // Warehouses load before goods, so GetAllGoods can fall back to the first warehouse.
            GetWarehouse();
            GetWSupplier();
            GetAllGoods();
            ErrorTip = "";
            GetAccount();
            // Appends five blank, hooked rows to the current collection; OnDispose swaps in a new
            // collection, so rows do not pile up across dispose cycles.
            for (int i = 0; i < 5; i++)
            {
                GoodsOut twGoods = new GoodsOut() { GoodsName = "" };
                twGoods.PropertyChanged += twGoods_PropertyChanged;
                ObservableCollection.Add(twGoods);
            }
        }
        /// <summary>
        /// 资源释放时调用方法
        /// </summary>
        public override void OnDispose()
        {
            ///资源已释放
            IsDispose = true;
            // Clearing twSupplier and twGoodsStore makes the next load select the first supplier
            // and warehouse instead of the previous ones.
            GiveMoney = 0;
            twSupplier = new TWSupplier();
            twGoodsStore = new TWGoodsStore();
            // The new header uses out type "2" and sets no price, unlike the lazy default. It must
            // be subscribed here because the getter's subscription only runs when the field is
            // null.
            GoodsOut = new CheckOutClient() { _out_time = DateTime.Now, _out_type = "2" };
            GoodsOut.PropertyChanged += _goodsOut_PropertyChanged;
            ObservableCollection = new ObservableCollection<GoodsOut>();
            ComBoxIsEnable = true;
        }
        // 获取供应商名称列表
        private void GetWSupplier()
        {
            TWSupplier tWSupplier = new TWSupplier();
            try
            {

                    // With a remembered code, First picks the matching supplier. If none matches,
                    // First throws InvalidOperationException, which the catch only prints, leaving
                    // the earlier selection in place.
                    TwSuppliers = WareHouseConnect.SearchWSupplier(tWSupplier, "1");
                    if (!String.IsNullOrEmpty(twSupplier._supplier_code))
                    {
                        SelectTwSuppliers = TwSuppliers.First(a => a._supplier_code == twSupplier._supplier_code);
                    }
                    else if (TwSuppliers.Count > 0)
                    {
                        // With no remembered code, the first supplier is selected, and its setter
                        // writes the code to the header.
                        SelectTwSuppliers = TwSuppliers[0];
                    }
             


            }
            catch (Exception e1)
            {
                Console.WriteLine(e1.Message);
            }
        }

        // 获取仓库名称列表
        private void GetWarehouse()
        {
            TWWarehouse tWWarehouse = new TWWarehouse();
            try
            {

                // Same selection rule as the suppliers: reselect the remembered warehouse code,
                // otherwise take the first warehouse. Failures are printed to the console.
                TwWarehouses = WareHouseConnect.SearchWWarehouse(tWWarehouse, "1");

                if (!String.IsNullOrEmpty(twGoodsStore._warehouse_code))
                {
                    SelectTwWarehouse = TwWarehouses.First(a => a._warehouse_code == twGoodsStore._warehouse_code);
                }
                else if (TwWarehouses.Count > 0)
                {
                    SelectTwWarehouse = TwWarehouses[0];
                }
            }
            catch (Exception e1)
            {
                Console.WriteLine(e1.Message);
            }
        }
        #endregion
    }
}
