/*
 * Checks the room-price rule of a price activity, CommEventMain.ApplyEvent, without a server: one
 * case for each pattern code 1 to 4 and one for an unknown code.
 */
using CheckIn;
using Xunit;

namespace Hotel.Tests
{
    public class CheckInRuleTests
    {
        // 房价活动的优惠方式（CommEventMain.ApplyEvent）：1 一口价，2 折扣率（0–1，与营销模块的校验、
        // 服务端每日计费 EveryDayJobImpl 和改价窗口同为 房价 × 折扣率），3 上浮，4 下浮，其他不变
        [Fact]
        public void EventPatternAdjustsRoomPrice()
        {
            Assert.Equal(158m, CommEventMain.ApplyEvent(268m, 1, 158m));
            Assert.Equal(170m, CommEventMain.ApplyEvent(200m, 2, 0.85m));
            Assert.Equal(218m, CommEventMain.ApplyEvent(200m, 3, 18m));
            Assert.Equal(182m, CommEventMain.ApplyEvent(200m, 4, 18m));
            // An unknown pattern such as 5 leaves the price of 200 unchanged.
            Assert.Equal(200m, CommEventMain.ApplyEvent(200m, 5, 18m));
        }
    }
}
