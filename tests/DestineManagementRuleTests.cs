/*
 * Pages ForWardRommStateViewModel's room-type list of 45 loaded rows down to the end and back up
 * again. Along the way it checks the header row kept on each page and the flags that enable the
 * page buttons.
 */
using System.Linq;
using DestineManagement.ViewModel;
using Model.UserModels;
using Xunit;

namespace Hotel.Tests
{
    public class DestineManagementRuleTests
    {
        // 远期房态房型列表翻页（ForWardRommStateViewModel.RoomTypePageDown/Up）：每页首行总是表头（第 0 行），
        // 每页 20 行；到末页“下页”不可用，回到首页“上页”不可用；往下再往上回到同一页
        [Fact]
        public void RoomTypePagesKeepHeaderAndTurnBackToTheSamePage()
        {
            // Null constructor arguments are enough for the paging methods exercised here.
            var vm = new ForWardRommStateViewModel(null, null);
            for (int i = 0; i < 45; i++)
            {
                var row = new ForWardRoomsModel();
                row._FwrRooms.Add(new FWRoomModel { _Content = i.ToString() });
                vm._LoadFwWardRoomTypes.Add(row);
            }
            System.Func<string[]> page = () => vm._FwWardRoomTypes.Select(r => r._FwrRooms[0]._Content).ToArray();

            // From the first page, one page down shows header "0" and 20 rows, 21 in all, and
            // "down" stays enabled.
            vm.RoomTypePageDown();
            var second = page();
            Assert.Equal(21, second.Length);
            Assert.Equal("0", second[0]);
            Assert.True(vm._IsRoomTypeDownPage);
            vm.RoomTypePageDown();
            // The last page holds the header and rows 40 to 44, and "down" is then disabled.
            Assert.Equal(new[] { "0", "40", "41", "42", "43", "44" }, page());
            Assert.False(vm._IsRoomTypeDownPage);
            vm.RoomTypePageUp();
            Assert.Equal(second, page());
            Assert.True(vm._IsRoomTypeUpPage);
            vm.RoomTypePageUp();
            // Back on the first page, row "1" follows the header and "up" is disabled.
            Assert.Equal("1", page()[1]);
            Assert.False(vm._IsRoomTypeUpPage);
        }
    }
}
