/*
 * Dialog for picking a shift row from ParentGridView; on confirm it stores the row's _no in
 * shiftNo and raises ReturnSelectClass so the caller can read it.
 */
using Model.HotelService;
using Model.ServiceConnect;
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Reports.View
{
    /// <summary>
    /// SelectClass.xaml 的交互逻辑
    /// </summary>
    public partial class SelectClass : RadWindow
    {
        public event EventHandler ReturnSelectClass;
        protected virtual void OnReturnSelect()
        {
            // Copying to a local stops a handler removed after the null check from causing a null
            // call.
            EventHandler handle = ReturnSelectClass;
            if (handle != null)
            {
                handle(this, EventArgs.Empty);
            }
        }

        private SelectClassVm selectClassViewMode;
        public string shiftNo = "";

        public SelectClass()
        {
            InitializeComponent();
            selectClassViewMode = new SelectClassVm();
            this.DataContext = selectClassViewMode;
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            selectClassViewMode.ThShiftSelected = ParentGridView.SelectedItem as THShift;
            if (selectClassViewMode.ThShiftSelected != null)
            {
                shiftNo = selectClassViewMode.ThShiftSelected._no;
            }
            // Raised even with no row selected, leaving shiftNo unchanged, and before Close so
            // listeners can still read it.
            OnReturnSelect();//触发事件
            Close();
        }
    }
}
