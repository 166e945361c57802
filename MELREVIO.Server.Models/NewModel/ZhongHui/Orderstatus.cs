/*
 * Members are implicitly numbered from 0 in declared order; NoShow, noshow and NOSHOW are separate
 * members with distinct names.
 */
using System;

namespace MELREVIO.Server.NewModel.ZhongHui
{
    /// <summary>
    /// 众荟（众汇）订单审核时上报的订单状态；名称原样写入上传日志
    /// </summary>
    public enum Orderstatus
    {
        Confirmed,
        Confirmed_Remarks,
        InHouse,
        CheckedOut,
        CheckOut,
        NoShow,
        noshow,
        Cancel,
        已退房,
        Cancelled,
        DAIQUEREN,
        NOSHOW,
        CANCLE
    }
}
