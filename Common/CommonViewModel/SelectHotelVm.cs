/*
 * Backs a paged hotel picker. Refresh copies SearchText into the query hotel as its name, fetches
 * one page of hotels, and keeps the page state the service hands back in Page. The constructor and
 * SearchCommand load the first page at the default size, and PageChangedCommand loads whichever
 * page index the pager passes. ConfirmCommand closes the SelectHotel window and leaves SelectHotel
 * as it is. CancleCommand first resets SelectHotel to an empty hotel, then closes the window.
 */
using System.ComponentModel;
using System.Windows.Input;
using Common.Command;
using Common.CommonView;
using Common.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using System.Collections.ObjectModel;


namespace Common.CommonViewModel
{
    public class SelectHotelVm : BaseViewModel, INotifyPropertyChanged
    {
        #region  成员变量
        /// <summary>
        /// Query object reused by every search; Refresh overwrites its name each time.
        /// </summary>
        private THHotel THotel = new THHotel();
        #endregion

        public SelectHotelVm()
        {
            Refresh(THotel, new PageUtil()
            {
                _pageIndex = Constants.PageIndex,
                _pagesize = Constants.Pagesize
            });
        }
        /// <summary>
        /// The parameter hides the THotel field, and every caller in this class passes that field.
        /// _PageUtil is passed by ref, so whatever the service writes into it ends up in Page.
        /// </summary>
        public void Refresh(THHotel THotel,PageUtil _PageUtil)
        {
            THotel._name = SearchText;
            // The old collection is cleared and then replaced by the service result, which raises
            // HotelObc's change notification.
            HotelObc.Clear();
            HotelObc = HotelConnect.SearchHHotelPage(THotel, ref _PageUtil);
            Page = _PageUtil;
        }
        #region  查询
        private ICommand _SearchCommand;

        public ICommand SearchCommand
        {
            get
            {
                return _SearchCommand ?? (_SearchCommand = new RelayCommand(param => this.SearchCom()));
            }
        }
        /// <summary>
        /// 查询
        /// </summary>
        private void SearchCom()
        {
            Refresh(THotel, new PageUtil()
            {
                _pageIndex = Constants.PageIndex,
                _pagesize = Constants.Pagesize
            });
        }
        #endregion

        #region  确定
        private ICommand _ConfirmCommand;

        public ICommand ConfirmCommand
        {
            get
            {
                return _ConfirmCommand ?? (_ConfirmCommand = new RelayCommand(param => ConfirmCom()));
            }
        }

        /// <summary>
        /// 确定
        /// </summary>
        private void ConfirmCom()
        {
            // Confirming leaves SelectHotel unchanged; only cancelling resets it.
            Messenger.Default.Send<string, SelectHotel>("CloseSelectHotel");
        }
        #endregion

        #region  取消
        private ICommand _CancleCommand;

        public ICommand CancleCommand
        {
            get
            {
                return _CancleCommand ?? (_CancleCommand = new RelayCommand(param => CancleCom()));
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void CancleCom()
        {
            // A cancelled pick is marked by an empty hotel, not by null. The getter would also
            // produce an empty hotel if the field were null.
            SelectHotel = new THHotel();
            Messenger.Default.Send<string,SelectHotel >("CloseSelectHotel");
        }
        #endregion

        #region  分页器
        public DelegateCommand<object> PageChangedCommand
        {
            // A new command is built on every read, and it always allows execution.
            get { return new DelegateCommand<object>(ExecPageChanged, CanExecPageChanged); }
        }
        /// <summary>
        /// 执行页面转换
        /// </summary>
        /// <param name="o"></param>
        private void ExecPageChanged(object o)
        {
            // The pager must pass the target page index as a boxed int; any other type fails this
            // cast.
            int pageIndex = (int)o;
            Refresh(THotel, new PageUtil
            {
                _pageIndex = pageIndex,
                _pagesize = Constants.Pagesize
            });
        }

        /// <summary>
        /// 页面转换
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        private bool CanExecPageChanged(object o)
        {
            return true;
        }
        #endregion

        #region  绑定属性
        private ObservableCollection<THHotel> _hotelObc;
        public ObservableCollection<THHotel> HotelObc {
            get { return _hotelObc ?? (_hotelObc = new ObservableCollection<THHotel>()); }
            set
            {
                _hotelObc = value;
                RaisePropertyChanged("HotelObc");
            }
        }

        private THHotel _selectHotel;

        public THHotel SelectHotel
        {
            // Never returns null: an empty hotel is created on first read.
            get { return _selectHotel ?? (_selectHotel = new THHotel()); }
            set
            {
                _selectHotel = value;
                RaisePropertyChanged("SelectHotel");
            }
        }

        private string _searchText;
        public string SearchText {
            get { return _searchText; }
            set
            {
                _searchText = value;
                RaisePropertyChanged("SearchText");
            }
        }

        private Model.HotelService.PageUtil _Page;

        /// <summary>
        /// Page state returned by the last search, for the pager binding.
        /// </summary>
        public Model.HotelService.PageUtil Page
        {
            get { return _Page; }
            set
            {
                _Page = value;
                RaisePropertyChanged("Page");
            }
        }
        #endregion
    }
}
