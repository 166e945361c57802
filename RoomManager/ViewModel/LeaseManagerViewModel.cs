/*
 * Lists lease items fetched through RoomConnect and lets the user add, edit or delete them. Add
 * and edit go through the AddLeaseViewModel resolved from the Unity container under the name
 * "AddLeaseViewModel": its fields are filled, then the open-window event is raised. When that view
 * model raises NotfityViewEvent, ExcuteRefresh reloads the list from the service and raises the
 * close-window event. Delete asks for confirmation, calls the service, and removes the item from
 * the local list only when the reply is Constants.SUCCESS.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Common.ViewModelBase;
using Model;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Regions;
using System.Windows.Input;
using Common.Command;
using System.Windows;
using System.Collections.ObjectModel;
using Model.RoomService;
using Model.ServiceConnect;
using Common;
using RoomManager.ViewModel;
using Common.Event;
using Common.ShowWindow;


namespace RoomManager.ViewModel
{
    /// <summary>
    /// View model for the lease item management screen; RaisePropertyChanged comes from
    /// BaseViewModel and drives bindings on the list and the selection.
    /// </summary>
    public class LeaseManagerViewModel : BaseViewModel,INotifyPropertyChanged 
    {
        private IUnityContainer _unity;
        private IRegionManager _region;
        /// <summary>
        /// Static, so it counts constructions across every instance and decides when the edit view
        /// factory is registered with its region.
        /// </summary>
        private static int count = 0;

        #region 命令
        private RelayCommand _addCommand = null;
        private RelayCommand _updateCommand = null;
        private RelayCommand _delCommand = null;

        #endregion
        #region 构造函数
        public LeaseManagerViewModel(IUnityContainer unity, IRegionManager region)
        {
            this.DisPlayName = "租赁物品管理";
            _unity = unity;
            _region = region;
            count++;
            // Trace: the first construction makes count 1 and registers the "AddLeaseView"
            // factory. Later constructions give 2 and 3, and the fourth gives 4, which resets to
            // 2. Within this class count therefore never returns to 1, so the registration runs
            // only once.
            if (count == 1)
            {
                _region.RegisterViewWithRegion("AddLeaseView", () =>
                {
                    return _unity.Resolve<AddLeaseViewModel>("AddLeaseViewModel");
                });
            }
            else if (count > 3)
            {
                count = 2;
            }
            // Loads the list immediately, so the screen has data as soon as it is built.
            this.Refresh();

        }
        #endregion

        #region 属性

        ObservableCollection<TULeaseManger> _leasemangerlist;
        public ObservableCollection<TULeaseManger> LeaseMangerList
        {
            get
            {
                // Lazily created so bindings and Refresh's Add calls never see a null collection.
                if (_leasemangerlist == null)
                {
                    _leasemangerlist = new ObservableCollection<TULeaseManger>();
                }
                return _leasemangerlist;
            }
            set
            {
                _leasemangerlist = value;
                RaisePropertyChanged("LeaseMangerList");
            }

        }
        TULeaseManger _selectleaseitem;

        public TULeaseManger SelectLeaseItem
        {
            get { return _selectleaseitem; }
            set { _selectleaseitem = value; RaisePropertyChanged("SelectLeaseItem"); }
        }
        #endregion
        #region 事件
        public void Refresh()
        {
            // Replacing the collection goes through the setter, so bound views are notified before
            // the items are added.
            LeaseMangerList = new ObservableCollection<TULeaseManger>();
            // An empty TULeaseManger is passed as the search argument. A null or empty result
            // leaves the list empty.
            TULeaseManger[] listLeaseManger = Model.ServiceConnect.RoomConnect.SearchULeaseManger(new TULeaseManger { });
            if (listLeaseManger != null && listLeaseManger.Count() > 0)
            {
                foreach (TULeaseManger item in listLeaseManger)
                {
                    LeaseMangerList.Add(item);
                }
            }

        }
        /// <summary>
        /// Subscribed to the edit view model's NotfityViewEvent: it reloads the data after an edit,
        /// then asks the view to close the edit window.
        /// </summary>
        public void ExcuteRefresh(object sender, ShowEventArgs e)
        {
            Refresh();
            this.OnNotfityCloseWindowEvent(null);
        }
        public ICommand AddLeaseCommand
        {
            get
            {
                if (_addCommand == null)
                {
                    // Each command is built once on first access and ignores its parameter.
                    _addCommand = new RelayCommand((param) =>
                    {
                        AddHandle();

                    });
                }
                return _addCommand;
            }
        }
        public ICommand UpdateCommand
        {
            get
            {
                if (_updateCommand == null)
                {
                    _updateCommand = new RelayCommand((param) =>
                    {
                        UpdateItemHandle();

                    });
                }
                return _updateCommand;
            }
        }
        public ICommand DelCommand
        {
            get
            {
                if (_delCommand == null)
                {
                    _delCommand = new RelayCommand((param) =>
                    {
                        DelItemHandle();

                    });
                }
                return _delCommand;
            }
        }
        public void AddHandle()
        {
            AddLeaseViewModel addlease = _unity.Resolve<AddLeaseViewModel>("AddLeaseViewModel");
            // Subscribes only when no handler is attached, which avoids stacking a second refresh
            // handler each time the dialog opens.
            if (addlease.NotfityViewEvent == null)
            {
                addlease.NotfityViewEvent += new EventHandler<ShowEventArgs>(ExcuteRefresh);
            }
            // Clears the fields left over from any earlier edit, so the add form opens blank.
            addlease.IsAddFlag = true;
            addlease._title = null;
            addlease._lease_price = null;
            addlease._items_code = null;
            addlease._inde_price = null;
            addlease._remark = null;
            addlease.OnDispose();
            this.OnNotfityOpenWindowEvent(null);
        }
        public void UpdateItemHandle()
        {
            // With no selected row there is nothing to edit, so no dialog is opened.
            if (SelectLeaseItem == null)
            {
                return;
            }
            AddLeaseViewModel addlease = _unity.Resolve<AddLeaseViewModel>("AddLeaseViewModel");
            if (addlease.NotfityViewEvent == null)
            {
                addlease.NotfityViewEvent += new EventHandler<ShowEventArgs>(ExcuteRefresh);
            }
            // IsAddFlag false puts the edit view model in update mode, and _id carries the key of
            // the selected record.
            addlease.IsAddFlag = false;
            addlease._id = SelectLeaseItem._id;
            addlease._items_code = SelectLeaseItem._items_code;
            addlease._title = SelectLeaseItem._title;
            addlease._lease_price = SelectLeaseItem._lease_price;
            addlease._items_code = SelectLeaseItem._items_code;
            addlease._inde_price = SelectLeaseItem._inde_price;
            addlease._remark = SelectLeaseItem._remark;
            addlease.OnDispose();
            this.OnNotfityOpenWindowEvent(null);
        }
        public void DelItemHandle()
        {
            if (SelectLeaseItem == null)
            {
                return;
            }
            // Only an explicit true continues; false or null cancels the delete.
            bool? result = UMessageBox.Show(Constants.TOOLTIPTITLE, Constants.TOOLTIPDEL);
            if (result != true)
            {
                return;
            }
            string res = RoomConnect.DeleteULeaseManger(SelectLeaseItem);
            // The row is removed locally only when the service reports Constants.SUCCESS. An
            // ERROR2 reply is shown as is, and any other reply is shown as ERROR0.
            if (res.Equals(Constants.SUCCESS))
            {
                LeaseMangerList.Remove(SelectLeaseItem);
                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs { Message = Constants.SUCCESS });
            }
            else if (res.Equals(Constants.ERROR2))
            {
                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs { Message = Constants.ERROR2 });
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs { Message = Constants.ERROR0 });
            }
        }
        #endregion
    }
}
