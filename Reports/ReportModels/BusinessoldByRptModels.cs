namespace Reports.ReportModels
{
    /// <summary>
    /// Holds the Old-prefixed fields on their own. It lacks OldCateringfee, OldAliPay and
    /// OldWeChatPay, which BusinessByRptModels has. A copy by property name from this type leaves
    /// those at 0 on the target, and a copy into it drops them. The other names match
    /// BusinessByRptModels exactly, so renaming a member in one type must be repeated in the other
    /// to keep such a copy working. Amounts are float and OldMemberCardNum is int.
    /// </summary>
    public class BusinessoldByRptModels
    {
        //营业收入昨天
        /// <summary>
        ///营业收入
        /// </summary>
        public float OldBusinissHandin { get; set; }
        /// <summary>
        ///房费入账
        /// </summary>
        public float OldRoomRecharge { get; set; }
        /// <summary>
        ///房费入账（全天房）
        /// </summary>
        public float OldRoomAllRecharge { get; set; }
        /// <summary>
        ///房费入账（半天房）
        /// </summary>
        public float OldRoomHalfRecharge { get; set; }
        /// <summary>
        ///小时房
        /// </summary>
        public float OldHourRoom { get; set; }
        /// <summary>
        ///租金优惠
        /// </summary>
        public float OldRentDiscount { get; set; }
        /// <summary>
        ///加床费
        /// </summary>
        public float OldExtraBedFee { get; set; }
        /// <summary>
        ///房内餐厅
        /// </summary>
        public float OldRoomBar { get; set; }
        /// <summary>
        ///小商品
        /// </summary>
        public float OldMiniBar { get; set; }

        /// <summary>
        ///洗衣
        /// </summary>
        public float OldBathroomItem { get; set; }
        /// <summary>
        ///赔偿费
        /// </summary>
        public float OldCompensation { get; set; }
        /// <summary>
        ///会议
        /// </summary>
        public float OldMeeting { get; set; }
        /// <summary>
        ///电话费
        /// </summary>
        public float OldPhone { get; set; }
        /// <summary>
        ///其他
        /// </summary>
        public float OldOthera { get; set; }
        /// <summary>
        ///客账收款
        /// </summary>
        public float OldGuestAccount { get; set; }
        /// <summary>
        ///现金
        /// </summary>
        public float OldCash { get; set; }

        /// <summary>
        ///银行卡
        /// </summary>
        public float OldBankCard { get; set; }

        /// <summary>
        ///支票
        /// </summary>
        public float OldCheck { get; set; }

        /// <summary>
        ///会员卡
        /// </summary>
        public float OldMemberCard { get; set; }
        /// <summary>
        ///挂账
        /// </summary>
        public float OldBill { get; set; }
        /// <summary>
        ///免单
        /// </summary>
        public float OldFreeOrder { get; set; }
        /// <summary>
        ///合同户
        /// </summary>
        public float OldVoucher { get; set; }
        /// <summary>
        ///其他
        /// </summary>
        public float OldOtherb { get; set; }
        /// <summary>
        ///第三方挂账收款
        /// </summary>
        public float OldThirdPartyCollection { get; set; }
        /// <summary>
        ///前台余额
        /// </summary>
        public float OldReceptionBanlance { get; set; }
        /// <summary>
        ///本期账挂
        /// </summary>
        public float OldCurrentPeriod { get; set; }
        /// <summary>
        ///上期余额
        /// </summary>
        public float OldOldBanlance { get; set; }
        /// <summary>
        ///挂账财务对账收取
        /// </summary>
        public float OldFinance { get; set; }
        /// <summary>
        ///会员消费金额
        /// </summary>
        public float OldMemberValue { get; set; }
        /// <summary>
        ///会员现金储值
        /// </summary>
        public float OldCashValue { get; set; }
        /// <summary>
        ///会员刷卡储值
        /// </summary>
        public float OldSwipeValue { get; set; }

        /// <summary>
        ///送金储值
        /// </summary>
        public float OldGivingValue { get; set; }
        /// <summary>
        ///会员储值消费
        /// </summary>
        public float OldMemberSavingComsumption { get; set; }
        /// <summary>
        ///会员数
        /// </summary>
        public int OldMemberCardNum { get; set; }
        /// <summary>
        ///单位预收款
        /// </summary>
        public float OldUnitAdvanceRecption { get; set; }
        /// <summary>
        ///现金
        /// </summary>
        public float OldUCash { get; set; }
        /// <summary>
        ///银行卡
        /// </summary>
        public float OldUBankCard { get; set; }
        /// <summary>
        ///支票
        /// </summary>
        public float OldUCheck { get; set; }
        /// <summary>
        ///划帐转应收款
        /// </summary>
        public float OldTransferReceivable { get; set; }
        /// <summary>
        ///单位客帐
        /// </summary>
        public float OldUnitBill { get; set; }
        /// <summary>
        ///代理公司客帐
        /// </summary>
        public float OldAgencyBill { get; set; }
        /// <summary>
        ///应收款回笼
        /// </summary>
        public float OldReceivableBack { get; set; }
        /// <summary>
        ///现金
        /// </summary>
        public float OldRCarsh { get; set; }
        /// <summary>
        ///银行卡
        /// </summary>
        public float OldRBankCard { get; set; }
        /// <summary>
        ///支票
        /// </summary>
        public float OldRCheck { get; set; }
        /// <summary>
        ///客房统计
        /// </summary>
        public float OldRoomSalesStatistic { get; set; }
        /// <summary>
        ///总房数
        /// </summary>
        public float OldTotalRoom { get; set; }
        /// <summary>
        ///维修房
        /// </summary>
        public float OldRepairRoom { get; set; }
        /// <summary>
        ///可售房
        /// </summary>
        public float OldForSaleRoom { get; set; }
        /// <summary>
        ///已出租
        /// </summary>
        public float OldSoldRoom { get; set; }
        /// <summary>
        ///散客
        /// </summary>
        public float OldFITRoom { get; set; }
        /// <summary>
        ///团队房数
        /// </summary>
        public float OldTeamRoom { get; set; }
        /// <summary>
        ///总入住率
        /// </summary>
        public float OldTRentRate { get; set; }
        /// <summary>
        ///可用房入住率
        /// </summary>
        public float OldARentRate { get; set; }
        /// <summary>
        ///房费收入
        /// </summary>
        public float OldRoomChargeIncome { get; set; }
        /// <summary>
        ///平均房价
        /// </summary>
        public float OldAveRoomCharge { get; set; }
        /// <summary>
        ///平均收益
        /// </summary>
        public float OldAverageYield { get; set; }
        /// <summary>
        ///代理公司佣金
        public float OldAgencyCommission { get; set; }

    }
}
