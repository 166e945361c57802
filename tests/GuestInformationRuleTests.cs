using System;
using Common;
using GuestInformation.ViewModel;
using Model.UserModels;
using Model.UserService;
using Xunit;

namespace Hotel.Tests
{
    // 客人物品：查询条件（类型 → 领取状态/物品类型，日期选项 → 寄存时间区间）与分页结果转成界面模型
    public class GuestInformationRuleTests
    {
        [Fact]
        public void GoodsQueryTurnsTypeIntoStateOrKindAndDateIntoStorageRange()
        {
            var now = new DateTime(2024, 3, 15, 10, 30, 0);
            var query = GuestGoodsManagementVM.BuildQuery(GuestGoodsManagementVM.TypeNotReceived, Constants.Orderdate2, now);
            Assert.Equal(0, query._is_receive);
            Assert.Null(query._googs_type);
            Assert.Equal(new DateTime(2024, 3, 14), query._where_begintime);
            Assert.Equal(new DateTime(2024, 3, 14, 23, 59, 59), query._where_endtime);

            query = GuestGoodsManagementVM.BuildQuery(GuestGoodsManagementVM.TypeValuable, Constants.Orderdate6, now);
            Assert.Null(query._is_receive);
            Assert.Equal("WPLX-GZ", query._googs_type);
            Assert.Equal(new DateTime(2024, 2, 1), query._where_begintime);
            Assert.Equal(new DateTime(2024, 2, 29, 23, 59, 59), query._where_endtime);

            query = GuestGoodsManagementVM.BuildQuery(GuestGoodsManagementVM.TypeReceived, Constants.Orderdate3, now);
            Assert.Equal(1, query._is_receive);
            Assert.Equal(new DateTime(2024, 3, 12), query._where_begintime);
            Assert.Equal(new DateTime(2024, 3, 15, 23, 59, 59), query._where_endtime);

            query = GuestGoodsManagementVM.BuildQuery(GuestGoodsManagementVM.TypeAll, Constants.Orderdate7, now);
            Assert.Null(query._is_receive);
            Assert.Null(query._googs_type);
            Assert.Null(query._where_begintime);
            Assert.Null(query._where_endtime);
        }

        [Fact]
        public void ServicePageBecomesGoodsModels()
        {
            var page = DataPage<GuestsGoodsManagementModel>.From(new PageOfTUGuestsGoodsManagementn3ZdZiqW
            {
                List = new[] { new TUGuestsGoodsManagement { _googs_name = "雨伞", _room_no = "8101", _is_receive = 1, _storage_time = new DateTime(2024, 3, 1, 9, 0, 0) } },
                PageUtil = new Model.HotelService.PageUtil { _pageIndex = 2, _pagesize = 10, _totalCount = 11 }
            });
            Assert.Equal(2, page.PageUtil._pageIndex);
            Assert.Equal(11, page.PageUtil._totalCount);
            var goods = Assert.Single(page.List);
            Assert.Equal("雨伞", goods._googs_name);
            Assert.Equal("8101", goods._room_no);
            Assert.Equal(1, goods._is_receive);
            Assert.Equal(new DateTime(2024, 3, 1, 9, 0, 0), goods._storage_time);
        }
    }
}
