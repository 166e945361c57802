/*
 * Code-behind for a RadWindow whose only work is loading the content defined in its XAML.
 */
using GrapeCity.ActiveReports.Document;
using System.Windows;
using Telerik.Windows.Controls;
namespace Reports.View
{
    /// <summary>
    /// ChildrenRpt.xaml 的交互逻辑
    /// </summary>
    public partial class ChildrenRpt : RadWindow
    {

        public ChildrenRpt()
        {
            InitializeComponent();
        }
    }
}
