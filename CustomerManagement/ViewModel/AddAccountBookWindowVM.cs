/*
 * Drives a window that either creates a new account book or edits an existing one, for a unit
 * (_type 1) or an agency (_type 0). The constructor chosen sets the mode. The type-only
 * constructor leaves _thAccountBook null, so confirm inserts a new book. The book-taking
 * constructor loads the book's current accounts and keeps the book, so confirm updates it. The
 * select command merges newly chosen accounts into the working list and the remove command takes
 * them out, with Money and Count recomputed after each add or remove, and confirm then writes the
 * changes through HotelConnect and closes the window through the Messenger.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Common;
using Common.Command;
using Common.CommonView;
using Common.Event;
using Common.Utils;
using Common.ViewModelBase;
using CustomerManagement.ChildWindow;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;

namespace CustomerManagement.ViewModel
{
    public class AddAccountBookWindowVM : BaseViewModel
    {
        /// <summary>
        /// 单位或者中介类型 1:单位 0:中介
        /// </summary>
        public int _type;

        /// <summary>
        /// 前页选择的一个账套
        /// </summary>
        public THAccountBook _thAccountBook;

        #region ICommand
      

        #region 选择单位
        /// <summary>
        /// Created on first access and reused afterwards, while the other commands build a new
        /// instance on every get.
        /// </summary>
        private RelayCommand _selectUnitCommand;
        /// <summary>
        /// Shown customer name, filled by UnitCom from the customer dialog or by the edit
        /// constructor from the saved book.
        /// </summary>
        private string _unitName;
        private string _name;
        /// <summary>
        /// Working list of every account tied to the book; Money and Count are always derived from
        /// it.
        /// </summary>
        private ObservableCollection<UnitResultPara> _selectedUnSettlementAccountList;
        /// <summary>
        /// Accounts picked in the latest GuaAccount dialog that were not already in the working
        /// list; each select replaces this list rather than appending to it.
        /// </summary>
        private ObservableCollection<UnitResultPara> _selectedUnSettlementNewAccountList;
        /// <summary>
        /// Accounts that belonged to the saved book and were removed in the window; only filled in
        /// edit mode.
        /// </summary>
        private ObservableCollection<UnitResultPara> _removeAccList;
        private UnitResultPara _selectedUnSettlementAccount;
        /// <summary>
        /// Total of the listed accounts as text; confirm parses it with Convert.ToSingle, so null
        /// becomes 0 and non-numeric text throws FormatException.
        /// </summary>
        private string _money;
        private string _count;
        private string _accBookName;
        /// <summary>
        /// True for the new-book constructor and false for the edit constructor.
        /// </summary>
        private bool _isEnable;
        public ICommand SelectUnitCommand
        {
            get
            {
                return _selectUnitCommand ??
                       (_selectUnitCommand = new RelayCommand(param => UnitCom()));
            }
        }


        #endregion

        #region 保存
        public DelegateCommand<object> ConfirmCommand
        {

            get
            {
                // CanExecConfirm always returns true, so the command is always enabled.
                return new DelegateCommand<object>(ExecConfirm, CanExecConfirm);
            }
        }

        /// <summary>
        /// Takes one of three paths: update the existing book, insert a new book when accounts are
        /// listed, or just close. In the update path each failing step shows a message and returns,
        /// so steps already written stay saved and the window stays open.
        /// </summary>
        private void ExecConfirm(object o)
        {

            //右边的账套不为空 则更新并把选择单位的账套换成右边的账套
            if (_thAccountBook!=null)
            {
                // While editing, Creater and SettleMen hold user names and are swapped for the
                // matching user id before saving; First throws if the search finds no user.
                _thAccountBook.Creater = _thAccountBook.Creater == null ? null : WareHouseConnect.SearchHUser(new THUser { _name = _thAccountBook.Creater }).First()._user_id;
                _thAccountBook.SettleMen = _thAccountBook.SettleMen == null ? null : WareHouseConnect.SearchHUser(new THUser { _name = _thAccountBook.SettleMen }).First()._user_id;

                // The book row is rewritten here only when the name changed or accounts were
                // removed; the new-accounts branch below does its own update.
                if (_thAccountBook.AccountBookName != AccBookName ||RemoveAccList.Count>0)
                {
                    _thAccountBook.AccountBookName = AccBookName;
                    // Money "1200.5" is stored as 1200.5f.
                    _thAccountBook.GuaMoeny = Convert.ToSingle(Money);
                    var result = HotelConnect.UpdateHAccountBook(_thAccountBook);
                    if (!result)
                    {
                        CustomShowMessage.ShowMessage(null	,new EventHandlerArgs() {Message = "更新账套失败！"});
                        return;
                    }
                }
                // New accounts are linked to the existing book code first, then the book is
                // updated again because its total changed.
                if (SelectedUnSettlementNewAccountList.Count>0)
                {
                    var result = HotelConnect.UpdateUnitAccBookCode(SelectedUnSettlementNewAccountList.ToArray(),
                                                                    _thAccountBook.AccountBookCode);
                    if (!result)
                    {
                        CustomShowMessage.ShowMessage(null	,new EventHandlerArgs() {Message = "保存账套失败！"});
                        return;
                    }
                    _thAccountBook.GuaMoeny = Convert.ToSingle(Money);
                    var k = HotelConnect.UpdateHAccountBook(_thAccountBook);
                    if (!k)
                    {
                        CustomShowMessage.ShowMessage(null	,new EventHandlerArgs() {Message = "更新账套失败！"});
                        return;
                    }
                }

                // Removed accounts have their book code cleared by passing null; this runs after
                // the book rows were already updated.
                if (RemoveAccList.Count>0)
                {
                    var result = HotelConnect.UpdateHUnitBookCodeToNull(RemoveAccList.ToArray(),null);
                    if (!result)
                    {
                        CustomShowMessage.ShowMessage(null	,new EventHandlerArgs() {Message = "保存账套失败！"});
                        return;
                    }
                }
                // Reached only when every earlier update step succeeded.
                Messenger.Default.Send<string, AddAccountBookWindow>("CloseAddAccountBook");
            }
           
            //右边账套为空 新增账套
            else if (SelectedUnSettlementAccountList.Count > 0)
            {
                var thAccountBook = new THAccountBook();
                // The new book code comes from the serial number service and is reused below to
                // link the listed accounts to this book.
                var currentAccBookNo = SerialNoConnect.GetSerialNo(Constants.ZT);
                thAccountBook.AccountBookCode = currentAccBookNo;
                // The book is keyed to the customer of the first listed account.
                thAccountBook.ArchivesNo = SelectedUnSettlementAccountList.First().CustomAcc;
                thAccountBook.GuaMoeny = Convert.ToSingle(Money);
                thAccountBook.HotelCode = User.GetHotel()._hotel_code;
                thAccountBook.Creater = User.GetUser()._user_id;
                thAccountBook.CreateTime = DateTime.Now;
                thAccountBook.CustomeType = _type;
                thAccountBook.State = "0";
                // A non-null command parameter becomes the book name. Otherwise the name is the
                // unit or agency name plus a 12-digit timestamp made of two-digit year, month,
                // day, hour, minute and second, and Single throws unless exactly one customer
                // matches.
                if (o != null)
                {
                    thAccountBook.AccountBookName = o.ToString();
                }
                else
                {
                    thAccountBook.AccountBookName = _type == 1
                                                        ? UserConnect.SearchUProtocolUnit(new TUProtocolUnit()
                                                                                              {
                                                                                                  _hotel_code =User.GetHotel()._hotel_code,
                                                                                                  _archives_no =thAccountBook.ArchivesNo
                                                                                              }).Single()._name +
                                                          DateTime.Now.ToString("yyMMddHHmmss")
                                                        : UserConnect.SearchUMedi(new TUMedi()
                                                                                      {
                                                                                          _hotel_code =User.GetHotel()._hotel_code,
                                                                                          _medi_code =thAccountBook.ArchivesNo
                                                                                      }).Single()._medi_name +
                                                          DateTime.Now.ToString("yyMMddHHmmss");

                }
                // If the insert fails, the account linking is skipped; unlike the update path, the
                // window closes whether or not saving succeeded.
                var result = HotelConnect.InsertHAccountBook(thAccountBook);
                if (!result)
                {
                    CustomShowMessage.ShowMessage(null	,new EventHandlerArgs() {Message = "保存账套失败！"});
                }
                else
                {
                    var i = HotelConnect.UpdateUnitAccBookCode(SelectedUnSettlementAccountList.ToArray(), currentAccBookNo);
                    if (!i)
                    {
                        CustomShowMessage.ShowMessage(null	,new EventHandlerArgs() {Message = "保存账套失败！"});
                    }
                }
                Messenger.Default.Send<string, AddAccountBookWindow>("CloseAddAccountBook");

            }
            else
            {
                // No existing book and no listed accounts, so there is nothing to save.
                Messenger.Default.Send<string, AddAccountBookWindow>("CloseAddAccountBook");
            }
            
           
           
        }


        private bool CanExecConfirm(object o)
        {
            return true;
        }

        #endregion



        /// <summary>
        /// Opens the customer picker limited to state 2 for units and state 3 for agencies; any
        /// other _type leaves GuestState at its defaults. With single selection the loop leaves
        /// UnitName set to the last returned customer.
        /// </summary>
        private void UnitCom()
        {
            var result = new GuestState();
            if (_type == 1)
            {

                result.State = 2;
                result.StateList.Add(2);
            }
            else if (_type == 0)
            {
                result.State = 3;
                result.StateList.Add(3);
            }
            result.SelectionMode = System.Windows.Controls.SelectionMode.Single;
            var selcustomer = new SelectCustomer(result);
            selcustomer.Owner = Application.Current.MainWindow;
            selcustomer.ShowDialog();
            if (selcustomer._Customer!=null)
            {
                foreach (var customer in selcustomer._Customer)
                {
                    UnitName = customer.CustormerName;
                }
            }
            
        }
        #region 移除账套
        public DelegateCommand<object> RemoveCommand
        {

            get
            {
                return new DelegateCommand<object>(ExecRemove, CanExecRemove);
            }
        }

        /// <summary>
        /// Removes one account from the working list. The cast throws InvalidCastException for any
        /// parameter that is not a UnitResultPara.
        /// </summary>
        private void ExecRemove(object o)
        {
            var unitResultPara = (UnitResultPara) o;
          
            SelectedUnSettlementAccountList.Remove(unitResultPara);
            // An account found in the new list was never saved, so dropping it is enough;
            // otherwise, when editing, it is queued in RemoveAccList so confirm clears its book
            // code.
            if (!SelectedUnSettlementNewAccountList.Remove(unitResultPara) && _thAccountBook != null)
            {
                RemoveAccList.Add(unitResultPara);
            }
            // Accounts of 100 and 50 with the 50 removed give Money "100" and Count "1".
            Money = SelectedUnSettlementAccountList.Sum(b => b.Money).ToString();
            Count = SelectedUnSettlementAccountList.Count.ToString();


        }


        private bool CanExecRemove(object o)
        {
            return true;
        }



        #endregion


        public DelegateCommand<object> SelectAccountCommand
        {
            get
            {
                return new DelegateCommand<object>(ExecSelect, CanExecSelect);
            }
        }

        /// <summary>
        /// Needs the customer name as parameter; an empty name shows a prompt to choose a unit or
        /// agency first.
        /// </summary>
        private void ExecSelect(object o)
        {
            string name = null;
            if ( o!=null )
            {
                name = o.ToString();
            }

            if (!string.IsNullOrEmpty(name))
            {
                // The picker receives the name and _type, and only its checked entries are kept.
                var guaAccount = new GuaAccount(name,_type);
				guaAccount.Owner = Application.Current.MainWindow;
                guaAccount.ShowDialog();
                if (guaAccount.SelectedList != null)
                {
                    SelectedUnSettlementNewAccountList =  guaAccount.SelectedList.Where(b=>b.IsChecked).ToObservableCollection();
                                  
                    //选择的和历史的账  重复移除
                    foreach (var result in SelectedUnSettlementAccountList)
                    {
                        for (int i = 0; i < SelectedUnSettlementNewAccountList.Count;i++ )
                        {
                            var unitResultPara = SelectedUnSettlementNewAccountList[i];
                            if (result.Id == unitResultPara.Id)
                            {
                                SelectedUnSettlementNewAccountList.Remove(unitResultPara);
                                i--;
                            }
                        }
                    }
                    // Union appends the remaining new accounts after the existing ones, keeping
                    // the existing order.
                    SelectedUnSettlementAccountList = SelectedUnSettlementAccountList.Union(SelectedUnSettlementNewAccountList).ToObservableCollection();
                    Money = SelectedUnSettlementAccountList.Sum(b => b.Money).ToString();
                    Count = SelectedUnSettlementAccountList.Count.ToString();
                }
               
            }
            else
            {
                if (_type==1)
                {

                CustomShowMessage.ShowMessage(null	,new EventHandlerArgs() {Message = "请先选择单位！"});
                }
                else
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "请先选择中介！" });
                }

            }
        }

        private bool CanExecSelect(object o)
        {
            return true;
        }

        /// <summary>
        /// Telerik's DelegateCommand rather than the Prism one used by the other commands.
        /// </summary>
        public Telerik.Windows.Controls.DelegateCommand UnitClearCommand
        {
            get
            {
                return new Telerik.Windows.Controls.DelegateCommand(ExecUnitClearCommand, CanExecUnitClearCommand);
            }
        }

        private bool CanExecUnitClearCommand(object obj)
        {
            return true;
        }

        /// <summary>
        /// Resets the chosen customer, the working list and the total; Count and the other lists
        /// keep their values.
        /// </summary>
        private void ExecUnitClearCommand(object obj)
        {
            UnitName = null;
            SelectedUnSettlementAccountList = null;
            Money = null;
        }


        #endregion


        /// <summary>
        /// New-book mode: _thAccountBook stays null and the customer label matches the type.
        /// </summary>
        public AddAccountBookWindowVM(int type)
        {
            _type = type;
            IsEnable = true;
            if (type==1)
            {
                Name = "单位:";
            }
            else
            {
                Name = "中介:";
            }
         
        }

        /// <summary>
        /// Edit mode. It loads the book's accounts by book code, archive number, hotel and a
        /// business type chosen by the type, then fills Money and Count from them.
        /// </summary>
        public AddAccountBookWindowVM(THAccountBook tHAccountBook, int type)
        {
            AccBookName = tHAccountBook.AccountBookName;
            var para = new UnitInPara();
            para.CustomAcc = tHAccountBook.ArchivesNo;
            para.HotelCode = tHAccountBook.HotelCode;
            IsEnable = false;
            if (type==1)
            {
                Name = "单位:";
                // Business type string sent with the unit lookup.
                para.BusinessType = "YW-JS-GZ-DW";
                // Single throws unless exactly one unit matches the book's hotel and archive
                // number.
                UnitName =
                    UserConnect.SearchUProtocolUnit(new TUProtocolUnit()
                                                        {
                                                            _hotel_code =
                                                                tHAccountBook.HotelCode,
                                                            _archives_no =
                                                                tHAccountBook.ArchivesNo
                                                        }).Single()._name;
            }
            else if (type==0)
            {
                Name = "中介:";
                // Business type string sent with the agency lookup.
                para.BusinessType = "YW-JS-GZ-ZJ";
                // Agencies are looked up with SearchUMediNew here, while the new-book name in
                // ExecConfirm uses SearchUMedi.
                UnitName =
                    UserConnect.SearchUMediNew(new TUMedi()
                                                    {
                                                        _hotel_code =
                                                            tHAccountBook.
                                                            HotelCode,
                                                        _medi_code =
                                                            tHAccountBook.
                                                            ArchivesNo
                                                    }).Single()._medi_name;
            }
            para.AccountBookCode = tHAccountBook.AccountBookCode;
            SelectedUnSettlementAccountList = HotelConnect.SelectUnitSettleAccountList(para);


            Money = SelectedUnSettlementAccountList.Sum(b => b.Money).ToString();
            Count = SelectedUnSettlementAccountList.Count().ToString();
            _type = type;
            // Storing the book is what makes ExecConfirm and ExecRemove treat this window as
            // editing.
            _thAccountBook = tHAccountBook;

        }

        public string UnitName
        {
            get { return _unitName; }
            set
            {
                _unitName = value;
                RaisePropertyChanged("UnitName");
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        /// <summary>
        /// The getter never returns null: after a null is set, as the clear command does, the next
        /// read creates an empty collection.
        /// </summary>
        public ObservableCollection<UnitResultPara> SelectedUnSettlementAccountList
        {
            get { return _selectedUnSettlementAccountList ?? (_selectedUnSettlementAccountList = new ObservableCollection<UnitResultPara>()); }
            set
            {
                _selectedUnSettlementAccountList = value;
                RaisePropertyChanged("SelectedUnSettlementAccountList");
            }
        }

        public ObservableCollection<UnitResultPara> SelectedUnSettlementNewAccountList
        {
            get { return _selectedUnSettlementNewAccountList ?? (_selectedUnSettlementNewAccountList = new ObservableCollection<UnitResultPara>()); }
            set
            {
                _selectedUnSettlementNewAccountList = value;
                RaisePropertyChanged("SelectedUnSettlementNewAccountList");
            }
        }

        /// <summary>
        /// 要移除账套的账
        /// </summary>
        public ObservableCollection<UnitResultPara> RemoveAccList
        {
            // Read by ExecConfirm on every path, so the getter creates an empty collection when
            // none exists.
            get { return _removeAccList ?? (_removeAccList = new ObservableCollection<UnitResultPara>()); }
            set
            {
                _removeAccList = value;
                RaisePropertyChanged("RemoveAccList");
            }
        }


        public UnitResultPara SelectedUnSettlementAccount
        {
            // Returns a new empty UnitResultPara when nothing is selected, so bindings never see
            // null.
            get { return _selectedUnSettlementAccount ?? (_selectedUnSettlementAccount = new UnitResultPara()); }
            set
            {
                _selectedUnSettlementAccount = value;
                RaisePropertyChanged("SelectedUnSettlementAccount");
            }
        }

        public string Money
        {
            get { return _money; }
            set
            {
                _money = value;
                RaisePropertyChanged("Money");
            }
        }

        public string Count
        {
            get { return _count; }
            set
            {
                _count = value;
                RaisePropertyChanged("Count");
            }
        }

        public string AccBookName
        {
            get { return _accBookName; }
            set
            {
                _accBookName = value;
                RaisePropertyChanged("AccBookName");
            }
        }

        /// <summary>
        /// Bound state set once by the constructors: true for a new book, false when editing.
        /// </summary>
        public bool IsEnable
        {
            get { return _isEnable;}
            set
            {
                _isEnable = value;
                RaisePropertyChanged("IsEnable");
            }
        }
    }
}
