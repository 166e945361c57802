/*
 * Holds the data for a VIP registration slip: card, card type, holder details, remark and
 * operator, all as plain strings. CardType here is stored unchanged, without the "卡类型:" label that
 * CheckInPrintModel and DetailBillPrintModel add.
 */
namespace PrintDocument.PrintModel
{
   public class VipRegistrationPrintModel:BasePrintModel
    {
       public string RegistrationDate
       {
           get;
           set;
       }
       public string CardID
       {
           get;
           set;
       }
       public string CardType
       {
           get;
           set;
       }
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
        public string IDNo
        {
            get;
            set;
        }
        public string Remark
        {
            get;
            set;
        }
        public string Phone
        {
            get;
            set;
        }
        public string Operator
        {
            get;
            set;
        }

    }
}
