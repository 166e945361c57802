/*
 * Holds the data for a detailed bill: guest, stay and membership fields, BillInfoList rows and
 * summary totals. CardType is the only property with logic; it stores "卡类型:" plus the value, or ""
 * for blank input. AvailablePoints and VipCardBalance are stored as given, with no label.
 */
using System.Collections.Generic;

namespace PrintDocument.PrintModel
{
    public class DetailBillPrintModel:BasePrintModel
    {
        public string ClientName
        {
            get;
            set;
        }
        public string BillNo
        {
            get;
            set;
        }
        public string Mediation
        {
            get;
            set;
        }
        public string Customer
        {
            get;
            set;
        }
        public string Company
        {
            get;
            set;
        }
        public string CardID
        {
            get;
            set;
        }

        private string _cardType;
        public string CardType
        {
            get
            {
                return _cardType;
            }
            set
            {
                // For example, "VIP" becomes "卡类型:VIP", while null or whitespace gives "" so no
                // bare label is printed.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    _cardType = "卡类型:" + value;
                }
                else
                {
                    _cardType = "";
                }
            }
        }
        public string VipCardBalance
        {
            get;
            set;
        }
        /// <summary>
        /// Unlike CheckInPrintModel.AvailablePoints, this property adds no label to the value.
        /// </summary>
        public string AvailablePoints
        {
            get;
            set;
        }
        public string RoomNo
        {
            get;
            set;
        }
        public string Price
        {
            get;
            set;
        }
        public string Arrival
        {
            get;
            set;
        }
        public string Departure
        {
            get;
            set;
        }
        /// <summary>
        /// TotalConsumption, TotalReceipts, OtherTotal and Balance are set separately and are not
        /// summed from these rows.
        /// </summary>
        public List<BillInfo> BillInfoList
        {
            get;
            set;
        }
        public string TotalConsumption
        {
            get;
            set;
        }
        public string TotalReceipts
        {
            get;
            set;
        }
        public string OtherTotal
        {
            get;
            set;
        }
        public string Balance
        {
            get;
            set;
        }
        public string BookTel
        {
            get;
            set;
        }
        public string Address
        {
            get;
            set;
        }
        public string Cashier
        {
            get;
            set;
        }
        public string TeamName
        {
            get;
            set;
        }
        public string PublicPay
        {
            get;
            set;
        }
        public string OrderProperty
        {
            get;
            set;
        }
    }
}
