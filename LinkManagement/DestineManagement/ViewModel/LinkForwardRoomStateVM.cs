/*
 * Backs a view of forward room status for one hotel and one start date. Construction only fills
 * the date choices ("今天" for today, "下周" for next week) and selects today, and no data is fetched
 * then. A command or a picked date calls GetForwardRoomState, which runs the service call off the
 * UI thread through AsyncLoadData and rebuilds _FwWardRooms on the dispatcher. SelectedDateItem
 * and SelectedDate are kept from both being set: picking a date clears the item, and the date
 * command clears the date.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Common.CommonView;
using Common.CommonViewModel;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using Telerik.Windows.Controls;
using Microsoft.Practices.Prism.Commands;
using Common.ViewModelBase;
using Common;
using Model.HotelService;
using Microsoft.Practices.Unity;
using TRRoomType = Model.RoomService.TRRoomType;

namespace DestineManagement.ViewModel
{
	public class LinkForwardRoomStateVM : BaseViewModel
	{


		#region 属性
		private ObservableCollection<string> _DateList;
		private string _SelectedDateItem;
		private DateTime _SelectableDateStart = DateTime.Now;
		/// <summary>
		/// Starts as an empty THHotel rather than null, so the first query sends that object's
		/// _hotel_code. After the clear command sets it to null, the query sends an empty code
		/// instead.
		/// </summary>
		THHotel hotel = new THHotel();
		private DateTime? _SelectedDate = null;

        /// <summary>
        /// Rows bound by the view; each row holds one cell model per string in the Content of one
        /// returned item.
        /// </summary>
        private ObservableCollection<ForWardRoomsModel> __FwWardRooms = new ObservableCollection<ForWardRoomsModel>();
		#endregion

		#region 构造
		public LinkForwardRoomStateVM()
		{

			
			Refresh();
		}

		#endregion
		#region 内部函数
		/// <summary>
		/// Only fills values that are still null, so calling Refresh again keeps the user's current
		/// list and choice.
		/// </summary>
		private void Init()
		{
			if (this.DateList == null)
			{
                this.DateList = new ObservableCollection<string>() { "今天", "下周" };
			}
			if (this.SelectedDateItem == null)
			{
				this.SelectedDateItem = "今天";
				this.SelectedDate = null;
			}
		}

		#endregion
		#region 公开函数
		public void Refresh()
		{
			Init();
		}
        /// <summary>
        /// 查询返回列表
        /// </summary>
        private void GetForwardRoomState()
        {

            // Reset to false by the completion callback, which is the second argument of LoadData
            // below.
            IsBusy = true;

            Common.AsyncLoadData asyncLoadData = new AsyncLoadData();
            asyncLoadData.LoadData(() =>
            {
                DateTime date;
                // SelectedDateItem takes precedence over SelectedDate. The SelectedDate setter
                // nulls the item first, so a picked date reaches the second branch, and the
                // current time is used only when both are null.
                if (SelectedDateItem != null)
                {
                    date = GetDateTime();
                }
                else if (SelectedDate != null)
                {
                    date = SelectedDate.Value;
                }
                else
                {
                    date = DateTime.Now;
                }

                // The room type sent is always a new object carrying the all-types title,
                // whichever command started the query.
                TRRoomType roomType = new TRRoomType() { _room_type_title = "所有房型" };
                string hotelCode = "";
                if (Hotel != null)
                {
                    hotelCode = Hotel._hotel_code;
                }
                var ret = UserConnect.GetLinkForwardRoomStateData(date, roomType, hotelCode);
                // The service call ran on the background thread, but the collection is bound to
                // the UI, so it is cleared and refilled synchronously on the dispatcher thread. A
                // result with no items leaves the list empty.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    this._FwWardRooms.Clear();
                    foreach (var it in ret)
                    {
                        ForWardRoomsModel row = new ForWardRoomsModel();
                        foreach (var Content in it.Content)
                        {
                            row._FwrRooms.Add(new FWRoomModel { _Content = Content });
                        }
                        this._FwWardRooms.Add(row);
                    }
                }));
            }, () => { IsBusy = false; });

           
        }
        #endregion

        #region 按钮
        /// <summary>
        /// 当选择下一周时，显示起始日期
        /// </summary>
        private DateTime GetDateTime()
        {
            // For "下周" this adds 7 minus DayOfWeek days, and DayOfWeek counts Sunday as 0, so the
            // result is the coming Sunday. On a Wednesday (3) it adds 4 days; on a Sunday (0) it
            // adds 7, a full week later. The time of day is kept from Now. Any other item value
            // returns the current time.
            DateTime beginDate = DateTime.Now;
            DateTime dateTimeNow = DateTime.Now;
            switch (this.SelectedDateItem)
            {
                case "今天":
                    beginDate = dateTimeNow;
                    break;
                case "下周":
                    beginDate = dateTimeNow.AddDays(7 - (int)dateTimeNow.DayOfWeek);
                    break;
                default:
                    break;
            }
            return beginDate;
        }
		public DateTime SelectableDateStart
		{
			get { return _SelectableDateStart; }
			set { _SelectableDateStart = value; this.RaisePropertyChanged("SelectableDateStart"); }
		}
		/// <summary>
		/// 选择酒店
		/// </summary> 
		public DelegateCommand<object> SelectHotelCommand
		{
			get
			{
				// A new command object is built on every read of this property.
				return new DelegateCommand<object>(this.ExecSelectHotelCommand, this.CanExecSelectHotelCommand);
			}
		}
        private bool CanExecSelectHotelCommand(object arg)
        {
            return true;
        }

        private void ExecSelectHotelCommand(object obj)
        {
            var selectHotelwindow = new SelectHotel();
            // ShowDialog blocks until the picker closes. The choice is then read from the picker's
            // view model, and the query reruns only when the chosen hotel has a code.
            selectHotelwindow.ShowDialog();
            SelectHotelVm selectHotelVm = selectHotelwindow.DataContext as SelectHotelVm;
            if (selectHotelVm.SelectHotel._hotel_code != null)
            {
                this.Hotel = selectHotelVm.SelectHotel;
                this.GetForwardRoomState();
            }
        }

		/// <summary>
		/// 所属酒店（THotel）
		/// </summary>
		public THHotel Hotel
		{
			get
			{
				return this.hotel;
			}
			set
			{
				this.hotel = value;
				this.RaisePropertyChanged("Hotel");
			}
		}

		public ObservableCollection<string> DateList
		{
            get
            {
                return this._DateList;
            }
            set
            {
                this._DateList = value;
                this.RaisePropertyChanged("DateList");
            }
        }

        public string SelectedDateItem
        {
            get
            {
                return this._SelectedDateItem;
            }
            set
            {
                this._SelectedDateItem = value;
                this.RaisePropertyChanged("SelectedDateItem");
            }
        }
		/// <summary>
		/// 日期
		/// </summary>
		public DateTime? SelectedDate
		{
			get
			{
				return this._SelectedDate;
			}
			set
			{
				this._SelectedDate = value;
				if (this._SelectedDate != null)
				{
					// Clearing the item makes GetForwardRoomState use this date. Setting the date
					// to null skips both steps, so the date command can clear it without starting
					// a second query.
					this.SelectedDateItem = null;
					this.GetForwardRoomState();
				}
				this.RaisePropertyChanged("SelectedDate");
			}
		}

		public ObservableCollection<ForWardRoomsModel> _FwWardRooms
		{
			get { return this.__FwWardRooms; }
			set { this.__FwWardRooms = value; this.RaisePropertyChanged("_FwWardRooms"); }
		}
		#endregion


		#region 选中日期
		public Microsoft.Practices.Prism.Commands.DelegateCommand SelectDateCommand
		{
			get { return new Microsoft.Practices.Prism.Commands.DelegateCommand(this.ExecSelectDate, this.CanExecSelectDate); }
		}
		private void ExecSelectDate()
		{
			// Choosing a preset clears any picked date, so the query uses the preset.
			if (this.SelectedDateItem != null)
			{
				this.SelectedDate = null;
				this.GetForwardRoomState();
			}
		}

		private bool CanExecSelectDate()
		{
			return true;
		}
		#endregion

		#region 选中房型
		public Microsoft.Practices.Prism.Commands.DelegateCommand SelectRoomTypeCommand
		{
			get { return new Microsoft.Practices.Prism.Commands.DelegateCommand(this.ExecSelectRoomType, this.CanExecSelectRoomType); }
		}
		private void ExecSelectRoomType()
		{

			this.GetForwardRoomState();
		}

		private bool CanExecSelectRoomType()
		{
			return true;
		}
		#endregion
		#region 清空查询信息

		/// <summary> 
		/// 清空命令
		/// </summary> 
		public Telerik.Windows.Controls.DelegateCommand CustormerClearCommand
		{
			get
			{
				return new Telerik.Windows.Controls.DelegateCommand(this.ExecCustormerClearCommand, this.CanExecCustormerClearCommand);
			}
		}

		private bool CanExecCustormerClearCommand(object obj)
		{
			return true;
		}

		private void ExecCustormerClearCommand(object obj)
		{
            // With Hotel null the query sends an empty hotel code and keeps the current date
            // choice.
            this.Hotel = null;
            this.GetForwardRoomState();
		}
		#endregion
	}
}
