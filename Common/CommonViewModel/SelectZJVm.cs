/*
 * Backs a paged agency picker for one guest. The constructor keeps the GuestState and loads the
 * first page. Refresh builds a filter from SearchText, the guest's IsGz flag and its hotel code,
 * and fetches one page of agencies. It converts each agency into a CheckInCustomer tagged "3" and
 * looks up its type name among the MEDI constants. Confirm and cancel send the same messages as
 * the member type picker: the selection under "SelectedCustomer", then a request to close the
 * SelectCustomer window.
 */
using Common.Command;
using Common.CommonView;
using Common.Event;
using Common.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;
using Model;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace Common.CommonViewModel
{
    public class SelectZJVm : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Guest context set once in the constructor and read by every Refresh.
        /// </summary>
        private GuestState _guestState;
        public SelectZJVm(GuestState guestState)
        {
            _guestState = guestState;
           
            Refresh(Constants.PageIndex,Constants.Pagesize);
        }
        public void Refresh(int pageindex, int pagesize)
        {
            CustomerObc.Clear();
            TUMedi mitem = new TUMedi();
            mitem._medi_name = SearchText;
            // Every query sends _is_disable as 0, along with the search text as the agency name.
            mitem._is_disable = 0;
            // When IsGz is set, the filter also carries an attach amount of 0; otherwise that
            // field keeps its default.
            if (_guestState.IsGz)
            {
                mitem._attach_amount = 0f;
            }
            // The hotel code is added only when the guest state has a non-empty one.
            if (!String.IsNullOrEmpty(_guestState.HotelCode))
            {
                mitem._hotel_code = _guestState.HotelCode;
            }
            // Page is replaced by the service result, and its List drives the rows. The previous
            // rows were already cleared above.
            Page = UserConnect.SearchUMediPage(mitem, new Model.HotelService.PageUtil() { _pageIndex = pageindex, _pagesize = pagesize });
            foreach (TUMedi item in Page.List)
            {
                CheckInCustomer ss = new CheckInCustomer();
                // The agency's type code is matched against the MEDI constants; an unmatched code
                // leaves MediType null. The first access to _MediTypeList loads those constants.
                THSysConstant mediType = _MediTypeList.FirstOrDefault(md=> md._code == item._type_code);
                ss.MediType = mediType != null ? mediType._name : null;
                ss.CustomerType = "3";
                ss.CustomerCode = item._medi_code;
                ss.CustormerName = item._medi_name;
                // CustormerOther gets the agency name as well.
                ss.CustormerOther = item._medi_name;
                ss.StandardCode = item._standard;
                ss.AttachAmount = item._attach_amount;
                ss.LinkMan = item._link_man;
                ss.Mobile = item._mobile;
               
                CustomerObc.Add(ss);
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

        private DataPage<TUMedi> _page;
        /// <summary>
        /// 分页
        /// </summary>
        public DataPage<TUMedi> Page {
            // Never returns null: an empty page is created on first read.
            get { return _page ?? (_page = new DataPage<TUMedi>()); }
            set
            {
                _page = value;
                RaisePropertyChanged("Page");
            }
        }

        private ObservableCollection<THSysConstant> _meditypelist;

        /// <summary>
        /// Loads the MEDI constants for the logged-in user's hotel on first read and caches them.
        /// Setting it to null makes the next read load them again.
        /// </summary>
        public ObservableCollection<THSysConstant> _MediTypeList
        {
            get
            {
                if (_meditypelist==null)
                {
                    _meditypelist = new ObservableCollection<THSysConstant>();
                    // The empty collection created just above is replaced right away by the
                    // service result.
                    _meditypelist =
                        HotelConnect.SearchHSysConstant(new THSysConstant() { _type = "MEDI", _hotel_code = User.GetUser()._hotel_code });
                }
                return _meditypelist;
            }
            set
            {
                _meditypelist = value;
                RaisePropertyChanged("_MediTypeList");
            }
        }
        #endregion
    }
}
