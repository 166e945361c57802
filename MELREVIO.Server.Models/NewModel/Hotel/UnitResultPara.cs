/*
 * The auto-properties serialize under their own names. IsChecked is a bool marked [DataMember], so
 * the selection travels with the row and reads false when absent.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.Hotel
{
    /// <summary>
    /// 单位/中介挂账明细一行（往来账、账簿、挂账明细报表）
    /// </summary>
    [DataContract]
    public class UnitResultPara
    {
        /// <summary>单位往来账 id</summary>
        [DataMember]
        public long? Id { get; set; }

        /// <summary>消费时间</summary>
        [DataMember]
        public DateTime? Time { get; set; }

        [DataMember]
        public string RoomNo { get; set; }

        /// <summary>客人姓名</summary>
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string UnitName { get; set; }

        /// <summary>营业项目</summary>
        [DataMember]
        public string BusinessDetail { get; set; }

        /// <summary>
        /// Money is a nullable float; null differs from 0, so a sum must skip nulls or treat them
        /// explicitly.
        /// </summary>
        [DataMember]
        public float? Money { get; set; }

        [DataMember]
        public string RelatedOrderNo { get; set; }

        /// <summary>界面勾选</summary>
        [DataMember]
        public bool IsChecked { get; set; }
    }
}
