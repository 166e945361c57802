/*
 * Report center entries: two enums sort a report by category and by type, and ReportModel carries
 * its codes, names, icon path data and an icon fill brush.
 */
using System.Windows.Media;

namespace Reception.ViewModel
{
    /// <summary>
    /// 报表分类
    /// </summary>
    public enum RptCategory
    {
        Common,
        Group,
        Store
    }

    /// <summary>
    /// 报表类型
    /// </summary>
    public enum RptType
    {
        Business,
        Shift,
        Analysis,
        Seal,
        Account,
        Member,
        Medi,
        Unit,
        GOODS
    }

    /// <summary>
    /// 报表中心的一项报表
    /// </summary>
    public class ReportModel : Common.ViewModelBase.BaseViewModel
    {
        public RptCategory RptCategory { get; set; }
        public RptType RptType { get; set; }
        public string RdlxName { get; set; }
        public string RptDesc { get; set; }
        public string RptCode { get; set; }
        public string RptName { get; set; }
        public string PathData { get; set; }

        /// <summary>
        /// The icon fill defaults to a fixed RGB blue. Assigning through PathFillBrush raises
        /// change notification so a bound icon repaints, while writing the field directly would
        /// not.
        /// </summary>
        private Brush _pathFillBrush = new SolidColorBrush(Color.FromRgb(0x00, 0x6E, 0xB4));
        public Brush PathFillBrush
        {
            get { return _pathFillBrush; }
            set
            {
                _pathFillBrush = value;
                RaisePropertyChanged("PathFillBrush");
            }
        }
    }
}
