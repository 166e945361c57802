/*
 * Holds one set of totals, one per kind, for DataContract serialization. Each private [DataMember]
 * field is written under its own name, and each property reads or writes it unchanged. The class
 * adds nothing up: whoever fills it sets each total. A new object starts with the float totals at
 * 0 and the nullable ones at null.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Utils
{
    /// <summary>
    /// 订单账务按业务类型的合计（Balance 的汇总部分）
    /// </summary>
    [DataContract]
    public class OrderAccount
    {
        /// <summary>
        /// The first fifteen values are plain float, so they default to 0 and cannot express "not
        /// set"; a float holds about seven significant digits, so 1234567.89 is stored as
        /// 1234567.875.
        /// </summary>
        [DataMember]
        private float _ff;

        [DataMember]
        private float _sp;

        [DataMember]
        private float _cy;

        [DataMember]
        private float _hydb;

        [DataMember]
        private float _hyk;

        [DataMember]
        private float _yhk;

        [DataMember]
        private float _ysq;

        /// <summary>
        /// ExistDeposit is held like the other totals; nothing here subtracts it from any of them
        /// or adds it to any.
        /// </summary>
        [DataMember]
        private float _exist_deposit;

        [DataMember]
        private float _qtsk;

        [DataMember]
        private float _xj;

        [DataMember]
        private float _grc;

        [DataMember]
        private float _grr;

        [DataMember]
        private float _groupc;

        [DataMember]
        private float _groupr;

        [DataMember]
        private float _third;

        /// <summary>
        /// From here on the values are nullable. Unit, Medi, Md, Zp, Djq and Zdy are float?, so
        /// arithmetic with one that is null gives null: Ff + Unit is null when Unit is null, even
        /// if Ff is 300.
        /// </summary>
        [DataMember]
        private float? _unit;

        [DataMember]
        private float? _medi;

        [DataMember]
        private float? _md;

        [DataMember]
        private float? _zp;

        [DataMember]
        private float? _djq;

        [DataMember]
        private float? _zdy;

        /// <summary>
        /// ZfbPay and WxPay are decimal? rather than float. C# has no implicit conversion between
        /// float and decimal, so summing them with the other totals needs an explicit cast, such as
        /// (decimal)Ff + ZfbPay.
        /// </summary>
        [DataMember]
        private decimal? _zfb_pay;

        [DataMember]
        private decimal? _wx_pay;

        /// <summary>房费</summary>
        public float Ff
        {
            get { return _ff; }
            set { _ff = value; }
        }

        /// <summary>商品消费</summary>
        public float Sp
        {
            get { return _sp; }
            set { _sp = value; }
        }

        /// <summary>餐饮</summary>
        public float Cy
        {
            get { return _cy; }
            set { _cy = value; }
        }

        /// <summary>会员担保</summary>
        public float Hydb
        {
            get { return _hydb; }
            set { _hydb = value; }
        }

        /// <summary>会员卡</summary>
        public float Hyk
        {
            get { return _hyk; }
            set { _hyk = value; }
        }

        /// <summary>银行卡</summary>
        public float Yhk
        {
            get { return _yhk; }
            set { _yhk = value; }
        }

        /// <summary>预授权</summary>
        public float Ysq
        {
            get { return _ysq; }
            set { _ysq = value; }
        }

        /// <summary>押金</summary>
        public float ExistDeposit
        {
            get { return _exist_deposit; }
            set { _exist_deposit = value; }
        }

        /// <summary>其他收款</summary>
        public float Qtsk
        {
            get { return _qtsk; }
            set { _qtsk = value; }
        }

        /// <summary>现金</summary>
        public float Xj
        {
            get { return _xj; }
            set { _xj = value; }
        }

        /// <summary>挂账-个人出</summary>
        public float Grc
        {
            get { return _grc; }
            set { _grc = value; }
        }

        /// <summary>挂账-个人入</summary>
        public float Grr
        {
            get { return _grr; }
            set { _grr = value; }
        }

        /// <summary>挂账-团队出</summary>
        public float Groupc
        {
            get { return _groupc; }
            set { _groupc = value; }
        }

        /// <summary>挂账-团队入</summary>
        public float Groupr
        {
            get { return _groupr; }
            set { _groupr = value; }
        }

        /// <summary>挂账-第三方</summary>
        public float Third
        {
            get { return _third; }
            set { _third = value; }
        }

        /// <summary>挂账-单位</summary>
        public float? Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        /// <summary>挂账-中介</summary>
        public float? Medi
        {
            get { return _medi; }
            set { _medi = value; }
        }

        /// <summary>免单</summary>
        public float? Md
        {
            get { return _md; }
            set { _md = value; }
        }

        /// <summary>支票</summary>
        public float? Zp
        {
            get { return _zp; }
            set { _zp = value; }
        }

        /// <summary>代金券</summary>
        public float? Djq
        {
            get { return _djq; }
            set { _djq = value; }
        }

        /// <summary>自定义收款</summary>
        public float? Zdy
        {
            get { return _zdy; }
            set { _zdy = value; }
        }

        /// <summary>支付宝</summary>
        public decimal? ZfbPay
        {
            get { return _zfb_pay; }
            set { _zfb_pay = value; }
        }

        /// <summary>微信</summary>
        public decimal? WxPay
        {
            get { return _wx_pay; }
            set { _wx_pay = value; }
        }
    }
}
