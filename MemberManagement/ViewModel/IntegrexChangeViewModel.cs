/*
 * Lists point-exchange activities for a member's card type and performs a points exchange with a
 * printed receipt. The constructor and both refresh methods query the same effective activities
 * for the card type of MemAndGuest and keep only one exchange type in the bound
 * MemberPointExchangeModelList: DHLX0 for the gift list, which the constructor shows first, and
 * DHLX1 for the voucher list. BeginExchange builds an exchange log and a partial member record
 * holding the new point totals, saves both in one service call, and prints a receipt only when
 * that call returns SUCCESS. RemainPointErr lets a caller check the balance before starting an
 * exchange.
 */
using System;
using Model.MemberService;
using Model.ServiceConnect;
using MemberManagement.View;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Model.Member;
using Model.UserModels;
using System.Windows;
using Common;
using Model.HotelService;
using Telerik.Windows.Controls;
using PrintDocument;
using PrintDocument.PrintModel;
using Common.ViewModelBase;
using TUMember = Model.UserService.TUMember;

namespace MemberManagement.ViewModel
{
    /// <summary>
    /// 积分兑换
    /// </summary>
    public class IntegrexChangeViewModel : BaseViewModel
    {
        /// <summary>
        /// 会员积分兑换活动
        /// </summary>
        private ObservableCollection<MemberPointExchangeModel> memPointExchangeModels;
        /// <summary>
        /// 积分兑换返回列表
        /// </summary>
        private ObservableCollection<MemberPointExchangeModel> _memberPointExchangeModelList;
        /// <summary>
        /// 积分兑换返回列表
        /// </summary>
        public ObservableCollection<MemberPointExchangeModel> MemberPointExchangeModelList
        {
            // Created on first read, so bindings and Add calls never meet a null list; the setter
            // replaces the whole list and raises a change notification.
            get
            {
                if (_memberPointExchangeModelList == null)
                {
                    _memberPointExchangeModelList = new ObservableCollection<MemberPointExchangeModel>();
                }
                return _memberPointExchangeModelList;
            }
            set
            {
                _memberPointExchangeModelList = value;
                this.RaisePropertyChanged("MemberPointExchangeModelList");
            }
        }

        /// <summary>
        /// 会员和住客
        /// </summary>
        private MemberAndGuest _memAndGuest;
        /// <summary>
        /// 会员和住客
        /// </summary>
        public MemberAndGuest MemAndGuest
        {
            // Lazily created as an empty object; the constructor replaces it at once, and the rest
            // of the class reads TuMemberType and TuMember from it.
            get 
            {
                if (_memAndGuest == null)
                {
                    _memAndGuest = new MemberAndGuest();
                }
                return _memAndGuest; 
            }
            set
            {
                _memAndGuest = value;
                this.RaisePropertyChanged("MemAndGuest");
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="memberAndGuest"></param>
        public  IntegrexChangeViewModel(MemberAndGuest memberAndGuest)
        {
            // The assignment must come first, because the card type id used in the query below is
            // read back through the MemAndGuest property.
            MemAndGuest = memberAndGuest;
            long? activityId = MemAndGuest.TuMemberType._id;
            memPointExchangeModels=new ObservableCollection<MemberPointExchangeModel>();
            // Activities are queried by the member's card type id and the activity type HDLX3; the
            // result replaces the empty collection created on the line above.
            memPointExchangeModels = MemberConnect.QueryEffectiveTMActivities(new TMActivities()
            {
                _card_typeid = activityId,
                _activity_type = Constants.HDLX3
            });
            // Only rules with exchange type DHLX0 are added, so a new view model starts with the
            // same list that RefreshGift produces.
            foreach (MemberPointExchangeModel temp in memPointExchangeModels)
            {
                if (temp.TMPointExchangeRule._exchange_type == Constants.DHLX0 && temp.TMPointExchangeRule._exchange_type != null) 
                {
                    MemberPointExchangeModelList.Add(temp);
                }
            }
        }
        /// <summary>
        /// 刷新实物兑换列表
        /// </summary>
        public void RefreshGift()
        {
            // Queries the server again rather than filtering the cached memPointExchangeModels, so
            // the list reflects the current effective activities.
            memPointExchangeModels = new ObservableCollection<MemberPointExchangeModel>();
            memPointExchangeModels = MemberConnect.QueryEffectiveTMActivities(new TMActivities()
            {
                _card_typeid = MemAndGuest.TuMemberType._id,
                _activity_type = Constants.HDLX3
            });
            // Clearing the existing bound collection instead of assigning a new one lets the view
            // update through the collection's change events.
            MemberPointExchangeModelList.Clear();
            foreach (MemberPointExchangeModel temp in memPointExchangeModels)
            {
                if (temp.TMPointExchangeRule._exchange_type == Constants.DHLX0 && temp.TMPointExchangeRule._exchange_type != null)
                {
                    MemberPointExchangeModelList.Add(temp);
                }
            }
        }

        /// <summary>
        /// 刷新代金券兑换列表
        /// </summary>
        public void RefreshVoucher()
        {
            memPointExchangeModels = new ObservableCollection<MemberPointExchangeModel>();
            memPointExchangeModels = MemberConnect.QueryEffectiveTMActivities(new TMActivities()
            {
                _card_typeid = MemAndGuest.TuMemberType._id,
                _activity_type = Constants.HDLX3
            });
            // Same query and clearing as RefreshGift, but only rules with exchange type DHLX1 are
            // kept.
            MemberPointExchangeModelList.Clear();
            foreach (MemberPointExchangeModel temp in memPointExchangeModels)
            {
                if (temp.TMPointExchangeRule._exchange_type == Constants.DHLX1 && temp.TMPointExchangeRule._exchange_type != null) 
                {
                    MemberPointExchangeModelList.Add(temp);
                }
            }
        }
        /// <summary>
        /// 开始兑换
        /// </summary>
        /// <param name="selectMemberPointExchangeModel"></param>
        /// <returns></returns>
        public bool BeginExchange(MemberPointExchangeModel selectMemberPointExchangeModel, int exchCount)
        {
            // The log records the hotel, card, exchange type, voucher text, money and the operator
            // taken from the logged-in user.
            TMPointExchangeLog tMPointExchangeLog = new TMPointExchangeLog();
            TUMember tUMember = new TUMember();
            tMPointExchangeLog._hotel_code = selectMemberPointExchangeModel.TMActivities._hotel_code;
            tMPointExchangeLog._cardNumber = MemAndGuest.TuMember._card_no;
            tMPointExchangeLog._exchangeType = selectMemberPointExchangeModel.TMPointExchangeRule._exchange_type;
            // Points used scale with the count; for example, a rule needing 200 points with
            // exchCount 3 gives 600.
            tMPointExchangeLog._usePoint = selectMemberPointExchangeModel.TMPointExchangeRule._need_point * exchCount;
            tMPointExchangeLog._exchangeTime = DateTime.Now;
            tMPointExchangeLog._giftVoucher = selectMemberPointExchangeModel.TMPointExchangeRule._giftvoucher;
            tMPointExchangeLog._money = selectMemberPointExchangeModel.TMPointExchangeRule._voucher_money;
            tMPointExchangeLog._operator = ((THUser)User.GetUser())._name;
            tMPointExchangeLog._memberId = MemAndGuest.TuMember._id;

            // Only the id and the two point totals are set on this record, and it is passed to the
            // service together with the log.
            tUMember._id = MemAndGuest.TuMember._id;
            // A missing total is counted as 0; with a null total and 600 used, the new total is
            // 600, and with a total of 1000 it becomes 1600.
            tUMember._total_exchange = (MemAndGuest.TuMember._total_exchange == null ? 0 : MemAndGuest.TuMember._total_exchange) + tMPointExchangeLog._usePoint;
            // MemAndGuest.TuMember itself is not changed in this method, so the remaining balance
            // still reads as it was before the exchange.
            tUMember._remain_point = MemAndGuest.TuMember._remain_point - tMPointExchangeLog._usePoint;


            string result = MemberConnect.SaveMPointExchLogAndMinusPoint(tMPointExchangeLog, tUMember);
            // Any result other than SUCCESS returns false, and nothing is printed.
            if (result == Common.Constants.SUCCESS)
            {
                PointsRedeemPrintModel printModel = new PointsRedeemPrintModel();
                //打印
               printModel. InvoiceNo = SerialNoConnect.GetBillNo("JFDHLPD");
                printModel.InvoiceName = "积分兑换单";
                printModel.HotelName = User.GetHotel()._name;
                printModel.PrintTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                string gameSerialNo;
                gameSerialNo = SerialNoConnect.GetSerialNo("JFDHLPD"); //获取序列号
                printModel.LogoSourceA4 = Common.CommonFun.GetHotelLogo();
                printModel.SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png";   
                printModel.LogoSource76 = Common.CommonFun.GetHotelLogo();
                printModel.QRSource76 = Common.CommonFun.GetHotelQR();   //二维码图片
                printModel.RedeemDate = DateTime.Now.Date.ToString("yyyy-MM-dd");
                printModel.CardID = MemAndGuest.TuMember._card_no;
                printModel.Name = MemAndGuest.TuMember._name;
                printModel.Consumption = tMPointExchangeLog._usePoint.ToString(); ;
                printModel.Gifts = selectMemberPointExchangeModel.TMPointExchangeRule._giftvoucher;
                // Uses the same subtraction as the saved record, which is still correct because
                // the member's cached balance was not updated above.
                printModel.Surplus = (MemAndGuest.TuMember._remain_point - tMPointExchangeLog._usePoint).ToString();
                printModel.Operator = ((THUser)User.GetUser())._name;

                MemberConnect.SearchMPointExchangeLog(new TMPointExchangeLog());

                // The fourth argument carries all receipt data filled in above, and the serial
                // number is passed as a single-item list.
                CommonPrint.Print("JFDHLPD", new List<string> { gameSerialNo }, false, printModel);


                return true;

            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// 判断积分是否充足
        /// </summary>
        /// <param name="needTotalPoint"></param>
        /// <returns></returns>
        public bool RemainPointErr(int needTotalPoint)
        {
            // Returns true when the balance covers the amount, which includes an exact match, so a
            // false result means the member has too few points.
            if (MemAndGuest.TuMember._remain_point >= needTotalPoint)
            {
                return true;
            }
            else
             return false;
        }
    }
}
