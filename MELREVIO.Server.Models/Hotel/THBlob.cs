/*
 * Data contract for a stored binary payload with its identifier and creation time.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THBlob
    {
        /// <summary>
        /// The setter stores the array reference as given, so later changes to the caller's array
        /// show through this property.
        /// </summary>
        [DataMember] private byte[] _big_blob;
        public byte[] BigBlob { get { return _big_blob; } set { _big_blob = value; } }
        [DataMember] private DateTime? _create_time;
        public DateTime? CreateTime { get { return _create_time; } set { _create_time = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
    }
}
