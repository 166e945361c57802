/*
 * Both public constructors build an AddPointExchRoomActivityVM, empty or from an existing activity
 * row, and hand it to one private constructor that binds it as DataContext and closes the window
 * on a messenger signal.
 */
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using MarketingManagement.MarketingModel;
using MarketingManagement.ViewModel;

namespace MarketingManagement.ChildWindow
{
    /// <summary>
    /// 新增/编辑积分换房活动
    /// </summary>
    public partial class AddPointExchRoomActivity : Window
    {
        public AddPointExchRoomActivity() : this(new AddPointExchRoomActivityVM())
        {
        }

        public AddPointExchRoomActivity(CTHEventMain eventMain) : this(new AddPointExchRoomActivityVM(eventMain))
        {
        }

        private AddPointExchRoomActivity(AddPointExchRoomActivityVM vm)
        {
            InitializeComponent();
            DataContext = vm;
            // The window is the recipient, and any string "CloseAddPointExchRoomActivity" sent on
            // Messenger.Default closes it.
            Messenger.Default.Register<string>(this, msg =>
            {
                if (msg == "CloseAddPointExchRoomActivity")
                {
                    Close();
                }
            });
        }
    }
}
