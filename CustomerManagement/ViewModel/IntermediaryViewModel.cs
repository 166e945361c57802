/*
 * View model for maintaining intermediaries (agents), with lookup lists, paged search, a disable
 * toggle and Excel export. Construction calls Refresh. Refresh queues a switch of IsBusy to true
 * on the dispatcher, and that switch starts a BackgroundWorker. The worker queries one page of
 * intermediaries, wraps each in a MediaryModel, and replaces _uMediaryList. On completion the
 * worker sets IsBusy back to false, which lets the next Refresh run. Several lookup collections
 * load lazily from services on first read, including when the worker first reads them. Export
 * reads the same name and type filters and Page as the search.
 */
using Common;
using Common.Utils;
using Common.ViewModelBase;
using CustomerManagement.Bussiness;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model;
using Model.HotelService;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Threading;

namespace CustomerManagement.ViewModel
{
    public class IntermediaryViewModel : BaseViewModel, INotifyPropertyChanged
    {
        private IUnityContainer _unity;
        private IRegionManager _region;

        /// <summary>
        /// Page number sent with every search request; this class reads it but never changes it.
        /// </summary>
        public int pageindex = Constants.PageIndex;

        public int pagesize = Constants.Pagesize;

        public IntermediaryViewModel(IUnityContainer unity, IRegionManager region)
        {
            this.DisPlayName = "中介信息维护";
            _unity = unity;
            _region = region;

            Refresh();
        }

        #region 刷新

        /// <summary>
        /// Does not query directly; it queues IsBusy = true on the current dispatcher. The setter
        /// starts the worker only when IsBusy actually changes, so a Refresh issued while a search
        /// is running starts nothing new.
        /// </summary>
        public void Refresh()
        {
            //执行搜索方法
            Dispatcher.CurrentDispatcher.BeginInvoke(new System.Action(() =>
            {
                IsBusy = true;
            }));
        }

        #endregion

        #region 事件处理

        /// <summary>
        /// Flips the disable flag on the wrapped TUMedi and saves it with UpdateorAddUMedi, passing
        /// null as the second argument. The result is discarded and the list is not reloaded.
        /// </summary>
        public void DisableHandle(MediaryModel model)
        {
            if (model == null)
            {
                return;
            }
            // Null counts as enabled and becomes 1, and 1 becomes 0. Any other value is left as it
            // is but is still saved.
            if (model._uMedi._is_disable == 0 || model._uMedi._is_disable == null)
            {
                model._uMedi._is_disable = 1;
            }
            else if (model._uMedi._is_disable == 1)
            {
                model._uMedi._is_disable = 0;
            }
            var result = UserConnect.UpdateorAddUMedi(model._uMedi, null);
        }

        #endregion

        #region 中介资料分页

        private DataPage<TUMedi> _page;

        /// <summary>
        /// Created empty on first read so bindings and CreateExportDataSoure never see null before
        /// the first search. The worker replaces it with the service result.
        /// </summary>
        public DataPage<TUMedi> Page
        {
            get
            {
                if (_page == null)
                {
                    _page = new DataPage<TUMedi>();
                }

                return _page;
            }
            set
            {
                _page = value;
                this.RaisePropertyChanged("Page");
            }
        }
        #endregion 中介资料分页

        /// <summary>
        /// 名称
        /// </summary>
        private string _medinameField;

        /// <summary>
        /// 类别列表
        /// </summary>
        private ObservableCollection<THSysConstant> _meditypelist;

        /// <summary>
        /// 选中的列表项
        /// </summary>
        private THSysConstant _meditypeitem;

        /// <summary>
        /// 中介数据列表
        /// </summary>
        private ObservableCollection<MediaryModel> _umediarylist;

        /// <summary>
        /// 当前选中项
        /// </summary>
        private MediaryModel _umediaryitem;

        /// <summary>
        /// 账户规则列表
        /// </summary>
        private ObservableCollection<THUnitAccount> _unitaccountcollection;

        /// <summary>
        /// 房间类型列表
        /// </summary>
        private ObservableCollection<TRRoomType> rroomtypelist;

        /// <summary>
        /// 所有标准列表
        /// </summary>
        private ObservableCollection<THStandard> allStandardObc;

        /// <summary>
        /// 返佣模式
        /// </summary>
        private ObservableCollection<RebateModel> rebatelist;

        #region 中介资料属性

        /// <summary>
        /// 中介名称
        /// </summary>
        public string _medi_name
        {
            get { return _medinameField; }
            set
            {
                _medinameField = value;
                this.RaisePropertyChanged("_medi_name");
            }
        }

        /// <summary>
        /// 中介类别列表
        /// </summary>
        public ObservableCollection<THSysConstant> _MediTypeList
        {
            get
            {
                if (_meditypelist == null)
                {
                    _meditypelist = new ObservableCollection<THSysConstant>();
                    // The empty collection made on the line above is discarded. The list is
                    // whatever SearchHSysConstant returns for constants of type "MEDI", fetched
                    // once per view model.
                    _meditypelist = HotelConnect.SearchHSysConstant(new THSysConstant { _type = "MEDI" });
                }
                return _meditypelist;
            }
            set
            {
                _meditypelist = value;
                this.RaisePropertyChanged("_MediTypeList");
            }
        }

        /// <summary>
        /// 中介选中的类别列表
        /// </summary>
        public THSysConstant _MediTypeItem
        {
            get { return _meditypeitem; }
            set
            {
                _meditypeitem = value;
                this.RaisePropertyChanged("_MediTypeItem");
            }
        }

        /// <summary>
        /// 中介资料列表
        /// </summary>
        public ObservableCollection<MediaryModel> _uMediaryList
        {
            get
            {
                if (_umediarylist == null)
                {
                    _umediarylist = new ObservableCollection<MediaryModel>();
                }

                return _umediarylist;
            }
            set
            {
                _umediarylist = value;
                this.RaisePropertyChanged("_uMediaryList");
            }
        }

        /// <summary>
        /// 当前选择的项
        /// </summary>
        public MediaryModel _uMediaryItem
        {
            get { return _umediaryitem; }
            set
            {
                _umediaryitem = value;


                this.RaisePropertyChanged("_uMediaryItem");
            }
        }

        /// <summary>
        /// 账户规则列表
        /// </summary>
        public ObservableCollection<THUnitAccount> _UnitAccountCollection
        {
            get
            {
                if (_unitaccountcollection == null)
                {
                    _unitaccountcollection = new ObservableCollection<THUnitAccount>();
                }
                return _unitaccountcollection;
            }
            set
            {
                _unitaccountcollection = value;
                this.RaisePropertyChanged("_UnitAccountCollection");
            }
        }

        /// <summary>
        /// 房间类型列表
        /// </summary>
        public ObservableCollection<TRRoomType> _rRoomTypeList
        {
            get
            {

                // Loaded once with an unfiltered SearchRRoomType query and copied into a new
                // collection. The worker uses it to title rake-back rows and to build default
                // rows.
                if (rroomtypelist == null)
                {
                    rroomtypelist = new ObservableCollection<TRRoomType>();
                    var result = RoomConnect.SearchRRoomType(new TRRoomType());
                    foreach (var o in result)
                    {
                        rroomtypelist.Add(o);
                    }
                }
                return rroomtypelist;
            }
            set
            {
                rroomtypelist = value;
                this.RaisePropertyChanged("_rRoomTypeList");
            }
        }

        /// <summary>
        /// 所有标准列表
        /// </summary>
        public ObservableCollection<THStandard> AllStandardObc
        {
            get
            {
                if (allStandardObc == null)
                {
                    allStandardObc = new ObservableCollection<THStandard>();
                    // Fetched once with an empty THStandard query. The worker matches each
                    // intermediary's _standard against _standard_code here.
                    allStandardObc = HotelConnect.SearchHStandard(new THStandard());
                }
                return allStandardObc;
            }
            set
            {
                allStandardObc = value;
                this.RaisePropertyChanged("AllStandardObc");
            }
        }

        /// <summary>
        /// 返佣模式
        /// </summary>
        public ObservableCollection<RebateModel> _RebateList
        {
            get
            {
                // The worker turns _arch_mode into a string and matches it against these codes.
                // Codes 1, 2, 5 and 6 store two numbers in _ratio; the others store one.
                if (rebatelist == null)
                {
                    rebatelist = new ObservableCollection<RebateModel>();
                    //返佣代号：0为无 1为按房费 2为按间夜 3为固定额
                    rebatelist.Add(new RebateModel { _RebateCode = "0", _RebateTitle = "无" });
                    rebatelist.Add(new RebateModel { _RebateCode = "1", _RebateTitle = "按房费" });
                    rebatelist.Add(new RebateModel { _RebateCode = "2", _RebateTitle = "按间夜" });
                    rebatelist.Add(new RebateModel { _RebateCode = "3", _RebateTitle = "固定额" });
                    rebatelist.Add(new RebateModel { _RebateCode = "4", _RebateTitle = "协议方式" });
                    rebatelist.Add(new RebateModel { _RebateCode = "5", _RebateTitle = "按消费" });
                    rebatelist.Add(new RebateModel { _RebateCode = "6", _RebateTitle = "按挂帐额度" });
                }
                return rebatelist;
            }
            set
            {
                rebatelist = value;
                this.RaisePropertyChanged("_RebateList");
            }
        }
        #endregion 中介资料属性

        #region Command CommandMethod

        /// <summary>
        /// 导出
        /// </summary>
        public DelegateCommand<object> ExportCommand
        {
            get
            {
                // Every read of the property builds a new DelegateCommand. CanExecExport always
                // allows it.
                return new DelegateCommand<object>(this.ExecExport, this.CanExecExport);
            }
        }

        /// <summary>
        /// 执行导出
        /// </summary>
        /// <param name="o"></param>
        private void ExecExport(object o)
        {
            ExportData();
        }

        /// <summary>
        /// 导出中介
        /// </summary>
        private void ExportData()
        {
            // Nothing is built or written unless SetSavePath returns true. The data, the headers
            // and the converter are then set before GenerateExcel runs.
            ExportToExcelByNPOI<TUMedi, List<TUMedi>> export = new ExportToExcelByNPOI<TUMedi, List<TUMedi>>();
            var result = export.SetSavePath("中介信息");
            if (result == true)
            {
                export.dataToExport = CreateExportDataSoure();
                export.customExportData = CreateDic();
                export.GenerateExcel(DataTransformFunc);
            }
        }

        /// <summary>
        /// 数据转变方法
        /// </summary>
        /// <param name="name">需要转变类型的属性值</param>
        /// <param name="value">当前数据</param>
        /// <returns></returns>
        private object DataTransformFunc(string name, object value)
        {
            object result = null;
            switch (name)
            {
                case "_attach_amount":      //挂账额度
                    // The value must be a boxed float here, or the cast throws. For example, -1
                    // gives the unlimited text, 0 gives the no-credit text, and 500 gives "500".
                    if ((float)value == -1)
                    {
                        result = "无限制";
                    }
                    else if ((float)value == 0f)
                    {
                        result = "不允许挂账";
                    }
                    else
                    {
                        result = Convert.ToString(value);
                    }
                    break;
                case "_type_code":          //类别
                    // Only these four codes get a label. Any other type code leaves result as
                    // null, so its cell gets no label text.
                    if ((string)value == "MEDI-ALL")
                    {
                        result = "全部";
                    }
                    if ((string)value == "MEDI-WLZJ")
                    {
                        result = "网络中介";
                    }
                    if ((string)value == "MEDI-LXS")
                    {
                        result = "旅行社";
                    }
                    if ((string)value == "MEDI-BDZJ")
                    {
                        result = "本地中介";
                    }
                    break;
                default: result = value; break;
            }
            return result;
        }

        /// <summary>
        /// Pairs TUMedi property names with their Chinese header text. The keys _attach_amount and
        /// _type_code are the names DataTransformFunc converts.
        /// </summary>
        private Dictionary<string, string> CreateDic()
        {
            Dictionary<string, string> dic = new Dictionary<string, string> 
                { 
                    { "_medi_name","名称" },
                    { "_type_code","类别" },
                    { "_link_man","联系人" },
                    { "_tel","电话" },
                    { "_mobile","手机号" },
                    { "_attach_amount","挂账额度" },
                    { "_contract_no","合同号" },
                    { "_remark","备注" }
                };

            return dic;
        }

        private List<TUMedi> CreateExportDataSoure()
        {
            List<TUMedi> export = new List<TUMedi>();
            // With a name or type filter set, only the rows of the current Page are exported.
            // Otherwise every intermediary is fetched again with an empty query. Choosing the
            // "MEDI-ALL" type still counts as a filter because its code is non-empty, so only the
            // current page goes out.
            if (!string.IsNullOrEmpty(_medi_name) || (_MediTypeItem != null && !string.IsNullOrEmpty(_MediTypeItem._code)))
            {
                for (var i = 0; i < Page.List.Count(); i++)
                {
                    // The new TUMedi is replaced at once by the page item, so the page's own
                    // objects are what get exported.
                    TUMedi o = new TUMedi();
                    o = Page.List[i];
                    export.Add(o);
                }
            }
            else
            {
                ObservableCollection<TUMedi> temp = UserConnect.SearchUMedi(new TUMedi());
                export = temp.ToList();
            }

            return export;
        }

        private bool CanExecExport(object o)
        {
            return true;
        }

        #endregion Command CommandMethod

        #region 窗口加载

        private bool _IsBusy;

        public bool IsBusy
        {
            get
            {
                return _IsBusy;
            }
            set
            {
                // Acts only on a real change. The true transition launches a fresh
                // BackgroundWorker, and the false transition, made on completion, just updates the
                // binding.
                if (_IsBusy != value)
                {
                    _IsBusy = value;
                    this.RaisePropertyChanged("IsBusy");
                    if (_IsBusy)
                    {
                        //使用新的线程进行数据查询
                        BackgroundWorker bw = new BackgroundWorker();
                        bw.DoWork += new DoWorkEventHandler(this.OnBackgroundWorkerDoWork);
                        bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnBackgroundWorkerRunWorkerCompleted);

                        bw.RunWorkerAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread. It builds the search filter from the bound name and type,
        /// fetches one page into Page, then converts each TUMedi into a MediaryModel with display
        /// text, rebate split, salesman, standard and rake-back rows.
        /// </summary>
        private void OnBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            ObservableCollection<MediaryModel> search = new ObservableCollection<MediaryModel>();
            this._uMediaryList.Clear();
            #region 数据查询

            // The type set in this initializer is overwritten by the if/else just below, which
            // also maps "MEDI-ALL" to an empty type code.
            TUMedi MediModels = new TUMedi { _medi_name = _medi_name, _type_code = this._MediTypeItem != null ? this._MediTypeItem._code : string.Empty };

            if (this._MediTypeItem != null)  ////传参
            {
                MediModels._type_code = this._MediTypeItem._code != "MEDI-ALL" ? this._MediTypeItem._code : string.Empty; //代表全部
            }
            else
            {
                MediModels._type_code = string.Empty;
            }
            // Replacing Page raises its change notification, and the loop below and any later
            // export read this result.
            Page = UserConnect.SearchUMediPage(MediModels, new PageUtil { _pageIndex = pageindex, _pagesize = pagesize });//传参

            // Each intermediary on the page costs a rake-back query, plus a user query when it has
            // a user id. Time per page grows with the page size.
            foreach (var mitem in Page.List)
            {
                MediaryModel o = new MediaryModel
                {
                    _uMedi = mitem,
                    _MediTypeItem = _MediTypeList.FirstOrDefault(md => md._code == mitem._type_code)   //默认类别
                };

                //挂帐额度
                if (mitem._attach_amount == -1)
                {
                    o._AttachItem = "无限制";
                }
                else if (mitem._attach_amount == 0)
                {
                    o._AttachItem = "不允许挂账";
                }
                else
                {
                    o._AttachItem = Convert.ToString(mitem._attach_amount);
                }

                //空返回null,可为空类型
                if (mitem._arch_mode != null)
                {
                    // A null _arch_mode skips the whole rebate block, leaving _RebateItem and both
                    // ratios unset.
                    o._RebateItem = this._RebateList.FirstOrDefault(r => r._RebateCode == Convert.ToString(mitem._arch_mode));
                    if (o._RebateItem._RebateCode.Equals("1") || o._RebateItem._RebateCode.Equals("2")
                        || o._RebateItem._RebateCode.Equals("5") || o._RebateItem._RebateCode.Equals("6"))
                    {
                        // For the two-value modes, _ratio is stored as "first|last". For example,
                        // "10|5" gives _ratio 10 and _back_ratio 5. A value with no '|' puts the
                        // same number in both.
                        var str = mitem._ratio.Split('|');
                        o._ratio = Convert.ToDecimal(str.First());
                        o._back_ratio = Convert.ToDecimal(str.Last());
                    }
                    else
                    {
                        // Modes 0, 3 and 4 keep a single number, parsed whole into _back_ratio.
                        o._back_ratio = Convert.ToDecimal(mitem._ratio);
                    }
                }

                // Exactly one of the two boolean flags is set true. Any value other than 1 counts
                // as not secret.
                if (mitem._secrecy == 1)  //保密
                {
                    o._secrecy = true;
                }
                else
                {
                    o._not_secrecy = true;  //不保密
                }
                //销售员
                if (!string.IsNullOrWhiteSpace(o._uMedi._user_id))
                {
                    // Only the first matching user's _name is used. With no match, _salesMan keeps
                    // whatever value the new model already holds.
                    ObservableCollection<THUser> user = WareHouseConnect.SearchHUser(new THUser { _user_id = o._uMedi._user_id });
                    if (user.Count > 0)
                    {
                        o._salesMan = user.First()._name;
                    }
                }
                else
                {
                    o._salesMan = null;
                }

                o._SelectStandard = this.AllStandardObc.FirstOrDefault(st => st._standard_code == mitem._standard);//标准

                ObservableCollection<TUMedRakeBack> result = UserConnect.SearchUMedRakeBack(new TUMedRakeBack { _medi_code = mitem._medi_code });
                // Saved rake-back rows for this intermediary are shown as they are, each titled
                // from the room type list by _room_type_code.
                if (result.Count > 0)
                {
                    foreach (var med in result)
                    {
                        uMedRakeBackModel us = new uMedRakeBackModel 
                        { 
                            _room_type_tile = _rRoomTypeList.FirstOrDefault(t => t._room_type_code.Equals(med._room_type_code))._room_type_title,
                            _uMedRakeBack = med
                        };
                        o._uMedRakeBack.Add(us);
                    }
                }
                else
                {
                    // Without saved rows, one unsaved default row per room type is built, seeded
                    // from the room type's _mediation_price and _first_deposit.
                    foreach (var room in this._rRoomTypeList)
                    {
                        TUMedRakeBack rb = new TUMedRakeBack 
                            { 
                                _room_type_code = room._room_type_code,
                                _room_price = room._mediation_price, 
                                _first_deposit = room._first_deposit 
                            };
                        uMedRakeBackModel us = new uMedRakeBackModel
                        {
                            _room_type_tile = _rRoomTypeList.FirstOrDefault(t => t._room_type_code.Equals(rb._room_type_code))._room_type_title,
                            _uMedRakeBack = rb
                        };
                        o._uMedRakeBack.Add(us);
                    }
                }

                search.Add(o);
            }

            #endregion
            // The filled collection replaces the cleared one in a single assignment, and the
            // setter raises _uMediaryList so the view rebinds.
            this._uMediaryList = search;
        }

        /// <summary>
        /// Unhooking both handlers drops the worker's references to this view model. Setting IsBusy
        /// to false re-arms the setter so the next Refresh can start another search. An exception
        /// thrown in DoWork arrives here as e.Error and is shown in a message box.
        /// </summary>
        private void OnBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var backgroundWorker = sender as BackgroundWorker;
            backgroundWorker.DoWork -= new DoWorkEventHandler(this.OnBackgroundWorkerDoWork);
            backgroundWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.OnBackgroundWorkerRunWorkerCompleted);
            IsBusy = false;  //返回false就会自动关闭
            if (e.Error != null)
            {
                System.Windows.MessageBox.Show(e.Error.Message);
            }
        }

        #endregion 窗口加载

        /// <summary>
        /// Initial busy-indicator text comes from Constants.TOOLTIPSLEEP. Nothing in this class
        /// changes it after that.
        /// </summary>
        private string _BusyContent = Constants.TOOLTIPSLEEP;

        public string BusyContent
        {
            get { return _BusyContent; }
            set
            {
                _BusyContent = value;
                this.RaisePropertyChanged("BusyContent");
            }
        }
    }

}
