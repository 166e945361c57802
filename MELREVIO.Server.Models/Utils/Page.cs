/*
 * Pairs one page of rows of type T with the PageUtil that describes it, serialized under the fixed
 * names PageUtil and List.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Utils
{
    /// <summary>
    /// 一页查询结果：本页的行与分页参数（含总行数）
    /// </summary>
    [DataContract]
    public class Page<T>
    {
        /// <summary>
        /// Unlike List, this starts as null, so pageUtil must be set before its members are read.
        /// </summary>
        [DataMember(Name = "PageUtil")]
        private PageUtil _pageUtil;

        [DataMember(Name = "List")]
        private IList<T> _list = new List<T>();

        public PageUtil pageUtil
        {
            get { return _pageUtil; }
            set { _pageUtil = value; }
        }

        public IList<T> List
        {
            get { return _list; }
            set { _list = value; }
        }
    }
}
