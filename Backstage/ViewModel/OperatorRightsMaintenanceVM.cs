/*
 * Backs an operator and rights maintenance screen with four kinds of data: a department tree, the
 * operators of the chosen department, a role list, and per-role permission trees split over ten
 * category tabs. Refresh and QueryWGoodsBySelectCategory load departments and users and join in
 * role names and hotel names. Refresh_Role and QueryTab2BySelectList load roles and their
 * permission rows. Bind and BindRolePerm turn those flat server lists into nested collections for
 * tree views. Inline edits are driven by the IsAddFlag, IsVisibility and IsEditFlag flags on the
 * nodes and are written back through Model.WareHouseConnect. Refresh and OnNavigatedTo derive
 * IsLink, which is copied into every query and save as _is_group_dept, _isLink or _is_link_role,
 * while the cached tab indexes and _selectData stop a repeated selection from querying again.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Common.Command;
using Common.ViewModelBase;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Regions;
using System.Linq;
using System.Windows;
using Model.HotelService;
using Model;
using System.Windows.Controls;
using Common;
using Microsoft.Practices.Prism.Commands;
using Common.Event;
using Common.ShowWindow;

namespace Backstage.ViewModel
{
    /// <summary>
    /// Through INavigationAware, Prism calls IsNavigationTarget, OnNavigatedTo and OnNavigatedFrom
    /// on this view model. Property change notifications go through the RaisePropertyChanged
    /// overloads of BaseViewModel.
    /// </summary>
    public class OperatorRightsMaintenanceVM : BaseViewModel, INotifyPropertyChanged,INavigationAware
    {
        private THDept[] _thDept;
        private THEmpl[] _thEmpl;
        /// <summary>
        /// Holds the department code last picked in the tree. QueryWGoodsBySelectCategory sets it,
        /// even for the synthetic root whose code is "0". Refresh copies any non-blank value into
        /// the user query as _dept_code.
        /// </summary>
        public string _dept;
        private THUser[] _thUser;
        private ObservableCollection<THUser> _userList;
        private RelayCommand _saveCommand;
        private RelayCommand _addCommand;
        private RelayCommand _addRoleCommand;
        private RelayCommand _cannelCommand;
        private THRole[] _thRole;
        private Device selectedItem;
        /// <summary>
        /// The setter raises a change notification only when a different reference is assigned.
        /// </summary>
        public Device SelectedItem
        {
            get
            {
                return this.selectedItem;
            }
            set
            {
                if (this.selectedItem != value)
                {
                    this.selectedItem = value;
                    this.RaisePropertyChanged("SelectedItem");
                }
            }
        }

        private TreeViewItem selectedTreeViewItem;
        /// <summary>
        /// Uses the expression overload of RaisePropertyChanged, and it returns early on the same
        /// reference so bound controls are not notified again.
        /// </summary>
        public TreeViewItem SelectedTreeViewItem
        {
            get
            {
                return this.selectedTreeViewItem;
            }
            set
            {
                if (selectedTreeViewItem == value)
                    return;

                selectedTreeViewItem = value;
                RaisePropertyChanged(() => SelectedTreeViewItem);
            }
        }
        /// <summary>
        /// Holds the category label sent as _remark when permission rows are queried.
        /// QueryTab2BySelectList overwrites it before each query, and its first value matches tab
        /// 0.
        /// </summary>
        private string _selectremark = "前台营业";

        /// <summary>
        /// It starts as a non-null collection so that outputList.Clear() in the first Refresh,
        /// which runs from the constructor, has an instance to clear.
        /// </summary>
        private ObservableCollection<HDepts> _outputList=new ObservableCollection<HDepts>();

        /// <summary>
        /// Captures the Unity container and region manager, then reads the M_YHGL system constant
        /// once. Refresh runs at the end, so the department tree and user list are filled before
        /// the view is first shown.
        /// </summary>
        public OperatorRightsMaintenanceVM(IUnityContainer unity, IRegionManager region)
        {
            this.DisPlayName = "操作员|权限维护";
            this._unity = unity;
            this._region = region;

            // First() throws when the constant has no row, and that would abort construction. The
            // _first_value is later compared with "1" in the rule that locks user rows.
            _isLinkControl = Model.ServiceConnect.HotelConnect.SearchHSysConstant(new THSysConstant { _code = "M_YHGL" }).First()._first_value;

            Refresh();
        }

        /// <summary>
        /// Recomputes IsLink, rebuilds the department tree and reloads the user list with its
        /// display fields filled in. Each of the two server phases has its own try block, so a
        /// failed department load still lets the user list load. QueryTab1BySelectIndex calls it
        /// for tab 0, and the user commands call it after a change.
        /// </summary>
        public void Refresh()
        {
            // IsLink ends true only when the hotel connection reports a linked version and the
            // logged-in user has no hotel code. For example, in a linked version with a user whose
            // _hotel_code is "H01", IsLink becomes false and the link rights area collapses.
            if (Model.ServiceConnect.HotelConnect.IsLinkHotelVesion())
            {
                IsLink = true;
                _IsLink = true;
                LinkRightsVisibility = Visibility.Visible;
                if (!string.IsNullOrEmpty(((THUser)User.GetUser())._hotel_code))
                {
                    LinkRightsVisibility = Visibility.Collapsed;
                    IsLink = false;
                }
            }
            else
            {
                LinkRightsVisibility = Visibility.Collapsed;
                IsLink = false;
            }
            try
            {
                THDept dept = new THDept();

                if (IsLink)
                {
                    dept._is_group_dept = 1;
                }
                else
                {
                    dept._is_group_dept = 0;
                }

                // Departments are filtered by _is_group_dept, 1 when linked and 0 otherwise. If
                // this call throws, DeptsList keeps its previous or lazily created value and Bind
                // still runs on it below.
                DeptsList = Model.WareHouseConnect.SearchHDept(dept);
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }
            outputList.Clear();
            // Bind inserts the synthetic root into DeptsList itself, so the flat list exposed
            // through DeptsList also holds that root after this line.
            outputList = Bind(DeptsList);

            THUser thUser = new THUser();
            // With no remembered department the filter is left unset, and the query is not
            // narrowed by department.
            if (!string.IsNullOrWhiteSpace(_dept))
            {
                thUser._dept_code = _dept;
            }

            try
            {
                if (IsLink)
                {
                    thUser._isLink = 1;
                }
                else
                {
                    thUser._isLink = 0;
                }

                // Four lookups follow: the filtered users, all user-role links, all roles and all
                // hotels. The joins below are done in memory with LINQ.
                UsersList = Model.WareHouseConnect.QueryHUser(thUser);

                var userRoles = Model.WareHouseConnect.SearchHUserRole(new THUserRole());
                var roleList = Model.WareHouseConnect.SearchHRole(new THRole());

                var hotelList = Model.ServiceConnect.HotelConnect.SearchHHotelList(new THHotel());

                foreach (var item in UsersList)
                {
                    if (!string.IsNullOrWhiteSpace(item._hotel_code))
                    {
                        // SingleOrDefault throws when two hotels share a code. The outer catch
                        // then stops the loop, and the remaining users keep no hotel or role
                        // names.
                        var s = hotelList.Where(x => x._hotel_code == item._hotel_code).SingleOrDefault();
                        if (s != null)
                        {
                            item.HotelName = s._name;
                        }
                    }
                    string userRoleName = string.Empty;
                    string roleName = string.Empty;
                    // The names of all roles linked to the user are joined, each with a trailing
                    // space. Roles "A" and "B" give RoleName "A B ". A link whose role code
                    // matches no role is skipped, and a user with no links gets an empty string.
                    var rolelist = userRoles.Where(x => x._user_id == item._user_id).ToList();
                    rolelist.ForEach(x =>
                    {
                        HRole str = roleList.Where(y => y._role_code == x._role_code).SingleOrDefault();

                        if (str != null)
                        {
                            roleName = str._role_name;
                            roleName += " ";
                            userRoleName += roleName;
                        }
                    });

                    item.RoleName = userRoleName;
                    item.Iscan = true;
                    // Iscan is false for the "admin" account. It is also false for every row when
                    // the version is linked, M_YHGL is "1" and the logged-in user belongs to a
                    // hotel, so a hotel-bound operator cannot act on any listed user in that
                    // setup.
                    if (item._user_id.Equals("admin") || (Model.ServiceConnect.HotelConnect.IsLinkHotelVesion() && _isLinkControl == "1" && !string.IsNullOrEmpty(((THUser)User.GetUser())._hotel_code)))
                    {
                        item.Iscan = false;
                    }

                }

            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }
        }

        /// <summary>
        /// Loads the roles of the current link mode, then all permissions, and then selects the
        /// first role and loads its rows for the permission tab that is current. It is called when
        /// a tab other than tab 0 is picked in QueryTab1BySelectIndex.
        /// </summary>
        public void Refresh_Role()
        {
            RolesList = new ObservableCollection<HRole>();
            THRole tf_h = new THRole();
            if (IsLink)
            {
                tf_h._is_link_role = 1;
            }
            else
            {
                tf_h._is_link_role = 0;
            }
            try
            {
                RolesList = Model.WareHouseConnect.SearchHRole(tf_h);
                // With no roles the method stops here, so PermissionsList, ShRole, EditRole and
                // _selectData keep their earlier values.
                if (RolesList == null || RolesList.Count <= 0) return;
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }

            PermissionsList = new ObservableCollection<HPermission>();
            THPermission permissionQuery = new THPermission();
            try
            {
                // The empty THPermission sets no filter on the permission query.
                PermissionsList = Model.WareHouseConnect.SearchHPermission(permissionQuery);

            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }

            if (RolesList != null && RolesList.Count > 0)
            {
                // Sets the first role as ShRole, which UpdateandsaveRolePerm later reads for its
                // role code. Recording its code in _selectData makes QueryRolePermBySelectRole
                // ignore a later pick of this same role.
                ShRole = RolesList.FirstOrDefault();
                QueryTab2BySelectList(RolesList.First(), _selectTab2Index);
                EditRole = true;
                _selectData = RolesList.First()._role_code;
            }
        }

        #region Tab1绑定组织机构树

        /// <summary>
        /// Holds the root nodes of the department tree. The setter raises a notification on every
        /// assignment, so replacing the whole collection in Refresh rebinds the tree.
        /// </summary>
        public ObservableCollection<HDepts> outputList
        {
            get
            {
                return this._outputList;
            }
            set
            {
                this._outputList = value;
                this.RaisePropertyChanged("outputList");
            }
        }

        /// <summary>
        /// Builds the tree in one pass. Nodes whose _parent_id is "-1" become roots, and every
        /// other node is added to the ThDeptses of the node that FindDownward finds for its parent
        /// code. The search runs over the whole flat list, so a parent that comes later in the list
        /// is still found. A node whose parent code matches nothing is left out of the tree. For
        /// example, A (code 10, parent 0) and B (code 11, parent 10) give "全部部门" &gt; A &gt; B.
        /// </summary>
        private ObservableCollection<HDepts> Bind(ObservableCollection<HDepts> nodes)
        {
            ObservableCollection<HDepts> outputCategoryList = new ObservableCollection<HDepts>();
            // The synthetic root gets code "0" and parent "-1". Departments stored with parent "0"
            // therefore hang under it, and the handlers below recognise it by its name "全部部门".
            nodes.Insert(0, new HDepts { _dept_code = "0", _dept_name = "全部部门", _parent_id = "-1" });
            //查询底下的
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i]._parent_id == "-1")//查顶级
                {
                    outputCategoryList.Add(nodes[i]);
                }
                else
                {
                    var result = FindDownward(nodes, nodes[i]._parent_id);

                    if (result != null)
                    {
                        result.ThDeptses.Add(nodes[i]);
                    }
                }
            }
            return outputCategoryList;
        }

        /// <summary>
        /// Searches depth first by _dept_code, checking each node before its children, and returns
        /// the first match or null. A null child collection counts as no match.
        /// </summary>
        private HDepts FindDownward(ObservableCollection<HDepts> nodes, string id)
        {
            if (nodes == null) return null;
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i]._dept_code == id)
                {
                    return nodes[i];
                }
                else
                {
                    HDepts result = FindDownward(nodes[i].ThDeptses, id);

                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            return null;
        }
        #endregion

        #region Tab2绑定权限树
        public ObservableCollection<HPermission> outputPermList { get; set; }
        private ObservableCollection<HPermission> BindPermission(ObservableCollection<HPermission> nodes)
        {
            ObservableCollection<HPermission> outputCategoryList = new ObservableCollection<HPermission>();
            //查询底下的
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i]._parent_code == null)//查顶级
                {
                    outputCategoryList.Add(nodes[i]);
                }
                else
                {
                    var result = FindDownwardPermission(nodes, nodes[i]._parent_code);

                    if (result != null)
                    {
                        result.ThPermissions.Add(nodes[i]);
                    }
                }
            }
            return outputCategoryList;
        }

        private HPermission FindDownwardPermission(ObservableCollection<HPermission> nodes, string id)
        {
            if (nodes == null) return null;
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i]._perm_code == id)
                {
                    return nodes[i];
                }
                else
                {
                    HPermission result = FindDownwardPermission(nodes[i].ThPermissions, id);

                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the permission tree for one tab. ParentCode "0" or "-1" marks a root, and other
        /// rows are attached to the row whose _perm_code equals their ParentCode. Each row also
        /// gets its parent back-reference, which is null for roots. A row whose parent is missing
        /// stays only in the flat list, and that flat list is what UpdateandsaveRolePerm saves.
        /// </summary>
        private ObservableCollection<HRolePerm> BindRolePerm(ObservableCollection<HRolePerm> nodes)
        {
            ObservableCollection<HRolePerm> outputCategoryList = new ObservableCollection<HRolePerm>();

            //查询底下的
            for (int i = 0; i < nodes.Count; i++)
            {
                if ("0".Equals(nodes[i].ParentCode) || "-1".Equals(nodes[i].ParentCode))//查顶级
                {
                    outputCategoryList.Add(nodes[i]);
                    nodes[i].parent = null;
                }
                else
                {
                    var result = FindDownwardRolePerm(nodes, nodes[i].ParentCode);
                    if (result != null)
                    {
                        result.ThRolePerms.Add(nodes[i]);
                        // The tree holds the same objects as the flat list, so a change made
                        // through the tree, such as IsSelected, is seen when the flat list is
                        // saved.
                        nodes[i].parent = result;
                    }
                }

            }
            return outputCategoryList;
        }

        /// <summary>
        /// Searches depth first by _perm_code and returns the first match or null.
        /// </summary>
        private HRolePerm FindDownwardRolePerm(ObservableCollection<HRolePerm> nodes, string id)
        {
            if (nodes == null) return null;
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i]._perm_code == id)
                {
                    return nodes[i];
                }
                else
                {
                    HRolePerm result = FindDownwardRolePerm(nodes[i].ThRolePerms, id);

                    if (result != null)
                    {
                        return result;
                    }

                }
            }
            return null;
        }

        #endregion

        #region 编辑Tab1组织机构方法
        /// <summary>
        /// Returns the first node, depth first, whose IsVisibility is true, meaning a department in
        /// inline add or edit mode, or null when none is. ChangedSelectedTreeView uses it to find
        /// an edit to cancel, and DeleteTreeViewItemHandle uses it to block deletes during an edit.
        /// </summary>
        private HDepts FindDownwardEdit(ObservableCollection<HDepts> nodes)
        {
            if (nodes == null) return null;
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].IsVisibility)
                {
                    return nodes[i];
                }
                else
                {
                    HDepts result = FindDownwardEdit(nodes[i].ThDeptses);

                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 组织机构Tab1 选中某组织机构后 查询右边的操作员列表
        /// </summary>
        /// <param name="wdept"></param>
        public void QueryWGoodsBySelectCategory(HDepts wdept)
        {
            if (wdept == null) return;
            THUser thUser = new THUser();

            // The root, with parent "-1", leaves the department filter unset, so picking "全部部门"
            // requests users without a department filter.
            if (wdept._parent_id != "-1")
            {
                thUser._dept_code = wdept._dept_code;
            }
            // Remembered even for the root, so a later Refresh keeps the same department.
            _dept = wdept._dept_code;

            if (IsLink)
            {
                thUser._isLink = 1;
            }
            else
            {
                thUser._isLink = 0;
            }

            try
            {
                // Fills HotelName, RoleName and Iscan with the same steps Refresh uses. A change
                // to those rules affects both methods only if both are edited.
                UsersList = Model.WareHouseConnect.QueryHUser(thUser);

                var userRoles = Model.WareHouseConnect.SearchHUserRole(new THUserRole());
                var roleList = Model.WareHouseConnect.SearchHRole(new THRole());

                var hotelList = Model.ServiceConnect.HotelConnect.SearchHHotelList(new THHotel());

                foreach (var item in UsersList)
                {
                    if (!string.IsNullOrWhiteSpace(item._hotel_code))
                    {
                        var s = hotelList.Where(x => x._hotel_code == item._hotel_code).SingleOrDefault();
                        if (s != null)
                        {
                            item.HotelName = s._name;
                        }
                    }
                    string userRoleName = string.Empty;
                    string roleName = string.Empty;
                    var rolelist = userRoles.Where(x => x._user_id == item._user_id).ToList();
                    rolelist.ForEach(x =>
                    {
                        HRole str = roleList.Where(y => y._role_code == x._role_code).SingleOrDefault();

                        if (str != null)
                        {
                            roleName = str._role_name;
                            roleName += " ";
                            userRoleName += roleName;
                        }
                    });

                    item.RoleName = userRoleName;
                    item.Iscan = true;
                    if (item._user_id.Equals("admin") || (Model.ServiceConnect.HotelConnect.IsLinkHotelVesion() && _isLinkControl == "1" && !string.IsNullOrEmpty(((THUser)User.GetUser())._hotel_code)))
                    {
                        item.Iscan = false;
                    }
                }

            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }
        }
        #endregion

        #region 编辑Tab2权限方法
        /// <summary>
        /// 角色列表切换查看权限树 编辑状态也用
        /// </summary>
        /// <param name="hRole"></param>
        public void QueryRolePermBySelectRole(HRole hRole, long selectTabIndexs)
        {
            // A pick of the role that is already loaded does nothing, and a null hRole throws
            // here. Otherwise all ten tab guards are reset and all ten flat and tree lists are
            // emptied, so no tab can show the previous role's permissions. Then only the requested
            // tab is loaded, and _selectData records the new role.
            if (_selectData == hRole._role_code) return;

            _sTab2Item1 = false;
            _sTab2Item2 = false;
            _sTab2Item3 = false;
            _sTab2Item4 = false;
            _sTab2Item5 = false;
            _sTab2Item6 = false;
            _sTab2Item7 = false;
            _sTab2Item8 = false;
            _sTab2Item9 = false;
            _sTab2Item10 = false;
            RolePermsList.Clear(); outputRolePermList.Clear();
            RolePermsList2.Clear(); outputRolePermList2.Clear();
            RolePermsList3.Clear(); outputRolePermList3.Clear();
            RolePermsList4.Clear(); outputRolePermList4.Clear();
            RolePermsList5.Clear(); outputRolePermList5.Clear();
            RolePermsList6.Clear(); outputRolePermList6.Clear();
            RolePermsList7.Clear(); outputRolePermList7.Clear();
            RolePermsList8.Clear(); outputRolePermList8.Clear();
            RolePermsList9.Clear(); outputRolePermList9.Clear();
            RolePermsList10.Clear(); outputRolePermList10.Clear();

            QueryTab2BySelectList(hRole, selectTabIndexs);
            _selectData = hRole._role_code;
        }

        /// <summary>
        /// 选择切换Tab2里面不同选项卡
        /// </summary>
        /// <param name="selectTabIndexs"></param>
        /// <param name="hRole"></param>
        public void QueryTab2BySelectIndex(HRole hRole, long selectTabIndexs)
        {
            // Does nothing when the same tab index is picked again, and otherwise stores the new
            // index for later role loads.
            if (_selectTab2Index == selectTabIndexs) return;
            _selectTab2Index = selectTabIndexs;

            QueryTab2BySelectList(hRole, selectTabIndexs);
        }


        /// <summary>
        /// _selectTab1Index starts at 0 and the constructor has already loaded tab 0, so the first
        /// pick of tab 0 issues no query. Index 0 reloads departments and users, and any other
        /// index reloads roles.
        /// </summary>
        public void QueryTab1BySelectIndex(long selectTabIndexs)
        {
            if (_selectTab1Index == selectTabIndexs) return;
            _selectTab1Index = selectTabIndexs;
            if (selectTabIndexs == 0)
            {
                Refresh();
            }
            else
            {
                Refresh_Role();
            }

        }

        /// <summary>
        /// Tab2切换时对应的查询权限方法
        /// </summary>
        /// <param name="selectTabIndexs"></param>
        /// <param name="hRole"></param>
        public void QueryTab2BySelectList(HRole hRole, long selectTabIndexs)
        {
            //前台营业
            if (selectTabIndexs == 0)
            {
                // Each index from 0 to 9 matches one category label, sent as _remark, and one pair
                // of flat and tree lists. For example, index 2 uses "库存管理" with RolePermsList3 and
                // outputRolePermList3. An index outside 0 to 9 changes nothing.
                if (_sTab2Item1) return;
                _selectremark = "前台营业";
                RolePermsList.Clear(); outputRolePermList.Clear();
                // The fresh empty list is what BindRolePerm gets when the query below throws, so a
                // failed load leaves an empty tree for the tab and not stale rows.
                RolePermsList = new ObservableCollection<HRolePerm>();
                // Rows are filtered by both role code and category label. Only _role_code is read
                // from hRole, so a role object carrying just a code is enough.
                var p = new THRolePerm { _role_code = hRole._role_code, _remark = _selectremark };
                try
                {
                    RolePermsList = Model.WareHouseConnect.SearchHRolePerm(p);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                // Assigning through the property raises the notification that rebinds this tab's
                // tree view.
                outputRolePermList = BindRolePerm(RolePermsList);
            }

            //餐饮权限
            if (selectTabIndexs == 1)
            {
                // Index 1 repeats the index 0 steps with "餐饮权限" and the second pair of lists. The
                // other branches follow the same pattern, each with its own label and list pair.
                if (_sTab2Item2) return;
                _selectremark = "餐饮权限";
                RolePermsList2.Clear(); outputRolePermList2.Clear();
                RolePermsList2 = new ObservableCollection<HRolePerm>();
                var p = new THRolePerm { _role_code = hRole._role_code, _remark = _selectremark };
                try
                {
                    RolePermsList2 = Model.WareHouseConnect.SearchHRolePerm(p);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                outputRolePermList2 = BindRolePerm(RolePermsList2);
            }

            //库存管理
            if (selectTabIndexs == 2)
            {
                if (_sTab2Item3) return;
                _selectremark = "库存管理";
                RolePermsList3.Clear(); outputRolePermList3.Clear();
                RolePermsList3 = new ObservableCollection<HRolePerm>();
                var p = new THRolePerm { _role_code = hRole._role_code, _remark = _selectremark };
                try
                {
                    RolePermsList3 = Model.WareHouseConnect.SearchHRolePerm(p);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                outputRolePermList3 = BindRolePerm(RolePermsList3);

            }

            //小飞鸽
            if (selectTabIndexs == 3)
            {
                if (_sTab2Item4) return;
                _selectremark = "小飞鸽";
                RolePermsList4.Clear(); outputRolePermList4.Clear();
                RolePermsList4 = new ObservableCollection<HRolePerm>();
                var p = new THRolePerm { _role_code = hRole._role_code, _remark = _selectremark };
                try
                {
                    RolePermsList4 = Model.WareHouseConnect.SearchHRolePerm(p);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                outputRolePermList4 = BindRolePerm(RolePermsList4);

            }

            //房务管理
            if (selectTabIndexs == 4)
            {
                if (_sTab2Item5) return;
                _selectremark = "房务管理";
                RolePermsList5.Clear(); outputRolePermList5.Clear();
                RolePermsList5 = new ObservableCollection<HRolePerm>();
                var p = new THRolePerm { _role_code = hRole._role_code, _remark = _selectremark };
                try
                {
                    RolePermsList5 = Model.WareHouseConnect.SearchHRolePerm(p);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                outputRolePermList5 = BindRolePerm(RolePermsList5);
            }

            //营销管理
            if (selectTabIndexs == 5)
            {
                if (_sTab2Item6) return;
                _selectremark = "营销管理";
                RolePermsList6.Clear(); outputRolePermList6.Clear();
                RolePermsList6 = new ObservableCollection<HRolePerm>();
                var p = new THRolePerm { _role_code = hRole._role_code, _remark = _selectremark };
                try
                {
                    RolePermsList6 = Model.WareHouseConnect.SearchHRolePerm(p);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                outputRolePermList6 = BindRolePerm(RolePermsList6);
            }

            //财务管理
            if (selectTabIndexs == 6)
            {
                if (_sTab2Item7) return;
                _selectremark = "财务管理";
                RolePermsList7.Clear(); outputRolePermList7.Clear();
                RolePermsList7 = new ObservableCollection<HRolePerm>();
                var p = new THRolePerm { _role_code = hRole._role_code, _remark = _selectremark };
                try
                {
                    RolePermsList7 = Model.WareHouseConnect.SearchHRolePerm(p);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                outputRolePermList7 = BindRolePerm(RolePermsList7);
            }

            //后台配置
            if (selectTabIndexs == 7)
            {
                if (_sTab2Item8) return;
                _selectremark = "后台配置";
                RolePermsList8.Clear(); outputRolePermList8.Clear();
                RolePermsList8 = new ObservableCollection<HRolePerm>();
                var p = new THRolePerm { _role_code = hRole._role_code, _remark = _selectremark };
                try
                {
                    RolePermsList8 = Model.WareHouseConnect.SearchHRolePerm(p);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                outputRolePermList8 = BindRolePerm(RolePermsList8);
            }

            //特殊权限
            if (selectTabIndexs == 8)
            {
                if (_sTab2Item9) return;
                _selectremark = "特殊权限";
                RolePermsList9.Clear(); outputRolePermList9.Clear();
                RolePermsList9 = new ObservableCollection<HRolePerm>();
                var p = new THRolePerm { _role_code = hRole._role_code, _remark = _selectremark };
                try
                {
                    RolePermsList9 = Model.WareHouseConnect.SearchHRolePerm(p);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                outputRolePermList9 = BindRolePerm(RolePermsList9);
            }

            //连锁权限
            if (selectTabIndexs == 9)
            {
                if (_sTab2Item10) return;
                _selectremark = "连锁权限";
                RolePermsList10.Clear(); outputRolePermList10.Clear();
                RolePermsList10 = new ObservableCollection<HRolePerm>();
                var p = new THRolePerm { _role_code = hRole._role_code, _remark = _selectremark };
                try
                {
                    RolePermsList10 = Model.WareHouseConnect.SearchHRolePerm(p);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                outputRolePermList10 = BindRolePerm(RolePermsList10);
            }
        }


        /// <summary>
        /// Ends whatever inline department edit is open when the tree selection moves. An unsaved
        /// new node is removed from its parent's children. An existing node gets its name reloaded
        /// from the server and leaves edit mode.
        /// </summary>
        public void ChangedSelectedTreeView()
        {
            HDepts node = FindDownwardEdit(outputList);

            if (node == null) return;

            if (node.IsAddFlag)
            {
                // AddTreeViewItemHandle set the new node's _parent_id to its parent's _dept_code,
                // so this lookup finds the node that holds it.
                HDepts result = FindDownward(outputList, node._parent_id);
                if (result != null)
                {

                    result.ThDeptses.Remove(node);
                }
            }
            else
            {
                THDept dept = new THDept() { _dept_code = node._dept_code };
                var depts = Model.WareHouseConnect.SearchHDept(dept);
                // If the query returns several rows the last name wins. With none, the name typed
                // into the node is kept.
                foreach (var item in depts)
                {
                    node._dept_name = item._dept_name;
                }
                node.IsVisibility = false;
            }
        }

        #endregion

        #region 角色关联命令

        /// <summary>
        /// Built once and cached. Its can-execute check reads CanAdd, which is false while IsAdd is
        /// set.
        /// </summary>
        public ICommand AddRoleCommand
        {
            get
            {
                return _addRoleCommand ?? (_addRoleCommand = new RelayCommand(param => this.AddRole(), Param => this.CanAdd));
            }
        }
        /// <summary>
        /// A null ManualRole does nothing, and the name "超级管理员" is refused. The role code is taken
        /// from GetSerialNo(Constants.HJS) before the save. The reply ERROR0 means failure and
        /// ERROR2 means the role exists, and any other reply counts as success. Success reloads the
        /// roles with the same link filter and shows the new role's permissions for the current
        /// tab.
        /// </summary>
        public void AddRole()
        {
            if (ManualRole != null)
            {
                if (ManualRole == "超级管理员")
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "不能新增超级管理员" });
                    return;
                }
                THRole role = new THRole
                {
                    _role_name = ManualRole,
                    _creater = ((THUser)User.GetUser())._user_id,
                    _role_code = WareHouseConnect.GetSerialNo(Constants.HJS)
                };
                if (IsLink)
                {
                    role._is_link_role = 1;
                }
                else
                {
                    role._is_link_role = 0;
                }
                string str = Model.WareHouseConnect.UpdateorAddHRole(role);
                if (str.Equals(Constants.ERROR0))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "添加失败" });
                    return;
                }
                else if (str.Equals(Constants.ERROR2))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "角色已存在" });
                    return;
                }
                else
                {

                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "添加成功" });
                    RolesList.Clear();
                    THRole tf_h = new THRole();
                    try
                    {
                        if (IsLink)
                        {
                            tf_h._is_link_role = 1;
                        }
                        else
                        {
                            tf_h._is_link_role = 0;
                        }
                        RolesList = Model.WareHouseConnect.SearchHRole(tf_h);

                        // A bare HRole with only the new code is enough here, because
                        // QueryTab2BySelectList reads nothing else from it.
                        var h = new HRole { _role_code = role._role_code };
                        QueryTab2BySelectList(h, _selectTab2Index);
                        // Marks the new role as loaded, so picking it in the list does not query
                        // again.
                        _selectData = role._role_code;
                    }
                    catch (Exception exp)
                    {
                        Console.WriteLine(exp.Message);
                    }
                }

            }
        }

        /// <summary>
        /// Each read returns a new DelegateCommand that passes the bound HRole to EditRoleHandle.
        /// </summary>
        public ICommand EditRoleCommand
        {
            get
            {
                return new DelegateCommand<HRole>(EditRoleHandle);
            }
        }
        /// <summary>
        /// Works as a toggle driven by ShRole.IsEditFlag. The first call opens edit mode, with
        /// EditPermission true and EditRole false. The next call saves the role name and then the
        /// rows of all ten permission tabs, and closes edit mode whatever the result. ShRole is
        /// replaced with the argument before anything else.
        /// </summary>
        public void EditRoleHandle(HRole hRole)
        {
            ShRole = hRole;

            if (ShRole == null) return;

            //用于显示
            ShRole.IsAddFlag = true;
            ShRole.IsVisibility = true;
            if (ShRole.IsEditFlag)
            {
                // Only the id, code and name are sent, with the link flag of the current mode, so
                // the role is updated and not added.
                var role = new THRole { _id = ShRole._id, _role_code = ShRole._role_code, _role_name = ShRole._role_name };
                if (IsLink)
                {
                    role._is_link_role = 1;
                }
                else
                {
                    role._is_link_role = 0;
                }
                string str = Model.WareHouseConnect.UpdateorAddHRole(role);
                if (str.Equals(Constants.ERROR0))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "保存失败" });
                }
                else if (str.Equals(Constants.ERROR2))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "角色已存在" });
                }
                else
                {

                    try
                    {
                        // A tab whose list is empty, because it has not been loaded for this role,
                        // makes no calls. An exception in any list stops the remaining lists and
                        // shows "保存失败", while writes already made remain.
                        UpdateandsaveRolePerm(RolePermsList);
                        UpdateandsaveRolePerm(RolePermsList2);
                        UpdateandsaveRolePerm(RolePermsList3);
                        UpdateandsaveRolePerm(RolePermsList4);
                        UpdateandsaveRolePerm(RolePermsList5);
                        UpdateandsaveRolePerm(RolePermsList6);
                        UpdateandsaveRolePerm(RolePermsList7);
                        UpdateandsaveRolePerm(RolePermsList8);
                        UpdateandsaveRolePerm(RolePermsList9);
                        UpdateandsaveRolePerm(RolePermsList10);
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "保存成功" });
                    }
                    catch (Exception exp)
                    {
                        Console.WriteLine(exp.Message);
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "保存失败" });
                    }
                }
                // Edit mode ends on failure as well, so the next call starts a new edit and does
                // not retry the save.
                ShRole.IsEditFlag = false;
                EditPermission = false;
                EditRole = true;
            }
            else
            {
                ShRole.IsEditFlag = true;
                EditPermission = true;
                EditRole = false;
            }
        }

        /// <summary>
        /// Writes one row per permission row, always under ShRole's role code. IsSelected true or
        /// null keeps the row through an upsert, and false deletes it. _is_link_role defaults to 0,
        /// and the creator defaults to the logged-in user when the row has none.
        /// </summary>
        private void UpdateandsaveRolePerm(ObservableCollection<HRolePerm> obj)
        {
            foreach (var item in obj)
            {
                var p = new THRolePerm
                {
                    _id = item._id,
                    _role_code = ShRole._role_code,
                    _perm_code = item._perm_code,
                    _is_link_role = item._is_link_role??0,
                    _creater = item._creater ?? ((THUser)User.GetUser())._user_id
                };

                if (item.IsSelected == true || item.IsSelected == null)
                {
                    Model.WareHouseConnect.UpdateorAddHRolePerm(p);
                }
                else
                {
                    // Only rows with a positive stored id are deleted. An unchecked row that was
                    // never saved needs no call.
                    if (p._id > 0 && p._id != null)
                    {
                        Model.WareHouseConnect.DeleteHRolePerm(p);
                    }
                }

            }
        }

        public ICommand DelRoleCommand
        {
            get
            {
                return new DelegateCommand<HRole>(ExcuteDelRoleCommand);
            }
        }


        /// <summary>
        /// Deletes the passed role after a Yes in the confirmation box. The reply ERROR0 means
        /// failure, and ERROR2 means users still hold the role. After success the roles are
        /// reloaded with an empty THRole, so _is_link_role is not set on that query. The first
        /// role's permissions are then shown, or a role with no code when the list is empty.
        /// </summary>
        void ExcuteDelRoleCommand(HRole obj)
        {
            AddRoles = obj;

            if (MessageBox.Show("确认删除【" + AddRoles._role_name + "】此角色？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                var role = new THRole { _id = AddRoles._id, _role_code = AddRoles._role_code };
                string str = Model.WareHouseConnect.DeleteHRole(role);
                if (str.Equals(Constants.ERROR0))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "删除失败" });
                }
                else if (str.Equals(Constants.ERROR2))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "角色已在用户中使用" });
                }
                else
                {

                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "删除成功" });
                    RolesList.Clear();
                    role = new THRole();
                    try
                    {
                        RolesList = Model.WareHouseConnect.SearchHRole(role);
                        if (RolesList != null && RolesList.Count > 0)
                        {
                            QueryTab2BySelectList(RolesList.FirstOrDefault(), _selectTab2Index);
                        }
                        else
                        {
                            QueryTab2BySelectList(new HRole(), _selectTab2Index);
                        }

                    }
                    catch (Exception exp)
                    {
                        Console.WriteLine(exp.Message);
                    }

                }
            }
        }

        #endregion

        #region 编辑Tab1组织机构树
        /// <summary>
        /// Each of these command properties builds a new DelegateCommand on every read, and passes
        /// the department node bound as the command parameter to its handler.
        /// </summary>
        public ICommand AddTreeViewItemCommand
        {
            get
            {
                return new DelegateCommand<HDepts>(AddTreeViewItemHandle);
            }
        }
        public ICommand DeleteTreeViewItemCommand
        {
            get
            {
                return new DelegateCommand<HDepts>(DeleteTreeViewItemHandle);
            }
        }
        public ICommand UpdateTreeViewItemCommand
        {
            get
            {
                return new DelegateCommand<HDepts>(UpdateTreeViewItemHandle);
            }
        }
        public ICommand SaveTreeViewItemCommand
        {
            get
            {
                return new DelegateCommand<HDepts>(SaveTreeViewItemHandle);
            }
        }
        public ICommand CancelTreeViewItemCommand
        {
            get
            {
                return new DelegateCommand<HDepts>(CancelTreeViewItemHandle);
            }
        }
        /// <summary>
        /// Puts an empty child at the top of the chosen department and opens it for inline editing.
        /// Until SaveTreeViewItemHandle succeeds it has no code or id, and IsAddFlag marks it as
        /// unsaved so a cancel removes it.
        /// </summary>
        public void AddTreeViewItemHandle(HDepts wgoods)
        {
            if (wgoods == null) return;
            HDepts item_new = new HDepts { _parent_id = wgoods._dept_code };
            wgoods.ThDeptses.Insert(0, item_new);
            item_new.IsAddFlag = true;
            item_new.IsVisibility = true;
            item_new.IsSelected = true;
        }

        /// <summary>
        /// "全部部门" cannot be deleted, and the user must confirm first. Deletion is refused while any
        /// department is being added or edited. The parent is found through _parent_id, and the
        /// node is removed from the local tree only when the server replies SUCCESS. ERROR2 means
        /// the department still has users.
        /// </summary>
        public void DeleteTreeViewItemHandle(HDepts hdepts)
        {
            if (hdepts != null && hdepts._dept_name != null && hdepts._dept_name == "全部部门")
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "不能删除全部部门" });
                return;
            }
            if (hdepts == null) return;

            if (UMessageBox.Show(Constants.TOOLTIPTITLE, Constants.TOOLTIPDEL) != true)
            {
                return;
            }

            if (FindDownwardEdit(outputList) != null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "存在正在编辑或新增的部门" });
                return;
            }

            if (!hdepts._id.HasValue)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该部门不存在" });
            }

            HDepts result = FindDownward(outputList, hdepts._parent_id);

            // The condition holds for any parent carrying a code or a name, including the
            // synthetic root, so top-level departments can be deleted.
            if (!string.IsNullOrEmpty(result._dept_code) || !string.IsNullOrEmpty(result._dept_name))
            {
                THDept dept = new THDept { _dept_name = hdepts._dept_name, _dept_code = hdepts._dept_code, _id = hdepts._id, _isChanged = true, _isDeleted = false };

                if (IsLink)
                {
                    dept._is_group_dept = 1;
                }
                else
                {
                    dept._is_group_dept = 0;
                }

                string str = Model.WareHouseConnect.DeleteHDept(dept);

                if (str.Equals(Constants.SUCCESS))
                {
                    result.ThDeptses.Remove(hdepts);
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.SUCCESS });
                }
                else if (str.Equals(Constants.ERROR2))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该部门下有用户存在！" });
                }
                else
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "删除失败" });
            }
        }

        /// <summary>
        /// Opens an existing department for renaming. IsAddFlag false makes the later save an
        /// update and makes a cancel reload the stored name.
        /// </summary>
        public void UpdateTreeViewItemHandle(HDepts wgoods)
        {
            if (wgoods != null && wgoods._dept_name != null && wgoods._dept_name == "全部部门")
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "不能修改全部部门" });
                return;
            }
            if (wgoods == null) return;
            wgoods.IsAddFlag = false;
            wgoods.IsVisibility = true;
            wgoods.IsSelected = true;
        }

        /// <summary>
        /// A blank name is refused and the node stays in edit mode. Past that check, edit mode is
        /// closed before the server call, so an error reply also leaves the node closed with its
        /// flags unchanged.
        /// </summary>
        public void SaveTreeViewItemHandle(HDepts hdept)
        {
            if (hdept == null) return;
            if (string.IsNullOrEmpty(hdept._dept_name))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "请输入部门名称" });
                return;
            }

            hdept.IsVisibility = false;

            HDepts result = FindDownward(outputList, hdept._parent_id);

            THDept dept;
            // A new department gets a code from GetSerialNo(Constants.HBM) and its parent's code.
            // An edit sends only the name and id. For a department added under the root,
            // _parent_id is "0".
            if (hdept.IsAddFlag)
            {
                dept = new THDept
                {
                    _dept_code = WareHouseConnect.GetSerialNo(Constants.HBM),
                    _dept_name = hdept._dept_name,
                    _id = hdept._id,
                    _isChanged = false,
                    _isDeleted = false,
                    _parent_id = result._dept_code
                };
            }
            else
            {
                dept = new THDept
                {
                    _dept_name = hdept._dept_name,
                    _id = hdept._id,
                    _isChanged = true,
                    _isDeleted = false
                };
            }
            if (IsLink)
            {
                dept._is_group_dept = 1;
            }
            else
            {
                dept._is_group_dept = 0;
            }

            string str = Model.WareHouseConnect.UpdateorAddHDept(dept);
            if (str.Equals(Constants.ERROR0))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ERROR0 });
                return;
            }
            if (str.Equals(Constants.ERROR2))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ERROR2 });
                return;
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.SUCCESS });

                // The node has no server id yet, so the department is read back by its new code.
                // First() throws when the read returns nothing.
                if (hdept.IsAddFlag)
                {
                    var deptQuery = new THDept { _dept_code = dept._dept_code };

                    if (IsLink)
                    {
                        deptQuery._is_group_dept = 1;
                    }
                    else
                    {
                        deptQuery._is_group_dept = 0;
                    }

                    var savedDepts = Model.WareHouseConnect.SearchHDept(deptQuery);
                    hdept._id = savedDepts.First()._id;
                    hdept._dept_code = savedDepts.First()._dept_code;
                }
                // Clearing the flag turns the next save of this node into an update.
                hdept.IsAddFlag = false;
            }
        }

        /// <summary>
        /// Cancels the edit of the given node. An unsaved new node is removed from its parent, and
        /// an existing one gets its stored name back and leaves edit mode.
        /// </summary>
        public void CancelTreeViewItemHandle(HDepts wgoods)
        {
            if (wgoods == null) return;
            if (wgoods.IsAddFlag)
            {
                HDepts result = FindDownward(outputList, wgoods._parent_id);
                if (result != null)
                {

                    result.ThDeptses.Remove(wgoods);
                }
            }
            else
            {

                THDept dept = new THDept() { _dept_code = wgoods._dept_code };
                var depts = Model.WareHouseConnect.SearchHDept(dept);
                foreach (var item in depts)
                {
                    wgoods._dept_name = item._dept_name;
                }
                wgoods.IsVisibility = false;
            }

        }
        #endregion

        #region 编辑Tab2权限树


        //禁用+启用
        public void ExcuteStopCommand(HUser obj)
        {
            // Flips the user's state. _forbidden 1 becomes 0 ("启用"), and any other value, null
            // included, becomes 1 ("禁用"). Only _id and _forbidden are sent. A successful update
            // reloads the user list through Refresh.
            AddUser = obj;
            string msg;
            var t = new Model.HotelService.THUser { _id = AddUser._id };
            if (AddUser._forbidden == 1)
            {
                t._forbidden = 0;
                msg = "启用";
            }
            else
            {
                t._forbidden = 1;
                msg = "禁用";
            }
            try
            {
                var s = Model.WareHouseConnect.UpdateHUser(t);
                if (s == false)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = msg + "失败！" });
                }
                else
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = msg + "成功！" });
                    Refresh();
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }
        }

        //删除
        public void ExcuteDelCommand(HUser obj)
        {
            // Deletes after confirmation by sending the user's _id and _user_id. ERROR0 shows a
            // failure message, ERROR2 opens a second prompt, and any other reply reloads the user
            // list.
            AddUser = obj;
            string deleteUser;

            if (UMessageBox.Show(Constants.TOOLTIPTITLE, Constants.TOOLTIPDEL) != true)
            {
                return;
            }

            try
            {
                deleteUser = Model.WareHouseConnect.DeleteHUser(new Model.HotelService.THUser { _id = AddUser._id, _user_id = AddUser._user_id });
                if (deleteUser.Equals(Constants.ERROR0))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "删除失败" });
                }
                else if (deleteUser.Equals(Constants.ERROR2))
                {
                    if (UMessageBox.Show(Constants.TOOLTIPTITLE, Constants.TOOLTIPDELUSER) != true)
                    {
                        return;
                    }
                }
                else
                {
                    Refresh();
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }
        }

        /// <summary>
        /// The property names IsValid checks. Each needs a case in GetValidationError, because a
        /// name with no case gives null and passes.
        /// </summary>
        private static readonly string[] ValidatedProperties =
				{ 
					"_name",
				};
        public Visibility YhVisibility
        {
            get
            {
                return _YhVisibility;
            }
            set
            {
                _YhVisibility = value;
                this.RaisePropertyChanged("YhVisibility");
            }
        }
        private Visibility _YhVisibility;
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
        private IUnityContainer _unity;
        private IRegionManager _region;
        private bool _IsLink;

        private string error;
        /// <summary>
        /// Maps one property name to its message, or null when valid. The error field is
        /// overwritten on every call.
        /// </summary>
        private string GetValidationError(string propertyName)
        {
            error = null;

            switch (propertyName)
            {
                case "_name":
                    error = this.ValidateFirstName();
                    break;
            }
            return error;
        }

        /// <summary>
        /// AddUser creates an HUser on first read, so this check always has an object to read.
        /// </summary>
        private string ValidateFirstName()
        {
            if (OperatorRightsMaintenanceVM.IsStringMissing(AddUser._name))
            {
                return "姓名不能为空！";
            }

            return null;
        }

        /// <summary>
        /// Null, empty and whitespace-only text count as missing, so "  " fails and " a " passes.
        /// </summary>
        private static bool IsStringMissing(string value)
        {
            return (value == null || value.Trim() == string.Empty);
        }

        /// <summary>
        /// Same value as IsValid, which is true only while AddUser._name has non-blank text.
        /// </summary>
        public bool CanSave
        {
            get
            {
                return IsValid;
            }
        }

        public bool IsValid
        {
            get
            {
                return ValidatedProperties.All(property => GetValidationError(property) == null);
            }
        }


        private bool _isAdd ;
        public bool IsAdd
        {
            get
            {
                return _isAdd;
            }
            set
            {
                _isAdd = value;
                this.RaisePropertyChanged("IsAdd");
            }
        }
        /// <summary>
        /// Read as the can-execute check of AddRoleCommand. It is true whenever IsAdd is false.
        /// </summary>
        public bool CanAdd
        {
            get
            {
                if (IsAdd)
                    return false;

                return true;
            }
        }
        public bool CanCannel
        {
            get
            {
                return true;
            }
        }
        private ObservableCollection<HDepts> _thDepts;
        /// <summary>
        /// Like the other list properties here, the getter creates an empty collection on first
        /// read without a notification, so bindings never get null. The setter raises a
        /// notification for each assignment.
        /// </summary>
        public ObservableCollection<HDepts> DeptsList
        {
            get
            {
                return _thDepts ?? (_thDepts = new ObservableCollection<HDepts>());
            }
            set
            {
                _thDepts = value;
                this.RaisePropertyChanged("DeptsList");
            }
        }
        private ObservableCollection<HUser> _thUsers;
        public ObservableCollection<HUser> UsersList
        {
            get
            {
                return _thUsers ?? (_thUsers = new ObservableCollection<HUser>());
            }
            set
            {
                _thUsers = value;
                this.RaisePropertyChanged("UsersList");
            }
        }
        private ObservableCollection<HRole> _thRoles;
        public ObservableCollection<HRole> RolesList
        {
            get
            {
                return _thRoles ?? (_thRoles = new ObservableCollection<HRole>());
            }
            set
            {
                _thRoles = value;
                this.RaisePropertyChanged("RolesList");
            }
        }
        private ObservableCollection<HPermission> _thPermission;
        public ObservableCollection<HPermission> PermissionsList
        {
            get
            {
                return _thPermission ?? (_thPermission = new ObservableCollection<HPermission>());
            }
            set
            {
                _thPermission = value;
                this.RaisePropertyChanged("PermissionsList");
            }
        }
        private ObservableCollection<HRolePerm> _thRolePerm;
        /// <summary>
        /// RolePermsList through RolePermsList10 are the flat permission rows of tabs 0 to 9 for
        /// the loaded role. EditRoleHandle saves all ten.
        /// </summary>
        public ObservableCollection<HRolePerm> RolePermsList
        {
            get
            {
                return _thRolePerm ?? (_thRolePerm = new ObservableCollection<HRolePerm>());
            }
            set
            {
                _thRolePerm = value;
                this.RaisePropertyChanged("RolePermsList");
            }
        }

        private ObservableCollection<HRolePerm> _thRolePerm2;
        public ObservableCollection<HRolePerm> RolePermsList2
        {
            get
            {
                return _thRolePerm2 ?? (_thRolePerm2 = new ObservableCollection<HRolePerm>());
            }
            set
            {
                _thRolePerm2 = value;
                this.RaisePropertyChanged("RolePermsList2");
            }
        }

        private ObservableCollection<HRolePerm> _thRolePerm3;
        public ObservableCollection<HRolePerm> RolePermsList3
        {
            get
            {
                return _thRolePerm3 ?? (_thRolePerm3 = new ObservableCollection<HRolePerm>());
            }
            set
            {
                _thRolePerm3 = value;
                this.RaisePropertyChanged("RolePermsList3");
            }
        }

        private ObservableCollection<HRolePerm> _thRolePerm4;
        public ObservableCollection<HRolePerm> RolePermsList4
        {
            get
            {
                return _thRolePerm4 ?? (_thRolePerm4 = new ObservableCollection<HRolePerm>());
            }
            set
            {
                _thRolePerm4 = value;
                this.RaisePropertyChanged("RolePermsList4");
            }
        }

        private ObservableCollection<HRolePerm> _thRolePerm5;
        public ObservableCollection<HRolePerm> RolePermsList5
        {
            get
            {
                return _thRolePerm5 ?? (_thRolePerm5 = new ObservableCollection<HRolePerm>());
            }
            set
            {
                _thRolePerm5 = value;
                this.RaisePropertyChanged("RolePermsList5");
            }
        }

        private ObservableCollection<HRolePerm> _thRolePerm6;
        public ObservableCollection<HRolePerm> RolePermsList6
        {
            get
            {
                return _thRolePerm6 ?? (_thRolePerm6 = new ObservableCollection<HRolePerm>());
            }
            set
            {
                _thRolePerm6 = value;
                this.RaisePropertyChanged("RolePermsList6");
            }
        }

        private ObservableCollection<HRolePerm> _thRolePerm7;
        public ObservableCollection<HRolePerm> RolePermsList7
        {
            get
            {
                return _thRolePerm7 ?? (_thRolePerm7 = new ObservableCollection<HRolePerm>());
            }
            set
            {
                _thRolePerm7 = value;
                this.RaisePropertyChanged("RolePermsList7");
            }
        }

        private ObservableCollection<HRolePerm> _thRolePerm8;
        public ObservableCollection<HRolePerm> RolePermsList8
        {
            get
            {
                return _thRolePerm8 ?? (_thRolePerm8 = new ObservableCollection<HRolePerm>());
            }
            set
            {
                _thRolePerm8 = value;
                this.RaisePropertyChanged("RolePermsList8");
            }
        }

        private ObservableCollection<HRolePerm> _thRolePerm9;
        public ObservableCollection<HRolePerm> RolePermsList9
        {
            get
            {
                return _thRolePerm9 ?? (_thRolePerm9 = new ObservableCollection<HRolePerm>());
            }
            set
            {
                _thRolePerm9 = value;
                this.RaisePropertyChanged("RolePermsList9");
            }
        }

        private ObservableCollection<HRolePerm> _thRolePerm10;
        public ObservableCollection<HRolePerm> RolePermsList10
        {
            get
            {
                return _thRolePerm10 ?? (_thRolePerm10 = new ObservableCollection<HRolePerm>());
            }
            set
            {
                _thRolePerm10 = value;
                this.RaisePropertyChanged("RolePermsList10");
            }
        }

        private ObservableCollection<HRolePerm> _outputRolePermList;
        /// <summary>
        /// outputRolePermList through outputRolePermList10 hold the root nodes that BindRolePerm
        /// builds from the matching flat list for the tree views.
        /// </summary>
        public ObservableCollection<HRolePerm> outputRolePermList
        {
            get
            {
                return _outputRolePermList ?? (_outputRolePermList = new ObservableCollection<HRolePerm>());
            }
            set
            {
                _outputRolePermList = value;
                this.RaisePropertyChanged("outputRolePermList");
            }
        }

        private ObservableCollection<HRolePerm> _outputRolePermList2;
        public ObservableCollection<HRolePerm> outputRolePermList2
        {
            get
            {
                return _outputRolePermList2 ?? (_outputRolePermList2 = new ObservableCollection<HRolePerm>());
            }
            set
            {
                _outputRolePermList2 = value;
                this.RaisePropertyChanged("outputRolePermList2");
            }
        }

        private ObservableCollection<HRolePerm> _outputRolePermList3;
        public ObservableCollection<HRolePerm> outputRolePermList3
        {
            get
            {
                return _outputRolePermList3 ?? (_outputRolePermList3 = new ObservableCollection<HRolePerm>());
            }
            set
            {
                _outputRolePermList3 = value;
                this.RaisePropertyChanged("outputRolePermList3");
            }
        }

        private ObservableCollection<HRolePerm> _outputRolePermList4;
        public ObservableCollection<HRolePerm> outputRolePermList4
        {
            get
            {
                return _outputRolePermList4 ?? (_outputRolePermList4 = new ObservableCollection<HRolePerm>());
            }
            set
            {
                _outputRolePermList4 = value;
                this.RaisePropertyChanged("outputRolePermList4");
            }
        }

        private ObservableCollection<HRolePerm> _outputRolePermList5;
        public ObservableCollection<HRolePerm> outputRolePermList5
        {
            get
            {
                return _outputRolePermList5 ?? (_outputRolePermList5 = new ObservableCollection<HRolePerm>());
            }
            set
            {
                _outputRolePermList5 = value;
                this.RaisePropertyChanged("outputRolePermList5");
            }
        }

        private ObservableCollection<HRolePerm> _outputRolePermList6;
        public ObservableCollection<HRolePerm> outputRolePermList6
        {
            get
            {
                return _outputRolePermList6 ?? (_outputRolePermList6 = new ObservableCollection<HRolePerm>());
            }
            set
            {
                _outputRolePermList6 = value;
                this.RaisePropertyChanged("outputRolePermList6");
            }
        }

        private ObservableCollection<HRolePerm> _outputRolePermList7;
        public ObservableCollection<HRolePerm> outputRolePermList7
        {
            get
            {
                return _outputRolePermList7 ?? (_outputRolePermList7 = new ObservableCollection<HRolePerm>());
            }
            set
            {
                _outputRolePermList7 = value;
                this.RaisePropertyChanged("outputRolePermList7");
            }
        }

        private ObservableCollection<HRolePerm> _outputRolePermList8;
        public ObservableCollection<HRolePerm> outputRolePermList8
        {
            get
            {
                return _outputRolePermList8 ?? (_outputRolePermList8 = new ObservableCollection<HRolePerm>());
            }
            set
            {
                _outputRolePermList8 = value;
                this.RaisePropertyChanged("outputRolePermList8");
            }
        }

        private ObservableCollection<HRolePerm> _outputRolePermList9;
        public ObservableCollection<HRolePerm> outputRolePermList9
        {
            get
            {
                return _outputRolePermList9 ?? (_outputRolePermList9 = new ObservableCollection<HRolePerm>());
            }
            set
            {
                _outputRolePermList9 = value;
                this.RaisePropertyChanged("outputRolePermList9");
            }
        }

        private ObservableCollection<HRolePerm> _outputRolePermList10;
        public ObservableCollection<HRolePerm> outputRolePermList10
        {
            get
            {
                return _outputRolePermList10 ?? (_outputRolePermList10 = new ObservableCollection<HRolePerm>());
            }
            set
            {
                _outputRolePermList10 = value;
                this.RaisePropertyChanged("outputRolePermList10");
            }
        }

        /// <summary>
        /// Starts collapsed. Refresh and OnNavigatedTo show it only for a linked version with a
        /// user who has no hotel code.
        /// </summary>
        private Visibility _LinkRightsVisibility = Visibility.Collapsed;
        public Visibility LinkRightsVisibility
        {
            get
            {
                return _LinkRightsVisibility;
            }
            set
            {
                _LinkRightsVisibility = value;
                this.RaisePropertyChanged("LinkRightsVisibility");
            }
        }

        private bool _editPermission;
        /// <summary>
        /// EditPermission and EditRole are always set as opposites by EditRoleHandle, and
        /// Refresh_Role sets EditRole to true after loading roles.
        /// </summary>
        public bool EditPermission
        {
            get
            {
                return _editPermission;
            }
            set
            {
                _editPermission = value;
                this.RaisePropertyChanged("EditPermission");
            }
        }

        private bool _editRole;
        public bool EditRole
        {
            get
            {
                return _editRole;
            }
            set
            {
                _editRole = value;
                this.RaisePropertyChanged("EditRole");
            }
        }

        private string _manualRole;
        /// <summary>
        /// The name typed for a new role, which AddRole reads.
        /// </summary>
        public string ManualRole
        {
            get
            {
                return _manualRole;
            }
            set
            {
                this._manualRole = value;
                this.RaisePropertyChanged("ManualRole");
            }
        }

        private HUser _addUser;
        /// <summary>
        /// The user targeted by the enable, disable and delete commands, and read by the name
        /// validation. The getter creates an empty HUser on first read.
        /// </summary>
        public HUser AddUser
        {
            get
            {
                return _addUser ?? (_addUser = new HUser());
            }
            set
            {
                this._addUser = value;
                this.RaisePropertyChanged("AddUser");
            }
        }

        private THRole _addRoles;
        /// <summary>
        /// The role targeted by the delete command. Its name appears in the confirmation text.
        /// </summary>
        public THRole AddRoles
        {
            get
            {
                return _addRoles ?? (_addRoles = new THRole());
            }
            set
            {
                this._addRoles = value;
                this.RaisePropertyChanged("AddRoles");
            }
        }

        private HRole _shRole;
        /// <summary>
        /// The role whose permissions are edited and saved. The getter creates an empty HRole when
        /// the field is null.
        /// </summary>
        public HRole ShRole
        {
            get
            {
                return _shRole ?? (_shRole = new HRole());
            }
            set
            {
                this._shRole = value;
                this.RaisePropertyChanged("ShRole");
            }
        }

        #endregion

        #region 变量
        /// <summary>
        /// The code of the role whose permission rows are loaded. QueryRolePermBySelectRole
        /// compares against it to skip a repeated pick.
        /// </summary>
        private string _selectData;
        private string _isLinkControl;

        /// <summary>
        /// Starts at 0 to match the constructor's Refresh, which has already loaded the first tab.
        /// </summary>
        private long _selectTab1Index = 0;
        /// <summary>
        /// The current permission tab. Its default of 0 selects the "前台营业" category.
        /// </summary>
        private long _selectTab2Index;

        /// <summary>
        /// Each flag is checked at the top of its tab's branch in QueryTab2BySelectList, and all
        /// are reset to false in QueryRolePermBySelectRole.
        /// </summary>
        private bool _sTab2Item1 = false;
        private bool _sTab2Item2 = false;
        private bool _sTab2Item3 = false;
        private bool _sTab2Item4 = false;
        private bool _sTab2Item5 = false;
        private bool _sTab2Item6 = false;
        private bool _sTab2Item7 = false;
        private bool _sTab2Item8 = false;
        private bool _sTab2Item9 = false;
        private bool _sTab2Item10 = false;
        #endregion

        /// <summary>
        /// Returning true lets Prism reuse this instance for navigation to its view.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Recomputes IsLink and LinkRightsVisibility by the rule Refresh uses, but reloads no
        /// data. For a hotel-bound user in a linked version it also reads M_YHGL again and, when
        /// the value is "1", hides YhVisibility. Hidden keeps the layout space, and only this
        /// method assigns YhVisibility, whose default value is Visible.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (Model.ServiceConnect.HotelConnect.IsLinkHotelVesion())
            {
                IsLink = true;
                _IsLink = true;
                LinkRightsVisibility = Visibility.Visible;
                if (!string.IsNullOrEmpty(((THUser)User.GetUser())._hotel_code))
                {
                    string YH = Model.ServiceConnect.HotelConnect.SearchHSysConstant(new THSysConstant { _code = "M_YHGL" }).First()._first_value;
                    if (YH == "1")
                    {
                        YhVisibility = Visibility.Hidden;
                    }
                    LinkRightsVisibility = Visibility.Collapsed;
                    IsLink = false;
                }
            }
            else
            {
                LinkRightsVisibility = Visibility.Collapsed;
                IsLink = false;
            }
        }
    }
}
