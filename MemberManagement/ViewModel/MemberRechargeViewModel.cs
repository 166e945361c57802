/*
 * Backs the member card recharge screen. It looks up a member by card number and recomputes the
 * gift amount from the member type whenever the recharge amount changes. It then saves the
 * recharge, prints a receipt and writes an operation log. When a reader type is configured, the
 * constructor starts a background STA thread that polls the card reader every three seconds and
 * copies the card number, guest name and consumption total into the shared MemberAndGuest object.
 * Started threads go into a static list so CloseThread can abort them by name.
 */
#region using framework;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using Common;
using Common.Event;
using Common.ViewModelBase;
using MemberManagement.View;
using Model;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;

#endregion

namespace MemberManagement.ViewModel {
  public class MemberRechargeViewModel : BaseViewModel {
    #region 字段

    private System.Timers.Timer _memberReaderTimer;
    private MemberAndGuest _memberAndGuest;
    private float _rechargeMoney;
    private float _giftMoney;
    private float _sumMoney;
    /// <summary>
    /// Only the value "1" lets the polling loop read the card reader; any other value leaves the
    /// loop idling.
    /// </summary>
    private string lockmember = LocalConfigProperties.GetLocalSettingIsReaderMember(); //是否锁定（会员读卡器）
    /// <summary>
    /// A non-empty value makes the constructor start the card-reading thread.
    /// </summary>
    private string _memberdll = LocalConfigProperties.GetLocalSettingMemberReaderType(); //是否锁定dll（会员读卡器）
    /// <summary>
    /// Passed unchanged as the last argument of UserConnect.SaveRecharge; defaults to true.
    /// </summary>
    private bool _isMoneyOrCard = true;

    #endregion

    #region 属性

    public bool IsMoneyOrCard {
      get { return _isMoneyOrCard; }
      set {
        _isMoneyOrCard = value;
        RaisePropertyChanged("IsMoneyOrCard");
      }
    }

    /// <summary>
    /// The getter never returns null because a blank instance is created on first read. The setter
    /// replaces the whole object, as GetMemberByCardNo does after a successful lookup.
    /// </summary>
    public MemberAndGuest MemberAndGuest {
      get {
        if (_memberAndGuest == null) {
          _memberAndGuest = new MemberAndGuest();
        }
        return _memberAndGuest;
      }
      set {
        
        _memberAndGuest = value;
        RaisePropertyChanged("MemberAndGuest");
      }
    }

    /// <summary>
    ///     充值金额
    /// </summary>
    public float RechargeMoney {
      get { return _rechargeMoney; }
      // ComputePresnetMoney assigns GiftMoney, whose setter already recomputes SumMoney, and the
      // next line recomputes it once more. Example: a recharge of 500 with a computed gift of 50
      // gives a SumMoney of 550. If the lookup inside ComputePresnetMoney throws, the new recharge
      // value is already stored.
      set {
        _rechargeMoney = value;
        RaisePropertyChanged("RechargeMoney");
        ComputePresnetMoney();
        SumMoney = RechargeMoney + GiftMoney;
      }
    }

    /// <summary>
    ///     赠送金额
    /// </summary>
    public float GiftMoney {
      get { return _giftMoney; }
      set {
        // Setting the gift directly does not touch RechargeMoney. It only refreshes the total.
        _giftMoney = value;
        RaisePropertyChanged("GiftMoney");
        SumMoney = RechargeMoney + GiftMoney;
      }
    }

    /// <summary>
    ///     合计金额
    /// </summary>
    public float SumMoney {
      get { return _sumMoney; }
      set {
        _sumMoney = value;
        RaisePropertyChanged("SumMoney");
      }
    }

    #endregion

    public MemberRechargeViewModel() {
      //启动会员读卡线程
      if (!string.IsNullOrEmpty(_memberdll)) {
        // Runs on the UI thread, so the constructor waits for the dispatcher, and the static
        // thread list is only changed there.
        Application.Current.Dispatcher.Invoke(() => {
          var td = new Thread(_memberReaderTimer_Elapsed) {
            Priority = ThreadPriority.Normal
          };
          // The apartment state must be set before Start; calling it afterwards throws.
          td.SetApartmentState(ApartmentState.STA);
          // As a background thread, the infinite polling loop does not keep the process alive on
          // exit.
          td.IsBackground = true;
          td.Name = "会员读卡充值线程";
          td.Start();
          currentThreads.Add(td);
        });
      }
    }

    public void CloseThread(string name) {
      // Matches the first thread with that name in the static list, which spans all instances. An
      // unknown name does nothing.
      Thread td = currentThreads.Find(b => b.Name == name);
      if (td != null) {
        td.Abort();
        currentThreads.Remove(td);
      }
    }

    #region 方法

    /// <summary>
    ///     根据会员卡获取会员信息
    /// </summary>
    /// <returns></returns>
    public bool GetMemberByCardNo() {
      // Three outcomes: two or more matches mean a duplicate card number; exactly one match goes
      // on to the state check; anything else, including an empty card number, shows the
      // card-number-required message. Example: an empty card number with one match still falls to
      // the last branch.
      ObservableCollection<TUMember> members = UserConnect.SearchUMember(new TUMember {
        _card_no = MemberAndGuest.TuMember._card_no
      });
      if (members.Count >= 2 && !string.IsNullOrEmpty(MemberAndGuest.TuMember._card_no)) {
        CustomShowMessage.ShowMessage(null, new EventHandlerArgs {
          Message = Constants.ISEXISTCARDNO
        });
        return false;
      } else if (members.Count == 1 && !string.IsNullOrEmpty(MemberAndGuest.TuMember._card_no)) {
        // Only a member state of exactly 1 is accepted. A null state is rejected as well.
        if (members[0]._member_state != 1 || members[0]._member_state == null) {
          CustomShowMessage.ShowMessage(null, new EventHandlerArgs {
            Message = Constants.ISVAILD
          });
          return false;
        }
        // Reloads the combined member and guest record by id and replaces MemberAndGuest, which
        // raises its change notification. An empty result makes the indexer throw.
        ObservableCollection<MemberAndGuest> mgList = UserConnect.QueryUMemberAndGuest(new TUMember {
          _id = members[0]._id
        });
        MemberAndGuest = mgList[0];
        return true;
      } else {
        CustomShowMessage.ShowMessage(null, new EventHandlerArgs {
          Message = Constants.CARDNONOTNULL
        });
        return false;
      }
    }

    /// <summary>
    ///     保存会员充值信息
    /// </summary>
    /// <returns></returns>
    public bool SaveRecharge(string detail) {
      string payname;

      try {
        if (string.IsNullOrWhiteSpace(MemberAndGuest.TuMember._card_no)) {
          CustomShowMessage.ShowMessage(null, new EventHandlerArgs {
            Message = Constants.CARDNONOTNULL
          });
          return false;
        }
        // First throws when no type matches the member's type code. The outer catch then shows the
        // exception message and returns false.
        MemberAndGuest.TuMemberType =
          UserConnect.SearchUMemberType(new TUMemberType {
            _type_code = MemberAndGuest.TuMember._member_type
          }).First();

        //验证“是否充值”列，如果为0则禁止充值
        if (MemberAndGuest.TuMemberType._recharge == 0) {
          CustomShowMessage.ShowMessage(null, new EventHandlerArgs {
            Message = "该会员不允许充值"
          });
          return false;
        }

        // A zero recharge is allowed only with a positive gift; for example, recharge 0 with gift
        // 20 passes. Negative recharges pass here and face the authority check below.
        if (RechargeMoney == 0 && GiftMoney <= 0) {
          CustomShowMessage.ShowMessage(null, new EventHandlerArgs {
            Message = "充值金额不能为0"
          });
          return false;
        }
        //当卡充值为负时，需有对应权限
        if (RechargeMoney < 0 && !User.VerifyAuthority(Constants.TSQX0030)) {
          return false;
        }
        // The recharge is saved before printing. Print errors are caught by the inner try, so a
        // saved recharge still reports success.
        var rechargeNos = UserConnect.SaveRecharge(MemberAndGuest.TuMember, RechargeMoney, GiftMoney, IsMoneyOrCard);
        var user = User.GetUser();
        var hotel = User.GetHotel();
        string time = DateTime.Now.ToString();
        // Any payment detail other than "现金" is labelled as bank card.
        if (detail.Equals("现金")) {
          payname = Constants.ZFFS_XJ_Name;
        } else {
          payname = Constants.ZFFS_YHK_Name;
        }
        try {
        // The printed balance is computed locally from the balance before the recharge plus both
        // amounts, e.g. 100 + 500 + 50 = 650. MemberAndGuest itself is not reloaded.
        var vp = new PrintDocument.PrintModel.VipRechargePrintModel {
          InvoiceName = "会员卡充值单",
          HotelName = hotel._name,
          PrintTime = time,
          InvoiceNo = SerialNoConnect.GetBillNo("HYCZD"),
          LogoSourceA4 = CommonFun.GetHotelLogo(),
          SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png",
          LogoSource76 = CommonFun.GetHotelLogo(),
          QRSource76 = CommonFun.GetHotelQR(),
          CardID = MemberAndGuest.TuMember._card_no,
          Name = MemberAndGuest.TuMember._name,
          RechargeAmount = RechargeMoney.ToString(),
          GiveAmount = GiftMoney.ToString(),
          Balance = (MemberAndGuest.TuMember._overage + RechargeMoney + GiftMoney).ToString(),
          Cashier = user._name,
          RechargeTime = time,
          PayName = payname
        };
        // The numbers returned by the save are passed to the print call as strings.
        List<string> relatedNoList = new List<string>();
        rechargeNos.ForEach(r => {
          relatedNoList.Add(r.ToString());
        });
        PrintDocument.CommonPrint.Print("HYCZD", relatedNoList, false, vp, "0");
        } catch (Exception printEx) {
          CustomShowMessage.ShowMessage(null, new EventHandlerArgs {
            Message = printEx.Message
          });
        }
        CustomShowMessage.ShowMessage(null, new EventHandlerArgs {
          Message = Constants.SUCCESS
        });
        // The log is written after the success message. If it throws, the outer catch returns
        // false although the recharge is already saved.
        UserConnect.SaveUCheckInLog(new TUCheckInLog {
          _hotel_code = User.GetUser()._hotel_code,
          _ip = User.GetUser()._ip,
          _creater = User.GetUser()._name,
          _business_type = "Y7-2",
          _business_detail = "会员日志(会员充值成功:/姓名："
                           + MemberAndGuest.TuMember._name + "/卡号:"
                           + MemberAndGuest.TuMember._card_no + "/充值方式:"
                           + payname + "/充值金额:"
                           + RechargeMoney + "元/操作时间："
                           + DateTime.Now + ")",
          _bigbusiness_type = "Y7",
          _create_time = DateTime.Now
        });
        return true;
      } catch (Exception ex) {
        CustomShowMessage.ShowMessage(null, new EventHandlerArgs {
          Message = ex.Message
        });
        return false;
      }
    }

    /// <summary>
    ///     重新计算赠送金额
    /// </summary>
    public void ComputePresnetMoney() {
      // Uses the member type already loaded; without one, it looks the member up again by card
      // number. A missing type id is passed as 0, and when no type matches, GiftMoney keeps its
      // previous value.
      if (MemberAndGuest.TuMember._member_type != null) {
        ObservableCollection<TUMemberType> modelList = UserConnect.SearchUMemberType(new TUMemberType {
          _type_code = MemberAndGuest.TuMember._member_type
        });
        if (modelList.Count > 0) {
          GiftMoney = MemberConnect.ComputePresnetMoney(RechargeMoney,
                                                        Convert.ToInt32(modelList[0]._id
                                                                        .HasValue
                                                                          ? modelList[0]._id.GetValueOrDefault()
                                                                          : 0));
        }
      } else {
        // First throws when no member has this card number; the exception leaves through the
        // RechargeMoney setter.
        string memberType =
          UserConnect.SearchUMember(new TUMember {_card_no = MemberAndGuest.TuMember._card_no}).First()._member_type;
        ObservableCollection<TUMemberType> typeModelList =
          UserConnect.SearchUMemberType(new TUMemberType {_type_code = memberType});
        if (typeModelList.Count > 0) {
          GiftMoney = MemberConnect.ComputePresnetMoney(RechargeMoney,
                                                        Convert.ToInt32(typeModelList[0]._id
                                                                        .HasValue
                                                                          ? typeModelList[0]._id.GetValueOrDefault()
                                                                          : 0));
        }
      }
    }
    #endregion

    #region 事件
    /// <summary>
    /// 会员卡读取更新卡号及客情
    /// </summary>
    private void _memberReaderTimer_Elapsed() {
      try {
        // Loops until the thread is aborted, sleeping three seconds after each pass whether or not
        // the read succeeded.
        while (true) {
          string memresult = null;
          try {
         
            //会员卡
            if (lockmember == "1") {
              #region 会员卡读取
              //判断会员读卡器文件是否存在
              bool isMcardFileExists = Common.InterfaceFile.Mcard.McardInterface.FileExists();
              if (!isMcardFileExists) {
                Application.Current.Dispatcher.Invoke(() => {
                  CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.MemberFileNotExists });
                });
              } else {

                TUGuest guest = new TUGuest();
                // The card code comes back as the return value and the status through memresult.
                // Only the status "Success" continues.
                string mcardCode = Common.InterfaceFile.Mcard.McardInterface.ReadCard(out memresult);
                if (memresult.Equals("Success")) {
                  ObservableCollection<TUMember> mlist = UserConnect.SearchUMember(new TUMember {
                    _card_no = mcardCode
                  });
                  if (mlist.Count <= 0) {
                    Application.Current.Dispatcher.Invoke(() => {
                      CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "没有此会员卡号！" });
                    });
                    
                  } else {
                    // Fields are assigned on the existing object from this worker thread instead
                    // of through the property setter, so this view model raises no MemberAndGuest
                    // notification. First throws when no guest matches, and that is reported by
                    // the catch below.
                    guest = UserConnect.SearchUGuest(new TUGuest { _archives_no = mlist.First()._archives_no }).First();
                    MemberAndGuest.TuMember._card_no = mcardCode;
                    MemberAndGuest.TuGuest._name = guest._name;
                    MemberAndGuest.TuMember._consume_money = mlist.First()._consume_money;
                  }
                }
              }
              #endregion
            }
          
          } catch (ThreadAbortException) {
            throw;
          } catch (Exception readEx) {
            // Other read errors are shown on the UI thread and polling continues.
            Application.Current.Dispatcher.Invoke(() => {
              CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = readEx.Message });
            });
          }
          Thread.Sleep(TimeSpan.FromSeconds(3));
        }


      } catch (Exception ex) {
        throw ex;
      }
    }
    #endregion
    /// <summary>
    /// Static, so threads started by every instance share one list.
    /// </summary>
    private static List<Thread> currentThreads = new List<Thread>();

  }
}
