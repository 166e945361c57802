namespace CustomerManagement
{
    /// <summary>
    /// 结账收款窗口的挂账客户类别（UnitAccountModel._custom_type / TUMedi._custom_type）：
    /// 0 单位（按档案号取预收款）、1 中介（按中介编号取预收款）、2 部门（无 OTA 账号，只收交款）
    /// </summary>
    public enum CustomerType : short
    {
        /// <summary>
        /// The values match the stored _custom_type codes. Renumbering changes how existing records
        /// are read.
        /// </summary>
        Group = 0,
        Person = 1,
        Department = 2
    }
}
