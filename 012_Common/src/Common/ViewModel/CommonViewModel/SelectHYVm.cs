using Common.Command;
using Common.CommonView;
using Common.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;
using Model;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace Common.CommonViewModel
{
    /// <summary>
    /// 选择客户的会员列表（按卡号查；行的写法同 CheckIn 的 SelectKyViewMode.GetMember）
    /// </summary>
    public class SelectHYVm : BaseViewModel, INotifyPropertyChanged
    {
        public SelectHYVm()
        {
            Refresh(Constants.PageIndex, Constants.Pagesize);
        }
        public void Refresh(int pageindex, int pagesize)
        {
            CustomerObc.Clear();
            DataPage<MemberAndGuest> page = UserConnect.QueryUMemberList(new TUMember() { _card_no = string.IsNullOrEmpty(SearchText) ? null : SearchText, _member_state = 1 }, new PageUtil() { _pageIndex = pageindex, _pagesize = pagesize });
            ObservableCollection<TUMemberType> allTuMenberTypeList = UserConnect.SearchUMemberType(new TUMemberType());
            foreach (MemberAndGuest memberClient in page.List)
            {
                TUMemberType mtype = allTuMenberTypeList.FirstOrDefault(x => x._type_code == memberClient.TuMember._member_type);
                CheckInCustomer memberInfo = new CheckInCustomer();
                memberInfo.CustomerType = "1";
                memberInfo.MemberType = memberClient.TuMember._member_type;
                memberInfo.CustomerCode = memberClient.TuMember._acc_no;
                memberInfo.CustormerName = memberClient.TuMember._name + "/(" + (mtype != null ? mtype._type_name : "") + memberClient.TuMember._card_no + ")";
                memberInfo.CustormerOther = memberClient.TuMember._card_no;
                memberInfo.ArchivesNo = memberClient.TuMember._archives_no;
                CustomerObc.Add(memberInfo);
            }
        }


        #region  查询
        private ICommand _SearchCommand;

        public ICommand SearchCommand
        {
            get
            {
                return _SearchCommand ?? (_SearchCommand = new RelayCommand(param => SearchCom()));
            }
        }

        private void SearchCom()
        {
            Refresh(Constants.PageIndex, Constants.Pagesize);
        }
        #endregion

        #region  确定
        private ICommand _ConfirmCommand;

        public ICommand ConfirmCommand
        {
            get
            {
                return _ConfirmCommand ?? (_ConfirmCommand = new RelayCommand(param => ConfirmCom()));
            }
        }

        private void ConfirmCom()
        {
            Messenger.Default.Send<object>(SelectCustomer, "SelectedCustomer");
            Messenger.Default.Send<string, SelectCustomer>("CloseSelectCustomer");
        }
        #endregion

        #region  取消
        private ICommand _CancleCommand;

        public ICommand CancleCommand
        {
            get
            {
                return _CancleCommand ?? (_CancleCommand = new RelayCommand(param => CancleCom()));
            }
        }

        private void CancleCom()
        {
            Messenger.Default.Send<string, SelectCustomer>("CloseSelectCustomer");
        }
        #endregion

        #region  绑定属性
        private ObservableCollection<CheckInCustomer> _customerObc;
        public ObservableCollection<CheckInCustomer> CustomerObc
        {
            get { return _customerObc ?? (_customerObc = new ObservableCollection<CheckInCustomer>()); }
            set
            {
                _customerObc = value;
                RaisePropertyChanged("CustomerObc");
            }
        }

        private ObservableCollection<CheckInCustomer> _selectCustomer;
        public ObservableCollection<CheckInCustomer> SelectCustomer
        {
            get { return _selectCustomer ?? (_selectCustomer = new ObservableCollection<CheckInCustomer>()); }
            set
            {
                _selectCustomer = value;
                RaisePropertyChanged("SelectCustomer");
            }
        }

        private string _searchText;

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                RaisePropertyChanged("SearchText");
            }
        }
        #endregion
    }
}
