/*
 * Holds the data for a settlement document: BillInfoList rows and three amount fields.
 * PreReceivableSurplus, Hang and Receivable share one setter rule: non-blank input becomes the
 * value, a space, and the text Common.MoneyToString.GetCnString returns for it, while null or
 * whitespace stores "". The other fields are plain.
 */
using System.Collections.Generic;

namespace PrintDocument.PrintModel
{
    public class SettlementPrintModel : BasePrintModel
    {
        public string Name
        {
            get;
            set;
        }
        public string Contacts
        {
            get;
            set;
        }
        public string Phone
        {
            get;
            set;
        }
        public string Address
        {
            get;
            set;
        }
        public List<BillInfo> BillInfoList
        {
            get;
            set;
        }
        public string Cashier
        {
            get;
            set;
        }

        private string _preReceivableSurplus;
        public string PreReceivableSurplus
        {
            get
            {
                return _preReceivableSurplus;
            }
            set
            {
                // For example, "1200" becomes "1200 " plus GetCnString("1200"). The getter returns
                // null only before the first set.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    _preReceivableSurplus = value + " " + Common.MoneyToString.GetCnString(value);
                }
                else
                {
                    _preReceivableSurplus = "";
                }
            }
        }

        private string _hang;
        public string Hang
        {
            get
            {
                return _hang;
            }
            set
            {
                // Follows the same rule as PreReceivableSurplus, so a blank value prints nothing.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    _hang = value + " " + Common.MoneyToString.GetCnString(value);
                }
                else
                {
                    _hang = "";
                }
            }
        }

        private string _receivable;
        public string Receivable
        {
            get
            {
                return _receivable;
            }
            set
            {
                // Follows the same rule again, applied to the receivable amount.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    _receivable = value + " " + Common.MoneyToString.GetCnString(value);
                }
                else
                {
                    _receivable = "";
                }
            }
        }
    }
}
