/*
 * Holds page number, page size and total row count, and turns a page number into the count of rows
 * to skip.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Utils
{
    /// <summary>
    /// 分页参数：页码（从 1 起）、每页行数、总行数（查询后由 DAO 填入）
    /// </summary>
    [DataContract]
    public class PageUtil
    {
        /// <summary>
        /// A new object starts at page 1 with 20 rows per page, but data deserialized without these
        /// members gets 0, because the serializer skips field initializers.
        /// </summary>
        [DataMember]
        private int _pageIndex = 1;

        [DataMember]
        private int _pagesize = 20;

        /// <summary>总行数；DAO 以 ref 传入分页查询，故为字段</summary>
        [DataMember]
        public int _totalCount;

        public PageUtil()
        {
        }

        public PageUtil(int pageIndex)
        {
            _pageIndex = pageIndex;
        }

        public int PageIndex
        {
            get { return _pageIndex; }
            set { _pageIndex = value; }
        }

        public int Pagesize
        {
            get { return _pagesize; }
            set { _pagesize = value; }
        }

        /// <summary>
        /// 某页第一行之前的行数（从 0 起）：(页码-1)*每页行数
        /// </summary>
        public int getStartRow(int pageIndex)
        {
            // The argument is used, not PageIndex, and any value below 1 counts as page 1.
            if (pageIndex < 1)
            {
                pageIndex = 1;
            }
            // Page 3 at 20 rows gives (3-1)*20 = 40, and page 0 gives 0. The product is unchecked
            // int, so a very large page times the page size wraps to a negative number.
            return (pageIndex - 1) * _pagesize;
        }

        public void setTotalCount(int totalCount)
        {
            _totalCount = totalCount;
        }
    }
}
