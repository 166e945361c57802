/*
 * Holds the consumption entries for one order and submits them. Two bound lists of Accounts
 * collect the entries, and SaveHandle copies both into one THAccounts array and sends it through
 * HotelConnect.SaveTemporary. On success it passes the order number taken from the reply to
 * PrintMXZD_Temporary. That method reloads the order relation and its balance from the services,
 * builds the bill lines and fills the totals through SetAccountOrderComputeData, then prints a
 * detail bill. The two delete methods adjust the totals on SelectOrders.UOrder before taking an
 * entry out of its list.
 */
using Common.Event;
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
using Telerik.Windows.Controls;
using Common.ViewModelBase;
using Common;

namespace Reception.ViewModel
{
    /// <summary>
    /// Constructed with the order it works on. Every property getter below creates an empty object
    /// or collection on first read, so bound views and the methods here never get null from them.
    /// </summary>
    public class TemporaryVM : BaseViewModel
    {

        #region 字段

        private OrderRelaModel _selectOrders;

        private THAccounts _addHAccounts;
        /// <summary>
        /// Backing field for GoodAccountsList; SaveHandle submits nothing unless this list has at
        /// least one entry.
        /// </summary>
        private ObservableCollection<Accounts> _good_Accountses;
        private Accounts _selectAccounts;
        private ObservableCollection<Accounts> _addAccounts;
        private Accounts _selectAddAccounts;
        #endregion

        #region 属性

        // 订单数据
        public OrderRelaModel SelectOrders
        {
            get
            {
                // Lazy creation: setting the property to null makes the next read return a fresh
                // empty OrderRelaModel rather than null.
                if (_selectOrders == null)
                {
                    _selectOrders = new OrderRelaModel();
                }
                return _selectOrders;
            }
            set
            {
                _selectOrders = value;
                RaisePropertyChanged("SelectOrders");
            }
        }

        // 新加入账目信息
        public THAccounts AddHAccounts
        {
            get
            {
                if (_addHAccounts == null)
                {
                    _addHAccounts = new THAccounts();
                }
                return _addHAccounts;
            }
            set
            {
                _addHAccounts = value;
                RaisePropertyChanged("AddHAccounts");
            }
        }
        // 商品账目信息
        public ObservableCollection<Accounts> GoodAccountsList
        {
            get
            {
                if (_good_Accountses == null)
                {
                    _good_Accountses = new ObservableCollection<Accounts>();
                }
                return _good_Accountses;
            }
            set
            {
                _good_Accountses = value;
                RaisePropertyChanged("GoodAccountsList");
            }
        }

        // 选中商品账目信息
        public Accounts SelectAccounts
        {
            get
            {
                if (_selectAccounts == null) _selectAccounts = new Accounts();
                return _selectAccounts;
            }
            set { _selectAccounts = value; RaisePropertyChanged("SelectAccounts"); }
        }

        // 本次消费账目集合
        public ObservableCollection<Accounts> AddAccountsList
        {
            get
            {
                if (_addAccounts == null) _addAccounts = new ObservableCollection<Accounts>();
                return _addAccounts;
            }
            set { _addAccounts = value; RaisePropertyChanged("AddAccountsList"); }
        }

        // 选中本次消费
        public Accounts SelectAddAccounts
        {
            get
            {
                if (_selectAddAccounts == null) _selectAddAccounts = new Accounts();
                return _selectAddAccounts;
            }
            set { _selectAddAccounts = value; RaisePropertyChanged("SelectAddAccounts"); }
        }

        #endregion
        /// <summary>
        /// The order goes through the setter, so a null argument is stored as null and replaced by
        /// an empty model on first read.
        /// </summary>
        public TemporaryVM(OrderRelaModel orderRelaModel)
        {
            SelectOrders = orderRelaModel;
        }

        /// <summary>
        /// 提交账目操作
        /// </summary>
        /// <returns></returns>
        public bool SaveHandle(string flag)
        {
            // Only GoodAccountsList decides whether anything is submitted; when it is empty,
            // entries in AddAccountsList are not sent either and the user gets the
            // empty-consumption message.
            if (GoodAccountsList.Count > 0)
            {
                // The array is sized for both lists, with AddAccountsList entries first and
                // GoodAccountsList entries after; with 2 and 3 entries it holds 5 and i runs from
                // 0 to 4.
                THAccounts[] tAccountsArray = new THAccounts[AddAccountsList.Count + GoodAccountsList.Count];
                int i = 0;
                THAccounts t;
                // Each entry is copied field by field into a new service object; this loop also
                // copies _room_code, which the second loop does not.
                foreach (var items in AddAccountsList)
                {
                    t = new THAccounts();
                    t._id = items._id;
                    t._archives_no = items._archives_no;
                    t._business_detail = items._business_detail;
                    t._business_type = items._business_type;
                    t._class_no = items._class_no;
                    t._consume_time = items._consume_time;
                    t._create_time = items._create_time;
                    t._creater = items._creater;
                    t._custom_acc_no = items._custom_acc_no;
                    t._no = items._no;
                    t._num = items._num;
                    t._page = items._page;
                    t._payment_method = items._payment_method;
                    t._red = items._red;
                    t._rela_code = items._rela_code;
                    t._money = items._money;
                    t._remark = items._remark;
                    t._room_night_no = items._room_night_no;
                    t._room_no = items._room_no;
                    t._serial_no = items._serial_no;
                    t._voucher_no = items._voucher_no;
                    t._flag = items._flag;
                    t._info = items._info;
                    t._hUnitAccount = items._hUnitAccount;
                    t._hAccounts_paid = items._hAccounts_paid;
                    t._warehousecode = items._warehousecode;
                    t._room_code = items._room_code;
                    tAccountsArray[i] = t;
                    i++;
                }
                foreach (var items in GoodAccountsList)
                {
                    t = new THAccounts();
                    t._id = items._id;
                    t._archives_no = items._archives_no;
                    t._business_detail = items._business_detail;
                    t._business_type = items._business_type;
                    t._class_no = items._class_no;
                    t._consume_time = items._consume_time;
                    t._create_time = items._create_time;
                    t._creater = items._creater;
                    t._custom_acc_no = items._custom_acc_no;
                    t._no = items._no;
                    t._num = items._num;
                    t._page = items._page;
                    t._payment_method = items._payment_method;
                    t._red = items._red;
                    t._rela_code = items._rela_code;
                    t._money = items._money;
                    t._remark = items._remark;
                    t._room_night_no = items._room_night_no;
                    t._room_no = items._room_no;
                    t._serial_no = items._serial_no;
                    t._voucher_no = items._voucher_no;
                    t._flag = items._flag;
                    t._info = items._info;
                    t._hUnitAccount = items._hUnitAccount;
                    t._hAccounts_paid = items._hAccounts_paid;
                    t._warehousecode = items._warehousecode;
                    tAccountsArray[i] = t;
                    i++;
                }
                // 提交账目
                string retMessage = HotelConnect.SaveTemporary(tAccountsArray, flag, new Model.UserService.TUOrderRela());
                // The reply is split on '-', and the part before the first dash is shown to the
                // user whether the save succeeded or not.
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = retMessage.Split('-')[0] });
                if (retMessage.StartsWith(Constants.SUCCESS))
                {
                    // On success, the text between the first and second dash is taken as the order
                    // number; for a reply made of the success text, a dash and A01, this gives
                    // A01.
                    string orderNo = retMessage.Split('-')[1];

                    // 有消费才打印
                    if (tAccountsArray != null && tAccountsArray.Count() > 0)
                    {
                        // Printing runs before true is returned, so an exception thrown while
                        // printing reaches the caller of SaveHandle instead of a result.
                        PrintMXZD_Temporary(orderNo);
                    }

                    return true;
                }
                return false;
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = "空消费不能提交"
                });
                return false;
            }
        }

        /// <summary>
        /// 明细账单打印
        /// </summary>
        public static void PrintMXZD_Temporary(string orderNo)
        {
            // 获取打印数据
            Model.UserService.TUOrderRela result = UserConnect.SearchUOrderRela(new Model.UserService.TUOrderRela()
            {
                _order_no = orderNo
            }).FirstOrDefault();
            // Only the first relation record matching the order number is used; if none comes
            // back, the user is told and nothing is printed.
            if (result == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "获取打印数据失败" });
                return;
            }

            // Hotel data fills the bill header and contact fields, and the user's name goes into
            // both the operator column and the cashier field.
            THHotel hotel = Common.User.GetHotel();
            HUser user = Common.User.GetUser();
            // All relation records that share the found record's _rela_code are fetched so their
            // invoice state can be checked below.
            var list = UserConnect.SearchUOrderRela(new Model.UserService.TUOrderRela()
            {
                _rela_code = result._rela_code
            });

            /*查询结账状态的账单是不是已确认*/
            int count = list.Where(x => x._invoic_state == "2").ToList().Count;
            // When any record in the group has _invoic_state "2", the balance query below is sent
            // with a null _no and only _rela_code set.
            if (count > 0)
            {//如果账单已确认则不打印结账单
                result._order_no = null;
            }

            /* 明细账单打印 */

            List<PrintDocument.PrintModel.BillInfo> BillInfoList = new List<PrintDocument.PrintModel.BillInfo>();
            List<string> RelatedNoList = new List<string>();

            // The result supplies both the account lines in List and the order totals in
            // OrderAccount used below.
            var balanceMode = HotelConnect.SearchHAccountsAndBalance(new THAccounts
            {
                _no = result._order_no,
                _rela_code = result._rela_code
            }, "#");

            #region 设置明细单数据

            // Each returned account becomes one bill line, and its _id is added in the same order
            // to RelatedNoList, which is handed to the print call.
            List<Accounts> balanceList = balanceMode.List.ToList<Accounts>();
            balanceList.ForEach(a =>
            {
                // BusinessDetails and BusinessItem both take _business_detail; _consume_time is
                // read with .Value, so an account without a consume time throws here, and the time
                // prints as year-month-day hour:minute on a 24-hour clock.
                var bill = new PrintDocument.PrintModel.BillInfo
                {

                    BusinessDetails = a._business_detail,
                    BusinessItem = a._business_detail,
                    Count = a._num.ToString(),
                    Money = a._money.ToString(),
                    Operator = user._name,
                    RoomNo = a._room_no,
                    Time = a._consume_time.Value.ToString("yyyy-MM-dd HH:mm")
                };

                BillInfoList.Add(bill); //list集合中数据到BillInfoList里去
                RelatedNoList.Add(a._id.ToString());
            });
            // A fresh AccountsOrder is filled from balanceMode.OrderAccount so its Zxf and Zsk
            // totals can be printed.
            AccountsOrder accountsOrder = new AccountsOrder();
            SetAccountOrderComputeData(balanceMode, accountsOrder);
            #endregion 设置明细单数据

            #region 打印

            // Zxf and Zsk are read with .Value, so a balance missing either total throws before
            // printing. InvoiceNo draws a new serial number from SerialNoConnect on each print,
            // while BillNo is the order number from the save.
            PrintDocument.PrintModel.DetailBillPrintModel DetailBillPrintModel = new PrintDocument.PrintModel.DetailBillPrintModel
            {
                #region 基类

                InvoiceName = "明细账单",
                HotelName = hotel._name,
                ClientName = "非在住客",
                PrintTime = System.DateTime.Now.ToString(),
                InvoiceNo = SerialNoConnect.GetBillNo("MXZD"),

                #endregion

                #region A4对象

                LogoSourceA4 = CommonFun.GetHotelLogo(),
                SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png",

                #endregion

                #region 76对象

                LogoSource76 = CommonFun.GetHotelLogo(),
                QRSource76 = CommonFun.GetHotelQR(),

                #endregion

                Customer = "非在住客",
                BillInfoList = BillInfoList,
                BillNo = orderNo,
                TotalConsumption = accountsOrder.Zxf.Value.ToString(),
                TotalReceipts = accountsOrder.Zsk.Value.ToString(),
                Cashier = user._name,
                BookTel = hotel._reserve_tel,
                Address = hotel._address
            };

            PrintDocument.CommonPrint.Print("MXZD", RelatedNoList, false, DetailBillPrintModel, "0", 0);

            #endregion
        }
        /// <summary>
        /// 赋值给账目主题
        /// </summary>
        /// <param name="balance"></param>
        /// <param name="ao"></param>
        public static void SetAccountOrderComputeData(BalanceMode<Accounts> balance, AccountsOrder ao)
        {
            // Copies the listed totals from balance.OrderAccount onto ao one field at a time. ao
            // must already exist, and any of its fields not listed here keep their earlier values.
            ao.YsYt = balance.OrderAccount.YsYt;
            ao.DisYe = balance.OrderAccount.DisYe;
            ao.Ye = balance.OrderAccount.Ye;
            ao.Ff = balance.OrderAccount.Ff;
            ao.Sp = balance.OrderAccount.Sp;
            ao.Zxf = balance.OrderAccount.Zxf;
            ao.Cy = balance.OrderAccount.Cy;
            ao.Ysq = balance.OrderAccount.Ysq;
            ao.GFE = balance.OrderAccount.GFE;
            ao.Hydb = balance.OrderAccount.Hydb;
            ao.Xj = balance.OrderAccount.Xj;
            ao.Yhk = balance.OrderAccount.Yhk;
            ao.Hyk = balance.OrderAccount.Hyk;
            ao.Qtsk = balance.OrderAccount.Qtsk;
            ao.Zsk = balance.OrderAccount.Zsk;
            ao.ExistDeposit = balance.OrderAccount.ExistDeposit;
            ao.Unit = balance.OrderAccount.Unit;
            ao.Medi = balance.OrderAccount.Medi;
            ao.Grr = balance.OrderAccount.Grr;
            ao.Grc = balance.OrderAccount.Grc;
            ao.Md = balance.OrderAccount.Md;
            // 赋值签单.生日惊喜换券
            ao.Zp = balance.OrderAccount.Zp;
            ao.Djq = balance.OrderAccount.Djq;
            ao.Zdy = balance.OrderAccount.Zdy;
        }

        /// <summary>
        /// Takes an entry out of AddAccountsList and lowers both Zsk and Ye on the order by its
        /// _money; with Zsk 500, Ye 200 and an entry of 100, the order ends with Zsk 400 and Ye
        /// 100.
        /// </summary>
        public void DeleteCommand(Accounts obj)
        {
            SelectAccounts = obj;
            try
            {
                // The totals change before Remove, so an exception here skips the removal and
                // leaves the entry in the list; the catch writes only to the console and shows the
                // user nothing.
                SelectOrders.UOrder.Zsk = SelectOrders.UOrder.Zsk - SelectAccounts._money;
                SelectOrders.UOrder.Ye = SelectOrders.UOrder.Ye - SelectAccounts._money;
                AddAccountsList.Remove(SelectAccounts);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Counterpart for GoodAccountsList: the entry's _money is taken off Zxf and added back to
        /// Ye, so Zxf 300, Ye -300 and an entry of 50 give Zxf 250 and Ye -250.
        /// </summary>
        public void DeleteCommand_mini(Accounts obj)
        {
            SelectAddAccounts = obj;
            try
            {
                // As in DeleteCommand, the totals change first, so an exception skips the removal
                // from GoodAccountsList.
                SelectOrders.UOrder.Zxf = SelectOrders.UOrder.Zxf - SelectAddAccounts._money;
                SelectOrders.UOrder.Ye = SelectOrders.UOrder.Ye + SelectAddAccounts._money;
                // 只需删除当前的账目订单
                GoodAccountsList.Remove(SelectAddAccounts);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
