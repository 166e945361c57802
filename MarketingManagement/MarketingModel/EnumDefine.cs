namespace MarketingManagement.MarketingModel
{
    /// <summary>
    /// 客房类型
    /// </summary>
    internal enum CheckInTypeEnums
    {
        /// <summary>
        /// Values start at 1. A new points activity saves 1 here as its check-in type.
        /// </summary>
        全天房 = 1,
        钟点房,
        特殊房
    }

    /// <summary>
    /// 活动类型
    /// </summary>
    internal enum EventTypeEnums
    {
        积分换房活动 = 1,
        房价活动
    }


    /// <summary>
    /// 活动状态
    /// </summary>
    internal enum EventStateEnum
    {
        全部 =0,
        当前生效=1,
        未过期,
        已过期
    }

    /// <summary>
    /// 活动启用状态
    /// </summary>
    internal enum EventEnableEnum
    {
        全部=0,
        启用=1,
        禁用
    }

    /// <summary>
    /// 活动对象
    /// </summary>
    internal enum EventTargetEnum
    {
        /// <summary>
        /// Values count up from 1, so 全部会员 is 4. The activity view model compares against the
        /// literal 4, so keep this order.
        /// </summary>
        指定会员=1,
        指定单位,
        指定中介,
        全部会员,
        全部单位,
        全部中介,
        全部客户
    }

    /// <summary>
    /// 所有客户类型
    /// </summary>
    internal enum CustomerTypeEnum
    {
        会员=1,
        单位,
        中介,
        会员类型
    }
}
