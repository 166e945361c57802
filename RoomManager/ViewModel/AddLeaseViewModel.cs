/*
 * View model behind an add/edit form for a lease item: bound properties hold the title, lease
 * price, compensation price and remark, and SaveCommand runs Save. Save validates with
 * CheckAllInputData and builds a TULeaseManger whose _spell is derived from the title. It then
 * sets either a new serial code, when IsAddFlag is true, or the existing _id, and sends the entity
 * through RoomConnect. A result equal to ERROR0 or ERROR2 is shown and ends the save. Any other
 * result shows SUCCESS and raises OnNotfityViewEvent. The caller must set IsAddFlag before Save to
 * choose between add and edit.
 */
using System;
using System.ComponentModel;
using System.Text;
using Microsoft.Practices.Unity;
using System.Windows.Input;
using Common.Command;
using Common.ViewModelBase;
using Common.Event;
using Common;
using Model.ServiceConnect;
using Model;
using Model.RoomService;
using Common.Utils;

namespace RoomManager.ViewModel
{
    public class AddLeaseViewModel : BaseViewModel, INotifyPropertyChanged
    {
        private IUnityContainer _unity;

        //根据类型，生成对应的添加或者编辑对象
        public AddLeaseViewModel(IUnityContainer unity)
        {
            _unity = unity;
        }

        private RelayCommand _savecommand;
        public ICommand SaveCommand
        {
            get
            {
                // Created on first access and reused afterwards; the command parameter is ignored.
                if (_savecommand == null)
                {
                    _savecommand = new RelayCommand(param =>
                    {
                        Save();
                    });
                }
                return _savecommand;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        public void Save()
        {
            //判断数据是否合法
            string msg = CheckAllInputData();
            // Any non-blank validation message is shown and nothing is sent to the service.
            if (!string.IsNullOrWhiteSpace(msg))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = msg });
                return;
            }
            GetPingyin pinyin = new GetPingyin();
            // _spell is computed from _title at save time, so it always matches the title being
            // saved.
            TULeaseManger entity = new TULeaseManger()
            {
                _title = _title, 
                _spell=pinyin.Convert(_title,false),
                _lease_price = _lease_price,
                _inde_price = _inde_price,
                _remark=_remark
            };
            //如果是添加
            if (IsAddFlag)
            {
                // A new item gets a code from the serial generator keyed by Constants.UZLWP, and
                // _id stays unset.
                entity._items_code = WareHouseConnect.GetSerialNo(Constants.UZLWP);
            }
            else//编辑
            {
                // An edit sends the existing _id and no new code.
                entity._id = _id;
            }

            string rst = RoomConnect.UpdateorAddULeaseManger(entity);

            if (rst.Equals(Constants.ERROR0))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ERROR0 });
                return;
            }
            else if (rst.Equals(Constants.ERROR2))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ERROR2 });
                return;
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.SUCCESS });
                // Raised only after success, so the view is not notified when the service returns
                // ERROR0 or ERROR2.
                OnNotfityViewEvent(null);
            }
        }

        /// <summary>
        /// Checks run in order: title not blank, lease price above 0, compensation price not below
        /// 0, remark not blank. The method returns the message of the first rule that fails, or an
        /// empty string when all rules pass. A null price passes, because comparing null with a
        /// number is false. For example, with title "A", remark "x" and a null lease price the
        /// result is empty, while a lease price of 0 returns the lease price message. A
        /// compensation price of 0 is allowed.
        /// </summary>
        public string CheckAllInputData()
        {
            string msg = string.Empty;

            if (string.IsNullOrWhiteSpace(_title))
            {
                msg = "物品名称为空";
            }
            else if (_lease_price <= 0f && _lease_price != null)
            {
                msg = "租赁价格不能小于或等于0";
            }
            else if (_inde_price < 0f && _inde_price != null)
            {
                msg = "赔偿价格不能小于0";
            }
            else if (string.IsNullOrWhiteSpace(_remark))
            {
                msg = "备注为空";
            }
            return msg;
        }
       
        private bool _isaddflag;
        /// <summary>
        /// 是否是添加
        /// </summary>
        public bool IsAddFlag
        {
            get { return _isaddflag; }
            set
            {
                _isaddflag = value;
                RaisePropertyChanged("IsAddFlag");
            }
        }

        private long? _idField;

        private float? _inde_priceField;

        private string _items_codeField;

        private float? _lease_priceField;

        private string _remarkField;

        private string _titleField;

        /// <summary>
        /// Each property stores its value and raises PropertyChanged with its own name; setters do
        /// not check the value, so bad input is caught only when Save validates.
        /// </summary>
        public long? _id
        {
            get
            {
                return this._idField;
            }
            set
            {
                this._idField = value;
                this.RaisePropertyChanged("_id");
            }
        }

        public float? _inde_price
        {
            get
            {
                return this._inde_priceField;
            }
            set
            {
                this._inde_priceField = value;
                this.RaisePropertyChanged("_inde_price");
            }
        }

        public string _items_code
        {
            get
            {
                return this._items_codeField;
            }
            set
            {
                this._items_codeField = value;
                this.RaisePropertyChanged("_items_code");
            }
        }

        public float? _lease_price
        {
            get
            {
                return this._lease_priceField;
            }
            set
            {
                this._lease_priceField = value;
                this.RaisePropertyChanged("_lease_price");
            }
        }

        public string _remark
        {
            get
            {
                return this._remarkField;
            }
            set
            {
                this._remarkField = value;
                this.RaisePropertyChanged("_remark");
            }
        }

        public string _title
        {
            get
            {
                return this._titleField;
            }
            set
            {
                this._titleField = value;
                this.RaisePropertyChanged("_title");
            }
        }
    }
}
