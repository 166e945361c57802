/*
 * Reports whether the system constant M_DSFHY is switched on, using the shared lookup in
 * HousekeepSetControl.
 */
namespace Common.Control
{
    /// <summary>
    /// 第三方会员：系统常量 M_DSFHY 开启时会员由第三方系统管理（收款不走本系统会员卡）
    /// </summary>
    public static class ThirdMember
    {
        public const string ThirdMemberCode = "M_DSFHY";

        public static bool SetThirdMember()
        {
            return HousekeepSetControl.IsOn(ThirdMemberCode);
        }
    }
}
