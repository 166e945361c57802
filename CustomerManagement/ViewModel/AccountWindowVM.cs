/*
 * Holds a list of charge-to-account rows handed in by the caller and writes it to an Excel file
 * when ExportCommand runs. ExportData asks the NPOI exporter for a save path, then gives it the
 * rows, a property-to-header dictionary from CreateDic and DataTransformFunc, and lets it build
 * the workbook.
 */
using Common.ViewModelBase;
using Model.HotelService;
using Model.UserService;
using Microsoft.Practices.Prism.Commands;
using System.Collections.Generic;
using System.ComponentModel;

namespace CustomerManagement.ViewModel
{
    public class AccountWindowVM : BaseViewModel, INotifyPropertyChanged
    {
        public AccountWindowVM(List<UnitResultPara> accountlist)
        {
            // Goes through the setter so bindings are notified; a null list is replaced by an
            // empty one on first read.
            AccoutList = accountlist;
        }

        private List<UnitResultPara> _accoutList;
        /// <summary>
        /// 挂账列表
        /// </summary>
        public List<UnitResultPara> AccoutList
        {
            get { return _accoutList ?? (_accoutList = new List<UnitResultPara>()); }
            set
            {
                _accoutList = value;
                RaisePropertyChanged("AccoutList");
            }
        }
        /// <summary>
        /// 导出数据
        /// </summary>
        public DelegateCommand<object> ExportCommand { get { return new DelegateCommand<object>(this.ExecExport, this.CanExecExport); } }

        private void ExecExport(object o)
        {
            ExportData();
        }

        private void ExportData()
        {
            Common.Utils.ExportToExcelByNPOI<UnitResultPara, List<UnitResultPara>> exportData = new Common.Utils.ExportToExcelByNPOI<UnitResultPara, List<UnitResultPara>>();
            // SetSavePath is given the default file name; when it returns false, no data is
            // assigned and no workbook is generated.
            bool resultbool = exportData.SetSavePath("挂账账务");
            if (resultbool)
            {
                exportData.dataToExport = CreateExportDataSoure();
                exportData.customExportData = CreateDic();
                // GenerateExcel is handed DataTransformFunc to convert each value by property
                // name; here every value passes through unchanged.
                exportData.GenerateExcel(DataTransformFunc);
            }
        }
        /// <summary>
        /// 根据属性名称 进行 数据转换
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private object DataTransformFunc(string name, object value)
        {
            object obj = null;
            obj = value;
            return obj;
        }
        /// <summary>
        /// 创建 Excel 栏目 字典
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> CreateDic()
        {
            Dictionary<string, string> dicProForColumns = new Dictionary<string, string>();
            // Keys are UnitResultPara property names and values are the column headers;
            // Dictionary.Add throws on a duplicate key, so each property can appear only once.
            dicProForColumns.Add("Time","消费时间");
            dicProForColumns.Add("RoomNo", "房号");
            dicProForColumns.Add("Name", "客人姓名");
            dicProForColumns.Add("UnitName", "单位名称");
            dicProForColumns.Add("BusinessDetail", "营业项目");
            dicProForColumns.Add("Money", "金额");
            return dicProForColumns;
        }
        /// <summary>
        /// 创建要导出的数据
        /// </summary>
        /// <returns></returns>
        private List<UnitResultPara> CreateExportDataSoure()
        {
            List<UnitResultPara> source = new List<UnitResultPara>();
            // Returns the same list instance that backs AccoutList rather than a copy.
            source = AccoutList;
            return source;
        }
        private bool CanExecExport(object o)
        {
            // Export is always enabled, even when the list is empty.
            return true;
        }
    }
}
