/*
 * Data contract for a hotel employee record holding a code, a name, the creator and an optional
 * numeric id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THEmpl
    {
        [DataMember] private string _creater;
        public string Creater { get { return _creater; } set { _creater = value; } }
        [DataMember] private string _empl_code;
        public string EmplCode { get { return _empl_code; } set { _empl_code = value; } }
        [DataMember] private string _empl_name;
        public string EmplName { get { return _empl_name; } set { _empl_name = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        /// <summary>
        /// Id is nullable, while EmplCode and HotelCode are strings with no check for null or
        /// uniqueness.
        /// </summary>
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
    }
}
