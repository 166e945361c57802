/*
 * Holds the data for a points redemption slip: date, card, name, consumption, gifts, surplus,
 * operator and remark, all as plain strings on top of the shared header. Nothing here checks that
 * Surplus follows from Consumption.
 */
namespace PrintDocument.PrintModel
{
   public class PointsRedeemPrintModel:BasePrintModel
    {
       public string RedeemDate
       {
           get;
           set;
       }
       public string CardID
       {
           get;
           set;
       }
       public string Name
       {
           get;
           set;
       }
       public string Consumption
       {
           get;
           set;
       }
        public string Gifts
        {
            get;
            set;
        }
        public string Surplus
        {
            get;
            set;
        }
        public string Operator
        {
            get;
            set;
        }
        public string RedeemRemark
        {
            get;
            set;
        }
    }
}
