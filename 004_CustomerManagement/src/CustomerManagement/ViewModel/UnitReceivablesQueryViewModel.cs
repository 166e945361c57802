using System;
using System.Collections.ObjectModel;
using Common;
using Common.ViewModelBase;
using CustomerManagement.Service;
using Microsoft.Practices.Prism.Commands;
using Model.HotelService;

namespace CustomerManagement.ViewModel
{
    /// <summary>
    /// 协议单位应收账款查询（查询、导出由 UnitReceivablesQueryService 执行）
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

        public DelegateCommand ExportCommand
        {
            get { return new DelegateCommand(() => UnitReceivablesQueryService.ExportCheckinList(this, true)); }
        }

        public DelegateCommand<object> PageChangedCommand
        {
            get { return new DelegateCommand<object>(o => { pageIndex = Convert.ToInt32(o); Query(); }); }
        }

        public void Query()
        {
            BeginDate_old = BeginDate;
            EndDate_old = EndDate;
            UnitReceivablesQueryService.QueryUnitReceivablesAccount(this);
        }
    }
}
