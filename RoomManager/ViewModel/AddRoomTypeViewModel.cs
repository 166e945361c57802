/*
 * View model behind an add/edit form for a room type: bound properties hold the title, capacity,
 * first-day deposit, the set of prices, reservation counts and remark. SaveCommand calls Save and
 * CancelCommand calls Cancel. Save checks the input with CheckAllInputData and copies the fields
 * into a TRRoomType. It then sets a serial code from Constants.RFX when IsAddFlag is true, or the
 * existing _id otherwise, and sends the entity through RoomConnect. ERROR0 or ERROR2 results are
 * shown and end the save, while any other result shows SUCCESS and raises OnNotfityViewEvent.
 * Cancel raises the same event, so the view gets one signal for both a successful save and a
 * cancel.
 */
using System;
using System.ComponentModel;
using Microsoft.Practices.Unity;
using System.Windows.Input;
using Common.Command;
using Common.ViewModelBase;
using Common.Event;
using Common;
using Model.ServiceConnect;
using Model;
using Model.RoomService;

namespace RoomManager.ViewModel
{
    public class AddRoomTypeViewModel : BaseViewModel, INotifyPropertyChanged
    {
        private IUnityContainer _unity;

        //根据类型，生成对应的添加或者编辑对象
        public AddRoomTypeViewModel(IUnityContainer unity)
        {
            _unity = unity;
        }

        private RelayCommand _savecommand;
        public ICommand SaveCommand
        {
            get
            {
                // Created on first access and reused afterwards; the command parameter is ignored.
                if (_savecommand == null)
                {
                    _savecommand = new RelayCommand(param =>
                    {
                        Save();
                    });
                }
                return _savecommand;
            }
        }

        private RelayCommand _cancelcommand;
        public ICommand CancelCommand
        {
            get
            {
                // Built lazily in the same way as SaveCommand.
                if (_cancelcommand == null)
                {
                    _cancelcommand = new RelayCommand(param =>
                    {
                        Cancel();
                    });
                }
                return _cancelcommand;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        public void Save()
        {
            //判断数据是否合法
            string msg = CheckAllInputData();
            // A non-blank validation message is shown and the save stops before any service call.
            if (!string.IsNullOrWhiteSpace(msg))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = msg });
                return;
            }

            // _over_reserve_num, _reservation and _remark are copied as entered; validation sets
            // no rule on them, so they may be null.
            TRRoomType entity = new TRRoomType()
            {
                _room_type_title = _room_type_title, 
                _check_in_num = _check_in_num, 
                _first_deposit = _first_deposit, 
                _market_price = _market_price, 
                _individual_price = _individual_price, 
                _agreement_price = _agreement_price, 
                _members_price = _members_price, 
                _mediation_price = _mediation_price, 
                _hours_price = _hours_price,
                _over_reserve_num = _over_reserve_num, 
                _reservation = _reservation, 
                _remark = _remark
            };
            //如果是添加
            if (IsAddFlag)
            {
                // Only a new room type gets a generated code; an edit sends no code and identifies
                // the record by _id.
                entity._room_type_code = WareHouseConnect.GetSerialNo(Constants.RFX);
            }
            else//编辑
            {
                entity._id = _id;
            }

            // Only the returned string is checked: ERROR0 and ERROR2 are shown as the message text
            // and end Save without raising the view event, and anything else counts as success.
            string rst = RoomConnect.UpdateorAddRRoomType(entity);

            if (rst.Equals(Constants.ERROR0))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ERROR0 });
                return;
            }
            else if (rst.Equals(Constants.ERROR2))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ERROR2 });
                return;
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.SUCCESS });
                // Raised only after success, so the view is not told to react when the service
                // reports an error.
                OnNotfityViewEvent(null);
            }
        }

        /// <summary>
        /// Raises the same event as a successful save, with nothing sent to the service.
        /// </summary>
        public void Cancel()
        {
            OnNotfityViewEvent(null);
        }

        /// <summary>
        /// Checks run in order and the method returns the message of the first failing rule, or an
        /// empty string when all pass. The title must not be blank, and then the capacity and each
        /// of the seven money fields must be present and above 0. Unlike the lease form, null
        /// counts as a failure here. For example, title "Double", capacity 2 and a first deposit of
        /// 0 return the first-day deposit message and skip the price checks.
        /// </summary>
        public string CheckAllInputData()
        {
            string msg = string.Empty;

            if (string.IsNullOrWhiteSpace(_room_type_title))
            {
                msg = "房型名称为空";
            }
            else if (_check_in_num == null || _check_in_num <= 0)
            {
                msg = "可入住人数不能小于或等于0";
            }
            else if (_first_deposit == null || _first_deposit <= 0f)
            {
                msg = "首日押金不能小于或等于0";
            }
            else if (_market_price == null || _market_price <= 0f)
            {
                msg = "挂牌价不能小于或等于0";
            }
            else if (_individual_price == null || _individual_price <= 0f)
            {
                msg = "散客价不能小于或等于0";
            }
            else if (_agreement_price == null || _agreement_price <= 0f)
            {
                msg = "协议价不能小于或等于0";
            }
            else if (_members_price == null || _members_price <= 0f)
            {
                msg = "会员价不能小于或等于0";
            }
            else if (_mediation_price == null || _mediation_price <= 0f)
            {
                msg = "中介价不能小于或等于0";
            }
            else if (_hours_price == null || _hours_price <= 0f)
            {
                // The hour price is the last check, so when every other field is valid a missing
                // or zero hour price alone blocks the save.
                msg = "小时价不能小于或等于0";
            }


            return msg;
        }
       
        /// <summary>
        /// Set by the caller before Save: true adds with a new code, false edits by _id.
        /// </summary>
        private bool _isaddflag;
        /// <summary>
        /// 是否是添加
        /// </summary>
        public bool IsAddFlag
        {
            get { return _isaddflag; }
            set
            {
                _isaddflag = value;
                RaisePropertyChanged("IsAddFlag");
            }
        }

        private float? _agreement_priceField;

        /// <summary>
        /// Nullable so a cleared field stays null; validation rejects null instead of defaulting
        /// it.
        /// </summary>
        private int? _check_in_numField;

        private float? _first_depositField;

        private float? _hours_priceField;

        /// <summary>
        /// Copied into the entity only when IsAddFlag is false.
        /// </summary>
        private long? _idField;

        private float? _individual_priceField;

        private string _informationField;

        private float? _market_priceField;

        private float? _mediation_priceField;

        private float? _members_priceField;

        private float? _next_depositField;

        private int? _over_reserve_numField;

        private string _remarkField;

        private int? _reservationField;

        private string _room_type_codeField;

        private string _room_type_titleField;


        /// <summary>
        /// Each property below stores into its backing field and raises PropertyChanged with its
        /// own name so bindings refresh; no setter validates the value or skips unchanged values.
        /// </summary>
        public float? _agreement_price
        {
            get
            {
                return this._agreement_priceField;
            }
            set
            {
                this._agreement_priceField = value;
                this.RaisePropertyChanged("_agreement_price");
            }
        }

        /// <summary>
        /// Must be present and at least 1 before Save will send anything.
        /// </summary>
        public int? _check_in_num
        {
            get
            {
                return this._check_in_numField;
            }
            set
            {
                this._check_in_numField = value;
                this.RaisePropertyChanged("_check_in_num");
            }
        }

        /// <summary>
        /// Nullable so the field can be blank while editing; CheckAllInputData rejects null and
        /// values at or below 0.
        /// </summary>
        public float? _first_deposit
        {
            get
            {
                return this._first_depositField;
            }
            set
            {
                this._first_depositField = value;
                this.RaisePropertyChanged("_first_deposit");
            }
        }

        public float? _hours_price
        {
            get
            {
                return this._hours_priceField;
            }
            set
            {
                this._hours_priceField = value;
                this.RaisePropertyChanged("_hours_price");
            }
        }

        public long? _id
        {
            get
            {
                return this._idField;
            }
            set
            {
                this._idField = value;
                this.RaisePropertyChanged("_id");
            }
        }

        public float? _individual_price
        {
            get
            {
                return this._individual_priceField;
            }
            set
            {
                this._individual_priceField = value;
                this.RaisePropertyChanged("_individual_price");
            }
        }

        public string _information
        {
            get
            {
                return this._informationField;
            }
            set
            {
                this._informationField = value;
                this.RaisePropertyChanged("_information");
            }
        }

        public float? _market_price
        {
            get
            {
                return this._market_priceField;
            }
            set
            {
                this._market_priceField = value;
                this.RaisePropertyChanged("_market_price");
            }
        }

        public float? _mediation_price
        {
            get
            {
                return this._mediation_priceField;
            }
            set
            {
                this._mediation_priceField = value;
                this.RaisePropertyChanged("_mediation_price");
            }
        }

        public float? _members_price
        {
            get
            {
                return this._members_priceField;
            }
            set
            {
                this._members_priceField = value;
                this.RaisePropertyChanged("_members_price");
            }
        }

        public float? _next_deposit
        {
            get
            {
                return this._next_depositField;
            }
            set
            {
                this._next_depositField = value;
                this.RaisePropertyChanged("_next_deposit");
            }
        }

        public int? _over_reserve_num
        {
            get
            {
                return this._over_reserve_numField;
            }
            set
            {
                this._over_reserve_numField = value;
                this.RaisePropertyChanged("_over_reserve_num");
            }
        }

        public string _remark
        {
            get
            {
                return this._remarkField;
            }
            set
            {
                this._remarkField = value;
                this.RaisePropertyChanged("_remark");
            }
        }

        public int? _reservation
        {
            get
            {
                return this._reservationField;
            }
            set
            {
                this._reservationField = value;
                this.RaisePropertyChanged("_reservation");
            }
        }

        public string _room_type_code
        {
            get
            {
                return this._room_type_codeField;
            }
            set
            {
                this._room_type_codeField = value;
                this.RaisePropertyChanged("_room_type_code");
            }
        }

        public string _room_type_title
        {
            get
            {
                return this._room_type_titleField;
            }
            set
            {
                this._room_type_titleField = value;
                this.RaisePropertyChanged("_room_type_title");
            }
        }
    }
}
