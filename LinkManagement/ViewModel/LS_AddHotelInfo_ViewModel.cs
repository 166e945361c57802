/*
 * Backs the dialog that adds or edits one hotel record. The constructor loads a hotel by code and
 * splits its stored phone into area code and number. Save rebuilds a THHotel from those parts and
 * sends it to WareHouseConnect. An empty code switches to add mode, where a blank record copies
 * link, date and version fields from the first search result. Validation drives CanSave, and after
 * a successful save a flag blocks a second submit. Outcomes are reported through CustomShowMessage
 * and the ShowWindowAgain and ShowView events.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Common;
using Common.Command;
using Common.Event;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Common.ViewModelBase;
using System.ComponentModel;
using System.Windows;
namespace LinkManagement.ViewModel
{
    public class LS_AddHotelInfo_ViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Save sets this to false once it finishes. ValidateFirstName then returns an error, so
        /// CanSave stays false and the same dialog cannot submit twice.
        /// </summary>
        private bool _Comfirm = true;

        public bool Confirm
        {
            get { return this._Comfirm; }
            set
            {
                this._Comfirm = value;
                this.RaisePropertyChanged("Confirm");
            }
        }


        private bool _Cancel = true;

        public bool Cancel
        {
            get { return this._Cancel; }
            set
            {
                this._Cancel = value;
                this.RaisePropertyChanged("Cancel");
            }
        }

        public LS_AddHotelInfo_ViewModel(string hotelcode)
        {
            DisPlayName = "酒店信息维护";
            Refresh(hotelcode);
        }

        /// <summary>
        /// Loads the hotel list for the given code. With a code, the first match becomes AddHotel;
        /// without one, a new record takes shared fields from the first returned hotel. Any
        /// exception, including First() on an empty list, is only written to the console, and
        /// properties set before the failure keep their new values.
        /// </summary>
        public void Refresh(string hotelcode)
        {
            try
            {
                this.HotelList = WareHouseConnect.SearchHHotel(new THHotel { _hotel_code = hotelcode });
                if (HotelList == null)
                {
                    return;
                }
                else
                {
                    AddHotel = new THHotel();
                    if (!string.IsNullOrEmpty(hotelcode))
                    {
                        AddHotel = HotelList.First();
                        // The stored phone is split on hyphens, so "021-5555" gives AreaCode "021"
                        // and TellPhone "5555", and "010-12-34" drops "34". A value with no hyphen
                        // makes phonesz[1] throw, and the catch below absorbs it.
                        string[] phonesz = HotelList.First()._tel.Split('-');
                        TellPhone = phonesz[1];
                        AreaCode = phonesz[0];
                        HotelLogo = AddHotel._hotel_logo;
                        BarCodeLogo = AddHotel._barcode_logo;
                        // Save compares against these copies to tell whether a registered hotel's
                        // name or phone changed. Because they are static, every instance shares
                        // them, and they hold whatever the last edit-mode Refresh loaded.
                        _phone = AddHotel._tel;//原电话
                        _HotelName = AddHotel._name;//原酒店名称
                    }
                    else
                    {
                        // Add mode: an empty hotel code and a zero client count mark a new record.
                        // Link code, use date and version fields are copied from the first hotel
                        // in the result.
                        AddHotel._client_num = 0;
                        AddHotel._hotel_code = string.Empty;
                        AddHotel._link_code = HotelList.First()._link_code;
                        AddHotel._use_date = HotelList.First()._use_date;
                        AddHotel._version = HotelList.First()._version;
                        AddHotel._version_type = HotelList.First()._version_type;
                    }

                }

            }
            catch (Exception ex)
            {

                Console.WriteLine(ex.Message);
            }


        }
        private static string _HotelName;
        private static string _phone;
        /// <summary>
        /// 保存后再次弹出一次windows
        /// </summary>
        public event EventHandler ShowWindowAgain;

        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed between the
        /// check and the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnShowWindow()
        {
            var handler = ShowWindowAgain;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        #region Private fields

        RelayCommand _saveCommand;

        #endregion Private fields

        #region Public Command Properties
        public ICommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                {
                    // Created once and cached. Its can-execute predicate reads CanSave, which
                    // reruns every validation rule on each query.
                    _saveCommand = new RelayCommand(param => this.Save(), param => this.CanSave);
                }
                return _saveCommand;

            }
        }

        #endregion Public Command Properties

        #region Save Command

        /// <summary>
        /// Builds the outgoing record from AddHotel plus the separately edited phone parts and
        /// images. Changes to AreaCode, TellPhone, HotelLogo and BarCodeLogo reach the service only
        /// through here.
        /// </summary>
        void Save()
        {
            // The phone is rejoined as AreaCode + "-" + TellPhone, the same shape Refresh splits.
            // For example, "021" and "5555" become "021-5555".
            THHotel thotel = new THHotel
            {
                _id = AddHotel._id,
                _link_code = AddHotel._link_code,
                _hotel_code = AddHotel._hotel_code,
                _name = AddHotel._name,
                _linkman = AddHotel._linkman,
                _tel = AreaCode + "-" + TellPhone,
                _fax = AddHotel._fax,
                _address = AddHotel._address,
                _web_addr = AddHotel._web_addr,
                _reserve_tel = AddHotel._reserve_tel,
                _qlyhotelcode = AddHotel._qlyhotelcode,
                _hotel_logo = HotelLogo,
                _client_num = AddHotel._client_num,
                _barcode_logo=BarCodeLogo
            };

            // Only HotelLogo is size-checked, and the check runs before any service call, so an
            // oversize logo sends nothing. BarCodeLogo is passed through unchecked.
            if (!IsImageSizeAllowed(HotelLogo))
            {
                CustomShowMessage.ShowMessageEventHandler handler = CustomShowMessage.ShowMessage;
                handler(null, new EventHandlerArgs { Message = "酒店标志图片太大建议为50kb以内" });
                return;
            }

            // The update or insert is sent here, before the registration check below. That check
            // therefore only decides which message is shown and whether further submits are
            // blocked.
            string result = WareHouseConnect.UpdateorAddHHotel(thotel);

            // A non-empty registration code marks a registered hotel, whose name and phone are
            // compared with the values Refresh loaded.
            if (!string.IsNullOrEmpty(AddHotel._regcode))//已注册
            {

                // If either the name or the full phone string differs from the loaded values, the
                // user is told the registration code is invalid. The dialog is locked without
                // looking at result.
                if (!(thotel._name.Equals(_HotelName) && thotel._tel.Equals(_phone)))//名称或电话不一样
                {
                    CustomShowMessage.ShowMessageEventHandler handler = CustomShowMessage.ShowMessage;
                    handler(null, new EventHandlerArgs { Message = "注册码失效!" });
                    // The field is written directly, so no Confirm change notification is raised.
                    // The lock takes effect through validation instead.
                    _Comfirm = false;
                    return;
                }
                // Constants.ERROR0 means the save failed and Constants.ERROR2 means the hotel
                // already exists. Any other string is treated as success.
                if (result.Equals(Constants.ERROR0))
                {
                    CustomShowMessage.ShowMessageEventHandler handler = CustomShowMessage.ShowMessage;
                    handler(null, new EventHandlerArgs { Message = "保存失败" });
                }
                else if (result.Equals(Constants.ERROR2))
                {
                    CustomShowMessage.ShowMessageEventHandler handler = CustomShowMessage.ShowMessage;
                    handler(null, new EventHandlerArgs { Message = "酒店已存在" });

                }
                else
                {
                    CustomShowMessage.ShowMessageEventHandler handler = CustomShowMessage.ShowMessage;
                    handler(null, new EventHandlerArgs { Message = "保存成功" });
                    // On success the dialog is locked, ShowWindowAgain is raised, and then
                    // ShowView is raised with null arguments.
                    _Comfirm = false;
                    OnShowWindow();
                    OnNotfityViewEvent(null);
                }



            }

            else
            {

                // Unregistered hotels get the same result handling without the name and phone
                // comparison.
                if (result.Equals(Constants.ERROR0))
                {
                    CustomShowMessage.ShowMessageEventHandler handler = CustomShowMessage.ShowMessage;
                    handler(null, new EventHandlerArgs { Message = "保存失败" });
                }
                else if (result.Equals(Constants.ERROR2))
                {
                    CustomShowMessage.ShowMessageEventHandler handler = CustomShowMessage.ShowMessage;
                    handler(null, new EventHandlerArgs { Message = "酒店已存在" });

                }
                else
                {
                    CustomShowMessage.ShowMessageEventHandler handler = CustomShowMessage.ShowMessage;
                    handler(null, new EventHandlerArgs { Message = "保存成功" });
                    _Comfirm = false;
                    OnShowWindow();
                    OnNotfityViewEvent(null);
                }
            }
        }
        #endregion Save Command

        #region Public Properties

        public bool CanSave
        {
            // Allow saving only if all validation rules pass.
            get { return (this.IsValid); }
        }

        #region Validation Members

        /// <summary>
        /// IsValid feeds these keys to GetValidationError. They are switch labels, and "_name" is
        /// not a property of this class.
        /// </summary>
        static readonly string[] ValidatedProperties = 
		{
           "_name",
            "AreaCode","TellPhone"
		};


        /// <summary>
        /// Shared scratch value that every GetValidationError call overwrites; only the returned
        /// value matters.
        /// </summary>
        string error = null;
        public bool IsValid
        {
            get
            {
                // Stops at the first rule that returns a message, so one failure is enough to
                // disable saving.
                foreach (string property in ValidatedProperties)
                    if (GetValidationError(property) != null)
                        return false;

                return true;
            }
        }
        string GetValidationError(string propertyName)
        {
            error = null;

            // All three keys run the same ValidateFirstName check, which tests name, phone, area
            // code and the save lock together. Each key therefore returns the same message.
            switch (propertyName)
            {
                case "_name":
                    error = this.ValidateFirstName();
                    break;
                case "AreaCode":
                    error = this.ValidateFirstName();
                    break;

                case "TellPhone":
                    error = this.ValidateFirstName();
                    break;



            }

            return error;
        }

        #endregion // Validation Members

        /// <summary>
        /// 验证名称和电话
        /// </summary>
        /// <returns></returns>
        private string ValidateFirstName()
        {

            // Checks run in a fixed order and the first failure wins: a blank name is reported
            // before a blank phone, the phone before the area code, and the save lock last.
            if (IsStringMissing(AddHotel._name))
            {
                return "名称不能为空！";
            }

            if (IsStringMissing(TellPhone))
            {
                return "电话不能为空！";
            }
            if (IsStringMissing(AreaCode))
            {
                return "电话区号不能为空";

            }
            if (!_Comfirm)
            {
                return "当前已经保存，不允许二次提交";

            }
            return null;
        }






        /// <summary>
        /// Null, empty and whitespace-only strings are treated alike, so "  " counts as missing.
        /// </summary>
        private static bool IsStringMissing(string value)
        {
            return
                String.IsNullOrEmpty(value) ||
                value.Trim() == String.Empty;
        }

        /// <summary>
        /// 判断图片是否大于约50kb 大于则提示
        /// </summary>
        /// <param name="imagebytes"></param>
        /// <returns></returns>
        private static bool IsImageSizeAllowed(byte[] imagebytes)
        {
            // A null array is allowed, so saving with no logo passes. A 60000-byte logo exceeds
            // the 52250-byte limit and returns false, while exactly 52250 bytes passes.
            bool flag = true;
            if (imagebytes!=null)
            {
                if (imagebytes.Length > 52250)
                {
                    flag = false;
                }
            }
            return flag;
        }

        #endregion Public Properties

        /// <summary>
        /// 保存后的外部逻辑处理
        /// </summary>

        public event EventHandler<ShowEventArgs> ShowView;

        /// <summary>
        /// Save passes null here, so ShowView handlers receive no event data.
        /// </summary>
        protected virtual void OnNotfityViewEvent(ShowEventArgs e)
        {
            EventHandler<ShowEventArgs> handler = ShowView;
            if (null != handler) handler(this, e);
        }
        private string _tellphone;
        /// <summary>
        /// Unlike the image properties, TellPhone and AreaCode raise no change notification when
        /// set.
        /// </summary>
        public string TellPhone
        {
            get
            {
                return this._tellphone;
            }
            set
            {
                this._tellphone = value;
            }
        }
        private string _areacode;
        public string AreaCode
        {
            get
            {
                return _areacode;
            }
            set
            {
                this._areacode = value;
            }
        }
        private THHotel _addHotel;
        public THHotel AddHotel
        {
            get
            {
                // Lazily creates an empty THHotel, so this getter never returns null.
                return _addHotel ?? (_addHotel = new THHotel());
            }

            set
            {
                _addHotel = value;
                RaisePropertyChanged("AddHotel");
            }
        }
        private ObservableCollection<THHotel> _thHotel;
        /// <summary>
        /// 酒店列表
        /// </summary>
        public ObservableCollection<THHotel> HotelList
        {
            get
            {
                // Lazily creates an empty collection, so reading HotelList yields a non-null list
                // even right after null was assigned.
                return _thHotel ?? (_thHotel = new ObservableCollection<THHotel>());
            }

            set
            {
                _thHotel = value;
                RaisePropertyChanged("HotelList");
            }
        }

        /// <summary>
        /// Raw logo bytes. Refresh loads them from the record in edit mode, and Save writes them
        /// back after the size check.
        /// </summary>
        private byte[] _hotelLogo;
        /// <summary>
        /// 图片
        /// </summary>
        public byte[] HotelLogo
        {
            get
            {

                return _hotelLogo;
            }
            set
            {
                _hotelLogo = value;
                RaisePropertyChanged("HotelLogo");
            }
        }


        /// <summary>
        /// Barcode image bytes, loaded and saved like HotelLogo but with no size limit.
        /// </summary>
        private byte[] _barCodeLogo;
        /// <summary>
        /// 图片
        /// </summary>
        public byte[] BarCodeLogo
        {
            get
            {

                return _barCodeLogo;
            }
            set
            {
                _barCodeLogo = value;
                RaisePropertyChanged("BarCodeLogo");
            }
        }
    }
}
