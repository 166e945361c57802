/*
 * Maintains the list of room types: it loads them from RoomConnect into TrRoomTypeList, deletes
 * the selected one after confirmation, and imports new types from an Excel sheet. Adding and
 * editing both go through an AddRoomTypeViewModel resolved by name from Unity. AddHandle and
 * UpdateItemHandle fill its fields, empty for an add and copied from SelectRoomTypeItem for an
 * edit, then raise the open-window event. When that view model raises NotfityViewEvent,
 * ExcuteRefresh reloads the list and raises the close-window event. A static counter limits the
 * region registration to the first construction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Common;
using Common.Command;
using Common.Control;
using Common.Event;
using Common.Utils;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model;
using Model.HotelService;
using Model.RoomService;
using Model.ServiceConnect;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Common.ShowWindow;

namespace RoomManager.ViewModel
{
    public class RoomTypeViewModel : BaseViewModel,INotifyPropertyChanged
    {
        private IUnityContainer _unity;
        private IRegionManager _region;
        
        /// <summary>
        /// Counts constructions across all instances; its only use is gating the one-time region
        /// registration.
        /// </summary>
        static int count = 0;

        private RelayCommand  _addCommand;
        private RelayCommand _updateCommand;
        private RelayCommand _delCommand;
        private bool isImportOk = false;

        public RoomTypeViewModel(IUnityContainer unity, IRegionManager region)
        {
            DisPlayName = "房型维护";
            _unity = unity;
            _region = region;
            // Trace: the first three constructions leave count at 1, 2 and 3; the fourth raises it
            // to 4, which is reset to 2. It never returns to 1, so the registration below runs
            // once.
            count++;
            if (count == 1)
            {
                // Registers the AddRoomTypeView region with a factory that resolves the named
                // AddRoomTypeViewModel, then resolves the BaseViewModel registered as
                // AddRoomTypeView.
                _region.RegisterViewWithRegion("AddRoomTypeView",
                                                () => _unity.Resolve<AddRoomTypeViewModel>("AddRoomTypeViewModel"));
                _unity.Resolve<BaseViewModel>("AddRoomTypeView");
            }
            else if(count>3)
            {
                count = 2;
            }
            // Every construction reloads the room types from the service.
            Refresh();
        }
        public ICommand AddRoomCommand
        {
            get
            {
                // Each command is created on first access and reused afterwards; the command
                // parameter is ignored.
                return _addCommand ?? (_addCommand = new RelayCommand(param => this.AddHandle()));
            }
        }
        public ICommand UpdateCommand
        {
            get
            {
                return _updateCommand ?? (_updateCommand = new RelayCommand(param => this.UpdateItemHandle()));
            }
        }

        public ICommand DelCommand
        {
            get
            {
                return _delCommand ?? (_delCommand = new RelayCommand(param => this.DelItemHandle()));
            }
        }

        /// <summary>
        /// 添加/修改界面的事件
        /// </summary>
        public void AddHandle()
        {
            AddRoomTypeViewModel _addroomtype = _unity.Resolve<AddRoomTypeViewModel>("AddRoomTypeViewModel");
            // Attaches ExcuteRefresh only when the resolved instance has no handler yet, so
            // reopening the dialog does not stack handlers.
            if (_addroomtype.NotfityViewEvent == null)
                _addroomtype.NotfityViewEvent += ExcuteRefresh;
            // IsAddFlag true with every field null gives the dialog an empty form for a new room
            // type.
            _addroomtype.IsAddFlag = true;
            _addroomtype._id = null;
            _addroomtype._room_type_code = null;
            _addroomtype._room_type_title = null;
            _addroomtype._check_in_num = null;
            _addroomtype._first_deposit = null;
            _addroomtype._market_price = null;
            _addroomtype._individual_price = null;
            _addroomtype._agreement_price = null;
            _addroomtype._members_price = null;
            _addroomtype._mediation_price = null;
            _addroomtype._hours_price = null;
            _addroomtype._over_reserve_num = null;
            _addroomtype._reservation = null;
            _addroomtype._remark = null;
            _addroomtype.OnDispose();
            OnNotfityOpenWindowEvent(null);
        }

        /// <summary>
        /// 添加/修改界面的事件
        /// </summary>
        public void UpdateItemHandle()
        {
            AddRoomTypeViewModel _addroomtype = _unity.Resolve<AddRoomTypeViewModel>("AddRoomTypeViewModel");
            if (_addroomtype.NotfityViewEvent == null)
                _addroomtype.NotfityViewEvent += ExcuteRefresh;
            // Needs a selected row: each field of SelectRoomTypeItem is copied into the dialog,
            // and IsAddFlag false marks the save as an edit.
            _addroomtype.IsAddFlag = false;
            _addroomtype._id = SelectRoomTypeItem._id;
            _addroomtype._room_type_code = SelectRoomTypeItem._room_type_code;
            _addroomtype._room_type_title = SelectRoomTypeItem._room_type_title;
            _addroomtype._check_in_num = SelectRoomTypeItem._check_in_num;
            _addroomtype._first_deposit = SelectRoomTypeItem._first_deposit;
            _addroomtype._market_price = SelectRoomTypeItem._market_price;
            _addroomtype._individual_price = SelectRoomTypeItem._individual_price;
            _addroomtype._agreement_price = SelectRoomTypeItem._agreement_price;
            _addroomtype._members_price = SelectRoomTypeItem._members_price;
            _addroomtype._mediation_price = SelectRoomTypeItem._mediation_price;
            _addroomtype._hours_price = SelectRoomTypeItem._hours_price;
            _addroomtype._over_reserve_num = SelectRoomTypeItem._over_reserve_num;
            _addroomtype._reservation = SelectRoomTypeItem._reservation;
            _addroomtype._remark = SelectRoomTypeItem._remark;
            _addroomtype.OnDispose();
            OnNotfityOpenWindowEvent(null);
        }

        /// <summary>
        /// 删除的事件
        /// </summary>
        public void DelItemHandle()
        {
            bool? o = UMessageBox.Show(Constants.TOOLTIPTITLE, Constants.TOOLTIPDEL);

            // A null or false answer from the confirm box cancels the delete before any service
            // call.
            if (o == null || o == false )
                return;
            // The service answers with a status string. SUCCESS removes the row locally without a
            // reload, ERROR2 means the room type is still linked to rooms, and any other value
            // shows the generic error.
            string isSuccess= RoomConnect.DeleteRRoomType(SelectRoomTypeItem);
            if (isSuccess.Equals(Constants.SUCCESS))
            {

                TrRoomTypeList.Remove(SelectRoomTypeItem);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs(){Message = Constants.SUCCESS});

            }
            else if (isSuccess.Equals(Constants.ERROR2))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "该房型已关联房间"});

            }

            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message =Constants.ERROR0 });
            }
        }

        /// <summary>
        /// 刷新方法
        /// </summary>
        public void Refresh()
        {
            // Assigns a new collection instead of clearing the old one, so the setter raises a
            // change and bindings pick up the new instance. A null or empty search result leaves
            // the list empty.
            TrRoomTypeList = new ObservableCollection<TRRoomType>();
            TRRoomType[] screresult = RoomConnect.SearchRRoomType(new TRRoomType());
            if (screresult != null && screresult.Count() > 0)
            {
                foreach (var item in screresult)
                  TrRoomTypeList.Add(item);
            }
        }

        /// <summary>
        /// 导入excel
        /// </summary>
        /// <param name="excelFilePath">excel地址</param>
        public bool ImportExcelToRoomType(string excelFilePath)
        {
            bool isSuccess = true;

            string path = excelFilePath;
            // Reads the sheet into a DataTable; each row yields one room type, taken from its 房型
            // column.
            System.Data.DataTable dt = GetDataFromExcelToDataTableByCOM.ExcelToDateTable(path);

            try
            {
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Only the title comes from the sheet, as an empty string when the cell is
                        // null. The code is a new serial number for each row, the hotel code is
                        // the current user's, the check-in count is 2, and the first deposit and
                        // every price are fixed at 100.
                        TRRoomType model = new TRRoomType
                                                {
                                                    _room_type_title = dt.Rows[i]["房型"] == null ? "" : dt.Rows[i]["房型"].ToString(),
                                                    _room_type_code = WareHouseConnect.GetSerialNo(Constants.RFX),
                                                    _agreement_price = 100,
                                                    _check_in_num = 2,
                                                    _first_deposit = 100,
                                                    _hotel_code = User.GetUser()._hotel_code,
                                                    _hours_price = 100,
                                                    _individual_price = 100,
                                                    _market_price = 100,
                                                    _mediation_price = 100,
                                                    _members_price = 100

                                                };
                        // A row whose save fails, by a non-success answer or an exception, is
                        // skipped and the loop goes on; such failures do not change the return
                        // value.
                        try
                        {
                            string flag = Model.ServiceConnect.RoomConnect.UpdateorAddRRoomType(model);
                            if (flag != Constants.SUCCESS)
                            {
                                continue;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                // Reached once every row has been tried. An exception while building a row's
                // model, for example from GetSerialNo, ends the whole import with false. An
                // exception from ExcelToDateTable is not caught here.
                IsImportOk = true;
            }
            catch (Exception)
            {
                IsImportOk = false;
                isSuccess = false;
            }
            return isSuccess;
        }

        /// <summary>
        /// 导入excel完成
        /// </summary>
        public bool IsImportOk
        {
            get { return isImportOk; }
            set
            {
                isImportOk = value;
                // Raises a change notification so the view can react when the import finishes.
                RaisePropertyChanged("IsImportOk");
            }
        }

        /// <summary>
        /// add事件给添加房型的ViewModel用的
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ExcuteRefresh(object sender, ShowEventArgs e)
        {
            // Reloads before closing, so the list already shows the saved row when the dialog goes
            // away.
            Refresh();
            OnNotfityCloseWindowEvent(null);
        }

        /// <summary>
        /// 房型集合
        /// </summary>
        private ObservableCollection<TRRoomType> _trroomtypelist;
        public ObservableCollection<TRRoomType> TrRoomTypeList
        {
            get
            {
                // Created lazily, so the getter never returns null, even before Refresh runs.
                if (_trroomtypelist == null)
                {
                    _trroomtypelist = new ObservableCollection<TRRoomType>();
                }
                return _trroomtypelist;
            }
            set
            {
                _trroomtypelist = value;
                RaisePropertyChanged("TrRoomTypeList");
            }
        }

        /// <summary>
        /// 选中的房型的行
        /// </summary>
        private TRRoomType _selectroomtypeitem;
        public TRRoomType SelectRoomTypeItem
        {
            get
            {
                return _selectroomtypeitem;
            }
            set
            {
                _selectroomtypeitem = value;
                // UpdateItemHandle and DelItemHandle use this as the row to edit or delete.
                RaisePropertyChanged("SelectRoomTypeItem");
            }
        }
    }
}
