/*
 * Backs a role maintenance screen. On construction and on navigation it asks the hotel connection
 * whether this is a linked hotel version, and sets IsLink, IsSingle and the visibility flags from
 * the answer. It then loads roles from WareHouseConnect, filtered by IsLink. The commands open
 * role dialogs for viewing, adding or editing a role, or delete a role after confirmation, and
 * each reloads RolesList afterwards. IsLink must be settled before GetRole runs because it picks
 * the filter, and Refresh keeps that order.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Common;
using Common.Event;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Regions;
using Model;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Unity;

namespace Backstage.ViewModel
{
	public class LinkRoleMaintainVm : BaseViewModel, INotifyPropertyChanged, INavigationAware
	{
		readonly IUnityContainer _unity;
		readonly IRegionManager _region;
		bool _IsLink = false;

		public bool IsLink
		{
			get { return _IsLink; }
			set
			{
				_IsLink = value;
				RaisePropertyChanged("IsLink");
			}
		}
		bool _IsSingle = false;

		public bool IsSingle
		{
			get { return _IsSingle; }
			set
			{
				_IsSingle = value;
				RaisePropertyChanged("IsSingle");
			}
		}


		private string error;

		/// <summary>
		/// Returns the error text for a property name, or null. Only "_name" has a rule, so any
		/// other name yields null. The result is also left in the shared error field.
		/// </summary>
		string GetValidationError(string propertyName)
		{
			error = null;
			switch (propertyName)
			{
				case "_name":
					error = ValidateFirstName();
					break;
			}
			return error;
		}

		/// <summary>
		/// Reads _name through AddUser, whose getter creates an empty HUser when none is set. That
		/// means a fresh view model reports the name as missing.
		/// </summary>
		string ValidateFirstName()
		{

			if (IsStringMissing(((Model.HotelService.THUser)AddUser)._name))
			{
				return "姓名不能为空！";
			}
			return null;
		}

		/// <summary>
		/// Whitespace counts as missing: "  " trims to empty and returns true.
		/// </summary>
		static bool IsStringMissing(String value)
		{
			return String.IsNullOrEmpty(value) ||
				value.Trim() == String.Empty;
		}

		public bool CanSave
		{
			get { return IsValid; }
		}
		static readonly string[] ValidatedProperties = {
			"_name",
        };
		/// <summary>
		/// True only when every name in ValidatedProperties passes GetValidationError with a null
		/// result. CanSave simply mirrors this value.
		/// </summary>
		public bool IsValid
		{
			get
			{
				return ValidatedProperties.All(property =>
					  GetValidationError(property) == null);
			}
		}
		public LinkRoleMaintainVm(IUnityContainer unity, IRegionManager region)
		{
			_unity = unity;
			_region = region;
			// Refresh ignores its role argument. It runs GetLink first so that IsLink is known
			// before GetRole builds its filter.
			Refresh(new HRole());
		}
		bool _isAdd = false;
		public bool IsAdd
		{
			get { return _isAdd; }
			set
			{
				_isAdd = value;
				RaisePropertyChanged("IsAdd");
			}
		}
		/// <summary>
		/// The inverse of IsAdd: adding is enabled while IsAdd is false.
		/// </summary>
		public bool CanAdd//增加是否被禁用
		{
			get
			{
				if (IsAdd)
				{
					return false;
				}
				return true;
			}
		}
		public bool CanCannel//取消是否被禁用
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Each list getter creates an empty collection on first read, so bindings never see null.
		/// Each setter replaces the whole collection and raises change notification.
		/// </summary>
		ObservableCollection<Model.HDepts> _thDepts;
		public ObservableCollection<Model.HDepts> DeptsList
		{
			get { return _thDepts ?? (_thDepts = new ObservableCollection<Model.HDepts>()); }
			set
			{
				_thDepts = value;
				RaisePropertyChanged("DeptsList");
			}
		}

		ObservableCollection<Model.HUser> _thUsers;
		public ObservableCollection<Model.HUser> UsersList
		{
			get { return _thUsers ?? (_thUsers = new ObservableCollection<Model.HUser>()); }
			set
			{
				_thUsers = value;
				RaisePropertyChanged("UsersList");
			}
		}

		ObservableCollection<Model.HRole> _thRoles;
		public ObservableCollection<Model.HRole> RolesList
		{
			get { return _thRoles ?? (_thRoles = new ObservableCollection<Model.HRole>()); }
			set
			{
				_thRoles = value;
				RaisePropertyChanged("RolesList");
			}
		}

		ObservableCollection<Model.HPermission> _thPermission;
		public ObservableCollection<Model.HPermission> PermissionsList
		{
			get { return _thPermission ?? (_thPermission = new ObservableCollection<Model.HPermission>()); }
			set
			{
				_thPermission = value;
				RaisePropertyChanged("PermissionsList");
			}
		}

		ObservableCollection<Model.HRolePerm> _thRolePerm;
		public ObservableCollection<Model.HRolePerm> RolePermsList
		{
			get { return _thRolePerm ?? (_thRolePerm = new ObservableCollection<Model.HRolePerm>()); }
			set
			{
				_thRolePerm = value;
				RaisePropertyChanged("RolePermsList");
			}
		}
		ObservableCollection<Model.HRolePerm> _outputRolePermList;

		public ObservableCollection<Model.HRolePerm> outputRolePermList
		{
			get { return _outputRolePermList ?? (_outputRolePermList = new ObservableCollection<Model.HRolePerm>()); }
			set
			{
				_outputRolePermList = value;
				RaisePropertyChanged("outputRolePermList");
			}
		}

		
		/// <summary>
		/// Stays collapsed until GetLink finds a linked version and the current user has no hotel
		/// code.
		/// </summary>
		System.Windows.Visibility _LinkRightsVisibility = Visibility.Collapsed;
		public System.Windows.Visibility LinkRightsVisibility
		{
			get { return _LinkRightsVisibility; }
			set
			{
				_LinkRightsVisibility = value;
				RaisePropertyChanged("LinkRightsVisibility");
			}
		}

		Visibility _MdVisbility;
		public Visibility MdVisbility
		{
			get
			{
				return _MdVisbility;
			}
			set
			{
				_MdVisbility = value;
				RaisePropertyChanged("MdVisbility");
			}
		}
		#region 
		private bool _editPermission;//编辑权限
		public bool EditPermission
		{
			get { return _editPermission; }
			set
			{
				_editPermission = value;
				RaisePropertyChanged("EditPermission");
			}
		}
		private bool _editRole;//编辑角色
		public bool EditRole
		{
			get { return _editRole; }
			set
			{
				_editRole = value;
				RaisePropertyChanged("EditRole");
			}
		}
		private string _manualRole;// 手动配置的角色
		public string ManualRole
		{
			get { return _manualRole; }
			set
			{
				_manualRole = value;
				RaisePropertyChanged("ManualRole");
			}
		}
		#endregion
		HUser _addUser;
		public HUser AddUser
		{
			get { return _addUser ?? (_addUser = new HUser()); }
			set
			{
				_addUser = value;
				RaisePropertyChanged("AddUser");
			}
		}


		Model.HotelService.THRole _addRoles;//角色
		public Model.HotelService.THRole AddRoles
		{
			get { return _addRoles ?? (_addRoles = new Model.HotelService.THRole()); }
			set
			{
				_addRoles = value;
				RaisePropertyChanged("AddRoles");
			}
		}

		HRole _shRole;
		public HRole ShRole
		{
			get { return _shRole ?? (_shRole = new HRole()); }
			set
			{
				_shRole = value;
				RaisePropertyChanged("ShRole");
			}
		}

		#region 查看角色某权限配置


		public ICommand SearchPermissionByRoleCommd
		{
			get
			{
				// A new command is built on every read of the property. The role given as the
				// command parameter is passed to the modal dialog.
				return new DelegateCommand<HRole>((p) =>
				{
					Backstage.ReceptionistBasicInfoSet.OperatorRightsManage operate = new Backstage.ReceptionistBasicInfoSet.OperatorRightsManage(p);
					operate.ShowDialog();
				});
			}
		}
		#endregion

		#region 编辑角色的某权限
		public ICommand EditPermissionByRoleCommd
		{
			get
			{
				return new DelegateCommand<HRole>((p) =>
				{
					// Roles are reloaded only after the modal dialog closes, so any edits made in
					// it appear in the list.
					Backstage.ReceptionistBasicInfoSet.LinkAddRoleWindow add = new Backstage.ReceptionistBasicInfoSet.LinkAddRoleWindow(p);
					add.ShowDialog();
					GetRole();
				});
			}
		}
		#endregion

		#region 增加角色的权限
		public ICommand AddPermissionByRoleCommd
		{
			get
			{
				return new DelegateCommand(() =>
				{
					// The parameterless dialog is used for creating a role; the list is refreshed
					// once it closes.
					Backstage.ReceptionistBasicInfoSet.LinkAddRoleWindow add = new Backstage.ReceptionistBasicInfoSet.LinkAddRoleWindow();
					add.ShowDialog();
					GetRole();
				});
			}
		}
		#endregion

		#region 删除角色的某权限

		public ICommand DeletePermissioinByRoleCommd
		{
			get
			{
				return new DelegateCommand<HRole>((p) =>
				{
					// ExcuteDelRoleCommand already reloads on success. This second GetRole runs
					// whatever the outcome, even when the user answers No.
					ExcuteDelRoleCommand(p);
					GetRole();
				});
			}
		}
		#endregion



		#region 链接角色
		/// <summary>
		/// Keeps the role in AddRoles and asks for confirmation. Only _id and _role_code are sent
		/// to DeleteHRole.
		/// </summary>
		private void ExcuteDelRoleCommand(HRole obj)
		{
			AddRoles = obj;


			if (MessageBox.Show("确认删除【" + AddRoles._role_name + "】此角色？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
			{
				Model.HotelService.THRole Role = new Model.HotelService.THRole()
				{
					_id = AddRoles._id,
					_role_code = AddRoles._role_code,
				};
				string result = Model.WareHouseConnect.DeleteHRole(Role);
				// ERROR0 is shown as a failed delete and ERROR2 as a role still used by users. Any
				// other result is treated as success.
				if (result.Equals(Constants.ERROR0))
				{
					CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "删除失败" });
				}
				else if (result.Equals(Constants.ERROR2))
				{
					CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "角色已在用户中使用" });
				}
				else
				{
					CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "删除成功" });
					GetRole();
				}
			}



		}


		/// <summary>
		/// The filter sets _is_link_role to null when IsLink is true and to 0 otherwise.
		/// </summary>
		public void GetRole()
		{
			// RolesList is emptied first, so if the service call throws, the list stays empty and
			// the message goes only to the console.
			RolesList = new ObservableCollection<HRole>();
			Model.HotelService.THRole value = new Model.HotelService.THRole();
			if (IsLink)
			{
				value._is_link_role = null;
			}
			else
			{
				value._is_link_role = 0;
			}
			try
			{
				RolesList = Model.WareHouseConnect.GetListHRole(value);
			}
			catch (System.Exception ex)
			{
				System.Console.WriteLine(ex.Message);
			}
		}
		public void Refresh(Model.HRole role){
			GetLink();
			GetRole();
			
		}
		#endregion
		#region IRegionManager member

		/// <summary>
		/// Prism always reuses this instance as the navigation target.
		/// </summary>
		public bool IsNavigationTarget(NavigationContext navigationContext)
		{
			return true;
		}

		public void OnNavigatedFrom(NavigationContext navigationContext)
		{
		}

		/// <summary>
		/// Only the link flags are refreshed here; roles are not reloaded on navigation.
		/// </summary>
		public void OnNavigatedTo(NavigationContext navigationContext)
		{
			GetLink();
		}

		/// <summary>
		/// A linked version starts in link mode with link rights visible. If the current user has a
		/// hotel code, the screen switches to single mode instead and reads the M_JSGL constant.
		/// When that constant's first value is "1", MdVisbility is hidden and the buttons are
		/// disabled. A non-linked version goes straight to single mode.
		/// </summary>
		private void GetLink()
		{
			if (Model.ServiceConnect.HotelConnect.IsLinkHotelVesion())
			{
				IsLink = true;
				_IsLink = true;
				IsSingle = false;
				LinkRightsVisibility = Visibility.Visible;

				if (!string.IsNullOrEmpty(((Model.HotelService.THUser)Common.User.GetUser())._hotel_code))
				{
					LinkRightsVisibility = Visibility.Collapsed;
					IsLink = false;
					IsSingle = true;

					if (Model.ServiceConnect.HotelConnect.SearchHSysConstant(new Model.HotelService.THSysConstant() { _code = "M_JSGL" }).First()._first_value == "1")
					{
						MdVisbility = Visibility.Hidden;
						IsBtnEnabled = false; //按钮不可点击
					}
				}
			}
			else
			{
				LinkRightsVisibility = Visibility.Collapsed;
				IsLink = false;
				IsSingle = true;
			}
		}
		#endregion


		/// <summary>
		/// Starts true and is set false only in GetLink; nothing here sets it back to true.
		/// </summary>
		private bool _isBtnEnabled = true;
		public bool IsBtnEnabled
		{
			get
			{
				return _isBtnEnabled;
			}
			set
			{
				_isBtnEnabled = value;
				this.RaisePropertyChanged("IsBtnEnabled");
			}
		}
	}
}
