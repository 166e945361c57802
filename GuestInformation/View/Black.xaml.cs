/*
 * Code-behind for a guest window bound to a BlackViewModel built from the passed guest. Picking a
 * business remark appends its text to the view model's _SelectRemark, and the button saves through
 * UpdateGuestInfo, closing the window only when that returns true.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GuestInformation.ViewModel;
using Model.HotelService;
using Model.UserService;

namespace GuestInformation.View
{
    public partial class Black
    {
        private BlackViewModel _vm;
        public Black(TUGuest tuGuest)
        {
            InitializeComponent();
            _vm = new BlackViewModel();
            _vm.Init(tuGuest);
            DataContext = _vm;
        }

        /// <summary>
        /// 业务备注选择
        /// </summary>
        private void LBox_BusinessRemark_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LBox_BusinessRemark.SelectedItem == null) return;
            var item = LBox_BusinessRemark.SelectedItem as THBusinessRemark;

            //进行过滤
            if (_vm._SelectRemark == null)
            {
                _vm._SelectRemark += item._content + " ";
            }
            else
            {
                // Entries are space-separated with a trailing space, so "A B " splits to A, B and
                // an empty string. Picking A again finds a match and adds nothing, while picking C
                // gives "A B C ".
                var arraySelectRemark = _vm._SelectRemark.Split(' ');
                if (arraySelectRemark.FirstOrDefault(v => v == item._content) == null)
                    _vm._SelectRemark += item._content + " ";
            }
        }

        /// <summary>
        /// 关闭窗口事件
        /// </summary>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            if (_vm.UpdateGuestInfo())
            {
                this.Close();
            }
        }
    }
}
