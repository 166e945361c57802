/*
 * A view model for the back-office home page. It exposes one bindable flag per menu area, and
 * every flag starts true. The constructor sets the display name and then calls HtInit. HtInit
 * reads the version type of the logged-in user's first hotel and switches off each area that this
 * version does not permit.
 */
using Common.ViewModelBase;
using System.Windows.Controls;
using Model.HotelModels;
using Common;

namespace Backstage.ViewModel
{
    /// <summary>
    /// Each property setter raises PropertyChanged under the property's own name.
    /// </summary>
    public class BackGroundHomePageVM : BaseViewModel, System.ComponentModel.INotifyPropertyChanged
    {
        //基础资料
        private bool _Jd = true;
        //房价
        private bool _Fj = true;
        //企业
        private bool _Bz = true;
        //会员
        private bool _Hy = true;

        private bool _Dw = true;
        //资金
        private bool _Zj = true;
        //系统权限管理
        private bool _Xt = true;
        //支付方式
        private bool _Zffs = true;

        //根据后台返回酒店的数据判断该酒店的类型

        public BackGroundHomePageVM()
        {
            DisPlayName = "后台首页";
            // Runs while the object is still being constructed, so HtInit can set the fields
            // directly without raising notifications.
            HtInit();
                
        }

        //基础资料
        public bool Jd
        {
            get
            {
                return this._Jd;
            }

            set
            {
                this._Jd = value;
                this.RaisePropertyChanged("Jd");
            }
        }
        //房价
        public bool Fj
        {
            get
            {
                return this._Fj;
            }
            set
            {
                this._Fj = value;
                this.RaisePropertyChanged("Fj");
            }
        }
        //企业
        public bool Bz
        {
            get
            {
                return this._Bz;
            }
            set
            {
                this._Bz = value;
                this.RaisePropertyChanged("Bz");
            }
        }
        //会员
        public bool Hy
        {
            get
            {
                return this._Hy;
            }
            set
            {
                this._Hy = value;
                this.RaisePropertyChanged("Hy");
            }
        }

       

        public bool Dw
        {
            get
            {
                return this._Dw;
            }
            set
            {
                this._Dw = value;
                this.RaisePropertyChanged("Dw");
            }
        }

        public bool Zj
        {
            get
            {
                return this._Zj;
            }
            set
            {
                this._Zj = value;
                this.RaisePropertyChanged("Zj");
            }
        }

        public bool Xt
        {
            get
            {
                return this._Xt;
            }
            set
            {
                this._Xt = value;
                this.RaisePropertyChanged("Xt");
            }
        }

        //支付方式
        public bool Zffs
        {
            get
            {
                return this._Zffs;
            }
            set
            {
                this._Zffs = value;
                this.RaisePropertyChanged("Zffs");
            }
        }
        private void HtInit()
        {
                // Uses only the first entry of the logged-in user's _hHotels, so that user must
                // have at least one hotel.
                MaleControlByVesersiontype versionMenus = User.VerifyByVersiontype(((Model.HotelService.THUser)Common.User.GetUser())._hHotels[0]._version_type);//验证基础权限

                // Flags are only ever switched off here. _Xt has no matching check, so Xt always
                // stays true.
                if (!versionMenus.JdMenuItems)
                {
                    _Jd = false;
                }

                if (!versionMenus.FjMenuItems)
                {
                    _Fj = false;
                }

                if (!versionMenus.QyMenuItems)
                {
                    _Bz = false;
                }

                if (!versionMenus.HyMenuItems)
                {
                    _Hy = false;
                }

                if (!versionMenus.DwMenuItems)
                {
                    _Dw = false;
                }

                if (!versionMenus.ZjMenuItems)
                {
                    _Zj = false;
                }
                // The payment-method flag follows the ZffsChildItems entry of the version menus.
                if (!versionMenus.ZffsChildItems)
                {
                    _Zffs = false;
                }
        }
    }
}
