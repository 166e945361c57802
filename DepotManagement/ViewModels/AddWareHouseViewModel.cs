/*
 * Edits a warehouse record in a child window and saves it through
 * WareHouseConnect.UpdateorAddWWarehouse. The constructor copies the given warehouse's property
 * values into a separate TWWarehouse created by the WWareHouse getter, and derives IsTemp from its
 * _temp flag. Saving checks the title, fills a missing code and stop flag, writes IsTemp back as 0
 * or 1 and maps the service's result string to a message. Only a success result closes the window,
 * through the messenger.
 */
using System;
using System.Windows.Input;
using Common;
using Common.Event;
using DepotManagement.ChildWindow;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.WWarehouseService;

namespace DepotManagement.ViewModels
{
    /// <summary>
    /// 新增仓库
    /// </summary>
    public class AddWareHouseViewModel : Common.ViewModelBase.BaseViewModel
    {
        private TWWarehouse _wwarehouse;
        private bool _isTemp;
        public AddWareHouseViewModel(TWWarehouse tw)
        {
            // The target is the instance lazily created by the WWareHouse getter, not the caller's
            // object.
            Common.Utils.DeepCopyHelper.CopyPropertiesValue(tw, WWareHouse);
            // _temp is nullable; only the value 1 turns IsTemp on, and null or any other value
            // leaves it false.
            if (WWareHouse._temp != null)
            {
                if (WWareHouse._temp == 1)
                {
                    IsTemp = true;
                }
            }
        }
        /// <summary>
        /// 仓库
        /// </summary>
        public TWWarehouse WWareHouse
        {
            get { return _wwarehouse ?? (_wwarehouse = new TWWarehouse()); }
            set
            {
                _wwarehouse = value;
                RaisePropertyChanged("WWareHouse");
            }
        }

        /// <summary> 是否临时库
        /// </summary>
        public bool IsTemp
        {
            get
            {
                return _isTemp;
            }
            set
            {
                _isTemp = value;
                RaisePropertyChanged("IsTemp");
            }
        }
        public ICommand CloseCommand
        {
            get
            {
                // Closing sends the same "Close" message to AddWareHouse recipients that a
                // successful save sends.
                return new DelegateCommand(close);
            }
        }
        public void close()
        {
            Messenger.Default.Send<string, AddWareHouse>("Close");
        }/// <summary> 保存命令
         /// </summary>
        public DelegateCommand SaveCommand
        {
            get
            {
                return new DelegateCommand(ExecSave, CanExec);
            }
        }
        private void ExecSave()
        {
            // Only a null title is rejected; an empty string is sent to the service.
            if (WWareHouse._warehouse_title == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = "仓库名称不能为空！",
                });
                return;
            }
            // Uses IsNullOrEmpty, so a code made only of spaces is kept and not replaced by a
            // serial number.
            if (string.IsNullOrEmpty(WWareHouse._warehouse_code))
            {
                WWareHouse._warehouse_code = WareHouseConnect.GetSerialNo(Constants.WCK);
            }
            // A missing stop flag defaults to 0; an existing value is kept.
            if (WWareHouse._stop == null)
            {
                WWareHouse._stop = 0;
            }
            // Convert.ToInt16 maps true to 1 and false to 0, the same encoding the constructor
            // reads back.
            WWareHouse._temp = Convert.ToInt16(IsTemp);
            var str = WareHouseConnect.UpdateorAddWWarehouse(WWareHouse);
            // Result mapping: SUCCESS closes the window, ERROR2 reports a duplicate warehouse,
            // ERROR0 a failed save, "0" a server error. Any other string is shown as received.
            if (str.Equals(Constants.SUCCESS))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = Constants.SUCCESS,
                });
                Messenger.Default.Send<string, AddWareHouse>("Close");

            }
            else if (str.Equals(Constants.ERROR2))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = "该仓库已存在！",
                });
            }
            else if (str.Equals(Constants.ERROR0))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = "保存失败！",
                });
            }
            else if (str.Equals("0"))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = "服务端异常",
                });
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = str.ToString(),
                });
            }
        }
        private bool CanExec()
        {
            return true;
        }
    }
}
