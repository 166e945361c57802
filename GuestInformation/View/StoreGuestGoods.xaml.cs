/*
 * A luggage storage window. The user enters a room number and looks up the guest, either among
 * current orders or in the latest history order for that room. StoreGuestGoodsVM then saves the
 * goods information, and the window closes only on success.
 */
using System.Linq;
using System.Windows;
using Common.Event;
using GuestInformation.ViewModel;
using Model.ServiceConnect;
using Model.UserService;
using Telerik.Windows.Controls;

namespace GuestInformation.View
{
    /// <summary>
    /// 物品寄存：按房号找在住/离店客人，填物品信息后保存
    /// </summary>
    public partial class StoreGuestGoods : RadWindow
    {
        private readonly StoreGuestGoodsVM _vm = new StoreGuestGoodsVM();

        public StoreGuestGoods()
        {
            InitializeComponent();
            _vm.Init();
            DataContext = _vm;
        }

        /// <summary>
        /// 在住客查当前订单；离店客查该房最近的历史订单
        /// </summary>
        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(_vm.RoomNo))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "请输入房间号" });
                return;
            }
            TUOrder order = null;
            // If neither IsLive nor IsLeave is set, no lookup runs and the not-found message is
            // shown.
            if (_vm.IsLive)
            {
                // Takes the first current order that matches the trimmed room number.
                order = UserConnect.SearchUOrder(new TUOrder { _room_no = _vm.RoomNo.Trim() }).FirstOrDefault();
            }
            else if (_vm.IsLeave)
            {
                var history = UserConnect.SearchUHistoryOrder(new TUHistoryOrder { _roomno = _vm.RoomNo.Trim() })
                    .OrderByDescending(h => h._out_time).FirstOrDefault();
                if (history != null)
                {
                    // History fields are copied into a TUOrder so that GetGuestInfo receives the
                    // same shape either way. The check-in number stands in as the order number.
                    order = new TUOrder { _room_no = history._roomno, _name = history._name, _order_no = history._checkinno, _remark = history._remark };
                }
            }
            if (order == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "未找到该房间的客人" });
                return;
            }
            _vm.GetGuestInfo(order);
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            if (_vm.SaveGoodsInfo())
            {
                Close();
            }
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
