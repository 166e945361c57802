/*
 * Code-behind for a log record view; it only loads its XAML components.
 */
namespace RoomManager
{
    /// <summary>
    /// 操作流水中的一条记录
    /// </summary>
    public partial class CheckInLog
    {
        public CheckInLog()
        {
            InitializeComponent();
        }
    }
}
