/*
 * Backs a warehouse sales report. The constructor loads warehouses (flag "1") headed by a "所有仓库"
 * entry with no code, then runs a first query. Each search builds a TWSale filter from the chosen
 * warehouse and the optional date range, replaces WSaleList with the service result and keeps that
 * filter in the sale field. Export asks for a save path, queries again with the stored filter and
 * writes the rows to Excel through ExportToExcelByNPOI. It uses a property-to-caption map and a
 * pass-through value transform.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common.ViewModelBase;
using Model;
using System.Windows;
using Model.WWarehouseService;

using Microsoft.Practices.Prism.Commands;
using Common.Utils;




namespace DepotManagement.ViewModels
{
    /// <summary>
    /// 仓库销售统计报表
    /// </summary>
    public class SalesStatisticsReportVm : BaseViewModel
    {
       

        

        /// <summary>
        /// Holds the filter of the last completed search; ExportData reuses it, so an export
        /// follows the last search rather than the current pickers.
        /// </summary>
        TWSale sale = new TWSale();
        #region  属性

        private ObservableCollection<WSale> _WSaleList = new ObservableCollection<WSale>();
        public ObservableCollection<WSale> WSaleList
        {
            get
            {
                return _WSaleList;
            }
            set
            {
                _WSaleList = value;
                this.RaisePropertyChanged("WSaleList");
            }
        }
        private ObservableCollection<TWWarehouse> _WarehouseList = new ObservableCollection<TWWarehouse>();
        public ObservableCollection<TWWarehouse> WarehouseList
        {
            get
            {
                return _WarehouseList;
            }
            set
            {
                _WarehouseList = value;
                this.RaisePropertyChanged("WarehouseList");
            }
        }

        private DateTime? _BeginDate = null;
        public DateTime? BeginDate
        {
            set
            {
                _BeginDate = value;
                this.RaisePropertyChanged("BeginDate");
            }
            get
            {
                return _BeginDate;
            }
        }

        private DateTime? _EndDate = null;

        public DateTime? EndDate
        {
            set
            {
                _EndDate = value;
                this.RaisePropertyChanged("EndDate");
            }
            get
            {
                return _EndDate;
            }
        }

        private TWWarehouse _SelectTwWarehouse = new TWWarehouse();

        public TWWarehouse SelectTwWarehouse
        {
            get { return _SelectTwWarehouse; }
            set
            {
                _SelectTwWarehouse = value;
                this.RaisePropertyChanged("SelectTwWarehouse");
            }
        }
        #endregion

        #region  构造函数

        public SalesStatisticsReportVm()
        {
            // Init runs first so that GetSaleData reads the all-warehouses entry as the selection.
            Init();
            Refresh();
        }

        #endregion

        #region 初始化

        private void Init()
        {
            WarehouseList = WareHouseConnect.SearchWWarehouse(new TWWarehouse(), "1");
            // This entry carries a null code, the same value that is sent when nothing is
            // selected.
            WarehouseList.Insert(0, new TWWarehouse() { _warehouse_title = "所有仓库", _warehouse_code = null });
            SelectTwWarehouse = WarehouseList[0];
        }

        public void Refresh()
        {
            GetSaleData();
        }
        #endregion

        #region 获取数据

        private void GetSaleData()
        {
            try
            {
                WSaleList.Clear();
                TWSale k = new TWSale();
                // A null selection and the all-warehouses entry both send a null code.
                k._warehouse_code = SelectTwWarehouse != null ? SelectTwWarehouse._warehouse_code : null;
                k._where_begintime = BeginDate == null ? null : BeginDate.Value.Date;
                // The end bound moves to midnight after the chosen day, e.g. day D becomes D+1 at
                // 00:00, so all of day D lies before it; an empty date sends null.
                k._where_endtime = EndDate == null ? null : EndDate.Value.Date.AddDays(1);

                WSaleList = WareHouseConnect.SearchWSale(k);
                // Stored only after the query returns, so a query that throws leaves the previous
                // filter in place for export.
                sale = k;
            }
            catch (Exception)
            {

                throw;
            }

        }


        #endregion

        #region 查询命令
        public DelegateCommand SearchCommand
        {
            get { return new DelegateCommand(this.ExecSearch, this.CanExecSearch); }
        }
        private void ExecSearch()
        {
            GetSaleData();
        }

        private bool CanExecSearch()
        {
            return true;
        }
        #endregion

        #region 导出命令

        /// <summary>
        /// 导出到excle命令
        /// </summary>
        public DelegateCommand<object> ExportCommand
        {
            get { return new DelegateCommand<object>(this.ExecExport, this.CanExecExport); }
        }
        private bool CanExecExport(object o)
        {
            return true;
        }

        private void ExecExport(object o)
        {
            ExportData();
        }

        private void ExportData()
        {
            ExportToExcelByNPOI<WSale, List<WSale>> _export = new ExportToExcelByNPOI<WSale, List<WSale>>();
            // If no save path is set (false), nothing is queried or written.
            bool isSetSuccessPath = _export.SetSavePath("销售明细查询");
            if (isSetSuccessPath)
            {
                _export.dataToExport = CreateExportDataSoure();
                _export.customExportData = CreateDic();
                // DataTransformFunc hands back each value unchanged, so the exported values are
                // the raw property values.
                _export.GenerateExcel(DataTransformFunc);
            }
        }

        /// <summary>
        /// 如果数据需要转换，定义转换规则
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private object DataTransformFunc(string name, object value)
        {
            object k = null;
            k = value;
            return k;
        }

        /// <summary>
        /// 创建生成excel的字典，字典的key应该遵照实体类中的命名系统
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> CreateDic()
        {
            // Keys name WSale properties and values are their column captions.
            return new Dictionary<string, string>() { { "GoodsTitle", "品名" }, 
               { "Saletime", "销售时间" }, { "Num", "数量" }, 
        { "Price", "单价" }, { "GoodsTotalAmount", "金额" } };
        }

        /// <summary>
        /// 创建Excel数据源
        /// </summary>
        /// <returns></returns>
        private List<WSale> CreateExportDataSoure()
        {
           

           

            // Queries the service again with the stored filter instead of copying WSaleList, so
            // the file holds current data for the last search's conditions.
            ObservableCollection<WSale> list = WareHouseConnect.SearchWSale(sale);

           

           
            List<WSale> list2 = (from p in list
                                    select p).ToList();
            return list2;
        }
        #endregion

    }
}
