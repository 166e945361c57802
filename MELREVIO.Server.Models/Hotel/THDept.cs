/*
 * Data contract for a hotel department with a code, a name, a group-department marker and a parent
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THDept
    {
        [DataMember] private string _dept_code;
        public string DeptCode { get { return _dept_code; } set { _dept_code = value; } }
        [DataMember] private string _dept_name;
        public string DeptName { get { return _dept_name; } set { _dept_name = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private int? _is_group_dept;
        public int? IsGroupDept { get { return _is_group_dept; } set { _is_group_dept = value; } }
        /// <summary>
        /// ParentId is a string while Id is a long?, so linking a department to its parent needs a
        /// conversion, such as comparing Id.ToString() with ParentId.
        /// </summary>
        [DataMember] private string _parent_id;
        public string ParentId { get { return _parent_id; } set { _parent_id = value; } }
    }
}
