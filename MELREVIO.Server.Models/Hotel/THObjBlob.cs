/*
 * Pairs an ObjectId and a TableName with a BlobId, plus an Attr string and its own Id, as a
 * serializable data contract. All three ids are long? and stay null when the payload omits them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THObjBlob
    {
        [DataMember] private string _attr;
        public string Attr { get { return _attr; } set { _attr = value; } }
        [DataMember] private long? _blob_id;
        public long? BlobId { get { return _blob_id; } set { _blob_id = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private long? _object_id;
        public long? ObjectId { get { return _object_id; } set { _object_id = value; } }
        [DataMember] private string _table_name;
        public string TableName { get { return _table_name; } set { _table_name = value; } }
    }
}
