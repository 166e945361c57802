/*
 * Data contract describing one hotel: contact details, codes, logo images, service and use dates,
 * version information and an SMS signature. Members are private fields exposed by pass-through
 * properties. The wire names are therefore the underscore field names, and renaming a property
 * alone leaves the contract unchanged. No member is validated or derived.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THHotel
    {
        [DataMember] private string _address;
        public string Address { get { return _address; } set { _address = value; } }
        /// <summary>
        /// Logos are held as raw byte arrays, which the data contract serializer writes as base64
        /// text, so each image grows by about a third on the wire. The setter keeps the caller's
        /// array reference rather than a copy.
        /// </summary>
        [DataMember] private byte[] _barcode_logo;
        public byte[] BarcodeLogo { get { return _barcode_logo; } set { _barcode_logo = value; } }
        /// <summary>
        /// The property name Client_num breaks the PascalCase pattern of its siblings, so callers
        /// must use it as spelled; the contract name is _client_num either way.
        /// </summary>
        [DataMember] private int? _client_num;
        public int? Client_num { get { return _client_num; } set { _client_num = value; } }
        [DataMember] private DateTime? _create_time;
        public DateTime? CreateTime { get { return _create_time; } set { _create_time = value; } }
        [DataMember] private string _fax;
        public string Fax { get { return _fax; } set { _fax = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private byte[] _hotel_logo;
        public byte[] HotelLogo { get { return _hotel_logo; } set { _hotel_logo = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _link_code;
        public string LinkCode { get { return _link_code; } set { _link_code = value; } }
        [DataMember] private string _linkman;
        public string Linkman { get { return _linkman; } set { _linkman = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember] private string _qlyhotelcode;
        public string QlyHotelCode { get { return _qlyhotelcode; } set { _qlyhotelcode = value; } }
        [DataMember] private string _regcode;
        public string RegCode { get { return _regcode; } set { _regcode = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private string _reserve_tel;
        public string ReserveTel { get { return _reserve_tel; } set { _reserve_tel = value; } }
        /// <summary>
        /// ServiceDate, UseDate and CreateTime are separate nullable dates; nothing orders them or
        /// checks that one follows another.
        /// </summary>
        [DataMember] private DateTime? _service_date;
        public DateTime? ServiceDate { get { return _service_date; } set { _service_date = value; } }
        [DataMember] private string _sms_sign;
        public string SmsSign { get { return _sms_sign; } set { _sms_sign = value; } }
        [DataMember] private string _tel;
        public string Tel { get { return _tel; } set { _tel = value; } }
        [DataMember] private DateTime? _use_date;
        public DateTime? UseDate { get { return _use_date; } set { _use_date = value; } }
        /// <summary>
        /// Version and VersionType are plain strings, so comparing versions needs parsing by the
        /// reader.
        /// </summary>
        [DataMember] private string _version;
        public string Version { get { return _version; } set { _version = value; } }
        [DataMember] private string _version_type;
        public string VersionType { get { return _version_type; } set { _version_type = value; } }
        [DataMember] private string _web_addr;
        public string WebAddr { get { return _web_addr; } set { _web_addr = value; } }
        [DataMember] private string _zhhotelcode;
        public string Zhhotelcode { get { return _zhhotelcode; } set { _zhhotelcode = value; } }
    }
}
