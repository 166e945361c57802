/*
 * Code-behind of the main window. It shows the hotel and operator names from User and listens on
 * the default MVVM Light Messenger for string notifications. A message whose Notification and
 * Content both appear in ReportViews opens that report in ModuleTabs. It reselects the tab if one
 * is already open, or else adds a new ReportTab whose view the Unity container builds.
 */
using System;
using System.Linq;
using System.Windows;
using Common;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Unity;

namespace HotelClient
{
    /// <summary>
    /// 主窗口：左侧模块页签（区域 MainRegion，各模块登记），底部当前酒店与操作员；
    /// 报表中心点开的报表（ReportCenterVM 发出的 NotificationMessage&lt;string&gt;）在区域里另开页签
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly IUnityContainer _container;

        public MainWindow(IUnityContainer container)
        {
            _container = container;
            InitializeComponent();
            TxtHotel.Text = User.GetHotel()._name;
            TxtOperator.Text = "操作员：" + User.GetUser()._name;
            // Passing this as recipient ties the registration to the window.
            Messenger.Default.Register<NotificationMessage<string>>(this, OpenReport);
        }

        /// <summary>
        /// 打开报表页签：已开的选中，未开的由容器创建报表视图
        /// </summary>
        private void OpenReport(NotificationMessage<string> nm)
        {
            Type viewType;
            // A message with an unknown notification or report name is ignored without error.
            if (!ReportViews.OpenReportNotifications.Contains(nm.Notification) || !ReportViews.ByName.TryGetValue(nm.Content, out viewType))
            {
                return;
            }
            // Tabs are matched by ReportName, so each report is open in at most one tab.
            ReportTab tab = ModuleTabs.Items.OfType<ReportTab>().FirstOrDefault(x => x.ReportName == nm.Content);
            if (tab == null)
            {
                // A null name means the default registration for the view type.
                tab = new ReportTab(nm.Content, _container.Resolve(viewType, null));
                ModuleTabs.Items.Add(tab);
            }
            ModuleTabs.SelectedItem = tab;
        }
    }
}
