/*
 * View model for the co-residents (TUTogether) of one room, working in one of two modes chosen by
 * the isCheckIn flag. In check-in mode, deletions, saves and cancels only gather rows into
 * RetrunCollection for the caller to take. Otherwise, rows are validated and then saved or deleted
 * through UserConnect. Both constructors build one row per incoming record, each with its own
 * certificate-type options from the hotel service, or a single blank row when the input is empty.
 * ReadID fills the first blank row from an identity card. TogetherObc is the collection bound to
 * the view; RetrunCollection is what is handed back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common;
using Common.Event;
using Common.InterfaceFile.ID;
using Common.ShowWindow;
using Common.ViewModelBase;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;

namespace CheckIn.ViewModel
{
    /// <summary>
    /// 同住人
    /// </summary>
    public class TogetherViewModel : BaseViewModel
    {
        #region 变量定义

        /// <summary>
        /// _isCheckIn selects the branch in DeltTogether and Save.
        /// </summary>
        private bool _isCheckIn;
        /// <summary>
        /// Written onto each record as _checkinno when saving outside check-in mode, alongside
        /// _roomno as _roomCode.
        /// </summary>
        private string _orderNo;
        private string _roomno;
        public TUGuest tempGuest; //临时记录读取的身份证记录
        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tuTogethers">同住人集合</param>
        /// <param name="isCheckIn">是否入住</param>
        /// <param name="orderNo">订单号</param>
        /// <param name="roomno">房间号</param>
        public TogetherViewModel(TUTogether[] tuTogethers, bool isCheckIn, string orderNo, string roomno)
        {
            _isCheckIn = isCheckIn;
            _orderNo = orderNo;
            _roomno = roomno;
            if (!tuTogethers.Any())
            {
                Init();
                return;
            }
            var certs = HotelConnect.SearchHSysConstant(new THSysConstant { _type = Constants.ZJ });
            foreach (var tuTogether in tuTogethers)
            {
                var togetherModel = new TogetherModel();
                foreach (var cert in certs)
                {
                    CertModel model = new CertModel();
                    model.CertType = cert._second_value;
                    model.CertName = cert._name;
                    togetherModel.CertModelList.Add(model);
                }
                togetherModel.Together = tuTogether;
                // Preselects the certificate option whose CertType equals the record's
                // _cred_type_code.
                togetherModel.CertModel = togetherModel.CertModelList.Find(x => x.CertType == tuTogether._cred_type_code);
                // Rows built from incoming records are marked saved, which Cancel later uses to
                // decide what to hand back.
                togetherModel.IsSave = true;
                TogetherObc.Add(togetherModel);
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tuTogethers">同住人集合</param>
        /// <param name="isCheckIn">是否入住</param>
        /// <param name="orderNo">订单号</param>
        /// <param name="roomno">房间号</param>
        public TogetherViewModel(ObservableCollection<TUTogether> tuTogethers, bool isCheckIn, string orderNo, string roomno)
        {
            _isCheckIn = isCheckIn;
            _orderNo = orderNo;
            _roomno = roomno;
            if (!tuTogethers.Any())
            {
                Init();
                return;
            }
            var certs = HotelConnect.SearchHSysConstant(new THSysConstant { _type = Constants.ZJ });
            foreach (var tuTogether in tuTogethers)
            {
                var togetherModel = new TogetherModel();
                foreach (var cert in certs)
                {
                    CertModel model = new CertModel();
                    model.CertType = cert._second_value;
                    model.CertName = cert._name;
                    togetherModel.CertModelList.Add(model);
                }
                togetherModel.Together = tuTogether;
                togetherModel.CertModel = togetherModel.CertModelList.Find(x => x.CertType == tuTogether._cred_type_code);
                togetherModel.IsSave = true;
                TogetherObc.Add(togetherModel);
            }
        }

        /// <summary>
        /// 读身份证
        /// </summary>
        /// <param name="rowIndex"></param>
        public void ReadID(int rowIndex)
        {
            string message = null;
            //判断动态库是否存在
            if (!IdInterface.FileExists())
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.IDFileNotExists });
                return;
            }

            tempGuest = IdInterface.ReadCard(ref message);
            // Stops when there are no rows or when the card read returned null. The card's data
            // stays in tempGuest either way.
            if (TogetherObc.Count == 0 || tempGuest == null)
                return;

            // Skips a card already present: the row's name must match and its _idnumber must equal
            // the card's _cert_no.
            bool alreadyRead = TogetherObc.Any(t => t.Together._name == tempGuest._name && t.Together._idnumber == tempGuest._cert_no);
            if (alreadyRead)
                return;

            // A row is blank only when both name and ID number are null. If none is blank, Init
            // appends one and that last row becomes the target.
            TogetherModel target = TogetherObc.FirstOrDefault(t => t.Together._name == null && t.Together._idnumber == null);
            if (target == null)
            {
                Init();
                target = TogetherObc[TogetherObc.Count - 1];
            }
            target.Together._name = tempGuest._name;
            target.Together._idnumber = tempGuest._cert_no;
            target.Together._address = tempGuest._address;
            target.Together._photo = tempGuest._photo;
            // The card's sex value is turned into text and parsed as a short. It must render as an
            // integer in short's range; for example, 1 becomes "1" and then 1. Other text makes
            // short.Parse throw.
            target.Together._sex = short.Parse(tempGuest._sex.ToString());
        }

        /// <summary>
        /// 初始化添加
        /// </summary>
        public void Init()
        {
            TogetherModel togetherModel = new TogetherModel();
            var certs = HotelConnect.SearchHSysConstant(new THSysConstant { _type = Constants.ZJ });
            foreach (var cert in certs)
            {
                CertModel model = new CertModel();
                model.CertType = cert._second_value;
                model.CertName = cert._name;
                togetherModel.CertModelList.Add(model);
            }
            if (togetherModel.CertModelList.Count > 0)
            {
                togetherModel.CertModel = togetherModel.CertModelList[0];
            }
            togetherModel.Together = new TUTogether();
            togetherModel.IsSave = false;
            TogetherObc.Add(togetherModel);
        }

        /// <summary>
        /// 增加同住人
        /// </summary>
        public void AddTogether()
        {
            Init();
        }

        /// <summary>
        /// 删除同住人
        /// </summary>
        /// <param name="togetherModel"></param>
        public void DeltTogether(TogetherModel togetherModel)
        {
            // In check-in mode nothing is persisted. The row is marked unsaved, moved into
            // RetrunCollection and removed from the view, with no confirmation.
            if (_isCheckIn)
            {
                togetherModel.IsSave = false;
                RetrunCollection.Add(togetherModel);
                TogetherObc.Remove(togetherModel);
                return;
            }
            // A row with no _id has never been stored, so removing it from the view is enough.
            if (!togetherModel.Together._id.HasValue)
            {
                TogetherObc.Remove(togetherModel);
                return;
            }
            if (togetherModel.Together._id.HasValue)
            {
                // Any result other than true, including a closed dialog returning null, cancels
                // the delete.
                bool? rel = UMessageBox.Show(Constants.TOOLTIPTITLE, Constants.TOOLTIPDEL);
                if (rel != true) return;
                try
                {
                    // The row leaves the view only when the service reports success. On a false
                    // result or an exception, it stays and a message is shown.
                    if (UserConnect.DeleteUTogether(togetherModel.Together))
                    {
                        //显示消息
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.SUCCESS });
                        //删除集合同住人信息
                        TogetherObc.Remove(togetherModel);
                    }
                    else
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ERROR0 });
                    }
                }
                catch (Exception)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.EXCEPTION });
                }
            }
        }

        #endregion

        #region 保存取消方法

        /// <summary>
        /// 保存
        /// </summary>
        public bool Save()
        {
            // Check-in mode copies each row's selected certificate type into its record, marks it
            // saved and appends it to RetrunCollection. It returns true without checking names or
            // numbers. Every row needs a CertModel here.
            if (_isCheckIn)
            {
                foreach (var togetherModel in TogetherObc)
                {
                    togetherModel.Together._cred_type_code = togetherModel.CertModel.CertType;
                    togetherModel.IsSave = true;
                    RetrunCollection.Add(togetherModel);
                }
                return true;
            }

            // Outside check-in mode, every record gets its certificate type, order number and room
            // number. This writes to the bound objects themselves, even if validation then fails.
            List<TUTogether> list = new List<TUTogether>();
            foreach (var togetherModel in TogetherObc)
            {
                TUTogether tuTogether = togetherModel.Together;
                tuTogether._cred_type_code = togetherModel.CertModel.CertType;
                tuTogether._checkinno = _orderNo;
                tuTogether._roomCode = _roomno;
                list.Add(tuTogether);
                // Validation stops at the first row with an empty name, then at the first with an
                // empty ID number. It returns false before any service call.
                if (string.IsNullOrEmpty(tuTogether._name))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "姓名不能为空" });
                    return false;
                }
                if (string.IsNullOrEmpty(tuTogether._idnumber))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "身份证号不能为空" });
                    return false;
                }
            }
            // All rows are sent in one call; the service's boolean result decides the message and
            // the return value.
            if (UserConnect.UpdateAndSaveUTogether(list.ToArray()))
            {
                //显示消息
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.SUCCESS });
                return true;
            }
            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ERROR0 });
            return false;
        }

        /// <summary>
        /// 取消
        /// </summary>
        public void Cancel()
        {
            // Cancel rebuilds what the caller gets back. Rows already in RetrunCollection are
            // flagged saved again, then every row still flagged saved in the view is appended. For
            // example: load two records, delete one in check-in mode (it goes back with IsSave
            // false), add a blank row, then cancel. The deleted row becomes saved again, the kept
            // row is appended and the blank row is left out.
            if (RetrunCollection.Count > 0)
            {
                foreach (var togetherModel in RetrunCollection)
                {
                    togetherModel.IsSave = true;
                }
            }
            foreach (var togetherModel in TogetherObc)
            {
                if (togetherModel.IsSave)
                {
                    togetherModel.Together._cred_type_code = togetherModel.CertModel.CertType;
                    RetrunCollection.Add(togetherModel);
                }
            }
        }
        #endregion

        #region 属性
        private TogetherModel _selectTogether = new TogetherModel();
        public TogetherModel SelectTogether
        {
            get { return _selectTogether; }
            set
            {
                _selectTogether = value;
                RaisePropertyChanged("SelectTogether");
            }
        }

        /// <summary>
        /// 同住人集合
        /// </summary>
        private ObservableCollection<TogetherModel> _togetherObc;
        public ObservableCollection<TogetherModel> TogetherObc
        {
            get
            {
                if (_togetherObc == null)
                {
                    _togetherObc = new ObservableCollection<TogetherModel>();
                }
                return _togetherObc;
            }
            set
            {
                _togetherObc = value;
                RaisePropertyChanged("TogetherObc");
            }
        }

        /// <summary>
        /// 返回的同住人集合
        /// </summary>
        private ObservableCollection<TogetherModel> _returnCollection;
        /// <summary>
        /// Lazily created through the null-coalescing operator, so DeltTogether, Save and Cancel
        /// can append without a null check.
        /// </summary>
        public ObservableCollection<TogetherModel> RetrunCollection
        {
            get { return _returnCollection ?? (_returnCollection = new ObservableCollection<TogetherModel>()); }
            set
            {
                _returnCollection = value;
                RaisePropertyChanged("RetrunCollection");
            }
        }
        #endregion
    }
}
