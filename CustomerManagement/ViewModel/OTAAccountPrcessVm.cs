using System.Collections.ObjectModel;
using System.Linq;
using Common.ViewModelBase;
using CustomerManagement.ChildWindow;
using Microsoft.Practices.Prism.Commands;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserService;

namespace CustomerManagement.ViewModel
{
    /// <summary>
    /// OTA 账务处理：列出 OTA 中介（中介代码含 "OTA"），对所选中介打开 OTA 结账
    /// </summary>
    public class OTAAccountPrcessVm : BaseViewModel
    {
        public OTAAccountPrcessVm()
        {
            // The list is loaded as soon as the view model is built, so the view never shows an
            // empty list while waiting for a first refresh.
            Refresh();
        }

        private ObservableCollection<UnitAccountModel> _otaList = new ObservableCollection<UnitAccountModel>();
        public ObservableCollection<UnitAccountModel> OTAList
        {
            get { return _otaList; }
            set { _otaList = value; RaisePropertyChanged("OTAList"); }
        }

        private UnitAccountModel _selectedOTA;
        public UnitAccountModel SelectedOTA
        {
            get { return _selectedOTA; }
            set { _selectedOTA = value; RaisePropertyChanged("SelectedOTA"); }
        }

        public DelegateCommand ClearingCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // With nothing selected the command does nothing. Because ShowDialog blocks,
                    // the list is reloaded only after the clearing window closes.
                    if (SelectedOTA != null)
                    {
                        new OTAAccountClearingWindow(SelectedOTA, new THAccountBook()).ShowDialog();
                        Refresh();
                    }
                });
            }
        }

        public void Refresh()
        {
            // A null search result is treated as an empty list, so the filter below cannot throw.
            var medis = UserConnect.SearchUMedi(new TUMedi()) ?? new ObservableCollection<TUMedi>();
            // Codes that are null are skipped before Contains is called. The match is ordinal and
            // case-sensitive, so "ota" is not listed.
            OTAList = new ObservableCollection<UnitAccountModel>(medis.Where(m => m._medi_code != null && m._medi_code.Contains("OTA"))
                .Select(m => new UnitAccountModel { _medi_code = m._medi_code, _medi_name = m._medi_name, _custom_type = 1 }));
        }
    }
}
