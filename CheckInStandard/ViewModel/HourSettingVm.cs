/*
 * Builds a table with one hourly price row per room type for the hour standard named by
 * SelectZCode, and saves that table. Refresh loads every room type and the stored hourly prices
 * for that code. It pairs each room type with the first price whose _room_code matches, and gives
 * unmatched types defaults derived from the room type itself. SelectZCode must therefore be set
 * before Refresh. Save sends the whole list through RoomConnect. On success it raises
 * NotfityViewEvent keyed "hourSetting", which the owning view model handles by closing the window
 * and reloading.
 */
using Common;
using Common.Command;
using Common.Event;
using Common.ViewModelBase;
using Model.RoomModels;
using Model.RoomService;
using Model.ServiceConnect;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace CheckInStandard.ViewModel
{
    /// <summary>
    /// 钟点房标准
    /// </summary>
    public class HourSettingVm : BaseViewModel
    {
        #region 字段

        RelayCommand _saveCommand;
        /// <summary>
        /// Created once. Refresh clears and refills this same instance, so bound views get
        /// collection change events instead of a property change.
        /// </summary>
        private ObservableCollection<RoomPriceModel> _HourRoomPriceModelList = new ObservableCollection<RoomPriceModel>();

        #endregion

        #region 构造函数

        public HourSettingVm()
        {
        }

        #endregion

        #region 方法

        public void Refresh()
        {
            var roomTypes = RoomConnect.SearchRRoomType(new TRRoomType());
            var hourRoomPrices = RoomConnect.SearchRHourRoomPrice(new TRHourRoomPrice() { _z_code = SelectZCode });

            // Clearing happens only after both queries return, so an exception in either query
            // leaves the previous rows in place.
            HourRoomPriceModelList.Clear();
            // Produces exactly one row per room type, in the order returned, whether or not a
            // stored price exists.
            foreach (var trRoomType in roomTypes)
            {
                // If several stored prices share a room code, only the first is used.
                var trHourRoomPrice =
                    hourRoomPrices.FirstOrDefault(x => x._room_code == trRoomType._room_type_code);
                var roomPriceModel = new RoomPriceModel();
                roomPriceModel.RoomTypeCode = trRoomType._room_type_code;
                roomPriceModel.RoomTypeName = trRoomType._room_type_title;
                // Defaults come from the room type. For _individual_price 200: FullPrice 200,
                // StartPrice 100, AddTopMoney 200, and AdvanceRoomFee from GetAdvanceRoomFee(200).
                // AddUnitTimePrice comes from _hours_price. Each .Value throws if its nullable
                // field is empty.
                if (trHourRoomPrice == null)
                {
                    roomPriceModel.Code = SelectZCode;
                    roomPriceModel.FullPrice = trRoomType._individual_price.Value;
                    roomPriceModel.StartPrice = (float)(trRoomType._individual_price.Value * 0.5);
                    roomPriceModel.AddUnitTimePrice = trRoomType._hours_price.Value;
                    roomPriceModel.AddTopMoney = trRoomType._individual_price.Value;
                    roomPriceModel.AdvanceRoomFee = RoomPriceModel.GetAdvanceRoomFee(trRoomType._individual_price.Value);
                    // Id stays null here. HotelCode, LastModTime and Remark are left unset, unlike
                    // the stored branch below.
                    roomPriceModel.Id = null;
                }
                else
                {
                    roomPriceModel.Code = trHourRoomPrice._z_code;
                    roomPriceModel.FullPrice = trHourRoomPrice._price.Value;
                    roomPriceModel.StartPrice = trHourRoomPrice._start_price.Value;
                    roomPriceModel.AddUnitTimePrice = trHourRoomPrice._add_unit_time_price.Value;
                    roomPriceModel.AddTopMoney = trHourRoomPrice._add_top_money.Value;
                    roomPriceModel.AdvanceRoomFee = trHourRoomPrice._deposit.Value;
                    // The stored branch copies the record's own values, including its Id.
                    roomPriceModel.Id = trHourRoomPrice._id.Value;
                    roomPriceModel.HotelCode = trHourRoomPrice._hotel_code;
                    roomPriceModel.LastModTime = trHourRoomPrice._last_mod_time.Value;
                    roomPriceModel.Remark = trHourRoomPrice._remark;
                }
                HourRoomPriceModelList.Add(roomPriceModel);
            }
        }

        #endregion

        #region 命令
        /// <summary>
        /// 房间类型删除按钮
        /// </summary>
        public ICommand DelCommand
        {
            get
            {
                // A new command is created on every read. The HourSettingClient argument is never
                // used by the handler.
                return new Microsoft.Practices.Prism.Commands.DelegateCommand<HourSettingClient>
                    (ExcuteDelCommand);
            }
        }

        /// <summary>
        /// 房间类型删除按钮命令
        /// </summary>
        /// <param name="obj"></param>
        private void ExcuteDelCommand(HourSettingClient obj)
        {
            // Nothing is deleted here. It raises the same notification as a successful save, so
            // the owner closes the window and reloads.
            OnNotfityViewEvent(new ShowEventArgs("hourSetting"));
        }

        /// <summary>
        /// 保存
        /// </summary>
        private void Save()
        {
            try
            {
                // ERROR0 and ERROR2 are shown to the user, and any other code counts as success.
                // An exception is only written to the console; no message is shown.
                string resultCode = RoomConnect.SaveRHourRoomPrice(HourRoomPriceModelList);
                if (resultCode.Equals(Constants.ERROR0))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.ERROR0 });
                }
                else if (resultCode.Equals(Constants.ERROR2))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.ERROR2 });
                }
                else
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.SUCCESS });
                    OnNotfityViewEvent(new ShowEventArgs("hourSetting"));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                // Built once and cached. CanSave always returns true, so saving is always enabled.
                return _saveCommand ?? (_saveCommand = new RelayCommand((param) => this.Save(), (param) => (this.CanSave)));
            }
        }

        /// <summary>
        /// Filters the price query in Refresh, and becomes Code for rows that have no stored price.
        /// </summary>
        public string SelectZCode { get; set; }

        /// <summary>
        /// 保存 按钮 权限
        /// </summary>
        public bool CanSave { get { return true; } }

        #endregion

        #region 属性
        public ObservableCollection<RoomPriceModel> HourRoomPriceModelList
        {
            get { return _HourRoomPriceModelList; }
            set { _HourRoomPriceModelList = value; RaisePropertyChanged("HourRoomPriceModelList"); }
        } 
        #endregion
    }
}
