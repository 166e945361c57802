/*
 * Manages a linked group of orders that share one relation code: it lists the members, adds picked
 * rooms to the group, takes some out, or breaks it up. The constructor loads the relation rows for
 * the order in _MaxStateModel into _uOrderList. ChooseRoomCommand opens a room picker, and
 * AddTobeAllianceRoom turns the picked rooms into pending rows in _TobeAddRoomList and
 * SelectedInAllianceItems. The save, quit, dismiss and cancel methods write relation rows through
 * UserConnect.UpdateUOrderRela and report through CustomShowMessage; all but cancel also refresh
 * the rooms they touch through MessageEx. A row joins by copying the host's _rela_code and setting
 * _group_mark to "1", and leaves by getting a fresh DDGX serial code and a null mark.
 */
using CheckIn.ChildWindow;
using CheckIn.ViewModel;
using Common;
using Common.Event;
using GalaSoft.MvvmLight.Messaging;
using log4net;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using RoomManager.Bussiness;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common.ViewModelBase;

namespace RoomManager.ViewModel
{
    public class AllianceRoomViewModel:BaseViewModel
    {
        #region 变量定义
        string _relacode;
        /// <summary>
        ///加入联房码
        /// </summary>
        public string _RelaCode
        {
            get { return _relacode; }
            set {   
                _relacode = value;
                base.RaisePropertyChanged("_RelaCode");
               }
        }

        /// <summary>
        /// Host room state passed to the constructor; its _order_no, _room_code and _rela_code
        /// identify the group that every operation below reads or writes.
        /// </summary>
        RoomMaxStateModel _maxstatemodel;
        public RoomMaxStateModel _MaxStateModel
        {
            get { return _maxstatemodel; }
            set {
                _maxstatemodel = value;
                base.RaisePropertyChanged("_MaxStateModel");
               }
        }

        /// <summary>
        /// The getter creates an empty collection when the field is null, so bindings and Add calls
        /// never see null.
        /// </summary>
        ObservableCollection<ProlongLivedModel> _uorderlist;
        /// <summary>
        /// 已经加入联房的订单列表
        /// </summary>
        public ObservableCollection<ProlongLivedModel> _uOrderList
        {
            get
            {
                if (_uorderlist == null)
                {
                    _uorderlist = new ObservableCollection<ProlongLivedModel>();
                }
                return _uorderlist;

            }
            set {
                _uorderlist = value;
                base.RaisePropertyChanged("_uOrderList");
            }
        }


        /// <summary>
        /// Rows of _uOrderList the user has marked to leave the group; QuitAlliance reads this
        /// collection.
        /// </summary>
        private ObservableCollection<ProlongLivedModel> _SelectedOutAllianceItems = new ObservableCollection<ProlongLivedModel>();
        public ObservableCollection<ProlongLivedModel> SelectedOutAllianceItems
        {
            get { return _SelectedOutAllianceItems; }
            set
            {
                _SelectedOutAllianceItems = value;
                base.RaisePropertyChanged("SelectedOutAllianceItems");
            }
        }


        ProlongLivedModel _selectuorderitem;
        /// <summary>
        /// 已经选择的
        /// </summary>
        public ProlongLivedModel _SelectUOrderItem
        {
            get { return _selectuorderitem; }
            set {
                _selectuorderitem = value;
                base.RaisePropertyChanged("_SelectUOrderItem");
            }
        }


        ObservableCollection<ProlongLivedModel> _tobeaddroomlist = new ObservableCollection<ProlongLivedModel>();
        /// <summary>
        /// 准备加入联房的房间列表
        /// </summary>
        public ObservableCollection<ProlongLivedModel> _TobeAddRoomList
        {
            get { return _tobeaddroomlist; }
            set {
                _tobeaddroomlist = value;
                base.RaisePropertyChanged("_TobeAddRoomList");
            }
        }

        /// <summary>
        /// Rows the user has marked to join the group. AddTobeAllianceRoom puts each new pending
        /// row here at once, so freshly picked rooms start out selected.
        /// </summary>
        private ObservableCollection<ProlongLivedModel> _SelectedInAllianceItems = new ObservableCollection<ProlongLivedModel>();
        /// <summary>
        ///  列表 
        /// </summary>
        public ObservableCollection<ProlongLivedModel> SelectedInAllianceItems {
            get { return _SelectedInAllianceItems; }
            set
            {
                _SelectedInAllianceItems = value;
                base.RaisePropertyChanged("SelectedInAllianceItems");
            }
        }

        ProlongLivedModel _selecttobeaddroomitem;
        /// <summary>
        /// 已经选择的
        /// </summary>
        public ProlongLivedModel _SelectTobeAddRoomItem
        {
            get { return _selecttobeaddroomitem; }
            set {
                _selecttobeaddroomitem = value;
                base.RaisePropertyChanged("_SelectTobeAddRoomItem");
            }
        }

        ObservableCollection<RoomClient> _selectRoomClientObc;
        /// <summary>
        /// 已经选择的
        /// </summary>
        public ObservableCollection<RoomClient> SelectRoomClientObc
        {
            get
            {
                // Created lazily on the first get; assigning through the setter replaces the
                // instance and raises change notification.
                return _selectRoomClientObc ?? (_selectRoomClientObc = new ObservableCollection<RoomClient>());
            }
            set
            {
                _selectRoomClientObc = value;
                base.RaisePropertyChanged("SelectRoomClientObc");
            }
        }


        #endregion

        #region 构造函数

        public AllianceRoomViewModel(RoomMaxStateModel _maxmodel)
        {
            _MaxStateModel = _maxmodel;
            _uOrderList = new ObservableCollection<ProlongLivedModel>();
            _TobeAddRoomList = new ObservableCollection<ProlongLivedModel>();
            // Loads every relation row for the host order number. Each row is wrapped in a
            // ProlongLivedModel and assigned as a new collection, so the view gets one
            // property-change notification.
            ObservableCollection<OrderRelaModel> list_rela = UserConnect.SearchAllOrderRela(new TUOrder { _order_no = _MaxStateModel._order_no });

            var plmcol = new ObservableCollection<ProlongLivedModel>();
            foreach (var rmodel in list_rela)
            {
                plmcol.Add(new ProlongLivedModel { _UOrderRela = rmodel });
            }
            _uOrderList = plmcol;
        }
        #endregion 

        #region DelegateCommand

        public System.Windows.Input.ICommand CancelAllianceRoomCommand
        {
            // Every read returns a new DelegateCommand bound to CancelAllianceRoom; no instance is
            // cached.
            get
            {
                return new DelegateCommand<ProlongLivedModel>(CancelAllianceRoom);
            }
        }

        /// <summary>
        /// Takes one order out of its group without the other checks the quit path makes. It looks
        /// up the relation row by the order's number, gives it a fresh DDGX serial code and clears
        /// the group mark. A message appears only when the update returns SUCCESS; it passes null
        /// as the sender and refreshes no room state.
        /// </summary>
        public void CancelAllianceRoom(ProlongLivedModel _model) {
            if (_model!=null)
            {
                ObservableCollection<TUOrderRela> lis = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = ((TUOrder)_model._UOrderRela.UOrder)._order_no });
                var relaModel = lis != null && lis.Count > 0 ? lis.First() : null;
                if (relaModel != null)
                {
                    relaModel._rela_code = WareHouseConnect.GetSerialNo(Common.Constants.DDGX);
                    relaModel._group_mark = null;
                    
                    if (UserConnect.UpdateUOrderRela(relaModel).Equals(Common.Constants.SUCCESS))
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "退出联房成功" });
                    }
                }
            }
        }

        /// <summary>
        /// Joins every selected pending order to the host's group and returns whether the whole
        /// operation succeeded.
        /// </summary>
        public bool SaveAllianceRoom()
        {
            try
            {
                var inAllianceOrderNoList =new List<string>();
                SelectedInAllianceItems.ToList().ForEach(i => {
                    inAllianceOrderNoList.Add(((TUOrder)i._UOrderRela.UOrder)._order_no);
                });

                // With no selected order there is nothing to join, so the user is told and no row
                // is written.
                if (inAllianceOrderNoList.Count == 0)
                {
                    CustomShowMessage.ShowMessage(this, new EventHandlerArgs { Message = "至少选择一间加入联房或者移除一间退出联房" });
                    return false;
                }

                if (!string.IsNullOrEmpty(_MaxStateModel._order_no))
                { 
                    // The host's own relation row is marked with "1" first, so it counts as
                    // grouped before any other order copies its code.
                    var _relamodel = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = _MaxStateModel._order_no }).FirstOrDefault();
                    _relamodel._group_mark = "1";
                    var result = UserConnect.UpdateUOrderRela(_relamodel);

                    if (result.Equals(Constants.SUCCESS))
                    {

                        MessageEx.RefreshRoomStateEx(_MaxStateModel._room_code);


                        if (inAllianceOrderNoList.Count > 0)
                        {
                            // Orders are joined one at a time. If an update fails the method
                            // returns false at once, and the orders already updated earlier in the
                            // loop keep their new code.
                            foreach (var item in inAllianceOrderNoList)
                            {
                                var joiningRela = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = item }).FirstOrDefault();
                                joiningRela._rela_code = _relamodel._rela_code;
                                joiningRela._group_mark = "1";
                                var r1 = UserConnect.UpdateUOrderRela(joiningRela);
                                if (!r1.Equals(Constants.SUCCESS))
                                {
                                    CustomShowMessage.ShowMessage(this, new EventHandlerArgs { Message = "加入联房操作失败！" });
                                    return false;
                                }

                                var uorder =UserConnect.SearchUOrder(new TUOrder { _order_no = item }).FirstOrDefault();

                                MessageEx.RefreshRoomStateEx(uorder._room_code);

                                // After the server accepts an order, the matching pending row
                                // moves from _TobeAddRoomList to _uOrderList, so the two lists
                                // mirror the stored state.
                                var waitRela = _TobeAddRoomList.FirstOrDefault(x => ((TUOrderRela)x._UOrderRela)._order_no == item);
                                _uOrderList.Add(waitRela);

                                _TobeAddRoomList.Remove(waitRela);
                            }
                            CustomShowMessage.ShowMessage(this, new EventHandlerArgs { Message = "全部选中房间加入联房操作成功！" });
                        }

                        return true;
                    }
                }
                // Reached when the host order number is empty or the host update does not return
                // SUCCESS.
                CustomShowMessage.ShowMessage(this, new EventHandlerArgs { Message = "加入联房操作失败！请稍后再试！" });
                return false;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// 退出联房
        /// </summary>
        /// <returns></returns>
        public bool QuitAlliance()
        {
            try
            {
                // Every selected row must have _in_state equal to "3"; a single other value stops
                // the whole operation before anything is written.
                foreach (var m in SelectedOutAllianceItems)
                {
                    if (((TUOrderRela)m._UOrderRela)._in_state != "3")
                    {
                        CustomShowMessage.ShowMessage(this, new EventHandlerArgs { Message = "非在住房不能退出联房" });
                        return false;
                    }
                }

                var outAllianceOrderNoList = new List<string>();
                SelectedOutAllianceItems.ToList().ForEach(i =>
                {
                    outAllianceOrderNoList.Add(((TUOrder)i._UOrderRela.UOrder)._order_no);
                });

                // Counts the rows in _uOrderList whose _in_state is "3" and refuses when the
                // selection covers that many. For example, with three such rows, choosing all
                // three is rejected, while choosing two goes ahead and leaves one.
                if (SelectedOutAllianceItems.Count() == _uOrderList.Where(x => ((TUOrderRela)x._UOrderRela)._in_state == "3").Count())
                {
                    CustomShowMessage.ShowMessage(this, new EventHandlerArgs { Message = "联房中至少要保持一间在住房间" });
                    return false;
                }

                if (outAllianceOrderNoList.Count == 0)
                {
                    CustomShowMessage.ShowMessage(this, new EventHandlerArgs { Message = "至少选择一间加入联房或者移除一间退出联房" });
                    return false;
                }

                if (outAllianceOrderNoList.Count > 0)
                {
                    foreach (var item in outAllianceOrderNoList)
                    {
                        var joiningRela = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = item }).FirstOrDefault();
                        // The leaving order gets a new code from SerialNoConnect, which puts it in
                        // a group of its own; the null mark clears its grouped flag.
                        joiningRela._rela_code = SerialNoConnect.GetSerialNo(Constants.DDGX);
                        joiningRela._group_mark = null;
                        var r1 = UserConnect.UpdateUOrderRela(joiningRela);
                        if (!r1.Equals(Constants.SUCCESS))
                        {
                            CustomShowMessage.ShowMessage(this, new EventHandlerArgs { Message = "退出联房操作失败！" });
                            return false;
                        }

                        // Searches by the new code, not by order number, so each order now holding
                        // that code has its room state refreshed.
                        var uorder = UserConnect.SearchUOrder(new TUOrder { _rela_code = joiningRela._rela_code });
                        foreach (var u in uorder)
                        {
                            MessageEx.RefreshRoomStateEx(u._room_code);
                        }

                        // Removes the local row by order number so the list matches the stored
                        // rows without a reload.
                        var willdelete =  _uOrderList.FirstOrDefault(x => ((TUOrder)x._UOrderRela.UOrder)._order_no == item);
                        _uOrderList.Remove(willdelete);

                        var _order = UserConnect.SearchUOrder(new TUOrder { _order_no = item }).First();
                         
                        // Builds a check-in log row from the current user's hotel code, IP and
                        // name and from the order's name, room number and order number, with a
                        // detail text that includes the room number and the current time.
                        TUCheckInLog log = new TUCheckInLog();
                        log._hotel_code = User.GetUser()._hotel_code;
                        log._ip = User.GetUser()._ip;
                        log._creater = User.GetUser()._name;
                        log._name = _order._name;
                        log._room_no = _order._room_no;
                        log._order_no = _order._order_no;
                        log._business_type = "Y3-8";
                        log._business_detail = "订单异动日志(退出联房:/房间:" + log._room_no + "退出联房/操作时间："+ DateTime.Now+")";
                        log._bigbusiness_type = "Y3";
                        log._create_time = DateTime.Now; 
                        UserConnect.SaveUCheckInLog(log);
                    }

                    CustomShowMessage.ShowMessage(this, new EventHandlerArgs { Message = "退出联房操作成功！" });
                }
                return true;
            }
            catch (Exception)
            {

                throw ;
            }
        }

        /// <summary>
        /// 解散联房
        /// </summary>
        internal void DismissAlliance()
        {
            // Every member must have _in_state equal to "3"; any other value cancels the dismissal
            // before anything is written.
            foreach (var item in _uOrderList)
            {
                if (((TUOrderRela)item._UOrderRela)._in_state != "3")
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "已存在离店房间不允许解散联房" });
                    return;
                }
            }
            // Fetches every relation row that shares the host's _rela_code, not only the rows
            // shown in _uOrderList.
            ObservableCollection<TUOrderRela> lis = UserConnect.SearchUOrderRela(new TUOrderRela { _rela_code = _MaxStateModel._rela_code });

            bool allDismissed = true;
            foreach (TUOrderRela relaModel in lis)
            {
                // Every row except the last in the list gets a fresh DDGX code, and the last keeps
                // the old one. For example, with rows A, B and C, A and B get new codes and C
                // stays alone on the original code, so no two rows still share a code.
                if (lis.IndexOf(relaModel) != lis.Count - 1) {
                    relaModel._rela_code = SerialNoConnect.GetSerialNo(Constants.DDGX);
                }
                relaModel._group_mark = null;

                var result = UserConnect.UpdateUOrderRela(relaModel);
                if (result.Equals(Constants.SUCCESS))
                {
                    var uorder = UserConnect.SearchUOrder(new TUOrder { _order_no = relaModel._order_no }).FirstOrDefault();
                    
                    MessageEx.RefreshRoomStateEx(uorder._room_code);
                }
                else
                {
                    // A failed update does not stop the loop. The remaining rows are still
                    // processed, and only the final message shows the failure.
                    allDismissed = false;
                }
            }
            if (!allDismissed)
            {
                CustomShowMessage.ShowMessage(this, new EventHandlerArgs { Message = "解散联房操作失败！" });
                return;
            }
            CustomShowMessage.ShowMessage(this, new EventHandlerArgs { Message = "解散联房成功！" });
            // Sends the "CloseAllianceRoomWindow" notification through the default Messenger only
            // after every row updated successfully.
            Messenger.Default.Send<NotificationMessage>(new NotificationMessage("CloseAllianceRoomWindow"));
        }

        /// <summary>
        /// For each picked room, the method takes the first order found for its room number and
        /// that order's first relation row, then adds a checked pending row. Rooms with no order or
        /// no relation row are skipped silently; a null list does nothing.
        /// </summary>
        public void AddTobeAllianceRoom(ObservableCollection<RoomClient> _roomlist)
        {
            if (_roomlist!=null)
            {
                foreach (var selectRoom in _roomlist)
                {
                    var os = Model.ServiceConnect.UserConnect.SearchUOrder(new TUOrder { _room_no = selectRoom.Room._room_no });
                    if (os != null && os.Count >= 1)
                    {
                        //find order_rela model
                        var model = Model.ServiceConnect.UserConnect.QueryUOrderRelaPage(new TUOrderRela { _order_no = os.First()._order_no }, null).List;
                        if (model!=null && model.Count>=1)
                        {
                            _TobeAddRoomList.Add(new ProlongLivedModel { _IsChecked = true, _UOrderRela = model.First() });
                            // Adds the pending row just created, found again by reference to the
                            // same relation object, so the selection holds the very instance in
                            // _TobeAddRoomList.
                            SelectedInAllianceItems.Add(_TobeAddRoomList.FirstOrDefault(x=>x._UOrderRela==model.First()));
                        }
                    }
                }
            }
        }
        #endregion

        #region 中间房号选择
        public DelegateCommand ChooseRoomCommand
        {
            get
            {
                return new DelegateCommand(ExecChooseRoom, CanExecChooseRoom);
            }
        }

        private void ExecChooseRoom()
        {

            // Opens the room picker modally, owned by the main window, with the host room code
            // passed in; execution continues only after the dialog closes.
            SelectRoom sr = new SelectRoom(new SelectRoomPar { SelectBoxType = true,SelectRoomType="2", IsLF = false, IsTeam = false,RoomCode=_MaxStateModel._room_code });
            sr.Owner = System.Windows.Application.Current.MainWindow;
            sr.ShowDialog();

            // Reads the picker's choices from its view model after it closes; an empty or null
            // result adds nothing.
            ObservableCollection<RoomClient> listRoomNo = (sr.DataContext as SelectRoomViewModel).SelectRoomClientObc;
            if (listRoomNo != null && listRoomNo.Count > 0)
            {
                AddTobeAllianceRoom(listRoomNo);
            }
        }
        private bool CanExecChooseRoom()
        {
            return true;
        }
        #endregion

        #region 删除房间

        public DelegateCommand<object> DelItemCommand
        {
            get
            {
                return new DelegateCommand<object>(ExecDelItem, CanExecDelItem);
            }
        }
        /// <summary>
        /// The command parameter is expected to be a room number string. The pending row with that
        /// RoomNumber is removed from both the pending list and the join selection. When no row
        /// matches, both Remove calls receive null and nothing changes.
        /// </summary>
        private void ExecDelItem(object o)
        {
            string roomNo = o as String;
            var delItem = _TobeAddRoomList.FirstOrDefault(x=>x._UOrderRela.RoomNumber==roomNo);
            _TobeAddRoomList.Remove(delItem);
            SelectedInAllianceItems.Remove(delItem);
        }
        private bool CanExecDelItem(object o)
        {
            return true;
        }
        #endregion
    }
}
