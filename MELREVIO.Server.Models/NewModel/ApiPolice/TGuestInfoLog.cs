/*
 * An empty data contract that serializes as an element with no members.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.ApiPolice
{
    [DataContract]
    public class TGuestInfoLog
    {
    }
}
