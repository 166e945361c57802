/*
 * Holds the figures for one financial overview: business takings, member and card activity, room
 * statistics and shift handover totals, all as bindable properties. Every setter stores the value
 * first and then calls the inherited RaisePropertyChanged with its own property name, so a
 * listener reading the property during the notification already sees the new value. No setter
 * compares old and new values, so assigning the same value still raises a notification. The class
 * does no computation or validation. Any value is kept as given, including negative amounts.
 */
namespace FinanceManagement.FinanceModel
{
    #region 财务概览
    /// <summary>
    /// @description:财务概览
    /// </summary>
    public class MainPageModel : Common.ViewModelBase.BaseViewModel
    {
        /// <summary>
        /// 营业日，格式"HH:mm"
        /// </summary>
        private string _THTime;
        /// <summary>
        /// Kept as plain text, so the format is not checked. Until it is set, it reads null, as
        /// does every string property here.
        /// </summary>
        public string THTime
        {
            get { return _THTime; }
            set
            {
                _THTime = value; this.RaisePropertyChanged("THTime");
            }
        }
        #region 营业信息
        /// <summary>
        /// 营业上缴
        /// </summary>
        private float _BusinissHandin;
        /// <summary>
        /// Money figures are single-precision floats, so they carry binary rounding: 0.1f is not
        /// exactly one tenth. Any total or display of these values needs its own rounding.
        /// </summary>
        public float BusinissHandin
        {
            get { return _BusinissHandin; }
            set
            {
                _BusinissHandin = value; this.RaisePropertyChanged("BusinissHandin");
            }
        }
        /// <summary>
        /// 房费收入
        /// </summary>
        private float _RoomRecharge;
        public float RoomRecharge
        {
            get { return _RoomRecharge; }
            set
            {
                _RoomRecharge = value; this.RaisePropertyChanged("RoomRecharge");
            }
        }
        /// <summary>
        /// 转应收金额
        /// </summary>
        private float _TransferReceivable;
        /// <summary>
        /// Nothing here keeps ReceivableBack at or below this amount. The outstanding balance,
        /// taken as this value minus ReceivableBack, can therefore be negative. For example, 500
        /// transferred and 320 collected leaves 180.
        /// </summary>
        public float TransferReceivable
        {
            get { return _TransferReceivable; }
            set
            {
                _TransferReceivable = value; this.RaisePropertyChanged("TransferReceivable");
            }
        }
        /// <summary>
        /// 应收收回
        /// </summary>
        private float _ReceivableBack;
        public float ReceivableBack
        {
            get { return _ReceivableBack; }
            set
            {
                _ReceivableBack = value; this.RaisePropertyChanged("ReceivableBack");
            }
        }
        #endregion
        #region 客户信息
        /// <summary>
        /// 会员卡数
        /// </summary>
        private int _MemberCardNum;
        /// <summary>
        /// This is the only integer in the customer block. It reads 0 until it is assigned.
        /// </summary>
        public int MemberCardNum
        {
            get { return _MemberCardNum; }
            set { _MemberCardNum = value; this.RaisePropertyChanged("MemberCardNum"); }
        }
        /// <summary>
        /// 现金刷值
        /// </summary>
        private float _CashValue;
        /// <summary>
        /// Cash top-ups and card top-ups are held apart, so a combined top-up total means adding
        /// CashValue and SwipeValue.
        /// </summary>
        public float CashValue
        {
            get { return _CashValue; }
            set { _CashValue = value; this.RaisePropertyChanged("CashValue"); }
        }
        /// <summary>
        /// 刷卡刷值
        /// </summary>
        private float _SwipeValue;
        public float SwipeValue
        {
            get { return _SwipeValue; }
            set { _SwipeValue = value; this.RaisePropertyChanged("SwipeValue"); }
        }
        /// <summary>
        /// 会员储值消费
        /// </summary>
        private float _MemberSavingComsumption;
        /// <summary>
        /// Stored independently of the top-up figures, with no link checked between money loaded
        /// onto member cards and money spent from them.
        /// </summary>
        public float MemberSavingComsumption
        {
            get { return _MemberSavingComsumption; }
            set
            {
                _MemberSavingComsumption = value; this.RaisePropertyChanged("MemberSavingComsumption");
            }
        }
        #endregion

        #region 客房信息
        /// <summary>
        /// 出房数
        /// </summary>
        private float _SoldRoom;
        /// <summary>
        /// Declared as a float rather than an integer count, so a fractional value such as 0.5 is
        /// stored unchanged.
        /// </summary>
        public float SoldRoom
        {
            get { return _SoldRoom; }
            set { _SoldRoom = value; this.RaisePropertyChanged("SoldRoom"); }
        }
        /// <summary>
        /// 房间出租率
        /// </summary>
        private float _ARentRate;
        /// <summary>
        /// No range is enforced. The code does not fix whether this is a fraction or a percentage,
        /// and a rate above 1 or above 100 is accepted.
        /// </summary>
        public float ARentRate
        {
            get { return _ARentRate; }
            set { _ARentRate = value; this.RaisePropertyChanged("ARentRate"); }
        }
        /// <summary>
        /// 平均房价
        /// </summary>
        private float _AveRoomCharge;
        /// <summary>
        /// Like AverageYield, this is set from outside and not derived here from SoldRoom or
        /// RoomRecharge.
        /// </summary>
        public float AveRoomCharge
        {
            get { return _AveRoomCharge; }
            set { _AveRoomCharge = value; this.RaisePropertyChanged("AveRoomCharge"); }
        }
        /// <summary>
        /// 平均收益
        /// </summary>
        private float _AverageYield;
        public float AverageYield
        {
            get { return _AverageYield; }
            set { _AverageYield = value; this.RaisePropertyChanged("AverageYield"); }
        }
        #endregion

        #region 交班情况
        /// <summary>
        /// 营业时间
        /// </summary>
        private string _BusinessTime;
        public string BusinessTime
        {
            get { return _BusinessTime; }
            set
            {
                _BusinessTime = value; this.RaisePropertyChanged("BusinessTime");
            }
        }
        /// <summary>
        /// 财务交班模式
        /// </summary>
        private string _CMS;
        /// <summary>
        /// Free text. No set of allowed values is checked.
        /// </summary>
        public string CMS
        {
            get { return _CMS; }
            set { _CMS = value; this.RaisePropertyChanged("CMS"); }
        }
        /// <summary>
        /// 交班次数,并非交班人数
        /// </summary>
        private int _JBCount;
        public int JBCount
        {
            get { return _JBCount; }
            set { _JBCount = value; this.RaisePropertyChanged("JBCount"); }
        }
        /// <summary>
        /// 现金
        /// </summary>
        private float? _JBCash;
        /// <summary>
        /// Unlike the other amounts, this is nullable, so null can stand for a missing cash figure
        /// as distinct from 0. In C# arithmetic, a null operand makes the result null, so code that
        /// sums these values must handle null first.
        /// </summary>
        public float? JBCash
        {
            get { return _JBCash; }
            set { _JBCash = value; this.RaisePropertyChanged("JBCash"); }
        }
        /// <summary>
        /// 银行
        /// </summary>
        private float? _JBBank;
        /// <summary>
        /// The same nullable rule as JBCash applies, so a bank figure can be absent independently
        /// of the cash figure.
        /// </summary>
        public float? JBBank
        {
            get { return _JBBank; }
            set { _JBBank = value; this.RaisePropertyChanged("JBBank"); }
        }
        /// <summary>
        /// 商品充值
        /// </summary>
        private float _CommodityRecharge;
        /// <summary>
        /// This sits in the handover region but, like the takings figures, is a non-nullable float
        /// that defaults to 0.
        /// </summary>
        public float CommodityRecharge
        {
            get { return _CommodityRecharge; }
            set
            {
                _CommodityRecharge = value; this.RaisePropertyChanged("CommodityRecharge");
            }
        }
        #endregion
    }
    #endregion
}
