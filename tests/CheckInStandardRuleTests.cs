/*
 * Checks two client-side rules without a server. One is the default prepaid room fee derived from
 * a room price. The other is AddHourVm.Validate, which returns null for a valid hourly-room
 * standard and a message constant when a required field is missing or wrong.
 */
using CheckInStandard.ViewModel;
using Common;
using Model.RoomModels;
using Model.RoomService;
using Xunit;

namespace Hotel.Tests
{
    public class CheckInStandardRuleTests
    {
        // 钟点房、特殊房价未设价时的默认预付房费（RoomPriceModel.GetAdvanceRoomFee）：与入住（CheckInNewVM）和服务端
        // （ThirdpartyService）同一规则，房价首位数字加一、其余位补零。
        [Fact]
        public void DefaultDepositRaisesPriceToNextLeadingDigit()
        {
            Assert.Equal(300f, RoomPriceModel.GetAdvanceRoomFee(268f));
            Assert.Equal(90f, RoomPriceModel.GetAdvanceRoomFee(88f));
            // 1280.5 has leading digit 1 and four whole digits, so it rises to 2000; the cents
            // play no part.
            Assert.Equal(2000f, RoomPriceModel.GetAdvanceRoomFee(1280.5f));
            // A round price still rises to the next leading digit: 300 gives 400, not 300.
            Assert.Equal(400f, RoomPriceModel.GetAdvanceRoomFee(300f));
        }

        // 钟点房标准：名称必填、时长大于 0；限时段时起止时、分必填，不限时段不看起止时间
        [Fact]
        public void HourStandardNeedsNameLengthAndLimitTimes()
        {
            var room = new TRHourRoom { _z_name = "钟点房4小时", _time_length = 4 };
            Assert.Null(AddHourVm.Validate(room, false, null, null, null, null));
            Assert.Null(AddHourVm.Validate(room, true, "8", "0", "20", "30"));
            // A minute given as a single space counts as missing, the same as an empty string.
            Assert.Equal(Constants.ADDZDFENDMINNOTNULL, AddHourVm.Validate(room, true, "8", "0", "20", " "));
            Assert.Equal(Constants.ADDZDFSTARTHOURNOTNULL, AddHourVm.Validate(room, true, "", "0", "20", "30"));
            Assert.Equal(Constants.NAMENOTNULL, AddHourVm.Validate(new TRHourRoom { _time_length = 4 }, false, null, null, null, null));
            Assert.NotNull(AddHourVm.Validate(new TRHourRoom { _z_name = "钟点房", _time_length = 0 }, false, null, null, null, null));
        }
    }
}
