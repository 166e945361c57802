/*
 * A view model for a form that creates or edits a back-office user account. The constructor passes
 * the given HUser to Refresh(HUser). That method loads hotels, departments, positions and roles
 * through the service connectors and turns the user's short flags into bindable booleans. The
 * parameterless Refresh reloads the same lists after the form's group/single mode changes, and
 * writes that mode back into HUser._isLink. Save checks the input, finds or creates the department
 * and position by name, builds a THUser, stores it, then adds or deletes one user-role row for
 * every listed role. Outcomes are shown through CustomShowMessage and recorded in HUser.IsSuccess.
 */
using System;
using System.Linq;
using Common;
using Common.Event;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Regions;
using Model;
using Model.HotelService;
using Model.HotelModels;
using Model.ServiceConnect;
using System.Collections.ObjectModel;
using System.Windows;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Unity;
using System.Windows.Controls;

namespace Backstage.ViewModel
{
    public class AddUserVM : BaseViewModel
    {
        private string _errorTip;
        private bool _isEdit;
        private HUser _hUser;
        private ObservableCollection<HRole> _roleList;
        private bool _isSex;
        /// <summary>
        /// Set when HUser._sex is 1. Save writes _sex back as 0 when IsSex is set and 1 otherwise,
        /// so these two flags stand for the two stored values.
        /// </summary>
        private bool _isSexGrid;
        private ObservableCollection<THEmpl> _emplList;
        private THEmpl _selectEmpl;
        /// <summary>
        /// Typed position name. Save uses it when no selected list entry has a name.
        /// </summary>
        private string _manualEmpl;
        private ObservableCollection<HDepts> _deptList;
        private ObservableCollection<THHotel> _hotelList;
        private THHotel _seletHotel;
        private HDepts _selectDepts;
        /// <summary>
        /// Typed department name. Save uses it when no selected list entry has a name.
        /// </summary>
        private string _manualDept;
        private bool _isSalesman;
        private bool _AllowManualPrice;
        /// <summary>
        /// Nullable. Save requires a value when AllowManualPrice is on, and clamps it to the range
        /// 0 to 10 before sending.
        /// </summary>
        private float? _DiscountLowerLimit;
        private bool _IsLink;
        private bool _IsSingle;
        private System.Windows.Visibility _LinkTipsVisibility=System.Windows.Visibility.Collapsed;
        /// <summary>
        /// Starts Hidden. Refresh(HUser) makes it Visible in the group edition, then hides it again
        /// for a single-hotel user when the logged-in operator has a hotel code.
        /// </summary>
        private System.Windows.Visibility _displayenable = Visibility.Hidden;
        /// <summary>
        /// Backs Displaymdnable. Refresh(HUser) makes it Visible in the group edition and Hidden
        /// otherwise.
        /// </summary>
        public Visibility _displaymdnable = Visibility.Hidden;
        public AddUserVM(HUser hUser)
        {
            // All loading happens in Refresh, so constructing this object already needs a
            // logged-in user and reachable services.
            Refresh(hUser);
        }
        /// <summary>
        /// 根据对象刷新界面
        /// </summary>
        /// <param name="hUser"></param>
        public void Refresh(HUser hUser)
        {
            // The value goes through the property so bindings are notified. When hUser is not
            // null, HUser and hUser below are the same object.
            HUser = hUser;
          // *****此处后加的(版本区分展示)与MyAppVM.cs中的方法类似  begin******
            HotelList = HotelConnect.SearchHotelsWidthLinkCode(((THUser)Common.User.GetUser())._link_code,Session.GetSession.SessionId());
            Displaymdnable = Visibility.Visible;
            // In the group edition, HUser._isLink chooses the mode: 0 means a single-hotel user,
            // and any other value means a group-level user.
            if (HotelConnect.IsLinkHotelVesion())
            {
                IsLink = true;//是否是集团版
                IsSingle = false;//含否单店版
                Displayenable = Visibility.Visible;
                if (HUser._isLink == 0)
                {
                    IsLink = false;
                    IsSingle = true;
                    if (!string.IsNullOrWhiteSpace(hUser._hotel_code))
                    {
                        // SingleOrDefault gives null when no hotel has this code. The list must
                        // not hold two hotels with the same code.
                        SeletHotel = HotelList.Where(x => x._hotel_code == hUser._hotel_code).SingleOrDefault();
                    }
                    if (!string.IsNullOrWhiteSpace(((THUser)Common.User.GetUser())._hotel_code))
                    {
                        Displayenable = Visibility.Hidden;
                    }
                    
                }
                else
                {
                    IsLink = true;
                    IsSingle = false;
                    Displayenable = Visibility.Visible;
                    
                }
              
            }         
            else
            {
                // Outside the group edition every user is treated as single-hotel.
                IsSingle = true;                //是否是单店版
                IsLink = false;
                Displaymdnable = Visibility.Hidden;
            }
            //********************************end*************************
            IsEdit = string.IsNullOrEmpty(HUser._user_id);
            // Before this line, IsEdit is set to true when the user has no id yet, which means a
            // new account. Departments are filtered by _is_group_dept, which takes the same value
            // as the user's _isLink.
            THDept dept = new THDept();
            dept._is_group_dept = (short)HUser._isLink;
            DeptList = WareHouseConnect.SearchHDept(dept);
            // An empty THEmpl is passed as the search filter.
            THEmpl employee = new THEmpl();
            EmplList = WareHouseConnect.SearchHEmpl(employee);

            // Leaves SelectDepts null when no department matches. Save then falls back to
            // ManualDept. SelectEmpl can't read as null, because its getter substitutes an empty
            // THEmpl.
            SelectDepts = DeptList.FirstOrDefault(x => x._dept_code == HUser._dept_code);
            SelectEmpl = EmplList.FirstOrDefault(x => x._empl_code == HUser._position_id);

           
            // Only _sex == 1 selects IsSexGrid. Any other value, including null, selects IsSex.
            // Each setter clears the other flag.
            if (HUser._sex == 1)
            {
                IsSexGrid = true;
            }
            else
            {
                IsSex = true;
            }

            if (HUser._salesman == 1)
            {
                IsSalesman = true;
            }
            else
            {
                IsSalesman = false;
            }
            // A null or any value other than 1 gives false.
            AllowManualPrice = hUser._allow_manual_price != null && hUser._allow_manual_price == 1 ? true : false;
            DiscountLowerLimit = hUser._discount_lower_limit;

            THRole role = new THRole();
            role._is_link_role = (short)HUser._isLink;
            // A single space is sent as the user id when HUser has none.
            THUserRole userRole = new THUserRole() { _user_id = HUser._user_id ?? " " };
            userRole._is_link_role = (short)hUser._isLink;
            // Replacing RoleList drops any earlier IsSelected marks before the saved assignments
            // are applied below.
            RoleList = WareHouseConnect.SearchHRoleAndUserRole(role, userRole);
            if (!string.IsNullOrWhiteSpace(HUser._user_id))
            {

                // For an existing user, each assigned role is marked selected in RoleList. Every
                // assigned role code is expected to appear exactly once in RoleList.
                ObservableCollection<THUserRole> userRoleList = WareHouseConnect.SearchHUserRole(new THUserRole() { _user_id =HUser._user_id ?? " " , _is_link_role = (short)HUser._isLink });
                userRoleList.ToList().ForEach(y => { RoleList.Where(z => z._role_code == y._role_code).SingleOrDefault().IsSelected = true; });
            }
        }
        /// <summary>
        /// 根据对象刷新界面
        /// </summary>
        public void Refresh()
        {
            // *****此处后加的(版本区分展示)与MyAppVM.cs中的方法类似  begin******
            Displaymdnable = Visibility.Visible;
            // Unlike Refresh(HUser), this sets Displaymdnable Visible in both editions. In the
            // group edition a single-hotel form reloads hotels and picks the user's hotel, or else
            // the first hotel, which needs a non-empty list. A group-level form clears SeletHotel.
            if (HotelConnect.IsLinkHotelVesion())
            {
                if (!IsLink)
                {
                    HotelList = HotelConnect.SearchHotelsWidthLinkCode(((THUser)Common.User.GetUser())._link_code, Session.GetSession.SessionId());
                    if (!string.IsNullOrWhiteSpace(HUser._hotel_code))
                    {
                        SeletHotel = HotelList.Where(x => x._hotel_code == HUser._hotel_code).SingleOrDefault();
                    }
                    else
                    {
                        // First() needs at least one hotel in the list.
                        SeletHotel = HotelList.First();
                    }
                }
                else
                {
                    SeletHotel = null;
                }
            }
            //********************************end*************************

            IsEdit = string.IsNullOrEmpty(HUser._user_id);
            // This query uses the _isLink value HUser held before this call. HUser._isLink is only
            // rewritten from IsSingle further down.
            THDept dept = new THDept();
            dept._is_group_dept = (short)HUser._isLink;
            DeptList = WareHouseConnect.SearchHDept(dept);
             THEmpl employee = new THEmpl();
            EmplList = WareHouseConnect.SearchHEmpl(employee);
            SelectDepts = DeptList.FirstOrDefault(x => x._dept_code == HUser._dept_code);
            SelectEmpl = EmplList.FirstOrDefault(x => x._empl_code == HUser._position_id);


            if (HUser._sex == 1)
            {
                IsSexGrid = true;
            }
            else
            {
                IsSex = true;
            }

            if (HUser._salesman == 1)
            {
                IsSalesman = true;
            }
            else
            {
                IsSalesman = false;
            }

            AllowManualPrice = HUser._allow_manual_price != null && HUser._allow_manual_price == 1 ? true : false;
            DiscountLowerLimit = HUser._discount_lower_limit;

            THRole role = new THRole();
            // IsSingle sets the role scope and is written into HUser._isLink. The role queries
            // below, and Save, then use the new mode.
            if (IsSingle)
            {
                role._is_link_role = 0;
                HUser._isLink = 0;
            }
            else
            {
                role._is_link_role = 1;
                HUser._isLink = 1;
            }
            THUserRole userRole = new THUserRole() { _user_id = HUser._user_id ?? " " };
            userRole._is_link_role = (short)HUser._isLink;
            RoleList = WareHouseConnect.SearchHRoleAndUserRole(role, userRole);
            if (!string.IsNullOrWhiteSpace(HUser._user_id))
            {

                // As in Refresh(HUser), every assigned role code is expected once in RoleList.
                ObservableCollection<THUserRole> userRoleList = WareHouseConnect.SearchHUserRole(
                    new THUserRole() { _user_id = HUser._user_id ?? " ", _is_link_role = (short)HUser._isLink });
                userRoleList.ToList().ForEach(y => { RoleList.Where(z => z._role_code == y._role_code).SingleOrDefault().IsSelected = true; });
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            // Account id, password and name must each contain non-blank text. IsStringMissing
            // treats null, empty and all-whitespace strings the same way.
            if (IsStringMissing(HUser._user_id) || IsStringMissing(HUser._password)
               || IsStringMissing(HUser._name))
            {
                ErrorTip = "账号或姓名或密码不能为空！";
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ErrorTip });
                HUser.IsSuccess = false;
                return false;
            }
            // A discount floor is required only when manual pricing is allowed.
            if (AllowManualPrice)
            {
                if (DiscountLowerLimit == null)
                {
                    ErrorTip = "打折下限不能为空！";
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ErrorTip });
                    HUser.IsSuccess = false;
                    return false;
                }
            }
            // The department is resolved by name. A selected entry's name wins, and ManualDept is
            // the fallback. If both are blank, no department code is set and the user is saved
            // without one.
            THDept tdept = new THDept();
            if (SelectDepts == null || string.IsNullOrWhiteSpace(SelectDepts._dept_name))
            {
                tdept._dept_name = ManualDept;
            }
            else
            {
                tdept._dept_name = SelectDepts._dept_name;
            }
            if (!string.IsNullOrWhiteSpace(tdept._dept_name))
            {
                tdept._is_group_dept =(short)HUser._isLink;
                //根据部门名称查询。
                THDept[] depts = WareHouseConnect.QueryHDept(tdept);
                // No department with this name and group flag exists, so one is created. It gets a
                // new code from GetSerialNo(Constants.HBM) and parent "0". A result of "0" stops
                // the save without a message.
                if ((depts).Length == 0)
                {
                    tdept._dept_code = WareHouseConnect.GetSerialNo(Constants.HBM);
                    tdept._parent_id = "0";
                    string result = WareHouseConnect.UpdateorAddHDept(tdept);
                    if (result == "0")
                    {
                        HUser.IsSuccess = false;
                        return false;
                    }
                }
                else
                {
                    // With several matches, the first one's code is reused.
                    tdept._dept_code = depts[0]._dept_code;
                }
            }

            //查询岗位
            THEmpl employee = new THEmpl();
            // The position is resolved the same way as the department, with new codes from
            // Constants.HZW. SelectEmpl is never null through its getter, so an empty name is what
            // triggers the ManualEmpl fallback.
            if (SelectEmpl == null || string.IsNullOrWhiteSpace(SelectEmpl._empl_name))
            {
                employee._empl_name = ManualEmpl;
            }
            else
            {
                employee._empl_name = SelectEmpl._empl_name;            
            }
            if (!string.IsNullOrWhiteSpace(employee._empl_name))
            {
                ObservableCollection<THEmpl> emplList = WareHouseConnect.SearchHEmpl(employee);
                if (emplList.Count <= 0)
                {
                    employee._empl_code = WareHouseConnect.GetSerialNo(Constants.HZW);
                    employee._creater = "admin";
                    string result = WareHouseConnect.UpdateorAddHEmpl(employee);
                    if (result == "0")
                    {
                        HUser.IsSuccess = false;
                        return false;
                    }
                }
                else {
                    employee._empl_code = emplList[0]._empl_code;  
                }
            }

            // Clamps to the range 0 to 10: 12.5 becomes 10 and -1 becomes 0. A null value passes
            // both checks unchanged, because comparisons with null are false.
            if (DiscountLowerLimit < 0)
            {
                DiscountLowerLimit = 0;
            }
            if (DiscountLowerLimit > 10)
            {
                DiscountLowerLimit = 10;
            }
            // _link_code falls back to the logged-in user's link code, and _forbidden falls back
            // to 0. Sex is stored as 0 for IsSex and 1 otherwise, which mirrors how Refresh reads
            // it. _isLink comes from IsSingle.
            THUser tHUser = new THUser()
            {
                _id=HUser._id,
                _link_code = HUser._link_code ?? ((THUser)Common.User.GetUser())._link_code,
                _user_id = HUser._user_id,
                _name = HUser._name,
                _password = HUser._password,
                _dept_code=tdept._dept_code,
                _empl_no =HUser._empl_no,
                _birthday=HUser._birthday,
                _position_id=employee._empl_code,
                _fingerprint=HUser._fingerprint,
                _mobile=HUser._mobile,
                _qq=HUser._qq,
                _weixin=HUser._weixin,
                _remark=HUser._remark,
                _forbidden=HUser._forbidden??0,
                _salesman = (short)(IsSalesman ? 1 : 0),
                _sex = (short)(IsSex ? 0 : 1),
                _allow_manual_price = (short)(AllowManualPrice ? 1 : 0),
                _discount_lower_limit = DiscountLowerLimit,
                _isLink = IsSingle ? 0 : 1,
            };
            // Copies the mode back so the role rows below use the saved value.
            HUser._isLink = tHUser._isLink;

            // A single-hotel user in the group edition gets the logged-in operator's hotel code if
            // there is one. Otherwise it gets the selected hotel, so SeletHotel must be set. In
            // every other case the operator's hotel code is used.
            if (HotelConnect.IsLinkHotelVesion() && !IsLink)
            {
                if (!string.IsNullOrWhiteSpace(((THUser)Common.User.GetUser())._hotel_code))
                {
                    tHUser._hotel_code = ((THUser)Common.User.GetUser())._hotel_code;
                }
                else
                {
                    tHUser._hotel_code = SeletHotel._hotel_code;
                }
            }
            else
            {
                tHUser._hotel_code = ((THUser)Common.User.GetUser())._hotel_code;
            }
            // Constants.ERROR0 means the save failed and Constants.ERROR2 means the account
            // already exists. Any other result counts as success. The result must not be null,
            // because Equals is called on it.
            string result2 =WareHouseConnect.UpdateorAddHUser(tHUser);
            if (result2.Equals(Constants.ERROR0))
            {
                HUser.IsSuccess = false;
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "保存失败" });
            }

            else if (result2.Equals(Constants.ERROR2))
            {
                HUser.IsSuccess = false;
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "账号已存在" });
            }
            else
            {
                // The stored assignments are synced to the checkboxes: selected roles are added or
                // updated, and unselected ones are deleted. Single-hotel users are keyed by hotel
                // code, and group-level users by the link code. The results of the role calls are
                // not checked.
                foreach (var role in RoleList)
                {

                    THUserRole userRole = new THUserRole() {
                        _id = role._id,
                        _user_id = tHUser._user_id,
                        _role_code = role._role_code,
                        _is_link_role = 0,
                        _creater = "admin",
                        _hotel_code = IsSingle?tHUser._hotel_code:((THUser)Common.User.GetUser())._link_code,
                    };
                    // Replaces the 0 set in the initializer with the user's saved mode.
                    userRole._is_link_role = (short)HUser._isLink;
                    if (role.IsSelected)
                    {
                        WareHouseConnect.UpdateorAddHUserRole(userRole);
                    }
                    else
                    {
                        WareHouseConnect.DeleteHUserRole(userRole);
                    }
                }
                HUser.IsSuccess = true;
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "保存成功" });
            }
            return HUser.IsSuccess;
        }

        
        private static bool IsStringMissing(string value)
        {
            // Trim removes all whitespace, so "   " counts as missing, just like null or "".
            return String.IsNullOrEmpty(value) || value.Trim() == String.Empty;
        }



        /// <summary>
        /// 界面相关
        /// </summary>
        public Visibility LinkTipsVisibility
        {
            get
            {
                return _LinkTipsVisibility;
            }
            set
            {
                _LinkTipsVisibility = value;
                this.RaisePropertyChanged("LinkTipsVisibility");
            }
        }

        public string ErrorTip
        {
            get
            {
                return _errorTip;
            }
            set
            {
                _errorTip = value;
                this.RaisePropertyChanged("ErrorTip");
            }
        }

        public bool IsEdit
        {
            get
            {
                return _isEdit;
            }
            set
            {
                _isEdit = value;
                this.RaisePropertyChanged("IsEdit");
            }
        }

        public HUser HUser
        {
            get
            {
                // Creates an empty HUser on first read, so this property never returns null.
                return _hUser ?? (_hUser = new HUser());
            }
            set
            {
                _hUser = value;
                this.RaisePropertyChanged("HUser");
            }
        }

        public ObservableCollection<HRole> RoleList
        {
            get
            {
                // Creates an empty collection on first read.
                return _roleList ?? (_roleList = new ObservableCollection<HRole>());
            }
            set
            {
                _roleList = value;
                this.RaisePropertyChanged("RoleList");
            }
        }

        public bool IsSex
        {
            get
            {
                return _isSex;
            }
            set
            {
                _isSex = value;
                this.RaisePropertyChanged("IsSex");
                // Setting true clears IsSexGrid. Setting false leaves IsSexGrid alone, so both
                // flags can end up false. The calls stop after one step, because setting the other
                // flag to false does not call back here.
                if (IsSex)
                {
                    IsSexGrid = false;
                }

            }
        }

        public bool IsSexGrid
        {
            get
            {
                return _isSexGrid;
            }
            set
            {
                _isSexGrid = value;
                this.RaisePropertyChanged("IsSexGrid");
                // Mirrors IsSex: setting true clears IsSex, and setting false changes nothing
                // else.
                if (IsSexGrid)
                {
                    IsSex = false;
                }
            }
        }

        public ObservableCollection<THEmpl> EmplList
        {
            get
            {
                // Goes through the setter, so the first read also raises PropertyChanged.
                return _emplList ?? (EmplList = new ObservableCollection<THEmpl>());
            }
            set
            {
                _emplList = value;
                this.RaisePropertyChanged("EmplList");
            }
        }

        public THEmpl SelectEmpl
        {
            get
            {
                // Returns a new empty THEmpl when none is selected. Callers check _empl_name, not
                // null.
                return _selectEmpl ?? (_selectEmpl = new THEmpl());
            }
            set
            {
                _selectEmpl = value;
                this.RaisePropertyChanged("SelectEmpl");
            }
        }

        public string ManualEmpl
        {
            get
            {
                return _manualEmpl;
            }
            set
            {
                _manualEmpl = value;
                this.RaisePropertyChanged("ManualEmpl");
            }
        }
        public ObservableCollection<HDepts> DeptList
        {
            get
            {
                // There is no lazy default, so this stays null until a Refresh loads it.
                return _deptList;
            }
            set
            {
                _deptList = value;
                this.RaisePropertyChanged("DeptList");
            }
        }

        public ObservableCollection<THHotel> HotelList
        {
            get
            {
                // Null until a Refresh loads hotels.
                return _hotelList;
            }
            set
            {
                _hotelList = value;
                this.RaisePropertyChanged("HotelList");
            }
        }

        public THHotel SeletHotel
        {
            get
            {
                return _seletHotel;
            }
            set
            {
                _seletHotel = value;
                this.RaisePropertyChanged("SeletHotel");
            }
        }


        public HDepts SelectDepts
        {
            get
            {
                return _selectDepts;
            }
            set
            {
                _selectDepts = value;
                this.RaisePropertyChanged("SelectDepts");
            }
        }

        public string ManualDept
        {
            get
            {
                return _manualDept;
            }
            set
            {
                _manualDept = value;
                this.RaisePropertyChanged("ManualDept");
            }

        }
       
        public bool IsSalesman
        {
            get
            {
                return _isSalesman;
            }
            set
            {
                _isSalesman = value;
                this.RaisePropertyChanged("IsSalesman");
            }
        }

        public bool AllowManualPrice
        {
            get
            {
                return _AllowManualPrice;
            }
            set
            {
                _AllowManualPrice = value;
                this.RaisePropertyChanged("AllowManualPrice");
            }
        }

        public float? DiscountLowerLimit
        {
            get
            {
                return _DiscountLowerLimit;
            }
            set
            {
                _DiscountLowerLimit = value;
                this.RaisePropertyChanged("DiscountLowerLimit");
            }
        }

        public bool IsLink
        {
            get
            {
                return _IsLink;
            }
            set
            {
                _IsLink = value;
                this.RaisePropertyChanged("IsLink");
            }
        }


        public bool IsSingle
        {
            get
            {
                return _IsSingle;
            }
            set
            {
                _IsSingle = value;
                this.RaisePropertyChanged("IsSingle");
            }
        }
         
        public System.Windows.Visibility Displayenable
        {
            get
            {
                return _displayenable;
            }
            set
            {
                _displayenable = value;
                this.RaisePropertyChanged("Displayenable"); 
            }
        }

        public System.Windows.Visibility Displaymdnable
        {
            get
            {
                return _displaymdnable;
            }
            set
            {
                _displaymdnable = value;
                this.RaisePropertyChanged("Displaymdnable");
            }
        }

        //是否使用前一个缓存对象
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returns true for every navigation context.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // In the group edition IsLink becomes true, then false again if the logged-in operator
            // has a hotel code. Outside the group edition it is false. IsSingle and the lists are
            // not touched here, so the parameterless Refresh has to run for them to follow.
            if (HotelConnect.IsLinkHotelVesion())
            {
                IsLink = true;//是否是集团版
                _IsLink = true;
                if (!string.IsNullOrEmpty(((THUser)Common.User.GetUser())._hotel_code))
                {
                    IsLink = false;
                    return;
                }
            }
            else
            {
                IsLink = false;
            }
        }
    }
}
