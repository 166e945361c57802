
/*
 * Two bindable model types: roomtypemodle adds nothing to ModelsBase, and PlanModel holds an id
 * string and a plan string, raising a change notice on each set.
 */
namespace RoomManager.ViewModel
{
    public class roomtypemodle : Model.ModelsBase
    { 
    }

    public class PlanModel : Model.ModelsBase
    {
        private string id;
        public string _Id
        {
            get { return id; }
            set { id = value; RaisePropertyChanged("_Id"); }
        }
        private string plan;
        public string _Plan
        {
            get { return plan; }
            set { plan = value; RaisePropertyChanged("_Plan"); }
        }
    }
}
