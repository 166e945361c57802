/*
 * Keeps a checklist of settlement items under two parent codes, plus a separate list of selected
 * settlements. Refresh wraps each queried settlement in a THSettilementExpand and ticks those
 * whose code is already in SelectSysTypeObc. CheckCommand toggles a settlement in or out of that
 * list and updates CanOk, and Save rebuilds the list from the ticked rows.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Commands;
using Common;
using Model;
using Model.ServiceConnect;
using Model.HotelModels;
using Model.HotelService;
using System.Linq; 

namespace CheckIn.ViewModel
{
    public class SelectMaleViewModel:BaseViewModel
    {
        #region 定义变量
            
        private ObservableCollection<THSettilementExpand> _sysConstantsObc;
        private ObservableCollection<THSettlement> _selectSysTypeObc;
        private bool _canOk;
        #endregion

        #region 属性

        public SelectMaleViewModel()
        {
            
        }

        public void Refresh()
        {
            //查询数据
             var settlementList = HotelConnect.SearchHSettlement(new THSettlement() { _parent_code = "'" + Constants.YYXM_SR_FF + "','" + Constants.YYXM_SR_XF + "'" });
             // Items are appended without clearing SysConstantsObc, so each further call adds
             // another full set.
             foreach (var thSettlement in settlementList)
             {
                 THSettilementExpand sys = new THSettilementExpand();
                 sys.ThSettlement = thSettlement;
                 if (SelectSysTypeObc.Any())
                 {
                     // Pre-selection matches by _code, so a selected settlement counts even when
                     // it is a different object from the one just queried.
                     var sct = SelectSysTypeObc.Where(x => x._code == thSettlement._code);
                     if (sct.Any())
                     {
                         sys.IsChecked = true;
                     }
                     else
                     {
                         sys.IsChecked = false;
                     }
                 }
                 else
                 {
                     sys.IsChecked = false;
                 }
                 SysConstantsObc.Add(sys);
             }
        }
        /// <summary>
        /// The resulting selection depends only on each row's IsChecked flag, replacing whatever
        /// CheckHandle toggles left in the list.
        /// </summary>
        public void Save()
        {
            //保存数据
            SelectSysTypeObc.Clear();
            foreach (var thSys in SysConstantsObc)
            {
                if (thSys.IsChecked)
                {
                    SelectSysTypeObc.Add(thSys.ThSettlement);
                }
            }
        }

        public ObservableCollection<THSettilementExpand> SysConstantsObc
        {
            get { return _sysConstantsObc ?? (_sysConstantsObc = new ObservableCollection<THSettilementExpand>()); }
            set { _sysConstantsObc = value;
            RaisePropertyChanged("SysConstantsObc");
            }
        }

        public ObservableCollection<THSettlement> SelectSysTypeObc
        {
            get { return _selectSysTypeObc ?? (_selectSysTypeObc=new ObservableCollection<THSettlement>()); }
            set { _selectSysTypeObc = value;
            RaisePropertyChanged("SelectSysTypeObc");
            }
        }

        public bool CanOk
        {
            get { return _canOk; }
            set { _canOk = value;
            RaisePropertyChanged("CanOk");
            }
        }

        public ICommand CheckCommand
        {
            get
            {
                // Each read builds a new command instance.
                return new DelegateCommand<THSettilementExpand>(CheckHandle);
            }
        }
        private void CheckHandle(THSettilementExpand thSys)
        {
            // Membership is tested with the list's own equality for THSettlement, whereas Refresh
            // compares _code.
            if (!SelectSysTypeObc.Contains(thSys.ThSettlement))
            {
                SelectSysTypeObc.Add(thSys.ThSettlement);
            }
            else
            {
                SelectSysTypeObc.Remove(thSys.ThSettlement);
            }
            // OK is enabled only while at least one settlement is selected.
            CanOk = SelectSysTypeObc.Any();
        }
        #endregion
    }
}
