/*
 * Holds the data for a VIP recharge slip: card, name, time, payment name, recharge and give
 * amounts, balance and cashier, all as plain text. Balance is not computed from RechargeAmount and
 * GiveAmount, so the caller supplies all three.
 */
namespace PrintDocument.PrintModel
{
   public class VipRechargePrintModel:BasePrintModel
    {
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
       public string RechargeTime
       {
           get;
           set;
       }
       public string PayName
       {
           get;
           set;
       }
       public string RechargeAmount
       {
           get;
           set;
       }
       public string GiveAmount
       {
           get;
           set;
       }
       public string Balance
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
