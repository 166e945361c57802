/*
 * Binds a PointExchangRoomVM for the given member and closes when a "Close" string arrives on
 * Messenger.Default.
 */
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using MemberManagement.ViewModel;
using Model.UserModels;

namespace MemberManagement.ChildWindow
{
    /// <summary>
    /// 会员积分兑换房
    /// </summary>
    public partial class PointExchangRoom : Window
    {
        public PointExchangRoom(MemberAndGuest memberAndGuest)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            DataContext = new PointExchangRoomVM(memberAndGuest);
            // Every open instance registered here closes on that same message.
            Messenger.Default.Register<string>(this, msg =>
            {
                if (msg == "Close")
                {
                    Close();
                }
            });
        }
    }
}
