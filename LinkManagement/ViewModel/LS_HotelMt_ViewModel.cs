/*
 * Drives the chain-hotel management screen. It keeps the current LinkModel, reloads its hotel list
 * from the service, and opens modal dialogs to add, edit or register a hotel. LinkModel values
 * arrive through the MVVM Light messenger. Refresh rebuilds LinkModel.Hotels and broadcasts the
 * list as an HmsSmsModel message. Each dialog is shown with ShowDialog and followed by Refresh, so
 * the list reflects what the dialog saved. A separate paged query loads members into Page.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Common;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model.HotelModels;
using Model.HotelService;
using Model.LinkModels;

using Model.UserModels;
using Model.UserService;
using Model.ServiceConnect;
using Common.ViewModelBase;

using LinkManagement.ChildWindow;

namespace LinkManagement.ViewModel
{
    /// <summary>
    /// 连锁酒店只用对酒店进行管理
    /// </summary>
    public class LS_HotelMt_ViewModel : BaseViewModel
    {


        private LinkModel _LinkModel = new LinkModel();

        /// <summary>
        /// The container and region manager are static, so each call to the two-argument
        /// constructor replaces the values every instance sees.
        /// </summary>
        static IRegionManager _regionManager;
        private DataPage<MemberAndGuest> _page;

        static IUnityContainer _container;
        public LS_HotelMt_ViewModel(IUnityContainer container, IRegionManager regionManager)
        {
             _container = container;
            _regionManager = regionManager;
            // Any LinkModel sent through Messenger.Default replaces the current one and raises a
            // change notification.
            Messenger.Default.Register<LinkModel>(this, (msg) =>
            {
                LinkModel = msg;
            }
           );

        }
        /// <summary>
        /// Builds an instance without messenger registration and without setting the static
        /// container or region manager.
        /// </summary>
        public LS_HotelMt_ViewModel()
        {


        }
        public LinkModel LinkModel
        {
            get
            {
                return this._LinkModel;
            }
            set
            {
                this._LinkModel = value;
                this.RaisePropertyChanged("LinkModel");
            }
        }
        public DataPage<MemberAndGuest> Page
        {
            get
            {
                if (_page == null)
                {
                    _page = new DataPage<MemberAndGuest>();
                }
                return _page;
            }
            set
            {
                _page = value;
                this.RaisePropertyChanged("Page");
            }
        }

        #region 转化模型



        /// <summary>
        /// 转化
        /// </summary>
        /// <param name="thotels"></param>
        /// <returns></returns>
        public static ObservableCollection<HotelModel> ConvertHotelModel(ObservableCollection<THHotel> thotels)
        {
            // Maps each service hotel to a display model and derives its registration state. No
            // registration code gives 未注册, a code with a use date before today gives 注册过期, and
            // anything else gives 已注册. A use date of yesterday is expired, while today still
            // counts as registered because only the date part of now is compared.
            ObservableCollection<HotelModel> thList = new ObservableCollection<HotelModel>();
            foreach (var item in thotels)
            {
                string regState = string.Empty;
                if (string.IsNullOrEmpty(item._regcode))
                {
                    regState = "未注册";
                }
                else
                {
                    if (item._use_date < DateTime.Now.Date)
                    {
                        regState = "注册过期";
                    }
                    else
                    {
                        regState = "已注册";
                    }
                }
                thList.Add(new HotelModel
                {
                    Hotel_logoField = item._hotel_logo,
                    link_code = item._link_code,
                    hotel_code = item._hotel_code,
                    name = item._name,
                    linkman = item._linkman,
                    tel = item._tel,
                    fax = item._fax,
                    address = item._address,
                    web_addr = item._web_addr,
                    reserve_tel = item._reserve_tel,
                    create_time = item._create_time,
                    remark = item._remark,
                    service_date = item._service_date,
                    qly_hotel_code = item._qlyhotelcode,
                    regcode = item._regcode,
                    version_type = item._version_type,
                    use_date = item._use_date,
                    regestierState = regState,
                    version = item._version
                });

            }
            return thList;

        }
        #endregion

        /// <summary>
        /// 刷新
        /// </summary>
        public void Refresh()
        {
            // Looks up hotels by the current user's link code and session id. User.GetUser() must
            // return a THUser, or the cast throws.
            LinkModel.Hotels = ConvertHotelModel(HotelConnect.SearchHotelsWidthLinkCode(((THUser)User.GetUser())._link_code,Session.GetSession.SessionId()));
            // The new list is broadcast as HmsSmsModel, a different message type from the
            // HmSmsModel that GetIntoHotel sends.
            Messenger.Default.Send<HmsSmsModel>(new HmsSmsModel { models = LinkModel.Hotels });
        }
        #region 客户分页刷新
        public void Refresh(int pageindex, int pagesize)
        {
            // Queries members with an empty TUMember filter, so only paging narrows the result.
            // The returned page replaces Page and notifies bindings.
            PageUtil pageUtil = new PageUtil() { _pageIndex = pageindex, _pagesize = pagesize };

            var tumemberlist = UserConnect.QueryUMemberList(new TUMember(), pageUtil);

            Page = tumemberlist;
        }

        #endregion


        /// <summary>
        /// 新建或编辑一个酒店信息
        /// </summary>
        /// <returns></returns>
        public void AddNewHotels(string hotelcode)
        {
           
            // An empty code opens the dialog in add mode and a real code in edit mode. ShowDialog
            // blocks until the dialog closes, and Refresh then reloads the list whatever the
            // outcome.
            LS_AddHotelInfoWindows aw = new LS_AddHotelInfoWindows(hotelcode);
            aw.ShowDialog();
            Refresh();
        }

        public void ShowRegistered(string hotelcode)
        {

            // Opens the registration dialog modally, then reloads the list after it closes.
            LS_RegisteredWindows aw = new LS_RegisteredWindows(hotelcode);
            aw.ShowDialog();
            Refresh();
        }
        

        /// <summary>
        /// 新建一个酒店信息
        /// </summary>
        /// <returns></returns>
        public ICommand AddNewHotel
        {
            get
            {
                // Each read of this property builds a new DelegateCommand. The parameter is
                // ignored and an empty code is passed, which the add dialog treats as a new hotel.
                return new DelegateCommand<HotelModel>(p =>
                {
                    AddNewHotels(string.Empty);

                });
            }
        }

        /// <summary>
        /// 进入酒店系统
        /// </summary>
        /// <returns></returns>
        public ICommand GetIntoHotel
        {
            get
            {
                // Sends the selected hotel as an HmSmsModel message and does nothing else with it
                // here.
                return new DelegateCommand<HotelModel>(p =>
                {

                    //刷新消息菜单
                    Messenger.Default.Send<HmSmsModel>(new HmSmsModel { Hotel = p });

                });
            }
        }
 
        /// <summary>
        /// 编辑酒店信息
        /// </summary>
        /// <returns></returns>
        public ICommand EditHotelInfo
        {
            get
            {
                // Passes the bound hotel's code; a null parameter throws on p.hotel_code.
                return new DelegateCommand<HotelModel>(p =>
                {
                    AddNewHotels(p.hotel_code);
                });
            }
        }

        public ICommand RegisterHotelInfo
        {
            get
            {
                // Opens the registration dialog for the selected hotel's code, and the list
                // refreshes after it closes.
                return new DelegateCommand<HotelModel>(p =>
                {

                    ShowRegistered(p.hotel_code);

                });
            }
        }

    }
}
