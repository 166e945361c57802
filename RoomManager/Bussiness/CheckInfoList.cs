/*
 * Bindable name and value pair. Each setter stores its field and raises a change notice for the
 * lowercase property name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Common.ViewModelBase;

namespace RoomManager.Bussiness
{
    public class CheckInfoList: BaseViewModel, INotifyPropertyChanged
    {
        private string _name;
        private string _value;

        public CheckInfoList()
        {
            _name = null;
            // Value starts as an empty string while name starts null, so a bound value field shows
            // blank text rather than null.
            _value = "";
        }

        public string name
        {
            get { return _name; }
            set { _name = value; RaisePropertyChanged("name"); }
        }

        public string value
        {
            get { return _value; }
            set { _value = value; RaisePropertyChanged("value"); }
        }
    }
}
