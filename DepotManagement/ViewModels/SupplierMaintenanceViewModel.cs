/*
 * Backs a supplier maintenance screen. Refresh loads suppliers (flag "0") into SuppliersList, and
 * the add, edit and stop commands act on a row. Add and edit open the AddSupplier child window
 * modally and pass it the row; only add reloads the list afterwards. Stop sends a copy of the row
 * with its _stop flag flipped through UpdateWSupplier. It then reloads the list on success or
 * shows "操作失败" on failure.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.WWarehouseService;
using Common.Event;
using System.Windows;
using Common;

namespace DepotManagement.ViewModels
{
    /// <summary>
    /// 供应商维护视图模型
    /// </summary>
    public class SupplierMaintenanceViewModel : BaseViewModel
    {
        private ObservableCollection<TWSupplier> _suppliersList;

        public SupplierMaintenanceViewModel()
        {
            Refresh();
        }

        /// <summary>
        /// 初始化变量
        /// </summary>
        public void Refresh()
        {
            // The empty collection is replaced at once by the query result; each assignment raises
            // a change notification.
            SuppliersList = new ObservableCollection<TWSupplier>();
            TWSupplier supplier = new TWSupplier();
            SuppliersList = WareHouseConnect.SearchWSupplier(supplier, "0");
        }

        /// <summary>
        /// 供应商组
        /// </summary>
        public ObservableCollection<TWSupplier> SuppliersList
        {
            get { return _suppliersList; }
            set
            {
                _suppliersList = value;
                this.RaisePropertyChanged("SuppliersList");
            }
        }

        private TWSupplier _addSupplier;
        /// <summary>
        /// 要添加的供应商
        /// </summary>
        public TWSupplier AddSupplier
        {
            get
            {
                // Created lazily, so reads never return null.
                if (_addSupplier == null)
                {
                    _addSupplier = new WSupplier();
                }
                return _addSupplier;
            }
            set
            {
                _addSupplier = value;
                this.RaisePropertyChanged("AddSupplier");
            }
        }

        #region 增 改 停权 按钮事件
        private void ExecAdd(object obj)
        {
            // A command parameter that is not a TWSupplier becomes null, and the window is then
            // opened with null.
            TWSupplier model = obj as TWSupplier;

            DepotManagement.ChildWindow.AddSupplier view = new ChildWindow.AddSupplier(model);
            view.Owner = System.Windows.Application.Current.MainWindow;
            view.ShowDialog();
            // Reloads after the modal window closes, so any supplier it saved appears in the list.
            Refresh();
        }

        private bool CanExec(object obj)
        {
            return true;
        }

        /// <summary>
        /// 添加供应商命令
        /// </summary>
        public DelegateCommand<object> AddCommand
        {
            get { return new DelegateCommand<object>(this.ExecAdd, this.CanExec); }
        }

        /// <summary>
        /// 编辑供应商命令
        /// </summary>
        public ICommand EditCommand
        {
            get
            {
                return new DelegateCommand<TWSupplier>(this.ExcuteEditCommand);
            }
        }
        private void ExcuteEditCommand(TWSupplier obj)
        {

            TWSupplier model = obj;
            DepotManagement.ChildWindow.AddSupplier view = new ChildWindow.AddSupplier(model);
            // Reuses the add window and changes only its header.
            view.Header = "修改供应商";
            view.Owner = System.Windows.Application.Current.MainWindow;
            view.ShowDialog();
        }

        /// <summary>
        /// 停用供应商命令
        /// </summary>
        public ICommand StopCommand
        {
            get
            {
                return new DelegateCommand<TWSupplier>(this.ExcuteStopCommand);
            }
        }
        private void ExcuteStopCommand(TWSupplier obj)
        {
            // Setting AddSupplier also notifies the view of the row being toggled.
            AddSupplier = obj;
            TWSupplier sup = new TWSupplier();
            sup._id = AddSupplier._id;
            // A flag of 1 becomes 0, and any other value, including 0, becomes 1; the other fields
            // are copied so that the update sends the full row.
            if (AddSupplier._stop==1)
            {
                sup = new TWSupplier()
                {
                    _id = AddSupplier._id,
                    _supplier_code = AddSupplier._supplier_code,
                    _supplier_title = AddSupplier._supplier_title,
                    _linkman = AddSupplier._linkman,
                    _tel = AddSupplier._tel,
                    _address = AddSupplier._address,
                    _fax = AddSupplier._fax,
                    _remark = AddSupplier._remark,
                    _stop = 0
                };
            }
            else
            {
                sup = new TWSupplier()
                {
                    _id = AddSupplier._id,
                    _supplier_code = AddSupplier._supplier_code,
                    _supplier_title = AddSupplier._supplier_title,
                    _linkman = AddSupplier._linkman,
                    _tel = AddSupplier._tel,
                    _address = AddSupplier._address,
                    _fax = AddSupplier._fax,
                    _remark = AddSupplier._remark,
                    _stop = 1
                };
            }
            // The row passed in is left unchanged; only the copy goes to the service, and on
            // success the list is fetched again to show the new state.
            var ret = WareHouseConnect.UpdateWSupplier(sup);
            if (!ret)
            {
                CustomShowMessage.ShowMessageEventHandler handler = CustomShowMessage.ShowMessage;
                handler(null, new EventHandlerArgs { Message = "操作失败" });
                return;
            }
            else
            {
                // Empties the bound collection before the reload replaces it.
                SuppliersList.Clear();
                sup = new TWSupplier();
                SuppliersList = WareHouseConnect.SearchWSupplier(sup, "0");
            }
        }

        #endregion
    }
}
