namespace Common.Constant
{
    /// <summary>
    /// 仓库单据类型常量（仓库管理 005）
    /// </summary>
    public static class TypeConstant
    {
        /// <summary>
        /// 报损报溢单类型（TWLossOverflow._voucher_type）：服务端 1 报损（出库）、2 报溢（入库）
        /// </summary>
        public enum LossorOverType
        {
            Loss = 1,
            Over = 2
        }
    }

    /// <summary>
    /// 报损报溢单类型（TWLossOverflow._voucher_type）：溢出 1（出库）、溢入 2（入库）；入库即溢入
    /// </summary>
    public enum VoucherTypeEm
    {
        溢出 = 1,
        溢入 = 2,
        /// <summary>
        /// 入库 shares the value 2 with 溢入. Converting 2 back to a name may yield either one.
        /// </summary>
        入库 = 2
    }
}
