/*
 * Backs the dialog that adds or edits a goods item, along with its opening stock per warehouse.
 * The constructor loads the sale-size, unit, category and warehouse lookups and matches the
 * current selections by code. Assigning the warehouse list also builds the warehouse entries that
 * can take opening stock. Save validates the title, then resolves the category and unit by title,
 * creating either one on the server if no match is found. It then sends the goods record, the
 * opening-stock details and their total value in a single SaveWGoods_in call, mapping the result
 * to Status and ErrorTip.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Common;
using Common.Event;
using Common.ViewModelBase;
using Common.Utils;
using DepotManagement.ChildWindow;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.ServiceConnect;
using Model.WWarehouseService;
using Model.HotelService;

namespace DepotManagement.ViewModels
{
    public class AddProductViewModel : BaseViewModel
    {
        /// <summary>
        /// The sale sizes are loaded first because both branches below select from them.
        /// </summary>
        public AddProductViewModel(WGoods wg)
        {
            SaleSizeList = HotelConnect.SearchHSettlement(new THSettlement() { _parent_code = "'YW-SR-XF'" });
            // A non-null _id marks an existing item: it is edited in place, the initial-stock
            // section is hidden, and its sale size is matched by code (null if nothing matches).
            if (wg._id != null)
            {
                InitialVisibility = Visibility.Collapsed;
                WGoods = wg;
                SelectSaleSize = SaleSizeList.FirstOrDefault(x => x._code == wg._sale_size);
                WGoods._sale = wg._sale;
            }
            else
            {
                // For a new item the passed object is not kept; the getter's fresh WGoods is
                // filled instead, with the first sale size selected, _sale set to 1 and
                // _sale_byzero set to 0.
                SelectSaleSize = SaleSizeList[0];
                WGoods._sale = 1;
                WGoods._sale_byzero = 0;
            }
            // Unit and category selections are matched by code against the loaded lists and stay
            // null when no entry matches, for example on a new item.
            UnitsList = WareHouseConnect.SearchWGoodsUnit(new TWGoodsUnit());
            SelectUnit = UnitsList.FirstOrDefault(x => x._unit_code == WGoods._unit_code);
            CategorieList = WareHouseConnect.SearchWGoodsCategory(new TWGoodsCategory());
            SelectCategorie = CategorieList.FirstOrDefault(x => x._cate_code == WGoods._cate_code);
            // Warehouses must be assigned after WGoods is settled, because the TwWarehouses setter
            // reads WGoods._goods_code to filter the entries.
            TwWarehouses = WareHouseConnect.SearchWWarehouse(new TWWarehouse(), "0");
            // IsEdit is true when the goods code is empty, which is the case for a new item.
            IsEdit = string.IsNullOrEmpty(WGoods._goods_code);

        }
        private Visibility _InitialVisibility;
        public Visibility InitialVisibility
        {
            get
            {
                return _InitialVisibility;
            }
            set
            {
                _InitialVisibility = value;
                RaisePropertyChanged("InitialVisibility");
            }
        }
        /// <summary>
        /// Free-text category used by Save when no category with a title is selected.
        /// </summary>
        private string _manualInputCate;
        public string ManualInputCate
        {
            get
            {
                return _manualInputCate;
            }
            set
            {
                _manualInputCate = value;
                RaisePropertyChanged("ManualInputCate");
            }
        }
        /// <summary>
        /// Free-text unit used by Save when no unit with a title is selected.
        /// </summary>
        private string _manualInputUnit;
        public string ManualInputUnit
        {
            get
            {
                return _manualInputUnit;
            }
            set
            {
                _manualInputUnit = value;
                RaisePropertyChanged("ManualInputUnit");
            }
        }
        private string _errorTip;
        public string ErrorTip
        {
            get
            {
                return _errorTip;
            }
            set
            {
                _errorTip = value;
                RaisePropertyChanged("ErrorTip");
            }
        }
        private bool _isEdit;
        public bool IsEdit
        {
            get
            {
                return _isEdit;
            }
            set
            {
                _isEdit = value;
                RaisePropertyChanged("IsEdit");
            }
        }
        private WGoods _wGoods;
        public WGoods WGoods
        {
            get
            {
                return _wGoods ?? (_wGoods = new WGoods());
            }
            set
            {
                _wGoods = value;
                RaisePropertyChanged("WGoods");
            }
        }
        private ObservableCollection<TWWarehouse> _twWarehouses;
        /// <summary>
        /// 仓库列表
        /// </summary>
        public ObservableCollection<TWWarehouse> TwWarehouses
        {
            get
            {
                return _twWarehouses ?? (_twWarehouses = new ObservableCollection<TWWarehouse>());
            }
            // The setter raises no change for TwWarehouses itself. Instead it clears and refills
            // the same WareHouseIntiList instance, so views bound to that list update through its
            // collection events.
            set
            {
                _twWarehouses = value;
                WareHouseIntiList.Clear();
                foreach (var item in TwWarehouses)
                {
                    var wareHouseInti = new WareHouseInti
                        {
                            GoodName = item._warehouse_title,
                            WareCode = item._warehouse_code
                        };
                    // For an item that already has a code, each warehouse is checked for an
                    // existing store record and skipped if one is found. With three warehouses
                    // where one already holds the item, two entries remain.
                    if (!string.IsNullOrWhiteSpace(WGoods._goods_code))
                    {
                        var goodsStore = WareHouseConnect.QueryWGoodsStore(new TWGoodsStore()
                                                                 {
                                                                     _goods_code = WGoods._goods_code,
                                                                     _warehouse_code = item._warehouse_code,
                                                                     _hotel_code = item._hotel_code
                                                                 });
                        if (goodsStore.Count > 0) continue;
                    }
                    WareHouseIntiList.Add(wareHouseInti);
                }
            }
        }
        private ObservableCollection<WareHouseInti> _wareHouseIntiList;
        /// <summary>
        /// 仓库初始化列表
        /// </summary>
        public ObservableCollection<WareHouseInti> WareHouseIntiList
        {
            get { return _wareHouseIntiList ?? (_wareHouseIntiList = new ObservableCollection<WareHouseInti>()); }
            set
            {
                _wareHouseIntiList = value;
                RaisePropertyChanged("WareHouseIntiList");
            }
        }
        /// <summary>
        /// Starts non-null because Save sizes its detail array from this list's Count.
        /// </summary>
        private ObservableCollection<WareHouseInti> _SelectedWareHouseIntiList = new ObservableCollection<WareHouseInti>();
        public ObservableCollection<WareHouseInti> SelectedWareHouseIntiList
        {
            get { return _SelectedWareHouseIntiList; }
            set
            {
                _SelectedWareHouseIntiList = value;
                RaisePropertyChanged("SelectedWareHouseIntiList");
            }
        }
        private ObservableCollection<TWGoodsUnit> _unitsList;
        public ObservableCollection<TWGoodsUnit> UnitsList
        {
            get
            {
                return _unitsList ?? (_unitsList = new ObservableCollection<TWGoodsUnit>());
            }
            set
            {
                _unitsList = value;
                RaisePropertyChanged("UnitsList");
            }
        }
        private TWGoodsUnit _selectUnit;
        public TWGoodsUnit SelectUnit
        {
            get { return _selectUnit; }
            set
            {
                _selectUnit = value;
                RaisePropertyChanged("SelectUnit");
            }
        }
        /// <summary>
        /// 销售规格列表
        /// </summary>
        private ObservableCollection<THSettlement> _SaleSizeList;
        public ObservableCollection<THSettlement> SaleSizeList
        {
            get
            {
                if (_SaleSizeList == null)
                {
                    _SaleSizeList = new ObservableCollection<THSettlement>();
                }
                return _SaleSizeList;

            }
            set
            {
                _SaleSizeList = value;
                RaisePropertyChanged("SaleSizeList");
            }
        }
        
        /// <summary>
        /// Starts as an empty THSettlement, so Save can read _code even if nothing was ever
        /// selected.
        /// </summary>
        THSettlement _selectsalesize = new THSettlement();
        /// <summary>
        /// 选择的销售规格
        /// </summary>
        public THSettlement SelectSaleSize
        {
            get { return _selectsalesize; }
            set
            {
                _selectsalesize = value;
                RaisePropertyChanged("SelectSaleSize");
            }
        }
        private ObservableCollection<WGoodsCategory> _categorieList;
        public ObservableCollection<WGoodsCategory> CategorieList
        {
            get
            {
                return _categorieList ?? (_categorieList = new ObservableCollection<WGoodsCategory>());
            }
            set
            {
                _categorieList = value;
                RaisePropertyChanged("CategorieList");
            }
        }
        private WGoodsCategory _selectCategorie;
        public WGoodsCategory SelectCategorie
        {
            get { return _selectCategorie; }
            set
            {
                _selectCategorie = value;
                RaisePropertyChanged("SelectCategorie");
            }
        }

        private void ExecSave()
        {
            Save();
        }
        private bool CanExecsave()
        {
            return true;
        }

        public DelegateCommand SaveCommand
        {
            get { return new DelegateCommand(ExecSave, CanExecsave); }
        }

        /// <summary>
        /// True for null, empty or whitespace-only text; "  " trims to empty and counts as missing.
        /// </summary>
        private static bool IsStringMissing(string value)
        {
            return string.IsNullOrEmpty(value) ||
                   value.Trim() == string.Empty;
        }
        /// <summary>
        /// 取消
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                return new DelegateCommand(this.close);
            }
        }
        /// <summary>
        /// Closes the dialog by sending "Close" to AddProduct recipients, without saving.
        /// </summary>
        public void close()
        {
            Messenger.Default.Send<string, AddProduct>("Close");
        }
        /// <summary>
        /// Returns WGoods.Status after running the whole save sequence. Each validation failure
        /// sets Status to false, sets an error tip and returns before any goods data is sent.
        /// </summary>
        public bool Save()
        {
            if (IsStringMissing(WGoods._goods_title))
            {
                ErrorTip = "货品名称不能为空！";
                WGoods.Status = false;
                return false;
            }
            GetPingyin pinYin = new GetPingyin();
            TWGoodsCategory category = new TWGoodsCategory();
            // A selected category counts only if it has a title; otherwise the manual text is
            // used, and it must not be blank.
            if (SelectCategorie == null || string.IsNullOrEmpty(SelectCategorie._cate_title))
            {
                if (string.IsNullOrWhiteSpace(ManualInputCate))
                {
                    ErrorTip = "分类不能为空！";
                    WGoods.Status = false;
                    return false;
                }
                category._cate_title = ManualInputCate;
            }
            else
            {
                category._cate_title = SelectCategorie._cate_title;
            }
            // The category is looked up by title. With no match, a new category is created using a
            // WFL serial, the pinyin conversion of its title and parent code "0". A "0" reply
            // aborts the save without setting an error tip.
            var categories = WareHouseConnect.SearchWGoodsCategory1(category);
            if (categories.Length == 0)
            {
                string strtitle = pinYin.Convert(category._cate_title, false);
                category._cate_code = WareHouseConnect.GetSerialNo(Constants.WFL);
                category._first_letter = strtitle;
                category._parent_cate_code = "0";
                string str = WareHouseConnect.UpdateorAddWGoodsCategory(category);
                if (str == "0")
                {

                    WGoods.Status = false;
                    return false;
                }
            }
            else
            {
                // On a title match, the first category's code is used and no new category is
                // created.
                var firstCategory = categories.FirstOrDefault();
                category._cate_code = firstCategory._cate_code;
            }
            // Mirrors the category rule: either a selected unit with a title or non-blank manual
            // text is required.
            if (SelectUnit == null || string.IsNullOrEmpty(SelectUnit._unit_title))
            {
                if (string.IsNullOrWhiteSpace(ManualInputUnit))
                {
                    ErrorTip = "单位不能为空！";
                    WGoods.Status = false;
                    return false;
                }
            }
            // The manual unit text is used only when SelectUnit is null; any non-null selection
            // supplies its own title.
            TWGoodsUnit unit = new TWGoodsUnit
            {
                _unit_title = SelectUnit == null ? ManualInputUnit : SelectUnit._unit_title
            };
            var uni = WareHouseConnect.SearchWGoodsUnit(unit);
            // The unit is looked up by title; if none is found, one is created with a WDW serial,
            // and a "0" reply aborts the save like the category case.
            if (uni.Count <= 0)
            {
                unit._unit_code = WareHouseConnect.GetSerialNo(Constants.WDW);
                string stru = WareHouseConnect.UpdateorAddWGoodsUnit(unit);
                if (stru == "0")
                {

                    WGoods.Status = false;
                    return false;
                }
            }
            else
            {
                var un = uni.FirstOrDefault();
                unit._unit_code = un._unit_code;
            }
            // The spell field is the pinyin conversion of the goods title.
            string strUnTitle = pinYin.Convert(WGoods._goods_title, false);
            // The existing goods code is kept, or a new one is drawn from the WHP sequence.
            // _mini_price is copied from _ref_price, _stop is fixed at 1, and the sale size is
            // stored by its code.
            TWGoods tWGoods = new TWGoods
            {
                _id = WGoods._id,
                _goods_code = (WGoods._goods_code ?? WareHouseConnect.GetSerialNo(Constants.WHP)),
                _barcode = WGoods._barcode,
                _goods_title = WGoods._goods_title,
                _spell = strUnTitle,
                _mini_sale = WGoods._sale,
                _cate_code=category._cate_code,
                _unit_code=unit._unit_code,
                _minimum=WGoods._minimum,
                _maximum=WGoods._maximum,
                _mini_price=WGoods._ref_price,
                _mini_in_price=WGoods._mini_in_price,
                _mini_price_consult=WGoods._mini_price_consult,
                _ref_price=WGoods._ref_price,
                _remark=WGoods._remark,
                _sale=WGoods._sale,
                _stop=1,
                _sale_size=SelectSaleSize._code,
                _sale_byzero=WGoods._sale_byzero
            };
            TWGoodsIn tWGoodsIn = new TWGoodsIn
            {

            };
            // Builds one opening-stock detail per selected warehouse entry and sums count times
            // unit price into the total. For example, 10 at 2.5 plus 4 at 3 gives a total of 37.
            float? price = 0;
            TWGoodsInDetail[] twGoodsInDetails=new TWGoodsInDetail[SelectedWareHouseIntiList.Count];
            for (int i = 0; i < SelectedWareHouseIntiList.Count; i++)
            {
                var detail = new TWGoodsInDetail();
                detail._goods_code = (WGoods._goods_code ?? tWGoods._goods_code);
                detail._goods_num = SelectedWareHouseIntiList[i].GoodInt;
                detail._warehouse_code = SelectedWareHouseIntiList[i].WareCode;
                twGoodsInDetails[i] = detail;
                detail._in_price = SelectedWareHouseIntiList[i].UnitPrice;
                price = price + SelectedWareHouseIntiList[i].GoodInt * SelectedWareHouseIntiList[i].UnitPrice;
            }
          
            // The summed opening-stock value travels as the unit account's price.
            Model.WWarehouseService.TWUnitAccount tv = new Model.WWarehouseService.TWUnitAccount()
            {
                _price = price,
            };
            // "1" means saved: Status becomes true, a success message is shown and the dialog
            // closes. "0" means failure and "2" means the goods already exist.
            string res = WareHouseConnect.SaveWGoods_in(tWGoods, tWGoodsIn, twGoodsInDetails, tv);
            if (res == "1")
            {
                WGoods.Status = true;
                ErrorTip = "";
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.SUCCESS });
                Messenger.Default.Send<string, AddProduct>("Close");
            }
            else if (res == "0")
            {
                WGoods.Status = false;
                ErrorTip = "!保存失败";
            }
            else if (res == "2")
            {
                WGoods.Status = false;
                ErrorTip = "!商品已存在";
            }
            // For any reply other than "0", "1" or "2", Status keeps the value it had before this
            // call.
            return WGoods.Status;
        }
    }
}
