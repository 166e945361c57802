/*
 * Adds or edits a role and its permission tree. The parameterless constructor prepares a new role
 * with a generated code, while the constructor taking an HRole edits that role. Both decide
 * between link mode (IsLink) and single-store mode, then load permissions. GetRolePermission
 * fetches the role's flat permission list, adds a synthetic root, drops link-only entries outside
 * link mode and links the rest into outputRolePermList through BindRolePerm. ConfirmCommand routes
 * to AddRole or EditRoleHandle by DisPlayName; both save the role, push each entry of the flat
 * RolePermsList through UpdateandsaveRolePerm, then reload the tree.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Model;
using Common.ViewModelBase;
using Common;
using Common.Event;
using Common.Command;
using Microsoft.Practices.Prism.Regions;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using System.Windows;
using Model.HotelService;
using Model.ServiceConnect;

namespace Backstage.ViewModel
{
    /// <summary>
    /// 新增角色ViewModel
    /// </summary>
    public class LinkAddRoleVM : BaseViewModel, INotifyPropertyChanged, INavigationAware
    {
        /// <summary>
        /// In the link version the mode starts as link and switches to single-store if the current
        /// user has a hotel code; otherwise it is single-store. The generated role code is set
        /// before GetRolePermission because that query uses it.
        /// </summary>
        public LinkAddRoleVM()
        {
            DisPlayName = "新增角色";
            Displaymdnable = Visibility.Visible;
            // 判断是不是总部
            if (HotelConnect.IsLinkHotelVesion())
            {
                IsLink = true;
                _IsLink = true;
                IsSingle = false;
                Displayenable = Visibility.Visible;

                // A user with a non-empty hotel code gets a single-store role even in the link
                // version, and the link-only controls are hidden.
                if (!string.IsNullOrEmpty(((THUser)User.GetUser())._hotel_code))
                {
                    IsLink = false;
                    IsSingle = true;
                    Displayenable = Visibility.Hidden;
                }
            }
            else
            {
                IsSingle = true;
                IsLink = false;
                Displayenable = Visibility.Hidden;
            }
            //生成编号放入ID
            ShRole._role_code = WareHouseConnect.GetSerialNo(Constants.HJS);

            //得到新增门店角色权限
            GetRolePermission(new HRole() { _role_code = ShRole._role_code });
        }
        public void Refresh()
        {
            // Reloads by the current role code. For a new role this is the generated code from the
            // constructor.
            GetRolePermission(new HRole() { _role_code = ShRole._role_code });
        }

        /// <summary>
        /// 修改角色构造函数
        /// </summary>
        public LinkAddRoleVM(HRole hRole)
        {
            DisPlayName = "修改角色";
            // The mode here comes from the role's own _is_link_role flag, where 1 means link. The
            // current user and version are not consulted.
            ShRole = hRole;

            // 判断是不是连锁角色
            if (ShRole._is_link_role == 1)
            {
                IsLink = true;
                IsSingle = false;
                Displayenable = Visibility.Visible;
                Displaymdnable = Visibility.Collapsed;
            }
            else
            {
                Displaymdnable = Visibility.Visible;
                IsLink = false;
                IsSingle = true;
                Displayenable = Visibility.Hidden;
            }

            //得到门店角色权限
            GetRolePermission(ShRole);
        }

        /// <summary>
        /// Starts true and becomes false after a successful add or edit. The setter notifies only
        /// on a change, so repeated successes raise the notification once.
        /// </summary>
        private bool isLoginFailed = true;
        public bool IsLoginFailed
        {
            get { return this.isLoginFailed; }
            set
            {
                if (this.isLoginFailed != value)
                {
                    this.isLoginFailed = value;
                    this.RaisePropertyChanged("IsLoginFailed");
                }
            }
        }
        private string _disPlayName;

        public string DisPlayName
        {
            get { return _disPlayName; }
            set
            {
                _disPlayName = value;
                this.RaisePropertyChanged("DisPlayName");
            }
        }
        private Visibility _displayenable = Visibility.Hidden;

        public Visibility Displayenable
        {
            get { return _displayenable; }
            set
            {
                _displayenable = value;
                this.RaisePropertyChanged("Displayenable");
            }
        }
        public Visibility _displaymdnable = Visibility.Hidden;

        public Visibility Displaymdnable
        {
            get { return _displaymdnable; }
            set
            {
                _displaymdnable = value;
                this.RaisePropertyChanged("Displaymdnable");
            }
        }

        private bool _IsLink;

        public bool IsLink
        {
            get { return _IsLink; }
            set
            {
                _IsLink = value;
                this.RaisePropertyChanged("IsLink");
            }
        }

        private bool _IsSingle;

        public bool IsSingle
        {
            get { return _IsSingle; }
            set
            {
                _IsSingle = value;
                this.RaisePropertyChanged("IsSingle");
            }
        }

        private ObservableCollection<HRolePerm> _thRolePerm;
        /// <summary>
        /// 门店角色权限列表
        /// </summary>
        public ObservableCollection<HRolePerm> RolePermsList
        {
            get { return _thRolePerm == null ? (_thRolePerm = new ObservableCollection<HRolePerm>()) : _thRolePerm; }
            set
            {
                this._thRolePerm = value;
                this.RaisePropertyChanged("RolePermsList");
            }
        }


        private ObservableCollection<HRolePerm> _outputRolePermList;
        public ObservableCollection<HRolePerm> outputRolePermList
        {
            get { return _outputRolePermList == null ? (_outputRolePermList = new ObservableCollection<HRolePerm>()) : _outputRolePermList; }
            set
            {
                this._outputRolePermList = value;
                this.RaisePropertyChanged("outputRolePermList");
            }
        }
        private Visibility _LinkRightsVisibility = Visibility.Collapsed;

        public Visibility LinkRightsVisibility
        {
            get { return _LinkRightsVisibility; }
            set
            {
                _LinkRightsVisibility = value;
                this.RaisePropertyChanged("LinkRightsVisibility");
            }
        }

        private HRole _shRole;
        /// <summary>
        /// 新增的角色
        /// </summary>
        public HRole ShRole
        {
            // Lazily creates an empty role, so ShRole never returns null and the constructor can
            // assign a code to it directly.
            get { return _shRole == null ? (_shRole = new HRole()) : _shRole; }
            set
            {
                this._shRole = value;
                this.RaisePropertyChanged("ShRole");
            }
        }


        #region 方法

        /// <summary>
        /// 获取角色权限模块列表
        /// </summary>
        public void GetRolePermission(HRole hRole)
        {
            // Clearing the old collections first also empties any view still bound to them.
            // RolePermsList then gets a fresh collection, so a failed fetch leaves it empty rather
            // than stale.
            RolePermsList.Clear();
            outputRolePermList.Clear();
            RolePermsList = new ObservableCollection<HRolePerm>();
            THRolePerm roleperm = new THRolePerm
            {
                _role_code = hRole._role_code
            };

            try
            {
                // A failure is only written to the console, and the tree is then built from the
                // synthetic root alone.
                RolePermsList = WareHouseConnect.GetHRolePerm(roleperm);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            // A synthetic root is appended to the flat list. ParentCode "-2" makes BindRolePerm
            // treat it as top-level, and _perm_code "0" lets entries whose ParentCode is "0" hang
            // under it. Only its label depends on IsLink.
            HRolePerm newroleperm = new HRolePerm() { ParentCode = "-2", PermName = "门店", _perm_code = "0" };
            if (IsLink)
            {
                newroleperm = new HRolePerm() { ParentCode = "-2", PermName = "集团", _perm_code = "0" };
            }
            RolePermsList.Add(newroleperm);

            //判断是不是集团权限
            if (!IsLink)
            {
                // ToList copies the matches first, so removing from RolePermsList does not disturb
                // the enumeration. Only entries with that exact name are removed.
                foreach (var item in RolePermsList.Where(p => p.PermName == "连锁权限").ToList())
                {
                    RolePermsList.Remove(item);
                }
            }

            // outputRolePermList holds only the roots; the rest of the tree hangs off their
            // ThRolePerms.
            outputRolePermList = BindRolePerm(RolePermsList);
        }
        private ObservableCollection<HPermission> GetPermission(ObservableCollection<HPermission> nodes)
        {
            // Nodes with a null _parent_code are collected at top level. Any other node is
            // appended to the ThPermissions of the node FindDownwardPermission finds. The returned
            // collection is whichever was assigned last, which becomes the found parent's child
            // list each time a node with a parent code is processed.
            ObservableCollection<HPermission> newnodes = new ObservableCollection<HPermission>();

            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i]._parent_code == null)
                {
                    newnodes.Add(nodes[i]);
                }
                else
                {
                    HPermission node = FindDownwardPermission(nodes, nodes[i]._parent_code);
                    if (node != null)
                        node.ThPermissions.Add(nodes[i]);
                    newnodes = node.ThPermissions;
                }
            }
            return newnodes;
        }

        /// <summary>
        /// 递归遍历HPermission所有子节点
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        HPermission FindDownwardPermission(ObservableCollection<HPermission> nodes, string id)
        {
            // Depth-first search that checks each node before its children. It returns the first
            // node whose _perm_code equals id, or null when none matches.
            if (nodes == null) return null;
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i]._perm_code == id) return nodes[i];
                HPermission node = FindDownwardPermission(nodes[i].ThPermissions, id);
                if (node != null) return node;
            }
            return null;
        }

        // 批量绑定节点方法
        private ObservableCollection<HRolePerm> BindRolePerm(ObservableCollection<HRolePerm> nodes)
        {
            // One pass over the flat list. Entries with ParentCode "-2" become roots with a null
            // parent. Every other entry is added to the children of the entry whose _perm_code
            // equals its ParentCode, with parent pointing back. The search starts from the whole
            // flat list, so a parent is found whether it comes before or after its child; for
            // example, an entry with ParentCode "0" lands under the synthetic root appended last.
            // An entry whose parent is not found stays out of the tree.
            ObservableCollection<HRolePerm> newnodes = new ObservableCollection<HRolePerm>();
            for (int i = 0; i < nodes.Count; i++)
            {

                if ("-2".Equals(nodes[i].ParentCode))
                {
                    newnodes.Add(nodes[i]);
                    nodes[i].parent = null;
                }
                else
                {
                    HRolePerm node = FindDownwardRolePerm(nodes, nodes[i].ParentCode);
                    if (node != null)
                    {
                        node.ThRolePerms.Add(nodes[i]);
                        nodes[i].parent = node;
                    }
                }
            }
            return newnodes;
        }

        /// <summary>
        /// 递归遍历HRolePerm所有子节点
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        HRolePerm FindDownwardRolePerm(ObservableCollection<HRolePerm> nodes, string id)
        {
            if (nodes == null) return null;
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i]._perm_code == id) return nodes[i];
                // Descending into ThRolePerms lets the search also reach entries already attached
                // earlier in the same BindRolePerm pass.
                HRolePerm node = FindDownwardRolePerm(nodes[i].ThRolePerms, id);
                if (node != null) return node;
            }
            return null;
        }


        /// <summary>
        /// 查询更改或保存角色权限点
        /// </summary>
        /// <param name="obj"></param>
        public void UpdateandsaveRolePerm(ObservableCollection<HRolePerm> obj)
        {
            // Each entry of the flat list, including the synthetic root appended by
            // GetRolePermission, is saved or deleted on its own. Exceptions from the service calls
            // are not caught here and pass to the caller.
            foreach (HRolePerm item in obj)
            {
                // A missing _is_link_role is sent as 0, and a missing creator is filled with the
                // current user's id.
                THRolePerm depRolePer = new THRolePerm
                {
                    _id = item._id,
                    _role_code = item._role_code,
                    _perm_code = item._perm_code,
                    _is_link_role = item._is_link_role == null ? (short)0 : (short)item._is_link_role,
                    _creater = item._creater == null ? ((THUser)User.GetUser())._user_id : item._creater,
                };

                // IsSelected is nullable, and only an explicit false deletes. Even then, entries
                // without a positive _id are skipped. True or null sends the entry to
                // UpdateorAddHRolePerm.
                if (item.IsSelected != true && item.IsSelected != null)
                {
                    if (depRolePer._id > 0)
                    {
                        WareHouseConnect.DeleteHRolePerm(depRolePer);
                    }
                }
                else
                {
                    WareHouseConnect.UpdateorAddHRolePerm(depRolePer);
                }
            }

        }
        #endregion
        #region 命令
        /// <summary>
        /// 新增门店的角色
        /// </summary>
        public void AddRole()
        {
            if (ShRole != null)
            {
                // The name must contain non-whitespace text and must not equal the reserved
                // super-administrator name exactly. Either failure shows a message and saves
                // nothing.
                if (string.IsNullOrWhiteSpace(ShRole._role_name))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                    {
                        Message = "角色名不能为空"
                    });
                    return;
                }
                if (ShRole._role_name == "超级管理员")
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                    {
                        Message = "不能新增超级管理员"
                    });
                    return;
                }

                // The creator is the current user and the code is the one generated in the
                // constructor. _is_link_role follows the current IsLink mode: 1 for link, 0
                // otherwise.
                THRole thRole = new THRole
                {
                    _role_name = ShRole._role_name,
                    _creater = ((THUser)User.GetUser())._user_id,
                    _role_code = ShRole._role_code
                };

                // 判断是不是连锁角色
                if (IsLink == true)
                {
                    thRole._is_link_role = 1;
                }
                else
                {
                    thRole._is_link_role = 0;
                }

                // The role row is saved first, and permissions only after it succeeds. A rejected
                // role therefore leaves its permission entries unsaved.
                string result = WareHouseConnect.UpdateorAddHRole(thRole);
                if (result.Equals(Constants.ERROR0))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                    {
                        Message = "添加失败"
                    });
                    return;
                }
                else if (result.Equals(Constants.ERROR2))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                    {
                        Message = "角色已存在"
                    });
                    return;
                }
                else
                {
                    ShRole._role_code = thRole._role_code;
                    // The tree's permission changes are saved from the flat RolePermsList, then
                    // the tree is reloaded to show the stored state. An exception in these steps
                    // is not caught here.
                    UpdateandsaveRolePerm(RolePermsList);
                    GetRolePermission(ShRole);
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                    {
                        Message = "添加成功"
                    });
                    // Setting IsLoginFailed to false signals the success to anything bound to it.
                    IsLoginFailed = false;

                }
            }
        }

        /// <summary>
        /// 编辑角色处理事件
        /// </summary>
        /// <param name="hRole"></param>
        public void EditRoleHandle(HRole hRole)
        {
            // The passed role replaces ShRole before saving, and both flags are set on that same
            // object.
            ShRole = hRole;
            if (ShRole == null)
            {
                return;
            }
            ShRole.IsAddFlag = true;
            ShRole.IsVisibility = true;
            // Only id, code and name are sent. The link flag comes from the current IsLink value,
            // which OnNavigatedTo may have recomputed, not from the role's stored _is_link_role.
            THRole thRole = new THRole()
            {
                _id = ShRole._id,
                _role_code = ShRole._role_code,
                _role_name = ShRole._role_name,
            };
            // 判断是不是连锁角色
            if (IsLink == true)
            {
                thRole._is_link_role = 1;
            }
            else
            {
                thRole._is_link_role = 0;
            }

            string result = WareHouseConnect.UpdateorAddHRole(thRole);
            if (result.Equals(Constants.ERROR0))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = "保存失败"
                });
                return;
            }
            else if (result.Equals(Constants.ERROR2))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = "角色已存在"
                });
                return;
            }
            else
            {
                try
                {
                    // A service failure here shows the save-failed message instead of propagating.
                    // Entries saved before the failure stay saved.
                    UpdateandsaveRolePerm(RolePermsList);
                    GetRolePermission(hRole);
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                    {
                        Message = "保存成功"
                    });
                    IsLoginFailed = false;

                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                    {
                        Message = "保存失败"
                    });
                }
            }
        }
        #endregion

        #region 路由导航
        /// <summary>
        /// Returning true makes Prism reuse this instance for every navigation to its view.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        /// <summary>
        /// Runs on every navigation here and recomputes IsLink by the same rule as the
        /// parameterless constructor. It sets LinkRightsVisibility instead of Displayenable and
        /// IsSingle. The permission tree is not reloaded, so its root label stays as first loaded.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // 判断是不是总部
            if (HotelConnect.IsLinkHotelVesion())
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
        }
        #endregion


        #region 命令
        public System.Windows.Input.ICommand ConfirmCommand
        {
            // A new command is built on each read. It edits when DisPlayName is the title set by
            // the HRole constructor and adds otherwise, so DisPlayName alone decides which action
            // runs.
            get { return new DelegateCommand(() => { if (DisPlayName == "修改角色") EditRoleHandle(ShRole); else AddRole(); }); }
        }
        #endregion
    }
}
