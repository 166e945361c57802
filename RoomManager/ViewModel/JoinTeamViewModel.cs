/*
 * Attaches a room's order to an existing team. Init must run first: it stores the room-state model
 * whose order number Save uses, and it loads the teams with _state "2" for the list. Choosing a
 * team sets CanSave, and Save rewrites the order's first relation record to point at that team.
 */
using Common.ViewModelBase;
using Model;
using Model.UserService;
using System.Collections.ObjectModel;
using System.Linq;

namespace RoomManager.ViewModel
{
    public class JoinTeamViewModel : BaseViewModel
    {
        RoomMaxStateModel _maxStateModel;
        public void Init(RoomMaxStateModel maxStateModel)
        {
            this._maxStateModel = maxStateModel;
            this.TuTeamObc = Model.ServiceConnect.UserConnect.SearchUTeam(new TUTeam() { _state = "2" });
        }

        private ObservableCollection<TUTeam> _tuTeamObc;
        public ObservableCollection<TUTeam> TuTeamObc
        {
            get { return _tuTeamObc; }
            set
            {

                _tuTeamObc = value;
                this.RaisePropertyChanged("TuTeamObc");
            }

        }
        private TUTeam _selectTuTeam;
        public TUTeam SelectTuTeam
        {
            get { return _selectTuTeam; }
            set
            {
                _selectTuTeam = value;
                this.RaisePropertyChanged("SelectTuTeam");
                // CanSave follows the selection, so Save is enabled only once a team is chosen.
                // Save reads SelectTuTeam directly and depends on this gate.
                this.CanSave = _selectTuTeam != null;
            }

        }
        private bool _canSave;
        public bool CanSave
        {
            get { return _canSave; }
            set
            {
                _canSave = value;
                this.RaisePropertyChanged("CanSave");
            }

        }

        /// <summary>
        /// Only the first relation record for the order is changed; it gets the team's _rela_code
        /// and _group_mark "2". Returns whether the update succeeded and shows its result. An order
        /// with no relation record returns true with no change and no message.
        /// </summary>
        public bool Save()
        {
            ObservableCollection<TUOrderRela> lst = Model.ServiceConnect.UserConnect.SearchUOrderRela(new TUOrderRela() { _order_no = _maxStateModel._order_no });
            if (lst.Any())
            {
                lst[0]._rela_code = SelectTuTeam._rela_code;
                lst[0]._group_mark = "2";
                string ret = Model.ServiceConnect.UserConnect.UpdateUOrderRela(lst[0]);
                if (ret.Equals(Common.Constants.SUCCESS))
                {
                    Common.Event.CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = Common.Constants.SUCCESS });
                    return true;
                }
                else
                {
                    Common.Event.CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = ret });
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
    }
}
