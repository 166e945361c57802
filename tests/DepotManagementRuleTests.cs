/*
 * Checks the purchase-receipt money rules on PutInGoodsViewModel's static helpers, and runs a
 * goods import end to end. For the import, a header row and two goods rows go into an .xls sheet
 * made with NPOI, the file is imported through ProductMaintenanceViewModel, and each goods name is
 * then looked up on the server.
 */
using System.IO;
using System.Linq;
using DepotManagement.ViewModels;
using Model;
using Model.WWarehouseService;
using Xunit;

namespace Hotel.Tests
{
    // 采购入库单：一行金额 = 数量 × 进价（两位小数），入库金额 = 各行之和 × 折扣率%
    public class DepotManagementRuleTests
    {
        [Fact]
        public void PurchaseLineIsQuantityTimesPriceAndTotalTakesTheRebate()
        {
            // 3 × 3.333 = 9.999, which rounds to 10 at two decimals; 7 × 0.1234 = 0.8638, which
            // rounds to 0.86; a null quantity gives 0 instead of failing.
            Assert.Equal(10f, PutInGoodsViewModel.LineMoney(3, 3.333f));
            Assert.Equal(0.86f, PutInGoodsViewModel.LineMoney(7, 0.1234f));
            Assert.Equal(0f, PutInGoodsViewModel.LineMoney(null, 5f));
            var rows = new[] { new PutInGoods { _goods_num = 2, _in_price = 10f }, new PutInGoods { _goods_num = 3, _in_price = 3.333f } };
            // Each line rounds before the sum, so 20 + 10.00 = 30, and 30 × 85% = 25.5.
            Assert.Equal(25.5f, PutInGoodsViewModel.InMoney(rows, 85));
        }
    }

    // 物品导入 (ProductMaintenanceViewModel.ImportExcelToRoom) of a sheet whose first row names a sale point no settlement has:
    // that row and the next one are both imported
    [Collection("Server")]
    public class GoodsImportTests
    {
        public GoodsImportTests(ServerFixture server)
        {
        }

        [Fact]
        public void RowWithAnUnknownSalePointDoesNotStopTheImport()
        {
            // Row 0 is the header; RoomTests.Unique keeps each goods name from matching goods of
            // earlier runs.
            string[][] rows =
            {
                new[] { "名称", "仓库", "类别", "单位", "参考价", "数量", "条形码", "售价", "内部价", "备注", "销售点" },
                new[] { RoomTests.Unique("矿泉水"), "总仓", "饮料", "瓶", "2", "10", "", "3", "2", "", "小卖部" },
                new[] { RoomTests.Unique("可乐"), "总仓", "饮料", "瓶", "2", "10", "", "3", "2", "", "客房部消费" }
            };
            var book = new NPOI.HSSF.UserModel.HSSFWorkbook();
            var sheet = book.CreateSheet("物品");
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++)
                    (sheet.GetRow(r) ?? sheet.CreateRow(r)).CreateCell(c).SetCellValue(rows[r][c]);
            string file = Path.Combine(Path.GetTempPath(), rows[1][0] + ".xls");
            using (var stream = File.Create(file))
                book.Write(stream);

            Assert.True(new ProductMaintenanceViewModel().ImportExcelToRoom(file));
            // Assert.Single needs exactly one match per name, so a row that was dropped or
            // imported twice fails.
            foreach (string[] row in rows.Skip(1))
                Assert.Single(WareHouseConnect.SearchWGoods(new TWGoods { _goods_title = row[0] }, "1"));
        }
    }
}
