/*
 * Backs the add/edit member form. It holds one MemberAndGuest record whose guest and member parts
 * are filled by the user, by a member-card reader and by an ID-document reader polled on a timer,
 * then validates and saves them. When a reader type is configured, the constructor starts a
 * five-second timer whose handler copies newly read ID data into the guest; StopTimerBeforeClosed
 * halts it. Change handlers on the guest and member keep IsOk in step with IsValid, which also
 * depends on the _isPwd flag that only ValidatePsd sets. AddMember and UpdateMember both run
 * CheckData, which fills derived fields before the service call; AddMember then prints a
 * registration slip.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using Common;
using Common.Event;
using Common.Utils;
using Common.ViewModelBase;
using Model.UserModels;
using Model.UserService;
using Model.HotelService;
using Model.ServiceConnect;
using Model;
using PrintDocument;
using PrintDocument.PrintModel;
using Common.InterfaceFile.ID;
using System.Timers;
using Common.InterfaceFile.Mcard;

namespace MemberManagement.ViewModel
{
    /// <summary>
    /// 添加修改会员信息ViewModel
    /// </summary>
    public class AddAndEidtMemberVm : BaseViewModel
    {
        /// <summary>
        /// Created only when a reader type is configured and null otherwise, which
        /// StopTimerBeforeClosed tolerates.
        /// </summary>
        private Timer ReaderTimer = null;
        /// <summary>
        /// Used by CheckData to derive the guest's spell field from the guest name.
        /// </summary>
        private readonly GetPingyin _getPingyin = new GetPingyin();
        /// <summary>
        /// 临时客人
        /// </summary>
        public TUGuest tempGuest = null;
        /// <summary>
        /// dll名
        /// </summary>
        string dllName = LocalConfigProperties.GetLocalSettingIdReaderType();

        /// <summary>
        /// Created lazily by the property getter, but only the property setter attaches the guest
        /// and member change handlers.
        /// </summary>
        private MemberAndGuest _memberAndGuest;

        private bool _isOk;

        /// <summary>
        /// 构造函数
        /// </summary>
        public AddAndEidtMemberVm()
        {
            // A blank reader type from local settings means no ID polling timer is created for
            // this instance.
            if (!string.IsNullOrWhiteSpace(dllName))
            {
                GenerateTimer();
            }
        }

        /// <summary>
        /// 读卡
        /// </summary>
        public void ReadMemberCard()
        {
            // If the card interface reports its file missing, the user is told and no read is
            // attempted.
            var check_file = McardInterface.FileExists();
            if (!check_file)
            {
                // Dispatcher.Invoke runs the message box on the UI thread, so this method can be
                // called from a background thread.
                Application.Current.Dispatcher.Invoke(() => CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.MemberFileNotExists }));
                return;
            }
            string result = null;
            // The returned value is stored even when result is not "Success"; setting _card_no
            // raises the member's change event, which re-evaluates IsOk.
            MemberAndGuest.TuMember._card_no = McardInterface.ReadCard(out result);
            // ReadCard fills result through the out parameter, and any text other than "Success"
            // is shown to the user as the error.
            if (!result.Equals("Success"))
            {
                Application.Current.Dispatcher.Invoke(() => CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = result }));
            }
        }

        /// <summary>
        /// 制卡 1制卡 0补制
        /// </summary>
        /// <param name="cardno"></param>
        /// <param name="isissue"></param>
        /// <returns></returns>
        public bool MakeMemberCard(string cardno, int isissue)
        {
            var check_file = McardInterface.FileExists();
            if (!check_file)
            {
                Application.Current.Dispatcher.Invoke(() => CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.MemberFileNotExists }));
                return false;
            }
            string result = null;
            McardInterface.MakeCard(ref result, cardno);
            if (!result.Equals("Success"))
            {
                Application.Current.Dispatcher.Invoke(() => CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = result }));
                return false;
            }
            //写日志
            var CheckInLog = new TUCheckInLog();
            // An isissue of 0 writes a Y7-0 log with a made-card detail, and any other value
            // writes Y7-1 with a reissued-card detail; both use big type Y7 and the current user's
            // ip and name.
            if (isissue == 0)
            {
                CheckInLog._ip = ((THUser)User.GetUser())._ip;
                CheckInLog._name = ((THUser)User.GetUser())._name;
                CheckInLog._business_type = "Y7-0";
                CheckInLog._business_detail = "会员日志(制会员卡成功:/卡号:" + cardno + "/操作时间：" + DateTime.Now + ")";
                CheckInLog._bigbusiness_type = "Y7";
                CheckInLog._create_time = DateTime.Now;
                UserConnect.SaveUCheckInLog(CheckInLog);
            }
            else
            {
                CheckInLog._ip = ((THUser)User.GetUser())._ip;
                CheckInLog._name = ((THUser)User.GetUser())._name;
                CheckInLog._business_type = "Y7-1";
                CheckInLog._business_detail = "会员日志(补会员卡成功:/卡号:" + cardno + "/操作时间：" + DateTime.Now + ")";
                CheckInLog._bigbusiness_type = "Y7";
                CheckInLog._create_time = DateTime.Now;
                UserConnect.SaveUCheckInLog(CheckInLog);
            }
             // Unlike the failure messages above, this success message is shown on the calling
             // thread rather than through the dispatcher.
             CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.SUCCESS });
            return true;
        }

        /// <summary>
        /// 开启读证件定时器
        /// </summary>
        private void GenerateTimer()
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, which is why
            // OnTimedEvent uses the dispatcher for messages; with the default AutoReset it fires
            // every 5000 ms until stopped.
            ReaderTimer = new Timer();
            ReaderTimer.Interval = 5000;
            ReaderTimer.Elapsed += OnTimedEvent;
            ReaderTimer.Start();
        }

        /// <summary>
        /// 执行读吃你见的方法
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            string result = null;
            // When the ID interface file is missing, the message is shown and the timer stopped,
            // so the warning appears once instead of every five seconds.
            bool check_file = IdInterface.FileExists();
            if (!check_file)
            {
                Application.Current.Dispatcher.Invoke(() => CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.IDFileNotExists }));
                StopTimerBeforeClosed();
                return;
            }
            // The result text filled by ReadCard is not inspected; only the fields of the returned
            // guest decide what happens.
            tempGuest = IdInterface.ReadCard(ref result);
            // A read replaces the bound guest only if it has a certificate number and both its
            // name and certificate number differ from the current guest. For example, the same
            // card left on the reader and re-read every 5 seconds leaves the form and any edits
            // untouched.
            if (tempGuest._cert_no != null && tempGuest._name != MemberAndGuest.TuGuest._name && tempGuest._cert_no != MemberAndGuest.TuGuest._cert_no)
            {
                MemberAndGuest.TuGuest = tempGuest;
                //读证件读到性别为0时，将性别值设为2
                if (tempGuest._sex == 0 && tempGuest._sex != null)
                {
                    // A sex of 0 from the reader is stored as 2. SexModel is then looked up by Id
                    // in SexList, and Find yields null when no entry matches.
                    tempGuest._sex = Convert.ToInt16(2);
                }
                MemberAndGuest.SexModel = MemberAndGuest.SexList.Find(x => x.Id == MemberAndGuest.TuGuest._sex);
            }
        }

        /// <summary>
        /// 关闭定时器
        /// </summary>
        public void StopTimerBeforeClosed()
        {
            // Only a running timer is stopped and disposed; a second call, or a call when no timer
            // was created, does nothing.
            if (ReaderTimer != null && ReaderTimer.Enabled)
            {
                ReaderTimer.Stop();
                ReaderTimer.Enabled = false;
                ReaderTimer.Dispose();
            }
        }

        /// <summary>
        /// 会员信息绑定事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TuMember_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only card number changes on the member recompute IsOk.
            if (e.PropertyName.Equals("_card_no"))
            {
                IsOk = IsValid;
            }
        }

        /// <summary>
        /// 客人信息绑定事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TuGuest_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Name and certificate number are the guest fields that IsValid checks, so only their
            // changes recompute IsOk.
            if (e.PropertyName.Equals("_name")
                || e.PropertyName.Equals("_cert_no"))
            {
                IsOk = IsValid;
            }
        }

        /// <summary>
        /// 添加会员
        /// </summary>
        /// <returns></returns>
        public bool AddMember(string pwd)
        {
            try
            {
                // CheckData both validates and fills derived fields such as sex, member type,
                // salesman and spell; on failure it has already shown its own message.
                if (!CheckData(pwd))
                {
                    return false;
                }
                MemberAndGuest.TuMember._password = pwd;
                // The member's name is copied from the guest so both saved records carry the same
                // name.
                MemberAndGuest.TuMember._name = MemberAndGuest.TuGuest._name;
                var result = UserConnect.SaveUMemberAndUGuest(MemberAndGuest.TuMember, MemberAndGuest.TuGuest);
                // A result of 0 or above counts as saved and is passed as a string to the print
                // call as the record key; a negative result shows ERROR0 and prints nothing.
                if (result > -1)
                {
                    //打印会员登记单
                    var thuser = (THUser)User.GetUser();
                    var thhotel = User.GetHotel();
                    var time = DateTime.Now.ToString();
                    // The bill number is requested under the same "HYDJD" code that the print call
                    // uses, and one timestamp string serves as both print time and registration
                    // date.
                    var printModel = new VipRegistrationPrintModel()
                        {
                            InvoiceName = "会员登记单",
                            HotelName = thhotel._name,
                            PrintTime = time,
                            InvoiceNo = SerialNoConnect.GetBillNo("HYDJD"),
                            LogoSourceA4 = CommonFun.GetHotelLogo(),
                            SoftOpeningSourceA4 = @"/ResoureAndStyle;component/Image/softOpening.png",
                            LogoSource76 = CommonFun.GetHotelLogo(),
                            QRSource76 = CommonFun.GetHotelQR(),
                            CardID = MemberAndGuest.TuMember._card_no,
                            Name = MemberAndGuest.TuGuest._name,
                            IDNo = MemberAndGuest.TuGuest._cert_no,
                            Phone = MemberAndGuest.TuMember._tel,
                            CardType = MemberAndGuest.TuMemberType._type_name,
                            Address = MemberAndGuest.TuGuest._address,
                            Remark = MemberAndGuest.TuMember._remark,
                            Operator = thuser._user_id,
                            RegistrationDate = time
                        };
                    CommonPrint.Print("HYDJD", new List<string> { result.ToString() }, false, printModel);
                    return true;
                }
                else
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.ERROR0 });
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception from validation, saving or printing is shown by its message and
                // reported as failure, so a save that succeeded before a print error still returns
                // false.
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = ex.Message });
                return false;
            }
        }

        /// <summary>
        /// 修改会员
        /// </summary>
        /// <returns></returns>
        public bool UpdateMember(string pwd)
        {
            try
            {
                if (!CheckData(pwd))
                {
                    return false;
                }
                // The update returns a status string. Only an exact match with Constants.SUCCESS
                // counts as success, and any other string is shown as the error text.
                var result = UserConnect.UpdateUMemberAndUGuest(MemberAndGuest.TuMember, MemberAndGuest.TuGuest);
                if (result.Equals(Constants.SUCCESS))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.SUCCESS });
                    return true;
                }
                else
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = result });
                    return false;
                }
            }
            catch (Exception ex)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = ex.Message });
                return false;
            }
        }

        /// <summary>
        /// 数据检查
        /// </summary>
        /// <param name="pwd"></param>
        bool CheckData(string pwd)
        {
            // Checks run in a fixed order (name, certificate, card, password) and stop at the
            // first missing one, so only one message is shown per attempt.
            if (string.IsNullOrWhiteSpace(MemberAndGuest.TuGuest._name))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.GUESTNAMENOTNULL });
                return false;
            }
            if (string.IsNullOrWhiteSpace(MemberAndGuest.TuGuest._cert_no))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.GUESTCERTIDNOTNULL });
                return false;
            }
            if (string.IsNullOrWhiteSpace(MemberAndGuest.TuMember._card_no))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.CARDNONOTNULL });
                return false;
            }
            if (string.IsNullOrWhiteSpace(pwd))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.PWDNOTNULL });
                return false;
            }
            // A negative SexModel Id is stored as 0; for example, Id -1 becomes 0 and Id 2 stays
            // 2. This write happens before the member-type check, so a later failure leaves it in
            // place.
            if (MemberAndGuest.SexModel.Id < 0)
            {
                MemberAndGuest.TuGuest._sex = Convert.ToInt16(0);
            }
            else
            {
                MemberAndGuest.TuGuest._sex = Convert.ToInt16(MemberAndGuest.SexModel.Id);
            }
            // The member type code comes from the selected TuMemberType, and an empty selection
            // fails the whole check.
            if (!string.IsNullOrWhiteSpace(MemberAndGuest.TuMemberType._type_code))
            {
                MemberAndGuest.TuMember._member_type = MemberAndGuest.TuMemberType._type_code;
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.MEMBERTYPENOTNULL });
                return false;
            }
            // Without a selected user id the salesman is saved as an empty string rather than left
            // unchanged.
            if (!string.IsNullOrWhiteSpace(MemberAndGuest.ThUser._user_id))
            {
                MemberAndGuest.TuMember._salesman = MemberAndGuest.ThUser._user_id;
            }
            else
            {
                MemberAndGuest.TuMember._salesman = "";
            }
            MemberAndGuest.TuGuest._spell = _getPingyin.Convert(MemberAndGuest.TuGuest._name, false);
            return true;
        }

        /// <summary>
        /// 绑定会员卡信息
        /// </summary>
        public MemberAndGuest MemberAndGuest
        {
            // Lazily creates an empty record on first access; no change handlers are attached on
            // this path.
            get
            { return _memberAndGuest ?? (_memberAndGuest = new MemberAndGuest()); }
            set
            {
                _memberAndGuest = value;
                RaisePropertyChanged("MemberAndGuest");
                // Subscribing here ties IsOk updates to the newly assigned guest and member
                // objects.
                MemberAndGuest.TuGuest.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(TuGuest_PropertyChanged);
                MemberAndGuest.TuMember.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(TuMember_PropertyChanged);
            }
        }

        /// <summary>
        /// 绑定是否输入密码
        /// </summary>
        public bool IsOk
        {
            get { return _isOk; }
            set
            {
                _isOk = value;
                RaisePropertyChanged("IsOk");
            }
        }

        /// <summary>
        /// Set to true by the two-argument GetValidationError when a non-blank password is seen.
        /// Nothing here resets it, so once set, the password rule in IsValid stays satisfied.
        /// </summary>
        bool _isPwd;

        /// <summary>
        /// 这些属性应该被验证
        /// </summary>
        List<String> ValidatedProperties = new List<string>
        {
            "_card_no",
            "_name",
            "_cert_no",
            "_password"
        };

        /// <summary>
        /// 判断属性是否都有值
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Fails on the first field with an error. For example, with card, name and
                // certificate filled but ValidatePsd never called with a password, the _password
                // case makes this false.
                foreach (string property in ValidatedProperties)
                {
                    if (GetValidationError(property) != null)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// 判断密码是否为空
        /// </summary>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public bool ValidatePsd(string pwd)
        {
            // Same loop as IsValid, but the password is checked through pwd. Its side effect of
            // setting _isPwd is what lets later IsValid calls succeed.
            foreach (string property in ValidatedProperties)
            {
                if (GetValidationError(property, pwd) != null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 判断对应属性是否为空
        /// </summary>
        /// <param name="propertyName"></param>
        private string GetValidationError(string propertyName)
        {
            // The shared error field is reset at the start of each call so a previous field's
            // error cannot leak into this result.
            this.error = null;
            switch (propertyName)
            {
                case "_card_no":
                    this.error = Validate(MemberAndGuest.TuMember._card_no);
                    break;
                case "_cert_no":
                    this.error = Validate(MemberAndGuest.TuGuest._cert_no);
                    break;
                case "_name":
                    this.error = Validate(MemberAndGuest.TuGuest._name);
                    break;
                case "_password":
                    // The password is not stored on the model, so it is judged only by the flag
                    // set in ValidatePsd.
                    if (!_isPwd)
                        this.error = "字段不能为空";
                    break;
            }
            return this.error;
        }

        /// <summary>
        /// 判断对应属性是否为空
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        private string GetValidationError(string propertyName, string pwd)
        {
            this.error = null;
            switch (propertyName)
            {
                // This case adds no error; the password is handled after the switch instead.
                case "_password":
                    break;
                case "_card_no":
                    this.error = Validate(MemberAndGuest.TuMember._card_no);
                    break;
                case "_cert_no":
                    this.error = Validate(MemberAndGuest.TuGuest._cert_no);
                    break;
                case "_name":
                    this.error = Validate(MemberAndGuest.TuGuest._name);
                    break;
            }
            // Validate returns null for a non-blank value, so this branch means a password was
            // supplied. A blank pwd does not fail this method; it only leaves the flag unchanged.
            if (string.IsNullOrEmpty(Validate(pwd)))
            {
                _isPwd = true;
            }
            return this.error;
        }

        /// <summary>
        /// Scratch result written and returned by both GetValidationError overloads.
        /// </summary>
        string error;

        private string Validate(string pro)
        {
            // Null, empty and whitespace-only values all yield the same "field cannot be empty"
            // text.
            if (IsStringMissing(pro))
            {
                return "字段不能为空";
            }
            return null;
        }

        private string ValidateNum(string num)
        {
            if (num.Equals(Convert.ToString(0)) || string.IsNullOrEmpty(num))
            {
                return "字段不能为空";
            }
            return null;
        }

        /// <summary>
        /// 判断字段是否为空
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        static bool IsStringMissing(string value)
        {
            // The Trim comparison makes whitespace-only input count as missing; for example, "  "
            // is treated like an empty string.
            return (string.IsNullOrEmpty(value) || value.Trim() == string.Empty);
        }
    }
}
