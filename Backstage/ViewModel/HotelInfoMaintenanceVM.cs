/*
 * Loads the hotel record, splits its telephone into area code and number for editing, and writes
 * the edited values back through WareHouseConnect. Refresh fills AddHotel, the two logo arrays and
 * the phone parts. It also stores the loaded name and telephone in static fields that Save later
 * compares against. SaveCommand runs Save only while IsValid passes, and IsValid runs the same
 * required-field check for each name in ValidatedProperties. Save checks the hotel logo size,
 * sends the record, picks a message from the returned string and, on success, raises
 * OnNotfityViewEvent.
 */
using Common;
using Common.Command;
using Common.Event;
using Common.ViewModelBase;
using Microsoft.Practices.Unity;
using Model;
using Model.HotelService;

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Backstage.ViewModel
{
    /// <summary>
    /// 酒店信息维护
    /// </summary>
    public class HotelInfoMaintenanceVM : BaseViewModel, INotifyPropertyChanged
    {
        //声明修改命令
        private RelayCommand _saveCommand = null;
        /// <summary>
        /// Static, so every instance shares the name and telephone last loaded by any Refresh. When
        /// the hotel has a registration code, Save compares against these to detect a changed name
        /// or phone.
        /// </summary>
        private static string _HotelName = "";
        private static string _phone = "";
        /// <summary>
        /// Holds the most recent GetValidationError result; each call resets it to null first.
        /// </summary>
        private string error = null;


        /// <summary>
        /// 酒店信息维护构造函数
        /// </summary>
        public HotelInfoMaintenanceVM()
        {
            this.DisPlayName = "酒店信息维护";
            // Loading in the constructor fills the form as soon as the view model is created.
            Refresh();
        }
        public void Refresh()
        {
            // Any exception in these steps is only written to the console. That includes First on
            // an empty list or a telephone without a hyphen. Fields set before the failure keep
            // their new values and the rest stay unchanged.
            try
            {
                HotelList = WareHouseConnect.SearchHHotel(new THHotel());

                // A null result leaves the other fields as they were, although the HotelList
                // setter has already raised its change notification.
                if (HotelList == null) { return; }

                // Only the first hotel returned is edited.
                AddHotel = HotelList.First();
                // The telephone is stored as area code and number joined by a hyphen. For example,
                // "021-5550100" gives AreaCode "021" and TellPhone "5550100". Text after a second
                // hyphen is not shown and is not carried into the value Save rebuilds.
                var temp = AddHotel._tel.Split('-');
                _HotelName = AddHotel._name;
                this.HotelLogo = AddHotel._hotel_logo;
                this.BarCodeLogo = AddHotel._barcode_logo;

                _phone = AddHotel._tel;
                this.AreaCode = temp[0];
                this.TellPhone = temp[1];
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        #region 触发方法

        public System.Windows.Input.ICommand SaveCommand
        {
            get
            {
                // The command is created once and cached. Its can-execute test reads CanSave, so
                // the save button follows the validation state.
                return _saveCommand ?? (_saveCommand = new RelayCommand(param => Save(), param => this.CanSave));
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        private void Save()
        {
            // Every field except the telephone and the two logos is copied from AddHotel, so the
            // name sent is whatever AddHotel._name holds at save time. The telephone is rebuilt as
            // AreaCode, a hyphen, then TellPhone.
            THHotel hotel = new THHotel()
            {
                _id = AddHotel._id,
                _link_code = AddHotel._link_code,
                _hotel_code = AddHotel._hotel_code,
                _name = AddHotel._name,
                _linkman = AddHotel._linkman,
                _tel = this.AreaCode + "-" + this.TellPhone,
                _fax = AddHotel._fax,
                _address = AddHotel._address,
                _web_addr = AddHotel._web_addr,
                _reserve_tel = AddHotel._reserve_tel,
                _qlyhotelcode = AddHotel._qlyhotelcode,
                _hotel_logo = this.HotelLogo,
                _barcode_logo = this.BarCodeLogo,
                _client_num = AddHotel._client_num,
            };

            // Only the hotel logo is size-checked. The check runs before anything is sent, so an
            // oversized logo stops the save with nothing written.
            if (!IsImageSizeAllowed(this.HotelLogo))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = "酒店标志图片太大建议为50kb以内"
                });
                return;
            }
            // The record is sent before the registration-code check below. That check therefore
            // only changes which message is shown and whether the view is notified.
            string result = WareHouseConnect.UpdateorAddHHotel(hotel);

            // When the hotel has a registration code, a name or telephone differing from the
            // values stored by the last Refresh shows a registration-code-invalid message. It then
            // returns before the result is examined.
            if (!string.IsNullOrEmpty(AddHotel._regcode))
            {
                if (!hotel._name.Equals(_HotelName) || !hotel._tel.Equals(_phone))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                    {
                        Message = "注册码失效!"
                    });
                    return;
                }

                // Results are matched against the ERROR0 and ERROR2 constants; any other string
                // counts as success.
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
                        Message = "酒店已存在"
                    });
                    return;
                }
                else
                {

                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                    {
                        Message = "保存成功"
                    });
                    // Raised only after the success message, so the view reacts only to successful
                    // saves.
                    this.OnNotfityViewEvent(null);
                }

                return;
            }

            // Same result handling as the registration-code branch, reached when the hotel has no
            // registration code.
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
                    Message = "酒店已存在"
                });
                return;
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = "保存成功"
                });
                this.OnNotfityViewEvent(null);
            }
        }

        #endregion

        #region 相关验证方法
        public bool CanSave
        {
            get
            {
                return this.IsValid;
            }
        }

        /// <summary>
        /// 是否全部验证通过
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Stops at the first listed property that reports an error.
                foreach (var property in ValidatedProperties)
                    if (GetValidationError(property) != null)
                        return false;
                return true;
            }
        }

        string GetValidationError(string propertyName)
        {
            error = null;

            // Each of the three listed names runs the same whole-form check, so one missing field
            // makes every listed property report the first failing message. Names not listed get
            // null.
            switch (propertyName)
            {
                case "_name":
                    error = ValidateFirstName();
                    break;
                case "AreaCode":
                    error = ValidateFirstName();
                    break;
                case "TellPhone":
                    error = ValidateFirstName();
                    break;
            }

            return error;
        }
        /// <summary>
        /// 酒店验证
        /// </summary>
        /// <returns></returns>
        string ValidateFirstName()
        {
            // Checks run in the order name, phone number, area code, and the first missing value's
            // message is returned. AddHotel is never null here because its getter creates an empty
            // record.
            if (IsStringMissing(AddHotel._name))
                return "名称不能为空！";

            if (IsStringMissing(TellPhone))
                return "电话不能为空！";
            if (IsStringMissing(AreaCode))
                return "电话区号不能为空";
            return null;
        }


        /// <summary>
        /// 图片大小是否在限制以内
        /// </summary>
        /// <param name="imagebytes"></param>
        /// <returns>太大返回false</returns>
        static bool IsImageSizeAllowed(byte[] imagebytes)
        {
            bool flag = true;
            if (imagebytes != null)
            {
                // The limit is 50000 × 1.045 = 52250 bytes, so a 52250-byte image passes and a
                // 52251-byte image fails. A null image always passes.
                if (imagebytes.Length > (double)50000 * 1.045)  //约50kb
                {
                    flag = false;
                }
            }

            return flag;
        }

        /// <summary>
        /// 是否为空
        /// </summary>
        /// <param name="value"> 所需验证的数据</param>
        /// <returns></returns>
        static bool IsStringMissing(string value)
        {
            // Null, empty and whitespace-only text such as "   " all count as missing.
            return string.IsNullOrEmpty(value) || value.Trim() == string.Empty;
        }
        /// <summary>
        /// 需要验证的属性
        /// </summary>
        static readonly string[] ValidatedProperties = { "_name", "AreaCode", "TellPhone" };

        #endregion

        #region 字段、属性
        private string _tellphone;

        public string TellPhone
        {
            get { return _tellphone; }
            set
            {
                _tellphone = value;
            }
        }

        private string _areacode;

        public string AreaCode
        {
            get { return _areacode; }
            set
            {
                _areacode = value;
            }
        }

        private THHotel _addHotel;

        /// <summary>
        /// 要更改的酒店信息
        /// </summary>
        public THHotel AddHotel
        {
            // Lazily creates an empty record so reads never return null; Refresh replaces it with
            // the loaded hotel.
            get { return _addHotel == null ? (_addHotel = new THHotel()) : _addHotel; }
            set
            {
                this._addHotel = value;
                this.RaisePropertyChanged("AddHotel");
            }
        }
        private ObservableCollection<THHotel> _thHotel;
        /// <summary>
        /// 酒店信息
        /// </summary>
        public ObservableCollection<THHotel> HotelList
        {
            // Lazily creates an empty collection so reads never return null, even before Refresh
            // succeeds.
            get { return _thHotel == null ? (_thHotel = new ObservableCollection<THHotel>()) : _thHotel; }
            set
            {
                this._thHotel = value;
                this.RaisePropertyChanged("HotelList");
            }
        }
        private byte[] _hotelLogo;
        /// <summary>
        /// 酒店标志
        /// </summary>
        public byte[] HotelLogo
        {
            get { return _hotelLogo; }
            set
            {
                this._hotelLogo = value;
                this.RaisePropertyChanged("HotelLogo");
            }
        }

        private byte[] _barCodeLogo;
        /// <summary>
        /// 条码标志
        /// </summary>
        public byte[] BarCodeLogo
        {
            get { return _barCodeLogo; }
            set
            {
                this._barCodeLogo = value;
                this.RaisePropertyChanged("BarCodeLogo");
            }
        }
        #endregion
    }
}
