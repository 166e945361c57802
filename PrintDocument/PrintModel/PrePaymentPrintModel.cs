/*
 * Holds the data for a pre-payment slip. Beforehand works like the deposit amounts elsewhere:
 * non-blank text gets a space and the MoneyToString text appended. BeforehandType and
 * PreReceivableSurplus only replace null or blank input with "", and the other fields are plain.
 * Unlike in SettlementPrintModel, PreReceivableSurplus here gets no text amount appended.
 */
namespace PrintDocument.PrintModel
{
   public class PrePaymentPrintModel:BasePrintModel
    {
       private string _beforehand;
       public string Beforehand
       {
           get
           {
               return _beforehand;
           }
           set
           {
               // For example, "300" is stored as "300 " plus GetCnString("300"). Whitespace-only
               // input stores "" and GetCnString is never called.
               if (!string.IsNullOrWhiteSpace(value))
               {
                   _beforehand = value+" "+Common.MoneyToString.GetCnString(value);
               }
               else
               {
                   _beforehand = "";
               }
           }
       }

        private string _beforehandType;
        public string BeforehandType
        {
            get
            {
                return _beforehandType;
            }
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    _beforehandType = value;
                }
                else
                {
                    _beforehandType = "";
                }
            }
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
                if (!string.IsNullOrWhiteSpace(value))
                {
                    _preReceivableSurplus = value;
                }
                else
                {
                    _preReceivableSurplus = "";
                }
            }
        }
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
        /// <summary>
        /// PreReceivable is stored exactly as assigned, with no blank handling, unlike
        /// PreReceivableSurplus.
        /// </summary>
        public string PreReceivable
        {
            get;
            set;
        }
        public string Cashier
        {
            get;
            set;
        }
    }
}
