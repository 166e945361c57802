/*
 * Queries shift-handover records by an optional date range and shows them a page at a time. The
 * constructor loads the first page at once. After that, QueryCommand reloads from the first page
 * with the current dates, and CleanCommand only clears the dates. Both load paths build the same
 * THShift filter and PageUtil, call HotelConnect.SearchHShiftPage inside AsyncLoadData, and store
 * the returned page and its list. IsBusy is set before each load and cleared by the completion
 * callback.
 */
using System;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Unity;
using System.Windows.Input;
using Common.Command;
using Common.Event;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Regions;
using Model.UserModels;
using Common;
using Model.ServiceConnect;
using Model.HotelService;

namespace Reception.ViewModel
{
    /// <summary>
    /// 交班数据查询vm
    /// </summary>
    public class ShiftDateQueryVm : BaseViewModel
    {
        #region 字段
        private IUnityContainer _unity;
        private IRegionManager _region;
        RelayCommand _queryCommand;
        RelayCommand _cleanCommand;

        private DateTime? _begindatetime;
        private DateTime? _enddatetime;

        private ObservableCollection<THShift> _shiftlist;

        private DataPage<THShift> _page;

        private THShift _selectClass;

        #endregion


        /// <summary>
        /// 交班数据查询vm
        /// </summary>
        public ShiftDateQueryVm(IUnityContainer unity, IRegionManager region)
        {
            DisPlayName = "交班数据查询";
            _unity = unity;
            _region = region;
            // At construction both dates are still null, so this first load sends the filter with
            // no date bounds, using the default page size and index.
            Refresh(Constants.Pagesize, Constants.PageIndex); //初始化赋值
        }


        /// <summary>
        /// 查询模块
        /// </summary>
        public void Refresh(int pagesize, int pageIndex)
        {
            try
            {
                // IsBusy is raised here on the calling thread and is lowered only in the second
                // callback passed to LoadData, so the busy state covers the whole load.
                IsBusy = true;
                AsyncLoadData asynLoadData = new AsyncLoadData();
                asynLoadData.LoadData(() =>
                {
                    // A new filter object is built for every load, so it reads whatever
                    // BeginDateTime and EndDateTime hold when the load runs.
                    THShift thshift = new THShift();
                    thshift._WhereBeginTime = BeginDateTime;
                    thshift._WhereEndTime = EndDateTime;
                    thshift._whether = 1;
                    PageUtil pageUtil = new PageUtil();
                    pageUtil._pagesize = pagesize;
                    pageUtil._pageIndex = pageIndex;          
                    // Page is stored before ShiftList, because ShiftList is taken from Page.List
                    // and both are replaced as a pair on every load.
                    Page = HotelConnect.SearchHShiftPage(thshift, pageUtil);
                    ShiftList = Page.List;
                }, () => { IsBusy = false; });
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

        }

        /// <summary>
        /// 查询操作
        /// </summary>
        public ICommand QueryCommand
        {
            get
            {
                return _queryCommand ?? (_queryCommand = new RelayCommand(param =>
                {
                    // The command parameter is ignored, and the command can always execute.
                    QueryCom();
                }));
            }
        }

        /// <summary>
        /// Works like Refresh, but the paging is fixed to Constants.Pagesize and
        /// Constants.PageIndex, so a new query always starts from the default page.
        /// </summary>
        private void QueryCom()
        {
            try
            {
                IsBusy = true;
                AsyncLoadData asynLoadData = new AsyncLoadData();
                asynLoadData.LoadData(() =>
                {
                    THShift thshift = new THShift();
                    thshift._WhereBeginTime = BeginDateTime;
                    thshift._WhereEndTime = EndDateTime;
                    thshift._whether = 1;
                    PageUtil pageUtil = new PageUtil();
                    pageUtil._pagesize = Constants.Pagesize;
                    pageUtil._pageIndex = Constants.PageIndex;
                    Page = HotelConnect.SearchHShiftPage(thshift, pageUtil);
                    ShiftList = Page.List;
                }, () =>
                {
                    IsBusy = false;
                });
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                // Unlike Refresh, a caught exception here is also shown to the user as the generic
                // Constants.EXCEPTION message.
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.EXCEPTION });//包括网络异常
            }

        }

        /// <summary>
        /// 取消操作
        /// </summary>
        public ICommand CleanCommand
        {
            get
            {
                return _cleanCommand ?? (_cleanCommand = new RelayCommand(param =>
                {
                    CleanCom();
                }));
            }
        }
        /// <summary>
        /// Only the date fields are reset. The loaded page and list stay on screen until the next
        /// query runs.
        /// </summary>
        private void CleanCom()
        {
            BeginDateTime = null;
            EndDateTime = null;
        }

        /// <summary>
        /// 查询开始日期
        /// </summary>
        public DateTime? BeginDateTime
        {
            get { return _begindatetime; }
            set
            {
                _begindatetime = value;
                RaisePropertyChanged("BeginDateTime");
            }
        }

        /// <summary>
        /// 查询结束日期
        /// </summary>
        public DateTime? EndDateTime
        {
            get { return _enddatetime; }
            set
            {
                _enddatetime = value;
                RaisePropertyChanged("EndDateTime");
            }
        }

        /// <summary>
        /// 交班数据集合
        /// </summary>
        public ObservableCollection<THShift> ShiftList
        {
            // Returns an empty collection until the first load replaces it, so the bound list
            // never reads null.
            get { return _shiftlist ?? (_shiftlist = new ObservableCollection<THShift>()); }
            set
            {
                _shiftlist = value;
                RaisePropertyChanged("ShiftList");
            }
        }

        /// <summary>
        /// 分页对象
        /// </summary>
        public DataPage<THShift> Page
        {
            // Returns an empty DataPage before any load, so bindings to paging fields have an
            // object to read.
            get { return _page ?? (_page = new DataPage<THShift>()); }
            set
            {
                _page = value;
                RaisePropertyChanged("Page");
            }
        }

        /// <summary>
        /// 选中交班对象
        /// </summary>
        public THShift SelectClass
        {
            // Set through binding from the selected row, and not read anywhere else in this view
            // model.
            get { return _selectClass; }
            set
            {
                _selectClass = value;
                RaisePropertyChanged("SelectClass");
            }
        }
    }
}
