/*
 * Client-side models for the marketing module: CTHEventMain wraps an event row for the activity
 * list, and the other classes hold activity targets, home-page business figures and activity
 * names. Every property stores its value through ModelsBase Get and Set rather than in fields of
 * these classes.
 */
using Model;
using Model.HotelService;

namespace MarketingManagement.MarketingModel
{
    /// <summary>
    /// 活动列表行：包装活动主表，列表显示用
    /// </summary>
    public class CTHEventMain : ModelsBase
    {
        /// <summary>
        /// The only constructor takes the row, so every CTHEventMain starts out holding one; the
        /// setter can still replace it later.
        /// </summary>
        public CTHEventMain(THEventMain eventMain)
        {
            EventMain = eventMain;
        }

        public THEventMain EventMain { get { return Get<THEventMain>(); } set { Set(value); } }
    }

    /// <summary>
    /// 活动对象（会员类型/单位/中介）
    /// </summary>
    public class MarketingCustomerModel : ModelsBase
    {
        public long? Id { get { return Get<long?>(); } set { Set(value); } }
        /// <summary>
        /// CustomerType, CustomerCode and CustormerName are free strings; nothing here checks them
        /// against the target kinds in the summary.
        /// </summary>
        public string CustomerType { get { return Get<string>(); } set { Set(value); } }
        public string CustomerCode { get { return Get<string>(); } set { Set(value); } }
        public string CustormerName { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>
    /// 营销首页的营业数据
    /// </summary>
    public class MarketingMainModel : ModelsBase
    {
        /// <summary>
        /// BusinessTime and THTime are strings, so they hold text ready for display and are not
        /// parsed or compared as dates here.
        /// </summary>
        public string BusinessTime { get { return Get<string>(); } set { Set(value); } }
        public string THTime { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// MemberCardNum and the properties ending in Count are int; every other figure in this
        /// class is float.
        /// </summary>
        public int MemberCardNum { get { return Get<int>(); } set { Set(value); } }
        public float CashValue { get { return Get<float>(); } set { Set(value); } }
        public float SwipeValue { get { return Get<float>(); } set { Set(value); } }
        public float MemberSavingComsumption { get { return Get<float>(); } set { Set(value); } }
        public float SoldRoom { get { return Get<float>(); } set { Set(value); } }
        public float ARentRate { get { return Get<float>(); } set { Set(value); } }
        public float AveRoomCharge { get { return Get<float>(); } set { Set(value); } }
        public float AverageYield { get { return Get<float>(); } set { Set(value); } }
        public float HYConsum { get { return Get<float>(); } set { Set(value); } }
        public float DWConsum { get { return Get<float>(); } set { Set(value); } }
        public float ZJConsum { get { return Get<float>(); } set { Set(value); } }
        public float SKConsum { get { return Get<float>(); } set { Set(value); } }
        /// <summary>
        /// From here on the reservation figures come in pairs of an int count and a float value:
        /// ReserverSumCount with ReserverSumRoom, ReserverRoomCount with ReserverRoom, then the
        /// WXin, QN and Ali pairs.
        /// </summary>
        public int ReserverSumCount { get { return Get<int>(); } set { Set(value); } }
        public float ReserverSumRoom { get { return Get<float>(); } set { Set(value); } }
        public int ReserverRoomCount { get { return Get<int>(); } set { Set(value); } }
        public float ReserverRoom { get { return Get<float>(); } set { Set(value); } }
        public int WXinReserverRoomCount { get { return Get<int>(); } set { Set(value); } }
        public float WXinReserverRoom { get { return Get<float>(); } set { Set(value); } }
        public int QNReserverRoomCount { get { return Get<int>(); } set { Set(value); } }
        public float QNReserverRoom { get { return Get<float>(); } set { Set(value); } }
        public int AliReserverRoomCount { get { return Get<int>(); } set { Set(value); } }
        public float AliReserverRoom { get { return Get<float>(); } set { Set(value); } }
    }

    /// <summary>
    /// 营销首页的活动名
    /// </summary>
    public class MarketingActivityModel : ModelsBase
    {
        public string YXName { get { return Get<string>(); } set { Set(value); } }
    }
}
