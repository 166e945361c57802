/*
 * Clears the loaded collections and drops the guest image. The null-conditional calls make it
 * harmless before loading or when called twice.
 */
namespace Reception.ViewModel
{
    public partial class AccountsProcessVm
    {
        /// <summary>
        /// 窗口关闭时释放已载入的账务数据
        /// </summary>
        public void Dispose()
        {
            _accountsOrdersList?.Clear();
            _thAccounts?.Clear();
            _thAccountsYe?.Clear();
            _SelectedAccountsItems?.Clear();
            _tuOrdersList?.Clear();
            guestImage = null;
        }
    }
}
