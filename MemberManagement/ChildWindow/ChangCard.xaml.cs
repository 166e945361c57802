/*
 * Init passes the member to ChangCardViewModel before showing; OK runs the card change, stores the
 * result in _isRef for the caller and closes only on success, leaving the window open to retry
 * otherwise.
 */
using System.Windows;
using MemberManagement.ViewModel;
using Model.UserModels;

namespace MemberManagement.ChildWindow
{
    /// <summary>
    /// 会员换卡
    /// </summary>
    public partial class ChangCard : Window
    {
        private readonly ChangCardViewModel _vm = new ChangCardViewModel();
        public bool _isRef;

        public ChangCard()
        {
            InitializeComponent();
            DataContext = _vm;
        }

        public void Init(MemberAndGuest memberAndGuest)
        {
            _vm.MemberAndGuest = memberAndGuest;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            _isRef = _vm.UpdateChangedCard();
            if (_isRef)
            {
                Close();
            }
        }
    }
}
