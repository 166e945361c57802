/*
 * Edits the list of co-resident guests (TUGuest) when a new guest record is being created. The
 * constructor turns each non-null incoming guest into a TogetherModel row with its own
 * certificate-type options, fetched from the hotel service. If the input is empty, it starts with
 * one blank row instead. ReadID reads an identity card and writes the result into the first blank
 * row, or appends a new row when none is blank. Init, AddInit and AddTogether append blank rows,
 * and DeltTogether removes a row. All of them act on TogetherObc, the collection bound to the
 * view.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Common;
using Common.ViewModelBase;
using System.Collections.ObjectModel;
using Model.UserService;
using System.Windows.Controls;
using Common.Event;
using Common.ShowWindow;
using Model.UserModels;
using Model.ServiceConnect;
using Model;
using Common.InterfaceFile.ID;
using Model.HotelService;
using System.Windows.Threading;

namespace CheckIn.ViewModel
{
    /// <summary>
    /// 新建同住人
    /// </summary>
    public class TogetherNewViewModel : BaseViewModel
    {
        #region 变量定义

        /// <summary>
        /// Holds the last card read by ReadID, even when it turned out to be a duplicate and was
        /// not written into any row.
        /// </summary>
        public TUGuest tempGuest; //临时记录读取的身份证记录
        public TUGuest[] tempGuests;
        /// <summary>
        /// Defaults to true; nothing in this class changes it.
        /// </summary>
        public bool iscancel = true;
        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tuTogethers">同住人集合</param>
        public TogetherNewViewModel(TUGuest[] tuTogethers)
        {
            // tempGuests keeps whatever Copy returns for the input array, separate from the rows
            // built below.
            tempGuests = tuTogethers.Copy();
            // With no incoming guests, a single blank row is added and the certificate lookup
            // below is skipped.
            if (!tuTogethers.Any())
            {
                Init();
                return;
            }
            // The certificate constants are fetched once, but new CertModel objects are built for
            // every row. This means each row's selection list is independent.
            var certs = HotelConnect.SearchHSysConstant(new THSysConstant { _type = Constants.ZJ });
            foreach (var tuTogether in tuTogethers)
            {
                if (tuTogether == null) continue;
                var togetherModel = new TogetherModel();
                foreach (var cert in certs)
                {
                    CertModel model = new CertModel();
                    model.CertType = cert._second_value;
                    model.CertName = cert._name;
                    togetherModel.CertModelList.Add(model);


                }
                togetherModel.TuGuest = tuTogether;
                // Preselects the option whose CertType equals the guest's _cert_type.
                togetherModel.CertModel = togetherModel.CertModelList.Find(x =>
                {
                    return x.CertType == tuTogether._cert_type;
                }
                );
                // Rows built from existing guests are marked saved; blank rows from Init and
                // AddInit start unsaved.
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
            string _pMessage = null;
            bool exists = IdInterface.FileExists();
            //判断动态库是否存在
            if (!exists)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.IDFileNotExists });
                return;
            }

            tempGuest = IdInterface.ReadCard(ref _pMessage);

            // Nothing happens when there are no rows or when ReadCard returns null.
            if (TogetherObc.Count > 0 && tempGuest != null)
            {
                int sign = 0;
                foreach (TogetherModel together in TogetherObc)
                {
                    // A row counts as the same person when both name and certificate number match.
                    // For example, reading the same card twice leaves the rows unchanged the
                    // second time.
                    if (together.TuGuest._name == tempGuest._name && together.TuGuest._cert_no == tempGuest._cert_no)
                    {
                        sign = 1;
                    }

                }
                if (sign != 1)
                {
                    int count = 0;
                    foreach (TogetherModel model in TogetherObc)
                    {
                        // A row is blank only when both name and certificate number are null. Only
                        // name, number, address, photo and sex are copied, so the row keeps its
                        // selected certificate type.
                        if (model.TuGuest._name == null && model.TuGuest._cert_no == null)
                        {
                            int index = TogetherObc.IndexOf(model);
                            TogetherObc[index].TuGuest._name = tempGuest._name;
                            TogetherObc[index].TuGuest._cert_no = tempGuest._cert_no;
                            TogetherObc[index].TuGuest._address = tempGuest._address;
                            TogetherObc[index].TuGuest._photo = tempGuest._photo;
                            TogetherObc[index].TuGuest._sex = tempGuest._sex;
                            count = 1;
                            break;
                        }

                    }
                    // No blank row was found, so Init appends one. That new row is the last item,
                    // which is why the index is Count - 1.
                    if (count != 1)
                    {
                        Init();
                        TogetherObc[TogetherObc.Count - 1].TuGuest._name = tempGuest._name;
                        TogetherObc[TogetherObc.Count - 1].TuGuest._cert_no = tempGuest._cert_no;
                        TogetherObc[TogetherObc.Count - 1].TuGuest._address = tempGuest._address;
                        TogetherObc[TogetherObc.Count - 1].TuGuest._photo = tempGuest._photo;
                        TogetherObc[TogetherObc.Count - 1].TuGuest._sex = tempGuest._sex;
                    }

                }

            }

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
            togetherModel.TuGuest = new TUGuest();
            togetherModel.IsSave = false;
            TogetherObc.Add(togetherModel);
        }

        /// <summary>
        /// 添加同住人
        /// </summary>
        public void AddInit()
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
            togetherModel.TuGuest = new TUGuest();
            togetherModel.IsSave = false;
            TogetherObc.Add(togetherModel);
        }

        /// <summary>
        /// 增加同住人
        /// </summary>
        public void AddTogether()
        {
            AddInit();
        }

        /// <summary>
        /// 删除同住人
        /// </summary>
        /// <param name="togetherModel"></param>
        public void DeltTogether(TogetherModel togetherModel)
        {
            // Removes the row from the bound collection only; no service call is made here.
            TogetherObc.Remove(togetherModel);
        }

        #endregion

        #region 属性
        /// <summary>
        /// Starts as an empty TogetherModel rather than null, so bindings on its members resolve
        /// before any selection.
        /// </summary>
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
                // Lazily created, so the constructor and ReadID can add rows without initialising
                // it first.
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
        #endregion
    }
}
