/*
 * Records an advance payment from a protocol unit or an intermediary account, then prints receipts
 * for it. The constructor takes the account to credit and preselects cash. The view binds the
 * amount, cheque number, remark and three payment-method flags. Save validates through
 * CheckAllInput, posts a THUnitAccount record via HotelConnect, and adds the amount to the stored
 * balance of the matching unit or intermediary. It then sends two print jobs: a receipt chosen by
 * _custom_type, and a maintenance printout chosen by which account code is filled. Validation or
 * posting failures return false before anything later runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using Common.Event;
using Common.ViewModelBase;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Constants = Common.Constants;
using PrintDocument.PrintModel;

namespace CustomerManagement.ViewModel
{
    public class BeforehandReceivablesViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Account being credited. The _UnitAccount getter creates an empty model when none is set,
        /// so bindings and Save never read a null account.
        /// </summary>
        private UnitAccountModel unitaccount;
        private string voucherno;
        private decimal? money;
        private string remark;
        /// <summary>
        /// Payment-method flags. Nothing here keeps them mutually exclusive, so Save and the
        /// receipt text take the first true one in the order cash, bank card, cheque.
        /// </summary>
        private bool isxjcheck;
        private bool isyhkcheck;
        private bool iszpcheck;

        /// <summary>
        /// 挂账中介
        /// </summary>
        public UnitAccountModel _UnitAccount
        {
            get
            {
                if (unitaccount == null)
                {
                    unitaccount = new UnitAccountModel();
                }
                return unitaccount;
            }
            set
            {
                unitaccount = value;
                RaisePropertyChanged("_UnitAccount");
            }
        }
        /// <summary>
        /// 支票号
        /// </summary>
        public string _VoucherNo
        {
            get
            {
                return voucherno;
            }
            set
            {
                voucherno = value;
                RaisePropertyChanged("_VoucherNo");
            }
        }
        /// <summary>
        /// 押金
        /// </summary>
        public decimal? _Money
        {
            get
            {
                return money;
            }
            set
            {
                money = value;
                RaisePropertyChanged("_Money");
            }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string _Remark
        {
            get
            {
                return remark;
            }
            set
            {
                remark = value;
                RaisePropertyChanged("_Remark");
            }
        }
        /// <summary>
        /// 现金
        /// </summary>
        public bool _IsxjCheck
        {
            get
            {
                return isxjcheck;
            }
            set
            {
                isxjcheck = value;
                RaisePropertyChanged("_IsxjCheck");
            }
        }
        /// <summary>
        /// 银行卡
        /// </summary>
        public bool _IsyhkCheck
        {
            get
            {
                return isyhkcheck;
            }
            set
            {
                isyhkcheck = value;
                RaisePropertyChanged("_IsyhkCheck");
            }
        }
        /// <summary>
        /// 支票
        /// </summary>
        public bool _IszpCheck
        {
            get
            {
                return iszpcheck;
            }
            set
            {
                iszpcheck = value;
                RaisePropertyChanged("_IszpCheck");
            }
        }
        public BeforehandReceivablesViewModel(UnitAccountModel unit)
        {
            _UnitAccount = unit;
            // Cash is the default method, so a caller that changes no flag still gets a business
            // type in Save.
            _IsxjCheck = true;
        }
        /// <summary>
        /// 检查输入
        /// </summary>
        /// <returns></returns>
        public string CheckAllInput()
        {
            // A null amount makes the lifted comparison false, so the explicit null check is what
            // rejects an empty field; zero and negative amounts fail the first test. The method
            // returns the first failing rule's message, or an empty string when every rule passes.
            if (_Money <= 0 || _Money == null)
            {
                return "金额不能小于或等于0";
            }

            // The cheque number is required only when the cheque flag is set; cash and bank card
            // ignore it.
            if (_IszpCheck && string.IsNullOrWhiteSpace(_VoucherNo))
            {
                return "支票号不能为空";
            }
            return string.Empty;
        }
        /// <summary>
        /// 保存预收款
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            var msg = CheckAllInput();
            // Validation errors go through the shared message event and stop the save before
            // anything is written.
            if (!string.IsNullOrWhiteSpace(msg))
            {
                CustomShowMessage.ShowMessageEventHandler handler = CustomShowMessage.ShowMessage;
                var param = new EventHandlerArgs();
                param.Message = msg;
                handler(null, param);
                return false;
            }

            // The decimal amount is narrowed to float for the service record, and the creator is
            // the logged-in user's name.
            var ua = new THUnitAccount
            {
                _custom_type = _UnitAccount._custom_type,
                _time = DateTime.Now,
                _money = (float)_Money.Value,
                _creater = User.GetUser()._name,
                _remark = _Remark
            };
            // The archive number takes precedence over the intermediary code as the account key;
            // if both are blank the key stays unset.
            if (!string.IsNullOrWhiteSpace(_UnitAccount._archives_no))
            {
                ua._custom_acc = _UnitAccount._archives_no;
            }
            else if (!string.IsNullOrWhiteSpace(_UnitAccount._medi_code))
            {
                ua._custom_acc = _UnitAccount._medi_code;
            }

            // Checked in the same order as the receipt text below, so if several flags are true
            // the earliest one decides; if none is true no business type is set. Only the cheque
            // branch copies the voucher number.
            if (_IsxjCheck)
            {
                ua._business_type = "YW-DWYSK-XJ";
                ua._business_detail = "预收款-现金";
            }
            else if (_IsyhkCheck)
            {
                ua._business_type = "YW-DWYSK-YHK";
                ua._business_detail = "预收款-银行卡";
            }
            else if (_IszpCheck)
            {
                ua._business_type = "YW-DWYSK-ZP";
                ua._business_detail = "预收款-支票";
                ua._voucher_no = _VoucherNo;
            }
            var result = HotelConnect.UpdateorAddHUnitAccount(ua);
            // The service reply must start with the success constant; the rest of the reply is
            // reused below as print data.
            if (!result.StartsWith(Constants.SUCCESS))
            {
                CustomShowMessage.ShowMessageEventHandler handler = CustomShowMessage.ShowMessage;
                var param = new EventHandlerArgs();
                param.Message = "预收款保存失败";
                handler(null, param);
                return false;
            }

            #region 更改单位或中介余额
            // Balances are adjusted only after the record is stored. The branch follows the same
            // archive-number-first rule as the account key, and nothing happens when the lookup
            // returns no rows.
            if (!string.IsNullOrWhiteSpace(_UnitAccount._archives_no))
            {
                var unit = UserConnect.SearchUProtocolUnit(new Model.UserService.TUProtocolUnit()
                {
                    _archives_no = _UnitAccount._archives_no
                });
                 if (unit != null && unit.Count() > 0)
                 {
                     var unitmodel = unit.First();

                     // The float balance is added in decimal and cast back. For example, a balance
                     // of 100 plus an amount of 50 stores 150. The update call's result is not
                     // checked.
                     unitmodel._balance = (float)(_Money + Convert.ToDecimal(unitmodel._balance));
                     UserConnect.UpdateorAddUProtocolUnit(unitmodel);
                 }
             }
             else if (!string.IsNullOrWhiteSpace(_UnitAccount._medi_code))
             {
                 var medi = UserConnect.SearchUMedi(new Model.UserService.TUMedi()
                 {
                     _medi_code = _UnitAccount._medi_code
                 });
                 if (medi != null && medi.Count() > 0)
                 {
                     var mediitem = medi.First();
                     mediitem._balance = (float)(_Money + Convert.ToDecimal(mediitem._balance));
                     UserConnect.UpdateorAddUMedi(mediitem);
                }
            }
            #endregion

            var ll = new List<string>();
            // The reply is comma-separated, and every field after the first is collected. For
            // example, a reply with three fields gives a list of two values for the receipt.
            var parts = result.Split(',');
            for (var i = 1; i < parts.Length; i++)
            {
                ll.Add(parts[i]);
            }

            //预收款打印
            var pre = new PrePaymentPrintModel();

            // The receipt type follows _custom_type, not which code is filled. A value of 0 reads
            // the unit by archive number, and 1 reads the intermediary by code; any other value
            // leaves the name, contacts and bill number unset. Each branch draws its own bill
            // number from the serial-number service.
            if(_UnitAccount._custom_type==0)
            {
                pre.InvoiceNo = SerialNoConnect.GetBillNo("DWYSKD");
                pre.InvoiceName = "单位预收款单";
                pre.Name = _UnitAccount._unit_name;
                var unit = UserConnect.SearchUProtocolUnit(new Model.UserService.TUProtocolUnit()
                {
                    _archives_no = _UnitAccount._archives_no
                }).First();
                pre.Contacts = unit._link_man;
                pre.Phone = unit._mobile;
                pre.Address = "单位地址     Address:" + unit._addr;
            }
            else if(_UnitAccount._custom_type==1)
            {
                pre.InvoiceNo = SerialNoConnect.GetBillNo("ZJYSKD");
                pre.InvoiceName = "中介预收款单";
                pre.Name = _UnitAccount._medi_name;
                var medi = UserConnect.SearchUMedi(new Model.UserService.TUMedi()
                {
                    _medi_code = _UnitAccount._medi_code
                }).First();
                pre.Contacts = medi._link_man;
                pre.Phone = medi._mobile;
            }

            pre.HotelName = User.GetHotel()._name;
            pre.PrintTime = DateTime.Now.ToString("yyyy-MM-d HH:mm");

            pre.LogoSourceA4 = CommonFun.GetHotelLogo();
            pre.SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png";
            pre.LogoSource76 = CommonFun.GetHotelLogo();
            pre.QRSource76 = CommonFun.GetHotelQR();

            pre.Beforehand = _Money.ToString();
            if (_IsxjCheck)
            {
                pre.BeforehandType = "现金预收款";
            }
            else if (_IsyhkCheck)
            {
                pre.BeforehandType = "银行卡预收款";
            }
            else if (_IszpCheck)
            {
                pre.BeforehandType = "支票预收款";
            }
            // The remaining advance shown is the account's previous advance balance plus this
            // amount. For example, 200 before and 50 paid prints 250.
            pre.PreReceivableSurplus = (_UnitAccount._yskye + _Money).ToString();

            pre.Cashier = User.GetUser()._name;

            // No receipt is printed when _custom_type is neither 0 nor 1.
            if (_UnitAccount._custom_type == 0)
            {
                PrintDocument.CommonPrint.Print("DWYSKD", ll, false, pre);
            }
            else if (_UnitAccount._custom_type == 1)
            {
                PrintDocument.CommonPrint.Print("ZJYSKD", ll, false, pre);
            }
            
            //维护打印
            var printlist = new List<object>();
            var printxmlfilename = string.Empty;
            Common.Print.PrintClass pclass = new Common.Print.PrintClass();
            // The printer code returned here selects the layout file below. A code matching
            // neither constant leaves the file name empty, and the empty name is still passed to
            // ConvertToDic.
            var printname = pclass.IsPrint(Constants.PRINTHF);

            // The print data is the saved record followed by the unit or intermediary as read
            // again here, after the balance update above.
            printlist.Add(ua);

            if (!string.IsNullOrWhiteSpace(_UnitAccount._archives_no))
            {
                printlist.Add(UserConnect.SearchUProtocolUnit(new Model.UserService.TUProtocolUnit()
                {
                    _archives_no = _UnitAccount._archives_no
                }).First());
                if (printname.Equals(Constants.PRINTCODE1))
                {
                    printxmlfilename = "MyXmlUnit.xml";
                }
                else if (printname.Equals(Constants.PRINTCODE76))
                {
                    printxmlfilename = "MyXmlUnit76.xml";
                }
            }
            else if (!string.IsNullOrWhiteSpace(_UnitAccount._medi_code))
            {
                printlist.Add(UserConnect.SearchUMedi(new Model.UserService.TUMedi()
                {
                    _medi_code = _UnitAccount._medi_code
                }).First());
                if (printname.Equals(Constants.PRINTCODE1))
                {
                    printxmlfilename = "MyXmlMedi.xml";
                }
                else if (printname.Equals(Constants.PRINTCODE76))
                {
                    printxmlfilename = "MyXmlMedi76.xml";
                }
            }

            pclass.ConvertToDic(printxmlfilename, User.GetHotel()._name + "预收款", printlist);
            return true;
        }
    }
}
