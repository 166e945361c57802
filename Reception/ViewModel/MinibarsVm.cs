/*
 * Backs a minibar charging screen for one guest order: it loads goods that are open to minibar
 * sale, with their categories, lets the user filter them, and builds pending charge lines in
 * ThAccountsList. The constructor stores the order, picks the caller's list by flag "1" or "2",
 * finds the order type and starts a background load. AddCommand and DeleteCommand edit the pending
 * lines, and ExcuteQueryStoreNum rechecks one line. ExcuteStoreOk checks stock and sums all lines,
 * and TallyProcess then copies them into the caller's list or saves them through HotelConnect.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Common;
using Common.Event;
using Common.ViewModelBase;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using Model.WWarehouseService;
using Reception.AccountsProcessView;

#endregion

namespace Reception.ViewModel
{
    public class MinibarsVm : BaseViewModel
    {
        #region --------------------属性--------------------

        /// <summary>
        /// Static, so every instance shares it. The constructor resets it to null, and each stock
        /// query passes it as the warehouse code.
        /// </summary>
        private static string _warehouseCode;
        /// <summary>
        /// Order type of the current order, or failing that of the matching history order. It stays
        /// null when neither lookup finds a row.
        /// </summary>
        public string orderType;
        /// <summary>
        /// The order being charged. TallyProcess and ExcuteStoreOk write its totals (Zsk, Zxf, Ye,
        /// DepositMoney, PayDeposit) back onto it.
        /// </summary>
        private AccountsOrder _accountsOrders;
        private ObservableCollection<GoodsStoreClient> _goodsStoreList;
        private ObservableCollection<GoodsStoreClient> _storeList;
        private GoodsStoreClient _selectGoods;
        private ObservableCollection<Accounts> _thAccounts;
        private Accounts _selectAccounts;
        private ObservableCollection<WGoodsCategory> _categorieList;
        private WGoodsCategory _selectCategorie;
        private ObservableCollection<Accounts> _addAccounts;
        private ObservableCollection<Accounts> _good_Accountses;

        /// <summary>
        ///     账单信息
        /// </summary>
        public AccountsOrder AccountsOrders
        {
            // Like the other collection and selection properties, the getter creates an empty
            // object on first read, so bindings never see null. The setter can still store null,
            // and the next read then replaces it with a fresh object.
            get
            {
                if (_accountsOrders == null)
                {
                    _accountsOrders = new AccountsOrder();
                }
                return _accountsOrders;
            }
            set
            {
                _accountsOrders = value;
                RaisePropertyChanged("AccountsOrders");
            }
        }

        /// <summary>
        ///     账务信息项集合_所有可挂账项目列表
        /// </summary>
        public ObservableCollection<GoodsStoreClient> GoodsStoreList
        {
            get
            {
                if (_goodsStoreList == null)
                {
                    _goodsStoreList = new ObservableCollection<GoodsStoreClient>();
                }
                return _goodsStoreList;
            }
            set
            {
                _goodsStoreList = value;
                RaisePropertyChanged("GoodsStoreList");
            }
        }

        /// <summary>
        ///     商品库房集合
        /// </summary>
        public ObservableCollection<GoodsStoreClient> StoreList
        {
            get
            {
                if (_storeList == null)
                {
                    _storeList = new ObservableCollection<GoodsStoreClient>();
                }
                return _storeList;
            }
            set
            {
                _storeList = value;
                RaisePropertyChanged("StoreList");
            }
        }

        /// <summary>
        ///     已选择的账务信息项
        /// </summary>
        public GoodsStoreClient SelectGoods
        {
            get
            {
                if (_selectGoods == null)
                {
                    _selectGoods = new GoodsStoreClient();
                }
                return _selectGoods;
            }
            set
            {
                _selectGoods = value;
                RaisePropertyChanged("SelectGoods");
            }
        }

        /// <summary>
        ///     账务信息项集合_已挂账项目列表
        /// </summary>
        public ObservableCollection<Accounts> ThAccountsList
        {
            get
            {
                if (_thAccounts == null)
                {
                    _thAccounts = new ObservableCollection<Accounts>();
                }
                return _thAccounts;
            }
            set
            {
                _thAccounts = value;
                RaisePropertyChanged("ThAccountsList");
            }
        }

        /// <summary>
        /// Holds the line most recently passed to DeleteCommand or ExcuteQueryStoreNum. Both
        /// methods read the line through this property rather than through their argument.
        /// </summary>
        public Accounts SelectAccounts
        {
            get
            {
                if (_selectAccounts == null)
                {
                    _selectAccounts = new Accounts();
                }
                return _selectAccounts;
            }
            set
            {
                _selectAccounts = value;
                RaisePropertyChanged("SelectAccounts");
            }
        }

        /// <summary>
        ///     商品类别集合
        /// </summary>
        public ObservableCollection<WGoodsCategory> CategorieList
        {
            get
            {
                if (_categorieList == null)
                {
                    _categorieList = new ObservableCollection<WGoodsCategory>();
                }
                return _categorieList;
            }
            set
            {
                _categorieList = value;
                RaisePropertyChanged("CategorieList");
            }
        }

        /// <summary>
        ///     已选择的商品类别
        /// </summary>
        public WGoodsCategory SelectCategorie
        {
            get
            {
                if (_selectCategorie == null)
                {
                    _selectCategorie = new WGoodsCategory();
                }
                return _selectCategorie;
            }
            set
            {
                _selectCategorie = value;
                RaisePropertyChanged("SelectCategorie");
            }
        }

        /// <summary>
        ///     用于传递上个界面新增账单信息集合
        /// </summary>
        public ObservableCollection<Accounts> AddAccountsList
        {
            get
            {
                if (_addAccounts == null)
                {
                    _addAccounts = new ObservableCollection<Accounts>();
                }
                return _addAccounts;
            }
            set
            {
                _addAccounts = value;
                RaisePropertyChanged("AddAccountsList");
            }
        }

        /// <summary>
        ///     用于传递上个界面原账单信息集合
        /// </summary>
        public ObservableCollection<Accounts> GoodAccountsList
        {
            get
            {
                if (_good_Accountses == null)
                {
                    _good_Accountses = new ObservableCollection<Accounts>();
                }
                return _good_Accountses;
            }
            set
            {
                _good_Accountses = value;
                RaisePropertyChanged("GoodAccountsList");
            }
        }

        #endregion

        #region -------------------构造函数------------------

        public MinibarsVm(AccountsOrder accountsorder, ObservableCollection<Accounts> accountslist, string flag)
        {
            // This must be set before the background thread starts, because later commands read
            // the order number, room and archive number from it.
            AccountsOrders = accountsorder;
            // Resetting the static code here means every query made by this instance sends a null
            // warehouse code.
            _warehouseCode = null;
            //将已选择账务信息项赋值，如果是挂账界面进入赋值新挂账集合属性，如果是已有账务集合进入赋值挂账历史消费集合属性

            if (flag.Equals("1"))
            {
                AddAccountsList = accountslist;
            }
            else if (flag.Equals("2"))
            {
                GoodAccountsList = accountslist;
            }

            // First looks for a current order by order number. Only if none is found does it
            // search history orders, matching their check-in number against the same order number.
            var userOrders = UserConnect.SearchUOrder(new TUOrder {_order_no = accountsorder._order_no});
            if (userOrders.Count > 0)
            {
                orderType = userOrders.FirstOrDefault()._order_type;
            }
            else
            {
                var userHistoryOrders =
                    UserConnect.SearchUHistoryOrder(new TUHistoryOrder {_checkinno = accountsorder._order_no});
                if (userHistoryOrders.Count > 0)
                {
                    orderType = userHistoryOrders.FirstOrDefault()._order_type;
                }
            }
            //用一个线程加载数据

            var p = new Thread(ThreadLoading) {IsBackground = true};
            // Runs as a background thread, so it doesn't keep the process alive. The constructor
            // returns before the goods and category lists are filled.
            p.Start();
        }

        #endregion

        #region --------------------方法--------------------

        /// <summary>
        /// 异步数据加载
        /// </summary>
        private void ThreadLoading()
        {
            // Any failure during loading is only written to the console, so the screen is left
            // with whatever lists were set before the error.
            try
            {
                //查询所有可挂账货品信息
                GoodsStoreList =
                    WareHouseConnect.QueryWGoodsStore(new TWGoodsStore
                    {
                        _mini_sale = 1,
                        _warehouse_code = _warehouseCode,
                        is_minibar_warehouse = 1
                    });

                //查询所有货品类别
                CategorieList = WareHouseConnect.SearchWGoodsCategory(new TWGoodsCategory());

                // The insert is marshalled to the UI thread with Dispatcher.Invoke. It adds a
                // sentinel category with code "0" at the top, and the query methods read this
                // title as "no category filter".
                Application.Current.Dispatcher.Invoke(delegate { CategorieList.Insert(0, new WGoodsCategory {_cate_code = "0", _cate_title = "全部类别"}); });

                // Selects the sentinel so that the initial list and the selected category agree.
                // Both show all minibar goods.
                if (CategorieList != null && CategorieList.Count > 0) //加载完数据后划选“全部类别”
                {
                    SelectCategorie =
                        CategorieList.FirstOrDefault(
                            x => x._cate_title == "全部类别");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }


        /// <summary>
        /// 商品种类选择事件
        /// </summary>
        /// <param name="item">The item.</param>
        public void QueryBySelectCategorie(WGoodsCategory item)
        {
            // The bound list is emptied first. If the query below throws, the view is left showing
            // an empty list rather than stale rows.
            GoodsStoreList.Clear();
            try
            {
                GoodsStoreList = new ObservableCollection<GoodsStoreClient>();
                var model = new TWGoodsStore
                {
                    _mini_sale = 1,
                    _warehouse_code = _warehouseCode,
                    is_minibar_warehouse = 1
                };
                // The sentinel title sends no category filter. Any other category filters the
                // goods by its title, not by its code.
                if (item._cate_title != "全部类别")
                {
                    model._categorie = item._cate_title;
                }

                GoodsStoreList = WareHouseConnect.QueryWGoodsStore(model);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Filters by the currently selected category and by a spelling text. A null or whitespace
        /// text adds no spelling filter, so it returns the same rows as QueryBySelectCategorie for
        /// that category.
        /// </summary>
        public void QueryByGoodsTitleSpell(string item)
        {
            GoodsStoreList.Clear();
            try
            {
                GoodsStoreList = new ObservableCollection<GoodsStoreClient>();
                var model = new TWGoodsStore
                {
                    _mini_sale = 1,
                    _warehouse_code = _warehouseCode,
                    is_minibar_warehouse = 1
                };
                if (SelectCategorie._cate_title != "全部类别")
                {
                    model._categorie = SelectCategorie._cate_title;
                }
                // Only a non-blank text sets the spelling condition on the query model.
                if (!string.IsNullOrWhiteSpace(item))
                {
                    model._where_goods_title_spell = item;
                }
                GoodsStoreList = WareHouseConnect.QueryWGoodsStore(model);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        ///     在界面主要信息里添加账务信息项
        /// </summary>
        /// <param name="obj">The object.</param>
        /// 是否判断某个货品的选择数量的库存不足
        public void AddCommand(GoodsStoreClient obj)
        {
            // The stock query is for this one goods code. Only the first returned row is used for
            // the stock and negative-sale checks.
            SelectGoods = obj;

            StoreList.Clear();
            StoreList = new ObservableCollection<GoodsStoreClient>();
            var model = new TWGoodsStore
            {
                _goods_code = SelectGoods._goods_code,
                _mini_sale = 1,
                _warehouse_code = _warehouseCode,
                is_minibar_warehouse = 1
            };
            try
            {
                //查询某个商品加可挂账库房商品列表
                StoreList = WareHouseConnect.QueryWGoodsStore(model);
                //获取同产品编码的商品数量
                var accounts = ThAccountsList.FirstOrDefault(x => x.GoodCode == SelectGoods._goods_code);
                
                int goodsnum = accounts != null ? accounts._num.Value : 0;

                //如果库存信息中有此商品，如果账务库中此商品数量+1大于库存产品数量,并且可以做负数销售，怎提示库存不足
                if (StoreList != null && StoreList.Count > 0)
                {
                    // Blocks the addition when one more unit would exceed stock, unless
                    // _sale_byzero is non-zero. Example: stock 3 and an existing line of 3 gives 3
                    // < 4 with _sale_byzero 0, so the message is shown and nothing is added. When
                    // the stock query returns no rows, the whole block is skipped and nothing is
                    // added or shown.
                    if (StoreList[0].GoodsStoreNum < goodsnum + 1 && StoreList[0]._sale_byzero == 0)
                    {
                        CustomShowMessage.ShowMessageEventHandler showMessage = CustomShowMessage.ShowMessage;

                        showMessage(null, new EventHandlerArgs { Message = "库存不足!" });
                        return;
                    }

                    //设置price默认价格
                    decimal? price = (decimal?) SelectGoods._mini_price;
                    //设置数量
                    int? bushnum = 1;
                    string memo = "";
                    // The custom price dialog opens when both the minibar price and the staff
                    // price are 0, or when _mini_price_consult is 1. Otherwise a non-zero staff
                    // price leads to the Yes/No prompt below. If neither case applies, the
                    // defaults are the minibar price, quantity 1 and an empty memo.
                    if ((price == 0 && SelectGoods._mini_in_price == 0) || SelectGoods._mini_price_consult == 1)
                    {
                        //弹出自定义价格窗口
                        try
                        {
                            var customGoodsWindow = new CustomGoodsWindow(SelectGoods);
                            customGoodsWindow.ShowDialog();
                            // Cancelling the dialog ends the command without adding anything.
                            // Confirming takes the price, quantity and memo the dialog wrote onto
                            // the goods object, and a missing custom price becomes 0.
                            if (customGoodsWindow.isTrue)
                            {
                                price = SelectGoods.CustomPrice.HasValue ? SelectGoods.CustomPrice.Value : 0;
                                bushnum = SelectGoods.CustomNum;
                                memo = SelectGoods.CustomMemo;
                            }
                            else
                            {
                                return;
                            }
                        }
                        catch (Exception e)
                        {
                            // If the dialog throws, a generic error is shown and execution goes on
                            // with the default price, quantity 1 and empty memo.
                            Console.WriteLine(e.Message);
                            CustomShowMessage.ShowMessageEventHandler showMessage = CustomShowMessage.ShowMessage;

                            showMessage(null, new EventHandlerArgs { Message = Constants.EXCEPTION });
                        }
                    }
                    else if (SelectGoods._mini_in_price != 0)
                    {
                        //如果事先定义了员工商品的价格，提示是否使用，如果不使用则用商品的销售价取消则不做任何处理
                        {
                            var result =
                                MessageBox.Show(
                                    "检查到商品【" + SelectGoods.GoodsName + "】设置了员工价，是否使用员工价？\n【是】单价为员工价；\n【否】单价为销售价。",
                                    @"提示", MessageBoxButton.YesNo);
                            // Yes uses the staff price. No keeps the minibar sale price, and in
                            // both cases the line is still added.
                            if (result == MessageBoxResult.Yes)
                            {
                                price = (decimal?) SelectGoods._mini_in_price;
                            }
                        }
                    }

                    try
                    {
                        // The amount is price times quantity, rounded to two decimals and stored
                        // as a float. Example: price 12.5 and quantity 3 give 37.5.
                        // _payment_method carries the goods code, and the warehouse code copies
                        // the shared static value.
                        var addaccount = new Accounts
                        {
                            _no = AccountsOrders._order_no,
                            _room_code = AccountsOrders._room_code,
                            _room_no = AccountsOrders._room_no,
                            GoodCode = SelectGoods._goods_code,
                            GoodTitle = SelectGoods.GoodsName,
                            Price = price,
                            _num = bushnum,
                            _money = (float?)Math.Round(price.HasValue && bushnum.HasValue ? price.Value * bushnum.Value : Convert.ToDecimal(0), 2),
                            _creater = Common.User.GetUser()._user_id,
                            _business_type = SelectGoods._sale_size,
                            _business_detail = SelectGoods.GoodsName,
                            _payment_method = SelectGoods._goods_code,
                            _warehousecode = _warehouseCode,
                            _remark = memo
                        };


                        //查询如果是在要集合里面有这个账单项则只作数量+1和计算，如果没有则添加此项
                        if (accounts != null && accounts.Price == price && (accounts._remark ?? "") == (memo ?? ""))
                        {
                            // Merging needs the same price and the same memo, with null memos
                            // compared as "". Example: an existing line of 2 at price 5 plus 1
                            // becomes 3 with amount 15. A different price or memo inserts a
                            // separate line at the top instead.
                            accounts._num += bushnum ?? 0;
                            accounts._money = accounts._num * Convert.ToSingle(accounts.Price);
                        }
                        else
                        {
                            // New lines go to index 0, so the most recently added item appears
                            // first.
                            ThAccountsList.Insert(0, addaccount);
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        ///     在界面下侧删除账务信息
        /// </summary>
        /// <param name="obj">The object.</param>
        public void DeleteCommand(Accounts obj)
        {
            // Remove does nothing when the line isn't in the list. Pending lines exist only in
            // memory until TallyProcess runs.
            SelectAccounts = obj;
            try
            {
                ThAccountsList.Remove(SelectAccounts);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }


        /// <summary>
        /// 查询商品库存
        /// </summary>
        /// <returns></returns>
        public bool ExcuteQueryStoreNum(Accounts obj)
        {
            bool result = false;

            SelectAccounts = obj;
            StoreList.Clear();
            StoreList = new ObservableCollection<GoodsStoreClient>();
            var model = new TWGoodsStore
            {
                _goods_code = SelectAccounts.GoodCode,
                _mini_sale = 1,
                _warehouse_code = _warehouseCode,
                is_minibar_warehouse = 1
            };
            try
            {
                //查询某个商品加可挂账库房商品列表
                StoreList = WareHouseConnect.QueryWGoodsStore(model);
                //如果库存信息中有此商品，如果账务库中此商品数量大于库存产品数量,并且可以做负数销售，怎提示库存不足
                if (StoreList != null && StoreList.Count > 0)
                {
                    // Unlike AddCommand, this compares stock with the line's current quantity, not
                    // with the quantity plus one. Example: stock 5 and a quantity of 6 with
                    // _sale_byzero 0 shows the message and returns false.
                    if (StoreList[0].GoodsStoreNum < SelectAccounts._num && StoreList[0]._sale_byzero == 0)
                    {
                        CustomShowMessage.ShowMessageEventHandler showMessage = CustomShowMessage.ShowMessage;

                        showMessage(null, new EventHandlerArgs { Message = "库存不足!" });
                        result = false;
                    }
                    else
                    {
                        result = true;
                    }
                }
                // The amount is recomputed whether the check passed or not. Example: quantity 4 at
                // price 2.5 gives 10. Unlike AddCommand, this amount is not rounded.
                SelectAccounts._money = (float?)(SelectAccounts._num * SelectAccounts.Price);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return result;
        }


        /// <summary>
        ///     当界面显示的账务信息项确定提交时，InsertTHAccounts数据库进行插入
        /// </summary>
        public bool ExcuteStoreOk()
        {
            // Collects one shortage line per goods while still totalling every line. The result is
            // true only when no shortage was found.
            var message = "";
            // The deposit total is rebuilt from zero on each call, so running this check
            // repeatedly does not double-count.
            AccountsOrders.DepositMoney = 0f;
            foreach (var item in ThAccountsList)
            {
                StoreList.Clear();
                StoreList = new ObservableCollection<GoodsStoreClient>();
                var model = new TWGoodsStore
                {
                    _goods_code = item.GoodCode,
                    _mini_sale = 1,
                    _warehouse_code = _warehouseCode,
                    is_minibar_warehouse = 1
                };

                try
                {
                    //查询某个商品加可挂账库房商品列表
                    StoreList = WareHouseConnect.QueryWGoodsStore(model);
                    //如果库存信息中有此商品，如果账务库中此商品数量大于库存产品数量,并且可以做负数销售，怎提示库存不足
                    if (StoreList != null && StoreList.Count > 0)
                    {
                        // The same stock rule as ExcuteQueryStoreNum, but here a shortage is only
                        // appended to the message for the final report.
                        if (StoreList[0].GoodsStoreNum < item._num && StoreList[0]._sale_byzero == 0)
                        {
                            message = message + "\n 商品【" + item.GoodTitle + @"】库存：" + Convert.ToString(StoreList[0].GoodsStoreNum);
                        }
                    }
                    //把费用总和赋给AccountsOrders的DepositMoney
                    AccountsOrders.DepositMoney =
                        (float?)
                            Math.Round((double)(AccountsOrders.DepositMoney + item._money ?? 0f),
                                2);
                    // PayDeposit is kept equal to the running total after each line. Example:
                    // lines of 10 and 15.5 leave both fields at 25.5.
                    AccountsOrders.PayDeposit = AccountsOrders.DepositMoney;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
            // An empty message means every line passed. Otherwise the shortages are shown after
            // the Constants.ERROR6 prefix.
            if (string.IsNullOrWhiteSpace(message))
            {
                return true;
            }
            CustomShowMessage.ShowMessageEventHandler showMessage = CustomShowMessage.ShowMessage;

            showMessage(null, new EventHandlerArgs {Message = Constants.ERROR6 + message});
            return false;

        }

        /// <summary>
        ///     保存账务消息项
        /// </summary>
        public bool TallyProcess(string flag)
        {
            // The method returns true only when this value equals Constants.SUCCESS, or early for
            // flags "1" and "2".
            var messageString = ""; //保存调用后台保存方法的回传信息
            try
            {
                //获取账单序号
                var shiftNo = HotelConnect.SearchHShiftNo();
                // Filled only on the saving path, with flags other than "1" and "2". It is sent to
                // the server in one call after the loop.
                var thaccounts = new ObservableCollection<THAccounts>();
                //将登账主界面上的登账项目（集合THAccounts对象）保存在要保存的账务集合中
                foreach (var item in ThAccountsList)
                {
                    //如果是用户编辑账单，则不更新数据库，只将新增账务项加入AddAccountsList

                    if (flag.Equals("1"))
                    {
                        // Each copy is inserted at index 0 while ThAccountsList is walked in
                        // order, so the copies end up reversed. Example: pending lines A then B
                        // leave the caller's list starting B, A. Every copy gets the fixed
                        // business name and the shift number.
                        AddAccountsList
                            .Insert(0, new Accounts
                            {
                                _money = item._money,
                                _no = AccountsOrders._order_no,
                                _num = item._num,
                                _room_no = AccountsOrders._room_no,
                                _warehousecode = item._warehousecode,
                                _business_type = item._business_type,
                                _business_detail = item._business_detail,
                                _class_no = shiftNo,
                                _archives_no = AccountsOrders._archives_no,
                                _remark = item._remark,
                                _payment_method = item._payment_method,
                                _creater = item._creater,
                                BusinessName = "客房吧",
                                PayName = item.GoodTitle,
                                _room_code=AccountsOrders._room_code
                            });
                    }
                        //如果是历史消费界面过来的新增账单，则只更新页面所对应的账户集合，不更新数据库
                        
                    else if (flag.Equals("2"))
                    {
                        // Same copy as for flag "1", but it goes into the list passed from the
                        // history-consumption screen.
                        GoodAccountsList
                            .Insert(0, new Accounts
                            {
                                _money = item._money,
                                _num = item._num,
                                _no = AccountsOrders._order_no,
                                _room_no = AccountsOrders._room_no,
                                _warehousecode = item._warehousecode,
                                _business_type = item._business_type,
                                _business_detail = item._business_detail,
                                _remark = item._remark,
                                _class_no = shiftNo,
                                _archives_no = AccountsOrders._archives_no,
                                _payment_method = item._payment_method,
                                _creater = item._creater,
                                BusinessName = "客房吧",
                                PayName = item.GoodTitle,
                                _room_code=AccountsOrders._room_code
                            });
                    }
                    else
                    {
                        // The saved record takes the order number and room number from the pending
                        // line but the room code and archive number from the order.
                        var model = new THAccounts
                        {
                            _no = item._no,
                            _room_no = item._room_no,
                            _num = item._num,
                            _money = item._money,
                            _class_no = shiftNo,
                            _archives_no = AccountsOrders._archives_no,
                            _creater = item._creater,
                            _remark = item._remark,
                            _business_type = item._business_type,
                            _business_detail = item._business_detail,
                            _warehousecode = item._warehousecode,
                            _room_code = AccountsOrders._room_code,
                            _payment_method = item._payment_method
                        };



                        thaccounts.Add(model);
                    }

                    //消账单总金额中加上一笔登账的金额值
   
                        if (AccountsOrders.Zsk == null)
                        {
                            // The order totals are updated on every path, including flags "1" and
                            // "2", so the caller's order object reflects the new charges even when
                            // nothing is saved.
                            AccountsOrders.Zsk = 0;
                        }
                        AccountsOrders.Zxf = AccountsOrders.Zxf == null ? 0 : AccountsOrders.Zxf;
                        AccountsOrders.Zxf = AccountsOrders.Zxf + item._money;
                        // The balance is received minus consumed minus Totalys, rounded to two
                        // decimals, with each missing value read as 0. Example: Zsk 500, a prior
                        // Zxf of 100, a line of 30 and no Totalys give Zxf 130 and Ye 370.
                        AccountsOrders.Ye =
                            (float?)
                                Math.Round((AccountsOrders.Zsk.HasValue ? (float) AccountsOrders.Zsk : 0) -
                                                                         (AccountsOrders.Zxf.HasValue
                                                                             ? (float)AccountsOrders.Zxf
                                                                             : 0) -
                                                                         (AccountsOrders.Totalys.HasValue
                                                                             ? (float)AccountsOrders.Totalys
                                                                             : 0), 2);
                    
                }
                if (flag.Equals("1") || flag.Equals("2"))
                {
                    // Both copy-only paths return here, before the save and before
                    // IsVerifyPassword is set.
                    return true;
                }
                //保存账务信息项集合
                messageString = HotelConnect.SaveMinibarHAccounts(thaccounts);

                CustomShowMessage.ShowMessageEventHandler showMessage = CustomShowMessage.ShowMessage;

                // The server's reply is shown whatever it says, whether success or an error text.
                showMessage(null, new EventHandlerArgs { Message = messageString });
            }
            catch (Exception e)
            {
                CustomShowMessage.ShowMessageEventHandler showMessage = CustomShowMessage.ShowMessage;

                // On an exception, messageString keeps its initial value. That value is then
                // compared with Constants.SUCCESS below.
                showMessage(null, new EventHandlerArgs {Message = e.Message});
            }

                // IsVerifyPassword is set only on the saving path, from whether the reply matched
                // Constants.SUCCESS.
                AccountsOrders.IsVerifyPassword = messageString.Equals(Constants.SUCCESS);
           
            return messageString.Equals(Constants.SUCCESS);
        }

        #endregion
    }
}
