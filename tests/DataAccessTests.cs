/*
 * Runs server DAOs directly against the database. The tests cover saving, searching, updating and
 * deleting a room type, paging protocol units with a total count, and loading an event together
 * with its room prices and targets. Each test builds its own codes with Unique, so rows left by
 * other runs do not match its searches.
 */
using System;
using System.Collections;
using System.Linq;
using MELREVIO.Server.DataAccess.Hotel.Impl;
using MELREVIO.Server.DataAccess.Room.Impl;
using MELREVIO.Server.DataAccess.User.Impl;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.NewModel.Hotel;
using Xunit;

namespace Hotel.Tests
{
    // The DAOs of 018 against the MariaDB that .ci/run loads (db/load.sh), through the SQL maps in db/SqlMaps.
    public class DataAccessTests
    {
        static string Unique(string prefix)
        {
            // Keeps the tick count from its ninth digit on, so the prefix is followed by the
            // fast-changing low digits; an 18-digit tick count leaves 10 of them.
            return prefix + DateTime.Now.Ticks.ToString().Substring(8);
        }

        [Fact]
        public void RoomTypeIsSavedFoundUpdatedAndDeleted()
        {
            var dao = new RRoomTypeDao();
            string code = Unique("RT");
            Assert.True(dao.SaveRRoomType(new TRRoomType { RoomTypeCode = code, RoomTypeTitle = "大床房", HotelCode = "H0001", MarketPrice = 399 }));

            var found = dao.SearchRRoomType(new TRRoomType { RoomTypeCode = code }).Single();
            Assert.Equal("大床房", found.RoomTypeTitle);
            // Id is set by the save, and the later update and delete address the row by it alone.
            Assert.True(found.Id > 0);
            // each non-null property is a condition
            Assert.Empty(dao.SearchRRoomType(new TRRoomType { RoomTypeCode = code, HotelCode = "H9999" }));

            // QueryRRoomType returns raw rows keyed by column name rather than model objects.
            Hashtable row = dao.QueryRRoomType(new TRRoomType { RoomTypeCode = code }).Single();
            Assert.Equal("大床房", row["room_type_title"]);

            // Only the title is set; the next search shows the code kept, so properties left null
            // are not written.
            Assert.True(dao.UpdateRRoomType(new TRRoomType { Id = found.Id, RoomTypeTitle = "豪华大床房" }));
            var updated = dao.SearchRRoomType(new TRRoomType { Id = found.Id }).Single();
            Assert.Equal("豪华大床房", updated.RoomTypeTitle);
            Assert.Equal(code, updated.RoomTypeCode);

            Assert.True(dao.DeleteRRoomType(new TRRoomType { Id = found.Id }));
            // A second delete of the same Id finds no row and returns false.
            Assert.False(dao.DeleteRRoomType(new TRRoomType { Id = found.Id }));
            Assert.Empty(dao.SearchRRoomType(new TRRoomType { RoomTypeCode = code }));
        }

        [Fact]
        public void ProtocolUnitsArePagedWithTheTotalCount()
        {
            var dao = new UProtocolUnitDao();
            string hotel = Unique("HP");
            for (int i = 0; i < 5; i++)
                Assert.True(dao.SaveUProtocolUnit(new TUProtocolUnit { HotelCode = hotel, Name = "协议单位" + i, CreateTime = DateTime.Now.AddMinutes(i) }));

            // Page 2 of size 2 over five units. The search also writes the count of all matches,
            // 5, into page._totalCount.
            var page = new PageUtil { PageIndex = 2, Pagesize = 2 };
            var rows = dao.SearchUProtocolUnitPage(new TUProtocolUnit { HotelCode = hotel }, page);
            Assert.Equal(5, page._totalCount);
            // newest first: the second page holds the third and the second unit saved
            Assert.Equal(new[] { "协议单位2", "协议单位1" }, rows.Select(u => u.Name));
        }

        // an event's room prices and targets come with it (the map's nested selects), as the check-in reads them
        [Fact]
        public void EventByRoomComesWithItsRoomPricesAndTargets()
        {
            string code = Unique("EV");
            // The event, one room price for "RT01" and one target of type 7 are saved separately
            // under the same code.
            Assert.True(new HEventMainDao().SaveTHEventMain(new THEventMain { EventCode = code, EventName = "周末特惠", HotelCode = "H0001", IsEnable = 1 }));
            Assert.True(new HEventRoomPriceDao().SaveTHEventRoomPrice(new THEventRoomPrice { EventCode = code, HotelCode = "H0001", RoomTypeCode = "RT01", EventPattern = 1, CheckInType = 1 }));
            Assert.True(new HEventTargetDao().SaveTHEventTarget(new THEventTarget { EventCode = code, HotelCode = "H0001", TargetType = 7 }));

            // The found event carries its room prices and targets as collections, each holding the
            // one row saved.
            var found = new HEventMainDao().SelectTHEventMainByEventRoom(new THEventMain { EventCode = code }).Single();
            Assert.Equal("RT01", found.THEventRoomPrice.Single().RoomTypeCode);
            Assert.Equal(7, found.THEventTarget.Single().TargetType);
        }
    }
}
