/*
 * Code-behind that creates its own OTAAccountPrcessVm and sets it as the DataContext, so the
 * markup's bindings resolve against that view model. It declares two click handlers and a
 * tab-selection handler for the markup, none of which contain any statements.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using CustomerManagement.ViewModel;
using Model.HotelService;
using CustomerManagement.ChildWindow;
using Common;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;
using Common.Control;

namespace CustomerManagement.View
{
    public partial class OTAAccountPrcessView : UserControl
    {
        OTAAccountPrcessVm _VM;
        public OTAAccountPrcessView()
        {
            InitializeComponent();
            // The view model is built here rather than injected, so each instance of this view
            // holds separate state.
            _VM = new OTAAccountPrcessVm();
            this.DataContext = _VM;
        }

        private void AccountClearing_Click(object sender, RoutedEventArgs e)
        {
        }

        private void Beforehand_Click(object sender, RoutedEventArgs e)
        {
        }

        //选项卡切换事件
        private void RadTabControl_SelectionChanged(object sender, Telerik.Windows.Controls.RadSelectionChangedEventArgs e)
        {
        }

    }
}
