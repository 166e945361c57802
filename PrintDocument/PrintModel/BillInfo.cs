/*
 * A row type shared by the room, bill, goods and consumption lists of several print models; each
 * row fills only the fields its document needs. Every value is ready-to-print text except Payment,
 * and the class is declared partial.
 */
namespace PrintDocument.PrintModel
{
    public partial class BillInfo
    {
        public string Time
        {
            get;
            set;
        }
        public string RoomNo
        {
            get;
            set;
        }
        public string BusinessItem
        {
            get;
            set;
        }
        public string BusinessDetails
        {
            get;
            set;
        }
        public string Count
        {
            get;
            set;
        }
        public string Money
        {
            get;
            set;
        }
        /// <summary>
        /// Payment is the only numeric field and it may be null, so any consumer must handle a
        /// missing value.
        /// </summary>
        public float? Payment
        {
            get;
            set;
        }
        public string Operator
        {
            get;
            set;
        }
        public string PrintFormat
        {
            get;
            set;
        }
        public string RoomType
        {
            get;
            set;
        }

        public string GoodsName
        {
            get;
            set;
        }

        public string GoodsCount
        {
            get;
            set;
        }

        public string InPrice
        {
            get;
            set;
        }

        public string TotalPrice
        {
            get;
            set;
        }
    }
}
