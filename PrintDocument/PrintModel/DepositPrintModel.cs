/*
 * Adds deposit fields to CheckInPrintModel for the deposit slip. Every setter here turns null or
 * blank input into "". Deposit and ZDYDeposit also format non-blank input, while DepositType and
 * RoomTogether keep it unchanged.
 */
namespace PrintDocument.PrintModel
{
    public class DepositPrintModel : CheckInPrintModel
    {
        private string _deposit;
        /// <summary>
        /// Declared with "new", so its formatting runs only when the assignment goes through a
        /// DepositPrintModel-typed reference. A value such as "500" is stored as "500 " followed by
        /// whatever MoneyToString.GetCnString returns for "500".
        /// </summary>
        public new string Deposit
        {
            get
            {
                return _deposit;
            }
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    _deposit = value +" "+Common.MoneyToString.GetCnString(value);
                }
                else
                {
                    _deposit = "";
                }
            }
        }

        private string _zdy_deposit;        //自定义押金
        public string ZDYDeposit
        {
            get
            {
                return _zdy_deposit;
            }
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    // A currency sign is put in front with no numeric check, so "80" becomes
                    // "￥80".
                    _zdy_deposit = "￥" + value;
                }
                else
                {
                    _zdy_deposit = "";
                }
            }
        }

        private string _depositType;
        public string DepositType
        {
            get
            {
                return _depositType;
            }
            set
            {
                // Non-blank text is kept as is, without trimming. RoomTogether follows the same
                // rule.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    _depositType = value;
                }
                else
                {
                    _depositType = "";
                }
            }
        }

        private string _roomTogether;
        public string RoomTogether
        {
            get
            {
                return _roomTogether;
            }
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    _roomTogether = value;
                }
                else
                {
                    _roomTogether = "";
                }
            }
        }
    }
}
