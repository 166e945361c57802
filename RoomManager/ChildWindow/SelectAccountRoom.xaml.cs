/*
 * Quick-checkout room picker: as the user types in the CoomType combo box, published rooms whose
 * number matches the trimmed text and whose state code is OC or OD are fetched and listed.
 * Confirming loads the room's full state and its order, then opens either the credit-in accounts
 * window or the regular accounts window. init runs at construction and on every text change,
 * rebuilding u_list and the combo items each time. The confirm handler takes the item at index 0,
 * so it depends on init having run for the current text.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using Common.Event;
using Model.RoomService;
using Model.ServiceConnect;
using RoomManager.ViewModel;
using Model;
using Common;
using Model.UserService;

namespace RoomManager.ChildWindow
{
    public partial class SelectAccountRoom : RadWindow
    {
        /// <summary>
        /// Created anew on each confirm and used here only to call RefreshMax on the entity passed
        /// to it.
        /// </summary>
        RoomStateViewModel u_vm;
        public SelectAccountRoom()
        {
            Owner = Application.Current.MainWindow;
            InitializeComponent();
            // Fills and opens the list before the user types, and focus lets typing start
            // filtering at once.
            init(); ;
            CoomType.Focus();
        }
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        private void RadButtonEnter(object sender, RoutedEventArgs e)
        {
            // A blank or whitespace-only entry shows the no-account message and no lookup is made.
            if (!string.IsNullOrEmpty(CoomType.Text.Trim()))
            {
                RoomMinStateModel entity = new RoomMinStateModel();

                // Forces the first listed room, so the room settled is the top match for the typed
                // text, not necessarily one the user highlighted.
                CoomType.SelectedIndex = 0;
                if (CoomType.SelectedValue != null)
                {
                    // Value holds the room code set by init, and it is the only field set on the
                    // entity passed to RefreshMax.
                    ComboxsItem item = CoomType.SelectedValue as ComboxsItem;
                    entity._room_code = item.Value.ToString();
                    u_vm = new RoomStateViewModel(null,null);
                    u_vm.RefreshMax(entity);
                    // The result is read from entity.MaxStateModel; a null _rela_code is treated
                    // as a failed load and stops before the order lookup.
                    if (entity.MaxStateModel._rela_code == null)
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "数据加载错误" });
                        return;
                    }
                    // The order is looked up by the order number on the room state, and only the
                    // first match is used.
                    TUOrder order = UserConnect.SearchUOrder(new TUOrder { _order_no = entity.MaxStateModel._order_no }).FirstOrDefault();
                    if (order == null)
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "数据加载错误" });
                        return;
                    }
                    if (order._order_type == "6")//信用住
                    {
                        // The credit-in window opens with this picker still visible, and the
                        // handler returns without closing it.
                        Reception.AccountsProcessView.CreditInAccountsProcessWindow credit = new Reception.AccountsProcessView.CreditInAccountsProcessWindow(entity.MaxStateModel);
                        credit.ShowDialog();
                        return;
                    }
                    // Hidden, not closed, while the modal accounts window runs, and closed only
                    // after that window returns.
                    this.Visibility = Visibility.Hidden; 
                    Reception.AccountsProcessView.AccountsProcessWindow creditin = new Reception.AccountsProcessView.AccountsProcessWindow(entity.MaxStateModel,1);
                    creditin.ShowDialog();
                    Close();
                    return;
                }
                else
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "没有该房间的账务，不能快速结账" });
                }
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "没有该房间的账务，不能快速结账" });
            }
        }
        /// <summary>
        /// Combo entry pairing the displayed room number with the room code; ToString returns Text
        /// so the box shows the number.
        /// </summary>
        public class ComboxsItem
        {
            public string Text { get; set; }
            public object Value { get; set; }

            public override string ToString()
            {
                return Text;
            }
        }       
        /// <summary>
        /// Holds the full search result from the latest init, before the OC/OD filter is applied.
        /// </summary>
        public TRRoom[] u_list;
        public SelectAccountRoomViewModel _vm;

        #region 加载数据
        private void CoomType_TextChanged(object sender, TextChangedEventArgs e)
        {
            init();
        }

        private void init()
        {
            // An empty box becomes a single space, which is trimmed away below, so the search runs
            // with an empty room number.
            if (string.IsNullOrEmpty(CoomType.Text))
            {
                CoomType.Text = " ";
            }
            string msg = CoomType.Text;
            if (CoomType.Text != null)
            {
                msg = this.CoomType.Text.Trim();
            }
           
            // Trimmed text is the search key, e.g. typing " 80 " searches with "80", and only
            // rooms with _publish set to 1 are requested.
            u_list = RoomConnect.SearchRRoom(new TRRoom { _room_no = msg ,_publish=1});
            

            // Only state codes OC and OD are kept; e.g. results in states OC, VC and OD leave two
            // items.
            var room = from p in u_list
                        where p._room_state_code == "OC" || p._room_state_code == "OD"
                        select p;
            // The list is cleared and rebuilt on every call so it mirrors the latest text.
            CoomType.Items.Clear();

            foreach (TRRoom state in room )
            {
                ComboxsItem item = new ComboxsItem { Text = state._room_no, Value = state._room_code };
                CoomType.Items.Add(item);
            }

            CoomType.IsDropDownOpen = true;
        }
        #endregion
    }
}
