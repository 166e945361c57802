/*
 * Declares a serializable data contract with no members, so it serializes as an empty element.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THTemplateDetail
    {
    }
}
