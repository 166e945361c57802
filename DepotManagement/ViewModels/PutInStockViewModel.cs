/*
 * Backs an inbound-stock screen. It loads goods-in records from WareHouseConnect into
 * PutInSerialNoList, and picking one record loads that record's detail lines into
 * TwPutInDetailList. A search rebuilds the shared twGoodsIn filter from the code text and the
 * optional date range. A search runs when SearchText changes, after the add-goods dialog closes,
 * or through SearchCommand. Printing puts the selected record, its detail lines and one
 * unit-account lookup into a print model and passes it to CommonPrint.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Commands;
using Model;

using Common;

namespace DepotManagement.ViewModels
{
    public class PutInStockViewModel : BaseViewModel
    {
        public PutInStockViewModel()
        {
            // Loads the list once at construction, before any filter has been entered.
            Refresh();
        }

        public void Refresh()
        {
            //更新长属性，刷新界面
            GetSearchWGoodsIn();
        }

        private void GetSearchWGoodsIn()
        {
            // Queries with a fresh, empty TWGoodsIn instead of twGoodsIn, so Refresh does not send
            // the dates and code text that ExecSearch would send.
            PutInSerialNoList = Model.WareHouseConnect.QueryWGoodsIn(new Model.WWarehouseService.TWGoodsIn());
        }

        private ObservableCollection<PutInSerialNo> _PutInSerialNoList = new ObservableCollection<PutInSerialNo>();
        public ObservableCollection<PutInSerialNo> PutInSerialNoList
        {
            get
            {
                return _PutInSerialNoList;
            }
            set
            {
                _PutInSerialNoList = value;
                this.RaisePropertyChanged("PutInSerialNoList");
            }
        }

        private PutInSerialNo _SelectPutInSerialNo;

        public PutInSerialNo SelectPutInSerialNo
        {
            get { return _SelectPutInSerialNo; }
            set
            {
                _SelectPutInSerialNo = value;
                this.RaisePropertyChanged("SelectPutInSerialNo");
                // Clearing the selection (null) leaves the previous detail lines in place; only a
                // non-null record triggers a detail query keyed by its InCode.
                if (SelectPutInSerialNo != null)
                {
                    //存储入库单号
                    Model.WWarehouseService.TWGoodsIn PutInSerialNo = new Model.WWarehouseService.TWGoodsIn();
                    PutInSerialNo._in_code = SelectPutInSerialNo.InCode;
                    TwPutInDetailList.Clear();
                    TwPutInDetailList = Model.WareHouseConnect.SearchWGoodsIn(PutInSerialNo);
                }
            }
        }

        private ObservableCollection<PutInSerialNo> _TwPutInDetailList = new ObservableCollection<PutInSerialNo>();

        public ObservableCollection<PutInSerialNo> TwPutInDetailList
        {
            get
            {
                return _TwPutInDetailList;
            }
            set
            {
                _TwPutInDetailList = value;
                this.RaisePropertyChanged("TwPutInDetailList");
            }
        }

        private string _SearchText;
        public string SearchText
        {
            get { return _SearchText; }
            set
            {
                _SearchText = value;
                this.RaisePropertyChanged("SearchText");
                // Every edit of the text reruns the search, so the list follows the text without a
                // separate search click, at the cost of one query per change.
                ExecSearch();
            }
        }
        /// <summary>
        /// Shared filter object: each ExecSearch run overwrites its date and code fields on this
        /// same instance.
        /// </summary>
        private Model.WWarehouseService.TWGoodsIn _twGoodsIn = new Model.WWarehouseService.TWGoodsIn();
        public Model.WWarehouseService.TWGoodsIn twGoodsIn
        {
            get
            {
                return _twGoodsIn;
            }
            set
            {
                _twGoodsIn = value;
                this.RaisePropertyChanged("twGoodsIn");
            }
        }

        private DateTime? _BeginDateTime = null;
        public DateTime? BeginDateTime
        {
            set
            {
                _BeginDateTime = value;
                this.RaisePropertyChanged("BeginDateTime");
            }
            get
            {
                return _BeginDateTime;
            }
        }

        private DateTime? _EndDateTime = null;

        public DateTime? EndDateTime
        {
            set
            {
                _EndDateTime = value;
                this.RaisePropertyChanged("EndDateTime");
            }
            get
            {
                return _EndDateTime;
            }
        }
        /// <summary>
        /// 添加货物
        /// </summary>
        public DelegateCommand AddGoodsCommand
        {
            get
            {
                // A new command object is built on each read of the property; CanExecAddGoods
                // always allows it.
                return new DelegateCommand(ExecAddGoods, CanExecAddGoods);
            }
        }

        private void ExecAddGoods()
        {
            DepotManagement.ChildWindow.PutInGoodsView view = new ChildWindow.PutInGoodsView();
            view.Owner = System.Windows.Application.Current.MainWindow;
            // ShowDialog blocks until the child window closes, so the search that follows sees
            // whatever that window saved.
            view.ShowDialog();
            ExecSearch();

        }

        private bool CanExecAddGoods()
        {
            return true;
        }

        public DelegateCommand PrintRKD
        {
            get { return new DelegateCommand(this.ExecPrint, this.CanPrint); }
        }

        private bool CanPrint()
        {
            return true;
        }
        private void ExecPrint()
        {
            if (SelectPutInSerialNo == null)
            {
                return;
            }

            PrintDocument.PrintModel.GoodsInPrintModel model = new PrintDocument.PrintModel.GoodsInPrintModel();
            List<PrintDocument.PrintModel.BillInfo> goodslist = new List<PrintDocument.PrintModel.BillInfo>();
            model.InvoiceName = "入库单";
            model.HotelName = User.GetHotel()._name;
            model.PrintTime = DateTime.Now.ToString("yyyy-MM-d HH:mm");
            // The bill number is requested from the serial-number service on every print,
            // separately from the record's own InCode, which is printed as OrderNo.
            model.InvoiceNo = Model.ServiceConnect.SerialNoConnect.GetBillNo("RKD");
            model.LogoSourceA4 = CommonFun.GetHotelLogo();
            model.SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png";
            model.LogoSource76 = CommonFun.GetHotelLogo();
            model.QRSource76 = CommonFun.GetHotelQR();
            model.OrderNo = SelectPutInSerialNo.InCode;
            model.Cashier = SelectPutInSerialNo.Creater;
            model.Manager = SelectPutInSerialNo.Operator;
            model.InDepotTime = SelectPutInSerialNo.InDateTime.ToString();
            model.Supplier = SelectPutInSerialNo.SupplierName;
            Model.WWarehouseService.TWUnitAccount unit=new Model.WWarehouseService.TWUnitAccount();
            unit._code= SelectPutInSerialNo.InCode;
            // The lookup is keyed by the record's InCode plus business type "4". Payment is filled
            // only when the lookup returns at least one row; otherwise it stays unset.
            unit._business_type="4";

            var res= Model.WareHouseConnect.SelectTWUnitAccountDetail(unit);
            if (res.Count>0)
            {
                model.Payment=res.Single()._price.ToString();
            }
            model.InDepot = SelectPutInSerialNo.WarehouseName;
            model.Sum = SelectPutInSerialNo.InMoney.ToString();
            // The rebate is printed as it stands with a percent sign appended, e.g. 95 becomes
            // "95%".
            model.DiscountRate = SelectPutInSerialNo.Rebate.ToString() + "%";
            model.Comments = SelectPutInSerialNo.Remark;
            #region 货品信息
            // Detail lines come from whatever the last selection loaded into TwPutInDetailList;
            // null entries are skipped.
            TwPutInDetailList.ToList().ForEach(a =>
            {
                if (a != null)
                {
                    PrintDocument.PrintModel.BillInfo info = new PrintDocument.PrintModel.BillInfo();
                    info.GoodsName = a.goods_title;
                    info.GoodsCount = a.goods_num.ToString();
                    info.InPrice = a.in_price.ToString();
                    // The line total is price times quantity, converted to float and rounded to
                    // two decimals, e.g. 3.333 × 3 = 9.999 prints as "10".
                    info.TotalPrice = Math.Round(Convert.ToSingle(a.in_price * a.goods_num), 2).ToString();
                    goodslist.Add(info);
                }
            });
            model.GoodsList = goodslist;
            #endregion
            PrintDocument.CommonPrint.Print("RKD", new List<string> { SelectPutInSerialNo.InCode }, true, model, "0", 0);
        }

        public DelegateCommand SearchCommand
        {
            get { return new DelegateCommand(this.ExecSearch, this.CanExecSearch); }
        }

        private void ExecSearch()
        {
            DateTime? Data = null;//创建空值
            // A missing date sends null for that bound; a given begin date is cut to midnight, so
            // its time part is dropped.
            twGoodsIn._where_begintime = BeginDateTime == null ? Data : BeginDateTime.Value.Date;
            // The end bound moves to midnight after the chosen day, e.g. day D at 15:30 becomes
            // D+1 at 00:00, so all of day D falls before it.
            twGoodsIn._where_endtime = EndDateTime == null ? Data : EndDateTime.Value.Date.AddDays(1);

            twGoodsIn._in_code = SearchText;
            PutInSerialNoList = Model.WareHouseConnect.QueryWGoodsIn(twGoodsIn);
        }

        private bool CanExecSearch()
        {
            return true;
        }

    }
}
