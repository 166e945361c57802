/*
 * Holds the data for a check-in document and is also the base that DepositPrintModel extends. Most
 * properties are plain text slots. CardType and AvailablePoints add a label when set and store
 * empty text for null or blank input, so callers pass raw values. The amount fields (a total,
 * Money and separate place-value fields) are neither computed nor cross-checked here, and
 * RoomInfoList holds BillInfo rows.
 */
using System.Collections.Generic;

namespace PrintDocument.PrintModel
{
   public class CheckInPrintModel:BasePrintModel
    {
       public string ClientName
       {
           get;
           set;
       }
       public string OrderNo
       {
           get;
           set;
       }
       public string IdNo
       {
           get;
           set;
       }
       public string RoomNo
       {
           get;
           set;
       }
       public string RoomType
       {
           get;
           set;
       }
        public string Address
        {
            get;
            set;
        }
        public string InStandard
        {
            get;
            set;
        }
        public string Price
        {
            get;
            set;
        }
        public string Nation
        {
            get;
            set;
        }

        public string Sex
        {
            get;
            set;
        }

        public string Occuption
        {
            get;
            set;
        }

        public string Birth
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

        /// <summary>
        /// Stays null until CardType is first set. After any set it holds either labelled text or
        /// "".
        /// </summary>
        private string _cardType;
        public string CardType
        {
            get
            {
                return _cardType;
            }
            set
            {
                // Null, empty or whitespace input stores "" rather than a bare label. For example,
                // "VIP" becomes "卡类型:VIP" and "  " becomes "".
                if (!string.IsNullOrWhiteSpace(value))
                {
                    _cardType = "卡类型:"+value;
                }
                else
                {
                    _cardType = "";
                }
            }
        }

        private string _availablePoints;
        public string AvailablePoints
        {
            get
            {
                return _availablePoints;
            }
            set
            {
                // Follows the same rule as CardType with a different label: "120" becomes
                // "可用积分:120", and blank input prints nothing instead of a label with no number.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    _availablePoints = "可用积分:" + value;
                }
                else
                {
                    _availablePoints = "";
                }
            }
        }
        public string Remark
        {
            get;
            set;
        }
        private List<string> _serviceGuides;
        /// <summary>
        /// Stores the list reference as given, with no copy and no null check. DepositModel
        /// supplies one entry per non-empty guide line.
        /// </summary>
        public List<string> ServiceGuides
        {
            get
            {
                return _serviceGuides;
            }
            set 
            {
                _serviceGuides = value;
            }
        }
        public string ClientTel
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

        /// <summary>
        /// The rows use the shared BillInfo type, and the code that builds this list decides which
        /// of its fields are filled.
        /// </summary>
        public List<BillInfo> RoomInfoList
        {
            get;
            set;
        }
        /// <summary>
        /// The place-value fields from Tenthousand through Second are independent strings. Nothing
        /// here derives them from Money or TotalMoney, so code that changes one must set the others
        /// itself.
        /// </summary>
        public string Tenthousand
        {
            get;
            set;
        }
        public string Thousand
        {
            get;
            set;
        }
        public string Hundred
        {
            get;
            set;
        }
        public string Ten
        {
            get;
            set;
        }
        public string Yuan
        {
            get;
            set;
        }
        public string Jiao
        {
            get;
            set;
        }
        public string Second
        {
            get;
            set;
        }
        public string TotalMoney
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
        /// Year, Month and Day are separate strings with no link here to Arrival or PrintTime.
        /// </summary>
        public string Year
        {
            get;
            set;
        }
        public string Month
        {
            get;
            set;
        }
        public string Day
        {
            get;
            set;
        }
        /// <summary>
        /// DepositPrintModel hides this property with its own formatting setter. A value assigned
        /// through a CheckInPrintModel-typed reference is stored here unformatted and is not
        /// visible through DepositPrintModel.Deposit.
        /// </summary>
        public string Deposit
        {
            get;
            set;
        }

        public string Together
        {
            get;
            set;
        }
    }
}
