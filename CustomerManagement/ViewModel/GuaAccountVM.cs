/*
 * Loads the unsettled charges of one unit for the account-confirmation window and fills in who
 * each charge belongs to. The two-argument constructor turns the unit name into a code, from the
 * protocol-unit table when type is 1 or from the media table when type is 0, then calls
 * SearchData. SearchData fetches unsettled rows for the current hotel and, for rows linked to an
 * order, sets a team name or the room number and guest name. ConfirmCommand only broadcasts a
 * close message to GuaAccount windows.
 */
using Common;
using Common.Command;
using Common.ViewModelBase;
using CustomerManagement.ChildWindow;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserService;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace CustomerManagement.ViewModel
{
    public class GuaAccountVM : BaseViewModel, INotifyPropertyChanged
    {
        ////构造函数
        public GuaAccountVM(int type)
        {
        }
        /// <summary>
        /// 构造函数 
        /// </summary>
        /// <param name="unitname">单位名称</param>
        /// <param name="type">账务类型</param>
        public GuaAccountVM(string unitname, int type)
        {
            // Stays null when type is neither 0 nor 1; SearchData then runs with a null unit code.
            string archivesNo = null;
            if (type == 1)
            {
                // Single throws unless exactly one protocol unit of this hotel has the given name.
                archivesNo = UserConnect.SearchUProtocolUnitNew(new TUProtocolUnit { _hotel_code = User.GetHotel()._hotel_code, _name = unitname }).Single()._archives_no;
            }
            else if (type == 0)
            {
                // For media units the code comes from _medi_code; Single again requires exactly
                // one match.
                archivesNo = UserConnect.SearchUMediNew(new TUMedi { _hotel_code = User.GetHotel()._hotel_code, _medi_name = unitname }).Single()._medi_code;
            }
            // No date range is passed, so both time bounds are null.
            SearchData(archivesNo, null, null);
        }

        /// <summary>
        /// 查询
        /// </summary>
        public void SearchData(string archivesNo, DateTime? btime, DateTime? endtime)
        {
            UnitInPara para = new UnitInPara();
            para.HotelCode = User.GetHotel()._hotel_code;
            para.StartTime = btime;
            para.EndTime = endtime;
            para.CustomAcc = archivesNo;
            // Replaces the whole collection, which raises the change notification; the loop below
            // then edits the returned rows in place.
            GuaAccountList = HotelConnect.SelectUnitUnSettleAccountList(para);
            foreach (UnitResultPara t in GuaAccountList)
            {
                // Stamps each row with the unit code used for the query.
                t.CustomAcc = archivesNo;
                //如果关联单号不为空
                if (t.RelatedOrderNo != null)
                {
                    TUOrderRela TOR_Arg = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = t.RelatedOrderNo }).FirstOrDefault();
                    // A relation whose _main_mark is "1" marks a team order: the row takes the
                    // team name and keeps its RoomNo. Any other case, including no relation found,
                    // reads the history order and takes its room number and guest name.
                    if (TOR_Arg != null && "1" == TOR_Arg._main_mark)
                    {
                        // Single throws if no team, or more than one, has this relation code.
                        TUTeam team_Arg = UserConnect.SearchUTeam(new TUTeam { _rela_code = t.RelatedOrderNo }).Single();
                        t.Name = team_Arg._team_name;
                    }
                    else
                    {
                        // Looks up the history order whose check-in number equals RelatedOrderNo;
                        // Single requires exactly one match.
                        TUHistoryOrder hisorder = UserConnect.SearchUHistoryOrder(new TUHistoryOrder { _checkinno = t.RelatedOrderNo }).Single();
                        t.RoomNo = hisorder._roomno;
                        t.Name = hisorder._name;
                    }
                }
            }
        }

        private RelayCommand _confirmCommand;
        /// <summary>
        /// 确认命令
        /// </summary>
        public ICommand ConfirmCommand
        {
            // Created on first read and reused afterwards.
            get { return _confirmCommand ?? (_confirmCommand = new RelayCommand(param => this.Confirm())); }
        }

        /// <summary>
        /// 确认结账
        /// </summary>
        public void Confirm()
        {
            // MVVM Light Send with a target type delivers the string "CloseGuaAccount" only to
            // recipients registered as GuaAccount; nothing is settled here.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string, GuaAccount>("CloseGuaAccount");
        }
        /// <summary>
        /// 未结账列表
        /// </summary>
        private ObservableCollection<UnitResultPara> _guaAccountList;
        public ObservableCollection<UnitResultPara> GuaAccountList
        {
            // An empty collection is created on first read so bindings never receive null.
            get { return _guaAccountList ?? (_guaAccountList = new ObservableCollection<UnitResultPara>()); }
            set
            {
                _guaAccountList = value;
                RaisePropertyChanged("GuaAccountList");
            }
        }
        /// <summary>
        /// 所选数据
        /// </summary>
        private UnitResultPara _selectedGuaAccount;
        public UnitResultPara SelectedGuaAccount
        {
            // Returns a new empty UnitResultPara when nothing is selected.
            get { return _selectedGuaAccount ?? (_selectedGuaAccount = new UnitResultPara()); }
            set
            {
                _selectedGuaAccount = value;
                RaisePropertyChanged("SelectedGuaAccount");
            }
        }

        private ObservableCollection<UnitResultPara> _selectedGuaAccountList;
        public ObservableCollection<UnitResultPara> SelectedGuaAccountList
        {
            get { return _selectedGuaAccountList ?? (_selectedGuaAccountList = new ObservableCollection<UnitResultPara>()); }
            set
            {
                _selectedGuaAccountList = value;
                RaisePropertyChanged("SelectedGuaAccountList");
            }
        }

        public ObservableCollection<UnitResultPara> _confirmGuaAccList;
        /// <summary>
        /// 确认是否已结账
        /// </summary>
        public ObservableCollection<UnitResultPara> ConfirmGuaAccList
        {
            get { return _confirmGuaAccList ?? (_confirmGuaAccList = new ObservableCollection<UnitResultPara>()); }
            set
            {
                _confirmGuaAccList = value;
                RaisePropertyChanged("ConfirmGuaAccList");
            }
        }
    }
}
