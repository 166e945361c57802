/*
 * Loads the stock-alarm list from WareHouseConnect.SearchInventoryAlarm into TwGoodsStores on
 * construction and on Refresh, and exports that list to Excel with five columns. Export uses the
 * rows already loaded instead of querying again.
 */
using Model.WWarehouseService;
using Microsoft.Practices.Prism.Commands;
using System;
using Model;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace DepotManagement.ViewModels
{
    public class InventoryWarningReportViewModel : Common.ViewModelBase.BaseViewModel
    {

        private ObservableCollection<InventoryWarning> _twGoodsStores;
        public InventoryWarningReportViewModel()
        {
            DisPlayName = "库存预警报告";
            Refresh();
        }







        /// <summary>
        /// Nothing here sets its fields, so every Refresh sends the same query.
        /// </summary>
        private TWGoodsStore wGoodsStore = new TWGoodsStore();
        public void Refresh()
        {



            try
            {
                TwGoodsStores = WareHouseConnect.SearchInventoryAlarm(wGoodsStore);
            }
            catch (Exception ex)
            {
                // A failed query is only logged, and TwGoodsStores keeps its previous contents.
                Console.WriteLine(ex.Message);
            }

        }




        /// <summary>
        /// 库存集合
        /// </summary>
        public ObservableCollection<InventoryWarning> TwGoodsStores
        {
            get
            {
                // Created on first read so the getter never returns null, which lets the export
                // iterate it even before any successful load.
                if (_twGoodsStores == null)
                {
                    _twGoodsStores = new ObservableCollection<InventoryWarning>();
                }
                return _twGoodsStores;
            }
            set
            {
                _twGoodsStores = value;
                RaisePropertyChanged("TwGoodsStores");
            }
        }
        #region 导出命令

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

        private void ExecExport(object o)
        {
            ExportData();
        }

        /// <summary>
        /// 导出
        /// </summary>
        private void ExportData()
        {


            Common.Utils.ExportToExcelByNPOI<InventoryWarning, System.Collections.Generic.List<InventoryWarning>> ex =
                new Common.Utils.ExportToExcelByNPOI<InventoryWarning, System.Collections.Generic.List<InventoryWarning>>();
            bool isSave =
                ex.SetSavePath("OTA账务导出");
            // When SetSavePath returns false, nothing is exported.
            if (isSave == false)
            {
                return;
            }

            ex.dataToExport = CreateExportDataSoure();
            ex.customExportData = CreateDic_Guest();
            // DataTransformFunc_Guest returns each value unchanged.
            ex.GenerateExcel(DataTransformFunc_Guest);
        }

        private object DataTransformFunc_Guest(string name, object value)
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

        private System.Collections.Generic.Dictionary<string, string> CreateDic_Guest()
        {
            // Maps five InventoryWarning property names to their Chinese column headers.
            System.Collections.Generic.Dictionary<string, string> res = new System.Collections.Generic.Dictionary<string, string>();

            res["GoodsTitle"] = "品名";
            res["StoreNum"] = "当前库存";
            res["UnitTitle"] = "单位";
            res["Maximum"] = "最高库存量";
            res["Minimum"] = "最低库存量";
            return res;
        }

        /// <summary>
        /// 创建导出数据源
        /// </summary>
        /// <returns></returns>
        private System.Collections.Generic.List<InventoryWarning> CreateExportDataSoure()
        {
            System.Collections.Generic.List<InventoryWarning> res = 
                new System.Collections.Generic.List<InventoryWarning>();


            InventoryWarning inventoryWarning = null;
            foreach (InventoryWarning unitAcco in TwGoodsStores)
            {
                inventoryWarning = new InventoryWarning();
                // The new object is replaced at once, so the export list holds the same
                // InventoryWarning instances shown on screen, not copies.
                inventoryWarning = unitAcco;


                res.Add(inventoryWarning);
            }





            return res;
        }

        private bool CanExecExport(object o)
        {
            return true;
        }
        #endregion
    }
}
