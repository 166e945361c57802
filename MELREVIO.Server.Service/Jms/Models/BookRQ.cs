/*
 * Data shapes for a booking request. BookRQ carries the order, hotel, room type and rate plan both
 * as long ids and as string codes. It also holds stay dates and times as strings, credentials,
 * per-day prices, guests and an optional full RatePlan.
 */
using System;
using System.Collections.Generic;

namespace MELREVIO.Server.Service.Jms.Models
{
    [Serializable]
    public class BookRQ
    {
        public long CreditLine { get; set; }
        public string CreateTime { get; set; }
        public string CancelReason { get; set; }
        public long OfflineTaoBaoOrderId { get; set; }
        public string OrderStatus { get; set; }
        public string OrderId { get; set; }
        public AuthenticationToken AuthenticationToken { get; set; }
        public long TaoBaoOrderId { get; set; }
        public long TaoBaoHotelId { get; set; }
        public string HotelId { get; set; }
        public long TaoBaoRoomTypeId { get; set; }
        public string RoomTypeId { get; set; }
        public long TaoBaoRatePlanId { get; set; }
        public string RatePlanCode { get; set; }
        public long TaoBaoGid { get; set; }
        /// <summary>
        /// Check-in, check-out and arrival times are plain strings; their format is not checked
        /// here, so parsing is left to whoever reads them.
        /// </summary>
        public string CheckIn { get; set; }
        public string CheckOut { get; set; }
        public string EarliestArriveTime { get; set; }
        public string LatestArriveTime { get; set; }
        public int RoomNum { get; set; }
        /// <summary>
        /// TotalPrice and each DailyInfo.Price are long integers, not decimals.
        /// </summary>
        public long TotalPrice { get; set; }
        public string Currency { get; set; }
        public string ContactName { get; set; }
        public string PaymentType { get; set; }
        public string ContactTel { get; set; }

        /// <summary>
        /// DailyInfos and OrderGuests are not initialized here and stay null until assigned.
        /// </summary>
        public List<DailyInfo> DailyInfos { get; set; }
        public List<OrderGuest> OrderGuests { get; set; }
        public string Comment { get; set; }
        public string Extensions { get; set; }
        public RatePlan Rp { get; set; }
    }
    /// <summary>
    /// Credentials for the request, carried as ordinary string properties alongside the order data.
    /// </summary>
    public class AuthenticationToken
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string CreateToken { get; set; }
    }
    public class DailyInfo
    {
        public string Day { get; set; }
        public long Price { get; set; }
    }
    public class OrderGuest
    {
        public string Name { get; set; }
        public int RoomPos { get; set; }
    }
    /// <summary>
    /// Every rate plan field is a string, including the counts, the day and hour limits and the
    /// creation time, so callers must convert them before arithmetic or comparison.
    /// </summary>
    public class RatePlan
    {
        public string Id { get; set; }
        public string Rpcode { get; set; }
        public string Rpname { get; set; }
        public string Paymenttype { get; set; }
        public string Breakfastcount { get; set; }
        public string Feebreakfastcount { get; set; }
        public string Mindays { get; set; }
        public string Maxdays { get; set; }
        public string Minadvhours { get; set; }
        public string Maxadvhours { get; set; }
        public string Status { get; set; }
        public string Occupancy { get; set; }
        public string Firststay { get; set; }
        public string Agreement { get; set; }
        public string Cancelpolicy { get; set; }
        public string Guaranteetype { get; set; }
        public string Operator { get; set; }
        public string Createtime { get; set; }
        public string Hotelcode { get; set; }
    }
}
