using System;
using System.Collections.ObjectModel;
using System.Linq;
using Common;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Commands;
using Model.HotelService;
using Model.ServiceConnect;

namespace CustomerManagement.ViewModel
{
    /// <summary>
    /// 协议单位应收账款查询：本店在日期范围内的单位账（HotelConnect.LS_SearchHUnitAccount），按页显示
    /// </summary>
    public class UnitReceivablesQueryViewModel : BaseViewModel
    {
        public UnitReceivablesQueryViewModel()
        {
            Query();
        }

        private string _unitName;
        public string UnitName
        {
            get { return _unitName; }
            set { _unitName = value; RaisePropertyChanged("UnitName"); }
        }

        private DateTime? _beginDate;
        public DateTime? BeginDate
        {
            get { return _beginDate; }
            set { _beginDate = value; RaisePropertyChanged("BeginDate"); }
        }

        private DateTime? _endDate;
        public DateTime? EndDate
        {
            get { return _endDate; }
            set { _endDate = value; RaisePropertyChanged("EndDate"); }
        }

        /// <summary>上次查询的日期（导出用）</summary>
        public DateTime? BeginDate_old { get; private set; }
        public DateTime? EndDate_old { get; private set; }

        public int pageIndex = Constants.PageIndex;
        public int pageSize = Constants.Pagesize;

        private ObservableCollection<THUnitAccount> _pList = new ObservableCollection<THUnitAccount>();
        public ObservableCollection<THUnitAccount> pList
        {
            get { return _pList; }
            set { _pList = value; RaisePropertyChanged("pList"); }
        }

        public DelegateCommand QueryCommand
        {
            get { return new DelegateCommand(() => { pageIndex = Constants.PageIndex; Query(); }); }
        }

        public DelegateCommand<object> PageChangedCommand
        {
            get { return new DelegateCommand<object>(o => { pageIndex = Convert.ToInt32(o); Query(); }); }
        }

        /// <summary>查询结果总条数（分页控件用）</summary>
        private int _itemCount;
        public int ItemCount
        {
            get { return _itemCount; }
            set { _itemCount = value; RaisePropertyChanged("ItemCount"); }
        }

        public void Query()
        {
            BeginDate_old = BeginDate;
            EndDate_old = EndDate;
            var all = HotelConnect.LS_SearchHUnitAccount(Condition(BeginDate, EndDate));
            ItemCount = all.Count;
            pList = new ObservableCollection<THUnitAccount>(Page(all, pageIndex, pageSize));
        }

        /// <summary>查询条件：本店、账务日期范围</summary>
        public static THUnitAccount Condition(DateTime? begin, DateTime? end)
        {
            return new THUnitAccount { _hotel_code = User.GetHotel()._hotel_code, _begin_date = begin, _end_date = end };
        }

        /// <summary>第 pageIndex 页（从 1 起）的行；pageSize 小于 1 时全部</summary>
        public static System.Collections.Generic.IEnumerable<THUnitAccount> Page(System.Collections.Generic.IEnumerable<THUnitAccount> rows, int pageIndex, int pageSize)
        {
            return pageSize < 1 ? rows : rows.Skip(Math.Max(pageIndex - 1, 0) * pageSize).Take(pageSize);
        }
    }
}
