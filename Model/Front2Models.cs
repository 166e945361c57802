/*
 * Adds client-side members to generated service types. TUGuest gains a shallow copy that drops its
 * subscribers, and the array extension applies that copy guest by guest through System.Linq.
 * THShift gains aliases that read and write contract fields, plus four screen totals that notify
 * through SetProperty. UnitAccountModel and RoomMaxStateModel gain extra ModelsBase-backed
 * columns.
 */
using System.Linq;

namespace Model.UserService
{
    public partial class TUGuest
    {
        /// <summary>
        /// 客人资料的副本（同房客人资料未填时照抄首位客人；同住人窗口编辑前的快照）：字段逐个复制，不带原对象的订阅者
        /// </summary>
        public TUGuest Copy()
        {
            // MemberwiseClone copies field by field, so nested objects and arrays inside the guest
            // are shared with the original. Editing one of those through the copy also changes the
            // original.
            var copy = (TUGuest)MemberwiseClone();
            // Without this line, the clone would keep the original's PropertyChanged handlers, and
            // the original's listeners would be notified of edits made on the copy.
            copy.PropertyChanged = null;
            return copy;
        }
    }

    public static class TUGuestArrays
    {
        /// <summary>
        /// 客人数组的副本：每位客人各自复制（TUGuest.Copy）
        /// </summary>
        public static TUGuest[] Copy(this TUGuest[] guests)
        {
            // A null array gives null, and null entries stay null. Order and length are kept, so
            // [a, null] becomes [copy of a, null].
            return guests == null ? null : guests.Select(g => g == null ? null : g.Copy()).ToArray();
        }
    }
}

namespace Model.HotelService
{
    public partial class THShift
    {
        // 交班汇总界面用的名称：服务端实体的支付宝、微信分项（_acc_ali_pay…）
        public float? _acc_alipay { get { return _acc_ali_pay; } set { _acc_ali_pay = value; } }
        public float? _acc_wxinpay { get { return _acc_wxin_pay; } set { _acc_wxin_pay = value; } }
        public float? _cash_alipay { get { return _cash_ali_pay; } set { _cash_ali_pay = value; } }
        public float? _cash_wxinpay { get { return _cash_wxin_pay; } set { _cash_wxin_pay = value; } }

        // 交班汇总界面算出的合计（不入契约）：应收/实收的收入合计与抵扣合计
        public float? _y_shift_total { get { return _yShiftTotal; } set { SetProperty(ref _yShiftTotal, value); } }
        public float? _y_shift_deduction { get { return _yShiftDeduction; } set { SetProperty(ref _yShiftDeduction, value); } }
        public float? _s_shift_total { get { return _sShiftTotal; } set { SetProperty(ref _sShiftTotal, value); } }
        public float? _s_shift_deduction { get { return _sShiftDeduction; } set { SetProperty(ref _sShiftDeduction, value); } }
        private float? _yShiftTotal, _yShiftDeduction, _sShiftTotal, _sShiftDeduction;
    }
}

namespace Model.HotelModels
{
    public partial class UnitAccountModel
    {
        // 中介/单位剩余挂账额度：挂账额度 - 未结算挂账（TUMediMap 的 gzsyed、dwgzsyed 列）
        public decimal? _gzsyed { get { return Get<decimal?>(); } set { Set(value); } }
        /// <summary>
        /// Both limits come from the same row-filling path as the other UnitAccountModel columns.
        /// For example, column dwgzsyed lands in _dwgzsyed.
        /// </summary>
        public decimal? _dwgzsyed { get { return Get<decimal?>(); } set { Set(value); } }
    }
}

namespace Model
{
    public partial class RoomMaxStateModel
    {
        // 房间在住详情的房态（TRRoomMap.SelectRoomOrderInfo 的 room_state_code 列）
        public string _room_state_code { get { return Get<string>(); } set { Set(value); } }
    }
}
