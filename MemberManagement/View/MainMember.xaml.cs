/*
 * Code-behind for the member management page. The constructor creates a MainMemberViewModel, makes
 * it the DataContext, decides whether the member list is shown and loaded, and disables toolbar
 * buttons the user lacks role permission for. Each row button handler takes the MemberAndGuest
 * bound to the clicked button and re-reads that member from the server through UserConnect. Most
 * handlers then go on only when the fresh record's _member_state is 1, and open a modal child
 * window. When a window reports a change through its _isRef flag, the handler either copies the
 * changed fields into the bound row or reloads a page through Refresh, using the same three-way
 * check on hotel-link version, the user's hotel code and hySearchType.
 */
namespace MemberManagement.View
{
    using System;
    using System.Linq;
    using Telerik.Windows.Controls;
    using Common;
    using Common.Control;
    using Common.Event;
    using Common.ShowWindow;
    using MemberManagement.ChildWindow;
    using MemberManagement.ViewModel;
    using Model.HotelService;
    using Model.ServiceConnect;
    using Model.UserModels;
    using Model.UserService;
    using System.Windows;
    /// <summary>
    /// 会员管理
    /// </summary>
    public partial class MainMember
    {
        /// <summary>
        /// View model created in the constructor and set as DataContext; the constructor,
        /// point-exchange and import paths refresh through it directly.
        /// </summary>
        private MainMemberViewModel _vm;
        /// <summary>
        /// Re-read from DataContext inside handlers before use, so it is the same object as _vm
        /// unless DataContext is replaced; dataPager1_PageChanged and UIElement_OnKeyUp fetch it
        /// only while it is still null.
        /// </summary>
        private MainMemberViewModel _mainMemberViewModel;

        public MainMember()
        {
            this.InitializeComponent();
            _vm = new MainMemberViewModel();
            // DataContext must be set here because every handler recovers the view model with
            // DataContext as MainMemberViewModel and silently returns when that cast gives null.
            DataContext = _vm;
            // In the hotel-link version the list starts collapsed with IsLink true, and becomes
            // visible only when the logged-in user carries a hotel code.
            if (HotelConnect.IsLinkHotelVesion())
            {
                _vm.IsVisibility = Visibility.Collapsed;
                _vm.IsLink = true;
                if (!string.IsNullOrEmpty(((THUser)User.GetUser())._hotel_code))
                {
                    _vm.IsVisibility = Visibility.Visible;
                    _vm.IsLink = false;
                    _vm.IsLink = false;
                // hySearchType is a field initializer, so it is already loaded when this
                // constructor body runs. With a hotel code, the first page is fetched only when
                // the constant's first value is "0"; any other value, or null when the constant is
                // missing, leaves the list unloaded here.
                if(hySearchType=="0"){
                    
                    _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
                }
                }
                else
                {
                      // Link version without a user hotel code: the list stays collapsed but the
                      // first page is still fetched.
                      _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
                }
              
            }
            else
            {
                // Outside the hotel-link version the list is always visible and the first page is
                // always loaded.
                _vm.IsVisibility = Visibility.Visible;
                _vm.IsLink = false;
                _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
            }
            var userIsLink = ((THUser) User.GetUser())._isLink;
            // Buttons are disabled only for a user whose _isLink is 0 in the link version;
            // elsewhere they stay enabled, and the click handlers still check VerifyAuthority with
            // the same permission codes.
            if (userIsLink == 0 && (HotelConnect.IsLinkHotelVesion()))
            {
                //add会员
                if (!User.VerifyRolePerm(Constants.TSQX0002))
                {
                    // TSQX0002 also guards ButtonEidt_OnClick and AddButtonBase_OnClick on each
                    // click.
                    AddButton.IsEnabled = false;
                }
                //会员充值
                if (!User.VerifyRolePerm(Constants.TSQX0017))
                {
                    // TSQX0017 guards both RechargeButtonBase_OnClick and ButtonRecharge_OnClick.
                    RechargeButton.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// 积分调整
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IntegralButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Row buttons take their DataContext from the grid row; a missing or
            // non-MemberAndGuest context ends the handler with no message.
            var button = sender as RadButton;
            if (button == null)
            {
                return;
            }
            var model = button.DataContext as MemberAndGuest;
            if (model == null)
            {
                return;
            }
            // The member is re-read by _id alone, so the state check below uses the server's
            // current state instead of the row's possibly stale copy.
            var listTuMember = UserConnect.SearchUMember(new TUMember { _id = model.TuMember._id });
            if (!listTuMember.Any())
            {
                return;
            }
            // Only a member in state 1 can have points adjusted; any other state shows the ISVAILD
            // message and opens nothing.
            if (listTuMember[0]._member_state == 1)
            {

                // The dialog receives the row model itself, not the freshly fetched record.
                var x = new IntegrexChange(model);
                x.ShowDialog();
                // After a change only _remain_point is copied onto the bound row, so the grid
                // updates without a page reload and every other field keeps its earlier value.
                if (x._isRef)
                {
                    var getMemberRef =
                        UserConnect.QueryUMemberAndGuest(new TUMember
                        {
                            _hotel_code = model.TuMember._hotel_code,
                            _archives_no = model.TuMember._archives_no,
                            _id = model.TuMember._id
                        });
                    if (!getMemberRef.Any())
                    {
                        return;
                    }
                   model.TuMember._remain_point = getMemberRef[0].TuMember._remain_point;
                }
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ISVAILD });
            }
           
        }

        /// <summary>
        /// 编辑会员
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonEidt_OnClick(object sender, RoutedEventArgs e)
        {
            // This authority check runs on every click, independent of whether the constructor
            // disabled the toolbar add button.
            if (!User.VerifyAuthority(Constants.TSQX0002))
            {
                return;
            }
            var button = sender as RadButton;
            if (button == null)
            {
                return;
            }
            var model = button.DataContext as MemberAndGuest;
            if (model == null)
            {
                return;
            }
            var addAndEidtWindow = new AddAndEidtMember();
            // The editor is filled from a fresh query by hotel code, archive number and id, so it
            // starts from server data rather than the row.
            var listEdit = UserConnect.QueryUMemberAndGuest(new TUMember
            {
                _hotel_code = model.TuMember._hotel_code,
                _archives_no = model.TuMember._archives_no,
                _id = model.TuMember._id
            });
            if (!listEdit.Any())
            {
                return;
            }
            if (listEdit[0].TuMember._member_state == 1)
            {
                // The false argument, against true in AddButtonBase_OnClick, selects edit rather
                // than add mode for the same window.
                addAndEidtWindow.Init(listEdit[0],false,"0");
                addAndEidtWindow.Owner = Application.Current.MainWindow;
                addAndEidtWindow.ShowDialog();
                // _isRef false means the dialog closed without a saved change, so nothing is
                // reloaded.
                if (!addAndEidtWindow._isRef)
                {
                    return;
                }
                _mainMemberViewModel = DataContext as MainMemberViewModel;
                if (_mainMemberViewModel != null)
                {
                    // Same reload rule as the constructor, but it passes DataPager1.PageIndex so
                    // the user stays on the current page after editing.
                    if(HotelConnect.IsLinkHotelVesion()){
                    if(!string.IsNullOrEmpty(((THUser)User.GetUser())._hotel_code)){
                         if(hySearchType=="0"){
                    
                    _mainMemberViewModel.Refresh(DataPager1.PageIndex, Constants.Pagesize);
                }
                    }
                    else
                    {
                        _mainMemberViewModel.Refresh(DataPager1.PageIndex, Constants.Pagesize);
                    }
                    }
                    else
                    {
                        _mainMemberViewModel.Refresh(DataPager1.PageIndex, Constants.Pagesize);
                    }


               
                }
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ISVAILD });
            }
          
        }

        /// <summary>
        /// 换卡
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonChangeCard_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            if (button == null)
            {
                return;
            }
            var model = button.DataContext as MemberAndGuest;
            if (model == null)
            {
                return;
            }
            // Queried by hotel code, archive number and id so the card window gets the full
            // member-and-guest record.
            var listMemberAll = UserConnect.QueryUMemberAndGuest(new TUMember
            {
                _hotel_code = model.TuMember._hotel_code,
                _archives_no = model.TuMember._archives_no,
                _id = model.TuMember._id
            });
            if (!listMemberAll.Any())
            {
                return;
            }
            // Card changes are allowed only for members in state 1.
            if (listMemberAll[0].TuMember._member_state == 1)
            {
                var memberAndGuest = listMemberAll[0];
                var changCardWindow = new ChangCard();
                changCardWindow.Init(memberAndGuest);
                changCardWindow.Owner = Application.Current.MainWindow;
                changCardWindow.ShowDialog();
                // After a change the member is queried again and only the new _card_no is copied
                // into the row.
                if (changCardWindow._isRef)
                {

                    var getMemberRef =
                           UserConnect.QueryUMemberAndGuest(new TUMember
                           {
                               _hotel_code = model.TuMember._hotel_code,
                               _archives_no = model.TuMember._archives_no,
                               _id = model.TuMember._id
                           });
                    if (!getMemberRef.Any())
                    {
                        return;
                    }

                    model.TuMember._card_no = getMemberRef[0].TuMember._card_no;
                }

            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ISVAILD });
            }
           
        }

        /// <summary>
        /// 补换卡
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonReissueCard_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            if (button == null)
            {
                return;
            }
            var model = button.DataContext as MemberAndGuest;
            if (model == null)
            {
                return;
            }
            var listReissue = UserConnect.QueryUMemberAndGuest(new TUMember
            {
                _hotel_code = model.TuMember._hotel_code,
                _archives_no = model.TuMember._archives_no,
                _id = model.TuMember._id
            });
            // No state check follows: the reissue window opens for a member in any state, and the
            // row is neither updated nor reloaded afterwards.
            if (!listReissue.Any())
            {
                return;
            }
            var memberAndGuest=listReissue[0];
            var reissueCardWindow = new ReissueCard();
            reissueCardWindow.Init(memberAndGuest);
            reissueCardWindow.Owner = Application.Current.MainWindow;
            reissueCardWindow.ShowDialog();
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonChangePassword_Onclick(object sender, RoutedEventArgs e)
        {
            // Password changes require the TSQX0022 authority.
            if (!User.VerifyAuthority(Constants.TSQX0022))
            {
                return;
            }
            var button = sender as RadButton;
            if (button == null)
            {
                return;
            }
            var model = button.DataContext as MemberAndGuest;
            if (model == null)
            {
                return;
            }
            var listChangePwd = UserConnect.QueryUMemberAndGuest(new TUMember
            {
                _hotel_code = model.TuMember._hotel_code,
                _archives_no = model.TuMember._archives_no,
                _id = model.TuMember._id
            });
            if (!listChangePwd.Any())
            {
                return;
            }
            // Requires state 1; the handler neither updates the row nor reloads the list after the
            // window closes.
            if (listChangePwd[0].TuMember._member_state == 1)
            {
                var memberAndGuest = listChangePwd[0];
                var changPassWord = new ChangPassWord();
                changPassWord.Init(memberAndGuest);
                changPassWord.Owner = Application.Current.MainWindow;
                changPassWord.ShowDialog();
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ISVAILD });
            }
        }

        /// <summary>
        /// 作废会员
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RemoveMemberButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Requires TSQX0003. The handler toggles between state 3 and state 1: any state other
            // than 3, state 2 included, moves to 3, and state 3 moves back to 1.
            if (!User.VerifyAuthority(Constants.TSQX0003))
            {
                return;
            }
            var button = sender as RadButton;
            if (button == null)
            {
                return;
            }
            var model = button.DataContext as MemberAndGuest;
            if (model == null)
            {
                return;
            }
            var listTuMember = UserConnect.SearchUMember(new TUMember { _id = model.TuMember._id });
            if (!listTuMember.Any())
            {
                return;
            }
            var tUMember = listTuMember[0];
            // The new state is written only into the freshly fetched object, so cancelling the
            // prompt leaves both server and row unchanged.
            if (tUMember._member_state != 3)
            {
                tUMember._member_state = 3;
                // A null or false dialog result counts as cancel because GetValueOrDefault turns
                // null into false.
                var rs = UMessageBox.Show(Constants.TOOLTIPTITLE, Constants.SETZX);
                if (!rs.GetValueOrDefault())
                {
                    return;
                }
                // The row's action flags are switched off once the user confirms, before the
                // server update is sent.
                model.LoseButtonEnBle = false;
                model.ExchangeEnable = false;
                model.EditEnable = false;
                model.CardEnable = false;
                model.ChangPwdEnable = false;
                model.RechargeEnable = false;
                _mainMemberViewModel = DataContext as MainMemberViewModel;
                if (_mainMemberViewModel == null)
                {
                    return;
                }
                // The row's _member_state becomes 3 only when UpdateMemberStatus reports success.
                if (_mainMemberViewModel.UpdateMemberStatus(tUMember))
                {
                    model.TuMember._member_state = 3;
                }
            }
            else
            {
                // Going from state 3 back to 1 sets every row action flag cleared above back to
                // true.
                tUMember._member_state = 1;
                var rsno = UMessageBox.Show(Constants.TOOLTIPTITLE, Constants.SETZC);
                if (!rsno.GetValueOrDefault())
                {
                    return;
                }
                model.LoseButtonEnBle = true;
                model.ExchangeEnable = true;
                model.EditEnable = true;
                model.CardEnable = true;
                model.ChangPwdEnable = true;
                model.RechargeEnable = true;
                _mainMemberViewModel = DataContext as MainMemberViewModel;
                if (_mainMemberViewModel == null)
                {
                    return;
                }
                _mainMemberViewModel.UpdateMemberStatus(tUMember);
                if (_mainMemberViewModel.UpdateMemberStatus(tUMember))
                {
                    model.TuMember._member_state = 1;
                }
            }
        }

        /// <summary>
        /// 挂失
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoseButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Unlike RemoveMemberButton_OnClick there is no authority check here and no row action
            // flags are changed.
            var button = sender as RadButton;
            if (button == null)
            {
                return;
            }
            var model = button.DataContext as MemberAndGuest;
            if (model == null)
            {
                return;
            }
            var listTuMember = UserConnect.SearchUMember(new TUMember { _id = model.TuMember._id });
            if (!listTuMember.Any())
            {
                return;
            }
            var tUMember = listTuMember[0];
            // Toggles between state 2 and state 1: any state other than 2, state 3 included,
            // becomes 2, and state 2 returns to 1.
            if (tUMember._member_state != 2)
            {
                tUMember._member_state = 2;
                // Cancelling the SETGS prompt discards the locally changed copy, so nothing
                // reaches the server.
                var rs = UMessageBox.Show(Constants.TOOLTIPTITLE, Constants.SETGS);
                if (!rs.GetValueOrDefault())
                {
                    return;
                }
                _mainMemberViewModel = DataContext as MainMemberViewModel;
                if (_mainMemberViewModel == null)
                {
                    return;
                }
                _mainMemberViewModel.UpdateMemberStatus(tUMember);
                // The bound row shows state 2 only when UpdateMemberStatus returns true.
                if (_mainMemberViewModel.UpdateMemberStatus(tUMember))
                {
                    model.TuMember._member_state = 2;
                }
            }
            else
            {
                // The SETZC prompt confirms the return to state 1.
                tUMember._member_state = 1;
                var rsno = UMessageBox.Show(Constants.TOOLTIPTITLE, Constants.SETZC);
                if (!rsno.GetValueOrDefault())
                {
                    return;
                }
                _mainMemberViewModel = DataContext as MainMemberViewModel;
                if (_mainMemberViewModel == null)
                {
                    return;
                }
                _mainMemberViewModel.UpdateMemberStatus(tUMember);
                if (_mainMemberViewModel.UpdateMemberStatus(tUMember))
                {
                    // The row is set back to state 1 only on a successful update.
                    model.TuMember._member_state = 1;
                }
            }
        }

        /// <summary>
        /// 选项卡切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectIndexChanged(object sender, RadSelectionChangedEventArgs e)
        {
            // The tab control sits inside a member's detail area, so its DataContext is that
            // member's MemberAndGuest rather than the page view model.
            var tabControl = sender as RadTabControl;
            if (tabControl == null)
            {
                return;
            }
            var model = tabControl.DataContext as MemberAndGuest;
            if (model == null)
            {
                return;
            }
            _mainMemberViewModel = DataContext as MainMemberViewModel;
            if (_mainMemberViewModel == null)
            {
                return;
            }
            // Each tab index loads its own collection for the member when selected; for example
            // index 2 calls RechargeObc, and any index above 7 loads nothing.
            if (tabControl.SelectedIndex == 0)//资料
            {
                _mainMemberViewModel.GetCustObc(model);
            }
            else if (tabControl.SelectedIndex == 1)//全部积分
            {
                _mainMemberViewModel.GetPointLogObc(model);
            }
            else if (tabControl.SelectedIndex == 2)//充值记录
            {
                _mainMemberViewModel.RechargeObc(model);
            }
            else if (tabControl.SelectedIndex == 3)//抵价折扣
            {

            _mainMemberViewModel.GetPromotionLogObc(model);
            }
            else if (tabControl.SelectedIndex == 4)//换卡记录
            {
                _mainMemberViewModel.GetChangeCardLogObc(model);
            }
            else if (tabControl.SelectedIndex == 5)//积分使用
            {

            _mainMemberViewModel.GetPointExchangedLogObc(model);
            }
            else if (tabControl.SelectedIndex == 6)//消费罚没
            {

            _mainMemberViewModel.GetCardConsumeDetailObc(model);
            }
            else if (tabControl.SelectedIndex == 7)//积分换房
            {

                _mainMemberViewModel.GetPointExchRoomDetailObc(model);
            }
        }

        /// <summary>
        /// 添加会员
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Adding a member needs the TSQX0002 authority on each click.
            if (!User.VerifyAuthority(Constants.TSQX0002))
            {
                return;
            }
            // An empty TUMemberType filter fetches the member types offered in the new-member
            // form.
            var listType = UserConnect.SearchUMemberType(new TUMemberType());
            // For example, one returned type gives Count 1 and the form is not opened; at least
            // two types are needed.
            if (listType.Count <= 1)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.HYTPYENOTNULL });
                return;
            }
            var addAndEidtWindow = new AddAndEidtMember();
            // A blank MemberAndGuest with new guest, member and user objects is passed, with true
            // selecting add mode and the fetched types as choices.
            addAndEidtWindow.Init(new MemberAndGuest { TuGuest = new TUGuest(), TuMember = new TUMember(), ThUser = new THUser(), MemberTypeObc = listType }, true, "0");
            addAndEidtWindow.Owner = Application.Current.MainWindow;
            addAndEidtWindow.ShowDialog();
            if (!addAndEidtWindow._isRef)
            {
                return;
            }
            _mainMemberViewModel = DataContext as MainMemberViewModel;
            if (_mainMemberViewModel != null)
            {
            // After an add the list returns to Constants.PageIndex rather than the current page,
            // under the same hotel-link rule as the constructor.
            if(HotelConnect.IsLinkHotelVesion()){
                 if(!string.IsNullOrEmpty(((THUser)User.GetUser())._hotel_code)){
                         if(hySearchType=="0"){
                    
                    _mainMemberViewModel.Refresh(Constants.PageIndex, Constants.Pagesize);
                         }
                    }
                    else
                    {
                        _mainMemberViewModel.Refresh(Constants.PageIndex, Constants.Pagesize);

                    }
            }
            else
            {
                _mainMemberViewModel.Refresh(Constants.PageIndex, Constants.Pagesize);
            }
           
            }
        }

        /// <summary>
        /// 会员充值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RechargeButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            if (!User.VerifyAuthority(Constants.TSQX0017))
            {
                return;
            }
            // The toolbar recharge starts from an empty MemberAndGuest, so no state check is
            // possible here; the member is chosen inside the MemberRecharge window.
            var memberAndGuest = new MemberAndGuest();
            var recharge = new MemberRecharge();

            recharge.Init(memberAndGuest);
            recharge.Owner = Application.Current.MainWindow;
            recharge.ShowDialog();
            if (recharge._isRef)
            {
                // The recharged member is read back from the window's view model and then
                // re-queried to get its updated balances.
                var mmrVm = ((FrameworkElement)recharge).DataContext as MemberRechargeViewModel;
                if (mmrVm == null)
                {
                    return;
                }
                var getMemberRef =
                    UserConnect.QueryUMemberAndGuest(new TUMember
                    {
                        _hotel_code = mmrVm.MemberAndGuest.TuMember._hotel_code,
                        _archives_no = mmrVm.MemberAndGuest.TuMember._archives_no,
                        _id = mmrVm.MemberAndGuest.TuMember._id
                    });
                if (!getMemberRef.Any())
                {
                    return;
                }
                _mainMemberViewModel = DataContext as MainMemberViewModel;
                // FirstOrDefault lets a member who is not on the loaded page be skipped; only rows
                // already in MemberAndGuestObc are patched.
                if (_mainMemberViewModel != null && _mainMemberViewModel.MemberAndGuestObc != null)
                {
                    var getmemandrecharg =
                        _mainMemberViewModel.MemberAndGuestObc.FirstOrDefault(
                            x => x.TuMember._id == getMemberRef[0].TuMember._id);
                    if (getmemandrecharg == null)
                    {
                        return;
                    }

                    // The five balance fields are copied onto the loaded row; all other fields are
                    // left as they were.
                    getmemandrecharg.TuMember._total_recharge = getMemberRef[0].TuMember._total_recharge;
                    getmemandrecharg.TuMember._present = getMemberRef[0].TuMember._present;
                    getmemandrecharg.TuMember._total_money = getMemberRef[0].TuMember._total_money;
                    getmemandrecharg.TuMember._consume_money = getMemberRef[0].TuMember._consume_money;
                    getmemandrecharg.TuMember._overage = getMemberRef[0].TuMember._overage;
                }

            }
        }

        /// <summary>
        /// Row-level recharge: same TSQX0017 authority as the toolbar recharge, but it starts from
        /// the clicked member re-read from the server and requires state 1.
        /// </summary>
        private void ButtonRecharge_OnClick(object sender, RoutedEventArgs e)
        {
            if (!User.VerifyAuthority(Constants.TSQX0017))
            {
                return;
            }
            var button = sender as RadButton;
            if (button == null)
            {
                return;
            }
            var model = button.DataContext as MemberAndGuest;
            if (model == null)
            {
                return;
            }
            var listTuMember = UserConnect.QueryUMemberAndGuest(new TUMember
            {
                _hotel_code = model.TuMember._hotel_code,
                _archives_no = model.TuMember._archives_no,
                _id = model.TuMember._id
            });
            if (!listTuMember.Any())
            {
                return;
            }
            var memberAndGuest = listTuMember[0];
            if (memberAndGuest.TuMember._member_state == 1)
            {
                var recharge = new MemberRecharge();
                recharge.Init(memberAndGuest);
                recharge.Owner = Application.Current.MainWindow;
                recharge.ShowDialog();
                // Balances are refreshed only when the window reports a change through _isRef.
                if (recharge._isRef)
                {
                    var mmrVm = ((FrameworkElement)recharge).DataContext as MemberRechargeViewModel;
                    if (mmrVm == null)
                    {
                        return;
                    }
                    var getMemberRef =
                        UserConnect.QueryUMemberAndGuest(new TUMember
                        {
                            _hotel_code = mmrVm.MemberAndGuest.TuMember._hotel_code,
                            _archives_no = mmrVm.MemberAndGuest.TuMember._archives_no,
                            _id = mmrVm.MemberAndGuest.TuMember._id
                        });
                    if (!getMemberRef.Any())
                    {
                        return;
                    }
                    _mainMemberViewModel = DataContext as MainMemberViewModel;
                    if (_mainMemberViewModel != null)
                    {
                        // The loaded row with the recharged member's id receives the new totals,
                        // present, consumption and balance values.
                        var getmemandrecharg =
                            _mainMemberViewModel.MemberAndGuestObc.First(
                                x => x.TuMember._id == getMemberRef[0].TuMember._id);
                        if (getmemandrecharg == null)
                        {
                            return;
                        }

                        getmemandrecharg.TuMember._total_recharge = getMemberRef[0].TuMember._total_recharge;
                        getmemandrecharg.TuMember._present = getMemberRef[0].TuMember._present;
                        getmemandrecharg.TuMember._total_money = getMemberRef[0].TuMember._total_money;
                        getmemandrecharg.TuMember._consume_money = getMemberRef[0].TuMember._consume_money;
                        getmemandrecharg.TuMember._overage = getMemberRef[0].TuMember._overage;
                    }

                   
                }
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ISVAILD });
            }
           
        }



        /// <summary>
        /// 积分换房
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnPointExchRoom_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            if (button == null)
            {
                return;
            }
            var model = button.DataContext as MemberAndGuest;
            if (model == null)
            {
                return;
            }
            // Point exchange for a room requires state 1, read fresh by _id as in
            // IntegralButton_OnClick.
            var listTuMember = UserConnect.SearchUMember(new TUMember { _id = model.TuMember._id });
            if (!listTuMember.Any())
            {
                return;
            }
            if (listTuMember[0]._member_state == 1)
            {

                var x = new PointExchangRoom(model);
                x.ShowDialog();
                // The list reloads after the dialog closes whether or not anything changed,
                // keeping the current page under the hotel-link rule.
                if (HotelConnect.IsLinkHotelVesion())
                {
                    if (!string.IsNullOrEmpty(((THUser)User.GetUser())._hotel_code))
                    {
                        if (hySearchType == "0")
                        {

                            _vm.Refresh(DataPager1.PageIndex, Constants.Pagesize);
                        }
                    }
                    else
                    {
                        _vm.Refresh(DataPager1.PageIndex, Constants.Pagesize);
                    }
                   
                }
                else
                {
                    _vm.Refresh(DataPager1.PageIndex, Constants.Pagesize);
                }
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ISVAILD });
            }
            
        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataPager1_PageChanged(object sender, PageChangedEventArgs e)
        {
            // The view model is fetched lazily because paging can fire before any handler has set
            // this field.
            if (_mainMemberViewModel == null)
            {
                _mainMemberViewModel = DataContext as MainMemberViewModel;
            }
            if (_mainMemberViewModel != null)
            {
            // With a hotel code and hySearchType other than "0", paging reloads nothing and the
            // grid keeps its current rows; otherwise e.CurrentPageIndex is loaded.
            if(HotelConnect.IsLinkHotelVesion()){
                 if(!string.IsNullOrEmpty(((THUser)User.GetUser())._hotel_code)){
                         if(hySearchType=="0"){
                    
                     _mainMemberViewModel.Refresh(e.CurrentPageIndex, Constants.Pagesize);
                         }
                    }
                    else
                    {
                          _mainMemberViewModel.Refresh(e.CurrentPageIndex, Constants.Pagesize);

                    }
            }
            else
            {
              _mainMemberViewModel.Refresh(e.CurrentPageIndex, Constants.Pagesize);
            }
              
            }
        }

        private void UIElement_OnKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only the Enter key triggers a search; every other key is ignored.
            if (e.Key != System.Windows.Input.Key.Return)
            {
                return;
            };
            if (_mainMemberViewModel == null)
            {
                _mainMemberViewModel = DataContext as MainMemberViewModel;
            }
            if (_mainMemberViewModel != null)
            {
                // This path checks neither hySearchType nor the hotel code before searching.
                _mainMemberViewModel.ExcuteSearchCommand();
            }
        }

        private void ImportButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // _vm is the constructor's view model and is handed to the import window.
            if (_vm != null)
            {
                var memberImport = new MemberImport(_vm);
                memberImport.ShowDialog();

                // After the import window closes the list reloads from Constants.PageIndex under
                // the hotel-link rule, whether or not anything was imported.
                if (HotelConnect.IsLinkHotelVesion())
                {
                    if (!string.IsNullOrEmpty(((THUser)User.GetUser())._hotel_code))
                    {
                        if (hySearchType == "0")
                        {

                            _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
                        }
                    }
                    else
                    {

                        _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
                    }

                }
                else
                {
                    _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
                }
            }
        }
        /// <summary>
        /// First value of the system constant with code HYEXACTCX, or null when none exists. As a
        /// field initializer it runs before the constructor body and is read once per page
        /// instance, so later changes to the constant are not seen until a new MainMember is
        /// created.
        /// </summary>
        string hySearchType = HotelConnect.LS_SearchHSysConstant(new THSysConstant { _code = Constants.HYEXACTCX }).Select(x => x._first_value).FirstOrDefault();
    }
}
