/*
 * View model for editing a registered guest in a room. Init must run first: it reloads the guest
 * by id, stores the room state used when saving, and maps the stored certificate code and sex to
 * list selections. For a new registration it watches name edits and, after an optional DelayTime
 * pause, searches guests by spelling to fill TuGuestCollection and open the suggestion popup.
 * UpdateGuestInfo writes sex, certificate type and spelling back to the guest, saves it against
 * the room's order, reports the result, and writes an anomaly log entry in every case.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows;
using Common;
using Common.Event;
using Common.Utils;
using Common.ViewModelBase;
using Model;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using Telerik.Windows.Controls;
using System.Timers;
using Model.RoomService;

namespace GuestInformation.ViewModel
{
    public class MoreGuestInfoViewModel : BaseViewModel
    {
        public MoreGuestInfoViewModel()
        {
            // With AutoReset false, each Start fires Elapsed once. Elapsed runs off the UI thread,
            // so the search is posted to the dispatcher.
            keypressTimer = new Timer();
            keypressTimer.AutoReset = false;
            keypressTimer.Elapsed += (s, e) => Application.Current.Dispatcher.BeginInvoke(new Action(TextChanged));
        }

        private Timer keypressTimer;
        /// <summary>
        /// Pause in milliseconds before a name search; zero or less searches on every change.
        /// </summary>
        public int DelayTime;

        private RoomMaxStateModel _roomMaxState;
        private bool _isEdit;

        public void Init(TUGuest tuGuest, RoomMaxStateModel roomState, bool isEdit)
        {
            _roomMaxState = roomState;
            _isEdit = isEdit;

            //读取桌面数据库信息

            var tempTuGuest = UserConnect.SearchUGuest(new TUGuest { _id = tuGuest._id });
            // If the guest is not found, a message is shown and Init stops, leaving no name watch
            // and no certificate or sex selection.
            if (tempTuGuest.Count > 0)
            {
                EditTuGuest = tempTuGuest[0];
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.NOTFINDGUEST });
                return;
            }
            //实时监听控件属性变化
            if (!isEdit)
            {
                // Suggestions are wired up only when isEdit is false.
                EditTuGuest.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(EditTuGuest_PropertyChanged);
            }

            //显示证件
            switch (EditTuGuest._cert_type)
            {
                // Codes map to list positions out of order: for example, "4" selects index 1 and
                // "1" selects index 2. The list order comes from the system constants, the indexes
                // need at least five entries, and an unknown code leaves CertModel as it was.
                case "0": CertModel = CertModelList[0]; break;
                case "1": CertModel = CertModelList[2]; break;
                case "2": CertModel = CertModelList[3]; break;
                case "3": CertModel = CertModelList[4]; break;
                case "4": CertModel = CertModelList[1]; break;
            }

            //性别
            switch (EditTuGuest._sex)
            {
                // SexList holds Id 1 at index 0 and Id 2 at index 1; any other value leaves
                // SexModel unchanged.
                case 1: SexModel = SexList[0]; break;    //男
                case 2: SexModel = SexList[1]; break;   //女
                default: break;
            }
        }

        /// <summary>
        /// 实时监听信息属性变化
        /// </summary>
        public void EditTuGuest_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "_name":
                    {
                        if (string.IsNullOrWhiteSpace(EditTuGuest._name))
                        {
                            // A blank name closes the suggestions without searching.
                            IsOpenVm = false;
                            return;
                        }
                        if (DelayTime > 0)
                        {
                            // Setting Interval on a started timer resets its count, so each
                            // keystroke pushes the search back. With DelayTime 300 and keys 100 ms
                            // apart, one search runs 300 ms after the last key.
                            keypressTimer.Interval = DelayTime;
                            keypressTimer.Start();
                        }
                        else
                        {
                            TextChanged();
                        }
                    }
                    break;
                default: break;
            }
        }

        /// <summary>
        /// 执行相应的查询操作
        /// </summary>    
        private void TextChanged()
        {
            //搜索提示
            if (EditTuGuest._name.Length >= 1)
            {
                // The typed name is matched against the _spell field, which UpdateGuestInfo fills
                // from the name; the result replaces the whole collection.
                TuGuestCollection = UserConnect.SearchUGuest(new TUGuest { _spell = EditTuGuest._name });
                IsOpenVm = true;
            }
            else
            {
                IsOpenVm = false;
            }
        }

        private ObservableCollection<TUGuest> _tuGuestCollection;  //所有宾客信息集合
        public ObservableCollection<TUGuest> TuGuestCollection
        {
            get
            {
                // Created on first read, so bindings never see null.
                return _tuGuestCollection ?? (_tuGuestCollection = new ObservableCollection<TUGuest>());
            }
            set
            {
                _tuGuestCollection = value;
                RaisePropertyChanged("TuGuestCollection");
            }
        }

        #region 功能函数

        /// <summary>
        /// 更新宾客信息
        /// </summary>
        public bool UpdateGuestInfo()
        {
            //性别
            switch (SexModel.Id)
            {
                // Only Ids 0 to 2 are copied; any other Id keeps the guest's existing _sex.
                case 0:EditTuGuest._sex = 0;break;
                case 1: EditTuGuest._sex = 1; break;
                case 2: EditTuGuest._sex = 2; break;
            }

            //证件类型
            if (CertModel != null)
            {
                EditTuGuest._cert_type = CertModel.CertType;
            }

            //获取拼音
            GetPingyin helper = new GetPingyin();
            // Spelling is recomputed from the current name on every save, which keeps the guest
            // findable by TextChanged.
            EditTuGuest._spell = helper.Convert(EditTuGuest._name, false);//转换为姓名拼音

            // Saved against the order number of the room state given to Init; isEdit is passed
            // through unchanged.
            var result = UserConnect.UpdateUGuest(EditTuGuest, _roomMaxState._order_no, _isEdit);
            if (!result)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ERROR0 });
            }
            else
            {
                //调用房客关系维护方法
                MessageEx.RefreshRoomStateEx(_roomMaxState._room_code);
                //显示修改登记成功
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.SUCCESS });
            }

            //写日志
            var rAnomaly = new Model.RoomService.TRAnomaly 
            { 
                _anomalytypecode = "YD-KR", 
                _roomcode = _roomMaxState._room_code, 
                _oldroom = _roomMaxState._room_no,
                _newroom = _roomMaxState._room_no, 
                _newpriceplan = _roomMaxState._standard_name, 
                _oldpriceplan = _roomMaxState._standard_name, 
                _oldprice = Convert.ToString(_roomMaxState._price), 
                _newprice = Convert.ToString(_roomMaxState._price), 
                _employee = Common.User.GetUser()._name, 
                _remark = _roomMaxState._remark, 
                _createtime = DateTime.Now 
            };
            // The log is written whether or not the update succeeded. Its old and new room and
            // price fields carry the same values from the room state.
            RoomConnect.SaveRAnomaly(rAnomaly);

            return result;
        }

        #endregion

        #region 属性

        private bool _isOpenVm;
        /// <summary>
        /// 是否打开智能匹配
        /// </summary>
        public bool IsOpenVm
        {
            get { return _isOpenVm; }
            set
            {
                _isOpenVm = value;
                RaisePropertyChanged("IsOpenVm");
            }
        }

        private TUGuest _editTuGuest;
        /// <summary>
        /// 编辑的客户信息
        /// </summary>
        public TUGuest EditTuGuest
        {
            // Lazily created, so reads before Init get an empty guest rather than null.
            get { return _editTuGuest ?? (_editTuGuest = new TUGuest()); }
            set
            {
                _editTuGuest = value;
                RaisePropertyChanged("EditTuGuest");
            }
        }

        private List<SexModel> _sexList;
        /// <summary>
        /// 性别集合
        /// </summary>
        public List<SexModel> SexList
        {
            get
            {
                if (_sexList == null)
                {
                    // Only two entries; Init and UpdateGuestInfo rely on this order and these Ids.
                    _sexList = new List<SexModel>();
                    _sexList.Add(new SexModel { Id = 1, Sex = Constants.XBN });
                    _sexList.Add(new SexModel { Id = 2, Sex = Constants.XBV });
                }
                return _sexList;
            }
            set
            {
                _sexList = value;
                RaisePropertyChanged("SexList");
            }
        }

        private List<CertModel> _certModelList;
        /// <summary>
        /// 证件集合
        /// </summary>
        public List<CertModel> CertModelList
        {
            get
            {
                if (_certModelList == null)
                {
                    _certModelList = new List<CertModel>();
                    //证件
                    var list = HotelConnect.SearchHSysConstant(new Model.HotelService.THSysConstant { _type = Constants.ZJ });
                    foreach (var content in list)
                    {
                        var obj = new CertModel();
                        obj.CertType = content._second_value;
                        obj.CertName = content._name;
                        _certModelList.Add(obj);
                    }
                }
                return _certModelList;
            }
            set
            {
                _certModelList = value;
                RaisePropertyChanged("CertModelList");
            }
        }

        private CertModel _certModel;
        public CertModel CertModel
        {
            // Never returns null: an empty CertModel is created when none is selected, and
            // UpdateGuestInfo then writes its CertType.
            get { return _certModel ?? (_certModel = new CertModel()); }
            set
            {
                _certModel = value;
                RaisePropertyChanged("CertModel");
            }
        }

         private SexModel _sexModel;
         public SexModel SexModel
         {
             // Likewise never null; an empty SexModel stands in until Init or the UI picks one.
             get { return _sexModel ?? (_sexModel = new SexModel()); }
             set
             {
                 _sexModel = value;
                 RaisePropertyChanged("SexModel");
             }
         }
         #endregion
    }
}
