/*
 * A shift picker window: confirming reads the grid's selected shift, stores its number in shiftNo,
 * raises ReturnSelectClass so a listener can read shiftNo, and then closes.
 */
using Model.HotelService;
using System;
using System.Windows;
using Telerik.Windows.Controls;

namespace Reception.Bussiness
{
    /// <summary>
    /// 选择班次窗体
    /// </summary>
    public partial class SelectClass : RadWindow
    {
        /// <summary>
        /// 员工班次
        /// </summary>
        public string shiftNo = "";
        #region 事件
        /// <summary>
        /// 返回选择的值
        /// </summary>
        public event EventHandler ReturnSelectClass;

        #region 公开方法

        /// <summary>
        /// Called when [return select].
        /// </summary>
        protected virtual void OnReturnSelect()
        {
            // Copying to a local keeps the handler from becoming null between the check and the
            // call.
            EventHandler handler = ReturnSelectClass;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        #endregion
        #endregion
        private ViewModel.SelectClassVm selectClassViewMode;
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectClass"/> class.
        /// </summary>
        public SelectClass()
        {
            InitializeComponent();
            selectClassViewMode = new ViewModel.SelectClassVm();
            this.DataContext = selectClassViewMode;
        }
        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            selectClassViewMode.ThShiftSelected = ParentGridView.SelectedItem as THShift;
            // With nothing selected, shiftNo keeps its earlier value and the event below still
            // fires.
            if (selectClassViewMode.ThShiftSelected!=null)
            {
                shiftNo = selectClassViewMode.ThShiftSelected._no;
            }
            // Raised before Close, so listeners read shiftNo while the window is still open.
            OnReturnSelect();
            this.Close();
        }
    }
}
