/*
 * Backs the global parameter screen for linked records. It loads system constants flagged _isLink
 * = 1, optionally limited to one tab, and turns each into an editor view model chosen by its
 * control type, collected in VmCollection for binding. Edits are tracked by listening to each
 * constant's PropertyChanged, and a constant whose _first_value changes is queued once in
 * _thSysConstants. The update command sends that queue in one batch call, clears it on success,
 * and reloads. FifterCommand switches tabs and reloads, replacing both collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

using GlobalParametersSetting.ViewModel;
using Common.ViewModelBase;

using System.Windows.Input;
using Common.Event;
using Common.Command;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Commands;
using System.ComponentModel;
using Model.HotelService;
using Model.ServiceConnect;

namespace LinkManagement.ViewModel
{
    public class LS_GlobalSettingVm : BaseViewModel
    {
        #region 字段

        /// <summary>
        /// UnityContainer
        /// </summary>
        private IUnityContainer _unity;

        /// <summary>
        /// 当前页面标签
        /// </summary>
        private Int32 _parentTab;

        /// <summary>
        /// 更新命令
        /// </summary>
        private RelayCommand _updateCommand;

        /// <summary> 
        /// 对象集合 / 用于页面的绑定 
        /// </summary>
        private ObservableCollection<BaseViewModel> _vmCollection;

        

        #endregion

       

        #region 属性

        public ICommand FifterCommand { get; set; }
        #region THSysConstantsCollection
        /// <summary>
        /// Pending edits: constants whose _first_value changed since the last successful save. A
        /// failed save keeps them, so the next save sends them again.
        /// </summary>
        private List<THSysConstant> _thSysConstants = new List<THSysConstant>();

        #region VmCollection
        private bool _allRadio=true;
        /// <summary>
        /// 对象集合 / 用于页面的绑定 
        /// </summary>
        public ObservableCollection<BaseViewModel> VmCollection
        {
            get
            {
                // Created on first read, so ConvertTemplate can clear and fill it without a null
                // check.
                if (_vmCollection == null)
                {
                    _vmCollection = new ObservableCollection<BaseViewModel>();
                }
                return _vmCollection;
            }
            set
            {
                _vmCollection = value;
                this.RaisePropertyChanged("VmCollection");
            }
        }
        #endregion
        #endregion

        #endregion

        #region 构造

        public LS_GlobalSettingVm(Microsoft.Practices.Unity.IUnityContainer unity)
        {
            _unity = unity;
            this.DisPlayName = "全局参数设置";
            // The command parameter is the tab number as text.
            this.FifterCommand = new DelegateCommand<String>(this.ExcuteFifter);
           
            
            // Must exist before Refresh, which calls Clear on it.
            ThSysConstantsCollection = new ObservableCollection<THSysConstant>();
         
            this.Refresh();
           

        }
        #endregion


        #region 内部函数

        private void ExcuteFifter(String parameter)
        {
            // On text that is not a number, TryParse sets _parentTab to 0 and returns false, so
            // nothing reloads now but the next Refresh queries all tabs. Tab 0 means all tabs:
            // only the _isLink filter is sent. For example, "3" sets _parentTab to 3, and Refresh
            // then asks for _parent_tab "3".
            if (int.TryParse(parameter, out _parentTab))
            {
                if (_parentTab == 0)
                {
                    this.ThSysConstantsCollection.Clear();
                    
                    var thSysConstants = HotelConnect.LS_SearchHSysConstant(
                        new THSysConstant
                        {
                            _isLink = 1
                        });
                    this.ThSysConstantsCollection = thSysConstants;
                    this.ConvertTemplate(ThSysConstantsCollection);
                }
                else
                {
                    this.Refresh();
                }
            }
        }
        #region ThSysConstantsCollection

        /// <summary>
        /// 系统常量信息
        /// </summary>
        public ObservableCollection<THSysConstant> ThSysConstantsCollection { get; set; }
        #endregion 
        /// <summary>
        /// 获得信息集合并转换
        /// </summary>
        public void Refresh()
        {
            this.ThSysConstantsCollection.Clear();
            // Tab 0 sends only _isLink = 1. Any other tab also sends its number as _parent_tab
            // text.
            var thSysConstants = HotelConnect.LS_SearchHSysConstant(
                _parentTab==0?new THSysConstant { _isLink = 1 }:
                new THSysConstant
                {
                    _parent_tab = _parentTab.ToString(),_isLink = 1
                });
            this.ThSysConstantsCollection = thSysConstants;
            this.ConvertTemplate(ThSysConstantsCollection);
          
           
        }

        /// <summary>
        /// 把获得的对象集合转换为模版集合
        /// </summary>
        /// <param name="thSysConstants"></param>
        public void ConvertTemplate(ObservableCollection<THSysConstant> thSysConstants)
        {
            // Reads ThSysConstantsCollection rather than the argument; both callers pass that same
            // collection.
            this.VmCollection.Clear();
            foreach (var thSysConstant in this.ThSysConstantsCollection)
            {
                // Each loaded constant gets this handler so that its edits are queued for saving.
                thSysConstant.PropertyChanged += sysConstant_PropertyChanged;
                // The control type picks the editor: "1" combo box, "2" text box, "3" date/time,
                // "4" colour, and "0" check box except the constant with code M_HYJF. Any other
                // value gets no editor but is still subscribed above.
                if (thSysConstant._control_type == "1")
                {
                    this.VmCollection.Add(new ComBoxVm(thSysConstant));
                }
                else if (thSysConstant._control_type == "2")
                {
                    var vm = new TextBoxVm(thSysConstant); 
                    this.VmCollection.Add(vm);
                }
                else if (thSysConstant._control_type == "3")
                {
                    this.VmCollection.Add(new DateTimeVm(thSysConstant));
                }
                else if (thSysConstant._control_type == "4")
                {
                    this.VmCollection.Add(new ColorVm(thSysConstant));
                }
                else if(thSysConstant._control_type == "0" && thSysConstant._code != "M_HYJF")
                {
                    this.VmCollection.Add(new CheckBoxVm(thSysConstant));
                }
            }
        }

        void sysConstant_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var sysConstant = sender as THSysConstant;
            if (sysConstant == null)
            {
                return;
            }
            switch (e.PropertyName)
            {
                // Only value edits are queued. Contains keeps a single entry per constant even
                // after several edits.
                case "_first_value":
                    if (!_thSysConstants.Contains(sysConstant))
                    {
                        _thSysConstants.Add(sysConstant);
                    }
                    break;
            }

        }

        #endregion

      

        /// <summary> 
        /// 更新命令 
        /// </summary> 
        public ICommand UpdateCommand
        {
            get
            {
                // Created once and cached. CanSave always returns true, so the command is always
                // enabled.
                return _updateCommand ?? (_updateCommand = new RelayCommand(param => this.Update(), param => this.CanSave));
            }
        }
        /// <summary>
        /// 更新数据
        /// </summary>
        private void Update()
        {
            // Copies the pending edits into an array for the batch call.
            var tHSysConstants = new THSysConstant[_thSysConstants.Count];
            _thSysConstants.CopyTo(tHSysConstants);
            bool result = HotelConnect.BatchUpdateHSysConstant(tHSysConstants);
            if (result)
            {
                CustomShowMessage.ShowMessage(null,
                    new EventHandlerArgs { Message = "保存成功"});
                //清空修改记录
                _thSysConstants.Clear();
            }
            // Runs after success or failure and reloads the current tab. After a failure the
            // pending list still holds the unsaved constants.
            this.Refresh();
        }

        public bool AllRadio
        {
            get { return _allRadio; }
            set { _allRadio = value; RaisePropertyChanged("AllRadio"); } 
        }

        #region IsSave
        public bool CanSave
        {
            get
            {
                return true;
            }
        }
        #endregion 

     
    }

}
