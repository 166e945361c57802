/*
 * Runs the entry window for one LossOverClient voucher and its detail rows. Refresh loads the
 * warehouses and selects one, fetches a new serial number into the header, loads that warehouse's
 * goods, and seeds five empty rows. Every row it creates is hooked to twGoods_PropertyChanged, so
 * typing a goods name searches matching goods and opens the popup, and a _num change recomputes
 * TotalMoney. Choosing from the popup (OkCommand → SelectWoods) fills CuttentGoods and locks the
 * warehouse combo box. Saving keeps only rows with a goods name, copies the header into a
 * TWLossOverflow, and sends both to WareHouseConnect.SaveWLossOverflow; on success it messages the
 * LossOverDetail window to close.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Common;
using Common.Command;
using Common.Constant;
using Common.Event;
using Common.ViewModelBase;
using DepotManagement.ChildWindow;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.DataSource.WWarehouse;
using Model.WWarehouseService;

namespace DepotManagement.ViewModels
{
    public class LossOverDetailViewModel : BaseViewModel
    {
        #region Ctor

        /// <summary>
        /// Holds the chosen warehouse code: the SelectTwWarehouse setter writes it, and
        /// GetWarehouse reads it to pick the same warehouse again after a reload.
        /// </summary>
        private TWGoodsStore twGoodsStore = new TWGoodsStore();
        private LossOverDetailClient _currentGoods = null;
        private ObservableCollection<LossOverDetailClient> _lossOverDetailList;
        private ObservableCollection<WGoods> _twGoodsList;
        private LossOverClient _lossOverClient;
        private DateTime _curDateTime = DateTime.Now;
        private ObservableCollection<TWWarehouse> _twWarehouses;
        private TWWarehouse _selectTwWarehous;
        private bool _isOpenPop = false;
        private ICommand _openCommand = null;
        private ICommand _saveCommand = null;
        public LossOverDetailViewModel()
        {
            // Runs the full load at construction, so the window opens with warehouses, a serial
            // number, goods and blank rows ready.
            Refresh();
        }

        public void Refresh()
        {
            // Order matters: GetWarehouse sets SelectTwWarehouse, which also writes
            // LossOverClient._warehouse_code, and GetAllGoods then reads that selection to choose
            // whose goods to load.
            GetWarehouse();
            GetSerialNo();
            GetAllGoods();
            // Rows are appended to the current list, which is not cleared, so each further Refresh
            // call adds five more blank rows.
            int count = 5;
            for (int i = 0; i < count; i++)
            {
                // The handler is attached after the initializer runs, so setting GoodsName to ""
                // here triggers no search. These rows have no _voucher_code yet; SelectWoods fills
                // it when a goods item is chosen.
                var wtGoods = new LossOverDetailClient() { GoodsName = "" };
                wtGoods.PropertyChanged += twGoods_PropertyChanged;
                LossOverDetailList.Add(wtGoods);
            }
        }

        private void GetSerialNo()
        {
            // Going through the LossOverClient getter creates the default header (current time,
            // type 入库) if none exists yet, and stores the serial number in it.
            LossOverClient._voucher_code = WareHouseConnect.GetSerialNo(Constants.WPD);
        }

        private void GetAllGoods()
        {
            var goods = new TWGoods();
            // SelectTwWarehouse is never null (its getter supplies an empty one), so only the code
            // is tested. Without a code it falls back to the first warehouse; with no warehouses
            // either, the warehouse filter stays unset.
            if (!string.IsNullOrWhiteSpace(SelectTwWarehouse._warehouse_code))
            {
                goods._warehouse_Code = SelectTwWarehouse._warehouse_code;
            }
            else if (TwWarehouses.Count > 0)
            {
                goods._warehouse_Code = TwWarehouses[0]._warehouse_code;
            }
            TwGoodsList = WareHouseConnect.SelectTWGoodsStore(goods, "1");
        }

        /// <summary>
        /// The row that SelectWoods and GetGoodList write into; it is assigned from outside this
        /// class, and both methods read it without a null check.
        /// </summary>
        public LossOverDetailClient CuttentGoods
        {
            get { return _currentGoods; }
            set
            {
                _currentGoods = value;
                RaisePropertyChanged("CuttentGoods");
            }
        }

        #endregion

        /// <summary>
        /// Resets the header to a fresh one of type 入库 without _create_time, empties the row list
        /// without seeding new blank rows, clears the error tip and unlocks the warehouse combo
        /// box.
        /// </summary>
        public override void OnDispose()
        {
            ErrorTip = "";
            LossOverClient = new LossOverClient() { _voucher_type = (short)VoucherTypeEm.入库 };
            LossOverDetailList = new ObservableCollection<LossOverDetailClient>();
            LossOverDetailClient model = new LossOverDetailClient();
            model.PropertyChanged += twGoods_PropertyChanged;
            ComBoxIsEnable = true;
        }

        public ObservableCollection<LossOverDetailClient> LossOverDetailList
        {
            get
            {
                if (_lossOverDetailList == null)
                {
                    _lossOverDetailList = new ObservableCollection<LossOverDetailClient>();
                }
                return _lossOverDetailList;
            }
            set
            {
                _lossOverDetailList = value;
                RaisePropertyChanged("LossOverDetailList");
            }
        }

        public ObservableCollection<WGoods> TwGoodsList
        {
            get
            {
                if (_twGoodsList == null)
                {
                    _twGoodsList = new ObservableCollection<WGoods>();
                }
                return _twGoodsList;
            }
            set
            {
                _twGoodsList = value;
                RaisePropertyChanged("TwGoodsList");
            }
        }

        public LossOverClient LossOverClient
        {
            get
            {
                if (_lossOverClient == null)
                {
                    // Default header: created now, typed 入库 until InCommand or OutCommand changes
                    // the type.
                    _lossOverClient = new LossOverClient()
                    {
                        _create_time = DateTime.Now,
                        _voucher_type = (short)VoucherTypeEm.入库
                    };
                }
                return _lossOverClient;
            }
            set
            {
                _lossOverClient = value;
                RaisePropertyChanged("LossOverClient");
            }
        }
        /// <summary>
        /// Loads all warehouses, then selects the one remembered in twGoodsStore or else the first.
        /// First throws when no warehouse matches the remembered code; the exception is only
        /// written to the console, and the previous selection stays.
        /// </summary>
        private void GetWarehouse()
        {
            var tw = new TWWarehouse();
            try
            {
                TwWarehouses = WareHouseConnect.SearchWWarehouse(tw, "1");
                if (!string.IsNullOrEmpty(twGoodsStore._warehouse_code))
                {
                    SelectTwWarehouse = TwWarehouses.First(a => a._warehouse_code == twGoodsStore._warehouse_code);
                }
                else
                {
                    if (TwWarehouses.Count > 0)
                    {
                        SelectTwWarehouse = TwWarehouses[0];
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        public DateTime CurDateTime
        {
            get { return _curDateTime; }
            set
            {
                _curDateTime = value;
                RaisePropertyChanged("CurDateTime");
            }
        }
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
        /// <summary>
        /// Never returns null: an empty TWWarehouse stands in until one is chosen, which is why
        /// callers test _warehouse_code instead.
        /// </summary>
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
            set
            {
                _selectTwWarehous = value;
                RaisePropertyChanged("SelectTwWarehouse");
                // Copies the code into both twGoodsStore and the header, so the saved voucher
                // always carries the warehouse last selected. The field is read directly, so
                // assigning null throws here.
                twGoodsStore._warehouse_code = _selectTwWarehous._warehouse_code;
                LossOverClient._warehouse_code = _selectTwWarehous._warehouse_code;
            }
        }

        public bool IsOpenPop
        {
            get { return _isOpenPop; }
            set
            {
                _isOpenPop = value;
                RaisePropertyChanged("IsOpenPop");
            }
        }
        public ICommand OpenTipCommand
        {
            get
            {
                if (_openCommand == null)
                {
                    // Created once and always executable, because IsOpenCommand is always true.
                    _openCommand = new RelayCommand(param => this.ExcuteOpenCommand(), param => this.IsOpenCommand);
                }
                return _openCommand;
            }
        }

        public bool IsOpenCommand
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Opens the popup and reloads the warehouse's whole goods list with no name filter.
        /// </summary>
        private void ExcuteOpenCommand()
        {
            IsOpenPop = true;
            GetAllGoods();
        }

        public ICommand OkCommand
        {
            // Each read builds a new command object; the same holds for the other DelegateCommand
            // properties below.
            get { return new DelegateCommand<object>(SelectWoods); }
        }

        public ICommand AddRowCommand
        {
            get { return new DelegateCommand<object>(ExcuteAddRowCommand); }
        }

        private void ExcuteAddRowCommand(object obj)
        {
            // Unlike the rows made in Refresh, this one carries the header's voucher code from the
            // start.
            LossOverDetailClient newGoods = new LossOverDetailClient() { _voucher_code = LossOverClient._voucher_code };
            newGoods.PropertyChanged += twGoods_PropertyChanged;
            LossOverDetailList.Add(newGoods);
        }


        public void SelectWoods(object wtList)
        {
            LossOverDetailClient lossOverDetail = new LossOverDetailClient();
            lossOverDetail._num = 0;
            var wGood = (TWGoods)(wtList as WGoods);
            CuttentGoods.GoodsName = wGood._goods_title;
            CuttentGoods._goods_code = wGood._goods_code;
            CuttentGoods._in_price = wGood._ref_price;
            CuttentGoods._voucher_code = LossOverClient._voucher_code;
            CuttentGoods._num = 1;
            // Once a goods item is picked, the warehouse combo box is disabled; ExcuteDDelCommand
            // re-enables it when no named rows remain, and OnDispose always does.
            ComBoxIsEnable = false;
            IsOpenPop = false;
            IsSave = true;
        }

        /// <summary>
        /// When true, the next GoodsName change only clears the flag and sets IsSave, skipping the
        /// search; nothing in this class sets it to true.
        /// </summary>
        private bool isEditOver = false;
        private void twGoods_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var goodInfo = sender as LossOverDetailClient;
            if (goodInfo == null) return;
            // For any property change, an empty name closes the popup; in the GoodsName case below
            // the search then runs with an empty spell and opens it again.
            if (string.IsNullOrEmpty(goodInfo.GoodsName))
            {
                IsOpenPop = false;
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
                        // Searches goods by the typed text (_spell) in the selected warehouse, or
                        // in the first one; with no selection and no warehouses, TwWarehouses[0]
                        // throws.
                        var goods = new TWGoods();
                        goods._spell = goodInfo.GoodsName;
                        if (!string.IsNullOrWhiteSpace(SelectTwWarehouse._warehouse_code))
                        {
                            goods._warehouse_Code = SelectTwWarehouse._warehouse_code;
                        }
                        else
                        {
                            goods._warehouse_Code = TwWarehouses[0]._warehouse_code;
                        }

                        this.TwGoodsList = WareHouseConnect.SelectTWGoodsStore(goods, "1");
                        IsOpenPop = true;
                        break;
                    }
                case "_num":
                    // TotalMoney is quantity times in-price, e.g. _num 3 and _in_price 2.5 give
                    // 7.5.
                    goodInfo.TotalMoney = Convert.ToSingle(goodInfo._num) * goodInfo._in_price;
                    break;
            }
        }

        #region deletegoods

        public ICommand DelCommand
        {
            get { return new DelegateCommand<LossOverDetailClient>(ExcuteDDelCommand); }
        }

        public ICommand CopyCommand
        {
            get { return new DelegateCommand<LossOverDetailClient>(ExcuteCopyCommand); }
        }

        /// <summary>
        /// Adds a new blank row hooked to the handler, like the rows made in Refresh.
        /// </summary>
        private void ExcuteCopyCommand(LossOverDetailClient obj)
        {
            LossOverDetailClient newGoods = new LossOverDetailClient() { GoodsName = "" };
            newGoods.PropertyChanged += twGoods_PropertyChanged;
            LossOverDetailList.Add(newGoods);
        }

        /// <summary>
        /// The list never becomes empty: when more than one row exists the given row is removed,
        /// and the combo box unlocks once no named rows remain (e.g. rows [A, ""], delete A → 0
        /// named → unlocked). Deleting the last row replaces it with a fresh blank row and sets an
        /// error tip.
        /// </summary>
        private void ExcuteDDelCommand(LossOverDetailClient obj)
        {
            if (LossOverDetailList.Count > 1)
            {
                LossOverDetailList.Remove(obj);
                int goodsCount = LossOverDetailList.Count(detailClient => !string.IsNullOrEmpty(detailClient.GoodsName));

                if (goodsCount <= 0)
                {
                    ComBoxIsEnable = true;
                }
            }
            else
            {
                LossOverDetailList.Remove(obj);
                var model = new LossOverDetailClient() { GoodsName = "" };
                model.PropertyChanged += twGoods_PropertyChanged;
                LossOverDetailList.Add(model);

                ErrorTip = "!已是最后一行";
            }
        }
        #endregion

        private bool isSave = false;
        public ICommand SaveCommand
        {
            get { return new DelegateCommand<object>(ExcuteSaveCommand); }
        }
        /// <summary>
        /// Refuses to save without a warehouse code or without at least one named row, setting
        /// ErrorTip in each case. Only goods code, quantity, voucher code and change flag are sent
        /// per row; in-price and TotalMoney are not.
        /// </summary>
        private void ExcuteSaveCommand(object obj)
        {
            if (string.IsNullOrEmpty(SelectTwWarehouse._warehouse_code))
            {
                ErrorTip = "请选择仓库";
                return;
            }
            var goods = new System.Collections.Generic.List<TWLossOverflowDetail>();
            foreach (LossOverDetailClient wt in LossOverDetailList)
            {
                if (!string.IsNullOrEmpty(wt.GoodsName))
                {
                    TWLossOverflowDetail model = new TWLossOverflowDetail();
                    model._goods_code = wt._goods_code;
                    model._num = wt._num;
                    model._voucher_code = wt._voucher_code;
                    model._isChanged = wt._isChanged;
                    model._isChanged = wt._isChanged;
                    goods.Add(model);
                }

            }

            if (goods.Count <= 0)
            {
                ErrorTip = "最少选择一个物品！";
                return;
            }
            // The service takes an array, so the collected list is copied into one of the same
            // length.
            var wGoods = new TWLossOverflowDetail[goods.Count];
            goods.CopyTo(wGoods, 0);

            // Header fields are copied one by one; _create_time is not among them.
            var wtGoodInModel = new TWLossOverflow()
                                    {
                                        _hotel_code = LossOverClient._hotel_code,
                                        _id = LossOverClient._id,
                                        _voucher_code = LossOverClient._voucher_code,
                                        _voucher_type = LossOverClient._voucher_type,
                                        _isChanged = LossOverClient._isChanged,
                                        _isDeleted = LossOverClient._isDeleted,
                                        _operator = LossOverClient._operator,
                                        _remark = LossOverClient._remark,
                                        _warehouse_code = LossOverClient._warehouse_code
                                    };

            try
            {
                bool isResult = WareHouseConnect.SaveWLossOverflow(wtGoodInModel, wGoods);
                if (isResult)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.SUCCESS });
                    // Send with the LossOverDetail type argument delivers the string only to
                    // recipients registered as that type.
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string, LossOverDetail>("CloseLossOverDetail");
                }
                else
                {
                    ErrorTip = "保存失败,确定数量和品名不为空";
                }
            }
            catch (Exception e)
            {
                // Any exception from the service call ends up in ErrorTip instead of propagating.
                ErrorTip = e.Message;
            }
        }

        #region PutOrInCommands

        public ICommand InCommand
        {
            get { return new DelegateCommand<object>(ExcutePutOrInCommand); }
        }

        /// <summary>
        /// Maps the bound flag to a voucher type: true → 溢入, false → 溢出. Convert.ToBoolean turns a
        /// null argument into false; ExcuteOutCommand is the mirror image.
        /// </summary>
        private void ExcutePutOrInCommand(object bo)
        {
            if (Convert.ToBoolean(bo))
            {
                LossOverClient._voucher_type = (short)VoucherTypeEm.溢入;
            }
            else
            {
                LossOverClient._voucher_type = (short)VoucherTypeEm.溢出;
            }
        }

        public ICommand OutCommand
        {
            get { return new DelegateCommand<object>(ExcuteOutCommand); }
        }

        private void ExcuteOutCommand(object bo)
        {
            if (Convert.ToBoolean(bo))
            {
                LossOverClient._voucher_type = (short)VoucherTypeEm.溢出;
            }
            else
            {
                LossOverClient._voucher_type = (short)VoucherTypeEm.溢入;
            }
        }
        #endregion
        /// <summary>
        /// Looks up goods by the typed text in the selected warehouse (or the first one). With no
        /// match it sets IsSave false and shows the not-found message; otherwise, if CuttentGoods
        /// has no in-price yet, it fills the row from the first match through SelectWoods and
        /// clears the error tip.
        /// </summary>
        public void GetGoodList(string wGoods)
        {
            var tw = new TWGoods();
            tw._spell = wGoods;
            if (!string.IsNullOrWhiteSpace(SelectTwWarehouse._warehouse_code))
            {
                tw._warehouse_Code = SelectTwWarehouse._warehouse_code;
            }
            else
            {
                tw._warehouse_Code = TwWarehouses[0]._warehouse_code;
            }
            ObservableCollection<WGoods> wGoodsStore = WareHouseConnect.SelectTWGoodsStore(tw, "1");
            if (wGoodsStore.Count <= 0)
            {
                IsSave = false;
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.ISEXISTGOOD });
                ErrorTip = wGoods + Constants.ISEXISTGOOD;
            }
            else
            {
                if (CuttentGoods._in_price == null)
                {
                    SelectWoods(wGoodsStore[0]);
                }
                IsSave = true;
                ErrorTip = "";
            }
        }

        /// <summary>
        /// Enables the warehouse combo box: set false by SelectWoods and back to true by OnDispose
        /// or when a delete leaves no named rows.
        /// </summary>
        private bool _comBoxIsEnable = true;
        public bool ComBoxIsEnable
        {
            get { return _comBoxIsEnable; }
            set
            {
                this._comBoxIsEnable = value;
                RaisePropertyChanged("ComBoxIsEnable");
            }
        }

        /// <summary>
        /// Set true by SelectWoods, by a successful GetGoodList and on the isEditOver path; set
        /// false when GetGoodList finds no goods.
        /// </summary>
        public bool IsSave
        {
            get { return isSave; }
            set
            {
                isSave = value;
                RaisePropertyChanged("IsSave");
            }
        }
    }
}
