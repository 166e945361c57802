/*
 * Both public constructors create an AddRoomPriceActivityVM, blank for a new activity or built
 * from the CTHEventMain being edited, then share the private constructor that binds it and waits
 * for a close message.
 */
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using MarketingManagement.MarketingModel;
using MarketingManagement.ViewModel;

namespace MarketingManagement.ChildWindow
{
    /// <summary>
    /// 新增/编辑房价活动
    /// </summary>
    public partial class AddRoomPriceActivity : Window
    {
        public AddRoomPriceActivity() : this(new AddRoomPriceActivityVM())
        {
        }

        public AddRoomPriceActivity(CTHEventMain eventMain) : this(new AddRoomPriceActivityVM(eventMain))
        {
        }

        private AddRoomPriceActivity(AddRoomPriceActivityVM vm)
        {
            InitializeComponent();
            DataContext = vm;
            // Sending "CloseAddRoomPriceActivity" through Messenger.Default closes this window.
            Messenger.Default.Register<string>(this, msg =>
            {
                if (msg == "CloseAddRoomPriceActivity")
                {
                    Close();
                }
            });
        }
    }
}
