/*
 * Builds the list of rooms that a checkout dialog offers for selection. Init queries every order
 * sharing the selected order's relation code, fetches each order's account balance, copies the
 * totals onto a row, and decides whether that row can be selected. For group mark "1" the rows are
 * then relabelled with a single balanced or unbalanced status, computed by GetUnionRoomBalance
 * over all orders of that relation code. The OK command hands the chosen rows to the window and
 * then sends a close message; Cancel only sends the close message.
 */
using Common;
using Common.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Reception.ViewModel
{
    public class CheckOutChooseViewModel : BaseViewModel
    {
        /// <summary>
        /// 窗体对象
        /// </summary>
       private AccountsProcessView.CheckOutChooseWindow Wnd;

        /// <summary>
        /// 主单标识
        /// </summary>
        private string groupMark;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="AccountsOrders"></param>
        /// <param name="wnd"></param>
        public CheckOutChooseViewModel(AccountsOrder AccountsOrders, AccountsProcessView.CheckOutChooseWindow wnd)
        {
            _accountsOrders = AccountsOrders;
            Wnd = wnd;
            Init();
        }
        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            //获取当前团队的所有房间
            ObservableCollection<AccountsOrder> accOrders = UserConnect.QueryUOrder(new TUOrder { _rela_code = _accountsOrders.RelaCode, _in_state1 = "3", _in_state2 = "#"});
            // Each returned order becomes one row. The rows are appended to the collection created
            // in the field initializer.
            foreach (AccountsOrder accOrder in accOrders)
            {
                CheckOutRoomModel temp = new CheckOutRoomModel();
                temp.AccOrder = accOrder;
                temp.RoomNo = accOrder._room_no;
                temp.Name = accOrder._name;
                temp.RoomManageInfo = accOrder._room_manage_remark;//锁定状态
               
                // Copies only the keys that are not blank, so any missing key is left out of the
                // account search.
                THAccounts tHAccounts = new THAccounts();
                if (!string.IsNullOrWhiteSpace(accOrder._order_no))
                {
                    tHAccounts._no = accOrder._order_no;
                }
                if (!string.IsNullOrWhiteSpace(accOrder.RelaCode))
                {
                    tHAccounts._rela_code = accOrder.RelaCode;
                }
                if (!string.IsNullOrWhiteSpace(accOrder.CustomAccNo))
                {
                    tHAccounts._custom_acc_no = accOrder.CustomAccNo;
                }
                BalanceMode<Accounts> tempAccounts = new BalanceMode<Accounts>();
                // The outer order's GroupMark selects "#" or "$" as the search mode. It also
                // records that choice in groupMark, which stays null if the query returned no
                // orders, so the step after the loop is skipped.
                if (_accountsOrders.GroupMark == "1")
                {
                    //班结外加走客查找账务表中的账单
                    groupMark = "1";
                    tempAccounts = HotelConnect.SearchHAccountsAndBalance(tHAccounts, "#");
                }
                else
                {
                    //退房查找账务表中的账单
                    groupMark = "2";
                    tempAccounts = HotelConnect.SearchHAccountsAndBalance(tHAccounts, "$");
                }
                //计算有应有退，余额，返佣，服务费，餐饮次，预算外，长途电话费, 各种收款
                temp.AccOrder.YsYt = tempAccounts.OrderAccount.YsYt;
                temp.AccOrder.DisYe = tempAccounts.OrderAccount.DisYe;
                temp.AccOrder.Ye = tempAccounts.OrderAccount.Ye;
                temp.AccOrder.Ff = tempAccounts.OrderAccount.Ff;
                temp.AccOrder.Sp = tempAccounts.OrderAccount.Sp;
                temp.AccOrder.Zxf = tempAccounts.OrderAccount.Zxf;
                temp.AccOrder.Cy = tempAccounts.OrderAccount.Cy;
                temp.AccOrder.Ysq = tempAccounts.OrderAccount.Ysq;
                temp.AccOrder.GFE = tempAccounts.OrderAccount.GFE;
                temp.AccOrder.Hydb = tempAccounts.OrderAccount.Hydb;
                temp.AccOrder.Xj = tempAccounts.OrderAccount.Xj;
                temp.AccOrder.Yhk = tempAccounts.OrderAccount.Yhk;
                temp.AccOrder.Hyk = tempAccounts.OrderAccount.Hyk;
                temp.AccOrder.Qtsk = tempAccounts.OrderAccount.Qtsk;
                temp.AccOrder.Zsk = tempAccounts.OrderAccount.Zsk;
                temp.AccOrder.ExistDeposit = tempAccounts.OrderAccount.ExistDeposit;
                temp.AccOrder.Totalys = tempAccounts.OrderAccount.OtherReceivables;
                // A zero DisYe gives "0"; otherwise the text is YsYt + DisYe. For example, YsYt 30
                // and DisYe -30 give "0", while 50 and 20 give "70".
                temp.BalanceNum = tempAccounts.OrderAccount.DisYe == 0 ? "0" : tempAccounts.OrderAccount.YsYt + tempAccounts.OrderAccount.DisYe + "";
                // With mark "1", only rows that have no room-manage remark can be selected. With
                // mark "2", the row must also have a BalanceNum of exactly "0".
                if (groupMark == "1")
                {
                    //散客

                    if (string.IsNullOrWhiteSpace(temp.RoomManageInfo))
                    {
                        temp.CanSelected = true;
                    }
                    else
                    {
                        temp.CanSelected = false;
                    }
                }
                else if (groupMark == "2")
                {
                    //团队

                    if (string.IsNullOrWhiteSpace(temp.RoomManageInfo) && temp.BalanceNum == "0")
                    {
                        temp.CanSelected = true;
                    }
                    else
                    {
                        temp.CanSelected = false;
                    }
                }
                CheckOutRoomModelList.Add(temp);
            }
            // Runs after the loop and overwrites every BalanceNum with one shared label.
            // CanSelected for mark "1" was already decided without looking at the balance.
            if (groupMark == "1")
            {
                //统一团房账务状态
                float unionBalance = GetUnionRoomBalance(_accountsOrders.RelaCode);
                // Compares exactly with 0; this works because GetUnionRoomBalance rounds to two
                // decimals.
                if (unionBalance == 0)
                {
                    CheckOutRoomModelList.ToList().ForEach(x =>
                      {
                          x.BalanceNum = "账务已平";
                      });
                }
                else
                {
                    CheckOutRoomModelList.ToList().ForEach(x =>
                    {
                        x.BalanceNum = "账务未平";
                    });
                }
            }
        }

        /// <summary>
        /// 查询团房账务状态
        /// </summary>
        /// <param name="relaCode"></param>
        /// <returns></returns>
        private float GetUnionRoomBalance(string relaCode)
        {
            // Adds up Zsk - Zxf - Totalys over all orders of the relation code, rounding to two
            // decimals after each row. For example, rows 1000/800/200 and 500/450/0 give 0 + 50 =
            // 50, so the rooms are marked unbalanced.
            float unionBalance = 0F;
            ObservableCollection<CheckOutRoomModel> CheckOutRoomListTemp=new ObservableCollection<CheckOutRoomModel>();
            //获取当前团队的所有房间
            ObservableCollection<AccountsOrder> accOrders = UserConnect.QueryUOrder(new TUOrder { _rela_code = _accountsOrders.RelaCode });
            foreach (AccountsOrder accOrder in accOrders)
            {
                CheckOutRoomModel temp = new CheckOutRoomModel();
                temp.AccOrder = accOrder;
                temp.RoomNo = accOrder._room_no;
                temp.Name = accOrder._name;
                temp.RoomManageInfo = accOrder._room_manage_remark;//锁定状态

                THAccounts tHAccounts = new THAccounts();
                if (!string.IsNullOrWhiteSpace(accOrder._order_no))
                {
                    tHAccounts._no = accOrder._order_no;
                }
                if (!string.IsNullOrWhiteSpace(accOrder.RelaCode))
                {
                    tHAccounts._rela_code = accOrder.RelaCode;
                }
                if (!string.IsNullOrWhiteSpace(accOrder.CustomAccNo))
                {
                    tHAccounts._custom_acc_no = accOrder.CustomAccNo;
                }
                BalanceMode<Accounts> tempAccounts = new BalanceMode<Accounts>();
                if (_accountsOrders.GroupMark == "1")
                {
                    //班结外加走客查找账务表中的账单
                    groupMark = "1";
                    tempAccounts = HotelConnect.SearchHAccountsAndBalance(tHAccounts, "#");
                }
                else
                {
                    //退房查找账务表中的账单
                    groupMark = "2";
                    tempAccounts = HotelConnect.SearchHAccountsAndBalance(tHAccounts, "$");
                }
                //计算有应有退，余额，返佣，服务费，餐饮次，预算外，长途电话费, 各种收款
                temp.AccOrder.YsYt = tempAccounts.OrderAccount.YsYt;
                temp.AccOrder.DisYe = tempAccounts.OrderAccount.DisYe;
                temp.AccOrder.Ye = tempAccounts.OrderAccount.Ye;
                temp.AccOrder.Ff = tempAccounts.OrderAccount.Ff;
                temp.AccOrder.Sp = tempAccounts.OrderAccount.Sp;
                temp.AccOrder.Zxf = tempAccounts.OrderAccount.Zxf;
                temp.AccOrder.Cy = tempAccounts.OrderAccount.Cy;
                temp.AccOrder.Ysq = tempAccounts.OrderAccount.Ysq;
                temp.AccOrder.GFE = tempAccounts.OrderAccount.GFE;
                temp.AccOrder.Hydb = tempAccounts.OrderAccount.Hydb;
                temp.AccOrder.Xj = tempAccounts.OrderAccount.Xj;
                temp.AccOrder.Yhk = tempAccounts.OrderAccount.Yhk;
                temp.AccOrder.Hyk = tempAccounts.OrderAccount.Hyk;
                temp.AccOrder.Qtsk = tempAccounts.OrderAccount.Qtsk;
                temp.AccOrder.Zsk = tempAccounts.OrderAccount.Zsk;
                temp.AccOrder.ExistDeposit = tempAccounts.OrderAccount.ExistDeposit;
                temp.AccOrder.Totalys = tempAccounts.OrderAccount.OtherReceivables;
                temp.BalanceNum = tempAccounts.OrderAccount.DisYe == 0 ? "0" : tempAccounts.OrderAccount.YsYt + tempAccounts.OrderAccount.DisYe + "";

                CheckOutRoomListTemp.Add(temp);
            }
            CheckOutRoomListTemp.ToList().ForEach(x =>
              {
                  // Reads .Value on Zsk, Zxf and Totalys, so each of these must be non-null after
                  // the copy above.
                  unionBalance = (float)Math.Round(Convert.ToDouble(x.AccOrder.Zsk.Value - x.AccOrder.Zxf.Value - x.AccOrder.Totalys.Value) + unionBalance, 2);
              });

            return unionBalance;
        }


        #region 属性
        /// <summary>
        /// Starts as an empty instance; the constructor replaces it before Init runs.
        /// </summary>
        private AccountsOrder _accountsOrders = new AccountsOrder();

        private ObservableCollection<CheckOutRoomModel> _CheckOutRoomModelList = new ObservableCollection<CheckOutRoomModel>();
        /// <summary> 当前团队的房间列表 </summary>
        public ObservableCollection<CheckOutRoomModel> CheckOutRoomModelList
        {
            get
            {
                return _CheckOutRoomModelList;
            }
            set
            {
                _CheckOutRoomModelList = value;
                this.RaisePropertyChanged("CheckOutRoomModelList");
            }
        }

        private bool _OkIsEnabled = true;
        /// <summary> 确定按钮是否可用 </summary>
        public bool OkIsEnabled
        {
            get
            {
                return _OkIsEnabled;
            }
            set
            {
                _OkIsEnabled = value;
                this.RaisePropertyChanged("OkIsEnabled");
            }
        }
        #endregion

        #region 命令
        public DelegateCommand<ObservableCollection<object>> OkCommand
        {
            // Each read creates a new command instance. Nothing is cached, and CanExecOk always
            // allows execution.
            get { return new DelegateCommand<ObservableCollection<object>>(ExecOk, CanExecOk); }
        }
        /// <summary>
        /// 确认
        /// </summary>
        /// <param name="oo"></param>
        private void ExecOk(ObservableCollection<object> oo)
        {
            List<CheckOutRoomModel> ccModelList = new List<CheckOutRoomModel>();
            // Uses an as-cast, so any selected item that is not a CheckOutRoomModel goes into the
            // list as null.
            foreach (object cvm in oo)
            {
                CheckOutRoomModel ccModel = cvm as CheckOutRoomModel;
                ccModelList.Add(ccModel);
            }
            // ResultList is set before the close message is sent, so the window already holds the
            // selection when it handles the close.
            Wnd.ResultList = ccModelList;
            Messenger.Default.Send<GalaSoft.MvvmLight.Messaging.NotificationMessage, AccountsProcessView.CheckOutChooseWindow>
                (new GalaSoft.MvvmLight.Messaging.NotificationMessage("关闭CheckOutChooseWindow"));
        }

        /// <summary>
        /// 确认判断
        /// </summary>
        /// <param name="oo"></param>
        /// <returns></returns>
        private bool CanExecOk(ObservableCollection<object> oo)
        {
            return true;
        }

        public DelegateCommand CancelCommand
        {
            get { return new DelegateCommand(ExecCancel, CanExecCancel); }
        }
        /// <summary>
        /// 取消
        /// </summary>
        private void ExecCancel()
        {
            // Sends the same close message as OK but leaves ResultList unset, so the caller can
            // tell a cancel apart from a confirm.
            Messenger.Default.Send<GalaSoft.MvvmLight.Messaging.NotificationMessage, AccountsProcessView.CheckOutChooseWindow>
                (new GalaSoft.MvvmLight.Messaging.NotificationMessage("关闭CheckOutChooseWindow"));
        }
        /// <summary>
        /// 取消判断
        /// </summary>
        /// <returns></returns>
        private bool CanExecCancel()
        {
            return true;
        }
        #endregion
    }
}
