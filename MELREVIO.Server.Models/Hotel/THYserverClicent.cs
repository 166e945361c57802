/*
 * Holds three name pairs for column, table and primary key, each with a _c and an _s variant. It
 * also holds a Datatype string, an int? Flag and Yt, all serialized through their private fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THYserverClicent
    {
        /// <summary>
        /// Each _c/_s pair is set independently; nothing here keeps the two sides consistent or
        /// non-empty.
        /// </summary>
        [DataMember] private string _column_c;
        public string ColumnC { get { return _column_c; } set { _column_c = value; } }
        [DataMember] private string _column_s;
        public string ColumnS { get { return _column_s; } set { _column_s = value; } }
        [DataMember] private string _datatype;
        public string Datatype { get { return _datatype; } set { _datatype = value; } }
        [DataMember] private int? _flag;
        public int? Flag { get { return _flag; } set { _flag = value; } }
        [DataMember] private string _pk_c;
        public string PkC { get { return _pk_c; } set { _pk_c = value; } }
        [DataMember] private string _pk_s;
        public string PkS { get { return _pk_s; } set { _pk_s = value; } }
        [DataMember] private string _table_c;
        public string TableC { get { return _table_c; } set { _table_c = value; } }
        [DataMember] private string _table_s;
        public string TableS { get { return _table_s; } set { _table_s = value; } }
        [DataMember] private string _yt;
        public string Yt { get { return _yt; } set { _yt = value; } }
    }
}
