/*
 * Builds the list of customer type names a guest may choose from, and preselects the guest's
 * current type. Refresh maps each code in guestState.StateList to a CustomTypeEnum name, then
 * selects the entry whose text matches the enum name derived from guestState.State.
 */
using System.Linq;
using Common.ViewModelBase;
using System;
using System.Collections.ObjectModel;
using Model.UserModels;
using System.ComponentModel;
using Common.Event;

namespace Common.CommonViewModel
{
    public class SelectCustomerVm : BaseViewModel, INotifyPropertyChanged
    {
        public SelectCustomerVm(GuestState guestState)
        {
            Refresh(guestState);
        }
        public void Refresh(GuestState guestState)
        {
            CustomerType.Clear();
            // Codes 1 to 4 map, in order, to 会员类型, 单位, 中介 and 会员. Other codes are skipped, and a
            // repeated code adds its name again.
            foreach(var item in guestState.StateList)
            {
                switch (item)
                {
                    case 1:
                        CustomerType.Add(CustomTypeEnum.会员类型.ToString());
                        break;
                    case 2:
                        CustomerType.Add(CustomTypeEnum.单位.ToString());
                        break;
                    case 3:
                        CustomerType.Add(CustomTypeEnum.中介.ToString());
                        break;
                    case 4:
                        CustomerType.Add(CustomTypeEnum.会员.ToString());
                        break;
                }
            }
            // State is turned into text and parsed as a CustomTypeEnum. If the resulting name is
            // not in CustomerType, SelectedCustomerType becomes null.
            SelectedCustomerType = CustomerType.FirstOrDefault(x =>
                   x == Enum.Parse(typeof(CustomTypeEnum), guestState.State.ToString()).ToString());
        }


        #region  绑定属性
        private ObservableCollection<string> _CustomerType;
        public ObservableCollection<string> CustomerType
        {
            get { return _CustomerType ?? (_CustomerType = new ObservableCollection<string>()); }
            set
            {
                _CustomerType = value;
                RaisePropertyChanged("CustomerType");
            }
        }


        private string _selectedCustomerType;

        public string SelectedCustomerType
        {
            get { return _selectedCustomerType; }
            set
            {
                _selectedCustomerType = value;
                RaisePropertyChanged("SelectedCustomerType");
            }
        }
        #endregion
    }
}
