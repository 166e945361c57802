using System;

namespace Reports.ReportModels
{
   /// <summary>
   /// Price and Avgprice are decimal, but Money, TotalPrice and TotalNum are float. C# has no
   /// implicit conversion between these types, so moving a value across needs a cast, and a
   /// conversion to float keeps only about seven significant digits.
   /// </summary>
   public class GoodsSelaReportModel
    {
        /// <summary>
        /// 物品类别
        /// </summary>
       public string Catetitle { get; set; }
        /// <summary>
        /// 物品名称
        /// </summary>
       public string Goodstitle { get; set; }
        /// <summary>
        /// 规格
        /// </summary>
       public string SaleSize { get; set; }
        /// <summary>
        /// 金额
        /// </summary>
       public float Money { get; set; }
        /// <summary>
        /// 房间
        /// </summary>
       public string Roomno { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
       public string Creater { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
       public string No { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
       public int Num { get; set; }
        /// <summary>
        /// 单价
        /// </summary>
       public decimal Price { get; set; }
        /// <summary>
        /// 平均价格
        /// </summary>
       public decimal Avgprice { get; set; }
        /// <summary>
        /// 销售时间
        /// </summary>
       public DateTime Saletime { get; set; }
        /// <summary>
        /// 存储物品总金额
        /// </summary>
       public float TotalPrice { get; set; }
        /// <summary>
        /// 存储总物品数量
        /// </summary>
       public float TotalNum { get; set; }

        /// <summary>
        /// id
        /// </summary>
       public int Id { get; set; }

        /// <summary>
        /// StartTime and EndTime cannot be null and read as DateTime.MinValue on rows that carry no
        /// range.
        /// </summary>
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }

    }
}
