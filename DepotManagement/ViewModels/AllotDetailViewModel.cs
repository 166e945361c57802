/*
 * Drives a stock-transfer (allot) form: the user picks a source and a destination warehouse, fills
 * goods rows and saves the transfer through WareHouseConnect.SaveWStoreAllot. Refresh loads both
 * warehouse lists, fetches a new allot code and adds five blank rows. Each row's PropertyChanged
 * is wired to twGoods_PropertyChanged, so typing a goods name searches stock in the source
 * warehouse and opens a popup, and changing the quantity recomputes TotalMoney. Picking an item
 * (SelectWoods) fills CuttentGoods, which must already point at the row being edited, and locks
 * the warehouse selectors. ExcuteSaveCommand validates the form, sends only rows that have a name,
 * and reports problems through ErrorTip.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using Common;
using Common.Command;
using Common.Event;
using DepotManagement.ChildWindow;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.WWarehouseService;

namespace DepotManagement.ViewModels
{
    /// <summary>
    /// 仓库调拨
    /// </summary>
    public class AllotDetailViewModel : Common.ViewModelBase.BaseViewModel
    {
        private TWGoodsStore twGoodsStore = new TWGoodsStore();
        private TWGoodsStore twInGoodsStore = new TWGoodsStore();
        private ObservableCollection<AllotDetailClient> _allotDetailList;
        private AllotClient _allotClient;
        private ObservableCollection<TWWarehouse> _twWarehouses;
        private ObservableCollection<TWWarehouse> _twInWarehouses;
        private TWWarehouse _selectTwWarehous;
        private TWWarehouse _selectTwInWarehous;
        private bool _isOpenPop;
        private ObservableCollection<WGoods> _twGoodsList;
        private AllotDetailClient _currentGoods;
        private ICommand _saveCommand;
        private ICommand _openCommand;
        private ICommand _okCommand;
        /// <summary>
        /// When true, the next GoodsName change skips the stock search once, enables saving and
        /// resets the flag.
        /// </summary>
        private bool isEditOver;
        /// <summary>
        /// Turned off once a goods item is picked, so the warehouses cannot change under filled
        /// rows; turned back on when deletions leave no named row.
        /// </summary>
        private bool _comBoxIsEnable = true;
        private bool isSave;
        public AllotDetailViewModel()
        {
            Refresh();
        }

        /// <summary>
        /// The warehouse lists are loaded before the code is fetched. Rows are appended to the
        /// existing list, so a second call without OnDispose in between would leave ten rows.
        /// </summary>
        public void Refresh()
        {
            this.GetWarehouse();
            this.GetSerialNo();
            for (int i = 0; i < 5; i++)
            {
                var allotDetailClient = new AllotDetailClient();
                allotDetailClient.PropertyChanged += twGoods_PropertyChanged;
                this.AllotDetailList.Add(allotDetailClient);
            }
        }
        /// <summary>
        /// Resets the form for reuse: an empty row list, unlocked selectors, saving off and no tip.
        /// A later Refresh fills five rows again.
        /// </summary>
        public override void OnDispose()
        {
            this.AllotDetailList = new ObservableCollection<AllotDetailClient>();
            var detailClient = new AllotDetailClient();
            detailClient.PropertyChanged += twGoods_PropertyChanged;
            this.ComBoxIsEnable = true;
            IsSave = false;
            this.ErrorTip = "";
        }






        public ICommand DelCommand
        {
            get
            {
                return new DelegateCommand<AllotDetailClient>(ExcuteDelCommand);
            }
        }
        public ICommand CopyCommand
        {
            get
            {
                return new DelegateCommand<AllotDetailClient>(ExcuteCopyCommand);
            }
        }

        /// <summary>
        /// The passed row is not read; a blank row with an empty name and no allot code is appended
        /// and wired like the others.
        /// </summary>
        private void ExcuteCopyCommand(AllotDetailClient obj)
        {
            var allotDetailClient = new AllotDetailClient { GoodsName = "" };
            allotDetailClient.PropertyChanged += twGoods_PropertyChanged;
            this.AllotDetailList.Add(allotDetailClient);
        }
        private void ExcuteDelCommand(AllotDetailClient obj)
        {
            // Example: rows [A, ""] and A is deleted: no named row remains, so the selectors
            // unlock again.
            if (AllotDetailList.Count > 1)
            {
                this.AllotDetailList.Remove(obj);
                int i = AllotDetailList.Count(detailClient => !string.IsNullOrEmpty(detailClient.GoodsName));
                if (i <= 0)
                    this.ComBoxIsEnable = true;
            }
            else
            {
                // Deleting the only row replaces it with a blank one, so the grid always keeps at
                // least one row.
                this.AllotDetailList.Remove(obj);
                var allotDetailClient = new AllotDetailClient { GoodsName = "" };
                allotDetailClient.PropertyChanged += twGoods_PropertyChanged;
                this.AllotDetailList.Add(allotDetailClient);
                this.ErrorTip = "!已是最后一行";
            }
        }
        private void GetSerialNo()
        {
            // The allot code is used on the transfer header and copied into rows added by
            // AddRowCommand or SelectWoods.
            this.AllotClient._allot_code = WareHouseConnect.GetSerialNo(Constants.WDP);
        }
        /// <summary>
        /// 获取所有的库存
        /// </summary>
        private void GetAllGoods()
        {
            var twStore = new TWGoods();
            // Falls back to the first entry of TwWarehouses; after GetWarehouse that entry is the
            // placeholder without a code, so the check below reports it.
            if (!string.IsNullOrWhiteSpace(this.SelectTwWarehouse._warehouse_code))
            {
                twStore._warehouse_Code = this.SelectTwWarehouse._warehouse_code;
            }
            else
            {
                twStore._warehouse_Code = this.TwWarehouses[0]._warehouse_code;
            }
            if (string.IsNullOrWhiteSpace(twStore._warehouse_Code))
            {
                this.TwGoodsList.Clear();
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = Constants.SElECTWWAREHOUSE,
                });
                return;
            }
            // The popup opens before the query; its list is then replaced with the stock of the
            // chosen warehouse.
            this.IsOpenPop = true;
            this.TwGoodsList = WareHouseConnect.SelectTWGoodsStore(twStore, "1");
        }

        public ICommand AddRowCommand
        {
            get
            {
                return new DelegateCommand<object>(ExcuteAddRowCommand);
            }
        }
        private void ExcuteAddRowCommand(object obj)
        {
            // Unlike copied rows, rows added here carry the current allot code.
            var allotDetailClient = new AllotDetailClient {_allot_code = this.AllotClient._allot_code };
            allotDetailClient.PropertyChanged += twGoods_PropertyChanged;
            this.AllotDetailList.Add(allotDetailClient);
        }
        private void GetWarehouse()
        {
            var tWWarehouse = new TWWarehouse();
            try
            {
                // Both selectors hold the same warehouse objects in separate collections, so each
                // can get its own placeholder and selection.
                TwWarehouses = WareHouseConnect.SearchWWarehouse(tWWarehouse, "1");
                this.TwInWarehouses.Clear();
                foreach (var twWarehouse in TwWarehouses)
                {
                    this.TwInWarehouses.Add(twWarehouse);
                }
                // Each list gets a code-less placeholder at index 0, and both selectors start on
                // it, so save refuses until real warehouses are chosen.
                TwWarehouses.Insert(0, new TWWarehouse { _warehouse_title = "调出仓库"});
                TwInWarehouses.Insert(0, new TWWarehouse { _warehouse_title = "调入仓库" });
                // Setting these goes through the setters, which copy the (empty) codes into
                // AllotClient and clear row names.
                SelectTwWarehouse = TwWarehouses[0];
                SelectTwInWarehouse = TwInWarehouses[0];
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = ex.Message,
                });
                // When loading fails, placeholders are added only to empty lists, and the
                // selection is reset to index 0 as in the normal path.
                if (TwWarehouses.Count == 0)
                    TwWarehouses.Insert(0, new TWWarehouse { _warehouse_title = "调出仓库" });
                if (TwInWarehouses.Count == 0)
                    TwInWarehouses.Insert(0, new TWWarehouse { _warehouse_title = "调入仓库" });
                SelectTwWarehouse = TwWarehouses[0];
                SelectTwInWarehouse = TwInWarehouses[0];
            }
        }
        /// <summary>
        /// 调拨详情
        /// </summary>
        public ObservableCollection<AllotDetailClient> AllotDetailList
        {
            get { return _allotDetailList ?? (_allotDetailList = new ObservableCollection<AllotDetailClient>()); }
            set
            {
                _allotDetailList = value;
                RaisePropertyChanged("AllotDetailList");
            }
        }
        /// <summary> 调拨
        /// </summary>
        public AllotClient AllotClient
        {
            get
            {
                // The allot time is taken when AllotClient is first read, not when the transfer is
                // saved.
                return _allotClient ?? (_allotClient = new AllotClient { _allot_time = DateTime.Now });
            }
            set
            {
                _allotClient = value;
                RaisePropertyChanged("AllotClient");
            }
        }
        /// <summary>
        /// 仓库(调拨)
        /// </summary>
        public ObservableCollection<TWWarehouse> TwWarehouses
        {
            get { return _twWarehouses ?? (_twWarehouses = new ObservableCollection<TWWarehouse>()); }
            set
            {
                _twWarehouses = value;
                RaisePropertyChanged("TwWarehouses");
            }
        }
        /// <summary>
        /// 仓库(调入)
        /// </summary>
        public ObservableCollection<TWWarehouse> TwInWarehouses
        {
            get { return _twInWarehouses ?? (_twInWarehouses = new ObservableCollection<TWWarehouse>()); }
            set
            {
                _twInWarehouses = value;
                RaisePropertyChanged("TwInWarehouses");
            }
        }
        /// <summary>
        /// 选择仓库（调拨）
        /// </summary>
        public TWWarehouse SelectTwWarehouse
        {
            get { return _selectTwWarehous ?? (_selectTwWarehous = new TWWarehouse()); }
            set
            {
                _selectTwWarehous = value;
                RaisePropertyChanged("SelectTwWarehouse");
                // The source code is mirrored into AllotClient._out_ware_code, which is what
                // ExcuteSaveCommand sends.
                this.twGoodsStore._warehouse_code = this._selectTwWarehous._warehouse_code;
                this.AllotClient._out_ware_code = this._selectTwWarehous._warehouse_code;
                // Rows filled for the previous warehouse lose their names, and ExcuteSaveCommand
                // skips rows without a name, so they are not saved against the new warehouse.
                foreach (var detailClient in AllotDetailList)
                {
                    if (detailClient.GoodsName != null)
                        detailClient.GoodsName = null;
                }
            }
        }
        /// <summary>
        /// 选择仓库（入库）
        /// </summary>
        public TWWarehouse SelectTwInWarehouse
        {
            get { return _selectTwInWarehous ?? (_selectTwInWarehous = new TWWarehouse()); }
            set
            {
                _selectTwInWarehous = value;
                RaisePropertyChanged("SelectTwInWarehouse");
                twInGoodsStore._warehouse_code = _selectTwInWarehous._warehouse_code;
                // The destination code is mirrored into AllotClient._in_ware_code for the saved
                // header.
                AllotClient._in_ware_code = _selectTwInWarehous._warehouse_code;
            }
        }
        public bool IsOpenPop
        {
            get { return _isOpenPop; }
            set
            {
                _isOpenPop = value; RaisePropertyChanged("IsOpenPop");
            }
        }
        public ObservableCollection<WGoods> TwGoodsList
        {

            get { return _twGoodsList ?? (_twGoodsList = new ObservableCollection<WGoods>()); }
            set
            {
                _twGoodsList = value;
                RaisePropertyChanged("TwGoodsList");
            }
        }
        /// <summary>
        /// SelectWoods and GetGoodList write into this row, so the view must set it to the row
        /// being edited before calling them.
        /// </summary>
        public AllotDetailClient CuttentGoods
        {
            get { return _currentGoods; }
            set
            {
                _currentGoods = value; RaisePropertyChanged("CuttentGoods");
            }
        }


        public ICommand SaveCommand
        {
            get
            {
                return new DelegateCommand<object>(ExcuteSaveCommand);
            }
        }
        private void ExcuteSaveCommand(object obj)
        {
            // Checks run in order: source chosen, destination chosen, then the two differ.
            // Example: both codes "A" gives the same-warehouse tip.
            if (String.IsNullOrEmpty(SelectTwWarehouse._warehouse_code))
            {
                ErrorTip = "请选择调出仓库";
                return;
            }
            if (String.IsNullOrEmpty(SelectTwInWarehouse._warehouse_code))
            {
                ErrorTip = "请选择调入仓库";
                return;
            }
            if (SelectTwWarehouse._warehouse_code == SelectTwInWarehouse._warehouse_code)
            {
                ErrorTip = "调出调入仓库相同";
                return;
            }
            // Only rows with a name are sent; quantities are not checked here, and the service's
            // result decides whether they are accepted.
            var list = new List<TWAllotDetail>();
            foreach (var detailClient in AllotDetailList)
            {
                if (!String.IsNullOrEmpty(detailClient.GoodsName))
                {
                    var detail = new TWAllotDetail
                    {
                        _goods_code = detailClient._goods_code,
                        _goods_num = detailClient._goods_num,
                        _hotel_code = detailClient._hotel_code,
                        _id = detailClient._id,
                        _allot_code = detailClient._allot_code,
                        _isChanged = detailClient._isChanged
                    };
                    list.Add(detail);
                }
            }
            if (list.Count <= 0)
            {
                ErrorTip = "最少选择一个物品！";
                return;
            }
            // The service takes an array, so the filtered list is copied into one of the same
            // length.
            var twStoreAllotSchedules = new TWAllotDetail[list.Count];
             list.CopyTo(twStoreAllotSchedules);
            var storeAllot = new TWStoreAllot
            {
                _hotel_code = AllotClient._hotel_code,
                _id = AllotClient._id,
                _allot_code = AllotClient._allot_code,
                _allot_time = AllotClient._allot_time,
                _in_ware_code = AllotClient._in_ware_code,
                _out_ware_code = AllotClient._out_ware_code,
                _isChanged = AllotClient._isChanged,
                _isDeleted = AllotClient._isDeleted,
                _operator = AllotClient._operator,
                _remark = AllotClient._remark
            };
         // str stays empty if the call throws, so a failure shows the exception message and then
         // falls through to the failure tip.
         var str = "";
            try
            {
                str = WareHouseConnect.SaveWStoreAllot(storeAllot, twStoreAllotSchedules);
            }
            catch (Exception e)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = e.Message,
                });
            }
            if (str == Constants.SUCCESS)
            {

                CustomShowMessage.ShowMessage(null,
                    new EventHandlerArgs {Message = Constants.SUCCESS});
                // On success the transfer window is asked to close through the "CloseAllotDetail"
                // message to AllotDetail recipients.
                Messenger.Default.Send<string, AllotDetail>("CloseAllotDetail");

            }
            else
            {
                ErrorTip = "保存失败,请确定数量和品名";
            }
        }
        public ICommand OpenTipCommand
        {
            get
            {
                // Unlike the other commands, this one is created once and cached in _openCommand;
                // IsOpenCommand is always true.
                return _openCommand ?? (_openCommand = new RelayCommand(param => this.ExcuteOpenCommand(), param => IsOpenCommand));
            }
        }
        public bool IsOpenCommand { get { return true; } }
        private void ExcuteOpenCommand()
        {
            GetAllGoods();
        }

        public ICommand OkCommand
        {
            get
            {
                return new DelegateCommand<object>(SelectWoods);
            }
        }

        public void SelectWoods(object wtList)
        {
            // The temporary row only supplies the defaults: quantity 1 and price 0.
            AllotDetailClient allotDetailClient = new AllotDetailClient { _goods_num = 1, _in_price = 0 };
            var w = (TWGoods)(wtList as WGoods);
            this.CuttentGoods.GoodsName = w._goods_title;
            this.CuttentGoods._goods_code = w._goods_code;
            this.CuttentGoods._goods_num = allotDetailClient._goods_num;
            this.CuttentGoods._allot_code = AllotClient._allot_code;
            // The price comes from the item's reference price. Example: _ref_price 12.5 gives
            // TotalMoney 1 × 12.5 = 12.5.
            this.CuttentGoods._in_price = w._ref_price;
            this.CuttentGoods.TotalMoney = Convert.ToSingle(allotDetailClient._goods_num) * w._ref_price;
            // Picking an item locks the warehouse selectors, closes the popup and enables saving.
            this.ComBoxIsEnable = false;
            IsOpenPop = false;
            IsSave = true;
        }


        void twGoods_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var allotDetail = sender as AllotDetailClient;
            if (allotDetail == null) return;
            // Any change on a row with an empty name closes the popup, whichever property changed.
            if (string.IsNullOrEmpty(allotDetail.GoodsName))
            {
                IsOpenPop = false;
            }
            TWGoods twGoods;
            switch (e.PropertyName)
            {

                case "GoodsName":
                    if (isEditOver)
                    {
                        isEditOver = false;
                        IsSave = true;
                        return;
                    }
                    // The typed name is sent as the _spell search key, scoped to the selected
                    // source warehouse or, failing that, to the first list entry.
                    twGoods = new TWGoods
                    {
                        _spell = allotDetail.GoodsName,
                    };
                    if (!string.IsNullOrWhiteSpace(SelectTwWarehouse._warehouse_code))
                    {
                        twGoods._warehouse_Code = SelectTwWarehouse._warehouse_code;
                    }
                    else
                    {
                        twGoods._warehouse_Code = this.TwWarehouses[0]._warehouse_code;
                    }
                    if (string.IsNullOrWhiteSpace(twGoods._warehouse_Code))
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                        {
                            Message = Constants.SElECTWWAREHOUSE,
                        });
                        return;
                    }
                    // The search results fill the popup list, from which OkCommand later picks
                    // one.
                    TwGoodsList = WareHouseConnect.SelectTWGoodsStore(twGoods, "1");
                    IsOpenPop = true;

                    break;
                case "_goods_num":
                    var allotDetailClient = allotDetail;
                    float goodsNum = Convert.ToSingle(allotDetail._goods_num);
                    var inPrice = allotDetail._in_price;
                    // A missing price gives a null total instead of 0. Example: quantity 3 and
                    // price 2.5 give 7.5.
                    allotDetailClient.TotalMoney = inPrice == null ? null : goodsNum * inPrice.GetValueOrDefault();
                    break;
            }
        }
        /// <summary>
        /// Resolves a typed goods name against the source warehouse's stock; if no warehouse code
        /// can be found it changes nothing.
        /// </summary>
        public void GetGoodList(string wGoods)
        {
            var twStore = new TWGoods
            {
                _spell = wGoods
            };
            if (!string.IsNullOrWhiteSpace(SelectTwWarehouse._warehouse_code))
            {
                twStore._warehouse_Code = SelectTwWarehouse._warehouse_code;
            }
            else
            {
                twStore._warehouse_Code = this.TwWarehouses[0]._warehouse_code;
            }
            if (string.IsNullOrWhiteSpace(twStore._warehouse_Code))
            {
                return;
            }
            var list = WareHouseConnect.SelectTWGoodsStore(twStore, "1");
            // No match turns saving off and shows the message both as a popup and, prefixed with
            // the typed text, as the inline tip.
            if (list.Count <= 0)
            {
                IsSave = false;
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = Constants.ISEXISTGOOD,
                });
                ErrorTip = wGoods + Constants.ISEXISTGOOD;
                return;
            }
            // The first match is applied only when the current row has no price yet, so a row
            // already filled keeps its item.
            if (CuttentGoods._in_price == null)
            {
                SelectWoods(list[0]);
            }
            IsSave = true;
            ErrorTip = "";
        }


        public bool ComBoxIsEnable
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
        /// Set true when an item is chosen or matched, false on dispose or when a lookup fails;
        /// ExcuteSaveCommand itself does not read it.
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
