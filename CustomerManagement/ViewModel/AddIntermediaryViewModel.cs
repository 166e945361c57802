/*
 * A view model for the form that creates or edits one intermediary record (TUMedi). It binds the
 * intermediary type, credit limit, rebate mode and ratios, check-in standard, salesman, secrecy
 * and a grid of per-room-type prices. The constructor that takes a record loads lookup data from
 * the services and turns stored codes into form values. Save validates with CheckAllInput, turns
 * those form values back into stored codes, and sends the record with one TUMedRakeBack per price
 * row in a single update call. Several list getters build their contents on first read and pick a
 * default selection, so reading a list can change the selected item.
 */
using System.Linq;
using Model;
using CustomerManagement.Bussiness;
using System.Collections.ObjectModel;
using Model.UserService;
using Model.RoomModels;
using Model.HotelService;
using Common;
using Common.Event;
using System.Text.RegularExpressions;
using System;
using System.Collections.Generic;
using Model.RoomService;

using ServiceConnect = Model.ServiceConnect;
using Common.ViewModelBase;
namespace CustomerManagement.ViewModel
{
    /// <summary>
    /// 添加中介视图模型
    /// </summary>
    public class AddIntermediaryViewModel : BaseViewModel
    {
        private bool expanded = false;
        //保密
        private bool secrecyField = false;
        //不保密
        private bool notsecrecyField = false;
        //返佣比例
        private decimal ratio = 0;
        //后返佣比例
        private decimal backratio = 0;
        //返佣比例
        private bool isproportionvis = false;
        //中介信息
        private TUMedi umediFile;
        private ObservableCollection<TRRoomType> rroomtypelist;
        private ObservableCollection<THSysConstant> meditypelist;
        private THSysConstant meditypeitem;
        private ObservableCollection<RebateModel> rebatelist;
        private RebateModel rebateitem;
        private ObservableCollection<string> attachlist;
        private string attachitem;
        private THStandard selectstandard;

        private ObservableCollection<THUser> _thUserObc=new ObservableCollection<THUser>();
        /// <summary>
        /// Starts as a blank THUser rather than null. Unless it is replaced, Save takes _user_id
        /// from this blank object instead of using the null branch.
        /// </summary>
        private THUser _thUser = new THUser();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="medi"></param>
        public AddIntermediaryViewModel(TUMedi medi)
        {
            _uMedi = medi;
            // All standards are loaded with an empty filter. A second query finds the record's
            // stored standard code, and the selection is then looked up by _id in AllStandardObc,
            // so the selected object is one of the instances the form binds to.
            AllStandardObc = ServiceConnect.HotelConnect.SearchHStandard(new THStandard());
            ObservableCollection<THStandard> standarList = 
                    ServiceConnect.HotelConnect.SearchHStandard(new THStandard() { _standard_code = _uMedi._standard });
            if (standarList.Count>0)
            {
                _SelectStandard = AllStandardObc.FirstOrDefault(x => x._id == standarList[0]._id);
            }
            

            // The stored amount is mapped to text: -1 becomes '无限制', 0 becomes '不允许挂账', and any
            // other value becomes its number text, for example 500 becomes "500". Save reverses
            // this mapping.
            if (_uMedi._attach_amount == -1)
            {
                _AttachItem = "无限制";
            }
            else if (_uMedi._attach_amount == 0)
            {
                _AttachItem = "不允许挂账";
            }
            else
            {
                _AttachItem = _uMedi._attach_amount.ToString(); ;
            }

            // Reading _RebateList for the first time builds the list, and its getter sets
            // _RebateItem to '无'. The selection is then replaced by the entry whose code matches
            // _arch_mode, and that setter also decides _IsProportionVis.
            if (_uMedi._arch_mode.HasValue)
            {
                _RebateItem = _RebateList.FirstOrDefault(r => r._RebateCode == Convert.ToString(_uMedi._arch_mode));
                if (_RebateItem._RebateCode.Equals("1") || _RebateItem._RebateCode.Equals("2") || _RebateItem._RebateCode.Equals("5") || _RebateItem._RebateCode.Equals("6"))
                {
                    // For proportional modes the stored string holds both ratios, for example
                    // "10|5" gives _ratio 10 and _back_ratio 5. A string without '|' yields one
                    // element, so First and Last give both ratios the same value.
                    var array = _uMedi._ratio.Split('|');
                    _ratio = Convert.ToDecimal(array.First());
                    _back_ratio = Convert.ToDecimal(array.Last());
                }
                else
                {
                    // The other modes store only the back ratio as a single number. This runs
                    // after the _RebateItem setter, so the reset to 0 for '无' has already
                    // happened.
                    _back_ratio = Convert.ToDecimal(_uMedi._ratio);
                }
            }

            // Only 1 means secret; any other stored value selects not secret. Exactly one of the
            // two flags is true after this constructor.
            if (_uMedi._secrecy == 1)
            {
                _secrecy = true;
            }
            else
            {
                _not_secrecy = true;
            }

            // Loads the users marked as salesmen (_salesman = 1) in the logged-in user's hotel.
            ThUserObc =
                WareHouseConnect.SearchHUser(new THUser() { _salesman = 1,_hotel_code = Common.User.GetUser()._hotel_code});

            // A salesman is selected only for an existing record (non-null _id). ThUser becomes
            // null when no salesman's _user_id matches.
            if (_uMedi._id != null&&ThUserObc.Count>0)
            {
                ThUser = ThUserObc.FirstOrDefault(x => x._user_id == _uMedi._user_id);
               
            }

            // SetRoomPrice reads _uMedi._medi_code, so it has to run after _uMedi is assigned
            // above.
            SetRoomPrice();
            // Reading _MediTypeList the first time loads it and picks the first type as the
            // default. This line then replaces that default with the type matching _type_code, or
            // null when none matches, which CheckAllInput rejects.
            _MediTypeItem =  _MediTypeList.FirstOrDefault(type => type._code == _uMedi._type_code);
        }

        /// <summary>
        /// 设置房间基础价格
        /// </summary>
        private void SetRoomPrice()
        {
            //获取房间类型
            var roomTypes = ServiceConnect.RoomConnect.SearchRRoomType(new TRRoomType());
            //获取中介返佣
            var rakeBacks = ServiceConnect.UserConnect.SearchUMedRakeBack(new TUMedRakeBack() { _medi_code = _uMedi._medi_code });
            // Cleared first so that calling this method again does not duplicate the rows.
            MediRoomPriceModelList.Clear();
            // One price row is built per room type from the service, and stored rebates are
            // matched to each room type by room type code.
            foreach (var roomType in roomTypes)
            {
                var model = new RoomPriceModel();
                model.RoomTypeCode = roomType._room_type_code;
                model.RoomTypeName = roomType._room_type_title;
                var rakeBack = rakeBacks.FirstOrDefault(x => x._room_type_code == roomType._room_type_code);
                //如果是空
                if (_uMedi._medi_code == null || rakeBack == null)
                {
                    model.Code = _uMedi._medi_code;
                    model.FullPrice = (float)roomType._mediation_price;
                    // The start price is half the mediation price, for example 200 gives 100.
                    model.StartPrice = (float)(roomType._mediation_price * 0.5);
                    model.AddUnitTimePrice = (float)roomType._hours_price;
                    model.AddTopMoney = (float)roomType._mediation_price;
                    model.AdvanceRoomFee = RoomPriceModel.GetAdvanceRoomFee(roomType._mediation_price.Value);
                    // A null Id marks the row as not yet stored when Save builds TUMedRakeBack
                    // items.
                    model.Id = null;
                }
                else if (rakeBack != null)
                {
                    // A stored rebate row is copied with its Id, hotel code and modification time,
                    // so the row Save sends refers to the existing record.
                    model.Code = rakeBack._medi_code;
                    model.FullPrice = (float)rakeBack._room_price;
                    model.StartPrice = (float)rakeBack._start_price;
                    model.AddUnitTimePrice = (float)rakeBack._add_unit_time_price;
                    model.AddTopMoney = (float)rakeBack._add_top_money;
                    model.AdvanceRoomFee = (float)rakeBack._first_deposit;
                    model.Id = rakeBack._id;
                    model.HotelCode = rakeBack._hotel_code;
                    model.LastModTime = rakeBack._last_mod_time;
                    model.Remark = rakeBack._remark;
                }
                MediRoomPriceModelList.Add(model);
            }

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public AddIntermediaryViewModel()
        {
            // Sets up a new intermediary whose contract runs from today to twenty years later. The
            // _uMedi getter creates the empty TUMedi on this first access.
            _uMedi._contract_begin = DateTime.Now.Date;
            _uMedi._contract_end = DateTime.Now.Date.AddYears(20);
            // The medi code is still null here, so every row gets the default prices.
            SetRoomPrice();
        }
       

        /// <summary>
        /// 检查所有输入的内容是否有效
        /// </summary>
        /// <returns></returns>
        public string CheckAllInput()
        {
            // The checks run in order and the first failure's message is returned; an empty string
            // means every check passed. Save treats any non-blank result as a failure.
            if (string.IsNullOrWhiteSpace(_uMedi._medi_name))
            {
                return "名称不能为空";
            }
            //中介类型
            if (_MediTypeItem == null)
            {
                return "中介类别不能为空";
            }
            //联系人
            if (string.IsNullOrWhiteSpace(_uMedi._link_man))
            {
                return "联系人不能为空";
            }
            //手机
            if (string.IsNullOrWhiteSpace(_uMedi._mobile))
            {
                return "手机号不能为空";
            }

            //挂账额度
            if (string.IsNullOrWhiteSpace(_AttachItem))
            {
                return "挂账额度不能为空";
            }

            //入住标准
            if (_SelectStandard==null)
            {
                return "入住标准不能为空";
            }

           
            //返交比值
            if ((_RebateItem._RebateTitle == "无" && _back_ratio!=0)||
                ((_RebateItem._RebateTitle != "无" && _IsProportionVis && (_ratio <= 0 || _back_ratio <= 0))
                || (_RebateItem._RebateTitle != "无" && _IsProportionVis == false && _back_ratio <= 0)))
            {
                return "返佣设置不合法";
            }

            // A typed limit must be digits only: "500" passes, while "500.5" or "-1" fail, because
            // the two special values are only reachable through the list choices.
            if (_AttachItem != "无限制" && _AttachItem != "不允许挂账")
            {
                var regex = new Regex(@"^\d+$");
                if (!regex.IsMatch(_AttachItem))
                {
                    return "挂账额度不能为字符,请输入数字";
                }
            }

            return "";
        }

        /// <summary>
        /// 保存中介信息
        /// </summary>
        public bool Save()
        {
            // Nothing is written to _uMedi before validation passes.
            var message = CheckAllInput();
            //验证数据合法性
            if (!string.IsNullOrWhiteSpace(message))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = message });
                return false;
            }
            //类型
            _uMedi._type_code = _MediTypeItem._code;
            //挂账额度
            if (_AttachItem != null)
            {
                // Reverses the mapping made in the constructor: '无限制' becomes -1 and '不允许挂账'
                // becomes 0.
                if (_AttachItem.Equals("无限制"))
                {
                    _uMedi._attach_amount = -1;
                }
                else if (_AttachItem.Equals("不允许挂账"))
                {
                    _uMedi._attach_amount = 0;
                }
                else
                {
                    // CheckAllInput has already limited this to digits, so for example "500"
                    // becomes 500.
                    _uMedi._attach_amount = (float?)Convert.ToDecimal(_AttachItem);
                }

            }

            //入住标准
            _uMedi._standard_type = "1"; //固定值
            _uMedi._standard = _SelectStandard._standard_code;
            // Every saved record is written as enabled.
            _uMedi._is_disable = 0;


            //销售员账号 
            if (ThUser != null)
            {
                _uMedi._user_id = ThUser._user_id;

            }
            else
            {
                _uMedi._user_id = null;
            }
            

            //返佣方式
            if (_RebateItem != null)
            {
                // The rebate code string becomes a short, for example "5" becomes 5.
                _uMedi._arch_mode = (short?)Convert.ToInt32(_RebateItem._RebateCode);
                if (_RebateItem._RebateCode.Equals("1") || _RebateItem._RebateCode.Equals("2") || _RebateItem._RebateCode.Equals("5") || _RebateItem._RebateCode.Equals("6"))
                {
                    // For example _ratio 10 and _back_ratio 5 give "10|5", which the edit
                    // constructor splits again.
                    _uMedi._ratio = _ratio + "|" + _back_ratio;
                }
                else
                {
                    _uMedi._ratio = Convert.ToString(_back_ratio);
                }

            }

            // A new record gets a serial number here. This must come before the loop below, which
            // copies the code into rows that have none.
            if (String.IsNullOrWhiteSpace(_uMedi._medi_code))
            {
                _uMedi._medi_code = WareHouseConnect.GetSerialNo(Constants.MEDI);
            }

            //保密性
            if (_secrecy)
            {
                _uMedi._secrecy = 1;
            }
            else if (_not_secrecy)
            {
                _uMedi._secrecy = 0;
            }

            // The creator and create time are overwritten on every save, edits included.
            _uMedi._creater = Convert.ToString(User.GetUser()._id);
            _uMedi._create_time = DateTime.Now;



            var rakeBacks = new List<TUMedRakeBack>();
           
            //更新返佣
            foreach (var rakeBack in MediRoomPriceModelList)
            {
                // Rows built for a new record were given a null Code in SetRoomPrice, so they take
                // the code generated above.
                if (rakeBack.Code == null)
                {
                    rakeBack.Code = _uMedi._medi_code;
                }
                var item = new TUMedRakeBack
                               {
                                   _id = rakeBack.Id,
                                   _room_price = rakeBack.FullPrice,
                                   _start_price = rakeBack.StartPrice,
                                   _add_unit_time_price = rakeBack.AddUnitTimePrice,
                                   _add_top_money = rakeBack.AddTopMoney,
                                   _first_deposit = rakeBack.AdvanceRoomFee,
                                   _remark = rakeBack.Remark,
                                   _room_type_code = rakeBack.RoomTypeCode,
                                   _medi_code = rakeBack.Code
                               };

                rakeBacks.Add(item);
            }

            // The record and all rebate rows go in one call. Only a result equal to
            // Constants.SUCCESS counts as saved; any other result shows a message and returns
            // false.
            if (ServiceConnect.UserConnect.UpdateorAddUMedi(_uMedi, rakeBacks).Equals(Constants.SUCCESS))
            {
                //保存成功
                return true;
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "中介信息保存失败" });
                return false;
            }
        }

        /// <summary>
        /// 销售员
        /// </summary>
        public ObservableCollection<THUser> ThUserObc
        {
            get { return _thUserObc; }
            set { _thUserObc = value; RaisePropertyChanged("ThUserObc"); }
        }

        /// <summary>
        /// 销售员
        /// </summary>
        public THUser ThUser
        {
            get { return _thUser; }
            set { _thUser = value; RaisePropertyChanged("ThUser"); }
        }

        /// <summary>
        /// 展开状态
        /// </summary>
        public bool _IsExpanded
        {
            get { return expanded; }
            set { expanded = value; RaisePropertyChanged("_IsExpanded"); }
        }

        /// <summary>
        /// 保密
        /// </summary>
        public bool _secrecy
        {
            get { return secrecyField; }
            set { secrecyField = value; RaisePropertyChanged("_secrecy"); }
        }

        /// <summary>
        /// 不保密
        /// </summary>
        public bool _not_secrecy
        {
            get { return notsecrecyField; }
            set { notsecrecyField = value; RaisePropertyChanged("_not_secrecy"); }
        }

        /// <summary>
        /// 返佣比例
        /// </summary>
        public decimal _ratio
        {
            get { return ratio; }
            set { ratio = value; RaisePropertyChanged("_ratio"); }
        }

        /// <summary>
        /// 后返佣比例
        /// </summary>
        public decimal _back_ratio
        {
            get { return backratio; }
            set { backratio = value; RaisePropertyChanged("_back_ratio"); }
        }

        /// <summary>
        /// 默认后返房费
        /// </summary>
        private bool isBackRatioEnable = true;
        public bool IsBackRatioEnable
        {
            get { return isBackRatioEnable; }
            set { isBackRatioEnable = value; RaisePropertyChanged("IsBackRatioEnable"); }
        }


        /// <summary>
        /// 返佣比例设置
        /// </summary>
        public bool _IsProportionVis
        {
            get { return isproportionvis; }
            set { isproportionvis = value; RaisePropertyChanged("_IsProportionVis"); }
        }

        /// <summary>
        /// 中介信息
        /// </summary>
        public TUMedi _uMedi
        {
            get
            {
                // Created on first access, so this getter never returns null; the parameterless
                // constructor relies on that.
                if (umediFile == null)
                {
                    umediFile = new TUMedi();
                }
                return umediFile;
            }

            set
            {
                umediFile = value;
                RaisePropertyChanged("_uMedi");
            }
        }

        /// <summary>
        /// 房费类型
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Model.RoomService.TRRoomType> _rRoomTypeList
        {
            get
            {
                // Room types are fetched on first read and copied into a new collection.
                if (rroomtypelist == null)
                {
                    rroomtypelist = new ObservableCollection<TRRoomType>();
                    var array = ServiceConnect.RoomConnect.SearchRRoomType(new TRRoomType());
                    foreach (var item in array)
                    {
                        rroomtypelist.Add(item);
                    }
                }
                return rroomtypelist;
            }

            set
            {
                rroomtypelist = value;
                RaisePropertyChanged("_rRoomTypeList");
            }
        }

        /// <summary>
        /// Filled by SetRoomPrice and read by Save, which turns each row into a TUMedRakeBack.
        /// </summary>
        private ObservableCollection<RoomPriceModel> _MediRoomPriceModelList = new ObservableCollection<RoomPriceModel>();
        /// <summary>
        /// 房间价格模型 这里只负责查看
        /// </summary>
        public ObservableCollection<RoomPriceModel> MediRoomPriceModelList
        {
            get { return _MediRoomPriceModelList; }
            set { _MediRoomPriceModelList = value; RaisePropertyChanged("MediRoomPriceModelList"); }
        }

        /// <summary>
        /// 中介类别
        /// </summary>
        public ObservableCollection<Model.HotelService.THSysConstant> _MediTypeList
        {
            get
            {
                if (meditypelist == null)
                {
                    meditypelist = new ObservableCollection<THSysConstant>();

                    //获取类型
                    meditypelist = ServiceConnect.HotelConnect.SearchHSysConstant(new THSysConstant() { _type = "MEDI" });
                    // The '全部' entry is removed so it cannot be chosen as a type. When it is
                    // absent, FirstOrDefault gives null and Remove simply returns false.
                    meditypelist.Remove(meditypelist.FirstOrDefault(x => x._name == "全部"));
                    if (_MediTypeItem == null)
                    {
                        // Defaults to the first type, or to a blank THSysConstant when the service
                        // returns none. A blank item still passes the null check in CheckAllInput.
                        _MediTypeItem = meditypelist != null && meditypelist.Count > 0 ? meditypelist.First() : new THSysConstant();
                    }
                }
                return meditypelist;
            }

            set
            {
                meditypelist = value;
                RaisePropertyChanged("_MediTypeList");
            }
        }

        /// <summary>
        /// 关系类型
        /// </summary>
        public THSysConstant _MediTypeItem
        {
            get
            {
                return meditypeitem;
            }
            set
            {
                meditypeitem = value;
                RaisePropertyChanged("_MediTypeItem");
            }

        }

        /// <summary>
        /// 返交类型
        /// </summary>
        public ObservableCollection<RebateModel> _RebateList
        {
            get
            {
                if (rebatelist == null)
                {
                    rebatelist = new ObservableCollection<RebateModel>();
                    // The seven rebate modes have fixed codes "0" to "6". Save and the edit
                    // constructor convert between these codes and the stored _arch_mode.
                    rebatelist.Add(new RebateModel { _RebateCode = "0", _RebateTitle = "无" });
                    rebatelist.Add(new RebateModel { _RebateCode = "1", _RebateTitle = "按房费" });
                    rebatelist.Add(new RebateModel { _RebateCode = "2", _RebateTitle = "按间夜" });
                    rebatelist.Add(new RebateModel { _RebateCode = "3", _RebateTitle = "固定额" });
                    rebatelist.Add(new RebateModel { _RebateCode = "4", _RebateTitle = "协议方式" });
                    rebatelist.Add(new RebateModel { _RebateCode = "5", _RebateTitle = "按消费" });
                    rebatelist.Add(new RebateModel { _RebateCode = "6", _RebateTitle = "按挂帐额度" });
                    if (_RebateItem == null)
                    {
                        // Sets the default to '无', which in turn runs the setter's side effects on
                        // the ratio fields.
                        _RebateItem = rebatelist.First();
                    }
                }
                return rebatelist;
            }

            set
            {
                rebatelist = value;
                RaisePropertyChanged("_RebateList");
            }
        }

        /// <summary>
        /// 返交类型
        /// </summary>
        public RebateModel _RebateItem
        {
            get
            {
                return rebateitem;
            }
            set
            {
                rebateitem = value;
                RaisePropertyChanged("_RebateItem");
                if (rebateitem != null)
                {
                    // Codes 1, 2, 5 and 6 use two ratios, so the front ratio input is shown for
                    // them.
                    if (rebateitem._RebateCode.Equals("1") || rebateitem._RebateCode.Equals("2") || rebateitem._RebateCode.Equals("5") || rebateitem._RebateCode.Equals("6"))
                    {

                        _IsProportionVis = true;
                    }
                    else
                    {
                        _IsProportionVis = false;
                    }

                }

                // '无' zeroes the back ratio and disables its input, which keeps the CheckAllInput
                // rule that '无' needs a back ratio of 0.
                if (rebateitem._RebateTitle == "无")
                {
                    _back_ratio = 0;
                    IsBackRatioEnable = false;
                }
                else
                {
                    IsBackRatioEnable = true;
                }
            }

        }

        /// <summary>
        /// 挂账额度
        /// </summary>
        public ObservableCollection<string> _AttachList
        {
            get
            {
                if (attachlist == null)
                {
                    attachlist = new ObservableCollection<string>();
                    // Only the two special choices are listed. Any other text typed in is a
                    // numeric limit that CheckAllInput checks for digits only.
                    attachlist.Add("不允许挂账");
                    attachlist.Add("无限制");
                }
                return attachlist;


            }

            set
            {
                attachlist = value;
                RaisePropertyChanged("_AttachList");
            }



        }

        /// <summary>
        /// 挂账金额
        /// </summary>
        public string _AttachItem
        {
            get
            {
                return attachitem;
            }
            set
            {
                attachitem = value;
                RaisePropertyChanged("_AttachItem");
            }

        }

        private ObservableCollection<THStandard> allStandardObc = new ObservableCollection<THStandard>();
        /// <summary>
        /// 入住标准
        /// </summary>
        public ObservableCollection<THStandard> AllStandardObc
        {
            // Filled in the edit constructor and used there to find the selected standard by _id.
            get { return allStandardObc; }
            set { allStandardObc = value; RaisePropertyChanged("AllStandardObc"); }
        }

        /// <summary>
        /// 入住标准
        /// </summary>
        public THStandard _SelectStandard
        {
            get { return selectstandard; }
            // Save reads _standard_code from this selection, which CheckAllInput requires to be
            // non-null.
            set { selectstandard = value; RaisePropertyChanged("_SelectStandard"); }
        }

    }
}
