/*
 * Carries a list of strings in Content. The empty-list initializer does not run when the
 * serializer creates the object, so a payload without the member leaves Content null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THOperation
    {
        [DataMember] private List<string> _content = new List<string>();
        public List<string> Content { get { return _content; } set { _content = value; } }
    }
}
