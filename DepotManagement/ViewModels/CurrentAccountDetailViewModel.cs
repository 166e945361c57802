/*
 * Backs the supplier account-detail screen. The user picks a supplier and a business type and may
 * enter a bill code, an account number and dates. GetResult then queries matching account records
 * through WareHouseConnect into CurrentAccountList. DicCurAccBizType maps numeric type keys to
 * display names: it fills the type drop-down, turns the chosen name back into a key for the query,
 * and turns keys in returned rows into names. Changing the supplier queries at once, while other
 * conditions take effect only when a search or type command runs; export re-runs the last query
 * and writes the rows to Excel.
 */
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.WWarehouseService;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace DepotManagement.ViewModels
{
    public class CurrentAccountDetailViewModel : Common.ViewModelBase.BaseViewModel, INotifyPropertyChanged
    {
        //索引  值(索引一定是数字 TWUnitAccount对象属性business_type和数据库查询时key值保持一致)
        private static Dictionary<string, string> DicCurAccBizType = new Dictionary<string, string>()
        {
            {"1","全部"},
            {"2","采购"},
            {"3","退货"},
            {"4","付款"},
            {"5","退款"},
        };

        /// <summary>
        /// Query object reused by every GetResult call and by the export, so the export runs with
        /// the conditions GetResult last set.
        /// </summary>
        TWUnitAccount unitAcc = new TWUnitAccount();

        private string _SelectedCurAccBizType;
        public CurrentAccountDetailViewModel()
        {
            // Init must run first: it fills the type list and selects a supplier, and that
            // selection already runs GetResult once. Refresh then queries again.
            Init();
            Refresh();
        }

        public string _supplierCode { get; set; }

        private ObservableCollection<string> _CurAccBizTypeList = new ObservableCollection<string>();
        public ObservableCollection<string> CurAccBizTypeList
        {
            get
            {
                return _CurAccBizTypeList;
            }
            set
            {
                _CurAccBizTypeList = value;
                RaisePropertyChanged("CurAccBizTypeList");
            }

        }
        /// <summary>
        /// 业务类型
        /// </summary>
        public string SelectedCurAccBizType
        {
            get
            {
                return _SelectedCurAccBizType;
            }
            set
            {
                // Only stores and notifies. The list is not re-queried until
                // SelectCurAccBizTypeCommand or SearchCommand runs.
                _SelectedCurAccBizType = value;
                RaisePropertyChanged("SelectedCurAccBizType");

            }
        }

        private DateTime? _beginDateTime = null;
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? BeginDateTime
        {
            get
            {
                return _beginDateTime;
            }
            set
            {
                _beginDateTime = value;
                RaisePropertyChanged("BeginDateTime");
            }
        }

        private DateTime? _endDateTime = null;
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? EndDateTime
        {
            get
            {
                return _endDateTime;
            }
            set
            {
                _endDateTime = value;
                RaisePropertyChanged("EndDateTime");
            }
        }


        private ObservableCollection<TWSupplier> _twSupplier;
        /// <summary>
        /// 供应商集合
        /// </summary>
        public ObservableCollection<TWSupplier> TwSupplier
        {
            get
            {
                if (_twSupplier == null)
                {
                    _twSupplier = new ObservableCollection<TWSupplier>();
                }
                return _twSupplier;
            }
            set
            {
                _twSupplier = value;
                RaisePropertyChanged("TwSupplier");
            }
        }

        private TWSupplier _selectedTwWSupplier = new TWSupplier();
        /// <summary>
        /// 供应商  (下拉)
        /// </summary>
        public TWSupplier SelectedTwWSupplier
        {
            get
            {
                return _selectedTwWSupplier;
            }
            set
            {
                _selectedTwWSupplier = value;
                // GetResult runs before the change notification, so the list is already updated
                // when the view is told of the new supplier.
                GetResult();
                RaisePropertyChanged("SelectedTwWSupplier");

            }
        }

        private string _code;
        /// <summary>
        /// 进退货单号
        /// </summary>
        public string Code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
                RaisePropertyChanged("Code");
            }
        }

        private string _accountCode;
        /// <summary>
        /// 账户号
        /// </summary>
        public string AccountCode
        {
            get
            {
                return _accountCode;
            }
            set
            {
                _accountCode = value;
                RaisePropertyChanged("AccountCode");
            }
        }

        private ObservableCollection<TWUnitAccount> _currentAccountList = new ObservableCollection<TWUnitAccount>();
        /// <summary>
        /// 往来账务明细
        /// </summary>
        public ObservableCollection<TWUnitAccount> CurrentAccountList
        {
            get
            {
                return _currentAccountList;
            }
            set
            {
                _currentAccountList = value;
                RaisePropertyChanged("CurrentAccountList");
            }
        }

        /// <summary>
        /// 搜索命令
        /// </summary>
        public DelegateCommand SearchCommand
        {
            get
            {
                return new DelegateCommand(ExecSearchCommand, CanExecExecSearchCommand);
            }
        }
        /// <summary>
        /// 搜索命令触发
        /// </summary>
        private void ExecSearchCommand()
        {
            GetResult();
        }
        /// <summary>
        /// 搜索命令条件
        /// </summary>
        /// <returns></returns>
        private bool CanExecExecSearchCommand()
        {
            return true;
        }

        /// <summary>
        /// 业务类型选择命令
        /// </summary>
        public DelegateCommand SelectCurAccBizTypeCommand
        {
            get
            {
                return new DelegateCommand(ExecSelectCurAccBizType, CanExecSelectCurAccBizType);
            }
        }
        private void ExecSelectCurAccBizType()
        {
            GetResult();
        }

        /// <summary>
        /// 业务类型选择命令条件
        /// </summary>
        /// <returns></returns>
        private bool CanExecSelectCurAccBizType()
        {
            return true;
        }

        #region 初始化控件数据  
        /// <summary>
        /// 初始化控件数据
        /// </summary>
        public void Init()
        {
            TWSupplier wSupplier = new Model.WWarehouseService.TWSupplier();
            //初始化枚举值
            for (int i = 1; i < DicCurAccBizType.Count + 1; i++)
            {
                // Relies on the keys being the numbers 1 to Count as strings. The names are added
                // in key order, so index 0 is "全部".
                CurAccBizTypeList.Add(DicCurAccBizType[i.ToString()]);
            }
            // The type is chosen before the supplier below, because setting the supplier runs
            // GetResult, which reads this selection.
            SelectedCurAccBizType = CurAccBizTypeList[0];
            try
            {
                TwSupplier = WareHouseConnect.SearchWSupplier(wSupplier, "1");
            }
            catch (Exception ex)
            {
                // A failed supplier query is only logged. TwSupplier then falls back to the empty
                // collection its getter creates, so the placeholder below still provides index 0.
                Console.WriteLine(ex.Message);
            }
            // Placeholder for every supplier, with only a title set; its supplier code is whatever
            // TWSupplier holds by default.
            TwSupplier.Insert(0, new TWSupplier() { _supplier_title = "所有供应商" });
            SelectedTwWSupplier = TwSupplier[0];
        }

        /// <summary>
        /// 页面初始化方法
        /// </summary>
        public void Refresh()
        {
            GetResult();
        }

        /// <summary>
        /// 化获取查询数据 
        /// </summary>
        public void GetResult()
        {
            DateTime? tempTime = null;
            unitAcc._where_begintime = BeginDateTime.HasValue == false ? tempTime : BeginDateTime.Value.Date;
            // Dates are cut to midnight, and the end moves to the start of the next day, so an end
            // of day D covers all of D. An unset date clears that bound.
            unitAcc._where_endtime = EndDateTime.HasValue == false ? tempTime : EndDateTime.Value.Date.AddDays(1).Date;

            // The same collection is cleared and refilled rather than replaced, so bound views
            // update through collection-change events.
            CurrentAccountList.Clear();
            unitAcc._code = Code;
            unitAcc._supplier_code = SelectedTwWSupplier._supplier_code;
            unitAcc._bank_code = AccountCode;
            // Reverse lookup from display name to key. "全部" gives "1" and sends no type condition.
            // A name not in the dictionary gives a null key, which also results in no type
            // condition.
            var b = DicCurAccBizType.FirstOrDefault(k => k.Value == SelectedCurAccBizType).Key;

            if (b != "1")
            {
                unitAcc._business_type = b;
            }
            else
            {
                unitAcc._business_type = null;
            }
            try
            {
                ObservableCollection<TWUnitAccount> tempDetail;
                tempDetail = WareHouseConnect.SelectTWUnitAccountDetail(unitAcc);

                TWUnitAccount unitAccount = null;
                foreach (TWUnitAccount unitAcco in tempDetail)
                {
                    // Each returned row is copied into a new object that holds only these six
                    // fields.
                    unitAccount = new TWUnitAccount();
                    string key = unitAcco._business_type;
                    // Rows come back with the numeric key, which is swapped for its display name.
                    // A key outside "1" to "5" makes the indexer throw, and the catch below
                    // rethrows it.
                    unitAccount._business_type = DicCurAccBizType[key];
                    unitAccount._create_time = unitAcco._create_time;
                    unitAccount._price = unitAcco._price;
                    unitAccount._bank_code = unitAcco._bank_code;
                    unitAccount._code = unitAcco._code;
                    unitAccount._supplier_code = unitAcco._supplier_code;
                    CurrentAccountList.Add(unitAccount);
                }
            }
            catch (System.Exception exception)
            {
                // Rethrows with only the message, so the original exception type and stack trace
                // are not carried along.
                throw new Exception(exception.Message);
            }
        }

        #region 列表导出Excel
        /// <summary>
        /// 导出命令
        /// </summary>
        public DelegateCommand<object> ExportCommand
        {
            get
            {
                return new DelegateCommand<object>(ExecExport, CanExecExport);
            }
        }

        /// <summary>
        /// 导出命令条件
        /// </summary>
        /// <returns></returns>
        private bool CanExecExport(object o)
        {
            return true;
        }
        private void ExecExport(object o)
        {
            ExportData();
        }

        /// <summary>
        /// 导出方法
        /// </summary>
        private void ExportData()
        {
            // Writes to Excel through the NPOI-based helper in three steps: choose a path, set the
            // data and column headers, then generate.
            Common.Utils.ExportToExcelByNPOI<TWUnitAccount, List<TWUnitAccount>> ex =
                new Common.Utils.ExportToExcelByNPOI<TWUnitAccount, List<TWUnitAccount>>();
            bool isSave =
                ex.SetSavePath("往来账务明细查询");
            // When SetSavePath returns false, nothing is exported.
            if (isSave == false)
            {
                return;
            }

            ex.dataToExport = CreateExportDataSoure();
            ex.customExportData = CreateDic();
            // DataTransformFunc is passed each property name and value and returns every value
            // unchanged.
            ex.GenerateExcel(DataTransformFunc);
        }

        private object DataTransformFunc(string name, object value)
        {
            object res = null;

            #region 过滤特定列，获取想要数据
            switch (name)
            {
                default:
                    res = value;
                    break;
            }
            #endregion
            return res;
        }

        private Dictionary<string, string> CreateDic()
        {
            // Maps six TWUnitAccount property names to their Chinese column headers.
            Dictionary<string, string> res = new Dictionary<string, string>();
            res["_create_time"] = "日期";
            res["_supplier_code"] = "供应商";
            res["_business_type"] = "业务类型";
            res["_price"] = "金额";
            res["_bank_code"] = "账户号";
            res["_code"] = "进退货单号";
            return res;
        }

        /// <summary>
        /// 创建导出数据源
        /// </summary>
        /// <returns></returns>
        private List<TWUnitAccount> CreateExportDataSoure()
        {
            ObservableCollection<TWUnitAccount> list = new ObservableCollection<TWUnitAccount>();
            // Queries again with unitAcc as GetResult last filled it, so edits to Code,
            // AccountCode or the dates made since the last search are not reflected. Rows get the
            // same key-to-name conversion as on screen.
            ObservableCollection<TWUnitAccount> tempUnit = WareHouseConnect.SelectTWUnitAccountDetail(unitAcc);
            TWUnitAccount unitAccount = null;
            foreach (TWUnitAccount unitAcco in tempUnit)
            {
                unitAccount = new TWUnitAccount();
                string key = unitAcco._business_type;
                unitAccount._business_type = DicCurAccBizType[key];
                unitAccount._create_time = unitAcco._create_time;
                unitAccount._price = unitAcco._price;
                unitAccount._bank_code = unitAcco._bank_code;
                unitAccount._code = unitAcco._code;
                unitAccount._supplier_code = unitAcco._supplier_code;
                list.Add(unitAccount);
            }

            return list.ToList();
        }
        #endregion

        #endregion
    }
}
