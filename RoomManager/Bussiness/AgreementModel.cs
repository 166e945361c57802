/*
 * Bindable agreement entry holding a numeric code and a title. Each setter stores its value and
 * raises a change notice under the property's own underscore-prefixed name, so bindings must use
 * those names.
 */
using Model;

namespace RoomManager.Bussiness
{
    public class AgreementModel : ModelsBase
    {
        private int _code;
        private string _title;

        public int _Code
        {
            get { return _code; }
            set
            {
                _code = value;
                RaisePropertyChanged("_Code");
            }
        }

        public string _Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged("_Title");
            }
        }
    }
}
