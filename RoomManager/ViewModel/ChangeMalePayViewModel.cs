/*
 * Lets the user move a team, found by its relation code, from its current pay template to another.
 * The constructor first reads the team's current template code and loads that template as
 * OldMalePay. It then fetches all templates, removes the current one, and offers the rest in
 * MalePayList. Picking a template enables the OK button. OkCommand sends the team code with the
 * chosen template code to the service, shows the outcome, and asks the window to close on success.
 */
using Common;
using Common.ViewModelBase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Model.UserService;
using Model.ServiceConnect;
using Model;
using Microsoft.Practices.Prism.Commands;
using GalaSoft.MvvmLight.Messaging;
using Common.Event;

namespace RoomManager.ViewModel
{
    public class ChangeMalePayViewModel : BaseViewModel
    {
        /// <summary>
        /// Team key set by the constructor; ExecOk sends it back unchanged together with the chosen
        /// template code.
        /// </summary>
        private string _rela_Code;

        private TUMaleModel _OldMalePay;
        public TUMaleModel OldMalePay
        {
            get { return _OldMalePay; }
            set { _OldMalePay = value; RaisePropertyChanged("OldMalePay"); }
        }

        private ObservableCollection<TUMaleModel> _MalePayList;
        public ObservableCollection<TUMaleModel> MalePayList
        {
            get { return _MalePayList; }
            set { _MalePayList = value; RaisePropertyChanged("MalePayList"); }
        }

        private TUMaleModel _SelectedMalePay;
        public TUMaleModel SelectedMalePay
        {
            get { return _SelectedMalePay; }
            set
            {
                if (value != null)
                {
                    // This only turns the button on: a null selection leaves the flag as it was,
                    // so it stays enabled once any template has been picked.
                    OkBtnIsEnable = true;
                }
                _SelectedMalePay = value; RaisePropertyChanged("SelectedMalePay");
            }
        }

        private bool _OkBtnIsEnable;
        public bool OkBtnIsEnable
        {
            get { return _OkBtnIsEnable; }
            set { _OkBtnIsEnable = value; RaisePropertyChanged("OkBtnIsEnable"); }
        }

        public ChangeMalePayViewModel(string rela_Code)
        {
            this._rela_Code = rela_Code;

            //老公付模式
            string old_male_code = UserConnect.SearchUTeam(new TUTeam() { _rela_code = rela_Code }).FirstOrDefault()._male_code;
            OldMalePay = UserConnect.SearchUMaleModel(new TUMaleModel() { _code = old_male_code }).FirstOrDefault();

            //全部公付模式
            ObservableCollection<TUMaleModel> AllMalePayList = UserConnect.SearchUMaleModel(new TUMaleModel());
            AllMalePayList.Remove(OldMalePay);
            //去掉老公付模式后的公付模式
            MalePayList = AllMalePayList;
        }

        public DelegateCommand OkCommand
        {
            get
            {
                // Each read builds a new command; CanExecOk always returns true, so the command
                // itself never blocks execution.
                return new DelegateCommand(this.ExecOk, this.CanExecOk);
            }
        }
        private void ExecOk()
        {
            string HandlerResult = UserConnect.ChangeMalePay(new TUTeam() {
                _rela_code=_rela_Code,
                _male_code = SelectedMalePay._code
            });
            // Any result other than Constants.SUCCESS counts as a failure, and the window stays
            // open.
            if (!HandlerResult.Equals(Constants.SUCCESS))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "更新公付模板失败！" });
                return;
            }
            CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "更新公付模板成功！" });
            // The close request is sent only after success, addressed to ChangeMalePayWindow
            // recipients through the generic token type.
            Messenger.Default.Send<NotificationMessage, ChildWindow.ChangeMalePayWindow>(new NotificationMessage("关闭改变公付模板窗口"));
        }
        private bool CanExecOk()
        {
            return true;
        }
    }
}
