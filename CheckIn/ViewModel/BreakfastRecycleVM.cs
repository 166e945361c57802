/*
 * Drives a breakfast-voucher recycling screen by reading a room number from a door-lock card,
 * loading the room's current order and its voucher history, and saving recycled vouchers. ReadCard
 * fills Roomno and calls GetBreakfastInfo, which stores the order number, breakfast number and
 * standard name in tubreakfastVoucher and computes ResidueCount. RecycleBreakfast depends on that
 * stored state, so GetBreakfastInfo must have run for the same room first. After a successful save
 * it calls GetBreakfastInfo again, so the remaining count and the record list reflect the new
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common.ViewModelBase;
using Model;
using System.Windows.Input;
using Common.Command;
using Model.UserService;
using Common.InterfaceFile.DoorLock;
using Common.Event;
using Model.ServiceConnect;
using Common;

namespace CheckIn.ViewModel
{
    public class BreakfastRecycleVM : BaseViewModel
    {
        #region==============Init=============

        /// <summary>
        /// Shows today's date as the recycle date and starts the recycle quantity at zero, so a
        /// recycle attempt before any lookup is rejected by the zero-quantity check.
        /// </summary>
        public BreakfastRecycleVM()
        {
            RecycleData = data;
            RecycleNum = 0;
        }

        #endregion 

        #region ========Fields========

        int breakfastCount;
        /// <summary>
        /// Captured once at construction; GetBreakfastInfo filters the voucher search by this
        /// value, not by later edits to RecycleData.
        /// </summary>
        private DateTime? data = DateTime.Now.Date;
        /// <summary>
        /// Carries the order number, breakfast number and standard name from GetBreakfastInfo to
        /// RecycleBreakfast; it is replaced by an empty instance when the room has no current
        /// order.
        /// </summary>
        TUBreakfastVoucher tubreakfastVoucher = new TUBreakfastVoucher();
        RelayCommand _ReadCardCommand;
        RelayCommand _breakfastRecycleCommand;
        private string _roomno;
        private DateTime? _inTime;
        private DateTime? _outTime;
        private int _ResidueCount;
        private DateTime? _recycleData;
        private int _RecycleNum;
        private string _remark;
        private ObservableCollection<TUBreakfastVoucher> _breakfastRecord;
       
        #endregion

        #region ============ ICommand ============

        #region ==============读卡==============

        /// <summary>
        /// Built on first access and reused; the command parameter is ignored.
        /// </summary>
        public ICommand ReadCardCommand
        {
            get
            {
                if (_ReadCardCommand == null)
                    _ReadCardCommand = new RelayCommand((param) => _ReadCardCom());
                return _ReadCardCommand;
            }
        }

        private void _ReadCardCom()
        {
            ReadCard();
        }

        #endregion

        #region ==========早餐券回收===========

        /// <summary>
        /// Built on first access and reused; the command parameter is ignored.
        /// </summary>
        public ICommand BreakfastRecycleCommand
        {
            get
            {
                if (_breakfastRecycleCommand == null)
                    _breakfastRecycleCommand = new RelayCommand((param) => _BreakfastRecycleCom());
                return _breakfastRecycleCommand;
            }
        }
        private void _BreakfastRecycleCom()
        {
            RecycleBreakfast();
        }

        #endregion
        #endregion 
        #region ==============Method==============


        #region ========读卡方法========

        public void ReadCard()
        {
            try
            {
                DoorLock doorLock = new DoorLock();
                // The room number is read, and the voucher info loaded, only when BreakfastResult
                // is true; otherwise Roomno keeps its previous value.
                if (doorLock.BreakfastResult)
                {
                    Roomno = doorLock.BreakfastReadCard();
                    GetBreakfastInfo();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region ========早餐券回收========

        

        public void GetBreakfastInfo()
        {

            // Stops before any service call, so an empty room number never reaches the order
            // search.
            if (String.IsNullOrWhiteSpace(Roomno))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "房号为空！" });
                return;
            }


            // Only the first returned order is used, so when several come back, the order number,
            // dates and breakfast count all come from that one.
            var Uorder = UserConnect.SearchUOrder(new TUOrder() { _room_no = Roomno });
            if (Uorder != null && Uorder.Any())
            {
                tubreakfastVoucher._orderNo = Uorder.First()._order_no;
                InTime = Uorder.First()._check_in_time;
                OutTime = Uorder.First()._due_check_out_time;
                breakfastCount = Convert.ToInt32(Uorder.First()._breakfast);
            }
            else
            {
                // Clears the stored order so that a later recycle cannot reuse an earlier room's
                // order number.
                tubreakfastVoucher = new TUBreakfastVoucher();
                this.ResidueCount = 0;
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "该房间不是在住状态！" });
                return;
            }

            //早餐券记录
            var breakfastVoucher = UserConnect.SearchBreakfastVoucher(new TUBreakfastVoucher() { _orderNo = tubreakfastVoucher._orderNo, _valid_date2 = data });

            //计算剩余数量
            if (breakfastVoucher != null && breakfastVoucher.Any())
            {
                // The standard name and breakfast number are taken from the first record and
                // copied onto any recycle entry saved later.
                tubreakfastVoucher._standardName = breakfastVoucher.First()._standardName;
                tubreakfastVoucher._breakfastNo = breakfastVoucher.First()._breakfastNo;

                int? recycleCount = 0;
                int? ffangCount = 0;
                List<TUBreakfastVoucher> HouShouTU = breakfastVoucher.ToList().Where(p => p._state == Constants.HSHOU).ToList();
                HouShouTU.ForEach(x => recycleCount += x._num);

                List<TUBreakfastVoucher> FanFangTU = breakfastVoucher.ToList().Where(p => p._state == Constants.FFANG).ToList();
                FanFangTU.ForEach(x => ffangCount += x._num);

                // The remaining count is issued minus recycled. For example, issued entries of 2
                // and 1 and one recycled entry of 1 give 3 - 1 = 2.
                this.ResidueCount = ffangCount.Value - recycleCount.Value;
            }
            else
            {
                this.ResidueCount = 0;
            }
            // The quantity defaults to 1 only when vouchers remain; otherwise RecycleNum keeps
            // whatever value it already had.
            if (this.ResidueCount > 0)
            {
                this.RecycleNum = 1;
            }
            // Replaces the bound list with the search result; if the result is null, the getter
            // later supplies an empty collection.
            this.BreakfastRecord = breakfastVoucher;
        }

        //回收
        public void RecycleBreakfast()
        {


            // The checks run in a fixed order, so the user sees only the first failing message,
            // and nothing is saved unless all of them pass.
            if (String.IsNullOrWhiteSpace(Roomno))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "房号不允许为空！" });
                return;
            }
            if (ResidueCount == 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "早餐券剩余数量为0,不允许回收！" });
                return;
            }
            if (RecycleNum == 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "回收数量为0！" });
                return;
            }

            // Keeps a recycle from exceeding what is left. For example, with 3 remaining, a
            // quantity of 4 is rejected and a quantity of 3 is allowed.
            if (ResidueCount < RecycleNum)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "回收数量不能大于剩余数量！" });
                return;
            }

            // The entry is saved in the recycled state, so the next GetBreakfastInfo call
            // subtracts its quantity from the remaining count.
            TUBreakfastVoucher tu = new TUBreakfastVoucher()
            {
                _breakfastNo = tubreakfastVoucher._breakfastNo,
                _roomNo = this.Roomno,
                _state = Constants.HSHOU,
                _num = RecycleNum,
                _standardName = tubreakfastVoucher._standardName,
                _createTime = DateTime.Now,
                _remark = this.Remark,
                _orderNo = tubreakfastVoucher._orderNo,
                _valid_date = DateTime.Now,
            };

            var resultBool = UserConnect.SaveBreakfastVoucher(tu);
            if (resultBool)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.SUCCESS });
                // Reloads from the service instead of adjusting ResidueCount locally, so the shown
                // count and list match what was stored.
                GetBreakfastInfo();
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "回收失败！" });
            }

        }

        #endregion
        #endregion

        #region ========Properties========

        /// <summary>
        /// 房间号
        /// </summary>
        public string Roomno
        {
            // Each property below raises its change notification with a literal name, so renaming
            // a property requires the string to be renamed with it.
            get { return _roomno; }
            set
            {
                _roomno = value;
                // Raised on every assignment, even when the value is unchanged.
                RaisePropertyChanged("Roomno");
            }
        }

        /// <summary>
        /// 入住时间
        /// </summary>
        public DateTime? InTime
        {
            get { return _inTime; }
            set
            {
                _inTime = value;
                RaisePropertyChanged("InTime");
            }
        }

        /// <summary>
        /// 离店时间
        /// </summary>
        public DateTime? OutTime
        {
            get { return _outTime; }
            set
            {
                _outTime = value;
                RaisePropertyChanged("OutTime");
            }
        }

        /// <summary>
        /// 剩余数量
        /// </summary>
        public int ResidueCount
        {
            get { return _ResidueCount; }
            set
            {
                _ResidueCount = value;
                // Set only by GetBreakfastInfo; RecycleBreakfast reads it to decide whether a
                // recycle is allowed.
                RaisePropertyChanged("ResidueCount");
            }
        }
        /// <summary>
        /// 回收日期
        /// </summary>
        public DateTime? RecycleData
        {
            get { return _recycleData; }
            set
            {
                _recycleData = value;
                RaisePropertyChanged("RecycleData");
            }
        }
        /// <summary>
        /// 回收数量
        /// </summary>
        public int RecycleNum
        {
            get { return _RecycleNum; }
            set
            {
                // Bound to user input; RecycleBreakfast checks it against zero and against
                // ResidueCount before saving.
                _RecycleNum = value;
                RaisePropertyChanged("RecycleNum");
            }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set
            {
                // Copied unchanged into the remark of the saved recycle entry.
                _remark = value;
                RaisePropertyChanged("Remark");
            }
        }

        /// <summary>
        /// 早餐券记录
        /// </summary>
        public ObservableCollection<TUBreakfastVoucher> BreakfastRecord
        {
            get
            {
                // Created on first read so the binding never gets null. This also happens after a
                // null search result, and in that case no change notification is raised.
                if (_breakfastRecord == null)
                    _breakfastRecord = new ObservableCollection<TUBreakfastVoucher>();
                return _breakfastRecord;
            }
            set
            {
                _breakfastRecord = value;
                RaisePropertyChanged("BreakfastRecord");
            }
        }
        #endregion
    }
}
