/*
 * Backs a dialog for drafting a loss or overflow stock voucher: it loads the warehouses, a new
 * voucher serial number and the selected warehouse's goods, then keeps a grid of detail rows. Each
 * row is subscribed to twGoods_PropertyChanged, so typing a goods name runs a spelling search and
 * opens a popup, confirming a match fills the current row through SelectWoods, and changing a
 * quantity recomputes that row's total. LossOverClient is the voucher header shared by all of
 * this: the warehouse setter, the serial fetch and the In/Out commands write into it, and
 * ExcuteSaveCommand sends it with the named rows to the warehouse service. OnDispose resets the
 * grid, the header and the warehouse combo lock.
 */
using Common;
using Common.Constant;
using Common.ViewModelBase;
using DepotManagement.ChildWindow;
using GalaSoft.MvvmLight.Messaging;
using Model;
using Model.WWarehouseService;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Common.Command;
using Common.Event;

namespace DepotManagement.ViewModels
{
    /// <summary>
    /// 报溢报损界面
    /// </summary>
    public class OverDeatilViewModel : BaseViewModel
    {
        /// <summary>
        /// Holds the last chosen warehouse code, written by the SelectTwWarehouse setter;
        /// GetWarehouse reads it to reselect that warehouse when the list is reloaded.
        /// </summary>
        TWGoodsStore twGoodsStore=new TWGoodsStore();
        private Model.LossOverDetailClient _currentGoods;
        private DateTime _curDateTime = DateTime.Now;
        private ObservableCollection<Model.LossOverDetailClient> _lossOverDetailList;
        private ObservableCollection<WGoods> _twGoodsList;
        private LossOverClient _lossOverClient;
        private ObservableCollection<TWWarehouse> _twWarehouses;
        private TWWarehouse _selectTwWarehous;
        private bool _isOpenPop;
        private ICommand _openCommand;

        /// <summary>
        /// Starts true; SelectWoods clears it once a goods item fills a row, and it is set again
        /// when a delete leaves no named row or when OnDispose runs.
        /// </summary>
        private bool _comBoxIsEnable = true;

        private  ICommand _saveCommand;


        /// <summary>
        /// Checked in the GoodsName branch of twGoods_PropertyChanged: while it is set, one name
        /// change skips the search, the flag is cleared and IsSave turns true.
        /// </summary>
        private bool isEditOver;

        /// <summary>
        /// Backs IsSave; it is set true after a goods pick or a successful lookup and false when a
        /// spelling lookup finds nothing.
        /// </summary>
        private bool isSave;

        /// <summary>
        /// 初始化数据
        /// </summary>
        public OverDeatilViewModel()
        {
            this.Refresh();
        }
        //界面初始化数据
        public void Refresh()
        {
            // Order matters: GetWarehouse picks SelectTwWarehouse, whose setter copies the
            // warehouse code into the header; GetAllGoods then filters goods by that warehouse,
            // falling back to the first one when no code is set.
            this.GetWarehouse();
            this.GetSerialNo();
            this.GetAllGoods();
            // Seeds five blank rows, each subscribed so that entering a name or a quantity in any
            // of them triggers the search and total logic.
            for (int i = 0; i < 5; i++)
            {
                var newgood=new LossOverDetailClient(){GoodsName=""};
                newgood.PropertyChanged += this.twGoods_PropertyChanged;
                LossOverDetailList.Add(newgood);
            }
        }

        void GetSerialNo()
        {
            // Asks the service for the next serial number for the WPD constant and stores it as
            // the voucher code; new rows and picked goods copy it from the header.
            LossOverClient._voucher_code = WareHouseConnect.GetSerialNo(Constants.WPD);
        }
        private void GetAllGoods()
        {
            var goods = new TWGoods();
            // The selected warehouse wins; otherwise the first loaded warehouse is used, and with
            // no warehouses the filter gets no warehouse code.
            if (!string.IsNullOrWhiteSpace(SelectTwWarehouse._warehouse_code))
            {
                goods._warehouse_Code = SelectTwWarehouse._warehouse_code;
            }
            else if (TwWarehouses.Count > 0)
            {
                goods._warehouse_Code = TwWarehouses[0]._warehouse_code;
            }
            // The popup list is replaced wholesale, so any earlier search result is discarded.
            this.TwGoodsList = WareHouseConnect.SelectTWGoodsStore(goods, "1");
        }
        /// <summary>
        /// The grid row the popup is choosing goods for; SelectWoods writes into it, so it must be
        /// set before a selection is confirmed.
        /// </summary>
        public Model.LossOverDetailClient CuttentGoods
        {
            get { return _currentGoods; }
            set
            {
                _currentGoods = value;
                this.RaisePropertyChanged("CuttentGoods");
            }
        }

        public override void OnDispose()
        {
            // Prepares the dialog for its next use: the grid is emptied, the header becomes a new
            // loss voucher with no serial number, and the warehouse combo is unlocked.
            this.ErrorTip = "";
            LossOverDetailList=new ObservableCollection<LossOverDetailClient>();
            LossOverClient=new Model.LossOverClient(){_voucher_type = (short?) TypeConstant.LossorOverType.Loss};
            var se = new Model.LossOverDetailClient();
            se.PropertyChanged += this.twGoods_PropertyChanged;
            ComBoxIsEnable = true;
        }
        /// <summary>
        /// 商品列表
        /// </summary>
        public ObservableCollection<Model.LossOverDetailClient> LossOverDetailList
        {
            // Created on first read so Refresh and the commands can add rows without a null check;
            // the setter replaces the whole list and notifies the grid.
            get
            {
                if (_lossOverDetailList==null)
                {
                    _lossOverDetailList=new ObservableCollection<LossOverDetailClient>();
                }
                return _lossOverDetailList;
            }
            set
            {
                _lossOverDetailList = value;
                this.RaisePropertyChanged("LossOverDetailList");
            }
        }
        public ObservableCollection<WGoods> TwGoodsList
        {
            get
            {
                if (this._twGoodsList == null)
                {
                    this._twGoodsList = new ObservableCollection<Model.WGoods>();
                }
                return this._twGoodsList;
            }
            set
            {
                this._twGoodsList = value;
                this.RaisePropertyChanged("TwGoodsList");
            }
        }
        public Model.LossOverClient LossOverClient
        {
            get
            {
                if (_lossOverClient == null)
                {
                    // Created lazily as a loss voucher stamped with the current time, so the
                    // header exists before GetSerialNo or the warehouse setter write into it.
                    _lossOverClient=new Model.LossOverClient(){_create_time = DateTime.Now, _voucher_type = (short?) TypeConstant.LossorOverType.Loss };
                }
                return this._lossOverClient;
            }
            set
            {
                this._lossOverClient = value;
                this.RaisePropertyChanged("LossOverClient");
            }
        }
        /// <summary>
        /// 获取仓库
        /// </summary>
        private void GetWarehouse()
        {
            var model = new TWWarehouse();
            try
            {
                this.TwWarehouses = WareHouseConnect.SearchWWarehouse(model, "1");
                // A code already kept in twGoodsStore means a warehouse was chosen before, so that
                // warehouse is looked up by code in the fresh list; otherwise the first warehouse
                // is selected.
                if (!string.IsNullOrEmpty(twGoodsStore._warehouse_code))
                {
                    SelectTwWarehouse = TwWarehouses.First(a => a._warehouse_code == twGoodsStore._warehouse_code);

                }
                else if (TwWarehouses.Count > 0)
                {
                    SelectTwWarehouse = this.TwWarehouses[0];
                }
            }
            catch (Exception e)
            {
                // Any failure while loading is written to the console and swallowed, so the dialog
                // still opens with whatever was assigned before the failure.
                Console.WriteLine(e.Message);
            }
        }

        public DateTime CurDateTime
        {
            get { return _curDateTime; }
            set
            {
                _curDateTime = value;
                this.RaisePropertyChanged("CurDateTime");
            }
        }
        /// <summary>
        /// 仓库列表
        /// </summary>
        public ObservableCollection<TWWarehouse> TwWarehouses
        {
            get
            {
                if (this._twWarehouses == null)
                {
                    this._twWarehouses = new ObservableCollection<TWWarehouse>();
                }
                return this._twWarehouses; ;
            }
            set
            {
                this._twWarehouses = value;
                this.RaisePropertyChanged("TwWarehouses");
            }
        }
        /// <summary>
        /// 选中仓库
        /// </summary>
        public TWWarehouse SelectTwWarehouse
        {
            get
            {
                // Returns a blank warehouse instead of null, so callers can test _warehouse_code
                // directly; an empty code then counts as no selection.
                if (this._selectTwWarehous == null)
                {
                    this._selectTwWarehous = new TWWarehouse();
                }
                return this._selectTwWarehous;
            }
            set
            {
                this._selectTwWarehous = value; 
                this.RaisePropertyChanged("SelectTwWarehouse");
                // Propagates the choice into twGoodsStore for the next reload and into the voucher
                // header, whose warehouse code is what ExcuteSaveCommand sends.
                twGoodsStore._warehouse_code = _selectTwWarehous._warehouse_code; LossOverClient._warehouse_code = this._selectTwWarehous._warehouse_code;
            }
        }
        /// <summary>
        /// 是否弹出popup
        /// </summary>
        public bool  IsOpenPop
        {
            get { return _isOpenPop; }
            set
            {
                _isOpenPop = value;
                this.RaisePropertyChanged("IsOpenPop");
            }
        }
        public ICommand OpenTipCommand
        {
            get
            {
                // Built once and cached; it can always execute because IsOpenCommand is constantly
                // true.
                if (_openCommand == null)
                    _openCommand = new RelayCommand((param) =>
                        this.ExcuteOpenCommand(), (param) => this.IsOpenCommand);
                return _openCommand;
            }
        }
        
        public bool IsOpenCommand
        {
            get { return true; }
        }
        void ExcuteOpenCommand()
        {
            // Opens the goods popup and reloads the selected warehouse's full goods list into it.
            this.IsOpenPop = true;
            GetAllGoods();
        }
        public ICommand OkCommand//确定
        {
            // A new command is created on every read; its parameter is the goods item picked in
            // the popup.
            get { return new DelegateCommand<object>(this.SelectWoods); }
        }
        public ICommand AddRowCommand//添加
        {
            get { return new DelegateCommand<object>(this.ExcuteAddRowCommand); }
        }

        private void ExcuteAddRowCommand(object obj)
        {
            // New rows copy the current voucher code and get the same change handler as the seeded
            // rows.
            var detail=new LossOverDetailClient(){_voucher_code = this.LossOverClient._voucher_code};
            detail.PropertyChanged += this.twGoods_PropertyChanged;
            LossOverDetailList.Add(detail);
        }
        /// <summary>
        /// 选择物品
        /// </summary>
        /// <param name="wtList"></param>
        public void SelectWoods(object wtList)
        {
            var goods=new LossOverDetailClient(){_num = 0};
            // The parameter is taken as a WGoods and converted to TWGoods; its title, code and
            // reference price are copied into the current row.
            var selectedGoods = (TWGoods)(wtList as WGoods);
            CuttentGoods.GoodsName =selectedGoods._goods_title;
            CuttentGoods._goods_code = selectedGoods._goods_code;
            CuttentGoods._in_price = selectedGoods._ref_price;
            CuttentGoods._voucher_code = this.LossOverClient._voucher_code;
            // A picked item starts with quantity 1, then the popup closes, the warehouse combo is
            // locked and saving is allowed.
            CuttentGoods._num = 1;
            ComBoxIsEnable = false;
            this.IsOpenPop = false;
            IsSave = true;
        }

        void twGoods_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Handles property changes from every detail row; any other sender is ignored.
            if (!(sender is LossOverDetailClient))
            {
                return;
            }
            var goodInfo= sender as LossOverDetailClient;
            // Any change on a row that still has no name closes the popup first.
            if (string.IsNullOrEmpty(goodInfo.GoodsName))
            {
                this.IsOpenPop = false; 
            }

            switch (e.PropertyName)
            {
                case "GoodsName":
                    {
                        if (isEditOver)
                        {
                            isEditOver = false;
                            IsSave = true;
                            return;
                        }
                        // The typed name is used as a spelling search key, limited to the selected
                        // warehouse or else the first loaded one, and the results are shown in the
                        // reopened popup.
                        var twgoods = new TWGoods { _spell = goodInfo.GoodsName };
                        if (!string.IsNullOrWhiteSpace(SelectTwWarehouse._warehouse_code))
                        {
                            twgoods._warehouse_Code = SelectTwWarehouse._warehouse_code;
                        }
                        else
                        {
                           twgoods._warehouse_Code = TwWarehouses[0]._warehouse_code;
                        }
                        TwGoodsList = WareHouseConnect.SelectTWGoodsStore(twgoods, "1");
                        IsOpenPop = true;


                    }
                    break;
                case "_num":
                    // Keeps the row total equal to quantity times unit price; for example,
                    // quantity 3 at price 2.5 gives 7.5.
                    goodInfo.TotalMoney = Convert.ToSingle(goodInfo._num) * goodInfo._in_price;
                    break;
            }
        }

        public ICommand DelCommand
        {
            // The parameter is the row to remove.
            get { return new DelegateCommand<LossOverDetailClient>(this.ExcuteDDelCommand);}
        }

        public ICommand CopyCommand
        {
            get { return new DelegateCommand<LossOverDetailClient>(this.ExcuteCopyCommand); }
        }

        private void ExcuteCopyCommand(LossOverDetailClient obj)
        {
            // Appends a new blank row with the usual change handler.
            var detail = new LossOverDetailClient() {GoodsName = ""};
            detail.PropertyChanged += this.twGoods_PropertyChanged;
            LossOverDetailList.Add(detail);
        }

        void ExcuteDDelCommand(LossOverDetailClient obj)
        {
            // With more than one row, the given row is simply removed, and if no remaining row has
            // a goods name the warehouse combo is unlocked again.
            if (this.LossOverDetailList.Count > 1)
            {
                LossOverDetailList.Remove(obj);
                var count = LossOverDetailList.Count(detailClient => !string.IsNullOrEmpty(detailClient.GoodsName));
                if (count <= 0)
                {
                    ComBoxIsEnable = true;
                }
            }
            else
            {
                // Deleting the only row replaces it with a blank one so the grid never becomes
                // empty, and the user is told it was the last row; one row before gives one blank
                // row after.
                LossOverDetailList.Remove(obj);
                var detail = new LossOverDetailClient() { GoodsName = "" };
                detail.PropertyChanged += this.twGoods_PropertyChanged;
                LossOverDetailList.Add(detail);
                this.ErrorTip = "!已是最后一行";
            }
        }



        public ICommand SaveCommand
        {
            get { return new DelegateCommand<object>(this.ExcuteSaveCommand);}
        }

        private void ExcuteSaveCommand(object obj)
        {
            // The warehouse must be chosen; the blank placeholder from SelectTwWarehouse has no
            // code and is rejected here.
            if (string.IsNullOrEmpty(SelectTwWarehouse._warehouse_code))
            {
                ErrorTip = "请选择仓库";
                return;
            }
            var wList=new List<TWLossOverflowDetail>();
            // Only rows with a goods name become voucher details, so the seeded blank rows are
            // skipped; if none remain, the save stops with an error.
            foreach (var detailClient in LossOverDetailList)
            {
                if (!string.IsNullOrEmpty(detailClient.GoodsName))
                {
                    var tw=new TWLossOverflowDetail()
                    {
                        _goods_code = detailClient._goods_code,
                        _num = detailClient._num,
                        _voucher_code = detailClient._voucher_code,
                        _isChanged = detailClient._isChanged,
                    };
                    tw._isChanged = detailClient._isChanged;
                    wList.Add(tw);
                }
            }
            if (wList.Count <= 0)
            {
                this.ErrorTip = "最少选择一个物品！";
                return ;
            }

            // The service takes an array, so the collected details are copied into one sized to
            // exactly their count.
            var warList = new TWLossOverflowDetail[wList.Count];
            wList.CopyTo(warList);
            // The header is built field by field from LossOverClient, including the type set by
            // the In/Out commands and the warehouse code from the selector.
            var lossOverflow = new TWLossOverflow()
            {
                _hotel_code = this.LossOverClient._hotel_code,
                _id = this.LossOverClient._id,
                _voucher_code = this.LossOverClient._voucher_code,
                _voucher_type = this.LossOverClient._voucher_type,
                _isChanged = this.LossOverClient._isChanged,
                _isDeleted = this.LossOverClient._isDeleted,
                _operator = this.LossOverClient._operator,
                _remark = this.LossOverClient._remark,
                _warehouse_code = this.LossOverClient._warehouse_code
                
            };

            try
            {
                // A true result shows the success message and sends "CloseOverDetail" to
                // OverDetail recipients through the MVVM Light messenger; a false result or an
                // exception becomes ErrorTip text.
                var saved = WareHouseConnect.SaveWLossOverflow(lossOverflow , warList);
                if (saved)
                {
                    CustomShowMessage.ShowMessage(null,new EventHandlerArgs(){Message = Constants.SUCCESS});
                        Messenger.Default.Send<string, OverDetail>("CloseOverDetail");
                }
                else
                {
                    this.ErrorTip = "保存失败,确定数量和品名不为空";
                }
            }
            catch (Exception e)
            {
                ErrorTip = e.Message;
            }
        }

        /// <summary>
        /// 入库报溢、
        /// </summary>
        public ICommand InCommand
        {
            get { return new DelegateCommand<object>(this.ExcutePutOrInCommand); }
        }

        private void ExcutePutOrInCommand(object bo)
        {
            // Convert.ToBoolean turns the bound parameter into a flag, with null giving false;
            // true marks the voucher as an overflow and false as a loss.
            bool isbool = Convert.ToBoolean(bo);
            if (isbool)
            {
                LossOverClient._voucher_type = (short?) TypeConstant.LossorOverType.Over;
            }
            else
            {
                LossOverClient._voucher_type = (short?)TypeConstant.LossorOverType.Loss;
            }
        }
        public ICommand OutCommand
        {
            get { return new DelegateCommand<object>(this.ExcuteOutCommand); }
        }

        private void ExcuteOutCommand(object bo)
        {
            // Mirrors ExcutePutOrInCommand: true marks a loss and false an overflow.
            bool isbool = Convert.ToBoolean(bo);
            if (isbool)
            {
                LossOverClient._voucher_type = (short?)TypeConstant.LossorOverType.Loss;
            }
            else
            {
                LossOverClient._voucher_type = (short?)TypeConstant.LossorOverType.Over;
            }
        }

        /// <summary>
        /// 根据物品拼音查询
        /// </summary>
        /// <param name="wGoods"></param>
        public void GetGoodList(String wGoods)
        {
            // Looks goods up by spelling in the selected warehouse, or in the first loaded one
            // when none is selected.
            var model = new TWGoods { _spell = wGoods };
            if (!string.IsNullOrWhiteSpace(SelectTwWarehouse._warehouse_code))
            {
                model._warehouse_Code = SelectTwWarehouse._warehouse_code;
            }
            else
            {
                model._warehouse_Code = TwWarehouses[0]._warehouse_code;
            }
            
            var goodlist = WareHouseConnect.SelectTWGoodsStore(model, "1");
            // No match blocks saving and reports the spelling as unknown, both in a message box
            // and in ErrorTip.
            if (goodlist.Count <= 0)//-----按照拼音没有查询到物品
            {
                IsSave = false;
                CustomShowMessage.ShowMessage(null,new EventHandlerArgs() { Message = Constants.ISEXISTGOOD });
                this.ErrorTip = wGoods + Constants.ISEXISTGOOD;
            }
            else
            {
                // With matches, the first one fills the current row only if that row has no price
                // yet, so a row that is already filled keeps its goods.
                if (CuttentGoods._in_price == null)
                {
                    SelectWoods(goodlist[0]);
                }
                IsSave = true;
                base.ErrorTip = "";
            }
        }

        public bool ComBoxIsEnable
        {
            get { return _comBoxIsEnable; }
            set
            {
                _comBoxIsEnable = value; RaisePropertyChanged("ComBoxIsEnable");
            }
        }


        public bool IsSave
        {
            get { return isSave; }
            set { isSave = value;RaisePropertyChanged("IsSave");}
        }


    }
}
