/*
 * Exposes the server's per-item amounts of an order account under short names and derives the
 * totals from them. Consumption is room fees plus goods. Receipts are cash, bank card, member
 * card, other receipts and the two mobile payments. The balance is receipts minus consumption
 * minus transferred receivables, and it decides both the label shown and the absolute amount
 * shown.
 */
namespace Model.HotelService
{
    /// <summary>
    /// 订单账务汇总：界面按分项名称读取服务返回的各分项金额
    /// </summary>
    public partial class OrderAccount
    {
        public float Cy { get { return _cy; } set { _cy = value; } }
        public float? Djq { get { return _djq; } set { _djq = value; } }
        public float ExistDeposit { get { return _exist_deposit; } set { _exist_deposit = value; } }
        public float Ff { get { return _ff; } set { _ff = value; } }
        public float Grc { get { return _grc; } set { _grc = value; } }
        public float Groupc { get { return _groupc; } set { _groupc = value; } }
        public float Groupr { get { return _groupr; } set { _groupr = value; } }
        public float Grr { get { return _grr; } set { _grr = value; } }
        public float Hydb { get { return _hydb; } set { _hydb = value; } }
        public float Hyk { get { return _hyk; } set { _hyk = value; } }
        public float? Md { get { return _md; } set { _md = value; } }
        public float? Medi { get { return _medi; } set { _medi = value; } }
        public float Qtsk { get { return _qtsk; } set { _qtsk = value; } }
        public float Sp { get { return _sp; } set { _sp = value; } }
        public float Third { get { return _third; } set { _third = value; } }
        public float? Unit { get { return _unit; } set { _unit = value; } }
        /// <summary>
        /// The two mobile payments are nullable decimals while the other items are floats; WxZfbPay
        /// treats a missing one as zero, and Zsk converts the sum to float.
        /// </summary>
        public decimal? WxPay { get { return _wx_pay; } set { _wx_pay = value; } }
        public float Xj { get { return _xj; } set { _xj = value; } }
        public float Yhk { get { return _yhk; } set { _yhk = value; } }
        public float Ysq { get { return _ysq; } set { _ysq = value; } }
        public float? Zdy { get { return _zdy; } set { _zdy = value; } }
        public decimal? ZfbPay { get { return _zfb_pay; } set { _zfb_pay = value; } }
        public float? Zp { get { return _zp; } set { _zp = value; } }

        /// <summary>总消费：房费 + 商品（含餐饮）</summary>
        public float Zxf { get { return Ff + Sp; } }

        /// <summary>总收款：现金、银行卡、会员卡、其他收款（挂单位/中介/个人入/团队入、免单、支票、代金券、自定义）及支付宝、微信</summary>
        public float Zsk { get { return Xj + Yhk + Hyk + Qtsk + (float)WxZfbPay; } }

        /// <summary>转出的应收：挂个人出、挂团队出、挂第三方</summary>
        public float OtherReceivables { get { return Grc + Groupc + Third; } }

        /// <summary>挂房额：挂到团队主账的房费（挂团队出）</summary>
        public float GFE { get { return Groupc; } }

        /// <summary>支付宝 + 微信</summary>
        public decimal WxZfbPay { get { return ZfbPay.GetValueOrDefault() + WxPay.GetValueOrDefault(); } }

        /// <summary>余额 = 总收款 - 总消费 - 转出应收（正数应退，负数应收）；调用方给定余额时（移账后按原余额加所移金额）用给定的</summary>
        public float? Ye { get { return _givenYe ?? (float)System.Math.Round(Zsk - Zxf - OtherReceivables, 2); } set { _givenYe = value; } }
        /// <summary>
        /// Null means Ye is computed each time it is read, and assigning null again restores the
        /// computed value. Example with no given value: Ff 300, Sp 50, Xj 500 and every other item
        /// 0 give Zxf 350, Zsk 500 and Ye 150.00, so YsYt is 应退 and DisYe is 150.
        /// </summary>
        private float? _givenYe;

        /// <summary>应收/应退（按余额正负）</summary>
        public string YsYt { get { return Ye < 0 ? "应收" : "应退"; } }

        /// <summary>显示的余额（绝对值）</summary>
        public float DisYe { get { return System.Math.Abs(Ye.GetValueOrDefault()); } }
    }
}
