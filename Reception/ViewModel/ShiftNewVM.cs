using System.Linq;
using Common;
using Model.ServiceConnect;

namespace Reception.ViewModel
{
    /// <summary>
    /// 交班(新): 交班汇总与保存同 ShiftVM, 另按系统参数"交班模式"决定显示现金模式还是收银模式
    /// </summary>
    public class ShiftNewVM : ShiftVM
    {
        /// <summary>
        /// 交班模式: 1 现金模式, 其他 收银模式
        /// </summary>
        public int handleMode;

        public ShiftNewVM()
        {
            // If no constant row exists, or its first value does not parse as an integer,
            // handleMode stays 0, so the cashier mode is used.
            var mode = HotelConnect.SearchHSysConstant(new Model.HotelService.THSysConstant { _code = Constants.JBMS }).FirstOrDefault();
            if (mode != null)
            {
                int.TryParse(mode._first_value, out handleMode);
            }
        }
    }
}
