/*
 * Holds the data for a room change slip. It pairs original and current room number, room type and
 * price as separate strings, plus the operator, reason, date and front desk contact. All
 * properties are plain. Nothing compares the original and current values or formats prices, so
 * callers must supply text ready to print.
 */
namespace PrintDocument.PrintModel
{
    public class RoomChangePrintModel : BasePrintModel
    {
        public string Name
        {
            get;
            set;
        }
        public string Address
        {
            get;
            set;
        }
        public string OriginalRoomNo
        {
            get;
            set;
        }
        public string OriginalRoomType
        {
            get;
            set;
        }
        public string CurrentRoomNo
        {
            get;
            set;
        }
        public string CurrentRoomType
        {
            get;
            set;
        }
        public string OriginalPrice
        {
            get;
            set;
        }
        public string CurrentPrice
        {
            get;
            set;
        }
        public string OperationDate
        {
            get;
            set;
        }
        public string Operator
        {
            get;
            set;
        }
        public string Reason
        {
            get;
            set;
        }
        public string FrontTel
        {
            get;
            set;
        }
        public string HotelAddress
        {
            get;
            set;
        }
    }
}
