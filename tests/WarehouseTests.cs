using System;
using System.Linq;
using DepotManagement.ViewModels;
using Model.HotelService;
using Model.WWarehouseService;
using Xunit;
using WareHouseConnect = Model.WareHouseConnect;

namespace Hotel.Tests
{
    // Warehouse goods in and out (depot management 005): goods with opening stock, a goods-in, a goods-out.
    [Collection("Server")]
    public class WarehouseTests
    {
        /// <summary>
        /// The server fixture is injected so the server is up before any test here runs.
        /// </summary>
        public WarehouseTests(ServerFixture server)
        {
        }

        static double? Stock(string goodsCode, string warehouseCode)
        {
            // SingleOrDefault throws if a goods has more than one store row in a warehouse. The
            // tests therefore rely on one row per goods and warehouse.
            var row = WareHouseConnect.QueryWGoodsStore(new TWGoodsStore { _goods_code = goodsCode, _warehouse_code = warehouseCode }).SingleOrDefault();
            // Null means no store row at all, which is distinct from a row holding 0.
            return row == null ? null : row.GoodsStoreNum;
        }

        // as AddWareHouseViewModel and AddProductViewModel: a warehouse, then goods with its opening stock
        internal static string NewGoods(string warehouseCode, double openingNum)
        {
            // A fresh serial per goods keeps tests apart on the shared server. The code is also
            // put into the title, because a second goods of the same title is refused.
            string goodsCode = WareHouseConnect.GetSerialNo("WHP");
            var goods = new TWGoods { _goods_code = goodsCode, _goods_title = "矿泉水" + goodsCode, _sale = 1, _mini_sale = 1, _sale_byzero = 0, _stop = 1, _ref_price = 3, _mini_in_price = 1 };
            var detail = new TWGoodsInDetail { _goods_code = goodsCode, _goods_num = openingNum, _warehouse_code = warehouseCode, _in_price = 1 };
            // The account's price equals the opening quantity because each unit is entered at
            // _in_price 1. The same rule gives 5 for 5 units and 7 for 2 + 5 units further down.
            Assert.Equal("1", WareHouseConnect.SaveWGoods_in(goods, new TWGoodsIn(), new[] { detail }, new TWUnitAccount { _price = (float)openingNum }));
            return goodsCode;
        }

        /// <summary>
        /// _temp 1 marks the minibar's 临时仓库, and ordinary warehouses keep the default 0.
        /// </summary>
        internal static string NewWarehouse(int temp = 0)
        {
            string code = WareHouseConnect.GetSerialNo("WCK");
            Assert.Equal("成功", WareHouseConnect.UpdateorAddWWarehouse(new TWWarehouse { _warehouse_code = code, _warehouse_title = "仓库" + code, _stop = 0, _temp = temp }));
            return code;
        }

        // the 客房吧's warehouse: the hotel's one 临时仓库 (temp 1), made if there is none yet
        internal static string MinibarWarehouse()
        {
            // This throws if there is more than one warehouse with _temp 1. If there is none, one
            // is created, so later calls get the same code.
            return WareHouseConnect.SearchWWarehouse(new TWWarehouse { _temp = 1 }, "1").Select(w => w._warehouse_code).SingleOrDefault() ?? NewWarehouse(1);
        }

        // 库存管理 as DepotManagementModule opens it (the container makes ProductMaintenanceViewModel): a category saved under
        // 全部分类 as the tree's save sends it, then the screen opens with it there and the tree's add puts a new row under it
        [Fact]
        public void GoodsCategoryTreeOpensWithTheCategoriesUnderAll()
        {
            // The title carries the ticks so repeated runs do not clash. Parent "0" is what places
            // the category under 全部分类.
            var category = new TWGoodsCategory { _cate_code = WareHouseConnect.GetSerialNo("WFL"), _cate_title = "饮料" + DateTime.Now.Ticks, _first_letter = "YL", _isChanged = false, _isDeleted = false, _parent_cate_code = "0" };
            Assert.Equal("1", WareHouseConnect.UpdateorAddWGoodsCategory(category));

            var vm = new ProductMaintenanceViewModel();
            // The tree has exactly one root.
            var all = vm.outputList.Single();
            Assert.Equal("全部分类", all._cate_title);
            Assert.Contains(all.TwGoodsCategories, c => c._cate_code == category._cate_code && c._cate_title == category._cate_title);
            var drinks = all.TwGoodsCategories.First(c => c._cate_code == category._cate_code);
            vm.AddTreeViewItemHandle(drinks);
            // The added row is flagged as new, and its parent code is the node it was added under.
            Assert.True(drinks.TwGoodsCategories.Single().IsAddFlag);
            Assert.Equal(category._cate_code, drinks.TwGoodsCategories.Single()._parent_cate_code);
        }

        [Fact]
        public void GoodsWithOpeningStockAndAGoodsInRaiseTheStock()
        {
            string warehouse = NewWarehouse();
            string goodsCode = NewGoods(warehouse, 10);
            Assert.Equal(10d, Stock(goodsCode, warehouse));
            // goods of the same title are refused
            Assert.Equal("2", WareHouseConnect.SaveWGoods_in(new TWGoods { _goods_code = "X" + goodsCode, _goods_title = "矿泉水" + goodsCode, _stop = 1 }, new TWGoodsIn(), new TWGoodsInDetail[0], new TWUnitAccount()));

            string inCode = WareHouseConnect.GetSerialNo("WRKD");
            var goodsIn = new TWGoodsIn { _in_code = inCode, _in_time = DateTime.Now, _in_type = "1", _rebate = 100, _in_money = 10, _warehouse_code = warehouse, _creater = "admin" };
            var detail = new TWGoodsInDetail { _in_code = inCode, _goods_code = goodsCode, _goods_num = 5, _in_price = 2, _warehouse_code = warehouse };
            Assert.True(WareHouseConnect.SaveWGoodsIn(goodsIn, new[] { detail }, new TWUnitAccount { _code = inCode, _business_type = "4", _price = 0 }));

            // The goods-in adds 5 to the opening 10, giving 15.
            Assert.Equal(15d, Stock(goodsCode, warehouse));
            var sheet = WareHouseConnect.QueryWGoodsIn(new TWGoodsIn { _in_code = inCode }).Single();
            Assert.Equal(inCode, sheet.InCode);
            Assert.Equal("仓库" + warehouse, sheet.WarehouseName);
        }

        [Fact]
        public void GoodsOutLowersTheStockAndMoreThanTheStockIsRefused()
        {
            string warehouse = NewWarehouse();
            string goodsCode = NewGoods(warehouse, 10);

            // the 出库 window (CheckStoreDeatilVm): the goods typed into a row and picked from its list
            var window = new CheckStoreDeatilVm();
            // The warehouse is chosen and the name typed before TwGoodsList is read, in the order
            // a user fills the row. Single then expects exactly this goods in the list.
            window.SelectTwWarehouse = window.TwWarehouses.First(w => w._warehouse_code == warehouse);
            window.CuttentGoods = window.LossOverDetailList[0];
            window.CuttentGoods.GoodsName = "矿泉水" + goodsCode;
            window.SelectWoods(window.TwGoodsList.Single(g => g._goods_code == goodsCode));
            string outCode = window.LossOverClient.OutCode;
            var goodsOut = new TWGoodsOut { _out_code = outCode, _out_time = DateTime.Now, _out_type = "1", _out_price = 4, _out_warehouse_code = warehouse, _operator = "admin" };
            var detail = new TWGoodsOutDetail { _out_code = outCode, _goods_code = window.CuttentGoods._goods_code, _out_num = 4, _out_price = window.CuttentGoods._in_price };
            Assert.True(WareHouseConnect.SaveWGoodsOut(goodsOut, new[] { detail }, new TWUnitAccount { _price = 0 }));
            // The goods-out takes 4 of the 10.
            Assert.Equal(6d, Stock(goodsCode, warehouse));

            string overCode = WareHouseConnect.GetSerialNo("WRKD");
            var over = new TWGoodsOut { _out_code = overCode, _out_time = DateTime.Now, _out_type = "1", _out_warehouse_code = warehouse };
            // The request is for 7 when 6 are held. It must throw, and the stock check afterwards
            // shows nothing was taken.
            Assert.ThrowsAny<Exception>(() => WareHouseConnect.SaveWGoodsOut(over, new[] { new TWGoodsOutDetail { _out_code = overCode, _goods_code = goodsCode, _out_num = 7 } }, null));
            Assert.Equal(6d, Stock(goodsCode, warehouse));
        }

        // as the goods-out, loss and allot windows look up goods ("1": in use) and the supplier screen its suppliers
        [Fact]
        public void LookUpsFindTheSupplierByCodeAndTheGoodsInUse()
        {
            string supplierCode = WareHouseConnect.GetSerialNo("WGYS");
            Assert.Equal("1", WareHouseConnect.UpdateorAddWSupplier(new TWSupplier { _supplier_code = supplierCode, _supplier_title = "供应商" + supplierCode, _stop = 1 }, new TWSupplierSchedule { _supplier_code = supplierCode, _initial_balance = 0, _create_time = DateTime.Now }));
            // The same supplier is found with both "0" and "1" as the second argument.
            Assert.Equal(supplierCode, WareHouseConnect.SearchWSupplier(new TWSupplier { _supplier_code = supplierCode }, "0").Single()._supplier_code);
            Assert.Equal(supplierCode, WareHouseConnect.SearchWSupplier(new TWSupplier { _supplier_code = supplierCode }, "1").Single()._supplier_code);

            string warehouse = NewWarehouse();
            string goodsCode = NewGoods(warehouse, 10);
            Assert.Single(WareHouseConnect.SearchWGoods(new TWGoods { _goods_code = goodsCode }, "1"));
            Assert.Contains(WareHouseConnect.SelectTWGoodsStore(new TWGoods { _goods_code = goodsCode, _warehouse_Code = warehouse }, "1"), g => g._goods_code == goodsCode);

            // the sales and profit statistics (SalesStatisticsReportVm, ProfitStatisticsReportVm) ask for the sales of a period, with the goods' names
            Assert.True(Model.ServiceConnect.ServiceChannel.Call<IWSaleService, bool>("WWarehouseService", c => c.SaveWSale(new TWSale { _goods_code = goodsCode, _num = 2, _price = 3, _sale_time = DateTime.Now, _warehouse_code = warehouse })));
            // The range runs from today to tomorrow, so a sale stamped now falls inside it.
            var sale = WareHouseConnect.SearchWSale(new TWSale { _warehouse_code = warehouse, _where_begintime = DateTime.Today, _where_endtime = DateTime.Today.AddDays(1) }).Single();
            Assert.Equal(goodsCode, sale._goods_code);
            Assert.Equal("矿泉水" + goodsCode, sale._goods_title);
        }

        // 银行账户 as DepotManagementModule opens it: a bank and a cash account saved as AddBankAccountViewModel.ExecSave saves
        // them (its save and AddSupplierViewModel can't run on Mono: they name WPF windows and types), listed by the screen,
        // which stops one; PaymentWindow's view-model offers the accounts in use
        [Fact]
        public void BankAndCashAccountsAreListedAndAStoppedOneIsNotOffered()
        {
            // Both accounts take serials from the same prefix. The ticks keep the account name
            // unique between runs.
            string name = "账户" + DateTime.Now.Ticks, bank = WareHouseConnect.GetSerialNo("ZHH"), cash = WareHouseConnect.GetSerialNo("ZHH");
            Assert.Equal("1", WareHouseConnect.UpdateAndSaveHBankAccount(new THBankAccount { _account_name = name, _bank = "工商银行", _account_no = "6222", _state = 1, _bank_code = bank, _is_cash_account = 0 }, new TWUnitAccount { _code = bank, _price = 0, _supplier_code = bank, _business_type = "0" }));
            Assert.Equal("1", WareHouseConnect.UpdateAndSaveHBankAccount(new THBankAccount { _account_name = name + "现金", _bank = "", _account_no = "", _state = 1, _bank_code = cash, _is_cash_account = 1 }, new TWUnitAccount { _code = cash, _price = 0, _supplier_code = cash, _business_type = "0" }));

            var screen = new AccountMaintenanceViewModel();
            Assert.Equal("工商银行", screen.HBankAccountList.Single(a => a._bank_code == bank)._bank);
            // Stopping the cash account sets its _state to 0, and PaymentViewModel then leaves it
            // out. The bank account, still at 1, is offered.
            screen.StopCommand.Execute(screen.HBankAccountList.Single(a => a._bank_code == cash));
            // The cast makes both sides short, matching _state.
            Assert.Equal((short)0, screen.HBankAccountList.Single(a => a._bank_code == cash)._state);
            var offered = new PaymentViewModel().TwBank;
            Assert.Contains(offered, a => a._bank_code == bank);
            Assert.DoesNotContain(offered, a => a._bank_code == cash);
        }

        // 供应商 as DepotManagementModule opens it: two suppliers saved as AddSupplierViewModel saves them (a second of the same
        // name is refused), then 付款 and 退款 with PaymentWindow's and RefundWindow's view-models' lists and calls, seen in 往来账务
        // and 应付欠款
        [Fact]
        public void SupplierAddedAndPaidShowsInCurrentAccountsAndPayables()
        {
            string title = "供应商" + DateTime.Now.Ticks;
            var saved = new[] { title, title + "B", title }.Select(name =>
            {
                string code = WareHouseConnect.GetSerialNo("WGYS");
                return WareHouseConnect.UpdateorAddWSupplier(new TWSupplier { _supplier_code = code, _supplier_title = name, _stop = 1 }, new TWSupplierSchedule { _supplier_code = code, _initial_balance = -50, _create_time = DateTime.Now });
            }).ToArray();
            // Only the third save repeats a title, so only it is refused. The "B" name is
            // accepted.
            Assert.Equal(new[] { "1", "1", Common.Constants.ERROR2 }, saved);
            var supplier = new SupplierMaintenanceViewModel().SuppliersList.Single(s => s._supplier_title == title);
            Assert.Contains(new SupplierMaintenanceViewModel().SuppliersList, s => s._supplier_title == title + "B");

            var pay = new PaymentViewModel();
            // Business type "4" is listed as 付款 and "5" as 退款. The payables row sums them as _fk
            // 100 and _tk 30.
            Assert.True(WareHouseConnect.SaveUnitAccount(new TWUnitAccount { _supplier_code = pay.SupplierList.Single(s => s._supplier_code == supplier._supplier_code)._supplier_code, _price = 100, _business_type = "4", _bank_code = pay.SelectTwBank._bank_code }));
            var refund = new RefundViewModel();
            Assert.True(WareHouseConnect.SaveUnitAccount(new TWUnitAccount { _supplier_code = refund.SupplierList.Single(s => s._supplier_code == supplier._supplier_code)._supplier_code, _price = 30, _bank_code = refund.SelectTwBank._bank_code, _business_type = "5" }));

            // The lists cover every supplier, so they are filtered to this one before asserting.
            var accounts = new CurrentAccountDetailViewModel().CurrentAccountList.Where(a => a._supplier_code == supplier._supplier_code).ToList();
            Assert.Contains(accounts, a => a._business_type == "付款" && a._price == 100);
            Assert.Contains(accounts, a => a._business_type == "退款" && a._price == 30);
            var payable = new OutstandingPayablesReportVm().WopayList.Single(p => p._supplier_code == supplier._supplier_code);
            Assert.Equal(100d, payable._fk);
            Assert.Equal(30d, payable._tk);
        }

        // 入库 as DepotManagementModule shows it (PutInStockViewModel) and the goods-in window it opens (PutInGoodsView makes
        // PutInGoodsViewModel): each row finds its goods by the name typed (a name of no goods offers none) and the picked goods
        // fill it; the sheet saved as the window saves it is found on the screen with its two goods lines (the windows' own save
        // names its window type, which Mono cannot load, so here and below the test sends what that save sends)
        [Fact]
        public void GoodsInOfTwoItemsShowsOnThePutInScreenWithItsGoods()
        {
            string warehouse = NewWarehouse();
            string g1 = NewGoods(warehouse, 10), g2 = NewGoods(warehouse, 10);
            var window = new PutInGoodsViewModel();
            window.SelectTwWarehouse = window.TwWarehouses.First(w => w._warehouse_code == warehouse);
            // A name that matches no goods must leave the picker closed.
            window.DetailList[0].GoodsName = "无此货品" + g1;
            Assert.False(window.IsOpenPop);
            window.AddRowCommand.Execute(null);
            foreach (var row in window.DetailList)
            {
                // Row 0 is the one the window opens with, and the row added by AddRowCommand takes
                // g2.
                string goods = row == window.DetailList[0] ? g1 : g2;
                row.GoodsName = "矿泉水" + goods;
                window.OkCommand.Execute(window.TwGoodsList.Single(g => g._goods_code == goods));
                row._goods_num = 3;
            }
            Assert.Equal(new[] { g1, g2 }, window.DetailList.Select(r => r._goods_code));

            string inCode = WareHouseConnect.GetSerialNo("WRKD");
            // InMoney works the sheet's money out from the rows and the rebate, as the window's
            // save does.
            var goodsIn = new TWGoodsIn { _in_code = inCode, _in_time = DateTime.Now, _in_type = "1", _rebate = window.Rebate, _in_money = PutInGoodsViewModel.InMoney(window.DetailList, window.Rebate), _warehouse_code = warehouse, _creater = "admin" };
            Assert.True(WareHouseConnect.SaveWGoodsIn(goodsIn, window.DetailList.Select(r => new TWGoodsInDetail { _in_code = inCode, _goods_code = r._goods_code, _goods_num = r._goods_num, _in_price = r._in_price, _warehouse_code = warehouse }), new TWUnitAccount { _code = inCode, _business_type = "4", _price = 0 }));
            // g2's stock is 10 + 3 = 13.
            Assert.Equal(13d, Stock(g2, warehouse));

            var screen = new PutInStockViewModel();
            screen.SearchText = inCode;
            screen.SelectPutInSerialNo = screen.PutInSerialNoList.Single();
            // "3 1" is 3 units at NewGoods' in price of 1. The lines are sorted because the
            // screen's order is not asserted.
            Assert.Equal(new[] { "矿泉水" + g1 + " 3 1", "矿泉水" + g2 + " 3 1" }, screen.TwPutInDetailList.Select(d => d.goods_title + " " + d.goods_num + " " + d.in_price).OrderBy(d => d));
        }

        // 调拨 (AllotViewModel) and its window (AllotDetail makes AllotDetailViewModel): two goods picked by name move from one
        // warehouse to the other, and the screen lists the transfer with both warehouses and shows its goods
        [Fact]
        public void TransferOfTwoItemsMovesTheStockAndShowsOnTheAllotScreen()
        {
            string from = NewWarehouse(), to = NewWarehouse();
            string g1 = NewGoods(from, 10), g2 = NewGoods(from, 10);
            var window = new AllotDetailViewModel();
            window.SelectTwWarehouse = window.TwWarehouses.First(w => w._warehouse_code == from);
            window.SelectTwInWarehouse = window.TwInWarehouses.First(w => w._warehouse_code == to);
            foreach (string goods in new[] { g1, g2 })
            {
                window.CuttentGoods = window.AllotDetailList[goods == g1 ? 0 : 1];
                window.CuttentGoods.GoodsName = "矿泉水" + goods;
                window.OkCommand.Execute(window.TwGoodsList.Single(g => g._goods_code == goods));
            }
            // Only the second row's quantity is changed. The first keeps what OkCommand put there.
            window.AllotDetailList[1]._goods_num = 4;

            var allot = window.AllotClient;
            Assert.Equal("成功", WareHouseConnect.SaveWStoreAllot(new TWStoreAllot { _allot_code = allot._allot_code, _allot_time = allot._allot_time, _out_ware_code = allot._out_ware_code, _in_ware_code = allot._in_ware_code },
                window.AllotDetailList.Where(r => !string.IsNullOrEmpty(r.GoodsName)).Select(r => new TWAllotDetail { _allot_code = r._allot_code, _goods_code = r._goods_code, _goods_num = r._goods_num })));
            // The move leaves from at 10 − 1 = 9 and 10 − 4 = 6, and to at 1 and 4. g1's row kept
            // the quantity the pick gave it, so 1 unit moved.
            Assert.Equal(new double?[] { 9, 6, 1, 4 }, new[] { Stock(g1, from), Stock(g2, from), Stock(g1, to), Stock(g2, to) });

            var screen = new AllotViewModel();
            screen.SearchText = allot._allot_code;
            var sheet = screen.AllotSerialNoList.Single();
            Assert.Equal(allot._allot_code + " 仓库" + from + " 仓库" + to, sheet.AllotCode + " " + sheet.OutWareTitle + " " + sheet.InWareTitle);
            screen.SelectAllotSerialNo = sheet;
            Assert.Equal(new[] { "矿泉水" + g1 + " 1", "矿泉水" + g2 + " 4" }, screen.TwAllotDetailList.Select(d => d.GoodsName + " " + d._goods_num).OrderBy(d => d));
        }

        // 报损报溢 (LossOverViewModel) and its windows (LossOverDetail and OverDetail): two goods picked by name and reported
        // lost (出) lower the stock and the screen shows the sheet's goods; a goods reported over (入) raises it
        [Fact]
        public void LossOfTwoItemsLowersTheStockAndAnOverflowRaisesIt()
        {
            string warehouse = NewWarehouse();
            string g1 = NewGoods(warehouse, 10), g2 = NewGoods(warehouse, 10);
            var loss = new LossOverDetailViewModel();
            loss.SelectTwWarehouse = loss.TwWarehouses.First(w => w._warehouse_code == warehouse);
            // The "True" argument turns the window to a loss (出). The overflow window below uses
            // InCommand the same way.
            loss.OutCommand.Execute("True");
            foreach (string goods in new[] { g1, g2 })
            {
                loss.CuttentGoods = loss.LossOverDetailList[goods == g1 ? 0 : 1];
                loss.CuttentGoods.GoodsName = "矿泉水" + goods;
                loss.OkCommand.Execute(loss.TwGoodsList.Single(g => g._goods_code == goods));
            }
            loss.LossOverDetailList[1]._num = 2;
            Assert.True(WareHouseConnect.SaveWLossOverflow(new TWLossOverflow { _voucher_code = loss.LossOverClient._voucher_code, _voucher_type = loss.LossOverClient._voucher_type, _warehouse_code = warehouse },
                loss.LossOverDetailList.Where(r => !string.IsNullOrEmpty(r.GoodsName)).Select(r => new TWLossOverflowDetail { _voucher_code = r._voucher_code, _goods_code = r._goods_code, _num = r._num })));
            // The stock goes 10 − 1 = 9 for g1 and 10 − 2 = 8 for g2.
            Assert.Equal(new double?[] { 9, 8 }, new[] { Stock(g1, warehouse), Stock(g2, warehouse) });

            var screen = new LossOverViewModel();
            screen.SearchText = loss.LossOverClient._voucher_code;
            screen.LossOverSerialNo = screen.LossOverSerialNoList.Single();
            Assert.Equal(new[] { g1 + " 1", g2 + " 2" }, screen.LossOverDetailList.Select(d => d._goods_code + " " + d._num).OrderBy(d => d));

            var over = new OverDeatilViewModel();
            over.SelectTwWarehouse = over.TwWarehouses.First(w => w._warehouse_code == warehouse);
            over.InCommand.Execute("True");
            over.CuttentGoods = over.LossOverDetailList[0];
            over.CuttentGoods.GoodsName = "矿泉水" + g1;
            over.OkCommand.Execute(over.TwGoodsList.Single(g => g._goods_code == g1));
            Assert.True(WareHouseConnect.SaveWLossOverflow(new TWLossOverflow { _voucher_code = over.LossOverClient._voucher_code, _voucher_type = over.LossOverClient._voucher_type, _warehouse_code = warehouse },
                new[] { new TWLossOverflowDetail { _voucher_code = over.CuttentGoods._voucher_code, _goods_code = over.CuttentGoods._goods_code, _num = over.CuttentGoods._num } }));
            // The overflow adds g1's picked quantity back, 9 + 1 = 10.
            Assert.Equal(10d, Stock(g1, warehouse));
        }

        // 出库/盘点 (CheckStoreViewModel lists SearchWGoodsOut): a goods-out sheet shows the name of the warehouse it left; 查询 from
        // today to today finds it by its 单号 and again with the box cleared
        [Fact]
        public void GoodsOutSheetShowsItsWarehouseAndIsFoundTodayByCodeOrWithTheCodeCleared()
        {
            string warehouse = NewWarehouse();
            string goodsCode = NewGoods(warehouse, 10), outCode = WareHouseConnect.GetSerialNo("WCKD");
            Assert.True(WareHouseConnect.SaveWGoodsOut(new TWGoodsOut { _out_code = outCode, _out_time = DateTime.Now, _out_type = "1", _out_price = 3, _out_warehouse_code = warehouse, _operator = "admin" },
                new[] { new TWGoodsOutDetail { _out_code = outCode, _goods_code = goodsCode, _out_num = 1, _out_price = 3 } }, new TWUnitAccount { _price = 0 }));
            // The warehouse is new, so joining all its sheets must give exactly this one. A second
            // sheet would show up as a mismatch.
            Assert.Equal(outCode + " 仓库" + warehouse, string.Join(",", WareHouseConnect.SearchWGoodsOut(new TWGoodsOut { _out_warehouse_code = warehouse }).Select(o => o.OutCode + " " + o.StoreName)));
            // Begin and end are both today, yet a sheet made now is found, so the end date covers
            // the whole day.
            var screen = new CheckStoreViewModel { BeginDateTime = DateTime.Today, EndDateTime = DateTime.Today, SearchText = outCode };
            Assert.Equal(outCode, screen.CheckOutList.Single().OutCode);
            // Clearing the box lists every sheet in the range, and that still includes this one.
            screen.SearchText = "";
            Assert.Contains(screen.CheckOutList, o => o.OutCode == outCode);
        }

        // 调拨 查看 (AllotViewModel's detail, QueryTwStoreAllot): each line carries the goods' price, as the allot window prices
        // a picked goods (its reference price), and the line's amount
        [Fact]
        public void AllotLinesCarryThePriceAndAmount()
        {
            string from = NewWarehouse(), to = NewWarehouse();
            string goodsCode = NewGoods(from, 10), allotCode = WareHouseConnect.GetSerialNo("WDP");
            Assert.Equal("成功", WareHouseConnect.SaveWStoreAllot(new TWStoreAllot { _allot_code = allotCode, _allot_time = DateTime.Now, _out_ware_code = from, _in_ware_code = to },
                new[] { new TWAllotDetail { _allot_code = allotCode, _goods_code = goodsCode, _goods_num = 4 } }));
            var line = WareHouseConnect.QueryTwStoreAllot(new TWStoreAllot { _allot_code = allotCode }).Single();
            // The line's price is 3, the _ref_price that NewGoods sets, not the in price of 1. The
            // amount is 4 × 3 = 12.
            Assert.Equal("4 3 12", line._goods_num + " " + line._in_price + " " + line.TotalMoney);
        }

        // 报损报溢 (LossOverViewModel): a loss sheet is found from today to today by its warehouse's name and by its code, and
        // its lines show the goods' names and prices as the loss window filled them
        [Fact]
        public void LossSheetIsFoundByWarehouseOrCodeTodayAndShowsItsGoods()
        {
            string warehouse = NewWarehouse();
            string goodsCode = NewGoods(warehouse, 10), code = WareHouseConnect.GetSerialNo("WPD");
            Assert.True(WareHouseConnect.SaveWLossOverflow(new TWLossOverflow { _voucher_code = code, _voucher_type = 1, _warehouse_code = warehouse }, new[] { new TWLossOverflowDetail { _voucher_code = code, _goods_code = goodsCode, _num = 2 } }));

            var screen = new LossOverViewModel { BeginDateTime = DateTime.Today, EndDateTime = DateTime.Today };
            // A sheet is found by its warehouse's title as well as by its code.
            screen.SearchText = "仓库" + warehouse;
            Assert.Equal(code, screen.LossOverSerialNoList.Single().LossOverCode);
            screen.SearchText = code;
            screen.LossOverSerialNo = screen.LossOverSerialNoList.Single();
            var line = screen.LossOverDetailList.Single();
            // The line shows 2 units priced at the goods' _ref_price of 3.
            Assert.Equal("矿泉水" + goodsCode + " 2 3", line.GoodsName + " " + line._num + " " + line._in_price);
        }

        // 库存预警 (InventoryWarningReportViewModel): a goods below its minimum comes back with its title, stock, limits and warehouse
        [Fact]
        public void InventoryWarningRowsCarryTheGoodsStockAndLimits()
        {
            string warehouse = NewWarehouse();
            string goodsCode = WareHouseConnect.GetSerialNo("WHP");
            Assert.Equal("1", WareHouseConnect.SaveWGoods_in(new TWGoods { _goods_code = goodsCode, _goods_title = "可乐" + goodsCode, _stop = 1, _minimum = 20, _maximum = 100 }, new TWGoodsIn(),
                new[] { new TWGoodsInDetail { _goods_code = goodsCode, _goods_num = 5, _warehouse_code = warehouse, _in_price = 1 } }, new TWUnitAccount { _price = 5 }));

            var row = new InventoryWarningReportViewModel().TwGoodsStores.Single(r => r.GoodsTitle == "可乐" + goodsCode);
            // A stock of 5 is below _minimum 20, so the row carries the below-limit alarm.
            Assert.Equal("5 20 100 仓库" + warehouse + " 低于下限", row.StoreNum + " " + row.Minimum + " " + row.Maximum + " " + row.WarehouseTitle + " " + row.Alarm);
        }

        // the item pickers (AddProductViewModel's sale size, SelectMaleViewModel) ask for the children of a quoted list of parent businesses
        [Fact]
        public void ItemPickersListTheChildrenOfTheQuotedParents()
        {
            // The parents go as one string of quoted, comma-separated codes. Every child returned
            // starts with the shared prefix.
            var items = Model.ServiceConnect.HotelConnect.SearchHSettlement(new Model.HotelService.THSettlement { _parent_code = "'YW-SR-FF','YW-SR-XF'" });
            Assert.Contains(items, i => i._code == "YW-SR-FF-QRZ");
            Assert.Contains(items, i => i._code == "YW-SR-XF-QT");
            Assert.All(items, i => Assert.StartsWith("YW-SR-", i._code));
        }

        // 客房吧 (MinibarsVm): goods saved with their sale type (AddProductViewModel's 销售类别) picked twice for a guest in house, the line
        // built from the goods' store row as AddCommand builds it and saved as TallyProcess sends it (the view-model's own loading needs WPF):
        // the sale is written under that type and the stock of the minibar's warehouse (the hotel's one 临时仓库) lowered, another
        // warehouse's left; the same save again finds no stock left and is refused
        [Fact]
        public void MinibarSaleLowersTheStockOfTheMinibarWarehouse()
        {
            // The minibar warehouse is shared by every test that calls MinibarWarehouse. The goods
            // code is fresh, so only this test's rows are read.
            string warehouse = MinibarWarehouse(), other = NewWarehouse();
            string goodsCode = WareHouseConnect.GetSerialNo("WHP");
            var goods = new TWGoods { _goods_code = goodsCode, _goods_title = "可乐" + goodsCode, _sale = 1, _mini_sale = 1, _sale_byzero = 0, _stop = 1, _mini_price = 3, _mini_in_price = 0, _mini_price_consult = 0, _sale_size = "YW-SR-XF-KFB" };
            Assert.Equal("1", WareHouseConnect.SaveWGoods_in(goods, new TWGoodsIn(), new[] { new TWGoodsInDetail { _goods_code = goodsCode, _goods_num = 2, _warehouse_code = warehouse, _in_price = 1 },
                new TWGoodsInDetail { _goods_code = goodsCode, _goods_num = 5, _warehouse_code = other, _in_price = 1 } }, new TWUnitAccount { _price = 7 }));
            var room = RoomTests.NewRoom();
            string orderNo = CheckInTests.CheckIn(room, 268);

            // is_minibar_warehouse = 1 limits the rows to the minibar warehouse. Single relies on
            // the goods being new, so it has just that one row there.
            var row = WareHouseConnect.QueryWGoodsStore(new TWGoodsStore { _goods_code = goodsCode, _mini_sale = 1, is_minibar_warehouse = 1 }).Single();
            // The expected values are boxed, so their types must match the fields: 3f and 0f for
            // the two float prices and the int 0 for _mini_price_consult. A 3d or 0f in the wrong
            // place fails even when the numbers agree.
            Assert.Equal(new object[] { 3f, 0f, 0 }, new object[] { row._mini_price, row._mini_in_price, row._mini_price_consult });
            // The sale type comes from the store row's _sale_size, and the goods code travels in
            // _payment_method. _money 6 is 2 units at _mini_price 3.
            Func<string> save = () => Model.ServiceConnect.HotelConnect.SaveMinibarHAccounts(new[] { new THAccounts { _no = orderNo, _room_no = room._room_no, _room_code = room._room_code, _num = 2, _money = 6,
                _class_no = Model.ServiceConnect.HotelConnect.SearchHShiftNo(), _creater = "admin", _business_type = row._sale_size, _business_detail = row.GoodsName, _payment_method = row._goods_code } });
            Assert.Equal("成功", save());
            // After the first save the minibar warehouse holds 0. The refusal arrives as a
            // FaultException whose message is the text asserted here, not as a result string.
            Assert.Equal("库存不足", Assert.ThrowsAny<System.ServiceModel.FaultException>(save).Message);
            // The minibar warehouse goes from 2 to 0. The other warehouse keeps its 5, so a sale
            // only draws on the minibar warehouse's store row.
            Assert.Equal(new double?[] { 0, 5 }, new[] { Stock(goodsCode, warehouse), Stock(goodsCode, other) });
            var line = Model.ServiceConnect.HotelConnect.SearchHAccounts(new THAccounts { _no = orderNo, _business_type = "YW-SR-XF-KFB" }).Single();
            Assert.Equal(new float?[] { 2, 6 }, new[] { (float?)line._num, line._money });
        }

        // 出库 of two goods where the second asks more than its stock: the sheet is refused and the first goods keeps its stock
        [Fact]
        public void GoodsOutRefusedOnItsSecondLineLeavesTheFirstGoodsStock()
        {
            string warehouse = NewWarehouse();
            string g1 = NewGoods(warehouse, 10), g2 = NewGoods(warehouse, 2), outCode = WareHouseConnect.GetSerialNo("WCKD");
            Assert.ThrowsAny<Exception>(() => WareHouseConnect.SaveWGoodsOut(new TWGoodsOut { _out_code = outCode, _out_time = DateTime.Now, _out_type = "1", _out_warehouse_code = warehouse, _operator = "admin" },
                new[] { new TWGoodsOutDetail { _out_code = outCode, _goods_code = g1, _out_num = 4 }, new TWGoodsOutDetail { _out_code = outCode, _goods_code = g2, _out_num = 3 } }, null));
            // g2 asks for 3 of its 2 units, so the whole sheet is refused. g1's 4 units are not
            // taken either, and it stays at 10.
            Assert.Equal(new double?[] { 10, 2 }, new[] { Stock(g1, warehouse), Stock(g2, warehouse) });
        }

        // 报损 of three units: its 出库 sheet carries the batch's price times the three units
        [Fact]
        public void LossOfSeveralUnitsCarriesPriceTimesQuantity()
        {
            string warehouse = NewWarehouse();
            string goodsCode = NewGoods(warehouse, 10), code = WareHouseConnect.GetSerialNo("WPD");
            Assert.True(WareHouseConnect.SaveWLossOverflow(new TWLossOverflow { _voucher_code = code, _voucher_type = 1, _warehouse_code = warehouse }, new[] { new TWLossOverflowDetail { _voucher_code = code, _goods_code = goodsCode, _num = 3 } }));
            // The sheet's money is the batch's in price 1 times 3 units, which is 3. The goods'
            // _ref_price of 3 would have given 9, so this pins which price a loss uses.
            Assert.Equal(3d, WareHouseConnect.SearchWGoodsOut(new TWGoodsOut { _out_warehouse_code = warehouse }).Single().OutMoney);
        }
    }
}
