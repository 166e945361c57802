/*
 * Pairs a list of T entries with one OrderAccount of totals, serialized under the fixed names List
 * and TuOrderAcc.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Utils
{
    /// <summary>
    /// 账务明细及其按业务类型汇总的订单余额
    /// </summary>
    [DataContract]
    public class Balance<T>
    {
        /// <summary>
        /// A new object starts with an empty list and zeroed totals, but data lacking these members
        /// deserializes to null, because field initializers are not run.
        /// </summary>
        [DataMember(Name = "List")]
        private IList<T> _list = new List<T>();

        [DataMember(Name = "TuOrderAcc")]
        private OrderAccount _tu_order_acc = new OrderAccount();

        public IList<T> List
        {
            get { return _list; }
            set { _list = value; }
        }

        public OrderAccount TuOrderAcc
        {
            get { return _tu_order_acc; }
            set { _tu_order_acc = value; }
        }
    }
}
