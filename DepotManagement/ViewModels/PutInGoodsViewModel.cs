/*
 * Builds a purchase stock-in document. The user picks a warehouse and a supplier, enters goods
 * rows with quantity and price, and Save sends the header, its detail rows and a payment record in
 * one SaveWGoodsIn call. The document number is fetched once in the constructor and is shared by
 * the header, every detail and the account record. AddRow hooks each row's PropertyChanged. Typing
 * a goods name searches for candidates for the popup, OkCommand fills the current row from a
 * chosen candidate, and quantity or price edits recompute the row total.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Common;
using Common.Event;
using Common.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.WWarehouseService;

namespace DepotManagement.ViewModels
{
    /// <summary>
    /// 采购入库单（PutInGoodsView）：选仓库、供应商，逐行录入货品、数量、进价，保存入库及付款
    /// </summary>
    public class PutInGoodsViewModel : BaseViewModel
    {
        private readonly string _inCode;

        public PutInGoodsViewModel()
        {
            _inCode = WareHouseConnect.GetSerialNo(Constants.WRKD);
            TwWarehouses = WareHouseConnect.SearchWWarehouse(new TWWarehouse(), "1");
            TwSuppliers = WareHouseConnect.SearchWSupplier(new TWSupplier(), "1");
            // Defaults to the first warehouse and supplier. If a list is empty the selection is
            // null, which Save rejects.
            SelectTwWarehouse = TwWarehouses.FirstOrDefault();
            SelectTwSuppliers = TwSuppliers.FirstOrDefault();
            // 100 means no discount: InMoney multiplies the sum by 100 / 100.
            Rebate = 100;
            // Starts with one blank row; DelRow keeps at least one row in the grid.
            AddRow();
        }

        public ObservableCollection<TWWarehouse> TwWarehouses { get; private set; }
        public ObservableCollection<TWSupplier> TwSuppliers { get; private set; }
        public TWWarehouse SelectTwWarehouse { get; set; }
        public TWSupplier SelectTwSuppliers { get; set; }
        /// <summary>
        /// 折扣率（%）
        /// </summary>
        public int Rebate { get; set; }
        /// <summary>
        /// 本次付款
        /// </summary>
        public float GiveMoney { get; set; }

        /// <summary>
        /// 入库明细行
        /// </summary>
        public ObservableCollection<PutInGoods> DetailList { get; } = new ObservableCollection<PutInGoods>();

        private PutInGoods _cuttentGoods;
        public PutInGoods CuttentGoods { get { return _cuttentGoods; } set { _cuttentGoods = value; RaisePropertyChanged("CuttentGoods"); } }

        private ObservableCollection<WGoods> _twGoodsList = new ObservableCollection<WGoods>();
        /// <summary>
        /// 按输入的名称/拼音查出的候选货品
        /// </summary>
        public ObservableCollection<WGoods> TwGoodsList { get { return _twGoodsList; } set { _twGoodsList = value; RaisePropertyChanged("TwGoodsList"); } }

        private bool _isOpenPop;
        public bool IsOpenPop { get { return _isOpenPop; } set { _isOpenPop = value; RaisePropertyChanged("IsOpenPop"); } }

        public ICommand AddRowCommand { get { return new DelegateCommand<object>(o => AddRow()); } }
        public ICommand CopyCommand { get { return new DelegateCommand<object>(o => AddRow()); } }
        public ICommand DelCommand { get { return new DelegateCommand<PutInGoods>(DelRow); } }
        /// <summary>
        /// 选中候选货品，填入当前行
        /// </summary>
        public ICommand OkCommand { get { return new DelegateCommand<object>(SelectGoods); } }
        public ICommand SaveCommand { get { return new DelegateCommand<object>(o => Save()); } }

        /// <summary>
        /// Set while SelectGoods writes GoodsName, so the PropertyChanged that the write raises
        /// does not rerun the search and reopen the popup.
        /// </summary>
        private bool _filling;

        private void AddRow()
        {
            // A new row starts at quantity 1 and price 0. The handler is attached before the row
            // is added, so every later edit reaches Row_PropertyChanged.
            var row = new PutInGoods { _goods_num = 1, _in_price = 0 };
            row.PropertyChanged += Row_PropertyChanged;
            DetailList.Add(row);
        }

        private void DelRow(PutInGoods row)
        {
            DetailList.Remove(row);
            // Deleting the last row replaces it with a blank one, so there is always a row to type
            // into.
            if (DetailList.Count == 0)
            {
                AddRow();
            }
        }

        private void Row_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var row = (PutInGoods)sender;
            // Only names typed by the user start a search. The row being typed in becomes
            // CuttentGoods, so a later OkCommand fills that row.
            if (e.PropertyName == "GoodsName" && !_filling)
            {
                CuttentGoods = row;
                // A blank name clears the candidates without calling the service. Otherwise the
                // search matches the spelling within the selected warehouse, or passes a null
                // warehouse code if none is selected.
                TwGoodsList = string.IsNullOrWhiteSpace(row.GoodsName)
                    ? new ObservableCollection<WGoods>()
                    : WareHouseConnect.SelectTWGoodsStore(new TWGoods { _spell = row.GoodsName, _warehouse_Code = SelectTwWarehouse?._warehouse_code }, "1");
                // The popup opens only when there is at least one candidate.
                IsOpenPop = TwGoodsList.Count > 0;
            }
            else if (e.PropertyName == "_goods_num" || e.PropertyName == "_in_price")
            {
                // For example, quantity 3 at price 12.5 gives a row total of 37.5.
                row.TotalMoney = LineMoney(row._goods_num, row._in_price);
            }
        }

        private void SelectGoods(object item)
        {
            var goods = item as WGoods;
            if (goods == null || CuttentGoods == null)
            {
                return;
            }
            _filling = true;
            CuttentGoods.GoodsName = goods._goods_title;
            _filling = false;
            CuttentGoods._goods_code = goods._goods_code;
            // Setting the price after _filling is cleared lets the handler recompute the row
            // total. A null minimum purchase price becomes 0.
            CuttentGoods._in_price = goods._mini_in_price ?? 0;
            IsOpenPop = false;
        }

        /// <summary>
        /// 一行金额 = 数量 × 进价，保留两位
        /// </summary>
        public static float LineMoney(double? num, float? price)
        {
            // A null quantity or price counts as 0. For example, 2.5 × 3.333 = 8.3325, which
            // rounds to 8.33.
            return (float)Math.Round((num ?? 0) * (price ?? 0), 2);
        }

        /// <summary>
        /// 入库金额 = 各行金额之和 × 折扣率%
        /// </summary>
        public static float InMoney(System.Collections.Generic.IEnumerable<PutInGoods> rows, int rebate)
        {
            // Each row is rounded first, then the rows are summed, scaled by the rebate and
            // rounded again. For example, rows of 8.33 and 10.00 at a rebate of 90 give 18.33 ×
            // 0.9 = 16.497, which rounds to 16.50.
            return (float)Math.Round(rows.Sum(r => (double)LineMoney(r._goods_num, r._in_price)) * rebate / 100.0, 2);
        }

        private void Save()
        {
            if (SelectTwWarehouse == null || SelectTwSuppliers == null)
            {
                ErrorTip = "!请选择仓库和供应商";
                return;
            }
            // Rows without a goods code, or with a null, zero or negative quantity, are dropped
            // without a message.
            var rows = DetailList.Where(r => !string.IsNullOrEmpty(r._goods_code) && (r._goods_num ?? 0) > 0).ToList();
            if (rows.Count == 0)
            {
                ErrorTip = "最少选择一个物品！";
                return;
            }
            var goodsIn = new TWGoodsIn
            {
                _in_code = _inCode,
                _in_time = DateTime.Now,
                _in_type = "1",
                _rebate = Rebate,
                _in_money = InMoney(rows, Rebate),
                _supplier_code = SelectTwSuppliers._supplier_code,
                _warehouse_code = SelectTwWarehouse._warehouse_code,
                _creater = User.GetUser()._user_id
            };
            var details = rows.Select(r => new TWGoodsInDetail
            {
                _in_code = _inCode,
                _goods_code = r._goods_code,
                _goods_num = r._goods_num,
                _in_price = r._in_price,
                _warehouse_code = SelectTwWarehouse._warehouse_code
            }).ToList();
            // The amount paid now comes from GiveMoney and is recorded against the supplier under
            // the same document number.
            var account = new TWUnitAccount { _code = _inCode, _business_type = "4", _price = GiveMoney, _supplier_code = SelectTwSuppliers._supplier_code };
            try
            {
                if (WareHouseConnect.SaveWGoodsIn(goodsIn, details, account))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.SUCCESS });
                    // The target type PutInGoodsView limits delivery to recipients registered as
                    // that window type.
                    Messenger.Default.Send<string, ChildWindow.PutInGoodsView>("Close");
                }
                else
                {
                    ErrorTip = "保存失败,确定数量和品名不为空";
                }
            }
            catch (Exception e)
            {
                // Exceptions from the save call surface only as their message in ErrorTip.
                ErrorTip = e.Message;
            }
        }
    }
}
