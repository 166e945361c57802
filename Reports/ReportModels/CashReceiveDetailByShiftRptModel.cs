/*
 * Holds data for a per-shift cash receipt report. It combines shift header fields, channel amounts
 * for the carried-over and current periods, item counts, revenue categories, line-level detail
 * fields and a DataTable. The class is internal, so only code in the same assembly can create it.
 * Every value is stored as set, and no totals are computed.
 */
using System;
using System.Data;

namespace Reports.ReportModels
{
    class CashReceiveDetailByShiftRptModel
    {
        public string ShiftNo { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string Cashier { set; get; }
        /// <summary>
        /// The carried-over balances cover only cash, bank card and member card, fewer than the
        /// eight current-period channels.
        /// </summary>
        public float LastRentationCash { get; set; }
        public float LastRentationBankcard { get; set; }
        public float LastRentationMembercard { get; set; }
        /// <summary>
        /// The eight This fields line up by channel name with the eight Count fields and the eight
        /// Account fields.
        /// </summary>
        public float ThisCash { get; set; }
        public float ThisBankcard { get; set; }
        public float ThisMembercard { get; set; }
        public float ThisBill { get; set; }
        public float ThisFree { get; set; }
        public float ThisCheck { get; set; }
        public float ThisVoucher { get; set; }
        public float ThisOther { get; set; }
        /// <summary>
        /// These counts are floats, not ints, unlike RoomCount and TotalRoom.
        /// </summary>
        public float CashCount { get; set; }
        public float BankcardCount { get; set; }
        public float MembercardCount { get; set; }
        public float BillCount { get; set; }
        public float FreeCount { get; set; }
        public float CheckCount { get; set; }
        public float VoucherCount { get; set; }
        public float OtherCount { get; set; }
        public float DayRent { set; get; }
        public float HalfRent { set; get; }
        public float HourRoom { get; set; }
        public float RentDiscount { set; get; }
        public float BedFee { set; get; }
        public float RoomBar { set; get; }
        public float  ThirdPartyConsumption { set; get; }
        public float TotalAccounting { set; get; }
        public float Cashin { get; set; }
        public float Bankcardin { get; set; }
        public float Cashout { get; set; }
        public float Bankcardout { get; set; }
        /// <summary>
        /// Project through Orderno match the fields of ChildReportShiftByRoomMoney, except that the
        /// time is named BusinessHour here instead of BusinessTime.
        /// </summary>
        public string Project { set; get; }
        public string  Roomno { set; get; }
        public string Name { set; get; }
        public float Money { set; get; }
        public string BusinessDetail { set; get; }
        public DateTime BusinessHour { set; get; }
        public string Orderno { set; get; }
        public int RoomCount { set; get; }
        public float MoneyCount { set; get; }
        public int TotalRoom { set; get; }
        public float TotalMoney { set; get; }
        public string SmallProject { set; get; }
        /// <summary>
        /// Tables is null until it is assigned, so readers should check it before use.
        /// </summary>
        public DataTable Tables { get; set; }
        public float CashFlowCash { get; set; }
        public float CashFlowBankcard { get; set; }

        public float AccountCash { get; set; }
        public float AccountBankcard { get; set; }
        public float AccountMembercard { get; set; }
        public float AccountBill { get; set; }
        public float AccountFree { get; set; }
        public float AccountCheck { get; set; }
        public float AccountVoucher { get; set; }
        public float  AccountOther { get; set; }

    }
}
