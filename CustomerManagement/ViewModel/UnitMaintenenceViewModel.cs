/*
 * Edits a protocol unit together with its per-room-type prices. The constructor changes the passed
 * unit in place: it fills default contract dates and turns the stored attach amount and secrecy
 * value into the text and two flags the view binds to. It also loads the standard and salesman
 * lists, selects the current entries, and builds one price row per room type. Save checks the
 * input through CheckAllInput and writes the bound values back onto the unit. It assigns an
 * archive number if there is none and sends the unit with every price row to the user service in
 * one call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common.ViewModelBase;
using Model;
using Model.RoomService;
using System.Collections.ObjectModel;
using Model.ServiceConnect;
using Model.UserService;
using Model.HotelService;
using Common.Event;
using Common;
using System.Text.RegularExpressions;
using Common.Utils;
using Model.RoomModels;
using System.Windows;
using System.ComponentModel;

namespace CustomerManagement.ViewModel
{
    public class AddUnitViewModel : BaseViewModel, INotifyPropertyChanged
    {
        private ObservableCollection<TRRoomType> rroomtypelist;
        private Boolean secrecyField;
        private Boolean notsecrecyField;
        private TUProtocolUnit protocolunit;
        private ObservableCollection<String> attachlist;
        private string attachitem;
        private THStandard selectstandard;
        private readonly GetPingyin _getPingyin = new GetPingyin();
        private ObservableCollection<THUser> _thUserObc = new ObservableCollection<THUser>();
        /// <summary>
        /// Starts as an empty user, not null, and a new unit keeps it, because the constructor
        /// picks a salesman only when the unit has an id.
        /// </summary>
        private THUser _thUser = new THUser();
        private ObservableCollection<RoomPriceModel> _UnitRoomPriceModelList = new ObservableCollection<RoomPriceModel>();
        public AddUnitViewModel(TUProtocolUnit unit)
        {
            _Unit = unit;
            if (_Unit._contract_begin == null) _Unit._contract_begin = DateTime.Now.Date;
            // Missing contract dates default to today and to today plus 20 years.
            if (_Unit._contract_end == null) _Unit._contract_end = DateTime.Now.AddYears(20).Date;
            // -1 shows the unlimited label, 0 the not-allowed label, and any other value its
            // number as text, so 5000 becomes "5000". Save maps these back.
            if (_Unit._attach_amount == -1)
            {
                _AttachItem = "无限制";
            }
            else if (_Unit._attach_amount == 0)
            {
                _AttachItem = "不允许挂账";
            }
            else
            {
                _AttachItem = "" + _Unit._attach_amount;
            }
            // Exactly one flag is set here: the secret flag only for a stored 1, the other flag
            // for anything else.
            if (_Unit._secrecy == 1) _secrecy = true;
            else _not_secrecy = true;
            AllStandardObc = HotelConnect.SearchHStandard(new THStandard());
            // The standard is looked up by code and then taken from AllStandardObc by id, so the
            // selection is an object from the bound list. With no match it stays null, which
            // CheckAllInput rejects.
            ObservableCollection<THStandard> standarList = HotelConnect.SearchHStandard(new THStandard { _standard_code = _Unit._standard });
            if (standarList.Count > 0)
                _SelectStandard = AllStandardObc.FirstOrDefault(x => x._id == standarList[0]._id);
            ThUserObc = WareHouseConnect.SearchHUser(new THUser { _salesman = 1, _hotel_code = User.GetUser()._hotel_code });
            if (_Unit._id != null&&ThUserObc.Count>0)
            {
                // Null when no salesman matches the unit's user id; Save then clears the unit's
                // user id.
                ThUser = ThUserObc.FirstOrDefault(x => x._user_id == _Unit._user_id);
            }
           TRRoomType[] allRoomType=  RoomConnect.SearchRRoomType(new TRRoomType());
            ObservableCollection<TUProtocolPrice> thisUnitProtocolPrice = UserConnect.SearchUProtocolPrice(new TUProtocolPrice { _archives_no = _Unit._archives_no });
            UnitRoomPriceModelList.Clear();
            // Every room type gets a row, even without a saved price, so each one is editable.
            foreach (TRRoomType rroomtype in allRoomType)
            {
                RoomPriceModel model = new RoomPriceModel();
                model.RoomTypeCode = rroomtype._room_type_code;
                model.RoomTypeName = rroomtype._room_type_title;
                TUProtocolPrice unitProtocolPrice = thisUnitProtocolPrice.FirstOrDefault(x => x._room_type_code == rroomtype._room_type_code);
                 // Saved values, with their id, hotel code, modified time and remark, are used
                 // only when the unit has an archive number and a price exists for this room type.
                 if (_Unit._archives_no != null && unitProtocolPrice != null)
                {
                    model.Code = unitProtocolPrice._archives_no;
                    model.FullPrice = (float)unitProtocolPrice._price;
                    model.StartPrice = (float)unitProtocolPrice._start_price;
                    model.AddUnitTimePrice = (float)unitProtocolPrice._add_unit_time_price;
                    model.AddTopMoney = (float)unitProtocolPrice._add_top_money;
                    model.AdvanceRoomFee = (float)unitProtocolPrice._first_deposit;
                    model.Id = unitProtocolPrice._id;
					model.HotelCode = unitProtocolPrice._hotel_code;
                    model.LastModTime = unitProtocolPrice._last_mod_time;
					model.Remark = unitProtocolPrice._remark;

                }
                else
                {
                    model.Code = _Unit._archives_no;
                    model.FullPrice = (float)rroomtype._agreement_price;
                    model.StartPrice = (float)(rroomtype._agreement_price * 0.5);
                    model.AddUnitTimePrice = (float)rroomtype._hours_price;
                    model.AddTopMoney = (float)rroomtype._agreement_price;
                    model.AdvanceRoomFee = (float)RoomPriceModel.GetAdvanceRoomFee((float)rroomtype._agreement_price);
                    model.Id = null;
                }
                UnitRoomPriceModelList.Add(model);
            }

        }
        public ObservableCollection<THUser> ThUserObc
        {
            get { return _thUserObc; }
            set
            {
                _thUserObc = value;
                RaisePropertyChanged("ThUserObc");
            }
        }

        public THUser ThUser
        {
            get { return _thUser; }
            set
            {
                _thUser = value;
                RaisePropertyChanged("ThUser");
            }
        }



        public ObservableCollection<TRRoomType> _rRoomTypeList
        {
            get
            {

                // Loaded from the room service on first read and then cached.
                if (rroomtypelist == null)
                {
                    rroomtypelist = new ObservableCollection<TRRoomType>();
                    TRRoomType[] rroomtypes = RoomConnect.SearchRRoomType(new TRRoomType());
                    foreach (TRRoomType rroomtype in rroomtypes)
                    {
                        rroomtypelist.Add(rroomtype);
                    }
                }
                return rroomtypelist;
            }
            set
            {
                rroomtypelist = value;
                this.RaisePropertyChanged("_rRoomTypeList");
            }
        }

        public Boolean _secrecy
        {
            get
            {
                return this.secrecyField;
            }
            set
            {
                this.secrecyField = value;
                this.RaisePropertyChanged("_secrecy");
            }
        }

        public Boolean _not_secrecy
        {
            get
            {
                return this.notsecrecyField;
            }
            set
            {
                this.notsecrecyField = value;
                this.RaisePropertyChanged("_not_secrecy");
            }
        }

        public TUProtocolUnit _Unit
        {
            get
            {
                return this.protocolunit;
            }
            set
            {
                this.protocolunit = value;
                this.RaisePropertyChanged("_Unit");
            }
        }

        public ObservableCollection<RoomPriceModel> UnitRoomPriceModelList
        {
            get { return _UnitRoomPriceModelList; }
            set
            {
                _UnitRoomPriceModelList = value;
                this.RaisePropertyChanged("UnitRoomPriceModelList");
            }
        }
         /// <summary>
        /// 挂账列表
        /// </summary>
        public ObservableCollection<String> _AttachList
        {
            get
            {
                // Holds only the two fixed labels; any other _AttachItem value is treated as a
                // number by CheckAllInput and Save.
                if (attachlist == null)
                {
                    attachlist = new ObservableCollection<String>();
                    attachlist.Add("不允许挂账");
                    attachlist.Add("无限制");
                }
                return attachlist;
            }
            set
            {
                attachlist = value;
                this.RaisePropertyChanged("_AttachList");
            }
        }

        /// <summary>
        /// 选择的挂账内容
        /// </summary>
        public String _AttachItem
        {
            get
            {
                return attachitem;
            }
            set
            {
                attachitem = value;
                this.RaisePropertyChanged("_AttachItem");
            }
        }

        /// <summary>
        /// Returns the message of the first rule that fails, in written order, or an empty string;
        /// Save treats any non-blank result as failure.
        /// </summary>
        public string CheckAllInput()
        {
            if (string.IsNullOrWhiteSpace(_Unit._name)) return "名称不能为空";
            if (string.IsNullOrWhiteSpace(_Unit._link_man)) return "联系人不能为空";
            if (string.IsNullOrWhiteSpace(_Unit._mobile)) return "手机号不能为空";
            if (string.IsNullOrWhiteSpace(_AttachItem)) return "挂账额度不能为空";
            // Apart from the two labels, only plain digit strings pass: "800" is accepted, but
            // "800.5", "-1" and " 800" are rejected.
            if (!_AttachItem.Equals("无限制") && !_AttachItem.Equals("不允许挂账"))
            {
                Regex rg = new Regex("^\\d+$");
                if (!rg.IsMatch(_AttachItem))
                    return "挂账额度不能为字符,请输入数字";
            }
            if (_SelectStandard == null)
                return "入住标准不能为空";
            return string.Empty;
        }
        private ObservableCollection<THStandard> allStandardObc = new ObservableCollection<THStandard>();
        public ObservableCollection<THStandard> AllStandardObc
        {
            get
            {
                return allStandardObc;
            }
            set
            {
                allStandardObc = value;
                RaisePropertyChanged("AllStandardObc");
            }
        }

        public THStandard _SelectStandard
        {
            get
            {
                return this.selectstandard;
            }
            set
            {
                this.selectstandard = value;
                this.RaisePropertyChanged("_SelectStandard");
            }
        }
        /// <summary>
        /// Once validation passes, the unit is changed in place even if the service call later
        /// fails.
        /// </summary>
        public bool Save()
        {
            string result = CheckAllInput();
            if (!string.IsNullOrWhiteSpace(result))
            {
                CustomShowMessage.ShowMessage.Invoke(null, new EventHandlerArgs { Message = result });
                return false;
            }
            if (_AttachItem.Equals("无限制"))
            {
                _Unit._attach_amount = -1;
            }
            else if (_AttachItem.Equals("不允许挂账"))
            {
                _Unit._attach_amount = 0;
            }
            else
            {
                // The digits-only check in CheckAllInput is what lets this conversion succeed.
                _Unit._attach_amount = (float)Convert.ToDouble(_AttachItem);
            }

            // The number is fetched before the price rows are built, so rows with no code take it
            // up.
            if (string.IsNullOrWhiteSpace(_Unit._archives_no))
            {
                _Unit._archives_no = WareHouseConnect.GetSerialNo(Constants.UNIT);
            }
            // If neither flag is set, the unit keeps its existing secrecy value.
            if (_secrecy)
            {
                _Unit._secrecy = 1;
            }
            else if (_not_secrecy)
            {
                _Unit._secrecy = 0;
            }
            // _SelectStandard is non-null here because CheckAllInput requires it. Type, disabled
            // flag, spelling and creator are overwritten on every save, edits included.
            _Unit._standard_type = "1";
            _Unit._standard = _SelectStandard._standard_code;
            _Unit._is_disable = 0;
            _Unit._spell = _getPingyin.Convert(_Unit._name, false);

            if (ThUser == null)
            {
                _Unit._user_id = null;
            }
            else
            {
                _Unit._user_id = ThUser._user_id;
            }
            _Unit._creater = User.GetUser()._user_id;

            List<TUProtocolPrice> unitProtocolPriceList = new List<TUProtocolPrice>();
            // Every row is sent, unchanged defaults included, each with its id, which is null for
            // rows built from room-type defaults.
            foreach (RoomPriceModel model in UnitRoomPriceModelList)
            {
                if (model.Code == null)
                {
                    model.Code = _Unit._archives_no;
                }

                TUProtocolPrice unitProtocolPrice = new TUProtocolPrice
                {
                    _id = model.Id,
                    _price = model.FullPrice,
                    _start_price = model.StartPrice,
                    _add_unit_time_price = model.AddUnitTimePrice,
                    _add_top_money = model.AddTopMoney,
                    _first_deposit = model.AdvanceRoomFee,
                     _remark = model.Remark,
                    _room_type_code = model.RoomTypeCode,
                     _archives_no =model.Code
                };
                unitProtocolPriceList.Add(unitProtocolPrice);
            }
            // Any result other than the success constant is reported as a failed save.
            if (!UserConnect.UpdateorAddUProtocolUnit(_Unit, unitProtocolPriceList).Equals(Constants.SUCCESS))
            {
                CustomShowMessage.ShowMessage.Invoke(null, new EventHandlerArgs { Message = "单位信息保存失败" });
                return false;
            }
            return true;
        }

      }
    
}
