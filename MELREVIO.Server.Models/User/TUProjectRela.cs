/*
 * Links a hotel code, a model code and a project code as three strings; it has no Id, and nothing
 * here checks that the codes exist.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    [DataContract]
    public class TUProjectRela
    {
        [DataMember] private string _hotelcode;
        public string Hotelcode { get { return _hotelcode; } set { _hotelcode = value; } }
        [DataMember] private string _model_code;
        public string ModelCode { get { return _model_code; } set { _model_code = value; } }
        [DataMember] private string _project_code;
        public string ProjectCode { get { return _project_code; } set { _project_code = value; } }
    }
}
