using Common.ViewModelBase;
using Model.HotelService;

namespace GlobalParametersSetting.ViewModel
{
    /// <summary>
    /// 全局参数模版：一个系统常量，按其控件类型（_control_type）显示
    /// </summary>
    public abstract class SysConstantVm : BaseViewModel
    {
        /// <summary>
        /// sysConstant must not be null. Its _name becomes the display name.
        /// </summary>
        protected SysConstantVm(THSysConstant sysConstant)
        {
            SysConstant = sysConstant;
            DisPlayName = sysConstant._name;
        }

        /// <summary>
        /// 绑定的系统常量（修改 _first_value 即记入待保存列表）
        /// </summary>
        public THSysConstant SysConstant { get; private set; }
    }

    /// <summary>下拉框参数（_control_type = "1"）</summary>
    public class ComBoxVm : SysConstantVm
    {
        public ComBoxVm(THSysConstant sysConstant) : base(sysConstant) { }
    }

    /// <summary>文本框参数（_control_type = "2"）</summary>
    public class TextBoxVm : SysConstantVm
    {
        public TextBoxVm(THSysConstant sysConstant) : base(sysConstant) { }
    }

    /// <summary>日期时间参数（_control_type = "3"）</summary>
    public class DateTimeVm : SysConstantVm
    {
        public DateTimeVm(THSysConstant sysConstant) : base(sysConstant) { }
    }

    /// <summary>颜色参数（_control_type = "4"）</summary>
    public class ColorVm : SysConstantVm
    {
        public ColorVm(THSysConstant sysConstant) : base(sysConstant) { }
    }

    /// <summary>开关参数（_control_type = "0"）</summary>
    public class CheckBoxVm : SysConstantVm
    {
        public CheckBoxVm(THSysConstant sysConstant) : base(sysConstant) { }

        /// <summary>勾选即 "1"，不勾即 "0"</summary>
        public bool IsChecked
        {
            // Any value other than "1", including null, reads as unchecked.
            get { return SysConstant._first_value == "1"; }
            // Writing stores only "1" or "0".
            set { SysConstant._first_value = value ? "1" : "0"; }
        }
    }
}
