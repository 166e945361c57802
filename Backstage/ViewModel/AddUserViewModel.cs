/*
 * Backs a form that adds or edits a user. The constructor takes an HUser, loads departments,
 * positions (THEmpl) and roles through WareHouseConnect, and turns stored short flags into bool
 * properties the view binds to. Save checks the required fields and finds or creates the
 * department and position by name. It then limits the discount to 0–10, writes a THUser, and adds
 * or deletes each user-role row. Every exit path of Save sets HUser.IsSuccess, and Save returns
 * it, so callers can read the result either way.
 */
using Common;
using Common.Event;
using Common.ViewModelBase;
using Model;
using Model.HotelService;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Backstage.ViewModel
{
    /// <summary>
    /// Each setter calls RaisePropertyChanged so the bound view refreshes, and Save reads back the
    /// same properties the view writes.
    /// </summary>
    public class AddUserViewModel : BaseViewModel
    {
        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        public bool Save()
        {
            // IsStringMissing rejects whitespace-only values as well as null or empty ones, so an
            // account of "  " is refused here.
            if (IsStringMissing(HUser._user_id) || IsStringMissing(HUser._password) || IsStringMissing(HUser._name))
            {
                ErrorTip = "账号或姓名或密码不能为空！";
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = ErrorTip });
                HUser.IsSuccess = false;
                return false;
            }
            // The limit is required only when manual pricing is on; otherwise a null limit passes
            // through and is saved as null.
            if (AllowManualPrice && DiscountLowerLimit == null)
            {
                ErrorTip = "打折下限不能为空！";
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = ErrorTip });
                HUser.IsSuccess = false;
                return false;
            }

            THDept hDept = new THDept();
            // A department picked from the list takes priority over the typed ManualDept; when
            // both are blank, the whole department lookup or creation block below is skipped.
            if (SelectDepts == null || string.IsNullOrWhiteSpace(SelectDepts._dept_name))
            {
                hDept._dept_name = ManualDept;
            }
            else
            {
                hDept._dept_name = SelectDepts._dept_name;
            }
            if (!string.IsNullOrWhiteSpace(hDept._dept_name))
            {
                // The lookup also carries the user's _isLink as the group flag, so a match depends
                // on both the name and that flag.
                hDept._is_group_dept = (short)HUser._isLink;
                var hDepts = WareHouseConnect.QueryHDept(hDept);
                // With no match, a new department is created with parent "0" and a code from
                // GetSerialNo; a "0" result aborts Save without showing a message.
                if (hDepts.Length == 0)
                {
                    hDept._dept_code = WareHouseConnect.GetSerialNo(Constants.HBM);
                    hDept._parent_id = "0";
                    var flag = WareHouseConnect.UpdateorAddHDept(hDept);
                    if (flag == "0")
                    {
                        HUser.IsSuccess = false;
                        return false;
                    }
                }
                else
                {
                    hDept._dept_code = hDepts[0]._dept_code;
                }
            }

            THEmpl empl = new THEmpl();
            // SelectEmpl's getter never returns null (it creates an empty THEmpl), so an
            // unselected position appears as a blank _empl_name and falls through to ManualEmpl.
            if (SelectEmpl == null || string.IsNullOrWhiteSpace(SelectEmpl._empl_name))
            {
                empl._empl_name = ManualEmpl;
            }
            else
            {
                empl._empl_name = SelectEmpl._empl_name;
            }
            if (!string.IsNullOrWhiteSpace(empl._empl_name))
            {
                // Unlike the department search, the position search passes no group flag, so the
                // same position record serves chain and non-chain users.
                var empls = WareHouseConnect.SearchHEmpl(empl);
                if (empls.Count <= 0)
                {
                    empl._empl_code = WareHouseConnect.GetSerialNo(Constants.HZW);
                    empl._creater = "admin";
                    var flag1 = WareHouseConnect.UpdateorAddHEmpl(empl);
                    // As with departments, a "0" from the save ends Save with IsSuccess false and
                    // no message.
                    if (flag1 == "0")
                    {
                        HUser.IsSuccess = false;
                        return false;
                    }
                }
                else
                {
                    empl._empl_code = empls[0]._empl_code;
                }
            }

            // Example: 12 becomes 10, -1 becomes 0, and 8.5 is unchanged; a null limit stays null
            // because lifted comparisons with null are false.
            if (DiscountLowerLimit < 0)
            {
                DiscountLowerLimit = 0;
            }

            if (DiscountLowerLimit > 10)
            {
               DiscountLowerLimit = 10;
            }

            // A fresh THUser is built from HUser, but the department and position codes come from
            // the lookups above rather than from HUser.
            var hUser = new THUser();
            hUser._id = HUser._id;//主键
            // When the edited user has no _link_code, the value from Common.User.GetUser() is
            // used.
            hUser._link_code = HUser._link_code ?? Common.User.GetUser()._link_code;//单位编码
            hUser._user_id = HUser._user_id;//用户ID
            hUser._name = HUser._name; //姓名
            hUser._password = HUser._password; //密码
            hUser._dept_code = hDept._dept_code; //所在部门
            hUser._empl_no = HUser._empl_no; //员工编号
            hUser._birthday = HUser._birthday; //生日
            hUser._position_id = empl._empl_code; //职位
            hUser._fingerprint = HUser._fingerprint; //指纹
            hUser._mobile = HUser._mobile; //手机
            hUser._qq = HUser._qq;  //QQ
            hUser._weixin = HUser._weixin; //微信
            hUser._remark = HUser._remark; //备注
            hUser._forbidden = HUser._forbidden ?? 0; //是否停用
            hUser._salesman = (short)(IsSalesman ? 1 : 0); //是否业务员
            // IsSex true is stored as 0 and false as 1, which matches the constructor mapping _sex
            // == 1 to IsSexGrid.
            hUser._sex = (short)(IsSex ? 0 : 1); //性别
            hUser._allow_manual_price = (short)(AllowManualPrice ? 1 : 0);//是否允许修改业务订价
            hUser._discount_lower_limit = DiscountLowerLimit;//打折下限
            hUser._isLink = HUser._isLink;

            // Only ERROR0 and ERROR2 are treated as failures; any other result counts as saved and
            // triggers the role update.
            var ret = WareHouseConnect.UpdateorAddHUser(hUser);
            if (ret.Equals(Constants.ERROR0))
            {
                HUser.IsSuccess = false;
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "保存失败" });
            }
            else if (ret.Equals(Constants.ERROR2))
            {
                HUser.IsSuccess = false;
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "账号已存在" });
            }
            else
            {
                // Every listed role is written: selected ones are upserted and unselected ones
                // deleted, so the stored roles follow the checkboxes.
                foreach (var item in RoleList)
                {
                    var hUserRole = new THUserRole
                    {
                        _id = item._id,////主键
                        _user_id = hUser._user_id,//用户ID
                        _role_code = item._role_code,//角色编码
                        _is_link_role = 0,//是否连锁角色
                        _creater = "admin",
                    };
                    // This overrides the 0 set in the initializer with the user's _isLink.
                    hUserRole._is_link_role = (short)HUser._isLink;
                    if (item.IsSelected)
                    {
                        WareHouseConnect.UpdateorAddHUserRole(hUserRole);
                    }
                    else
                    {
                        WareHouseConnect.DeleteHUserRole(hUserRole);
                    }
                }

                HUser.IsSuccess = true;
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "保存成功" });
            }
           
            return HUser.IsSuccess;
        }

        #endregion

        #region 字符串检测方法
        /// <summary>
        /// 字符串检测
        /// </summary>
        /// <param name="value">要检测的字符串</param>
        /// <returns>true 为空 ，false 非空</returns>
        private static bool IsStringMissing(string value)
        {
            // Example: null, "" and "   " all return true; " a " returns false.
            return String.IsNullOrEmpty(value) || value.Trim() == String.Empty;
        }
        #endregion

        #region 字段属性
        private string _errorTip;
        private bool _isEdit;
        private HUser _hUser;
        ObservableCollection<HRole> _roleList;
        private bool _isSex;
        private bool _isSexGrid;
        private ObservableCollection<THEmpl> _emplList;
        private THEmpl _selectEmpl;
        private string _manualEmpl;
        private ObservableCollection<HDepts> _deptList;
        private HDepts _selectDepts;
        private string _manualDept;

        private bool _isSalesman;
        private bool _AllowManualPrice;
        private float? _DiscountLowerLimit;

        /// <summary>
        /// Shown only when the constructor sees _isLink == 1.
        /// </summary>
        public Visibility LinkTipsVisibility
        {
            get { return _LinkTipsVisibility; }
            set
            {
                _LinkTipsVisibility = value;
                RaisePropertyChanged("LinkTipsVisibility");
            }
        }
        private Visibility _LinkTipsVisibility = Visibility.Collapsed;

        /// <summary>
        /// 消息提示
        /// </summary>
        public string ErrorTip
        {
            get { return _errorTip; }
            set
            {
                _errorTip = value;
                this.RaisePropertyChanged("ErrorTip");
            }
        }


        /// <summary>
        ///是否编辑客户信息
        /// </summary>
        public bool IsEdit
        {
            get { return _isEdit; }
            set
            {
                _isEdit = value;
                this.RaisePropertyChanged("IsEdit");
            }
        }
        public HUser HUser
        {
            // Lazy creation means Save and the bindings get an empty HUser instead of null before
            // one is assigned.
            get { return _hUser ?? (_hUser = new HUser()); }
            set
            {
                _hUser = value;
                this.RaisePropertyChanged("HUser");
            }
        }
        public ObservableCollection<HRole> RoleList
        {
            get { return _roleList ?? (_roleList = new ObservableCollection<HRole>()); }
            set
            {
                _roleList = value;
                this.RaisePropertyChanged("RoleList");
            }
        }


        /// <summary>
        /// 是否小姐
        /// </summary>
        public bool IsSex
        {
            get { return _isSex; }
            set
            {
                _isSex = value;
                RaisePropertyChanged("IsSex");
                // Setting IsSex true clears IsSexGrid. Clearing sets false, and a false value does
                // not touch the partner, so the pair never loops.
                if (IsSex)
                {
                    IsSexGrid = false;
                }
            }
        }
        /// <summary>
        /// 是否先生
        /// </summary>
        public bool IsSexGrid
        {
            get { return _isSexGrid; }
            set
            {
                _isSexGrid = value;
                RaisePropertyChanged("IsSexGrid");
                // Mirror of IsSex: setting true clears IsSex, and setting false leaves IsSex
                // alone.
                if (IsSexGrid)
                {
                    IsSex = false;
                }
            }
        }


        /// <summary>
        /// 职位
        /// </summary>
        public ObservableCollection<THEmpl> EmplList
        {
            // Unlike the other lazy getters, this one assigns through the property setter, so the
            // first read also raises EmplList's change notification.
            get { return _emplList ?? (EmplList = new ObservableCollection<THEmpl>()); }
            set
            {
                _emplList = value;
                RaisePropertyChanged("EmplList");
            }
        }

        /// <summary>
        /// 选定的职位信息
        /// </summary>
        public THEmpl SelectEmpl
        {
            get { return _selectEmpl ?? (_selectEmpl = new THEmpl()); }
            set
            {
                _selectEmpl = value;
                RaisePropertyChanged("SelectEmpl");
            }
        }
        /// <summary>
        /// 手动输入的职位
        /// </summary>
        public string ManualEmpl
        {
            get { return _manualEmpl; }
            set
            {
                _manualEmpl = value;
                RaisePropertyChanged("ManualEmpl");
            }
        }

        /// <summary>
        /// 部门
        /// </summary>
        public ObservableCollection<HDepts> DeptList
        {
            get
            {

                // There is no lazy default here; the list is null until the constructor assigns
                // it.
                return _deptList;
            }
            set
            {
                _deptList = value;
                RaisePropertyChanged("DeptList");
            }
        }

        /// <summary>
        /// 选定的部门信息
        /// </summary>
        public HDepts SelectDepts
        {
            // Save treats a null value or a blank _dept_name as "nothing selected".
            get { return _selectDepts; }
            set
            {
                _selectDepts = value;
                RaisePropertyChanged("SelectDepts");
            }
        }
        /// <summary>
        /// 手动输入的部门
        /// </summary>
        public string ManualDept
        {
            get { return _manualDept; }
            set
            {
                _manualDept = value;
                RaisePropertyChanged("ManualDept");
            }
        }

        public bool IsSalesman
        {
            get { return _isSalesman; }
            set
            {
                _isSalesman = value;
                RaisePropertyChanged("IsSalesman");
            }
        }

        public bool AllowManualPrice
        {
            get { return _AllowManualPrice; }
            set
            {
                _AllowManualPrice = value;
                RaisePropertyChanged("AllowManualPrice");
            }
        }

        public float? DiscountLowerLimit
        {
            get { return _DiscountLowerLimit; }
            set
            {
                _DiscountLowerLimit = value;
                RaisePropertyChanged("DiscountLowerLimit");
            }

        }




        #endregion

        /// <summary>
        ///     角色
        /// </summary>
        /// <param name="hUser"></param>
        public AddUserViewModel(HUser hUser)
        {
            HUser = hUser;
            // Any _isLink other than 1 keeps the chain tip hidden.
            if (HUser._isLink == 1)
            {
                LinkTipsVisibility = Visibility.Visible;
            }
            else
            {
                LinkTipsVisibility = Visibility.Collapsed;
            }
            // True exactly when the incoming user has no _user_id.
            IsEdit = string.IsNullOrEmpty(HUser._user_id); //是否编辑信息


            var hDept = new THDept();
            hDept._is_group_dept = (short)HUser._isLink;
            DeptList = WareHouseConnect.SearchHDept(hDept);
            // FirstOrDefault yields null when no department has the user's code, and Save then
            // falls back to ManualDept.
            SelectDepts = DeptList.FirstOrDefault(x => x._dept_code == HUser._dept_code);

            EmplList = WareHouseConnect.SearchHEmpl(new THEmpl());
            // If nothing matches, the null assigned here is replaced by an empty THEmpl on the
            // next read of SelectEmpl.
            SelectEmpl = EmplList.FirstOrDefault(x => x._empl_code == HUser._position_id);

            // Only 1 selects IsSexGrid; any other _sex value, including 0, selects IsSex.
            if (HUser._sex == 1)
            {
                IsSexGrid = true;
            }
            else
            {
                IsSex = true;
            }

            // Only a _salesman of 1 turns IsSalesman on.
            if (HUser._salesman == 1)
            {
                IsSalesman = true;
            }
            else
            {
                IsSalesman = false;
            }

            // Only a stored value of exactly 1 enables manual pricing; null or any other number
            // leaves it off.
            if (hUser._allow_manual_price != null && hUser._allow_manual_price == 1)
            {
                AllowManualPrice = true;
            }
            else
            {
                AllowManualPrice = false;
            }
            // The limit is copied unchanged; limiting to 0–10 happens only in Save.
            DiscountLowerLimit = hUser._discount_lower_limit;

            var hRole = new THRole();
            hRole._is_link_role = (short)(HUser._isLink);
            // A user without an id is searched with a single space as _user_id.
            var hUserRole = new THUserRole { _user_id = HUser._user_id ?? " " };
            hUserRole._is_link_role = (short)hUser._isLink;
            // The search gets both the role filter and the user filter, and Save later reads each
            // returned role's IsSelected.
            RoleList = WareHouseConnect.SearchHRoleAndUserRole(hRole, hUserRole);
        }
    }
}
