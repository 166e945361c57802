using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.ApiPolice
{
    [DataContract]
    public class TGuestInfoLog
    {
    }
}
