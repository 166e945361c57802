/*
 * Lets the user pick a check-in customer from one of three sources: members, protocol units or
 * Medi records, each chosen by a radio flag. Setting a flag to true loads that source into
 * CustomerObc as CheckInCustomer rows. Changing SearchText reloads whichever source is active,
 * with members taking precedence over units and units over Medi. The constructor picks the
 * starting source from GuestState.State, and assigning a row to SelectCustomer sets CanSave.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Model;
using Model.ServiceConnect;
using Model.HotelService;
using Model.UserModels;
using Model.UserService;
using Common.ViewModelBase;

namespace CheckIn.ViewModel
{
    public class SelectKyViewMode : BaseViewModel
    {
        private GuestState _guestState;
        private bool _canSave;
        /// <summary>
        /// Member mode is the default, but in the constructor's fallback branch no list is loaded
        /// until SearchText is set, because the flag is never assigned through its setter there.
        /// </summary>
        private bool _memberRad = true;
        private bool _unitRad;
        private bool _mediRad;
        /// <summary>
        /// Stays "Visible" while members are loaded and becomes "Hidden" when units or Medi records
        /// are loaded.
        /// </summary>
        private string _isEnable = "Visible";
        private DataPage<MemberAndGuest> _page;
        private bool _isVisible;
        private ObservableCollection<CheckInCustomer> _customerObc;
        private CheckInCustomer _selectCustomer;
        private string _searchText;

        public SelectKyViewMode(GuestState guestState)
        {
            _guestState = guestState;
            // State 1 assigns MemberRad through its setter, which runs GetMember(1,20). The false
            // assignments that follow load nothing, because the setters only fetch on true.
            if (guestState.State == 1)
            {
                MemberRad = true;
                UnitRad = false;
                MediRad = false;
                IsVisible = true;
            }
            else if (guestState.State == 2)
            {
                // UnitRad is set first so GetUnit runs. MemberRad still holds its field default of
                // true until the next line clears it.
                UnitRad = true;
                MemberRad = false;
                MediRad = false;
            }
            else if (guestState.State == 3)
            {
                UnitRad = false;
                MediRad = true;
                MemberRad = false;
            }
            else
            {
                // Any other state leaves the flags as initialised (member true) without running a
                // query, so CustomerObc stays empty.
                IsVisible = true;
            }
        }

        /// <summary>
        /// Loads one page of members with _member_state 1 whose card number matches SearchText and
        /// replaces CustomerObc with them. The raw server page is kept in Page.
        /// </summary>
        public void GetMember(int pageinext, int pagesize)
        {
            isEnable = "Visible";
            CustomerObc.Clear();
            PageUtil pageUtil = new PageUtil();
            pageUtil._pageIndex = pageinext;
            pageUtil._pagesize = pagesize;
            Page = UserConnect.QueryUMemberList(new TUMember() { _card_no = SearchText, _member_state = 1 }, pageUtil);

            ObservableCollection<MemberAndGuest> memberList = Page.List;
            // All member types are fetched once per call and matched in memory by _type_code,
            // rather than queried per member.
            ObservableCollection<TUMemberType> allTuMenberTypeList = UserConnect.SearchUMemberType(new TUMemberType());
            foreach (var memberClient in memberList)
            {
                var memberInfo = new CheckInCustomer();
                var memlist = allTuMenberTypeList.Where(x => x._type_code == memberClient.TuMember._member_type).ToList();

                string cardNo = string.Empty;
                // With a matching type the suffix includes the type name: name "Li", type "Gold"
                // and card "001" give "Li/(Gold001)". Without a match the result is "Li/(001)".
                if (memlist.Any())
                {
                    cardNo = "(" + memlist[0]._type_name + memberClient.TuMember._card_no + ")";
                }
                else
                {
                    cardNo = "(" + memberClient.TuMember._card_no + ")";
                }
                // "1" marks the row as a member; units use "2" and Medi records "3".
                memberInfo.CustomerType = "1";
                memberInfo.MemberType = memberClient.TuMember._member_type;
                memberInfo.CustomerCode = memberClient.TuMember._acc_no;
                memberInfo.CustormerName = memberClient.TuMember._name + "/" + cardNo;
                memberInfo.CustormerOther = memberClient.TuMember._card_no;
                memberInfo.ArchivesNo = memberClient.TuMember._archives_no;
                CustomerObc.Add(memberInfo);
            }
        }

        /// <summary>
        /// Replaces CustomerObc with protocol units whose _spell matches SearchText and whose
        /// _is_disable is 0.
        /// </summary>
        private void GetUnit()
        {
            isEnable = "Hidden";
            CustomerObc.Clear();
            TUProtocolUnit tut = new TUProtocolUnit();
            tut._spell = SearchText;
            tut._is_disable = 0;
            // When IsGz is set, the filter also carries _attach_amount 0. The hotel code is added
            // only when it is non-empty; otherwise _hotel_code stays unset in the filter.
            if (_guestState.IsGz)
            {
                tut._attach_amount = 0;
            }
            if (!string.IsNullOrEmpty(_guestState.HotelCode))
            {
                tut._hotel_code = _guestState.HotelCode;
            }
            ObservableCollection<TUProtocolUnit> unitList = UserConnect.SearchUProtocolUnit(tut);
            foreach (var result in unitList)
            {
                CheckInCustomer unit = new CheckInCustomer();
                unit.CustomerType = "2";
                unit.CustomerCode = result._archives_no;
                unit.CustormerName = result._name;
                unit.CustormerOther = result._link_man + "/" + result._mobile;
                unit.StandardCode = result._standard;
                unit.AttachAmount = result._attach_amount;
                CustomerObc.Add(unit);
            }
        }

        /// <summary>
        /// Follows the same flow as GetUnit against Medi records, matched by _medi_name, with
        /// CustomerType "3" and the name used for both display columns.
        /// </summary>
        private void GetMedi()
        {
            isEnable = "Hidden";
            CustomerObc.Clear();
            TUMedi tut = new TUMedi();
            tut._medi_name = SearchText;
            tut._is_disable = 0;
            if (_guestState.IsGz)
            {
                tut._attach_amount = 0;
            }
            if (!string.IsNullOrEmpty(_guestState.HotelCode))
            {
                tut._hotel_code = _guestState.HotelCode;
            }
            ObservableCollection<TUMedi> unitList = UserConnect.SearchUMedi(tut);
            foreach (var result in unitList)
            {
                CheckInCustomer unit = new CheckInCustomer();
                unit.CustomerType = "3";
                unit.CustomerCode = result._medi_code;
                unit.CustormerName = result._medi_name;
                unit.CustormerOther = result._medi_name;
                unit.StandardCode = result._standard;
                unit.AttachAmount = result._attach_amount;
                CustomerObc.Add(unit);
            }
        }


        

        public bool CanSave
        {
            get { return _canSave; }
            set
            {
                _canSave = value;
                RaisePropertyChanged("CanSave");
            }
        }
        public bool MemberRad
        {
            get { return _memberRad; }
            set
            {
                _memberRad = value;
                RaisePropertyChanged("MemberRad");
                // Only a true value triggers a load. The selection field is cleared directly, so
                // no SelectCustomer change is raised and CanSave keeps its previous value.
                if (_memberRad)
                {
                    GetMember(1,20);
                    _selectCustomer = null;
                }
            }
        }

        public string isEnable
        {
            get
            {
                return _isEnable;
            }
            set
            {
                _isEnable = value;
                RaisePropertyChanged("isEnable");
            }
        }



        public bool UnitRad
        {
            get { return _unitRad; }
            set
            {
                _unitRad = value;
                RaisePropertyChanged("UnitRad");
                // Uses the same load-on-true rule as MemberRad, for protocol units.
                if (UnitRad)
                {
                    GetUnit();
                    _selectCustomer = null;
                }
            }
        }

        public bool MediRad
        {
            get { return _mediRad; }
            set
            {
                _mediRad = value;
                RaisePropertyChanged("MediRad");
                // Uses the same load-on-true rule as MemberRad, for Medi records.
                if (MediRad)
                {
                    GetMedi();
                    _selectCustomer = null;
                }
            }
        }

        public DataPage<MemberAndGuest> Page
        {
            // The page is created lazily, so readers see an empty page before the first member
            // query.
            get { return _page??(_page = new DataPage<MemberAndGuest>()); }
            set { _page = value;
            RaisePropertyChanged("Page");
            }
        }


        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                RaisePropertyChanged("IsVisible");
            }
        }
        public ObservableCollection<CheckInCustomer> CustomerObc
        {
            get { return _customerObc ?? (_customerObc = new ObservableCollection<CheckInCustomer>()); }
            set
            {
                _customerObc = value;
                RaisePropertyChanged("CustomerObc");
            }
        }
        public CheckInCustomer SelectCustomer
        {
            // Reading while unset stores and returns an empty CheckInCustomer, so the getter never
            // yields null. CanSave changes only through the setter.
            get { return _selectCustomer ?? (_selectCustomer = new CheckInCustomer()); }
            set
            {
                _selectCustomer = value;
                RaisePropertyChanged("SelectCustomer");
                // Any non-null assignment enables saving; null disables it.
                if (_selectCustomer == null)
                {
                    CanSave = false;
                }
                else
                {
                    CanSave = true;
                }
            }
        }
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                RaisePropertyChanged("SearchText");
                // Every edit reruns the query for the active source, checked in member, unit, Medi
                // order. Members always restart at page 1 with 20 rows.
                if (MemberRad)
                {
                    GetMember(1, 20);
                }
                else if (UnitRad)
                {
                    GetUnit();
                }
                else if (MediRad)
                {
                    GetMedi();
                }
            }
        }
    }
}
