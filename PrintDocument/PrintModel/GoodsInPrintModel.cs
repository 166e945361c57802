/*
 * Holds the data for a goods receipt: depot, supplier, order number, time and staff fields,
 * discount rate, sum and payment text, plus a GoodsList of BillInfo rows, which carry GoodsName,
 * GoodsCount, InPrice and TotalPrice. All properties are plain, and Sum is not computed from
 * GoodsList.
 */
using System.Collections.Generic;

namespace PrintDocument.PrintModel
{
    public class GoodsInPrintModel : BasePrintModel
    {
        public string InDepot
        {
            get;
            set;
        }
        public string OrderNo
        {
            get;
            set;
        }
        public string Cashier
        {
            get;
            set;
        }
        public string Supplier
        {
            get;
            set;
        }
        public string InDepotTime
        {
            get;
            set;
        }
        public string Manager
        {
            get;
            set;
        }
        public string Comments
        {
            get;
            set;
        }
        public string DiscountRate
        {
            get;
            set;
        }
        public string Sum
        {
            get;
            set;
        }
        public string Payment
        {
            get;
            set;
        }
        public List<BillInfo> GoodsList
        {
            get;
            set;
        }
    }
}
