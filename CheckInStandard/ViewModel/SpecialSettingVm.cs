/*
 * Builds a table with one price row per room type for the special-price plan named by SelectZCode,
 * and saves that table. Refresh loads every room type and the stored special prices whose
 * _plan_code equals SelectZCode. It pairs each room type with the first price whose _room_code
 * matches, and gives unmatched types defaults from the room type. SelectZCode has to be set before
 * Refresh. Save sends the whole list through RoomConnect and, on success, raises NotfityViewEvent
 * keyed "specialSetting".
 */
using Common;
using Common.ViewModelBase;
using Model.RoomModels;
using Model.RoomService;
using Model.ServiceConnect;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Common.Command;
using Common.Event;

namespace CheckInStandard.ViewModel
{
    /// <summary>
    /// 特价房标准
    /// </summary>
    public class SpecialSettingVm : BaseViewModel
    {
        #region 字段

        /// <summary>
        /// Caches the save command so that it is created only once.
        /// </summary>
        RelayCommand _saveCommand;

        #endregion

        #region 方法

        public void Refresh()
        {
            var roomTypes = RoomConnect.SearchRRoomType(new TRRoomType());
            // Despite its name, hourRoomPrices holds the special prices for the plan code.
            var hourRoomPrices = RoomConnect.SearchRSpecialRoomPrice(new TRSpecialRoomPrice() { _plan_code = SelectZCode });

            // Clearing happens only after both queries return, so a failed query keeps the old
            // rows.
            SpecialRoomPriceModelList.Clear();
            foreach (var trRoomType in roomTypes)
            {
                // When several stored prices share a room code, only the first one counts.
                var trSpecialRoomPrice =
                    hourRoomPrices.FirstOrDefault(x => x._room_code == trRoomType._room_type_code);
                var roomPriceModel = new RoomPriceModel();
                roomPriceModel.RoomTypeCode = trRoomType._room_type_code;
                roomPriceModel.RoomTypeName = trRoomType._room_type_title;
                if (trSpecialRoomPrice == null)
                {
                    roomPriceModel.Code = SelectZCode;
                    roomPriceModel.FullPrice = trRoomType._individual_price.Value;
                    // The default start price is half the individual price, cast to float. For
                    // example, 300 gives 150.
                    roomPriceModel.StartPrice = (float)(trRoomType._individual_price.Value * 0.5);
                    roomPriceModel.AddUnitTimePrice = trRoomType._hours_price.Value;
                    roomPriceModel.AddTopMoney = trRoomType._individual_price.Value;
                    roomPriceModel.AdvanceRoomFee = RoomPriceModel.GetAdvanceRoomFee(trRoomType._individual_price.Value);
                    // Id stays null. HotelCode, LastModTime and Remark are set only in the stored
                    // branch below.
                    roomPriceModel.Id = null;
                }
                else
                {
                    // The stored branch reads _full_price, not the _price field used for hourly
                    // prices.
                    roomPriceModel.Code = trSpecialRoomPrice._plan_code;
                    roomPriceModel.FullPrice = trSpecialRoomPrice._full_price.Value;
                    roomPriceModel.StartPrice = trSpecialRoomPrice._start_price.Value;
                    roomPriceModel.AddUnitTimePrice = trSpecialRoomPrice._add_unit_time_price.Value;
                    roomPriceModel.AddTopMoney = trSpecialRoomPrice._add_top_money.Value;
                    roomPriceModel.AdvanceRoomFee = trSpecialRoomPrice._deposit.Value;
                    roomPriceModel.Id = trSpecialRoomPrice._id.Value;
                    roomPriceModel.HotelCode = trSpecialRoomPrice._hotel_code;
                    roomPriceModel.LastModTime = trSpecialRoomPrice._last_mod_time.Value;
                    roomPriceModel.Remark = trSpecialRoomPrice._remark;
                }
                SpecialRoomPriceModelList.Add(roomPriceModel);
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
                // A new command is created on every read, and the HourSettingClient argument is
                // ignored.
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
            // Nothing is deleted here. It only raises the notification that a successful save also
            // raises.
            OnNotfityViewEvent(new ShowEventArgs("specialSetting"));
        }

        /// <summary>
        /// 保存
        /// </summary>
        private void Save()
        {
            try
            {
                // ERROR0 and ERROR2 are shown, and any other code counts as success. An
                // exception's message is both written to the console and shown to the user.
                string resultCode = RoomConnect.SaveRSpecialRoomPrice(SpecialRoomPriceModelList);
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
                    OnNotfityViewEvent(new ShowEventArgs("specialSetting"));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = e.Message });
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                // Built once and cached. CanSave always returns true, so the command is always
                // enabled.
                return _saveCommand ?? (_saveCommand = new RelayCommand((param) => this.Save(), (param) => (this.CanSave)));
            }
        }

        /// <summary>
        /// Sets the plan filter for Refresh, and becomes Code for rows that have no stored price.
        /// </summary>
        public string SelectZCode { get; set; }

        /// <summary>
        /// 保存 按钮 权限
        /// </summary>
        public bool CanSave { get { return true; } }

        #endregion

        /// <summary>
        /// Refresh refills this same instance instead of replacing it, so bound views get
        /// collection events and no property change.
        /// </summary>
        private ObservableCollection<RoomPriceModel> _SpecialRoomPriceModelList = new ObservableCollection<RoomPriceModel>();
        public ObservableCollection<RoomPriceModel> SpecialRoomPriceModelList
        {
            get { return _SpecialRoomPriceModelList; }
            set { _SpecialRoomPriceModelList = value; RaisePropertyChanged("SpecialRoomPriceModelList"); }
        }
    }
}
