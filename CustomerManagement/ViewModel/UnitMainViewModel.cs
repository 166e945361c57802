/*
 * Drives the screen for protocol units (company accounts) and their room prices. It loads one page
 * of units on a background worker, turns a unit's disabled flag on or off, imports units from an
 * Excel sheet, exports units through NPOI, and builds the per-room-type price rows for a chosen
 * unit. Loading runs in a chain: the constructor calls Refresh, Refresh queues IsBusy = true, and
 * the IsBusy setter starts a BackgroundWorker. That worker queries a page filtered by _unit_name,
 * stores it in Page and rebuilds _ProtocolUnitList. Its completion handler sets IsBusy back to
 * false. The credit limit uses -1 for unlimited and 0 for no credit, and this rule is applied the
 * same way on import, in the list and on export.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.Commands;
using Model.UserService;
using Model.ServiceConnect;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Common;
using System.Windows.Threading;
using Common.Utils;

using Model.HotelService;
using Model.RoomService;
using Model.UserModels;

using CustomerManagement.Bussiness;

namespace CustomerManagement.ViewModel
{
    public class UnitMainViewModel : BaseViewModel, INotifyPropertyChanged, INavigationAware
    {
        private IUnityContainer _unity;
        private IRegionManager _region;
        /// <summary>
        /// Sent as the page index and page size with every list query in OnBackgroundWorkerDoWork.
        /// They are public fields, so callers can change paging before they trigger a reload.
        /// </summary>
        public int pageindex = Common.Constants.PageIndex;
        public int pagesize = Common.Constants.Pagesize;
        private bool isImportOk;
        public UnitMainViewModel(IUnityContainer unity, IRegionManager region)
        {
            this.DisPlayName = "单位信息与价格";
            this._unity = unity;
            this._region = region;
            // Starts the first load of the unit list.
            this.Refresh();
        }

        public void Refresh()
        {
            // BeginInvoke on the current dispatcher runs this after the constructor returns. If
            // IsBusy is already true, the setter does nothing, so a second load cannot start while
            // one is running.
            Dispatcher.CurrentDispatcher.BeginInvoke((Action)(() => {
                IsBusy = true;
            }));
        }

        #region 属性
        /// <summary>
        /// These three fields are only switched as a group by LoadUIbyLink.
        /// </summary>
        private bool _OpIsVisible = false;
        private bool _IsLink = false;
        private Visibility _LinkVisibility = Visibility.Collapsed;
        /// <summary>
        /// Replaced by every list query. The export reuses it when a name filter is set.
        /// </summary>
        private DataPage<TUProtocolUnit> _page = null;//分页

        //查询条件
        private string unit_name = null;
        private ObservableCollection<MediaryModel> protocolunitlist = null;//单位列表
        private MediaryModel protocolunititem = null;//单位对象
        private ObservableCollection<MediaryModel> _umediarylist = null;//单位联系人列表
        private MediaryModel _umediaryitem = null;//单位联系人对象

        /// <summary>
        /// Cache filled on first read of _rRoomTypeList.
        /// </summary>
        private ObservableCollection<TRRoomType> rroomtypelist = null;//房型列表

        private ObservableCollection<THStandard> allStandardObc = null;//所有标准对象

        private string _BusyContent = Common.Constants.TOOLTIPSLEEP;

        private bool _IsBusy;


        /// <summary>
        /// Shows or hides the link area and the operation controls together. Setting IsLink does
        /// not update them by itself, so call this after changing IsLink.
        /// </summary>
        public void LoadUIbyLink()
        {
            if (IsLink)
            {
                LinkVisibility = Visibility.Collapsed;
                OpIsVisible = false;
            }
            else
            {
                LinkVisibility = Visibility.Visible;
                OpIsVisible = true;
            }
        }

        /// <summary>
        /// 启用/禁用 处理方法
        /// </summary>
        public void DisableHandle(MediaryModel model)
        {
            // Nothing is toggled or saved for a null model.
            if (model == null)
            {
                return;
            }

            // 0 or unset becomes 1, and 1 becomes 0. Any other value is left as it is but still
            // sent to the save call. The save result is not checked.
            if (model._uProtocolUnit._is_disable == 0 || model._uProtocolUnit._is_disable == null)
            {
                model._uProtocolUnit._is_disable = 1;
            }
            else
            {
                if (model._uProtocolUnit._is_disable == 1)
                {
                    model._uProtocolUnit._is_disable = 0;
                }
            }
            UserConnect.UpdateorAddUProtocolUnit(model._uProtocolUnit, null);
        }

        /// <summary>
        /// 导入单位通讯录
        /// </summary>
        public bool ImportExcelToUnit(string excelFilePath)
        {
            // The method returns this value only when the row loop finishes. It returns false when
            // an exception reaches the outer catch.
            bool flag = true;
            string path = excelFilePath;
            // The sheet is read before the try block, so a failure while reading the file goes to
            // the caller and leaves IsImportOk unchanged.
            System.Data.DataTable dt = GetDataFromExcelToDataTableByCOM.ExcelToDateTable(path);
            try
            {
                if (dt.Rows.Count > 0)
                {
                    // Each row becomes a new unit that is saved on its own. Rows saved before a
                    // later failure stay saved.
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        TUProtocolUnit uProtocolUnit = new TUProtocolUnit();

                        #region 【1】.处理单位数据
                        // Cells are looked up by header text. A missing column throws, the outer
                        // catch handles it, and the remaining rows are not imported.
                        uProtocolUnit._name = dt.Rows[j]["单位名称"] == null ? "" : dt.Rows[j]["单位名称"].ToString();
                        // If the contact cell is null, the unit name is used as the contact.
                        uProtocolUnit._link_man = dt.Rows[j]["负责人"] == null ? dt.Rows[j]["单位名称"].ToString() : dt.Rows[j]["负责人"].ToString();
                        uProtocolUnit._mobile = dt.Rows[j]["电话"] == null ? "" : dt.Rows[j]["电话"].ToString();
                        uProtocolUnit._fax = dt.Rows[j]["传真"] == null ? "" : dt.Rows[j]["传真"].ToString();

                        dt.Rows[j]["挂账上限"].ToString();
                        // The credit-limit text is mapped as follows: blank gives 0, the "no
                        // credit" text gives 0, the "unlimited" text gives -1, and any other text
                        // is parsed as a number, so "5000" gives 5000f. Text that is not a number
                        // throws and ends the import through the outer catch.
                        if (dt.Rows[j]["挂账上限"] != null && !string.IsNullOrWhiteSpace(dt.Rows[j]["挂账上限"].ToString()))
                        {
                            if (dt.Rows[j]["挂账上限"].ToString() == "不允许挂账")
                            {
                                uProtocolUnit._attach_amount = 0f;
                            }
                            else
                                if (dt.Rows[j]["挂账上限"].ToString() == "无限制")
                                {
                                    uProtocolUnit._attach_amount = -1f;
                                }
                                else
                                {
                                    uProtocolUnit._attach_amount = Convert.ToSingle(dt.Rows[j]["挂账上限"]);
                                }
                        }
                        else
                        {
                            uProtocolUnit._attach_amount = 0f;
                        }
                        // The contract always begins at the moment of import. The end date is set
                        // only when its cell has a value.
                        uProtocolUnit._contract_begin = DateTime.Now;
                        if (dt.Rows[j]["协议终止日期"] != null && !string.IsNullOrWhiteSpace(dt.Rows[j]["协议终止日期"].ToString()))
                        {
                            uProtocolUnit._contract_end = Convert.ToDateTime(dt.Rows[j]["协议终止日期"]);
                        }
                        #endregion

                        // The validity cell is inverted into the disabled flag: 0 or blank gives
                        // _is_disable 1, and any other number, such as 1, gives 0. short.Parse
                        // throws on text that is not a number, which ends the whole import.
                        short _is_disable = 0;
                        if (dt.Rows[j]["是否有效"] != null && !string.IsNullOrWhiteSpace(dt.Rows[j]["是否有效"].ToString()))
                        {
                            _is_disable = short.Parse(dt.Rows[j]["是否有效"].ToString());
                        }
                        uProtocolUnit._is_disable = _is_disable == 0 ? (short)1 : (Int16)0;
                        // A new archive number is requested for every row before that row is
                        // saved.
                        uProtocolUnit._archives_no = Model.WareHouseConnect.GetSerialNo(Constants.UNIT);
                        uProtocolUnit._creater = User.GetUser()._user_id;
                        // A result other than success and an exception from the save both move on
                        // to the next row. Such rows are skipped without changing the method's
                        // return value.
                        try
                        {
                            string result = UserConnect.UpdateorAddUProtocolUnit(uProtocolUnit, null);
                            if (result != Constants.SUCCESS)
                            {
                                continue;
                            }
                        }
                        catch
                        {

                        }
                    }
                }
                // Raises change notification so the view can react to the import outcome.
                IsImportOk = true;
            }
            catch (Exception)
            {
                IsImportOk = false;
                return false;
            }
            return flag;
        }

        public bool IsImportOk
        {
            get { return this.isImportOk; }
            set
            {
                this.isImportOk = value;
                this.RaisePropertyChanged("IsImportOk");
            }
        }

        #endregion

        #region 各种属性定义

        public Visibility LinkVisibility
        {
            get { return _LinkVisibility; }
            set
            {
                _LinkVisibility = value;
                RaisePropertyChanged("LinkVisibility");
            }
        }

        public bool OpIsVisible
        {
            get { return _OpIsVisible; }
            set
            {
                _OpIsVisible = value;
                RaisePropertyChanged("OpIsVisible");
            }
        }

        public bool IsLink
        {
            get { return _IsLink; }
            set
            {
                _IsLink = value;
                RaisePropertyChanged("IsLink");
            }
        }

        /// <summary>
        /// Never null: before the first query it returns an empty DataPage created on demand.
        /// </summary>
        public DataPage<TUProtocolUnit> Page
        {
            get
            {
                return _page ?? (_page = new DataPage<TUProtocolUnit>());
            }
            set
            {
                _page = value;
                RaisePropertyChanged("Page");
            }
        }

        public string _unit_name
        {
            get { return unit_name; }
            set
            {
                unit_name = value;
                RaisePropertyChanged("_unit_name");
            }
        }


        /// <summary>
        /// Created on first read, so binding never sees null. DoWork replaces the whole collection
        /// at the end of each load.
        /// </summary>
        public ObservableCollection<MediaryModel> _ProtocolUnitList
        {
            get
            {
                if (protocolunitlist == null)
                {
                    protocolunitlist = new ObservableCollection<MediaryModel>();
                }
                return protocolunitlist;
            }
            set
            {
                protocolunitlist = value;
                RaisePropertyChanged("_ProtocolUnitList");
            }
        }

        /// <summary>
        /// Unit currently selected in the list. GetDetailInfo fills detail data into a model like
        /// this one.
        /// </summary>
        public MediaryModel _ProtocolUnitItem
        {
            get
            {
                return this.protocolunititem;
            }
            set
            {
                protocolunititem = value;
                RaisePropertyChanged("_ProtocolUnitItem");
            }
        }

        /// <summary>
        /// Created on first read, so binding never sees null.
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
                RaisePropertyChanged("_uMediaryList");
            }
        }

        public MediaryModel _uMediaryItem
        {
            get
            {
                return this._umediaryitem;
            }
            set
            {
                _umediaryitem = value;
                RaisePropertyChanged("_uMediaryItem");
            }
        }

        //房型数据源
        public ObservableCollection<TRRoomType> _rRoomTypeList
        {
            // The first read queries the room-type service with an empty example and caches the
            // result. Later reads reuse that list until the setter replaces it. GetDetailInfo
            // reads it, so the first detail view may trigger this query.
            get
            {
                if (rroomtypelist == null)
                {
                    rroomtypelist = new ObservableCollection<TRRoomType>();
                    TRRoomType[] model = Model.ServiceConnect.RoomConnect.SearchRRoomType(new TRRoomType());
                    foreach (TRRoomType modelitem in model)
                    {
                        rroomtypelist.Add(modelitem);
                    }
                }
                return rroomtypelist;
            }
            set
            {
                rroomtypelist = value;
                RaisePropertyChanged("_rRoomTypeList");
            }
        }

        public ObservableCollection<THStandard> AllStandardObc
        {
            get
            {
                if (allStandardObc == null)
                {
                    allStandardObc = new ObservableCollection<THStandard>();
                    // The collection the service returns becomes the cache.
                    allStandardObc = Model.ServiceConnect.HotelConnect.SearchHStandard(new THStandard());
                }
                return allStandardObc;
            }
            set
            {
                allStandardObc = value;
                RaisePropertyChanged("AllStandardObc");
            }
        } 
        #endregion

        #region 通知事件
        /// <summary>
        /// Returning true makes Prism reuse this instance whenever the view is navigated to.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        } 
        #endregion

        //导出命令
        public DelegateCommand<object> ExportCommand
        {
            // Each read builds a new command. CanExecExport always allows it.
            get
            {
                return new DelegateCommand<object>(this.ExecExport, this.CanExecExport);
            }
        }

        //导出execute
        private void ExecExport(object o)
        {
            ExportData();
        }

        /// <summary>
        /// 按条件导出单位信息
        /// </summary>
        private void ExportData()
        {
            ExportToExcelByNPOI<TUProtocolUnit,
                            List<TUProtocolUnit>> exporttoexcel
                = new ExportToExcelByNPOI<TUProtocolUnit,
                                List<TUProtocolUnit>>();
            // SetSavePath gets the default file name. If it returns false, nothing is queried or
            // written.
            bool isok = exporttoexcel.SetSavePath("单位信息");
            //如果设置保存路径成功
            if (isok)
            {
                exporttoexcel.dataToExport = CreateExportDataSoure();
                exporttoexcel.customExportData = CreateDic();
                // Each exported value passes through DataTransformFunc before it is written.
                exporttoexcel.GenerateExcel(this.DataTransformFunc);
            }
        }
        /// <summary>
        /// Reverses the import mapping for the credit limit: -1 gives the "unlimited" text, 0 gives
        /// the "no credit" text, and 2500 gives "2500". The value is cast to float, so that
        /// property must arrive as a boxed float. Values of all other properties are returned
        /// unchanged.
        /// </summary>
        private object DataTransformFunc(string name, object value)
        {
            object result = null;
            switch (name)
            {
                case "_attach_amount":
                    if ((float)value == -1)
                    {
                        result = "无限制";
                    }
                    else if ((float)value == 0)
                    {
                        result = "不允许挂账";
                    }
                    else
                    {
                        result = Convert.ToString(value);
                    }
                    break;
                default:
                    result = value;
                    break;
            }
            return result;
        }

        /// <summary>
        /// 创建所需要导出的字典
        /// </summary>
        private Dictionary<string, string> CreateDic()
        {
            // Keys are TUProtocolUnit property names, and each maps to the header text the
            // exporter receives as customExportData.
            Dictionary<string, string> resultdic = new Dictionary<string, string>()
            {
                {"_name","名称"},
                {"_link_man","联系人"},
                {"_tel","电话"},
                {"_mobile","手机号"},
                {"_attach_amount","挂账额度"},
                {"_contract_no","合同号"},
                {"_remark","备注"},
                {"_hotel_name","所属酒店"}
            };
            return resultdic;
        }

        /// <summary>
        /// 创建数据源
        /// </summary>
        private List<TUProtocolUnit> CreateExportDataSoure()
        {
            List<TUProtocolUnit> resultlist = new List<TUProtocolUnit>();
            // With a name filter set, only the units already loaded into Page are exported, which
            // is the current page. With no filter, every unit is queried again with null paging.
            if (!string.IsNullOrEmpty(_unit_name))
            {
                for (int i = 0; i < Page.List.Count(); i++)
                {
                    TUProtocolUnit tempmodel = new TUProtocolUnit();
                    // The list holds the page's own unit objects.
                    tempmodel = Page.List[i];
                    resultlist.Add(tempmodel);
                }
            }
            else
            {
                DataPage<TUProtocolUnit> tempPage = UserConnect.SearchUProtocolUnitPage(new TUProtocolUnit(), null, false);
                resultlist = tempPage.List.ToList<TUProtocolUnit>();
            }
            return resultlist;
        }

        private bool CanExecExport(object o)
        {
            return true;
        }
        /// <summary>
        /// Only a change of value has an effect. Going from false to true starts a new background
        /// load, and going to false only notifies the view.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return this._IsBusy;
            }
            set
            {
                if (this._IsBusy != value)
                {
                    this._IsBusy = value;
                    this.RaisePropertyChanged("IsBusy");
                    if (this._IsBusy)
                    {
                        // A new worker is created for every load, and its handlers are removed
                        // again in OnBackgroundWorkerRunWorkerCompleted.
                        BackgroundWorker backgroundWorker = new BackgroundWorker();
                        backgroundWorker.DoWork += new DoWorkEventHandler(this.OnBackgroundWorkerDoWork);
                        backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnBackgroundWorkerRunWorkerCompleted);
                        backgroundWorker.RunWorkerAsync();
                    }
                }
            }
        }
        /// <summary>
        /// Queries one page with the name filter and wraps each unit in a MediaryModel with display
        /// text and flags. At the end it replaces _ProtocolUnitList with the new collection in one
        /// step, which raises a single change notification.
        /// </summary>
        private void OnBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            ObservableCollection<MediaryModel> uMediaryLists = new ObservableCollection<MediaryModel>();
            // The current collection is emptied before the query, so the old rows disappear while
            // the new page loads.
            this._ProtocolUnitList.Clear();
            TUProtocolUnit uProtocolUnit = new TUProtocolUnit();
            uProtocolUnit._spell = _unit_name;
            PageUtil pageUtil = new PageUtil();
            pageUtil._pageIndex = pageindex;
            pageUtil._pagesize = pagesize;
            // Storing the result in Page lets the export's filtered branch use exactly these rows.
            Page = UserConnect.SearchUProtocolUnitPage(uProtocolUnit, pageUtil, true);
            foreach (TUProtocolUnit _uProtocolUnit in Page.List)
            {
                MediaryModel uMediaryModel = new MediaryModel();
                uMediaryModel._uProtocolUnit = _uProtocolUnit;
                // Uses the same -1 and 0 rule as DataTransformFunc, so the list shows the same
                // texts as the export.
                if (_uProtocolUnit._attach_amount == -1)
                {
                    uMediaryModel._AttachItem = "无限制";
                }
                else if (_uProtocolUnit._attach_amount == 0)
                {
                    uMediaryModel._AttachItem = "不允许挂账";
                }
                else
                {
                    uMediaryModel._AttachItem = Convert.ToString(_uProtocolUnit._attach_amount);
                }

                // _secrecy equal to 1 sets the _secrecy flag. Any other value sets _not_secrecy.
                // Each model gets exactly one of the two flags set here.
                if (_uProtocolUnit._secrecy == 1)
                {
                    uMediaryModel._secrecy = true;
                }
                else
                {
                    uMediaryModel._not_secrecy = true;
                }

                uMediaryLists.Add(uMediaryModel);
                // Permission is checked once per unit. Without it, every row is made read-only.
                if (!Common.User.VerifyRolePerm(Common.Constants.TSQX0004))
                {
                    uMediaryModel.EditEnable = false;
                }
            }
            this._ProtocolUnitList = uMediaryLists;
        }

        /// <summary>
        /// 点击单位获取对应单位信息
        /// </summary>
        public void GetDetailInfo(MediaryModel model)
        {
            // The model must not be null. This method fills the standard, the price rows and the
            // salesman name into the given model in place.
            TUProtocolUnit uModel = model._uProtocolUnit;
            //获取标准名称
            model._SelectStandard = Model.ServiceConnect.HotelConnect.SearchHStandard(new THStandard { _standard_code = uModel._standard })
                .FirstOrDefault();

            //设定价格 
            model._uProtocolPrice.Clear();
            // A null _id marks a unit that is not yet saved. Its price rows are prefilled from
            // each room type's agreement price and first deposit. A saved unit shows its stored
            // prices, or gets the same prefilled rows if none are stored.
            if (model._uProtocolUnit._id != null)
            {
                //如果是修改单位就要读取对应数据
                ObservableCollection<TUProtocolPrice> tempUProtocolPrice = Model.ServiceConnect.UserConnect.SearchUProtocolPrice(new TUProtocolPrice
                {
                    _archives_no = model._uProtocolUnit._archives_no
                });

                // Stored prices are matched to room types by archive number. Each row takes the
                // room-type title from the cached room-type list.
                if (tempUProtocolPrice.Count > 0)
                {
                    foreach (var med in tempUProtocolPrice)
                    {
                        uProtocolPriceModel tempmodel = new uProtocolPriceModel()
                        {
                            _room_type_tile = this._rRoomTypeList.FirstOrDefault(t => t._room_type_code.Equals(med._room_type_code))._room_type_title,
                            _uProtocolPrice = med
                        };
                        model._uProtocolPrice.Add(tempmodel);
                    }
                }
                else
                {
                    //没有价格数据则添加房型数据
                    foreach (TRRoomType room in this._rRoomTypeList)
                    {
                        TUProtocolPrice uprice = new TUProtocolPrice
                        {
                            _room_type_code = room._room_type_code,
                            _price = room._agreement_price,
                            _first_deposit = room._first_deposit
                        };
                        uProtocolPriceModel tempmodel = new uProtocolPriceModel()
                        {
                            _room_type_tile = this._rRoomTypeList.FirstOrDefault(t => t._room_type_code.Equals(uprice._room_type_code))._room_type_title,
                            _uProtocolPrice = uprice
                        };
                        model._uProtocolPrice.Add(tempmodel);
                    }
                }

            }
            else
            {
                //如果是新建单位则添加房型数据
                foreach (TRRoomType room in this._rRoomTypeList)
                {
                    TUProtocolPrice uprice = new TUProtocolPrice
                    {
                        _room_type_code = room._room_type_code,
                        _price = room._agreement_price,
                        _first_deposit = room._first_deposit
                    };
                    uProtocolPriceModel tempmodel = new uProtocolPriceModel()
                   {
                       _room_type_tile = this._rRoomTypeList.FirstOrDefault(t => t._room_type_code.Equals(uprice._room_type_code))._room_type_title,
                       _uProtocolPrice = uprice
                   };
                    model._uProtocolPrice.Add(tempmodel);
                }
            }
            //得到维护人
            if (!string.IsNullOrWhiteSpace(model._uProtocolUnit._user_id))
            {
                ObservableCollection<THUser> userlist = Model.WareHouseConnect.SearchHUser(new THUser
                {
                    _user_id = model._uProtocolUnit._user_id
                });
                if (userlist.Count > 0)
                {
                    model._salesMan = userlist.First()._name;
                }
            }
            else
            {
                model._salesMan = null;
            }
        }

        /// <summary>
        /// Removes the handlers from the finished worker and resets IsBusy, so the next time IsBusy
        /// is set to true a fresh load starts.
        /// </summary>
        private void OnBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker backgroundWorker = sender as BackgroundWorker;
            backgroundWorker.DoWork -= new DoWorkEventHandler(this.OnBackgroundWorkerDoWork);
            backgroundWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.OnBackgroundWorkerRunWorkerCompleted);
            IsBusy = false;
        }
        /// <summary>
        /// Text shown while IsBusy is true. It starts as the shared waiting message from Constants.
        /// </summary>
        public string BusyContent
        {
            get
            {
                return this._BusyContent;
            }
            set
            {
                this._BusyContent = value;
                this.RaisePropertyChanged("BusyContent");
            }
        }
    }

}
