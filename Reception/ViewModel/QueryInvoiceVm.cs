/*
 * View model for an invoice query screen. It holds the filter fields (invoice type, date range,
 * guest name, room number) bound to the view and exposes the result page, the record list and the
 * aggregated totals. SearchInvoiceRecords builds a filter record from the fields, stores it in
 * thinvoice, fetches one page through HotelConnect, then asks for the amount and tax sums with the
 * same filter. Export reuses the stored filter rather than the current field values, so it
 * reflects the last executed search. Clearing the filters does not rerun the search.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Common.ViewModelBase;
using Model;
using Model.ServiceConnect;
using Model.HotelService;
using Common;
using Model.UserModels;
using Microsoft.Practices.Prism.Commands;
using log4net;
using Common.Command;
using System.Windows.Input;
using Common.Utils;

namespace Reception.ViewModel
{
    /// <summary>
    /// 发票查询
    /// </summary>
    public class QueryInvoiceVm : BaseViewModel
    {
        /// <summary>
        /// Filter built by the most recent SearchInvoiceRecords call and read by
        /// CreateExportDataSoure. It is assigned nowhere else, so it stays null until a search has
        /// run.
        /// </summary>
        THInvoiceRecords thinvoice;
        public QueryInvoiceVm()
        {
            DisPlayName = "发票查询";
        }

        #region 属性
        DataPage<THInvoiceRecords> _page;
        public DataPage<THInvoiceRecords> Page
        {
            get
            {
                // Created lazily so bindings see an empty page instead of null before the first
                // search.
                if (_page == null)
                {
                    _page = new DataPage<THInvoiceRecords>();
                }
                return _page;
            }
            set
            {
                _page = value;
                RaisePropertyChanged("Page");
            }
        }

        ObservableCollection<InvoiceTypeModel> _invoiceTypeList;
        /// <summary>
        /// 发票类型
        /// </summary>
        public ObservableCollection<InvoiceTypeModel> InvoiceTypeList
        {
            get
            {
                // Built on the first read. That read also selects the "全部" entry, which gives
                // SelectedInvoiceType its initial value. SearchInvoiceRecords dereferences
                // SelectedInvoiceType, and CleanCom relies on index 0 being the "全部" entry.
                if (_invoiceTypeList == null)
                {
                    _invoiceTypeList = new ObservableCollection<InvoiceTypeModel>();
                    _invoiceTypeList.Add(new InvoiceTypeModel { InvoiceType = "全部" });
                    _invoiceTypeList.Add(new InvoiceTypeModel { InvoiceType = "临客账务" });
                    _invoiceTypeList.Add(new InvoiceTypeModel { InvoiceType = "客人账务" });
                    _invoiceTypeList.Add(new InvoiceTypeModel { InvoiceType = "会员充值" });
                    _invoiceTypeList.Add(new InvoiceTypeModel { InvoiceType = "单位结算" });
                    //默认显示全部
                    SelectedInvoiceType = _invoiceTypeList[0];
                }
                return _invoiceTypeList;
            }
            set
            {
                // Replacing the list does not change SelectedInvoiceType, which may then point at
                // an item outside the new list.
                _invoiceTypeList = value;
                RaisePropertyChanged("InvoiceTypeList");
            }
        }

        InvoiceTypeModel _selectedInvoiceType;
        /// <summary>
        /// 被选中的发票类型
        /// </summary>
        public InvoiceTypeModel SelectedInvoiceType
        {
            get
            {
                return _selectedInvoiceType;
            }
            set
            {
                _selectedInvoiceType = value;
                RaisePropertyChanged("SelectedInvoiceType");
            }
        }

        DateTime? _beginDateTime;
        /// <summary>
        /// 开始开票时间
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

        DateTime? _endDateTime;
        /// <summary>
        /// 结束开票时间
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

        string _name;
        /// <summary>
        /// 房客姓名
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        string _Roomn;
        /// <summary>
        /// 房间号
        /// </summary>
        public string Roomn
        {
            get
            {
                return _Roomn;
            }
            set
            {
                _Roomn = value;
                RaisePropertyChanged("Roomn");
            }
        }

        ObservableCollection<THInvoiceRecords> _InvoiceRecordsList;
        /// <summary>
        /// 发票集合
        /// </summary>
        public ObservableCollection<THInvoiceRecords> InvoiceRecordsList
        {
            // Created lazily so the view never binds to null. Each search replaces the whole
            // collection with Page.List.
            get { return _InvoiceRecordsList ?? (_InvoiceRecordsList = new ObservableCollection<THInvoiceRecords>()); }
            set
            {
                _InvoiceRecordsList = value;
                RaisePropertyChanged("InvoiceRecordsList");
            }
        }

        bool _isInquiry;
        /// <summary>
        /// 是否查询过
        /// </summary>
        public bool IsInquiry
        {
            get
            {
                return _isInquiry;
            }
            set
            {
                _isInquiry = value;
                RaisePropertyChanged("IsInquiry");
            }
        }

        string _isremark = "更多>>";
        /// <summary>
        /// 控制扩展面板
        /// </summary>
        public string IsRemark
        {
            get
            {
                return _isremark;
            }
            set
            {
                _isremark = value;
                RaisePropertyChanged("IsRemark");
            }

        }
        /// <summary>
        /// Set only by GetHInvoiecAggregated. If the server result lacks the key, the previous
        /// total stays.
        /// </summary>
        decimal _SumInvoiceAmount;
        /// <summary>
        /// 累计开票金额
        /// </summary>
        public decimal SumInvoiceAmount
        {
            get { return _SumInvoiceAmount; }
            set
            {
                _SumInvoiceAmount = value;
                RaisePropertyChanged("SumInvoiceAmount");
            }
        }

        decimal _SumInvoiceTax;
        /// <summary>
        /// 累计开票税金
        /// </summary>
        public decimal SumInvoiceTax
        {
            get { return _SumInvoiceTax; }
            set
            {
                _SumInvoiceTax = value;
                RaisePropertyChanged("SumInvoiceTax");
            }
        }
        #endregion

        #region 命令
        RelayCommand _cleanCommand;
        public ICommand CleanCommand
        {
            get
            {
                // The command is created once and cached. Its parameter is ignored.
                return _cleanCommand ?? (_cleanCommand = new RelayCommand(param =>
                {
                    CleanCom();
                }));
            }
        }
        #endregion
        /// <summary>
        /// 执行清空命令
        /// </summary>
        void CleanCom()
        {
            // Resets every filter field to empty and the type back to "全部". Reading
            // InvoiceTypeList here builds the list if it does not exist yet. The results and
            // totals stay as they are until the next search.
            BeginDateTime = null;
            EndDateTime = null;
            Name = null;
            Roomn = null;
            SelectedInvoiceType = InvoiceTypeList[0];
        }

        #region 导出
        /// <summary>
        /// 导出命令
        /// </summary>
        public DelegateCommand<object> ExportCommand
        {
            get
            {
                // A new DelegateCommand is returned on every get. CanExecExport always returns
                // true, so the command is always enabled.
                return new DelegateCommand<object>(ExecExport, CanExecExport);
            }
        }

        private void ExecExport(object o)
        {
            ExportData();

        }

        private void ExportData()
        {
            ExportToExcelByNPOI<THInvoiceRecords, List<THInvoiceRecords>> export = new ExportToExcelByNPOI<THInvoiceRecords, List<THInvoiceRecords>>();
            // Data is built and the workbook generated only when SetSavePath returns true.
            bool result = export.SetSavePath("发票查询");
            if (result)
            {
                export.dataToExport = CreateExportDataSoure();
                // Keys name THInvoiceRecords members and values are the Chinese column headers.
                export.customExportData = CreateDic_Guest();//中文属性名  英文属性名
                // DataTransformFunc_Guest is passed in as the per-value conversion callback.
                export.GenerateExcel(DataTransformFunc_Guest);
            }
        }
        /// <summary>
        /// 特殊属性值转换函数
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        private object DataTransformFunc_Guest(string name, object value)
        {
            object ret = null;
            // The switch has only a default case, so every value comes back unchanged. A case per
            // property name is where a column-specific conversion would go.
            switch (name)
            {
                default: ret = value; break;
            }
            return ret;
        }
        /// <summary>
        /// 创建待导出数据
        /// </summary>
        private Dictionary<string, string> CreateDic_Guest()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>
            {
                { "_guest_name", "姓名" },
                { "_room_no","房号"},
                { "_consume_amount", "消费金额"},
                { "_invoice_type", "发票类型" },
                { "_invoice_amount", "开票金额" },
                { "_invoice_no", "发票号码"},
                { "_invoice_tax","税金"},
                { "_invoice_operator","开票人" },
                { "_invoice_datetime", "开票时间" }
            };
            return dic;
        }

        /// <summary>
        /// 创建待客人消费记录导出的数据源
        /// </summary>
        /// <returns></returns>
        private List<THInvoiceRecords> CreateExportDataSoure()
        {
            List<THInvoiceRecords> invoicelst = new List<THInvoiceRecords>();
            // A null DateTime? gives an empty string from ToString(), so this test is true when
            // any filter field is filled. Both branches issue the same query with the stored
            // thinvoice filter and null in place of the paging object, so the result does not
            // depend on this test. The fields tested here are the current UI values, while the
            // query uses the filter captured at the last search.
            if (!string.IsNullOrEmpty(BeginDateTime.ToString()) || !string.IsNullOrEmpty(EndDateTime.ToString()) ||
                !string.IsNullOrEmpty(Name) || !string.IsNullOrEmpty(Roomn))
            {
                DataPage<THInvoiceRecords> filteredlst = HotelConnect.SearchHInvoiceRecords(thinvoice, null);
                // Each item is appended to invoicelst. The new THInvoiceRecords is immediately
                // replaced by the reference from the page, so invoicelst holds the same record
                // objects.
                for (int j = 0; j < filteredlst.List.Count(); j++)
                {
                    THInvoiceRecords model_inside = new THInvoiceRecords();
                    model_inside = filteredlst.List[j];
                    invoicelst.Add(model_inside);
                }
            }
            else
            {
                DataPage<THInvoiceRecords> thinvoicelst = HotelConnect.SearchHInvoiceRecords(thinvoice, null);
                for (int j = 0; j < thinvoicelst.List.Count(); j++)
                {
                    THInvoiceRecords model_inside = new THInvoiceRecords();
                    model_inside = thinvoicelst.List[j];
                    invoicelst.Add(model_inside);
                }
            }
            return invoicelst;
        }

        private bool CanExecExport(object o)
        {
            // No condition is checked, so export is allowed even before any search has run.
            return true;
        }
        #endregion
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="pageIndex">当前页</param>
        /// <param name="pageSize">每页显示数</param>
        public void SearchInvoiceRecords(int pageIndex, int pageSize)
        {
            // IsBusy is raised before the load starts and cleared only in the completion callback.
            IsBusy = true;
            AsyncLoadData async = new AsyncLoadData();
            async.LoadData(() =>
            {
                //查询对象
                THInvoiceRecords thInvoiceRecords = new THInvoiceRecords
                {
                    _invoice_type = SelectedInvoiceType.InvoiceType == "全部" ? null : SelectedInvoiceType.InvoiceType,//发票类型
                    _guest_name = Name,//客人Name
                    _room_no = Roomn,//房间号
                    _invoice_begin_datetime = BeginDateTime,//开始时间
                    _invoice_end_datetime = EndDateTime//结束时间
                };
                // Kept so a later export queries with exactly this filter.
                thinvoice = thInvoiceRecords;
                // Paging comes straight from the caller's pageIndex and pageSize.
                PageUtil pageUtil = new PageUtil
                {
                    _pageIndex = pageIndex,
                    _pagesize = pageSize
                };
                //调用查询方法
                Page = HotelConnect.SearchHInvoiceRecords(thInvoiceRecords, pageUtil);
                //发票集合
                InvoiceRecordsList = Page.List;
                //统计消费金额总和  发票总金额
                GetHInvoiecAggregated(thInvoiceRecords);
            }, () =>
              {
                  // Completion callback, which returns the view to its idle state.
                  IsBusy = false;
              });
        }
        /// <summary>
        /// 删除发票
        /// </summary>
        /// <param name="thInvoiceRecords"></param>
        public bool DeleteHInvoiceRecords(THInvoiceRecords thInvoiceRecords)
        {
            // Forwards to the service and returns its result. The displayed list and totals are
            // not refreshed here.
            return HotelConnect.DeleteHInvoiceRecords(thInvoiceRecords);
        }
        /// <summary>
        /// 统计发票总金额
        /// </summary>
        /// <param name="thInvoiceRecords"></param>
        void GetHInvoiecAggregated(THInvoiceRecords thInvoiceRecords)
        {
            // The service returns totals keyed by name. Only the two keys tested below are used,
            // and any other key is ignored.
            Dictionary<object, object> diclest = HotelConnect.GetHInvoiecAggregated(thInvoiceRecords);
            foreach (KeyValuePair<object, object> key in diclest)
            {
                // "SumInvoiceAmount".Equals(key.Key) is true only when the key is a string with
                // exactly this text.
                if ("SumInvoiceAmount".Equals(key.Key))//开票金额
                {
                    // A null value becomes 0 through ?? 0. For example, {"SumInvoiceAmount":
                    // 1250.5, "SumInvoiceTax": null} gives SumInvoiceAmount 1250.5 and
                    // SumInvoiceTax 0.
                    SumInvoiceAmount = Convert.ToDecimal(key.Value ?? 0);
                    continue;
                }
                if ("SumInvoiceTax".Equals(key.Key))//税金金额
                {
                    SumInvoiceTax = Convert.ToDecimal(key.Value ?? 0);
                    continue;
                }
            }
        }
    }
}
