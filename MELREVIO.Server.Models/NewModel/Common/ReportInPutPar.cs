/*
 * Collects optional report filters in one serializable object. The auto-properties serialize under
 * their property names. Every member is nullable or a reference, including TopNum as an int?, so
 * null marks a filter the caller left out.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.Common
{
    /// <summary>
    /// 报表查询参数（客户端报表界面填写，按非空项过滤）
    /// </summary>
    [DataContract]
    public class ReportInPutPar
    {
        [DataMember]
        public string HotelCode { get; set; }

        /// <summary>
        /// StartTime and EndTime are both nullable, so either end of the range may be open; nothing
        /// here checks their order.
        /// </summary>
        [DataMember]
        public DateTime? StartTime { get; set; }

        [DataMember]
        public DateTime? EndTime { get; set; }

        /// <summary>操作员（业务员）</summary>
        [DataMember]
        public string Creater { get; set; }

        /// <summary>
        /// CreaterList is a separate member beside the single Creater, so either or both may be
        /// set.
        /// </summary>
        [DataMember]
        public List<string> CreaterList { get; set; }

        [DataMember]
        public string BusinessType { get; set; }

        /// <summary>子报表类型：1 单位消费，2 中介消费</summary>
        [DataMember]
        public string ChildReportType { get; set; }

        [DataMember]
        public string UnitCode { get; set; }

        [DataMember]
        public string UnitName { get; set; }

        [DataMember]
        public string MediName { get; set; }

        [DataMember]
        public string MemberArchivesNo { get; set; }

        /// <summary>排行取前几名</summary>
        [DataMember]
        public int? TopNum { get; set; }
    }
}
