/*
 * Drives a stock-out entry screen. It loads warehouses, a serial number and the goods of the
 * chosen warehouse, then adds blank detail rows whose property changes trigger goods lookups and
 * total updates. Typing a goods name queries goods by spell in the selected warehouse and opens a
 * popup; picking an entry through SelectWoods fills the current row and raises isEditOver, so the
 * resulting GoodsName change skips another lookup. Saving builds a TWGoodsOut header plus one
 * detail per named row and sends them through WareHouseConnect; on success it prints a bill and
 * messages the view to close. The SelectTwWarehouse setter keeps the twGoodsStore field and
 * LossOverClient in step with the selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Common;
using Common.Command;
using Common.Event;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Commands;
using Model;
using DepotManagement.ChildWindow;
using PrintDocument;
using PrintDocument.PrintModel;
using Model.WWarehouseService;
using ServiceConnect = Model.ServiceConnect;

namespace DepotManagement.ViewModels
{
    public class CheckStoreDeatilVm : Common.ViewModelBase.BaseViewModel
    {
        #region Construction
        /// <summary>
        /// Refresh runs here, so the service calls happen as soon as the view model is constructed.
        /// </summary>
        public CheckStoreDeatilVm()
        {
            Refresh();
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Order matters: GetWarehouse sets SelectTwWarehouse, which GetAllGoods reads to pick the
        /// warehouse code, and GetSerialNo fills LossOverClient.OutCode, which is later copied into
        /// rows and the saved header. Each call appends five more empty rows without clearing the
        /// existing ones.
        /// </summary>
        public void Refresh()
        {
            GetWarehouse();
            GetSerialNo();
            GetAllGoods();
            for (int i = 0; i < 5; i++)
            {
                CheckStoreDetailClient twGoods = new CheckStoreDetailClient();
                twGoods.GoodsName = "";
                // Without this subscription, typing a name or quantity in the row would neither
                // query goods nor update TotalMoney.
                twGoods.PropertyChanged += twGoods_PropertyChanged;
                LossOverDetailList.Add(twGoods);
            }
        }

        private void GetSerialNo()
        {
            // This serial number becomes the out code of the saved header and of each row filled
            // through SelectWoods.
            LossOverClient.OutCode = WareHouseConnect.GetSerialNo(Constants.WCKD);
        }

        /// <summary>
        /// 查询器材
        /// </summary>
        private void GetAllGoods()
        {
            var twGoodsStore = new TWGoods();
            // Uses the selected warehouse's code. If that code is blank it falls back to the first
            // loaded warehouse, and if none are loaded it returns with TwGoodsList unchanged.
            if (!string.IsNullOrWhiteSpace(SelectTwWarehouse._warehouse_code))
            {
                twGoodsStore._warehouse_Code = SelectTwWarehouse._warehouse_code;
            }
            else
            {
                if (TwWarehouses.Count == 0) return;
                twGoodsStore._warehouse_Code = TwWarehouses[0]._warehouse_code;
            }
            // The result replaces TwGoodsList and raises its change notice for the popup binding.
            TwGoodsList = WareHouseConnect.SelectTWGoodsStore(twGoodsStore, "1");
        }
        /// <summary>
        /// 查询仓库
        /// </summary>
        private void GetWarehouse()
        {
           var warehouseQuery = new TWWarehouse();
           try
            {
                // An empty TWWarehouse serves as the query. If the twGoodsStore field already
                // holds a warehouse code from an earlier selection, that warehouse is reselected;
                // otherwise the first one is. With no match, or an empty list, the lookup throws;
                // the catch only writes the message to the console and leaves SelectTwWarehouse as
                // it was.
                TwWarehouses = WareHouseConnect.SearchWWarehouse(warehouseQuery, "1");
                if (!string.IsNullOrEmpty(twGoodsStore._warehouse_code))
                {
                    SelectTwWarehouse = TwWarehouses.First(a => a._warehouse_code == twGoodsStore._warehouse_code);
                }
                else
                {
                    SelectTwWarehouse = TwWarehouses[0];
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
            
        }
        #endregion

        #region Public Property
        private CheckStoreDetailClient _currentGoods;

        /// <summary>
        /// This is the row that a popup choice writes into. SelectWoods and GetGoodList dereference
        /// it, so it must be set before either runs.
        /// </summary>
        public CheckStoreDetailClient CuttentGoods
        {
            get { return _currentGoods; }
            set { _currentGoods = value; RaisePropertyChanged("CuttentGoods"); }
        }

        /// <summary>
        /// Resets the error tip, the header and the rows to empty instances and reenables the combo
        /// box. The new row list starts empty.
        /// </summary>
        public override void OnDispose()
        {
            ErrorTip = "";
            LossOverClient = new CheckOutClient();
            LossOverDetailList = new ObservableCollection<CheckStoreDetailClient>();
            var twGoods = new CheckStoreDetailClient();
            twGoods.PropertyChanged += twGoods_PropertyChanged;
            ComBoxIsEnable = true;
        }

        /// <summary>
        /// Handles edits to any subscribed row. An empty name closes the popup before the switch
        /// runs. For GoodsName with isEditOver set, the change came from SelectWoods: the flag is
        /// cleared, IsSave is set and no query is made. Otherwise the typed text becomes the _spell
        /// filter against the selected warehouse, falling back to the first one when its code is
        /// blank, and the popup opens on the result. For _num, TotalMoney is quantity times
        /// _in_price; for example, 3 and 2.5 give 7.5, and a missing price gives null.
        /// </summary>
        private void twGoods_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var detailClient = sender as CheckStoreDetailClient;
            if (detailClient == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(detailClient.GoodsName))
            {
                IsOpenPop = false;
            }
            switch (e.PropertyName)
            {
                case "GoodsName":

                    if (isEditOver)
                    {
                        isEditOver = false;
                        IsSave = true;
                        break;
                    }
                    var twGoodsStore = new TWGoods();
                    twGoodsStore._spell = detailClient.GoodsName;
                    if (!string.IsNullOrWhiteSpace(SelectTwWarehouse._warehouse_code))
                    {
                        twGoodsStore._warehouse_Code = SelectTwWarehouse._warehouse_code;
                    }
                    else
                    {
                        twGoodsStore._warehouse_Code = TwWarehouses[0]._warehouse_code;
                    }
                    TwGoodsList = WareHouseConnect.SelectTWGoodsStore(twGoodsStore, "1");
                    IsOpenPop = true;
                    break;
                case "_num":
                    detailClient.TotalMoney = Convert.ToSingle(detailClient._num) * detailClient._in_price;
                    break;
            }
        }




        /// <summary>
        /// Reports whether the last goods check succeeded. GetGoodList clears it when nothing
        /// matches and sets it otherwise.
        /// </summary>
        private bool isSave;

        public bool IsSave
        {
            get { return isSave; }
            set { isSave = value; RaisePropertyChanged("IsSave"); }
        }


        private ICommand _saveCommand;
        /// <summary>
        /// Mirrors the selected warehouse code. The SelectTwWarehouse setter writes it, and
        /// GetWarehouse reads it to restore the selection after reloading.
        /// </summary>
        private TWGoodsStore twGoodsStore = new TWGoodsStore();
        /// <summary>
        /// SelectWoods sets this just before it assigns GoodsName, so the change handler can tell a
        /// programmatic change from typing; the handler clears it again.
        /// </summary>
        private bool isEditOver;

        /// <summary>
        /// Checks that the text names a goods item in the selected warehouse, falling back to the
        /// first warehouse when the code is blank. With no match it clears IsSave, shows a message
        /// and sets ErrorTip to the text followed by the constant. With matches and no price yet on
        /// CuttentGoods, the first match is applied through SelectWoods. Both successful paths then
        /// set IsSave and clear ErrorTip.
        /// </summary>
        public void GetGoodList(string wGoods)
        {
            var twGoodsStore = new TWGoods();
            twGoodsStore._spell = wGoods;
            if (!string.IsNullOrWhiteSpace(SelectTwWarehouse._warehouse_code))
            {
                twGoodsStore._warehouse_Code = SelectTwWarehouse._warehouse_code;
            }
            else
            {
                twGoodsStore._warehouse_Code = TwWarehouses[0]._warehouse_code;
            }
            var list = WareHouseConnect.SelectTWGoodsStore(twGoodsStore, "1");
            if (list.Count <= 0)
            {
                IsSave = false;
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() {Message = Constants.ISEXISTGOOD});
                ErrorTip = wGoods + Constants.ISEXISTGOOD;
                return;
            }
            if (!CuttentGoods._in_price.HasValue)
            {
                SelectWoods(list[0]);
            }
            IsSave = true;
            ErrorTip = "";
        }
        public ICommand SaveCommand
        {
            get
            {
                // A new command object is created on every read of the property.
                return new DelegateCommand<object>(ExcuteSaveCommand);
            }
        }

        /// <summary>
        /// Requires a selected warehouse code. Each row with a non-empty GoodsName becomes a
        /// TWGoodsOutDetail; unnamed rows are skipped, and if none remain it stops with a tip. The
        /// header takes its fields from LossOverClient, with out type "2" and CurDateTime as the
        /// time. On a true result it shows a message, prints and sends the close message. On false
        /// it sets a tip about quantity and name. Any exception, including one from printing,
        /// becomes ErrorTip.
        /// </summary>
        private void ExcuteSaveCommand(object obj)
        {
            if (string.IsNullOrEmpty(SelectTwWarehouse._warehouse_code))
            {
                ErrorTip = "请选择仓库";
                return;
            }
            var tWGoodsOutDetail = new List<TWGoodsOutDetail>();
            foreach (var wGoodsOutDetailClient in LossOverDetailList)
            {
                if (!string.IsNullOrEmpty(wGoodsOutDetailClient.GoodsName))
                {
                    var wOutDetail = new TWGoodsOutDetail();
                    wOutDetail._goods_code = wGoodsOutDetailClient._goods_code;
                    wOutDetail._out_num = wGoodsOutDetailClient._num;
                    wOutDetail._out_code = wGoodsOutDetailClient._out_code;
                    wOutDetail._isChanged = wGoodsOutDetailClient._isChanged;
                    wOutDetail._isChanged = wGoodsOutDetailClient._isChanged;
                    tWGoodsOutDetail.Add(wOutDetail);
                }
            }
            if (tWGoodsOutDetail.Count <=0)
            {
                ErrorTip = "最少选择一个物品！";
                return;
            }
            // The details are handed to SaveWGoodsOut as an array, so the list is copied into one
            // of matching length.
            var tWGoodsOutDetailList = new TWGoodsOutDetail[tWGoodsOutDetail.Count];
            tWGoodsOutDetail.CopyTo(tWGoodsOutDetailList, 0);
            var tWGoodsOut = new TWGoodsOut();
            tWGoodsOut._hotel_code = LossOverClient._hotel_code;
            tWGoodsOut._id = LossOverClient._id;
            tWGoodsOut._out_code = LossOverClient.OutCode;
            tWGoodsOut._out_type = "2";
            tWGoodsOut._out_time = CurDateTime;
            tWGoodsOut._isChanged = LossOverClient._isChanged;
            tWGoodsOut._isDeleted = LossOverClient._isDeleted;
            tWGoodsOut._operator = LossOverClient._operator;
            tWGoodsOut._remark = LossOverClient._remark;
            tWGoodsOut._out_warehouse_code = LossOverClient._out_warehouse_code;
            try
            {
                var isSuccess = WareHouseConnect.SaveWGoodsOut(tWGoodsOut, tWGoodsOutDetailList, null);
                if (isSuccess)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.SUCCESS });
            #region 打印
                var goodsInPrintModel = new GoodsInPrintModel();
                goodsInPrintModel.InvoiceName = "货品出库单";
                goodsInPrintModel.HotelName = User.GetHotel()._name;
                goodsInPrintModel.PrintTime = DateTime.Now.ToString("yyyy-MM-d HH:mm");
                // The printed invoice number is a fresh bill number from SerialNoConnect, separate
                // from OutCode, which is printed as OrderNo.
                goodsInPrintModel.InvoiceNo = ServiceConnect.SerialNoConnect.GetBillNo("CKD");
                goodsInPrintModel.LogoSourceA4 = CommonFun.GetHotelLogo();
                goodsInPrintModel.SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png";
                goodsInPrintModel.LogoSource76 = CommonFun.GetHotelLogo();
                goodsInPrintModel.QRSource76 = CommonFun.GetHotelQR();
                goodsInPrintModel.OrderNo = LossOverClient.OutCode;
                goodsInPrintModel.InDepot = SelectTwWarehouse._warehouse_title;
                goodsInPrintModel.InDepotTime = CurDateTime.ToString("yyyy-MM-d HH:mm");
                goodsInPrintModel.Manager = LossOverClient._operator;
                goodsInPrintModel.Comments = LossOverClient._remark;
                var billInfoList = new List<BillInfo>();
                var relatedNoList = new List<string>();
                // Uses the same non-empty-name filter as the save loop, so the printed lines match
                // the saved details. Each row's _id goes into relatedNoList, which is passed to
                // CommonPrint.
                LossOverDetailList.Where(X => !string.IsNullOrEmpty(X.GoodsName)).ToList().ForEach(a =>
                {
                    var billInfo = new BillInfo
                    {
                        GoodsName = a.GoodsName,
                        GoodsCount = a._num.ToString(),
                        InPrice = a._in_price.ToString(),
                        TotalPrice = a.TotalMoney.ToString()
                    };
                    billInfoList.Add(billInfo);
                    relatedNoList.Add(a._id.ToString());
                });
                // The TotalPrice strings are parsed back to float and summed; for example, 7.5 and
                // 2 give 9.5. A row with a null TotalMoney prints as an empty string, and
                // Convert.ToSingle throws on it, which ends in the catch below.
                float? SumPrice = 0;
                billInfoList.ToList().ForEach(a => SumPrice += Convert.ToSingle(a.TotalPrice)); 
                goodsInPrintModel.Sum = SumPrice.ToString();
                goodsInPrintModel.GoodsList = billInfoList;
                goodsInPrintModel.Cashier = User.GetUser()._name;
                CommonPrint.Print("CKD", relatedNoList, false, goodsInPrintModel, "0", 0);
            #endregion


                // Sends the close token to recipients registered for the CheckStoreDetail type.
                Messenger.Default.Send<string, CheckStoreDetail>("CloseCheckStoreDetail");
                }
                else
                {
                    ErrorTip = "保存失败,确定数量和品名不为空";
                }
            }
            catch (Exception e)
            {
                ErrorTip = e.Message;
            }
           
        }

        private ObservableCollection<WGoods> _twGoodsList;

        public ObservableCollection<WGoods> TwGoodsList
        {
            // Lazily creates an empty collection so bindings never receive null; the warehouse
            // list, selection, detail rows and header below follow the same pattern.
            get
            {
                if (_twGoodsList == null)
                {
                    _twGoodsList = new ObservableCollection<WGoods>();
                }
                return _twGoodsList;
            }
            set { _twGoodsList = value; RaisePropertyChanged("TwGoodsList"); }
        }

        private ObservableCollection<TWWarehouse> _twWarehouses;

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
        /// Captured when the view model is created and used both as the saved out time and as the
        /// printed time.
        /// </summary>
        private DateTime _curDateTime = DateTime.Now;

        public DateTime CurDateTime
        {
            get { return _curDateTime; }
            set { _curDateTime = value; RaisePropertyChanged("CurDateTime"); }
        }


        private TWWarehouse _selectTwWarehous;

        public TWWarehouse SelectTwWarehouse
        {
            get
            {
                if (_selectTwWarehous == null)
                {
                    _selectTwWarehous = new TWWarehouse();
                }
                return _selectTwWarehous;
            }
            // A selected warehouse also records its code in twGoodsStore and as the header's out
            // warehouse code, so the saved header follows the selection. The value must not be
            // null, since these lines read it directly instead of going through the getter.
            set
            {
                _selectTwWarehous = value;
                RaisePropertyChanged("SelectTwWarehouse");
                twGoodsStore._warehouse_code = _selectTwWarehous._warehouse_code;
                LossOverClient._out_warehouse_code = _selectTwWarehous._warehouse_code;
            }
        }

        private bool _isOpenPop;

        public bool IsOpenPop
        {
            get { return _isOpenPop; }
            set { _isOpenPop = value; RaisePropertyChanged("IsOpenPop"); }
        }

        private ICommand _openCommand;

        public ICommand OpenTipCommand
        {
            get
            {
                if (_openCommand == null)
                {
                    // The command can always execute. Running it reloads the goods of the current
                    // warehouse and then shows the popup.
                    _openCommand = new RelayCommand(param => ExcuteOpenCommand(), param => IsOpenCommand);
                }
                return _openCommand;
            }
        }
        private ObservableCollection<CheckStoreDetailClient> _lossOverDetailList;

        public ObservableCollection<CheckStoreDetailClient> LossOverDetailList
        {
            // The first access also clears IsSave.
            get
            {
                if (_lossOverDetailList == null)
                {
                    IsSave = false;
                    _lossOverDetailList = new ObservableCollection<CheckStoreDetailClient>();
                }
                return _lossOverDetailList;
            }
            set { _lossOverDetailList = value; RaisePropertyChanged("LossOverDetailList"); }
        }

        /// <summary>
        /// Turned off when a goods item is picked, and back on when a deletion leaves no named row.
        /// </summary>
        private bool _comBoxIsEnable = true;

        public bool ComBoxIsEnable
        {
            get { return _comBoxIsEnable; }
            set { _comBoxIsEnable = value; RaisePropertyChanged("ComBoxIsEnable"); }
        }




        private CheckOutClient _lossOverClient;
        public CheckOutClient LossOverClient
        {
            get
            {
                if (_lossOverClient == null)
                {
                    _lossOverClient = new CheckOutClient();
                }
                return _lossOverClient;
            }
            set { _lossOverClient = value; RaisePropertyChanged("LossOverClient"); }
        }


        public ICommand DelCommand
        {
            get { return new DelegateCommand<CheckStoreDetailClient>(ExcuteDDelCommand); }
        }

        public ICommand CopyCommand
        {
            get
            {
                return new DelegateCommand<LossOverDetailClient>(ExcuteCopyCommand);
            }
        }

        /// <summary>
        /// Ignores its argument and appends one blank row wired to the change handler.
        /// </summary>
        private void ExcuteCopyCommand(LossOverDetailClient obj)
        {
            var twGoods = new CheckStoreDetailClient();
            twGoods.GoodsName = "";
            twGoods.PropertyChanged += twGoods_PropertyChanged;
            LossOverDetailList.Add(twGoods);
        }

        /// <summary>
        /// With more than one row, the given row is removed and the combo box is reenabled if no
        /// named rows remain. Otherwise the row is replaced by a fresh blank one, so the list is
        /// not left empty, and a tip is shown; in that case the combo box state is left alone.
        /// </summary>
        private void ExcuteDDelCommand(CheckStoreDetailClient obj)
        {
            if (LossOverDetailList.Count > 1)
            {
                LossOverDetailList.Remove(obj);
                var totalDetailClients = LossOverDetailList.Count(detailClient => !string.IsNullOrEmpty(detailClient.GoodsName));
                if (totalDetailClients <= 0)
                {
                    ComBoxIsEnable = true;
                }
                return;
            }
            LossOverDetailList.Remove(obj);
            var twGoods = new CheckStoreDetailClient();
            twGoods.GoodsName = "";
            twGoods.PropertyChanged += twGoods_PropertyChanged;
            LossOverDetailList.Add(twGoods);
            ErrorTip = "!已是最后一行";
        }

        public bool IsOpenCommand
        {
            get { return true; }
        }

        private void ExcuteOpenCommand()
        {
            GetAllGoods();
            IsOpenPop = true;
        }

        /// <summary>
        /// Applies a popup choice to CuttentGoods. The argument must be a WGoods that casts to
        /// TWGoods. isEditOver is raised first, so the change event from the GoodsName assignment
        /// skips a new lookup. Name, code and reference price are copied, the out code comes from
        /// the header, and quantity starts at 1; if the row raises that change, TotalMoney becomes
        /// the price. The combo box is then locked and the popup closed.
        /// </summary>
        public void SelectWoods(object wtList)
        {
            isEditOver = true;
            var twGoods = (TWGoods)(wtList as WGoods);
            CuttentGoods.GoodsName = twGoods._goods_title;
            CuttentGoods._goods_code = twGoods._goods_code;
            CuttentGoods._in_price = twGoods._ref_price;
            CuttentGoods._out_code = LossOverClient.OutCode;
            CuttentGoods._num = 1;
            ComBoxIsEnable = false;
            IsOpenPop = false;
        }
        #endregion
    }
}
