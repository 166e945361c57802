/*
 * Carries one open flag and a type name. DataContractSerializer writes the private fields, so the
 * wire names are _is_open and _type_name, not the property names.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.ApiPolice
{
    [DataContract]
    public class ApiPoliceType
    {
        [DataMember] private bool _is_open;
        public bool IsOpen { get { return _is_open; } set { _is_open = value; } }
        [DataMember] private string _type_name;
        public string TypeName { get { return _type_name; } set { _type_name = value; } }
    }
}
